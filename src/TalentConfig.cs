/*
 * Holds talent definitions with nested sub-talents and their effects. It can reduce a talent to a
 * TalentSimpleConfig that keeps only the id, SP counts and UpNum.
 */
using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// 天赋配置
/// </summary>
[ProtoContract]
public class TalentConfig : ConfigBaseItem
{
    /// <summary>
    /// 天赋名称
    /// </summary>
    [ProtoMember(2)]
    public string Name;
    /// <summary>
    /// 主天赋描述
    /// </summary>
    [ProtoMember(3)]
    public string Desc;
    /// <summary>
    /// 对于技能类型，需要书的本数
    /// </summary>
    [ProtoMember(4)]
    public int SP;
    /// <summary>
    /// 当前技能升到几级需要几本书。下标0表示当前为0级时需要的书入
    /// 此ID表示的技能，必须对应为技能书可以提高的技能，否则点击上升天赋数目按钮会出错
    /// </summary>
    [ProtoMember(5)]
    public List<int> Values;
    /// <summary>
    /// 子技能列表
    /// </summary>
    [ProtoMember(6)]
    public List<SubTalentConfig> SubTalents;
    /// <summary>
    /// SkillBook and UpNum have no ProtoMember attribute, so they are not serialized and must be
    /// filled in after loading.
    /// </summary>
    public int SkillBook;//主技能都对应一个技能书,用于升级计算天赋
    /// <summary>
    /// 天赋每升一级的数量
    /// </summary>
    public int UpNum;
    /// <summary>
    /// Lists start empty, so a talent with no sub-talents yields a simple config with no
    /// sub-talents rather than failing.
    /// </summary>
    public TalentConfig()
    {
        SubTalents = new List<SubTalentConfig>();
        Values = new List<int>();
    }

    /// <summary>
    /// 获取当前天赋简单配置
    /// </summary>
    public TalentSimpleConfig GetTalentSimpleConfig()
    {
        TalentSimpleConfig simpleConfig = new TalentSimpleConfig()
        {
            _id = this._id,
            SP = this.SP,
            UpNum = this.UpNum
        };
        // Mirrors the structure index for index: sub-talent i and its effect j become entry i and
        // effect j of the simple config. Each effect keeps only SP, and names, descriptions,
        // Values and SkillBook are dropped.
        for (int i = 0; i < SubTalents.Count; i++)
        {
            SubTalentSimpleConfig subSimple = new SubTalentSimpleConfig();
            List<SubTalentEffect> subTalentEffect = SubTalents[i].Effects;
            for (int j = 0; j < subTalentEffect.Count; j++)
            {
                SubTalentSimpleEffect effect = new SubTalentSimpleEffect()
                {
                    SP = subTalentEffect[j].SP
                };
                // Adds to the Effects and SubTalents lists of the simple objects, so those lists
                // must already exist when the objects are created.
                subSimple.Effects.Add(effect);
            }
            simpleConfig.SubTalents.Add(subSimple);
        }
        return simpleConfig;
    }
}

/// <summary>
/// 子技能配置
/// </summary>
[ProtoContract]
public class SubTalentConfig
{
    /// <summary>
    /// 子天赋名称
    /// </summary>
    [ProtoMember(1)]
    public string Name;
    /// <summary>
    /// 子技能效果
    /// </summary>
    [ProtoMember(2)]
    public List<SubTalentEffect> Effects;

    /// <summary>
    /// Effects starts empty, so GetTalentSimpleConfig can iterate a sub-talent that was built
    /// without effects.
    /// </summary>
    public SubTalentConfig()
    {
        Effects = new List<SubTalentEffect>();
    }
}

/// <summary>
/// 子技能效果配置
/// </summary>
[ProtoContract]
public class SubTalentEffect
{
    /// <summary>
    /// 子技能效果描述
    /// </summary>
    [ProtoMember(1)]
    public string Desc;
    /// <summary>
    /// 子技能解锁需要的技能点数目
    /// </summary>
    [ProtoMember(2)]
    public int SP;

    [ProtoMember(3)]
    public List<int> Values;

    [ProtoMember(4)]
    public int SkillBook;

    public SubTalentEffect()
    {
        Values = new List<int>();
    }
}
