using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// 碎片合成配置表
/// </summary>
[ProtoContract]
public class FragmentConfig : ConfigBaseItem
{
    /// <summary>
    /// 碎片名称
    /// </summary>
    [ProtoMember(2)]
    public string Name;
    /// <summary>
    /// 每组碎片分解提供的兵种经验值
    /// </summary>
    [ProtoMember(3)]
    public int Exp;
    /// <summary>
    /// 每张碎片合成需要的数量
    /// </summary>
    [ProtoMember(4)]
    public int CombineCount;
    /// <summary>
    /// 合成目标兵种名称
    /// </summary>
    [ProtoMember(5)]
    public string TargetHeroName;
    /// <summary>
    /// 合成目标兵的ID
    /// </summary>
    [ProtoMember(6)]
    public string TargetHeroId;
    /// <summary>
    /// 合成目标兵种的品质
    /// </summary>
    [ProtoMember(7)]
    public int TargetQualityIndex;

    /// <summary>
    /// 碎片在论坛中剩余的数量
    /// </summary>
    [ProtoMember(8)]
    public int Count;

    /// <summary>
    /// 显示描述
    /// </summary>
    [ProtoMember(9)]
    public string ShowTips;

    /// <summary>
    /// 掉落途径描述
    /// </summary>
    [ProtoMember(10)]
    public List<string> DropFromList = new List<string>();

    /// <summary>
    /// Shallow copy: DropFromList is shared with the source.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }
}
