/*
 * Protobuf contracts for sweep rewards. Each run carries coin, experience and resource strings,
 * and two response shapes wrap the run list with either a Role or a full RewardConfig.
 * EvolveCardCostConfig holds a coin cost.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class ShaoDanRewardConfig
{
    /// <summary>
    /// 金币奖励
    /// </summary>
    [ProtoMember(2)]
    public int Coin;
    /// <summary>
    /// 经验奖励
    /// </summary>
    [ProtoMember(3)]
    public int Exp;
    /// <summary>
    /// 资源奖励
    /// </summary>
    [ProtoMember(4)]
    public List<string> ResList;
    /// <summary>
    /// The base() call goes to object. ResList starts empty, so adding to it needs no null check.
    /// </summary>
    public ShaoDanRewardConfig() : base() { ResList = new List<string>(); }
}
[ProtoContract]
public class EvolveCardCostConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public int Coin;
}
/// <summary>
/// Response that pairs the updated Role with the list of runs.
/// </summary>
[ProtoContract]
public class GetShaoDanRewardConfig
{
    [ProtoMember(2)]
    public Role role;
    [ProtoMember(3)]
    public List<ShaoDanRewardConfig> rewadlist;
}
/// <summary>
/// Same run list as GetShaoDanRewardConfig, but paired with a RewardConfig instead of a Role.
/// </summary>
[ProtoContract]
public class GetShaoDanReward1Config
{
    [ProtoMember(2)]
    public RewardConfig Rewards;
    [ProtoMember(3)]
    public List<ShaoDanRewardConfig> rewadlist;
}
