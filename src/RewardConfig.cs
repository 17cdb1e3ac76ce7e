/*
 * Protobuf payload returned after a stage is cleared. It bundles role info, reward cards,
 * fragments, kill books, talents, stone lists before and after, unfinished tasks by kind, unlock
 * limits and a message.
 */
using ProtoBuf;
using System.Collections.Generic;
/// <summary>
/// 通关后的奖励
/// </summary>
[ProtoContract]
public class RewardConfig
{
    [ProtoMember(2)]
    public RoleInfo roleInfo;
    [ProtoMember(3)]
    public List<HeroSimpleConfig> RewardCards;
    [ProtoMember(4)]
    public List<FragmentSimpleConfig> RewardFragments;
    /// <summary>
    /// 角色还没有做完的任务
    /// 1：->主线任务
    /// 2->支线任务
    /// </summary>
    [ProtoMember(5)]
    public Dictionary<int, List<TaskTableConfig>> CurrTasks;
    [ProtoMember(6)]
    public string Message;
    /// <summary>
    /// Keyed by the enum that LimitConfig.GetLimitId produces.
    /// </summary>
    [ProtoMember(7)]
    public Dictionary<LimitIdEum, int> LimitDic;
    [ProtoMember(8)]
    public List<KillBookSimpleConfig> RewardKillBooks;
    [ProtoMember(9)]
    public List<TalentSimpleConfig> Talents;
    [ProtoMember(10)]
    public List<ZhuLingStoneConfig> ZhuLingStoneList;
    /// <summary>
    /// Sits beside ZhuLingStoneList under its own field number, so a payload can carry two stone
    /// lists.
    /// </summary>
    [ProtoMember(11)]
    public List<ZhuLingStoneConfig> ZhuLingStoneListAfter;
    [ProtoMember(12)]
    public string Win5Str;
}
