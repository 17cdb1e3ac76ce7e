/*
 * Protobuf contracts that pair one strong enemy with a list of teammate roles. TeamerRole has no
 * base class, so its field numbers start at 1. The constructor leaves Enemy and Teamer null until
 * they are set.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class EnimyCreateConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public StrongEnemyConfig Enemy;
    [ProtoMember(3)]
    public List<TeamerRole> Teamer;
    public EnimyCreateConfig()
        : base()
    {
    }
}
[ProtoContract]
public class TeamerRole
{
    [ProtoMember(1)]
    public string RoleId;
    [ProtoMember(2)]
    public string RoleName;
    [ProtoMember(3)]
    public int AttackNum;
    [ProtoMember(4)]
    public int AttackHp;
    [ProtoMember(5)]
    public string HeadId;
    /// <summary>
    /// A property rather than a field, but serialized under number 6 like the others.
    /// </summary>
    [ProtoMember(6)]
    public int QualityIndex { get; set; }
    [ProtoMember(7)]
    public string rewardst;
}
