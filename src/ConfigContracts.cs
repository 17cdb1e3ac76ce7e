/*
 * Defines the ProtoBuf (protobuf-net) data contracts for game configuration tables and player
 * records: heroes, stones, talents, VIP gifts, role levels, fiefs and their battles and logs,
 * guild tables, newbie guides and seven-day activities. Most classes only hold values, and the
 * ProtoMember tags set their serialized layout. Three classes also have behavior. HeroSimpleConfig
 * and FragmentSimpleConfig turn a compact record into a full config by looking up a base entry by
 * name through the UIDataManager.Instance singleton. SevenActivity parses its reward text into a
 * RewardForShow.
 */
using ProtoBuf;
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// 英雄配置类
/// </summary>
[ProtoContract]
public class HeroSimpleConfig : ConfigBaseItem
{
    /// <summary>
    /// Each value is identified on the wire by its tag number, not by member order. Renumbering or
    /// reusing a tag here or in any class below makes data that was already serialized load into
    /// the wrong member.
    /// </summary>
    [ProtoMember(2)]
    public string Name { get; set; }

    [ProtoMember(3)]
    public int CurrQuality { get; set; }

    [ProtoMember(4)]
    public int Level { get; set; }

    [ProtoMember(5)]
    public int Exp { get; set; }

    [ProtoMember(6)]
    public int SkillKillLevel { get; set; }

    //是否上锁
    [ProtoMember(7)]
    public bool Locked;

    [ProtoMember(8)]
    public int Type { get; set; }

    [ProtoMember(9)]
    public float BaseExp;

    [ProtoMember(10)]
    public string CardId { get; set; }

    [ProtoMember(11)]
    public int Worth { get; set; }

    [ProtoMember(12)]
    public int Character { get; set; }

    [ProtoMember(13)]
    public int ZhuLingLevel { get; set; }

    /// <summary>
    /// Builds a full HeroConfig from the base entry named by Name, then overlays this record's
    /// per-hero values: id, card id, quality, skill level, lock, experience, level, type and
    /// ZhuLingLevel.
    /// </summary>
    public HeroConfig GetHeroFromSimple()
    {
        // This check runs before any lookup, so a null or empty Name throws here and never reaches
        // UIDataManager.
        if(string.IsNullOrEmpty(Name))
        {
            throw new Exception("没有英雄名字");
        }
        // Sends the base config through ConvertHelper1's Base64 serialize and deserialize, and
        // every later assignment writes to that deserialized result.
        HeroConfig TmpConfig = ConvertHelper1.DeserializeFromBase64String<HeroConfig>(ConvertHelper1.SerializeToBase64(UIDataManager.Instance.GetHeroBaseConfigByName(Name)));
        TmpConfig._id = this._id;
        TmpConfig.CardId = this.CardId;
        // Quality is stored as a value but the hero keeps an index into lvData. FindIndex returns
        // -1 when no entry matches. For example, with lvData qualities 1, 3, 5 and CurrQuality 4,
        // the index is -1 until the check below.
        TmpConfig.CurrQualityIndex = TmpConfig.lvData.FindIndex(o => o.Quality == this.CurrQuality);
        TmpConfig.SkillKill.Level = SkillKillLevel;
        TmpConfig.Locked = Locked;
        TmpConfig.Exp = Exp;
        TmpConfig.Level = Level;
        TmpConfig.Type = Type;
        TmpConfig.ZhuLingLevel = ZhuLingLevel;
        // A missing quality falls back to index 0, the first lvData entry. Nothing between the
        // FindIndex call and this check reads the index, so no code sees -1.
        if (TmpConfig.CurrQualityIndex < 0)
        {
            TmpConfig.CurrQualityIndex = 0;
        }
        if (TmpConfig.SkillCaptain != null)
        {
            int baseCharacter = (TmpConfig.lvData[0].Quality + 1) / 2;
            int currCharacter = (TmpConfig.lvData[TmpConfig.CurrQualityIndex].Quality + 1) / 2;
        }

        return TmpConfig;
    }

}

[ProtoContract]
public class ZhuLingStoneConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string Name { get; set; }

    [ProtoMember(3)]
    public string ShowTips;

    [ProtoMember(4)]
    public int Count;
}

[ProtoContract]
public class ZhuLingStoneUpgradeConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public ParametersType ParametersType { get; set; }

    [ProtoMember(3)]
    public int Level { get; set; }

    [ProtoMember(4)]
    public string Name { get; set; }

    [ProtoMember(5)]
    public double Parameters;

    [ProtoMember(6)]
    public int Type;
}

[ProtoContract]
public class LiLianCardInfoConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public int HP { get; set; }

    [ProtoMember(3)]
    public double CD;

    [ProtoMember(4)]
    public string Card_Id;

    [ProtoMember(5)]
    public bool UseSKill;

    [ProtoMember(6)]
    public int Position;

}

[ProtoContract]
public class WhereDropType
{
    [ProtoMember(2)]
    public int Chapter { get; set; }
    [ProtoMember(3)]
    public int Stage { get; set; }
    /// <summary>
    /// This member is declared last but has tag 1. protobuf-net orders fields by tag, so moving the
    /// declaration does not change the format, while changing the tag does.
    /// </summary>
    [ProtoMember(1)]
    public ZhenType ZhenType;
}

[ProtoContract]
public class TalentSimpleConfig : ConfigBaseItem
{
    /// <summary>
    /// The other ConfigBaseItem subclasses in this file number their tags from 2, but this class
    /// numbers its members from 1.
    /// </summary>
    [ProtoMember(1)]
    public int SP;

    [ProtoMember(2)]
    public List<SubTalentSimpleConfig> SubTalents;

    [ProtoMember(3)]
    public int UpNum;

    /// <summary>
    /// Creating the list in the constructor means a newly built instance has an empty SubTalents
    /// list rather than null, so callers can add to it or loop over it without a null check.
    /// </summary>
    public TalentSimpleConfig()
    {
        SubTalents = new List<SubTalentSimpleConfig>();
    }
}

[ProtoContract]
public class SubTalentSimpleConfig
{
    [ProtoMember(1)]
    public List<SubTalentSimpleEffect> Effects;

    /// <summary>
    /// For the same reason, a new SubTalentSimpleConfig starts with an empty Effects list.
    /// </summary>
    public SubTalentSimpleConfig()
    {
        Effects = new List<SubTalentSimpleEffect>();
    }
}

[ProtoContract]
public class SubTalentSimpleEffect
{
    [ProtoMember(1)]
    public int SP;
}

[ProtoContract]
public class VIPGiftConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string Name;
    [ProtoMember(3)]
    public string Content;
    [ProtoMember(4)]
    public int Prices;
    [ProtoMember(5)]
    public int DiscountPrice;
    [ProtoMember(6)]
    public int BuyFatigue;
    [ProtoMember(7)]
    public string Description;
}

[ProtoContract]
public class RoleLevelConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public int Level { get; set; }
    [ProtoMember(3)]
    public int Leadership { get; set; }
    [ProtoMember(4)]
    public int InPosition { get; set; }

    [ProtoMember(5)]
    public int EveryDayExp { get; set; }
}

[ProtoContract]
public class FiefConfig:ConfigBaseItem
{
    /// <summary>
    /// Each int key maps to a list of PrivateFiefInfo entries, while NeutralFief below holds a
    /// single entry per key.
    /// </summary>
    [ProtoMember(2)]
    public Dictionary<int, List<PrivateFiefInfo>> PrivateFief;

    [ProtoMember(3)]
    public Dictionary<int, NeutralFiefInfo> NeutralFief;
}


[ProtoContract]
public class PrivateFiefInfo
{
    [ProtoMember(1)]
    public int Type;

    [ProtoMember(2)]
    public int Production;

    [ProtoMember(3)]
    public int ProductionLimit;

    [ProtoMember(4)]
    public int UpgradeCoin;

    [ProtoMember(5)]
    public int UpgradeDiamond;

    [ProtoMember(6)]
    public int Proportion;

    [ProtoMember(7)]
    public string Name;
}

[ProtoContract]
public class NeutralFiefInfo
{
    [ProtoMember(1)]
    public int Type;

    [ProtoMember(2)]
    public int Production;

    [ProtoMember(3)]
    public int ProductionLimit;

    [ProtoMember(4)]
    public string Name;

}

[ProtoContract]
public class RoleFiefConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public DateTime LastPlunder;
    [ProtoMember(3)]
    public bool IsProtect;
    [ProtoMember(4)]
    public FiefWaveConfig DefaultZhen;//防守阵容
    [ProtoMember(5)]
    public Dictionary<int, RoleFiefInfo> RoleFiefInfoDic;

    [ProtoMember(6)]
    public int Leve;

    [ProtoMember(7)]
    public int Num;//争夺次数

}

[ProtoContract]
public class RoleFiefInfo
{
    [ProtoMember(1)]
    public int Leve;
    [ProtoMember(2)]
    public DateTime HarvestTime;//采集时间
    [ProtoMember(3)]
    public int RobbedCoin;//被掠夺的总金币
    [ProtoMember(4)]
    public int RobbedDiamond;//被掠夺的总钻石
    [ProtoMember(5)]
    public int RobbedAnimal;//被掠夺的封地马匹数
}

[ProtoContract]
public class CountyFiefConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public Dictionary<int, CountyFiefInfo> CountyFiefInfoDic;
}

[ProtoContract]
public class CountyFiefInfo
{
    [ProtoMember(1)]
    public string PlayerId;
    [ProtoMember(2)]
    public string Name;//占领县的玩家姓名
    [ProtoMember(3)]
    public DateTime GetTime;//占领县的时间
    [ProtoMember(4)]
    public DateTime HarvestTime;//采集时间
    [ProtoMember(5)]
    public int Level;
    [ProtoMember(6)]
    public Role role;
    [ProtoMember(7)]
    public FiefWaveConfig DefaultZhen;//防守阵容 
}

[ProtoContract]
public class FiefWaveConfig
{
    /// <summary>
    /// Keys are ints and values are strings, and both are kept exactly as given. DefaultZhen fields
    /// in RoleFiefConfig, CountyFiefInfo and FiefLogConfig all use this shape.
    /// </summary>
    [ProtoMember(1)]
    public Dictionary<int, string> Heros;
    [ProtoMember(2)]
    public int LeaderPersion;
}

[ProtoContract]
public class RoleFiefUpgrade
{
    [ProtoMember(1)]
    public int Which;//类型
    [ProtoMember(2)]
    public int CoinOrDiamond;//金币或钻石
}

[ProtoContract]
public class FiefBattleInfo
{
    [ProtoMember(1)]
    public string mRoleID;
    [ProtoMember(2)]
    public string thisRoleID;
    [ProtoMember(3)]
    public int winNum;

    [ProtoMember(4)]
    public int Revenge;//占领值

    [ProtoMember(5)]
    public int Num;//争夺次数

    [ProtoMember(6)]
    public double CombatEffectiveness;//占领时战力

}

[ProtoContract]
public class FiefLogConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string FromPlayerId { get; set; }

    [ProtoMember(3)]
    public string ToPlayerId { get; set; }

    [ProtoMember(4)]
    public DateTime InsertDate { get; set; }

    [ProtoMember(5)]
    public int RobbedCoin { get; set; }//掠夺所得金币

    [ProtoMember(6)]
    public int RobbedDiamond { get; set; }//掠夺所得钻石

    [ProtoMember(7)]
    public int RobbedAnimal { get; set; }//掠夺所得战马

    [ProtoMember(8)]
    public string Name { get; set; }

    [ProtoMember(9)]
    public FiefWaveConfig DefaultZhen;//攻守阵容

    /// <summary>
    /// Holds HeroSimpleConfig records. Call GetHeroFromSimple on an entry to get its full
    /// HeroConfig.
    /// </summary>
    [ProtoMember(10)]
    public List<HeroSimpleConfig> Bag;//背包
}

/// <summary>
/// 采集配置
/// </summary>
[ProtoContract]
public class HarvestConfig
{
    [ProtoMember(1)]
    public int HarvestCoin;

    [ProtoMember(2)]
    public int HarvestDiamond;

    [ProtoMember(3)]
    public int HarvestAnimal;

    [ProtoMember(4)]
    public RoleFiefInfo CurRoleFiefInfo;

    [ProtoMember(5)]
    public CountyFiefInfo CurCountyFiefInfo;

}

/// <summary>
/// 军团等级表,
/// </summary>
[ProtoContract]
public class SociatyLevelConfig : ConfigBaseItem
{

    [ProtoMember(2)]
    public int Level;

    [ProtoMember(3)]
    public int NeedExp;

    [ProtoMember(4)]
    public int MaxMermberCount;

    [ProtoMember(5)]
    public double TliChangeExp;


}

[ProtoContract]
public class SociatyDonationConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public SociatyDonationType Type;

    [ProtoMember(3)]
    public int UseCount;

    [ProtoMember(4)]
    public int GetContributionExp;

    [ProtoMember(5)]
    public int GetSociatyExp;
}

/// <summary>
/// 军团奖励活动配置
/// </summary>
[ProtoContract]
public class SociatyDrawConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string Name;

    [ProtoMember(3)]
    public int Type;

    [ProtoMember(4)]
    public string RewardStr;

    [ProtoMember(5)]
    public int IcoType;
}

[ProtoContract]
public class SociatyDrawShowListConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string MaxItemRole;

    [ProtoMember(3)]
    public List<string> DrawShowStr;
}

[ProtoContract]
public class SociatyShowListConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public List<string> ShowStr;
}

[ProtoContract]
public class SociatyScienceConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string Name;

    [ProtoMember(3)]
    public string Desc;

    //等级 和 2个值
    [ProtoMember(4)]
    public Dictionary<int, SociatyObject> SociatyParame;
}

[ProtoContract]
public class SociatyObject
{
    [ProtoMember(2)]
    public double Per;

    [ProtoMember(3)]
    public int NeedContribution;
}


[ProtoContract]
public class GetRoleFief
{
    [ProtoMember(1)]
    public RoleFiefConfig RoleFief { get; set; }

    [ProtoMember(2)]
    public int Coin { get; set; }

    [ProtoMember(3)]
    public int Num { get; set; }

    [ProtoMember(4)]
    public Role role { get; set;}
}

[ProtoContract]
public class FragmentSimpleConfig
{
    [ProtoMember(1)]
    public string Name { get; set; }
    [ProtoMember(2)]
    public int Count { get; set; }
    [ProtoMember(3)]
    public string TargetHeroName { get; set; }

    /// <summary>
    /// isUsed and sortType have no ProtoMember attribute, so they are never serialized. After
    /// deserialization they hold their defaults (false and the enum's zero value).
    /// </summary>
    public bool isUsed;
    public DebrisCardSortType sortType;

    /// <summary>
    /// Looks up the full FragmentConfig by Name and writes this record's Count onto the object the
    /// lookup returns. No copy is made in this method, so the Count change lands on that returned
    /// object.
    /// </summary>
    public FragmentConfig SimpleToTotailFragment()
    {
        FragmentConfig fragmentConfig = UIDataManager.Instance.GetFragmentConfigByFragmentName(Name);
        fragmentConfig.Count = Count;
        return fragmentConfig;
    }
}

[ProtoContract]
public class NewbiGuideConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string GuideAction { get; set; }

    [ProtoMember(3)]
    public string GuideNum { get; set; }

    [ProtoMember(4)]
    public string NextGuide { get; set; }

    [ProtoMember(5)]
    public string Compulsory { get; set; }

    [ProtoMember(6)]
    public int ActionType { get; set; }

    [ProtoMember(7)]
    public string ActionParam { get; set; }

    [ProtoMember(8)]
    public string Type { get; set; }

    [ProtoMember(9)]
    public string FinishId { get; set; }

    [ProtoMember(10)]
    public string FixId { get; set; }

    [ProtoMember(11)]
    public string GuidanceType { get; set; }

    [ProtoMember(12)]
    public string GuideType { get; set; }

    [ProtoMember(13)]
    public string IsAutoClose { get; set; }

    [ProtoMember(14)]
    public string IsSubmit { get; set; }

    [ProtoMember(15)]
    public string Text { get; set; }

    [ProtoMember(16)]
    public string TextPosition { get; set; }

    [ProtoMember(17)]
    public string StageRemark { get; set; }

    [ProtoMember(18)]
    public string Remarks { get; set; }
}

[ProtoContract]
public class BuyData
{
    [ProtoMember(1)]
    public string BuyShopItemType;

    [ProtoMember(2)]
    public int chapter;

    [ProtoMember(3)]
    public int stage;
}

[ProtoContract]
public class SaveGuideNum
{
    [ProtoMember(1)]
    public string GuideAction { get; set; }

    [ProtoMember(2)]
    public string GuideNum { get; set; }
}

[ProtoContract]
public class FirstGetNewCardConfig:ConfigBaseItem
{
    [ProtoMember(2)]
    public string HeroName { get; set; }

    [ProtoMember(3)]
    public string RewardSt { get; set; }

    [ProtoMember(4)]
    public string RewardSt2 { get; set; }

    [ProtoMember(5)]
    public string Des { get; set; }

    [ProtoMember(6)]
    public string CardId { get; set; }

    [ProtoMember(7)]
    public int MinQuality { get; set; }

    [ProtoMember(8)]
    public int MaxQuality { get; set; }

}

/// <summary>
/// 活动配置类
/// </summary>
[ProtoContract]
public class SevenActivityListConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string Name { get; set; }

    [ProtoMember(3)]
    public string Desc { get; set; }

    [ProtoMember(4)]
    public int CreateDay { get; set; }

    /// <summary>
    /// The field initializer means a new instance starts with an empty ActivityList rather than
    /// null.
    /// </summary>
    [ProtoMember(5)]
    public List<SevenActivity> ActivityList = new List<SevenActivity>();
}

/// <summary>
/// 活动信息
/// </summary>
[ProtoContract]
public class SevenActivity
{
    [ProtoMember(2)]
    public int Index;

    [ProtoMember(3)]
    public string Title;

    [ProtoMember(4)]
    public string Target;

    [ProtoMember(5)]
    public string rewardStr;

    static Dictionary<string,int> axl;
    /// <summary>
    /// 获取奖励
    /// </summary>
    /// <returns></returns>
    public RewardForShow GetActivityReward()
    {
        // Parses rewardStr, a list of entries such as "金币(500)", into one RewardForShow. Scalar
        // rewards are set directly, while card, fragment, book and stone rewards are added up per
        // name in dictionaries. A null rewardStr throws NullReferenceException at the Split call.
        RewardForShow rfs = new RewardForShow();
        // Entries may be separated by ASCII or full-width semicolons, and empty pieces are
        // dropped. So "经验(10);;金币(5)；" gives two entries.
        string[] reards = (rewardStr.Split(new string[] {";", "；" },StringSplitOptions.RemoveEmptyEntries));
        foreach (var item in reards)
        {
            // Splitting on both kinds of parentheses leaves the label in slot 0 and the payload in
            // slot 1. For example, "元宝（30）" becomes ["元宝", "30"]. An entry with no payload throws
            // IndexOutOfRangeException where slot 1 is read.
            string[] rewardType = item.Split(new string[] { "（", "）", "(", ")" },StringSplitOptions.RemoveEmptyEntries);
            // Labels are matched exactly, so a label with extra spaces falls through to the
            // default case and is ignored.
            switch (rewardType[0])
            {
                case "经验":
                    // The five scalar cases assign rather than add. If the same label appears
                    // twice, the last value wins: "金币(5);金币(7)" gives Coin 7, not 12. A payload
                    // that is not a number makes Convert.ToInt32 throw FormatException.
                    rfs.Exp = Convert.ToInt32(rewardType[1]);
                    break;
                case "金币":
                    rfs.Coin = Convert.ToInt32(rewardType[1]);
                    break;
                case "元宝":
                    rfs.Diamond = Convert.ToInt32(rewardType[1]);
                    break;
                case "体力":
                    rfs.Fatigue = Convert.ToInt32(rewardType[1]);
                    break;
                case "友情点":
                    rfs.Point = Convert.ToInt32(rewardType[1]);
                    break;
                case "卡牌":
                    // The card payload is comma separated (full- or half-width). Slot 0 is the
                    // name, slot 2 the quality and the optional slot 3 a count. Slot 1 is not
                    // read.
                    string[] cards = rewardType[1].Split(new string[] { "，",","}, StringSplitOptions.RemoveEmptyEntries);
                    string name = cards[0];
                    int quality = Convert.ToInt32(cards[2]);

                    // Cards are counted per name-and-quality pair. For example, payload "A,x,3"
                    // gives key "A,3", so the same name at another quality gets a separate entry.
                    string cardKey = name + "," + quality;

                    // With a fourth field the count comes from it: "A,x,3,2" adds 2 to key "A,3".
                    // Without a fourth field each entry adds 1.
                    if (cards.Length > 3)
                    {
                        
                        int num = Convert.ToInt32(cards[3]);
                        if (rfs.CardDic.ContainsKey(cardKey))
                        {
                            rfs.CardDic[cardKey] += num;
                        }
                        else
                        {
                            rfs.CardDic.Add(cardKey, num);
                        }

                    }
                    else
                    {
                        //如果牌已经存在，那么就要计数
                        if (rfs.CardDic.ContainsKey(cardKey))
                        {
                            rfs.CardDic[cardKey] += 1;
                        }
                        else
                        {
                            rfs.CardDic.Add(cardKey, 1);
                        }

                    }
                    break;
                case "碎片":
                    string[] frags = rewardType[1].Split(new string[] { "，", "," }, StringSplitOptions.RemoveEmptyEntries);
                    // The fragment key is the name with its last two characters removed. A
                    // five-character name keeps its first three. A name shorter than two
                    // characters makes Substring throw ArgumentOutOfRangeException.
                    string fragname = frags[0].Substring(0,frags[0].Length-2);
                    // Counts for the same trimmed fragment name are added together across entries.
                    int count = Convert.ToInt32(frags[1]);
                    if (rfs.FragDic.ContainsKey(fragname))
                    {
                        rfs.FragDic[fragname] += count;
                    }
                    else
                    {
                        rfs.FragDic.Add(fragname, count);
                    }
                    break;
                case "天赋点包":
                case "技能书":
                    // Talent point packs and skill books share the Killbook dictionary, keyed by
                    // name with counts added together. They are told apart only by RewardType.
                    string[] killbooks = rewardType[1].Split(new string[] { "，", "," }, StringSplitOptions.RemoveEmptyEntries);
                    string killbookName = killbooks[0];
                    int killbookNum = Convert.ToInt32(killbooks[1]);
                    if (rfs.Killbook.ContainsKey(killbookName))
                    {
                        rfs.Killbook[killbookName] += killbookNum;
                    }
                    else
                    {
                        rfs.Killbook.Add(killbookName, killbookNum);
                    }
                    // RewardType is overwritten by each book, talent or stone entry, so when
                    // several are mixed it reflects whichever came last in rewardStr.
                    rfs.RewardType = rewardType[0] == "技能书" ? RewardType.Killbook : RewardType.TalentPoint;
                    break;
                case "灵石":
                    string[] zhulingstone = rewardType[1].Split(new string[] { "，", "," }, StringSplitOptions.RemoveEmptyEntries);
                    string zhulingstoneName = zhulingstone[0];
                    int zhulingstoneCount = Convert.ToInt32(zhulingstone[1]);
                    if (rfs.ZhuLingStoneList.ContainsKey(zhulingstoneName))
                    {
                        rfs.ZhuLingStoneList[zhulingstoneName] += zhulingstoneCount;
                    }
                    else
                    {
                        rfs.ZhuLingStoneList.Add(zhulingstoneName, zhulingstoneCount);
                    }
                    // A stone entry sets RewardType to ZhuLingStone, which replaces any value set
                    // earlier by a book or talent entry.
                    rfs.RewardType = RewardType.ZhuLingStone;
                    break;
                // Unrecognized labels are skipped without error, so new reward kinds in the data
                // are ignored until a case is added for them.
                default:
                    break;
            }
        }
        return rfs;
    }
}
