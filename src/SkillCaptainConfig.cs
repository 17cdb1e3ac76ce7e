using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;

/// <summary>
/// 技能数据
/// </summary>
[ProtoContract]
public class SkillData
{
    /// <summary>
    /// 技能效果
    /// </summary>
    [ProtoMember(1)]
    public List<int> Values;

    [ProtoMember(2)]
    public List<int> LevelValues;

    /// <summary>
    /// Only Values is initialised; LevelValues stays null unless deserialized.
    /// </summary>
    public SkillData()
    {
        Values = new List<int>();
    }
}

[ProtoContract]
public class SkillData2
{
    /// <summary>
    /// 技能效果
    /// </summary>
    [ProtoMember(1)]
    public List<int> Values;

    /// <summary>
    /// 增加幅度
    /// </summary>
    [ProtoMember(2)]
    public int Level;

    /// <summary>
    /// Values starts non-null for safe iteration when no data was loaded.
    /// </summary>
    public SkillData2()
    {
        Values = new List<int>();
    }
}

/// <summary>
/// 技能配置
/// </summary>
[ProtoContract]
[ProtoInclude(101, typeof(SkillCaptainConfig))]
[ProtoInclude(102, typeof(SkillViceConfig))]
public class SkillConfig : ConfigBaseItem
{
    /// <summary>
    /// 卡牌名称
    /// </summary>
    [ProtoMember(2)]
    public string CardName;
    /// <summary>
    /// 卡牌品质，与兵种配置中的Quality一致
    /// </summary>
    [ProtoMember(3)]
    public int Quality;
    /// <summary>
    /// 副技能ID
    /// </summary>
    [ProtoMember(4)]
    public int SkillViceId;

    [ProtoMember(5)]
    public int SkillTargetType;

	//描述
	[ProtoMember(6)]
	public string Desc;

    /// <summary>
    /// 根据不同的品质，有不同的默认数据
    /// </summary>
    [ProtoMember(7)]
    public Dictionary<int, SkillData2> LevelData;

    //当前技能信息
    public SkillData2 skillData;

}

/// <summary>
/// 杀入技能配置
/// </summary>
[ProtoContract]
public class SkillKillConfig : ConfigBaseItem
{
    /// <summary>
    /// 技能名称
    /// </summary>
    [ProtoMember(2)]
    public string Name;
    /// <summary>
    /// 卡牌品质，与兵种配置中的Quality一致
    /// </summary>
    [ProtoMember(3)]
    public int Quality;
    /// <summary>
    /// 技能名称
    /// </summary>
    [ProtoMember(4)]
    public string SkillName;
    /// <summary>
    /// 技能CD时间
    /// </summary>
    [ProtoMember(5)]
    public int SkillCD;
    /// <summary>
    /// 是否被动技能
    /// </summary>
    [ProtoMember(6)]
    public int IsBeiDongSkill;
    /// <summary>
    /// 技能类型ID
    /// </summary>
    [ProtoMember(7)]
    public int SkillType;
    /// <summary>
    /// 技能目标类型
    /// </summary>
    [ProtoMember(8)]
    public int SkillTargetType;
    /// <summary>
    /// 初始等级
    /// </summary>
    [ProtoMember(9)]
    public int Level;
    /// <summary>
    /// 描述
    /// </summary>
    [ProtoMember(10)]
    public string Desc;

    /// <summary>
    /// 根据不同的品质，有不同的默认数据
    /// </summary>
    [ProtoMember(11)]
    public Dictionary<int, SkillData> LevelData;
    /// <summary>
    /// 随着等级提升那幅度配置
    /// </summary>
    [ProtoMember(12)]
    public Dictionary<int, List<int>> AddDelt;
	//主灵技能的等级描述
	[ProtoMember(13)]
	public string LevelDesc;

    /// <summary>
    /// No constructor in SkillConfig, so its LevelData stays null unless loaded; the empty-check in
    /// HeroConfig covers that.
    /// </summary>
    public SkillKillConfig()
    {
        LevelData = new Dictionary<int, SkillData>();
        AddDelt = new Dictionary<int, List<int>>();
    }
}

/// <summary>
/// 队长技能配置
/// </summary>
[ProtoContract]
public class SkillCaptainConfig : SkillConfig
{

}

/// <summary>
/// 副技能配置
/// </summary>
[ProtoContract]
public class SkillViceConfig : SkillConfig
{

}
