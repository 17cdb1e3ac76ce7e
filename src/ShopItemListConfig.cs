/*
 * Protobuf contracts for the shop: item lists grouped by two nested shop-type keys, the last
 * refresh time per shop type, and the reward returned after a purchase.
 */
using ProtoBuf;
using System.Collections.Generic;


[ProtoContract]
public class ShopItemListConfig : ConfigBaseItem
{
    /// <summary>
    /// 此时的商品
    /// ShopItemType    普通 精英 主线副本 
    /// ShopItemType    普通 精英 柱灵石 十连赠送
    /// </summary>
    [ProtoMember(2)]
    public Dictionary<ShopItemType, Dictionary<ShopItemType, List<ShopItemConfig>>> ShopItemList;
    /// <summary>
    /// Stores one long time value per shop type; it is recorded separately from the item lists.
    /// </summary>
    [ProtoMember(3)]
    public Dictionary<ShopItemType, long> LastGetNewItemTime;

    /// <summary>
    /// 买了商品八的返回的奖励
    /// </summary>
    [ProtoMember(4)]
    public RewardConfig Reward;
    public ShopItemListConfig()
        : base()
    { }
}
/// <summary>
/// One shop entry with name, minimum level, type, slot position, description, price, tip, bought
/// flag and quality.
/// </summary>
[ProtoContract]
public class ShopItemConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string ItemName;
    [ProtoMember(3)]
    public int MinLevel;
    [ProtoMember(4)]
    public ShopItemType ShopType;
    [ProtoMember(5)]
    public int Position;
    [ProtoMember(6)]
    public string ItemDesc;
    [ProtoMember(7)]
    public int Price;
    [ProtoMember(8)]
    public string ShowTips;
    [ProtoMember(9)]
    public bool IsBuy;
    [ProtoMember(10)]
    public int Quality;

    /// <summary>
    /// Number of card fragments the item gives.
    /// </summary>
    [ProtoMember(11)]
    public int TNumber; //卡片碎片个数 

    public ShopItemConfig() : base() { }
}
