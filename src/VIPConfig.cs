using System;
using ProtoBuf;

/// <summary>
/// One VIP tier with its daily limits, bonuses and the cumulative VIP exp it needs.
/// </summary>
[ProtoContract]
public class VIPConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public int VIP;
    /// <summary>
    /// 购买体力的最高次数
    /// </summary>
    [ProtoMember(3)]
    public int BuyFatigueCount;
    /// <summary>
    /// 购买金币的最多次数
    /// </summary>
    [ProtoMember(4)]
    public int BuyMoneyCount;
    /// <summary>
    /// 挑战功能的免费次数
    /// </summary>
    [ProtoMember(5)]
    public int ChallengeF5;
    /// <summary>
    /// vip的赠送
    /// </summary>
    [ProtoMember(6)]
    public string Gift;
    /// <summary>
    /// 扫荡的最多次数
    /// </summary>
    [ProtoMember(7)]
    public int SaoDanCount;
    /// <summary>
    /// 商店免费刷新
    /// </summary>  
    [ProtoMember(8)]
    public int StoreF5Buy;
    /// <summary>
    /// 商店购买行次数
    /// </summary>
    [ProtoMember(9)]
    public int StoreRowBuy;
    /// <summary>
    /// 爬塔免费次数
    /// </summary>
    [ProtoMember(10)]
    public int TowerF5Buy;
    /// <summary>
    /// 最大体力上限
    /// </summary>
    [ProtoMember(11)]
    public int InproveMaxFatigue;
    /// <summary>
    /// 十连抽的次数
    /// </summary>
    [ProtoMember(12)]
    public int Normal10Card;

    /// <summary>
    /// 得到需要的累计VIPEXP
    /// </summary>
    [ProtoMember(13)]
    public int TotalVIPExp;

    /// <summary>
    /// 精英副本的扫荡次数
    /// </summary>
    [ProtoMember(14)]
    public int EliteBuy;

    /// <summary>
    /// vip的详细描叙
    /// </summary>
    [ProtoMember(15)]
    public string VipDesc;

    /// <summary>
    /// 历练重置次数
    /// </summary>
    [ProtoMember(16)]
    public int LiLianReset;

    /// <summary>
    /// 历练关开启的比例
    /// </summary>
    [ProtoMember(17)]
    public double LiLianCoinAdd;

    /// <summary>
    /// 野怪牧场加强
    /// </summary>
    [ProtoMember(18)]
    public int ExtraReinforcement;

    /// <summary>
    /// 野怪牧场加强卡
    /// </summary>
    [ProtoMember(19)]
    public int GodStrengthened;

    /// <summary>
    /// 每次战斗vipexp的加成
    /// </summary>
    [ProtoMember(20)]
    public int AddVipExp;

    /// <summary>
    /// 巅峰对决重置次数
    /// </summary>
    [ProtoMember(21)]
    public int PointRefresh;

    /// <summary>
    /// 历练关重置次数
    /// </summary>
    [ProtoMember(22)]
    public int LiLianRefresh;

    /// <summary>
    /// 魅影城主挑战胜点刷新
    /// </summary>
    [ProtoMember(23)]
    public int WinRefresh;

    /// <summary>
    /// 好友列表人数上限
    /// </summary>
    [ProtoMember(24)]
    public int MaxFriends;

    /// <summary>
    /// 卡组领导力提升数量
    /// </summary>
    [ProtoMember(25)]
    public int AddLeadership;

    public VIPConfig()
        : base()
    {

    }

    /// <summary>
    /// Always throws for every VIP level, so only call it inside a catch.
    /// </summary>
    public BuyShopItemType GetShopItemType()
    {
        int VipLevel = this.VIP;

        throw new Exception("未处理的vip等级");
    }
}
