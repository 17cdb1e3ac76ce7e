using ProtoBuf;
using System.Collections.Generic;

/// <summary>
/// Combo skill; Values has one entry per bonus stat in the order its summary gives.
/// </summary>
[ProtoContract]
public class LianXieSkillConfig : ConfigBaseItem
{
    /// <summary>
    /// 卡牌的中文名
    /// </summary>
    [ProtoMember(2)]
    public string CardName { get; set; }

    /// <summary>
    /// 技能名称
    /// </summary>
    [ProtoMember(3)]
    public string SkillName { get; set; }

    /// <summary>
    /// 目标生物名称
    /// </summary>
    [ProtoMember(4)]
    public string TargetHeroNameSt;

    /// <summary>
    ///效果类型 主要是区分加成对象
    /// </summary>
    [ProtoMember(5)]
    public LianXieEffectType EffectType;

    /// <summary>
    /// 描叙
    /// </summary>
    [ProtoMember(6)]
    public string Desc;

    /// <summary>
    /// 加成数值列表 包含所有的类型
    /// 攻击力 
    /// 生命值
    /// 以上两种类型按生活属性递增
    /// 攻击速度 - 第三
    /// 暴击率 - 第四
    /// </summary>
    [ProtoMember(7)]
    public List<int> Values { get; set; }
    public LianXieSkillConfig() : base() { }
}

/// <summary>
/// Marked as a contract but has no members, so it serializes as empty.
/// </summary>
[ProtoContract]
public class LianXieSkillItemConfig
{

}
