/*
 * Holds game-wide state and tuning constants as static fields that battle, UI and login code share
 * without creating an instance. Its main logic, GetFightReward, turns a battle reward into the
 * flat list DropFightCards, with one merged entry per display name. The drop-card panels read that
 * list by index. GetlvQuality and GetImageInfo map a quality of 0–9 onto the tier digit that ends
 * a card image name ("C" + card id + tier). Because everything is static, values stay until
 * overwritten, so fields such as GameManager or CurrentEnemyZhen must be set before the methods
 * that read them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class DataSource
{
    #region DataSave

    public static bool XinShouStep1Finish = true;
    public static bool XinShouStep2Finish = true;
    public static bool XinShouStep3Finish = true;
    public static int BossCoin;
    public static int BossExp;
    public static bool HasAidHero;
    public static bool HasFriendHero;
    public static int AddFriendShip;
    public static string AidHeroRoleId;
    public static List<ZhenConfig> PaTaZhenConfigs;
    public static bool PataWin = false;

    /// <summary>
    /// 开启宝箱
    /// </summary>
    public static int OpenTreasureNum = 0;

    /// <summary>
    /// 是否在等待开启宝箱
    /// </summary>
    public static bool BWaitToOpenTreasure = false;

    /// <summary>
    /// GetFightReward reads this: when it is non-null and its Lilian is nonzero, a lilianbi entry
    /// is added whatever reward is passed in.
    /// </summary>
    public static ZhenConfig CurrentEnemyZhen;
    public static int LeaderValueCurrent;
    public static HeroManager Boss;
    public static int LastChapter;
    public static GameObject SaveScence;
    public static GameObject Selector;
    /// <summary>
    /// Static handle on the running GameManager; PauseGame does nothing while it is null.
    /// </summary>
    public static GameManager GameManager;
    public static Transform PoolTransform;
    public static int Step;
    public static float TimeValue = 0f;
    public static float SpeedValue = 0f;
    public static bool BAutoFight = false;
    public static bool RefreshRoleInfo = false;
    public static bool LoginOut = false;

    /// <summary>
    /// 服务器送的天赋列表
    /// </summary>
    public static List<TalentConfig> ChallengeRoleTalent = new List<TalentConfig>();

    /// <summary>
    ///  战场上我的队伍信息数据
    /// </summary>
    public static List<BattleConfig> CurrentPlyaerTeam = new List<BattleConfig>();
    //活动战斗掉落的卡片
    public class DropFightCard
    {
        /// <summary>
        /// One display entry in DropFightCards. Type says which config field is filled:
        /// MyHeroConfig for Card and Frag, MyKillBookConfig for TalentBook, zhuLingStoneConfig for
        /// Soul. GetFightReward leaves the others null.
        /// </summary>
        public RewaedType Type;
        /// <summary>
        /// strName is the only key GetFightReward merges on, such as "C10012", "T" + skill book id
        /// or "tianfudian", so two sources that build the same name share one entry.
        /// </summary>
        public string strName;
        public HeroConfig MyHeroConfig;
        public KillBookConfig MyKillBookConfig;
        public ZhuLingStoneConfig zhuLingStoneConfig;
        /// <summary>
        /// count is the running total for the entry. Singlecount is overwritten with the latest
        /// talent-point or diamond amount, and County is set to 0 for soul stones.
        /// </summary>
        public int count;
        public int Singlecount;
        public int County;

        //奖励的类型
        public enum RewaedType
        {
            None,//无掉落
            Card,//卡片
            Frag,//碎片
            Soul,//灵魂石
            TalentBook,//技能书
            FriendShip,//好友值
            TalentPoint,
            Stone,//精华
            LiLianbi,//历练币
            Diamond//钻石
        }
    }

    //战斗奖励
    public static RewardForShow FightReward = new RewardForShow();

    /// <summary>
    /// Filled by GetFightReward and emptied by ClearDropFightCards. DropCardsManager reads indices
    /// 0–5 and DropBigCardsManager reads indices 0–3.
    /// </summary>
    public static List<DropFightCard> DropFightCards = new List<DropFightCard>();

    //玩家多次对boss总的伤害
    public static int MakeDamageBoss = 0;

    public static int Win_star = 0;
    #endregion

    #region ConstValueSpecial

    //BUFF 技能 持续时间
    public static readonly int SkillBuffDuration = 8;
    //冰冻持续时间
    public static readonly int IceDuration = 4;
    //火焰持续时间
    public static readonly int FireDuration = 8;
    //火焰百分比伤害
    public static readonly int FireValue = 4;
    //雷电持续时间
    public static readonly int ThunderDaration = 8;
    //雷电伤害值
    public static readonly int ThunderValue = 40;
    //毒药持续时间
    public static readonly int PosionDuration = 8;
    //毒药伤害值
    public static readonly int PoisonValue = 30;

    public static readonly float AttackRate_Fighter = 3f;
    public static readonly float AttackRate_Ancher = 3f;

    public static readonly float AttackRate_Wizard = 3f;


    #endregion

    #region ConstValue

    //动画速度是否正常
    public static bool AnimationTimeNor = true;
    public static Vector3 GoFightSpeed = new Vector3(10, 0, 0);
    public static Vector3 EscapeSpeed = new Vector3(10, 0, 0);
    public static float SkillScale = 1.2f;
    public static float GoFillSpeed = 17;
    public static float TeamMoveSpeed = 20;
    public static float MaxAnimationSpeed = 2.2f;

    public static int WinScence = 0;

    public static readonly float Dis_Front = 10;
    public static readonly float Dis_Middle = 21;
    public static readonly float Dis_Back = 33;

    public static readonly float ModleDes = 0.9f;

    public static readonly float ModleAdd = 1.3f;

    /// <summary>
    /// 获取角色公共攻击倍率
    /// </summary>
    /// <param name="i"></param>
    /// <returns></returns>
    public static float GetAttackRate(int i)
    {
        // 0 selects AttackRate_Fighter, 1 AttackRate_Ancher and 2 AttackRate_Wizard. Any other
        // index, negative ones included, falls back to AttackRate_Ancher. With the values above,
        // every index returns 3.
        switch (i)
        {
            case 0:
                return AttackRate_Fighter;
            case 1:
                return AttackRate_Ancher;
            case 2:
                return AttackRate_Wizard;
            default: return AttackRate_Ancher;
        }
    }
    //职业耐力加成
    public static int ProfessionOverValue = 10;

    //公共伤害系数 防守
    public static readonly int HurtRate_Fighter = 50;
    public static readonly int HurtRate_Ancher = 40;
    public static readonly int HurtRate_Wizard = 40;

    //奔跑速度加成
    public static readonly float WalkSpeedAdd = 1.2f;

    //技能持续的时间
    public static readonly int SkillDurationTime = 7;
    #endregion

    public static List<ShaoDanRewardConfig> sandang = new List<ShaoDanRewardConfig>();
    public static RewardForShow RewardForShow = new RewardForShow();

    public static Dictionary<string, NpcDialogConfig> DiaList = new Dictionary<string, NpcDialogConfig>();

    public static List<HeroConfig> DropFragment = new List<HeroConfig>();

    public static int HpRecover_WinStep = 10;

    /// <summary>
    /// 被选中的队伍
    /// </summary>
    public static List<ZhenConfig> SelectLitmitDup = new List<ZhenConfig>();
    #region
    /// <summary>
    /// 是否点击了登录了按钮
    /// </summary>
    public static bool hasSelectServer = false;

    public static bool hasKKKLoginBack = false;
    #endregion

    /// <summary>
    /// 地图是否居中
    /// </summary>
    public static bool Map_isShowCenter = false;

    /// <summary>
    /// Maps quality to an image tier string in pairs: 0–2 give "1", 3–4 give "2", 5–6 give "3", 7–8
    /// give "4" and 9 gives "5". Anything else returns null, and concatenating null adds nothing,
    /// so "C" + id + null is just "C" + id.
    /// </summary>
    public static string GetImageInfo(int quality)
    {
        switch (quality)
        {
            case 0:
                return "1";
            case 1:
                return "1";
            case 2:
                return "1";
            case 3:
                return "2";
            case 4:
                return "2";
            case 5:
                return "3";
            case 6:
                return "3";
            case 7:
                return "4";
            case 8:
                return "4";
            case 9:
                return "5";
        }
        return null;
    }

    public static Dictionary<int, List<LiLianCardInfoConfig>> LilianCardInfoConfig;

    public static Dictionary<int, HeroSimpleConfig> MyFieldEnemys;

    public static bool newguide = false;

    public static int newstep = 0;

    /// <summary>
    /// Pauses only when a GameManager is registered and its GameStart flag is set; otherwise the
    /// call has no effect.
    /// </summary>
    public static void PauseGame()
    {
        if (GameManager != null)
        {
            if (GameManager.GameStart)
            {
                GameManager.PauseTime();
            }
        }
    }

    /// <summary>
    /// Rebuilds DropFightCards from a reward, or extends it in INFINITI mode. Cards, fragments,
    /// skill books and soul stones come first, then talent points, lilianbi and diamonds. Every
    /// category uses the same scan: an entry with an equal strName gets its count increased,
    /// otherwise a new entry is appended, so the list stays in order of first appearance. Setting
    /// btianfudian to true suppresses only the talent-point and diamond entries.
    /// </summary>
    public static void GetFightReward(RewardForShow reward, bool btianfudian = false)
    {
        FightReward = reward;
        // Outside INFINITI mode each call starts from an empty list. In INFINITI mode, entries
        // from earlier calls stay and repeated rewards add to them. global:: makes this refer to
        // the GameManager type, not the static field of that name.
        if (global::GameManager.GAMEMODE != global::GameManager.GameMODE.INFINITI)
        {
            DropFightCards.Clear();
        }
        if (reward.CardDic != null)
        {
            foreach (var item in reward.CardDic)
            {
                if (String.IsNullOrEmpty(item.Key))
                    continue;
                // Card keys have the form "id,level", for example "1001,4", which gives id "1001"
                // and level "4". Keys without a comma, with a level two or more characters long,
                // or with a non-digit level are skipped.
                string[] strArray = item.Key.Split(',');
                if (strArray.Length < 2)
                    continue;
                string id = strArray[0];
                string levelStr = strArray[1];
                if (levelStr.Length > 1)
                    continue;
                if (!Char.IsDigit(levelStr[0]))
                    continue;
                // As in the fragment branch, an unknown id is skipped.
                HeroConfig config = UIDataManager.Instance.GetHeroBaseConfigByName(id);
                if (config == null)
                    continue;
                // The dropped level is written into the returned config (CurrQualityIndex 0,
                // lvData[0].Quality), and that same config object is attached to the entry as
                // MyHeroConfig.
                config.CurrQualityIndex = 0;
                config.lvData[0].Quality = Convert.ToInt16(levelStr);
                int heroQuality = config.lvData[0].Quality;
                // A first-card name at quality 4 is named as quality 5. With CardId 1001, quality
                // 4 gives GetlvQuality 2 and the name "C10012"; the bump gives tier 3 and
                // "C10013". Only the name uses the bumped value, and lvData keeps 4.
                if (Config.GetIsFirstCardName(config.Name)&&heroQuality==4)
                {
                    heroQuality = 5;
                }
                string CurName = "C" + config.CardId + GetlvQuality(heroQuality);
                DropFightCard Card_New = new DropFightCard();
                Card_New.count = item.Value;
                Card_New.strName = CurName;
                Card_New.Type = DataSource.DropFightCard.RewaedType.Card;
                Card_New.MyHeroConfig = config;

                // This linear search keeps names unique within the list; each category below
                // repeats the same merge.
                bool BfindCard = false;
                for (int i = 0; i < DropFightCards.Count; i++)
                {
                    DropFightCard temp = DropFightCards[i];
                    if (temp.strName == Card_New.strName)
                    {
                        temp.count += Card_New.count;
                        BfindCard = true;
                        break;
                    }
                }

                if (!BfindCard)
                {
                    DropFightCards.Add(Card_New);
                }
            }
        }

        // Fragment keys are plain ids, and the name uses the config's stored quality. Fragments
        // and cards share the "C" + CardId + tier form, so a fragment whose name matches an
        // existing card entry adds its count to that entry, which keeps Type Card.
        if (reward.FragDic != null)
        {
            foreach (var item in reward.FragDic)
            {
                if (String.IsNullOrEmpty(item.Key))
                    continue;
                HeroConfig config = UIDataManager.Instance.GetHeroBaseConfigByName(item.Key);
                if (config == null)
                    continue;
                config.CurrQualityIndex = 0;
                string CurName = "C" + config.CardId + GetlvQuality(config.lvData[0].Quality);
                DropFightCard Card_New = new DropFightCard();
                Card_New.count = item.Value;
                Card_New.strName = CurName;
                Card_New.Type = DataSource.DropFightCard.RewaedType.Frag;
                Card_New.MyHeroConfig = config;

                bool BfindCard = false;
                for (int i = 0; i < DropFightCards.Count; i++)
                {
                    DropFightCard temp = DropFightCards[i];
                    if (temp.strName == Card_New.strName)
                    {
                        Debug.Log("[dbg:g]" + Card_New.strName);
                        temp.count += Card_New.count;
                        BfindCard = true;
                        break;
                    }
                }

                if (!BfindCard)
                {
                    DropFightCards.Add(Card_New);
                }
                Debug.Log("[dbg:g]碎片" + Card_New.strName + "         count:" + Card_New.count);
            }
        }
        if (reward.Killbook != null)
        {
            foreach (var item in reward.Killbook)
            {
                if (String.IsNullOrEmpty(item.Key))
                    continue;
                KillBookConfig config = UIDataManager.Instance.GetKillBookConfig(item.Key);

                DropFightCard Card_New = new DropFightCard();
                Card_New.count = item.Value;
                // Skill books are named "T" + the config's _id, so they merge only with other
                // skill books of the same id.
                Card_New.strName = "T" + config._id;
                Card_New.Type = DataSource.DropFightCard.RewaedType.TalentBook;
                Card_New.MyKillBookConfig = config;

                bool BfindCard = false;
                for (int i = 0; i < DropFightCards.Count; i++)
                {
                    DropFightCard temp = DropFightCards[i];
                    if (temp.strName == Card_New.strName)
                    {
                        temp.count += Card_New.count;
                        BfindCard = true;
                        break;
                    }
                }

                if (!BfindCard)
                {
                    DropFightCards.Add(Card_New);
                }
                Debug.Log("[dbg:g]技能书" + Card_New.strName + "         count:" + Card_New.count);
            }
        }
        if (reward.ZhuLingStoneList != null)
        {
            foreach (var item in reward.ZhuLingStoneList)
            {
                if (String.IsNullOrEmpty(item.Key))
                    continue;
                ZhuLingStoneConfig config = UIDataManager.Instance.GetZhuLingConfig(item.Key);
                string imageStr = string.Empty;
                HeroConfig heroConfig = null;
                int Num = 0;
                // Soul stones are named "NoteLingSprite" + the config's _id, which keeps them
                // apart from card and skill book entries.
                imageStr = "NoteLingSprite" + config._id;
                DropFightCard Card_New = new DropFightCard();
                Card_New.count = item.Value;
                Card_New.strName = imageStr;
                Card_New.Type = DataSource.DropFightCard.RewaedType.Soul;
                Card_New.County = Num;
                Card_New.zhuLingStoneConfig = config;

                bool BfindCard = false;
                for (int i = 0; i < DropFightCards.Count; i++)
                {
                    DropFightCard temp = DropFightCards[i];
                    if (temp.strName == Card_New.strName)
                    {
                        temp.count += Card_New.count;
                        BfindCard = true;
                        break;
                    }
                }

                if (!BfindCard)
                {
                    DropFightCards.Add(Card_New);
                }
                Debug.Log("[dbg:g]灵魂石" + Card_New.strName + "         count:" + Card_New.count);
            }
        }

        // Talent points use the fixed name "tianfudian". If that entry already exists, only it
        // gets Singlecount set to this call's SP. If it is new, every entry in the list gets
        // Singlecount = SP.
        if (reward.SP != 0 && !btianfudian)
        {
            DropFightCard Card_New = new DropFightCard();
            Card_New.strName = "tianfudian";
            Card_New.Type = DataSource.DropFightCard.RewaedType.TalentPoint;
            Card_New.count = reward.SP;

            bool BfindCard = false;
            for (int i = 0; i < DropFightCards.Count; i++)
            {
                DropFightCard temp = DropFightCards[i];
                if (temp.strName == Card_New.strName)
                {
                    temp.count += Card_New.count;
                    temp.Singlecount = Card_New.count;
                    BfindCard = true;
                    break;
                }
            }

            if (!BfindCard)
            {
                DropFightCards.Add(Card_New);
                foreach (DataSource.DropFightCard dr in DropFightCards)
                {
                    dr.Singlecount = Card_New.count;
                }
            }
            Debug.Log("[dbg:g]天赋点" + Card_New.strName + "         count:" + Card_New.count);
        }

        // Lilianbi comes from CurrentEnemyZhen, not the reward, and is added even when btianfudian
        // is true. A null CurrentEnemyZhen or a Lilian of 0 adds nothing.
        if (CurrentEnemyZhen != null && CurrentEnemyZhen.Lilian != 0)
        {
            DropFightCard Card_New = new DropFightCard();
            Card_New.count = CurrentEnemyZhen.Lilian;
            Card_New.strName = "lilianbi";
            Card_New.Type = DataSource.DropFightCard.RewaedType.LiLianbi;
            bool BfindCard = false;
            for (int i = 0; i < DropFightCards.Count; i++)
            {
                DropFightCard temp = DropFightCards[i];
                if (temp.strName == Card_New.strName)
                {
                    temp.count += Card_New.count;
                    BfindCard = true;
                    break;
                }
            }
            if (!BfindCard)
            {
                DropFightCards.Add(Card_New);
            }
        }
        // Diamonds repeat the talent-point pattern but need a value above 0, whereas SP only needs
        // to be nonzero. They run after it: with SP 5 and Diamond 20 both new, every entry first
        // gets Singlecount 5 and then 20.
        if (reward.Diamond > 0 && !btianfudian)
        {
            DropFightCard Card_New = new DropFightCard();
            Card_New.count = reward.Diamond;
            Card_New.Type = DataSource.DropFightCard.RewaedType.Diamond;
            Card_New.strName = "new_yuanbao";

            bool BfindCard = false;
            for (int i = 0; i < DropFightCards.Count; i++)
            {
                DropFightCard temp = DropFightCards[i];
                if (temp.strName == Card_New.strName)
                {
                    temp.count += Card_New.count;
                    temp.Singlecount = Card_New.count;
                    BfindCard = true;
                    break;
                }
            }
            if (!BfindCard)
            {
                DropFightCards.Add(Card_New);
                foreach (DataSource.DropFightCard dr in DropFightCards)
                {
                    dr.Singlecount = Card_New.count;
                }
            }
        }
    }
    /// <summary>
    /// Integer form of the tier: 1–2 give 1, 3–4 give 2, 5–6 give 3, 7–8 give 4, 9 gives 5, and
    /// anything else gives 0. Unlike GetImageInfo, quality 0 yields 0 here, so a quality-0 card is
    /// named "C" + CardId + "0".
    /// </summary>
    public static int GetlvQuality(int quality)
    {
        switch (quality)
        {
            case 1:
                return 1;
            case 2:
                return 1;
            case 3:
                return 2;
            case 4:
                return 2;
            case 5:
                return 3;
            case 6:
                return 3;
            case 7:
                return 4;
            case 8:
                return 4;
            case 9:
                return 5;
        }
        return 0;
    }
    /// <summary>
    /// Empties the list between rewards; GetFightReward does the same itself outside INFINITI mode.
    /// </summary>
    public static void ClearDropFightCards()
    {
        DropFightCards.Clear();
    }




}
