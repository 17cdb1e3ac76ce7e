using ProtoBuf;
/// <summary>
/// 每日登录奖励
/// </summary>
[ProtoContract]
public class DailyLoginRewardsConfig : ConfigBaseItem
{
    /// <summary>
    /// 奖品
    /// </summary>
    [ProtoMember(2)]
    public string RewardSt;

	//0:未领取  1  :已领取
	[ProtoMember(3)]
    public int IsGetReward;
    /// <summary>
    /// Not serialized; set at runtime.
    /// </summary>
    public int day;//判断第几天登录

}
