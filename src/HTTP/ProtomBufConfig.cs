/*
 * Defines the protobuf-net contracts exchanged with the server and the player records they carry,
 * plus a message-only exception for the HTTP namespace. An ExchangeData envelope pairs a
 * DataHeader with an opaque byte body that holds another serialized contract. The header carries
 * the ExchangeMethod, role id, server ticks, notice types and limit counters. Role and its
 * RoleInfo make up the player record. Several RoleInfo setters push each new value into
 * UIDataManager.Instance and play a sound on gains, and some getters add a VIP bonus looked up
 * there, so that singleton must be ready whenever these objects are read, written or deserialized.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using UnityEngine;
using scg = global::System.Collections.Generic;

namespace HTTP
{
    public class HTTPException : Exception
    {
        /// <summary>
        /// Carries only a message; it adds no fields or behavior to Exception.
        /// </summary>
        public HTTPException(string message) : base(message)
        {
            
        }
    }
}

#region ServerData
[ProtoContract]
public class DataHeader
{
    /// <summary>
    /// Tag numbers, not declaration order, identify each field on the wire, so every existing tag
    /// must keep its meaning on both client and server.
    /// </summary>
    [ProtoMember(1)]
    public ExchangeMethod method;
    /// <summary>
    /// 玩家roleid
    /// </summary>
    [ProtoMember(2)]
    public string roleId;
    /// <summary>
    /// 剿匪 敌人Id
    /// </summary>
    [ProtoMember(3)]
    public string enemyid;
    /// <summary>
    /// 服务器时间标记
    /// </summary>
    [ProtoMember(4)]
    public long severTicks;
    [ProtoMember(5)]
    public List<int> noticeTypeList;
    /// <summary>
    /// Keyed by the LimitIdEum enum, which protobuf-net writes as the enum's numeric value.
    /// </summary>
    [ProtoMember(6)]
    public Dictionary<LimitIdEum, int> LimitDic; 
}
[ProtoContract]
public class ExchangeData
{
    [ProtoMember(1)]
    public DataHeader header;
    /// <summary>
    /// Serialized separately from the header, so the type of the contract inside is not recorded in
    /// this message.
    /// </summary>
    [ProtoMember(2)]
    public Byte[] body;
}
#endregion
#region DBData
[ProtoContract]
public class User
{
    [ProtoMember(1)]
    public string _id { get; set; }
    [ProtoMember(2)]
    public string name { get; set; }
    [ProtoMember(3)]
    public string pwd { get; set; }
    [ProtoMember(4)]
    public DateTime lastLogin { get; set; }
    [ProtoMember(5)]
    public string deviceID { get; set; }
    [ProtoMember(6)]
    public bool IsActivation { get; set; }
    [ProtoMember(7)]
    public int num { get; set; }
}
[ProtoContract]
public class UserCode
{
    [ProtoMember(1)]
    public string UserId;
    [ProtoMember(2)]
    public string Code;
}
[ProtoContract]
public class Role
{
    [ProtoMember(1)]
    public string _id;
    /// <summary>
    /// Tag 15 sits among lower tags; tags need only be unique within the contract, not ordered.
    /// </summary>
    [ProtoMember(15)]
    public bool Sex{get;set;}
    [ProtoMember(2)]
    public string OwnerId;
    private string _nick;
    [ProtoMember(3)]
    public string Nick
    {
        get
        {
            // Null, empty or whitespace-only names, such as "  ", read back as a fixed
            // placeholder, and because the serializer reads this getter the placeholder is also
            // what gets written out; the setter stores the raw value unchanged.
            if (string.IsNullOrEmpty(_nick) || string.IsNullOrEmpty(_nick.Trim()))
            {
                return "未命名";
            }
            return _nick;
        }
        set
        {
            _nick = value;
        }
    }
    [ProtoMember(4)]
    public List<HeroSimpleConfig> Bag;
    /// <summary>
    /// Has no ProtoMember, so the serializer neither writes nor reads it and it keeps its default
    /// unless set in code.
    /// </summary>
    public List<TalentSimpleConfig> Talents;
    [ProtoMember(16)]
    public List<ZhuLingStoneConfig> ZhuLingStone{get;set;}
    [ProtoMember(17)]
    public int jjcScore{get;set;}
    [ProtoMember(18)]
    public int jjcRank{get;set;}
    [ProtoMember(5)]
    public RoleInfo RoleInfo;
    [ProtoMember(6)]
    public List<FragmentSimpleConfig> Fragments;
    [ProtoMember(7)]
    public ZhenConfig DefaultZhen;
    [ProtoMember(8)]
    public Dictionary<int, List<TaskTableConfig>> CurrTasks;

    [ProtoMember(9)]
    public Dictionary<string,Dictionary<int,JjcSaveConfig>> jjcInfoList;
    [ProtoMember(10)]
    public List<int> NoticeTypeList;
    /// <summary>
    /// Initialized here so a role built in code starts with an empty dictionary rather than null.
    /// </summary>
    [ProtoMember(11)]
    public Dictionary<LimitIdEum, int> LimitDic = new Dictionary<LimitIdEum, int>();
    [ProtoMember(12)]
    public long LastGetJjcRewardTime;
    /// <summary>
    /// 领取奖励界面所需:要显示的headIcon,领取奖励的Id
    /// </summary>
    [ProtoMember(13)]
    public Dictionary<string,int> AllRewardList;
    /// <summary>
    /// 破阵书
    /// </summary>
    [ProtoMember(14)]
    public List<KillBookConfig> KillBooks;

    /// <summary>
    /// Not serialized; like Talents it exists only in memory.
    /// </summary>
    public int relation;
    [ProtoMember(19)]
    public Dictionary<string, int> PayAwardLog = new Dictionary<string, int>();
    [ProtoMember(20)]
    public long CreateDate { get; set; }
}

[ProtoContract]
public class RoleInfo
{
    [ProtoMember(1)]
    public int Coin
    {
        get
        {
            return _coin;
        }
        set
        {
            // Plays the sound only when the cached UI value is nonzero and lower than the new one,
            // e.g. 500 to 650; a change from a cached 0, or a drop, is silent. The value is then
            // mirrored into UIDataManager, so every assignment, including one made while
            // deserializing, updates that cache.
            if ((UIDataManager.Instance.Coin != 0) && UIDataManager.Instance.Coin < value)
            {
                AudioTool.PlaySound("GetItemSound.mp3");
            }
            _coin = value;
            UIDataManager.Instance.Coin = value;
        }
    }
    private int _coin;
    [ProtoMember(2)]
    public int Diamond
    {
        get
        {
            return _diamond;
        }
        set
        {
            // Same rule as Coin: a rise over a nonzero cached value plays the sound, then the
            // cache is overwritten with the new amount.
            if ((UIDataManager.Instance.Diamond != 0) && UIDataManager.Instance.Diamond < value)
            {
                AudioTool.PlaySound("GetItemSound.mp3");
            }
            _diamond = value;
            UIDataManager.Instance.Diamond = _diamond;
        }
    }
    [ProtoMember(24)]
    public long LastGetDiamondCardTick;
    [ProtoMember(25)]
    public long LastGetProbDiamodCardTick;
    [ProtoMember(26)]
    public int GetDiamondCardFreeHour;
    [ProtoMember(27)]
    public int GetProbDiamondCardFreeHour;
    private int _diamond;
    [ProtoMember(3)]
    public int Fatigue { get; set; }
    [ProtoMember(4)]
    public int MaxFatigue
    {
        get
        {
            // The result is the stored base plus the VIP level's InproveMaxFatigue, or plus 0 when
            // no config exists; e.g. base 100 with a bonus of 20 reads 120. The serializer reads
            // this sum, not the stored base.
            var InproveMaxFatigue = UIDataManager.Instance.GetVipConfig(VIP) == null ? 0 : UIDataManager.Instance.GetVipConfig(VIP).InproveMaxFatigue;
            return _MaxFatigue + InproveMaxFatigue;
        }
        set
        {
            _MaxFatigue = value;
        }
    }
    private int _MaxFatigue;
    [ProtoMember(5)]
    public double Exp
    {
        get
        {
            return _exp;
        }
        set
        {
            // Same gain-sound and mirroring rule as Coin, applied to a double value.
            if (UIDataManager.Instance.Exp != 0 && UIDataManager.Instance.Exp < value)
            {
                AudioTool.PlaySound("GetItemSound.mp3");
            }
            _exp = value;
            UIDataManager.Instance.Exp = _exp;
        }
    }
    private double _exp;
    [ProtoMember(6)]
    public double LvExp { get; set; }
    [ProtoMember(7)]
    public int Level { get; set; }
    [ProtoMember(8)]
    public int MaxBag { get; set; }
    [ProtoMember(30)]
    public List<string> ApplySociatyList;
    [ProtoMember(31)]
    public List<bool> VipGitList;
    [ProtoMember(9)]
    public int LastChapter { get; set; }
    [ProtoMember(10)]
    public int LastStage { get; set; }

    [ProtoMember(40)]
    public Dictionary<BuyShopItemType, BuyTimesRecord> BuyTimesRecordsDic;
    [ProtoMember(35)]
    public List<int> RewardChapterList = new List<int>();
    [ProtoMember(36)]
    public Dictionary<ZhenType, long> FightZhenTiks = new Dictionary<ZhenType, long>();

    /// <summary>
    /// MemberwiseClone makes a shallow copy: lists and dictionaries such as BuyTimesRecordsDic are
    /// shared with the original, not duplicated.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }
    /// <summary>
    /// 剩余竞技场次数
    /// </summary>
    public int LeftJJCNum
    {
        get
        {
            // Remaining count is MaxTime minus CurrentTime of the JJCNum record, e.g. 5 - 2 = 3;
            // the indexer throws KeyNotFoundException when the dictionary has no such key. The
            // properties below follow the same pattern for other BuyShopItemType keys.
            return this.BuyTimesRecordsDic[BuyShopItemType.JJCNum].MaxTime - this.BuyTimesRecordsDic[BuyShopItemType.JJCNum].CurrentTime;
        }
    }
    public int MaxBuyFatigueNum
    {
        get
        {
            return this.BuyTimesRecordsDic[BuyShopItemType.BuyFatigue].MaxTime;
        }
    }
    public int LeftBuyFatigueNum
    {
        get
        {
            return this.BuyTimesRecordsDic[BuyShopItemType.BuyFatigue].MaxTime - this.BuyTimesRecordsDic[BuyShopItemType.BuyFatigue].CurrentTime;
        }
    }

    public int MaxBuyMoneyNum
    {
        get
        {
            return this.BuyTimesRecordsDic[BuyShopItemType.BuyCoin].MaxTime;
        }
    }
    public int LeftBuyMoneyNum
    {
        get
        {
            return this.BuyTimesRecordsDic[BuyShopItemType.BuyCoin].MaxTime - this.BuyTimesRecordsDic[BuyShopItemType.BuyCoin].CurrentTime;
        }
    }
    public int LeftDateTime
    {
        get
        {
            // Remaining count for the ShaoDanNum record, computed the same way as LeftJJCNum.
            return this.BuyTimesRecordsDic[BuyShopItemType.ShaoDanNum].MaxTime - this.BuyTimesRecordsDic[BuyShopItemType.ShaoDanNum].CurrentTime;
        }
    }
    public int MaxLeftDateTime
    {
        get
        {
            return this.BuyTimesRecordsDic[BuyShopItemType.ShaoDanNum].MaxTime;
        }
    }
    [ProtoMember(11)]
    public int Point { get; set; }
    [ProtoMember(12)]
    public string HeadCardId { get; set; }
    [ProtoMember(13)]
    public int TutorialStep { get; set; }
    [ProtoMember(14)]
    public int Leadership
    {
        get
        {
            // The result is the stored base plus the VIP config's AddLeadership, and a missing
            // config adds 0; the getter also supplies the serialized value.
            var vipConfig = UIDataManager.Instance.GetVipConfig(VIP);
            return _Leadership + (vipConfig == null ? 0 : vipConfig.AddLeadership);
        }
        set
        {
            _Leadership = value;
        }


    }
    private int _Leadership;
    [ProtoMember(15)]
    public long RecordFatigueTime { get; set; }
    [ProtoMember(16)]
    public int SP { get; set; }
    [ProtoMember(17)]
    public int VIP { get; set; }
    [ProtoMember(18)]
    public int TotalVIPExp { get; set; }
    [ProtoMember(19)]
    public int RecordRewardDays { get; set; }
    [ProtoMember(20)]
    public long LastSiginTimeSpam { get; set; }
    [ProtoMember(21)]
    public int MaxFriend
    {
        get
        {
            // Base plus the VIP level's MaxFriends, or plus 0 without a config; the serializer
            // also sees this sum.
            int a = UIDataManager.Instance.GetVipConfig(VIP)==null?0: UIDataManager.Instance.GetVipConfig(VIP).MaxFriends;
            return _MaxFriend + a;
        }
        set
        {
            _MaxFriend = value;
        }
    }
    /// <summary>
    /// 最大阵容
    /// </summary>
    [ProtoMember(37)]
    public int MaxPosition { get; set; }
    [ProtoMember(38)]
    public int MaxLiLian { get; set; }
    [ProtoMember(39)]
    public int MaxLiLianNum { get; set; }
    private int _MaxFriend;
    [ProtoMember(22)]
    public int Lilian { get; set; }
    [ProtoMember(23)]
    public int WinCount { get; set; }

    [ProtoMember(28)]
    public string SociatyId { get; set; }
    [ProtoMember(29)]
    public int ServerNum { get; set; }
    [ProtoMember(32)]
    public int HardLastChapter { get; set; }
    [ProtoMember(33)]
    public int HardLastStage { get; set; }
    [ProtoMember(34)]
    public int MaxFloorNum { get; set; }
    /// <summary>
    /// 战贯捐献Id集合
    /// </summary>
    [ProtoMember(42)]
    public List<string> SociatyDonationIdList = new List<string>();
    [ProtoMember(41)]
    public int AnimalMaterial;

    [ProtoMember(43)]
    public int TotalCharge { get; set; }//充值总金额
    [ProtoMember(44)]
    public Dictionary<string, string> SaveNewBiGuide { get; set; }
}

/// <summary>
/// Counter pair read by RoleInfo: its Left properties return MaxTime minus CurrentTime, and its Max
/// properties return MaxTime alone.
/// </summary>
[ProtoContract]
public class BuyTimesRecord
{
    [ProtoMember(1)]
    public int CurrentTime;
    [ProtoMember(2)]
    public int MaxTime;
}
/// <summary>
/// Each subtype is written under its own tag on the base message, so these numbers must stay
/// unique, fixed and clear of the base's own field tag 1. Deserializing as ConfigBaseItem then
/// yields an instance of the matching subtype.
/// </summary>
[ProtoContract]
[ProtoInclude(100, typeof(SkillConfig))]
[ProtoInclude(101, typeof(HeroConfig))]
[ProtoInclude(102, typeof(ZhenConfig))]
[ProtoInclude(103, typeof(AssistSkillConfig))]
[ProtoInclude(104, typeof(ShopConfig))]
[ProtoInclude(106, typeof(ChargeConfig))]
[ProtoInclude(107, typeof(FragmentConfig))]
[ProtoInclude(108, typeof(TaskTableConfig))]
[ProtoInclude(109, typeof(NoticeConfig))]
[ProtoInclude(110, typeof(StrongEnemyConfig))]
[ProtoInclude(111, typeof(NpcDialogConfig))]
[ProtoInclude(112, typeof(EnimyCreateConfig))]
[ProtoInclude(113, typeof(ActivityConfig))]
[ProtoInclude(114, typeof(VIPConfig))]
[ProtoInclude(115, typeof(ShopItemConfig))]
[ProtoInclude(116, typeof(ShopItemListConfig))]
[ProtoInclude(117, typeof(SociatyConfig))]
[ProtoInclude(118, typeof(SociatyMemberConfig))]
[ProtoInclude(119, typeof(LimitConfig))]
[ProtoInclude(120, typeof(KillBookConfig))]
[ProtoInclude(121, typeof(HeroSimpleConfig))]
[ProtoInclude(122, typeof(LiLianCardInfoConfig))]
[ProtoInclude(123, typeof(TalentConfig))]
[ProtoInclude(124, typeof(TalentSimpleConfig))]
[ProtoInclude(125, typeof(VIPGiftConfig))]
[ProtoInclude(126, typeof(RoleLevelConfig))]
[ProtoInclude(127, typeof(SociatyDrawCoinConfig))]
[ProtoInclude(128, typeof(SociatyDonationConfig))]
[ProtoInclude(129, typeof(SociatyScienceConfig))]
[ProtoInclude(130, typeof(ZhuLingStoneConfig))]
[ProtoInclude(131, typeof(SevenActivityListConfig))]
public class ConfigBaseItem
{
    [ProtoMember(1)]
    public string _id { get; set; }
}
#endregion


#region BaseData

[ProtoContract]
public class HeroLevelData
{
    private int _atk;
    [ProtoMember(1)]
    public int Hp_Max;
    [ProtoMember(2)]
    public int ATK;
    [ProtoMember(3)]
    public int ATKDelta;
    [ProtoMember(4)]
    public int Hp_MaxDelta;
    [ProtoMember(5)]
    public int Leadership;
    [ProtoMember(6)]
    public int MaxLv;
    [ProtoMember(7)]
    public int Quality;
}
#endregion
