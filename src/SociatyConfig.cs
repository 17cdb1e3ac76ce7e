using System;
using ProtoBuf;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Guild data, including its members, resources and science levels.
/// </summary>
[ProtoContract]
public class SociatyConfig : ConfigBaseItem
{
    /// <summary>
    /// 领导者id
    /// </summary>
    [ProtoMember(2)]
    public string CreaterId;
    /// <summary>
    /// 社团名称
    /// </summary>
    [ProtoMember(3)]
    public string Name;
    /// <summary>
    /// 社团口号
    /// </summary>
    [ProtoMember(4)]
    public string Slogan;
    /// <summary>
    /// 成员列表
    /// </summary>
    [ProtoMember(5)]
    public List<SociatyMemberConfig> Members;
    /// <summary>
    /// 成员最大限额
    /// </summary>
    [ProtoMember(6)]
    public int MaxMember;
    /// <summary>
    /// 创建时间
    /// </summary>
    [ProtoMember(7)]
    public long CreateTime;
    /// <summary>
    /// 社团描述
    /// </summary>
    [ProtoMember(8)]
    public string Desc;

    [ProtoMember(9)]
    public int Level;

    [ProtoMember(10)]
    public string IcoInfo;

    [ProtoMember(11)]
    public string CreaterNick;

    [ProtoMember(12)]
    public int RemovedMemberCount;

    /// <summary>
    /// 最后一次收集贡献度的时间
    /// </summary>
    [ProtoMember(13)]
    public long LastGetRemoveCount;

    /// <summary>
    /// 经验
    /// </summary>
    [ProtoMember(14)]
    public double Exp;

    /// <summary>
    /// 招财币
    /// </summary>
    [ProtoMember(15)]
    public double DrawCoin;

    /// <summary>
    /// 科技的级别
    /// </summary>
    [ProtoMember(16)]
    public Dictionary<string, int> SociatyScience;

    [ProtoMember(17)]
    public int Rank;

    public SociatyConfig()
        : base()
    { }
    //当前社团已近加入的人数
    public int HaveMember { get { return Members.Where(c => c.PassVerify == true).Count(); } }
}
