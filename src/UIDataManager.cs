/*
 * Keeps the client's per-account game state and the loaded config tables in one shared instance,
 * and offers lookups and updates on them. Setting role or friendBag, and most changes made through
 * AddRewardData, send PureMVC notifications so that views refresh; server replies from Cmds1 are
 * merged into both role and the HeroConfig list Bag. InitBag builds Bag from role.Bag and then
 * loads the five battle teams from a per-user local file, which SaveBattleConfig writes back. Star
 * counts and stage info are fetched on first request, cached, and passed to callbacks that may
 * wait for the server reply. ClearAccountData resets the account-specific part while the config
 * lookups stay loaded.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Object = UnityEngine.Object;
using LitJson;

public class UIDataManager
{
    /// <summary>
    /// Star reward entries, copied in by InitPassRewardList, which clears the list before each
    /// fill.
    /// </summary>
    public List<StarPasssConfig> StarPasssConfigs;
    /// <summary>
    /// Normal or Hard, using the nested BattleType enum declared in the battle region below.
    /// </summary>
    public BattleType Battle_Type = BattleType.Normal;
    public ShowCardConfig ShowCardConfig;

    public int TaskChapter;
    public bool isTask;
    public bool newUser = false;

    public int Diamond;
    public int Coin;
    public double Exp;

    public DailyLoginRewardsConfig DailyLoginRewardsConfig;

    public int section;
    public HeroConfig HeadCard;
    public List<HeroConfig> Bag;

    public long serverTicks;
    public long localTicks;

    public List<LevelDataConfig> levelDataConfig;

    public Dictionary<GetNewCardType, PriceConfig> cardPricesConfig;

    public List<string> ProgressTips;

    public Dictionary<string, ShopConfig> shopConfigDic;
    public List<ChargeConfig> chargeConfigList;

    public List<EnimyCreateConfig> bossList;
    public List<SkillLevelConfig> skillLevelConfigList;
    public StageClearRecordConfig _stageClearRecord;
    /// <summary>
    /// Cache from chapter number to a list of eight star counts, one per section 1 to 8, built from
    /// _stageClearRecord by GetChapterStar. SetLevelStar writes into these lists in place, so the
    /// cache and the record stay in step.
    /// </summary>
    private Dictionary<int, List<int>> starAmountDic = new Dictionary<int, List<int>>();
    public Dictionary<string, string> SkillUpDesDic;

    public Role AidRole;

    /// <summary>
    /// Static, so it is shared outside the singleton instance and is not reset by ClearAccountData.
    /// </summary>
    public static WinInfo WinInfo = new WinInfo();

    public List<DailyLoginRewardsConfig> dailyLoginRewardsConfigList;

    //滚动公告配置
    public List<NoticeConfig> NoticeConfigList;

    public Dictionary<string, object> GuideDictionary;

    public List<EvolveCardCostConfig> evolveCostList;//卡牌进化消耗表
    public List<ZhenConfig> activityDupList;
    /// <summary>
    /// One list of ZhenConfig per limited dungeon. reduceLimitDupTime picks a list by the Chapter
    /// of its first entry.
    /// </summary>
    public List<List<ZhenConfig>> litmitDupList;
    /// <summary>
    /// Memo of coin cost per skill level, filled lazily by GetSkillLevelUpCoin, including 0 for
    /// levels that have no config row.
    /// </summary>
    public Dictionary<int, int> skillLevelUpExpDic = new Dictionary<int, int>();
    /// <summary>
    /// Hero templates keyed by ID. GetHeroBaseConfigByID hands out these shared instances directly.
    /// </summary>
    public Dictionary<string, HeroConfig> heroBaseConfigIDDic = new Dictionary<string, HeroConfig>();
    /// <summary>
    /// Hero templates keyed by name. GetHeroBaseConfigByName returns clones of these, so callers
    /// may edit the result.
    /// </summary>
    public Dictionary<string, HeroConfig> heroBaseConfigNameDic = new Dictionary<string, HeroConfig>();

    /// <summary>
    /// Fragment templates keyed by full fragment name, which includes the 碎片 suffix that
    /// GetFragmentConfigByName appends.
    /// </summary>
    public Dictionary<string, FragmentConfig> fragmentConfigNameDic = new Dictionary<string, FragmentConfig>();

    public Dictionary<string, ZhuLingStoneConfig> zhuLingConfigNameDic = new Dictionary<string, ZhuLingStoneConfig>();
    /// <summary>
    /// Despite its name this is a list, searched by level and parameter type in
    /// GetZhuLingUpgradeConfig.
    /// </summary>
    public List<ZhuLingStoneUpgradeConfig> zhuLingUpgradeConfigNameDic;

    public Dictionary<string, CardItemConfig> cardCollectConfig = new Dictionary<string, CardItemConfig>();

    public List<FragmentConfig> FragmentConfigList;
    public ShopItemListConfig ShopItemListConfig;
    public Dictionary<ShopItemType, List<ShopItemConfig>> NewShopItemConfigDictionary;
    public ShopItemListConfig WinShopItemListConfig;
    public Dictionary<ShopItemType, List<ShopItemConfig>> WinShopItemConfigDictionary;
    public ShopItemListConfig LilianShopItemListConfig;
    public Dictionary<ShopItemType, List<ShopItemConfig>> LilianShopItemConfigDictionary;
    public ShopItemListConfig FriendShopItemListConfig;
    public Dictionary<ShopItemType, List<ShopItemConfig>> FriendnShopItemConfigDictionary;

    /// <summary>
    /// Chapter and section that the player last picked; BuyShopItem sends chapterSelected and
    /// sectionSelected with each purchase and applies stage-count purchases to that stage.
    /// </summary>
    public bool MoveToLastChapter = true;
    public int chapterSelected = 1;
    public int sectionSelected = 1;

    /// <summary>
    /// The constructor is private so that Instance is the only object of this class.
    /// </summary>
    private UIDataManager()
    {
    }

    #region User & Role & friend

    /// <summary>
    /// Single shared instance, created when the class is first used.
    /// </summary>
    public static readonly UIDataManager Instance = new UIDataManager();

    public SociatyMemberConfig mSociatyMemberConfig;
    public FiefConfig fiefConfig;
    public List<SociatyLevelConfig> SociatyLevelConfigs;
    public List<SociatyDonationConfig> SociatyDonationConfigs;
    public List<SociatyDrawConfig> SociatyDrawConfigs;
    public List<SociatyScienceConfig> SociatyScienceConfigs;
    public List<NewbiGuideConfig> NewbiGuideConfigs;
    public List<FriendInfo> strangers;

    private List<KillBookConfig> KillBookList;
    public List<TalentConfig> Talents;
    private List<TalentConfig> talentConfigList;

    private User mUser;

    /// <summary>
    /// Plain wrapper over mUser; the name of this user keys both the battle team file and the local
    /// guide step.
    /// </summary>
    public User user
    {
        get { return mUser; }
        set
        {
            // Assignment happens only when the reference changes.
            if (mUser != value)
            {
                mUser = value;
            }
        }
    }

    private Role mRole;

    /// <summary>
    /// Sets the active role and prepares it for the rest of this class; reassigning the same object
    /// does nothing.
    /// </summary>
    public Role role
    {
        get { return mRole; }
        set
        {
            if (mRole != value)
            {
                mRole = value;
                // A null role is stored but returns before Global.CurrentRole, statistics and the
                // notification are updated.
                if (mRole == null)
                {
                    return;
                }
                else
                {
                    // Empty lists replace null ones so that AddRewardData and other code can Add
                    // or Find on them without null checks.
                    if (mRole.Bag == null)
                    {
                        mRole.Bag = new List<HeroSimpleConfig>();
                    }
                    if(mRole.Fragments==null)
                    {
                        mRole.Fragments = new List<FragmentSimpleConfig>();
                    }
                    if(mRole.KillBooks==null)
                    {
                        mRole.KillBooks=new List<KillBookConfig>();
                    }
                    if(mRole.ZhuLingStone==null)
                    {
                        mRole.ZhuLingStone=new List<ZhuLingStoneConfig>();
                    }
                }
                // Global.CurrentRole, statistics and views are updated only after the lists have
                // been filled in.
                Global.CurrentRole = value;
                StatisticsManager.Instance.Init();
                Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
            }
        }
    }

    private FriendBag mFriendBag;

    /// <summary>
    /// Unlike role, this setter sends UPDATE_FRIEND on every assignment, even when the same bag is
    /// assigned again.
    /// </summary>
    public FriendBag friendBag
    {
        get { return mFriendBag; }
        set
        {
            // Stored first, so listeners of UPDATE_FRIEND read the new bag.
            mFriendBag = value;
            Facade.Instance.SendNotification("UPDATE_FRIEND");
        }
    }

    private SociatyConfig mSociatyConfig;

    /// <summary>
    /// Stores the guild data, fills in defaults, and finds this role's own member entry in it.
    /// </summary>
    public SociatyConfig sociatyConfig
    {
        get
        {
            return mSociatyConfig;
        }
        set
        {
            mSociatyConfig = value;
            // A guild that arrives without science data gets an empty map, so readers of
            // SociatyScience need no null check.
            if (mSociatyConfig != null && mSociatyConfig.SociatyScience == null)
            {
                mSociatyConfig.SociatyScience = new Dictionary<string, int>();
            }
            if (value != null)
            {
                // Reaches through role, so a role must be set before a non-null guild is assigned.
                role.RoleInfo.ApplySociatyList = null;
                // Jobs are reassigned by contribution only for guilds with five or more members;
                // changeGuildJob edits the member objects and returns the same config.
                if (mSociatyConfig.Members.Count > 4)
                {
                    mSociatyConfig = changeGuildJob(mSociatyConfig);
                }

                // Stops at the first member whose _id matches the role's _id. If none matches,
                // mSociatyMemberConfig keeps its previous value.
                foreach (var item in mSociatyConfig.Members)
                {
                    if (item._id == role._id)
                    {
                        mSociatyMemberConfig = item;
                        break;
                    }
                }
            }
            else
                mSociatyMemberConfig = null;
        }
    }

    //判断抽卡界面是否显示备战按钮
    public bool GetHasEvoLeCard()
    {
        // Returns true as soon as any card in Bag shares its name and current quality with at
        // least one other card, and the first card of that group passes the checks below. An empty
        // Bag returns false.
        foreach (var item in Bag)
        {
            HeroConfig vo = item;
            // The group includes the card itself, so a count above one means a second copy with
            // the same name and the same quality at its current index.
            List<HeroConfig> sameHero = Bag.FindAll(a => a.Name == vo.Name 
                && a.lvData[a.currqualityIndex].Quality == vo.lvData[vo.currqualityIndex].Quality);
            //军阶
            if (sameHero.Count > 1)
            {
                // Only the first card of the group is checked; herb is not read after this.
                HeroConfig hera = sameHero[0];
                HeroConfig herb = sameHero[1];
                // All three must hold: Leadership at the current quality is not 999, the quality
                // is at least 3, and GetCardReachMaxQuailty reports there is still a higher
                // quality to reach.
                if (hera.lvData[hera.currqualityIndex].Leadership != 999 
                    && hera.lvData[hera.currqualityIndex].Quality >= 3
                    && GetCardReachMaxQuailty(hera)==false)
                {
                    return true;
                }
            }
        }
        return false;
    }
    //判断牌是否达到最高进化
    public bool GetCardReachMaxQuailty(HeroConfig vo)
    {
        // Compares the quality at the card's current index with the quality of the last lvData
        // entry. For qualities [1, 2, 3] and current index 2, both are 3 and the result is true;
        // at index 1 it is 2 against 3, so false.
        HeroLevelData levelData = vo.lvData[vo.CurrQualityIndex];
        int nowQuality = levelData.Quality;
        int lastQualiy = vo.lvData[vo.lvData.Count - 1].Quality;
        if(nowQuality==lastQualiy)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Wraps _stageClearRecord, the same field that GetChapterStar fills from the server and the
    /// stage-count methods read and write.
    /// </summary>
    public StageClearRecordConfig stageClearRecord
    {
        get { return _stageClearRecord; }
        set
        {
            if (_stageClearRecord != value)
            {
                _stageClearRecord = value;
            }
        }
    }

    public int localGuideStep
    {
        get
        {
            // The PlayerPrefs key is "NewGuide_" + user name + "_" + Global.ServerSource, so each
            // account on each server keeps its own step. Without a user, or without a saved key,
            // the value is -1.
            if (user != null && PlayerPrefs.HasKey("NewGuide_" + user.name + "_" +Global.ServerSource.ToString()))
            {
                return PlayerPrefs.GetInt("NewGuide_" + user.name +"_"+Global.ServerSource.ToString());
            }
            return -1;
        }
        set
        {
            // With no user the value is not stored, yet the main scene's guide display is still
            // refreshed below.
            if (user != null)
            {
                PlayerPrefs.SetInt("NewGuide_" + user.name +"_"+Global.ServerSource.ToString(), value);
            }

            // The guide display is refreshed only when the main scene manager exists.
            if (MainSceneManager.Instance != null)
            {
                MainSceneManager.Instance.UpdateGuideShow();
            }
        }
    }

    //清除角色数据
    public void ClearAccountData()
    {
        // Resets account-specific state. Config tables such as the hero, fragment and VIP lookups
        // stay loaded for the next account.
        strangers = null;
        newUser = false;
        mFriendBag = null;
        mUser = null;
        mRole = null;
        AidRole = null;
        battleDic = null;
        _stageClearRecord = null;
        NoticeConfigList = null;
        dailyLoginRewardsConfigList = null;
        mSociatyConfig = null;
        bossList = null;
        // These dictionaries are emptied in place rather than replaced, because they are created
        // with their fields and are not null-checked elsewhere.
        starAmountDic.Clear();
        cardCollectConfig.Clear();

        // Guide progress held by NewGuildManager is cleared together with the account.
        NewGuildManager.Instance.Clear();
    }

    /// <summary>
    /// 新手引导信息
    /// </summary>
    /// <param name="GuideNum">引导编号</param>
    /// <param name="GuideAction">引导操作</param>
    /// <returns></returns>
    public NewbiGuideConfig GetNewGuildConfig(string GuideNum, string GuideAction)
    {
        // Returns the first entry that matches both the guide number and the guide action, or null
        // when none matches; NewbiGuideConfigs must have been loaded before this is called.
        NewbiGuideConfig tempResult = NewbiGuideConfigs.Find(a => a.GuideAction == GuideAction && a.GuideNum == GuideNum);
        return tempResult;
    }

    //处理角色客户端数据
    //每张卡的ID有服务器端Bag中的Cfg表协议生成
    public List<HeroConfig> GetHeroConfigFromSimple(List<HeroSimpleConfig> param)
    {
        // Converts each simple card one to one through GetHeroFromSimple and keeps the input
        // order, so index i of the result matches index i of param.
        List<HeroConfig> resultData = new List<HeroConfig>();
        for (int i = 0, length = param.Count; i < length; i++)
        {
            resultData.Add(param[i].GetHeroFromSimple());
        }
        return resultData;
    }
    /// <summary>
    /// 获取碎片数量
    /// </summary>
    /// <param name="vo"></param>
    /// <returns></returns>
    public int GetFragmentConut(FragmentConfig vo)
    {
        // Fragments are matched by Name, and a fragment the role does not hold counts as 0.
        FragmentSimpleConfig data = role.Fragments.Find(a => a.Name == vo.Name);
        int count = data == null ? 0 : data.Count;
        return count;
    }

    public List<HeroSimpleConfig> GetHeroSimpleConfigFromHero(List<HeroConfig> param)
    {
        // Reverse of GetHeroConfigFromSimple: each HeroConfig is reduced with GetHeroSimpleConfig,
        // in the same order.
        List<HeroSimpleConfig> resultData = new List<HeroSimpleConfig>();
        for (int i = 0, length = param.Count; i < length; i++)
        {
            resultData.Add(param[i].GetHeroSimpleConfig());
        }
        return resultData;
    }

    public void InitBag()
    {
        if (mRole == null)
            return;
        // Bag is rebuilt from scratch, so any earlier HeroConfig objects are no longer in it;
        // BagDataChange rebinds team seats to new objects by _id.
        Bag = GetHeroConfigFromSimple(mRole.Bag);
        // HeadCard is null when no card in Bag has the role's HeadCardId.
        HeadCard = Bag.Find(t => t._id == mRole.RoleInfo.HeadCardId);
        // Must come after Bag is built: the saved team file is resolved against Bag by card _id,
        // and it also needs user to be set for the file path.
        GetBattleConfig();
        Facade.Instance.SendNotification("UPDATE_BAG");
    }

    public void AddBag(List<HeroConfig> param)
    {
        // Appends only to the client-side Bag; role.Bag is not changed here.
        Bag.AddRange(param);
        Facade.Instance.SendNotification("UPDATE_BAG");
    }

    public void InitTalentList(List<TalentConfig> data)
    {
        if (role == null)
            return;
        // Templates are stored first because ChangeSimpleTalentConfig looks each talent up in
        // talentConfigList.
        talentConfigList = data;
        if (Talents == null)
        {
            Talents = new List<TalentConfig>();
        }
        Talents.Clear();
        // Talents is replaced by a new list built from the role's simple talent state.
        Talents = ChangeSimpleTalentConfig(role.Talents);
    }

    public List<TalentConfig> ChangeSimpleTalentConfig(List<TalentSimpleConfig> data)
    {
        List<TalentConfig> result = new List<TalentConfig>();
        foreach (TalentSimpleConfig c in data)
        {
            // Each simple talent is matched to its template by _id, and the template object itself
            // receives the role's values, so talentConfigList entries carry the current role's
            // state afterwards.
            TalentConfig tTalent = talentConfigList.Find(a => a._id == c._id);

            tTalent.SP = c.SP;
            tTalent.UpNum = c.UpNum;

            // Sub-talents and their effects are matched by position: sub-talent counter and effect
            // effectCounter of the template take their SP from the same positions in c.SubTalents.
            int counter = 0;
            foreach (SubTalentConfig t in tTalent.SubTalents)
            {
                int effectCounter = 0;
                foreach (SubTalentEffect e in t.Effects)
                {
                    e.SP = c.SubTalents[counter].Effects[effectCounter].SP;
                    effectCounter++;
                }
                counter++;
            }

            result.Add(tTalent);
        }

        return result;
    }

    public void InitKillBookList(List<KillBookConfig> data)
    {
        // The list is created once and then cleared and refilled, so references obtained through
        // GetaAllKillBookConfig see the new contents.
        if (KillBookList == null)
        {
            KillBookList = new List<KillBookConfig>();
        }
        KillBookList.Clear();
        foreach (KillBookConfig c in data)
        {
            KillBookList.Add(c);

        }
    }

    #endregion

    #region VIPConfig
    /// <summary>
    /// VIP configs keyed by VIP level; null until InitVipDic runs.
    /// </summary>
    private Dictionary<int, VIPConfig> VIPConfigDic;
    /// <summary>
    /// VIP gift configs keyed by their _id string; GetVipGiftConfig looks them up with the level's
    /// decimal text, so the gift for level 3 must have _id "3".
    /// </summary>
    private Dictionary<string, VIPGiftConfig> VIPGiftConfigDic;
    public VIPConfig GetVipConfig(int vipLevel)
    {
        VIPConfig result = null;
        // Returns null both before InitVipDic has run and for a level that has no entry.
        if (VIPConfigDic != null && VIPConfigDic.ContainsKey(vipLevel))
        {
            result = VIPConfigDic[vipLevel];
        }
        return result;
    }
    public VIPGiftConfig GetVipGiftConfig(int vipLevel)
    {
        VIPGiftConfig result = null;
        if (VIPGiftConfigDic != null && VIPGiftConfigDic.ContainsKey(vipLevel.ToString()))
        {
            result = VIPGiftConfigDic[vipLevel.ToString()];
        }
        return result;
    }
    public void InitVipDic(List<VIPConfig> data)
    {
        if (VIPConfigDic == null)
        {
            VIPConfigDic = new Dictionary<int, VIPConfig>();
        }
        VIPConfigDic.Clear();
        foreach (VIPConfig c in data)
        {
            // Dictionary.Add throws ArgumentException on a second entry with the same VIP level,
            // so the input must hold each level once.
            VIPConfigDic.Add(c.VIP, c);
        }
    }

    public void InitVipGiftDic(List<VIPGiftConfig> data)
    {
        if (VIPGiftConfigDic == null)
        {
            VIPGiftConfigDic = new Dictionary<string, VIPGiftConfig>();
        }
        VIPGiftConfigDic.Clear();
        foreach (VIPGiftConfig c in data)
        {
            // As with VIP levels, a duplicate _id throws.
            VIPGiftConfigDic.Add(c._id, c);
        }
    }

    #endregion

    #region RoleLevelConfig
    private Dictionary<int, RoleLevelConfig> RoleLevelConfigDic;
    public void InitRoleLevelDic(List<RoleLevelConfig> data)
    {
        if (RoleLevelConfigDic == null)
        {
            RoleLevelConfigDic = new Dictionary<int, RoleLevelConfig>();
        }
        RoleLevelConfigDic.Clear();
        foreach (RoleLevelConfig c in data)
        {
            // One entry per level; a duplicate level throws, and GetRoleLevelConfig returns null
            // for levels that are absent.
            RoleLevelConfigDic.Add(c.Level, c);
        }
    }

    public RoleLevelConfig GetRoleLevelConfig(int level)
    {
        RoleLevelConfig result = null;
        if (RoleLevelConfigDic != null && RoleLevelConfigDic.ContainsKey(level))
        {
            result = RoleLevelConfigDic[level];
        }
        return result;
    }

    #endregion
    #region LimitConfig
    /// <summary>
    /// Limit configs keyed by the LimitIdEum that each config reports through GetLimitId.
    /// </summary>
    private Dictionary<LimitIdEum, LimitConfig> RoleLimConfigDic;
    public void InitRoleLimmitDic(List<LimitConfig> data)
    {
        if (RoleLimConfigDic == null)
        {
            RoleLimConfigDic = new Dictionary<LimitIdEum, LimitConfig>();
        }
        RoleLimConfigDic.Clear();
        foreach (LimitConfig c in data)
        {
            // Each key comes from c.GetLimitId(), so two configs mapping to the same enum value
            // throw.
            RoleLimConfigDic.Add(c.GetLimitId(), c);
        }
    }

    public LimitConfig GetRolLimitConfig(LimitIdEum value)
    {
        LimitConfig result = null;
        if (RoleLimConfigDic != null && RoleLimConfigDic.ContainsKey(value))
        {
            result = RoleLimConfigDic[value];
        }
        return result;
    }

    /// <summary>
    /// 获取整个连携技能队伍的配置
    /// </summary>
    /// <param name="heroName">卡牌名字,注意不是ID</param>
    /// <returns></returns>
    public List<LianXieSkillConfig> GetLianXieSkillConfig(string heroName)
    {
        // Returns null for an empty name or before InitLianXieSkillDic; otherwise a list, which is
        // empty when no entry has that CardName.
        if (string.IsNullOrEmpty(heroName))
        {
            return null;
        }
        if (lianXieSkillDic == null)
        {
            return null;
        }
        List<LianXieSkillConfig> result = lianXieSkillDic.FindAll(a => a.CardName == heroName);
        return result;
    }

    /// <summary>
    /// Despite its name this is the list passed to InitLianXieSkillDic, kept by reference.
    /// </summary>
    private List<LianXieSkillConfig> lianXieSkillDic;
    public void InitLianXieSkillDic(List<LianXieSkillConfig> data)
    {
        lianXieSkillDic = data;
    }

    #endregion


    public void InitPassRewardList(List<StarPasssConfig> listDa)
    {
        // The list is copied element by element, so later changes to listDa itself do not affect
        // StarPasssConfigs.
        if (StarPasssConfigs == null)
        {
            StarPasssConfigs = new List<StarPasssConfig>();
        }
        StarPasssConfigs.Clear();
        foreach (StarPasssConfig c in listDa)
        {
            StarPasssConfigs.Add(c);
        }
    }

    #region 商店道具

    public void BuyShopItem(ShopConfig bagGridProp)
    {
        // Shows a confirm box; the purchase runs only when the player confirms. The price and the
        // diamond check use the config's currPrice.
        MsgBox.Instance.Show(result =>
        {
            if (result)
            {
                // The diamond check is made on the client before any request, using the role's
                // current Diamond.
                if (role.RoleInfo.Diamond < bagGridProp.currPrice)
                {
                    UITool.ShowFloatMsg("元宝不足");
                    return;
                }
                UITool.ShowLoading(true, true);

                // The selected chapter and section go with every purchase, so a stage-count
                // purchase applies to the stage the player last picked.
                BuyData tempData = new BuyData();
                tempData.BuyShopItemType = bagGridProp._id;
                tempData.chapter = chapterSelected;
                tempData.stage = sectionSelected;

                Cmds1.BuyShopItem(tempData, param =>
                {
                    // curBuyIndex is set by the BuyShopItemType overload, so calling this overload
                    // directly uses whatever index that overload stored last.
                    if (curBuyIndex == BuyShopItemType.BuyHardStageNum)
                    {
                        // The amount is the text inside the first parentheses of GitSt, in ASCII
                        // or full-width form. For "x(3)" the split gives ["x", "3"], and 3 times
                        // are added to the selected stage.
                        string[] tempKeyValue = bagGridProp.GitSt.Split(new string[] { "(", ")", "（", "）" }, StringSplitOptions.RemoveEmptyEntries);

                        AddLevelLastTimes(chapterSelected, sectionSelected, int.Parse(tempKeyValue[1]));

                        Facade.Instance.SendNotification("UPDATA_STAGERECORD_INFO");
                    }

                    // The reply's rewards are merged into role and Bag through AddRewardData
                    // before the loading overlay is closed.
                    UITool.ShowFloatMsg("购买成功, " + bagGridProp.effect + "+" + bagGridProp.effectValue);
                    AddRewardData(param);
                    UITool.ShowLoading(false, true);

                    if (sendStatistic)
                    {
                        StatisticsManager.Instance.LogUserGold();
                    }
                });
            }
        }, "提 示", "确定花费 [ff0000]" + bagGridProp.currPrice + " [-]元宝购买 [00ff00]" + bagGridProp.effectValue + "[-] " + bagGridProp.effect, "确 定", "取 消", true);
    }

    /// <summary>
    /// Set by the enum overload of BuyShopItem and read inside the purchase reply callback.
    /// </summary>
    private BuyShopItemType curBuyIndex;
    /// <summary>
    /// Statistics are logged after the purchase only for the three item types that set this flag.
    /// </summary>
    private bool sendStatistic;

    public void BuyShopItem(BuyShopItemType index)
    {
        // Both fields are written before the purchase starts because the reply callback reads them
        // later.
        curBuyIndex = index;
        sendStatistic = false;
        StatisticsManager.Instance.remain_Gold = role.RoleInfo.Diamond;
        if (index == BuyShopItemType.BuyFatigue)
        {
            sendStatistic = true;
            StatisticsManager.Instance.GoldType = 52;
        }
        else if (index == BuyShopItemType.JJCNum)
        {
            sendStatistic = true;
            StatisticsManager.Instance.GoldType = 54;
        }
        else if (index == BuyShopItemType.BuyHardStageNum)
        {
            sendStatistic = true;
            StatisticsManager.Instance.GoldType = 56;
        }

        StatisticsManager.Instance.remain_Gold = role.RoleInfo.Diamond;
        StatisticsManager.Instance.GoldType = 5;

        // The shop config is found by the enum's name; a type with no entry in shopConfigDic
        // throws KeyNotFoundException.
        ShopConfig tempConfig = shopConfigDic[index.ToString()];
        BuyShopItem(tempConfig);
    }

    #endregion

    #region 批处理

    public void AddRewardData(RewardConfig param, bool replaceCard = false, bool showFloatMsg = true)
    {
        #region 处理英雄卡片
        // Merges a server reward into the client state, one section at a time; each section runs
        // only when its field is non-null and sends its own notification.
        if (param.RewardCards != null)
        {
            // By default the cards are new and are appended to both role.Bag and Bag, so the two
            // lists grow together.
            if (!replaceCard)
            {
                AudioTool.PlaySound("GetItemSound.mp3");
                role.Bag.AddRange(param.RewardCards);
                Bag.AddRange(GetHeroConfigFromSimple(param.RewardCards));
            }
            else
            {
                // With replaceCard, each card replaces the entry with the same _id in both lists;
                // cards the role does not already hold are skipped.
                for (int i = 0, length = param.RewardCards.Count; i < length; i++)
                {
                    HeroSimpleConfig tHero = param.RewardCards[i];
                    int roleIndex = role.Bag.FindIndex(t => t._id == tHero._id);
                    int bagIndex = Bag.FindIndex(t => t._id == tHero._id);
                    // Only roleIndex is checked, so this relies on role.Bag and Bag holding the
                    // same _ids.
                    if (roleIndex != -1)
                    {
                        role.Bag[roleIndex] = tHero;
                        Bag[bagIndex] = tHero.GetHeroFromSimple();
                    }
                }
            }
            Facade.Instance.SendNotification("UPDATE_BAG");
        }
        #endregion

        #region 处理碎片
        // Fragments with a name the role already holds add to its count; new names are added as
        // they are. A held count of 5 plus a reward of 3 gives 8.
        if (param.RewardFragments != null)
        {
            for (int i = 0, length = param.RewardFragments.Count; i < length; i++)
            {
                FragmentSimpleConfig fragment = param.RewardFragments[i];
                // The reward's fragment object itself is added to role.Fragments when the name is
                // new.
                FragmentSimpleConfig find = role.Fragments.FirstOrDefault(t => t.Name == fragment.Name);
                if (find != null)
                {
                    find.Count += fragment.Count;
                }
                else
                {
                    role.Fragments.Add(fragment);
                }
            }
            Facade.Instance.SendNotification("UPDATE_DEBRIS_BAG");
        }
        #endregion

        #region 处理用户信息
        // The whole RoleInfo is replaced, not merged, so the reply must carry complete role info.
        if (param.roleInfo != null)
        {
            role.RoleInfo = param.roleInfo;
            // Recomputed because the head card ID may have changed together with the role info.
            HeadCard = Bag.Find(t => t._id == param.roleInfo.HeadCardId);
            Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
        }
        #endregion



        #region 处理任务
        // Tasks and limit counts are replaced wholesale with the server's lists.
        if (param.CurrTasks != null)
        {
            role.CurrTasks = param.CurrTasks;
            Facade.Instance.SendNotification("UPDATE_TASK");
        }
        #endregion

        #region 处理城池放置次数
        // No notification is sent for LimitDic.
        if (param.LimitDic != null)
        {
            role.LimitDic = param.LimitDic;
        }
        #endregion

        #region 技能书和灵石添加
        if (param.RewardKillBooks != null)
        {
            foreach (KillBookSimpleConfig killBookConfig in param.RewardKillBooks)
            {
                // A book with no entry is first added from the KillBookList template; an entry at
                // a zero count is kept and takes the new count below. GetKillBookConfig needs
                // InitKillBookList to have run.
                if (Instance.role.KillBooks.Find(c => c.ForTalent == killBookConfig.BookForTalent) == null)
                {
                    Instance.role.KillBooks.Add(Instance.GetKillBookConfig(killBookConfig.BookForTalent));
                }
            }

            // Rebuilds the role's book list. For books named in the reward, the reward's BookCount
            // becomes the new Count (it replaces the count, not adds to it); other books are kept
            // unchanged.
            List<KillBookConfig> tempList = new List<KillBookConfig>();

            // Every held book is compared with every reward entry, and the Contains checks keep
            // tempList free of duplicates.
            for (int i = 0; i < Instance.role.KillBooks.Count; i++)
            {
                KillBookConfig t = Instance.role.KillBooks[i];
                foreach (KillBookSimpleConfig b in param.RewardKillBooks)
                {
                    if (t.ForTalent == b.BookForTalent)
                    {
                        if (b.BookCount == 0)
                        {
                        }
                        else
                        {
                            // The count is set, not added. A held count of 2 and a reported count
                            // of 5 gives 5.
                            t.Count = b.BookCount;
                            if (!tempList.Contains(t))
                            {
                                tempList.Add(t);
                            }
                        }
                    }
                    else
                    {
                        // A book that does not match this entry is kept; a match with another
                        // entry may still set its count.
                        if (!tempList.Contains(t))
                        {
                            tempList.Add(t);
                        }
                    }
                }
            }

            // Books that an entry reports at 0 are dropped, even where another entry let them in.
            tempList.RemoveAll(t => param.RewardKillBooks.Exists(b => b.BookForTalent == t.ForTalent && b.BookCount == 0));
            // The role's book list is replaced by the rebuilt one before views are notified.
            Instance.role.KillBooks = tempList;

            role.KillBooks = Instance.role.KillBooks;
            Facade.Instance.SendNotification("UPDATE_KILLBOOK_BAG");

        }

        // Stones with a name the role already holds add to its count; new names are added as they
        // are, using the reward's object.
        if (param.ZhuLingStoneList != null)
        {
            for (int i = 0, length = param.ZhuLingStoneList.Count; i < length; i++)
            {
                ZhuLingStoneConfig zhulinconfig = param.ZhuLingStoneList[i];
                // Stones are matched by Name, in the same way as fragments above.
                ZhuLingStoneConfig find = role.ZhuLingStone.FirstOrDefault(t => t.Name == zhulinconfig.Name);
                if (find != null)
                {
                    find.Count += zhulinconfig.Count;
                }
                else
                {
                    role.ZhuLingStone.Add(zhulinconfig);
                    Log.Cly("zhulinconfig conut:" + zhulinconfig.Count,"");
                }
            }
            Facade.Instance.SendNotification("UPDATE_ZHULING_BAG");
        }

        #endregion
        // The message is shown only when it is non-empty and showFloatMsg is true.
        if (!string.IsNullOrEmpty(param.Message))
        {
            if (showFloatMsg)
                UITool.ShowFloatMsg(param.Message);
        }
    }

    public void ReduceLevelLastTimes(int chapter, int section, int times)
    {
        // Reads the current count, which is 0 when no record is loaded, and writes back count
        // minus times. For 3 left and times 1, 2 is stored. Writing needs _stageClearRecord to be
        // loaded.
        int newTimes = GetLevelLastTimes(chapter, section);
        newTimes -= times;

        _stageClearRecord.SetTimesByCS(chapter, section, newTimes);
    }

    public void AddLevelLastTimes(int chapter, int section, int times)
    {
        // Same read and write as ReduceLevelLastTimes, adding instead. For 2 left and times 3, 5
        // is stored.
        int newTimes = GetLevelLastTimes(chapter, section);
        newTimes += times;

        _stageClearRecord.SetTimesByCS(chapter, section, newTimes);
    }

    public int GetLevelLastTimes(int chapter, int section)
    {
        // With no record loaded, every stage reads as 0 remaining times.
        if (_stageClearRecord == null)
        {
            return 0;
        }
        else
        {
            return _stageClearRecord.GetTimesByCS(chapter, section);
        }
    }

    public void SetLevelStar(int chapter, int section, int starCount)
    {
        // Stars only ever go up: the chapter list and the record change only when starCount beats
        // the stored value. A stored 2 with a new 3 gives 3; a new 1 leaves 2.
        GetChapterStar(chapter, (list) =>
        {
            // The index is clamped into the eight-entry list, so section 0 maps to entry 0 and
            // section 9 maps to entry 7.
            if (list[Mathf.Clamp(section - 1, 0, list.Count - 1)] < starCount)
            {
                list[Mathf.Clamp(section - 1, 0, list.Count - 1)] = starCount;
                _stageClearRecord.SetStarByCS(chapter, section, starCount);
            }

            // Clearing section 8 uses up one of that stage's remaining times, whether or not the
            // star count rose.
            if (section == 8)
            {
                ReduceLevelLastTimes(chapter, section, 1);
            }
        });
    }

    /// <summary>
    /// Callbacks waiting for chapter stars, in call order; each index pairs with the chapter at the
    /// same index of mapStarChapter.
    /// </summary>
    private List<Action<List<int>>> mapStarCallback = new List<Action<List<int>>>();
    /// <summary>
    /// Chapter for each queued callback, so that the reply can hand each one its own chapter's
    /// list.
    /// </summary>
    private List<int> mapStarChapter = new List<int>();

    public void GetLevelStar(int chapter, int section, Action<int> callback)
    {
        // GetChapterStar queues each call, so every callback gets its own section's value.
        GetChapterStar(chapter, (list) =>
        {
            callback(list[Mathf.Clamp(section - 1, 0, list.Count - 1)]);
        });
    }

    public void GetChapterStar(int chapter, Action<List<int>> callback)
    {
        // Callbacks are queued with their chapters while the first request is in flight.
        // isLoadingMapStar keeps it to a single GetMapStarList call, and every queued callback gets
        // its own chapter's list when it returns.
        mapStarCallback.Add(callback);
        mapStarChapter.Add(chapter);
        // No record yet: the first caller starts the server request, and later callers only add
        // themselves to the queue.
        if (_stageClearRecord == null)
        {
            if (isLoadingMapStar)
            {
                return;
            }
            isLoadingMapStar = true;

            Cmds1.GetMapStarList(param =>
            {
                isLoadingMapStar = false;
                _stageClearRecord = param;
                // Each queued chapter's list is built once from the record and cached, then passed
                // to the callback queued with it.
                for (int j = 0, length = mapStarCallback.Count; j < length; j++)
                {
                    int queuedChapter = mapStarChapter[j];
                    if (!starAmountDic.ContainsKey(queuedChapter))
                    {
                        List<int> tempList = new List<int>();
                        // Eight sections per chapter, read as sections 1 to 8.
                        for (int i = 0; i < 8; i++)
                        {
                            tempList.Add(_stageClearRecord.GetStarByCS(queuedChapter, i + 1));
                        }
                        starAmountDic.Add(queuedChapter, tempList);
                    }
                    mapStarCallback[j](starAmountDic[queuedChapter]);
                }
                mapStarCallback.Clear();
                mapStarChapter.Clear();
            });
        }
        else
        {
            // With the record loaded, the list is built once per chapter and reused from
            // starAmountDic afterwards.
            if (!starAmountDic.ContainsKey(chapter))
            {
                List<int> tempList = new List<int>();
                for (int i = 0; i < 8; i++)
                {
                    tempList.Add(_stageClearRecord.GetStarByCS(chapter, i + 1));
                }
                starAmountDic.Add(chapter, tempList);
            }
            // Callbacks still queued are handed the list of the chapter from this call, and the
            // queue is emptied.
            for (int i = 0, length = mapStarCallback.Count; i < length; i++)
            {
                mapStarCallback[i](starAmountDic[chapter]);
            }
            mapStarCallback.Clear();
            mapStarChapter.Clear();
        }
    }

    #endregion

    public bool IsBagOverflow()
    {
        // Overflow means strictly more cards than MaxBag; a bag exactly at MaxBag is not
        // overflowing.
        return Bag.Count > role.RoleInfo.MaxBag;
    }

    /// <summary>
    /// Stage info cached by the key chapter + "_" + section, loaded from local storage on the first
    /// GetStageInfo call.
    /// </summary>
    private Dictionary<string, ZhenConfig> stageInfoDic;

    public void SaveStageInfo()
    {
        // Writes only if a server fetch has added an entry since the data was loaded.
        if (StageInfoChange)
        {
            DataReader.SaveStageInfoDic(stageInfoDic);
        }
    }

    /// <summary>
    /// Set whenever GetStageInfo adds an entry fetched from the server.
    /// </summary>
    private bool StageInfoChange;

    public void GetStageInfo(int chapter, int section, Action<ZhenConfig> callback)
    {
        if (callback != null)
        {
            // The key is built as "chapter_section"; chapter 3, section 5 gives "3_5".
            string key = chapter + "_" + section;

            // When the cache is loaded, a hit answers at once and a miss asks the server, stores
            // the reply and saves the cache immediately.
            if (stageInfoDic != null)
            {
                if (stageInfoDic.ContainsKey(key))
                {
                    callback(stageInfoDic[key]);
                }
                else
                {
                    // The ContainsKey check covers another request for the same key that finished
                    // first.
                    Cmds1.GetStageInfo(chapter, section, param =>
                    {
                        StageInfoChange = true;
                        if (!stageInfoDic.ContainsKey(key))
                        {
                            stageInfoDic.Add(key, param);
                        }
                        callback(param);

                        DataReader.SaveStageInfoDic(stageInfoDic);
                    });
                }
            }
            else
            {
                // First use: the local cache is read before the lookup, and the same hit-or-fetch
                // steps run once it arrives.
                DataReader.ReadStageInfoDic(data =>
                {
                    stageInfoDic = data;
                    if (stageInfoDic.ContainsKey(key))
                    {
                        callback(stageInfoDic[key]);
                    }
                    else
                    {
                        Cmds1.GetStageInfo(chapter, section, param =>
                        {
                            StageInfoChange = true;
                            if (!stageInfoDic.ContainsKey(key))
                            {
                                stageInfoDic.Add(key, param);
                            }
                            callback(param);

                            DataReader.SaveStageInfoDic(stageInfoDic);
                        });
                    }
                });
            }
        }
    }

    public HeroConfig GetHeroBaseConfigByID(string heroId)
    {
        // Returns null for a null ID or an unknown ID. The result is the shared template, not a
        // copy.
        if (heroId == null)
        {
            return null;
        }

        if (heroBaseConfigIDDic.ContainsKey(heroId))
        {
            return heroBaseConfigIDDic[heroId];
        }
        else
        {
            return null;
        }
    }

    public HeroConfig GetHeroBaseConfigByName(string name)
    {
        // Returns a clone so that callers can change the card without touching the template;
        // unknown names give null.
        if (heroBaseConfigNameDic.ContainsKey(name))
        {
            HeroConfig heroConfig = (HeroConfig)heroBaseConfigNameDic[name].Clone();

            return heroConfig;
        }
        return null;
    }

    public FragmentConfig GetFragmentConfigByName(string name)
    {
        // The lookup key is the name with 碎片 appended. The dictionary's own instance is returned,
        // so changes to it affect every later lookup.
        if (fragmentConfigNameDic.ContainsKey(name + "碎片"))
        {
            FragmentConfig Config = (FragmentConfig)fragmentConfigNameDic[name + "碎片"].Clone();

            return fragmentConfigNameDic[name + "碎片"];
        }
        return null;
    }
    public FragmentConfig GetFragmentConfigByFragmentName(string name)
    {
        // Looks up by the full fragment name and returns the stored instance, or null when the
        // name is unknown.
        if (fragmentConfigNameDic.ContainsKey(name))
        {
            FragmentConfig Config = (FragmentConfig)fragmentConfigNameDic[name].Clone();
            return fragmentConfigNameDic[name];
        }
        return null;
    }

    public ZhuLingStoneConfig GetZhuLingConfig(string name)
    {
        // Returns the stored stone template, or null for an unknown name.
        if (zhuLingConfigNameDic.ContainsKey(name))
        {
            ZhuLingStoneConfig Config = zhuLingConfigNameDic[name];
            return zhuLingConfigNameDic[name];
        }
        return null;
    }

    public ZhuLingStoneUpgradeConfig GetZhuLingUpgradeConfig(int level, ParametersType type)
    {
        // First upgrade entry whose level and parameter type both match, or null; the LINQ call
        // throws ArgumentNullException if the list has not been loaded.
        return zhuLingUpgradeConfigNameDic.FirstOrDefault(o => o.Level == level && o.ParametersType == type);
    }

    public RewardForShow GetRewardFromString(string rewardSt)
    {
        RewardForShow result = new RewardForShow();
        // Parses a reward string into a RewardForShow; null or empty input gives an empty result.
        if (string.IsNullOrEmpty(rewardSt))
        {
            return result;
        }

        // Entries are separated by ASCII or full-width semicolons, and empty pieces are dropped.
        // "金币(100);元宝(5)" gives two entries, Coin 100 and Diamond 5, with RewardType Multi.
        string[] rewardStrArray = rewardSt.Split(new string[] { ";", "；" }, StringSplitOptions.RemoveEmptyEntries);

        for (int i = 0; i < rewardStrArray.Length; i++)
        {
            // Each entry is name(value); splitting on both kinds of parentheses gives [name,
            // value]. "金币(100)" becomes ["金币", "100"].
            string[] key_value = rewardStrArray[i].Split(new string[] { "（", "）", "(", ")" }, StringSplitOptions.RemoveEmptyEntries);
            // Each case handles one reward name. The single-value cases overwrite their field, so
            // a repeated name keeps the last value, while the card, fragment, book and stone cases
            // add up.
            switch (key_value[0])
            {
                case "经验":
                    result.Exp = Convert.ToInt32(key_value[1]);
                    result.RewardType = RewardType.Exp;
                    break;
                case "经验百分比":
                    // The value is a percentage of the role's EveryDayExp for its current level,
                    // rounded up. A value of 50 with EveryDayExp 301 gives 150.5, stored as 151.
                    // This case needs a role and its level config, and it leaves RewardType
                    // unchanged.
                    double str = System.Convert.ToInt32(key_value[1]) * 0.01;//转换为点几的小数
                    var roleLevel = Instance.role.RoleInfo.Level;
                    var roleExp = Instance.GetRoleLevelConfig(roleLevel).EveryDayExp;
                    int newExp = System.Convert.ToInt32(Math.Ceiling((roleExp * str)));
                    result.Exp = newExp;
                    break;
                case "金币":
                    result.Coin = Convert.ToInt32(key_value[1]);
                    result.RewardType = RewardType.Coin;
                    break;
                case "天赋点":
                    result.SP = Convert.ToInt32(key_value[1]);
                    result.RewardType = RewardType.SP;
                    break;
                case "元宝":
                    result.Diamond = Convert.ToInt32(key_value[1]);
                    result.RewardType = RewardType.Diamond;
                    break;
                case "体力":
                    result.Fatigue = Convert.ToInt32(key_value[1]);
                    result.RewardType = RewardType.Fatigue;
                    break;
                case "胜点":
                    result.WinCount = Convert.ToInt32(key_value[1]);
                    result.RewardType = RewardType.WinCount;
                    break;
                case "历练币":
                    result.LiLian = Convert.ToInt32(key_value[1]);
                    result.RewardType = RewardType.LiLian;
                    break;
                case "友情点":
                    result.Point = Convert.ToInt32(key_value[1]);
                    result.RewardType = RewardType.Point;
                    break;
                case "卡牌":
                    // Card values are comma lists (ASCII or full-width) of name, an unread second
                    // field, quality and an optional count. "Name,x,3,2" gives the key "Name,3"
                    // with count 2; with no count, each occurrence adds 1.
                    string[] splits = key_value[1].Split(new string[] { "，", "," }, StringSplitOptions.RemoveEmptyEntries);
                    string heroName = splits[0];
                    int heroQuality = Convert.ToInt32(splits[2]);
                    string key = heroName + "," + heroQuality;
                    // The fourth field, when present, gives the count; otherwise each occurrence
                    // adds one to the entry for that name and quality.
                    if (splits.Length > 3)
                    {
                        int n = Convert.ToInt32(splits[3]);
                        if (result.CardDic.ContainsKey(key))
                        {
                            result.CardDic[key] += n;
                        }
                        else
                        {
                            result.CardDic.Add(key, n);
                        }
                    }
                    else if (result.CardDic.ContainsKey(key))
                    {
                        result.CardDic[key]++;
                    }
                    else
                    {
                        result.CardDic.Add(key, 1);
                    }
                    result.RewardType = RewardType.CardDic;
                    break;
                case "碎片":
                    string[] debrisSplits = key_value[1].Split(new string[] { "，", "," }, StringSplitOptions.RemoveEmptyEntries);
                    // The last two characters are removed from the name, so "Name碎片,4" stores 4
                    // under "Name"; GetFragmentConfigByName puts the suffix back for lookup.
                    string debrisName = debrisSplits[0].Substring(0, debrisSplits[0].Length - 2);
                    int debrisCount = Convert.ToInt32(debrisSplits[1]);
                    if (result.FragDic.ContainsKey(debrisName))
                    {
                        result.FragDic[debrisName] += debrisCount;
                    }
                    else
                    {
                        result.FragDic.Add(debrisName, debrisCount);
                    }
                    result.RewardType = RewardType.FragDic;
                    break;
                // Both names share the book parsing and differ only in the RewardType they set.
                case "天赋点包":
                case "技能书":
                    string[] killBookInfo = key_value[1].Split(new string[] { "，", "," }, StringSplitOptions.RemoveEmptyEntries);
                    string killBookForTalent = killBookInfo[0];
                    int killBookNum = Convert.ToInt32(killBookInfo[1]);
                    if (result.Killbook.ContainsKey(killBookForTalent))
                    {
                        result.Killbook[killBookForTalent] += killBookNum;
                    }
                    else
                    {
                        result.Killbook.Add(killBookForTalent, killBookNum);
                    }
                    // 技能书 gives Skillbook, and 天赋点包 gives TalentBag.
                    result.RewardType = key_value[0] == "技能书" ? RewardType.Skillbook : RewardType.TalentBag;
                    break;
                case "灵石":
                    string[] zhulibInfo = key_value[1].Split(new string[] { "，", "," }, StringSplitOptions.RemoveEmptyEntries);
                    string zhulingForTalent = zhulibInfo[0];
                    int zhulingNum = Convert.ToInt32(zhulibInfo[1]);
                    if (result.ZhuLingStoneList.ContainsKey(zhulingForTalent))
                    {
                        result.ZhuLingStoneList[zhulingForTalent] += zhulingNum;
                    }
                    else
                    {
                        result.ZhuLingStoneList.Add(zhulingForTalent, zhulingNum);
                    }
                    result.RewardType = RewardType.ZhuLingStone;
                    break;
                case "初始卡牌":
                    // Reads the name of the role's first card; the value holds "|"-separated pairs
                    // of card name and reward string separated by ":".
                    string firstDataCard = Instance.role.Bag[0].Name;
                    string[] allData = key_value[1].Split('|');

                    foreach (var item in allData)
                    {
                        string[] cards = item.Split(':');
                        if (cards[0] == firstDataCard)
                        {
                            // The pair whose card name matches the first card is parsed by a
                            // separate call with its own result object.
                            GetRewardFromString(cards[1]);
                        }
                    }

                    break;
                // Unknown names are logged as errors and skipped, and the remaining entries are
                // still parsed.
                default:
                    Debug.LogError("奖励字段 出现未处理类型：" + key_value[0]);
                    break;
            }
        }

        // With more than one entry, Multi replaces whatever type the last entry set.
        if (rewardStrArray.Length > 1)
        {
            result.RewardType = RewardType.Multi;
        }

        return result;
    }

    #region battle

    /// <summary>
    /// True while a GetMapStarList request is in flight, so that GetChapterStar sends only one.
    /// </summary>
    private bool isLoadingMapStar;
    /// <summary>
    /// Every hero and sub-hero placed in any team; GetBattleConfig, FirstSetBattleConfig,
    /// SaveBattleConfig and BagDataChange rebuild it.
    /// </summary>
    private List<HeroConfig> teamCardList;
    /// <summary>
    /// Team number 1 to 5 mapped to its five seats.
    /// </summary>
    private Dictionary<int, List<BattleConfig>> battleDic;
    public enum BattleType
    {
        Normal = 0,
        Hard = 1
    }

    public int GetBagRemainNum()
    {
        // Negative when the bag already holds more than MaxBag cards.
        return mRole.RoleInfo.MaxBag - Bag.Count;
    }

    public int GetSkillLevelUpCoin(int level)
    {
        // Returns 0 without caching while the skill level list is not loaded.
        if (skillLevelConfigList == null)
        {
            return 0;
        }

        // The first lookup per level searches the list and memoises the coin cost; a level with no
        // row is cached as 0.
        if (!skillLevelUpExpDic.ContainsKey(level))
        {
            SkillLevelConfig tTemp = skillLevelConfigList.FirstOrDefault(t => t.Level == level);
            skillLevelUpExpDic.Add(level, tTemp == null ? 0 : tTemp.Coin);
        }

        return skillLevelUpExpDic[level];
    }

    public KillBookConfig GetKillBookConfig(string forTalent)
    {
        // Returns null when no book has that ForTalent; the list must be filled by
        // InitKillBookList first.
        return KillBookList.Find(c => c.ForTalent == forTalent);
    }

    public List<KillBookConfig> GetaAllKillBookConfig()
    {
        return KillBookList;
    }

    public int GetLevelUpExp(int level, int quality)
    {
        // Defaults to 1000 when no level data is loaded.
        if (levelDataConfig == null)
        {
            return 1000;
        }
        // Level and quality are clamped into range, so level 0 reads the first row and a level
        // past the end reads the last. Level 5 and quality 2 read LevelUpExp[1] of row 4.
        LevelDataConfig levelData = levelDataConfig[Mathf.Clamp(level - 1, 0, levelDataConfig.Count - 1)];
        return levelData.LevelUpExp[Mathf.Clamp(quality - 1, 0, levelData.LevelUpExp.Count - 1)];
    }

    public int GetSacrificeExp(int level, int quality)
    {
        // Same lookup as GetLevelUpExp, on SacrificeExp, with a default of 100.
        if (levelDataConfig == null)
        {
            return 100;
        }
        LevelDataConfig levelData = levelDataConfig[Mathf.Clamp(level - 1, 0, levelDataConfig.Count - 1)];
        return levelData.SacrificeExp[Mathf.Clamp(quality - 1, 0, levelData.SacrificeExp.Count - 1)];
    }

    public List<BattleConfig> GetBattleConfig(int key)
    {
        // Returns null until teams exist and for keys outside 1 to 5.
        if (battleDic != null && battleDic.ContainsKey(key))
        {
            return battleDic[key];
        }
        return null;
    }

    public void GetBattleConfig()
    {
        // With an empty Bag nothing is loaded, and battleDic keeps its previous value.
        if (Bag.Count <= 0)
        {
            return;
        }
        if (teamCardList == null)
        {
            teamCardList = new List<HeroConfig>();
        }
        teamCardList.Clear();
        Log.Wsy("[GetBattleConfig] Bag Count:" + Bag.Count);
        // The team file is per user name, so user must be set before this runs.
        string path = Config.GetDataPath("BattleConfig_" + user.name + ".txt");
        byte[] bytes;
        // A new user, or a missing file, gets the default teams instead of the saved ones.
        if (newUser || !ResManager.Instance.ReadFromLocal(out bytes, path))
        {
            FirstSetBattleConfig();
        }
        else
        {
            string content = ConvertHelper1.DeserializeFromBytes<string>(bytes);
            // The saved text holds five teams separated by "#", each with five seats separated by
            // ";", each seat being "heroId,subHeroId,seat". A file with fewer parts throws
            // IndexOutOfRangeException.
            string[] teams = content.Split('#');
            battleDic = new Dictionary<int, List<BattleConfig>>();
            string logText = "GetBattleConfig From cache:";
            // Teams are keyed 1 to 5, and team i is read from part i - 1.
            for (int i = 1, teamCount = 6; i < teamCount; i++)
            {
                List<BattleConfig> team = new List<BattleConfig>();
                // Seat IDs are resolved against the current Bag; an ID no longer in Bag, or an
                // empty one, leaves that slot null.
                string[] seats = teams[i - 1].Split(';');
                for (int j = 0, seatCount = 5; j < seatCount; j++)
                {
                    // The seat number is parsed with int.Parse, so a non-numeric third field
                    // throws FormatException.
                    string[] seatData = seats[j].Split(',');
                    HeroConfig hero = Bag.FirstOrDefault(o => o._id == seatData[0]);
                    HeroConfig subHero = Bag.FirstOrDefault(o => o._id == seatData[1]);
                    logText = logText + "\n" + string.Format("[{0}-{1}]id={2}, {3}", i, j, seatData[0], hero != null);
                    BattleConfig battle = new BattleConfig();
                    // The stored seat number is kept as saved; it is not derived from the position
                    // j.
                    battle.seat = int.Parse(seatData[2]);
                    battle.hero = hero;
                    battle.subHero = subHero;
                    team.Add(battle);
                    if (battle.hero != null)
                    {
                        teamCardList.Add(battle.hero);
                    }
                    if (battle.subHero != null)
                    {
                        teamCardList.Add(battle.subHero);
                    }
                }
                battleDic.Add(i, team);
            }
            // If no saved card could be found in Bag, the default teams are built instead.
            if (teamCardList.Count == 0)
            {
                FirstSetBattleConfig();
            }
        }
    }

    private void FirstSetBattleConfig()
    {
        // Builds five teams of five empty seats, except that team 1 seat 0 holds Bag[0] with seat
        // 1 and Type 1. Callers must ensure that Bag is non-empty and that teamCardList exists.
        battleDic = new Dictionary<int, List<BattleConfig>>();
        for (int i = 1, teamCount = 6; i < teamCount; i++)
        {
            List<BattleConfig> team = new List<BattleConfig>();
            for (int j = 0, seatCount = 5; j < seatCount; j++)
            {
                BattleConfig battle;
                // Only the first slot of the first team is filled, so a fresh layout has exactly
                // one card in play.
                if (i == 1 && j == 0)
                {
                    battle = new BattleConfig();
                    battle.seat = 1;
                    battle.hero = Bag[0];
                    battle.hero.Type = 1;
                }
                else
                {
                    battle = new BattleConfig();
                }
                team.Add(battle);
                if (battle.hero != null)
                {
                    teamCardList.Add(battle.hero);
                }
                if (battle.subHero != null)
                {
                    teamCardList.Add(battle.subHero);
                }
            }
            battleDic.Add(i, team);
        }
    }

    public void SaveBattleConfig()
    {
        if (battleDic == null)
        {
            return;
        }
        // Rebuilds teamCardList while encoding the teams in the same format that GetBattleConfig
        // reads.
        string path = Config.GetDataPath("BattleConfig_" + user.name + ".txt");
        teamCardList.Clear();
        // One string per team 1 to 5, so battleDic must hold those five keys with five seats each.
        string[] teams = new string[5];
        for (int i = 1, teamCount = 6; i < teamCount; i++)
        {
            List<BattleConfig> team = battleDic[i];
            string[] seats = new string[5];
            for (int j = 0, seatCount = 5; j < seatCount; j++)
            {
                BattleConfig battle = team[j];
                if (battle.hero != null)
                {
                    teamCardList.Add(battle.hero);
                }
                if (battle.subHero != null)
                {
                    teamCardList.Add(battle.subHero);
                }
                // An empty slot is written as an empty ID. A seat with hero "a1", no sub-hero and
                // seat 1 is written as "a1,,1".
                seats[j] = (battle.hero != null ? battle.hero._id : string.Empty) + "," + (battle.subHero != null ? battle.subHero._id : string.Empty) + "," + battle.seat;
            }
            teams[i - 1] = string.Join(";", seats);
        }
        Log.Wsy("TeamCard:" + teamCardList.Count);
        // The file is written only when at least one card is placed, so an all-empty layout never
        // replaces a saved file.
        if (teamCardList.Count > 0)
        {
            ResManager.Instance.SaveToLocal(ConvertHelper1.SerializeToBytes(string.Join("#", teams)), path);
            Log.Wsy("SaveBattleConfig");
        }
    }

    public void BagDataChange()
    {
        // Does nothing before any teams exist.
        if (battleDic == null)
        {
            return;
        }
        teamCardList.Clear();
        for (int i = 1, teamCount = 6; i < teamCount; i++)
        {
            List<BattleConfig> team = battleDic[i];
            for (int j = 0, seatCount = 5; j < seatCount; j++)
            {
                BattleConfig tBattle = team[j];
                // Each seat is rebound to the Bag object with the same _id, so teams point at
                // current card data; a card no longer in Bag empties its slot.
                if (tBattle.hero != null)
                {
                    tBattle.hero = Bag.FirstOrDefault(o => o._id == tBattle.hero._id);
                }
                if (tBattle.subHero != null)
                {
                    tBattle.subHero = Bag.FirstOrDefault(o => o._id == tBattle.subHero._id);
                }
                if (tBattle.hero != null)
                {
                    teamCardList.Add(tBattle.hero);
                }
                if (tBattle.subHero != null)
                {
                    teamCardList.Add(tBattle.subHero);
                }
            }
        }
    }

    public List<HeroConfig> GetTeamCard()
    {
        // Returns the live list, which the team methods rebuild, and creates an empty one if none
        // exists yet.
        if (teamCardList == null)
        {
            teamCardList = new List<HeroConfig>();
        }
        return teamCardList;
    }

    public int GetBagIndex(HeroConfig item)
    {
        if (Bag != null)
        {
            // Returns -1 when Bag is null or when the card is not found in it.
            return Bag.IndexOf(item);
        }
        return -1;
    }

    public int GetDebrisIndex(FragmentSimpleConfig item)
    {
        // Returns -1 when no role is set.
        if (mRole != null)
        {
            return mRole.Fragments.IndexOf(item);
        }
        return -1;
    }

    public string GetGuildJoName(SociatyMemberJob value)
    {
        // Maps each guild job to its display name; any other value gives an empty string.
        switch (value)
        {
            case SociatyMemberJob.Chairman:
                return "会长";
            case SociatyMemberJob.Vice_Chairman:
                return "副会长";
            case SociatyMemberJob.Eliter:
                return "精英";
            case SociatyMemberJob.Members:
                return "团员";
            case SociatyMemberJob.Normal:
                return "普通成员";
            default:
                break;
        }
        return string.Empty;
    }

    public SociatyConfig changeGuildJob(SociatyConfig sociaty)
    {
        // Chairman and vice chairman keep their jobs; all other members are ranked.
        List<SociatyMemberConfig> ranked = sociaty.Members.FindAll(c =>
            c.Job != SociatyMemberJob.Chairman &&
           c.Job != SociatyMemberJob.Vice_Chairman);
        // Sorted by Contribution from highest to lowest (y is compared with x) using a
        // culture-aware, case-insensitive string comparison.
        ranked.Sort((x, y) =>
           {
               return StringComparer.CurrentCultureIgnoreCase.Compare(y.Contribution, x.Contribution);
           });

        SociatyConfig tempSecConfig;
        // The count includes the chairman and vice chairman even though they are not in ranked.
        int currMemberNumber = sociaty.Members.Count;
        int startIndex = 0;
        // The ranked members from 0 up to ceil(25% of the count) become Eliter. With 10 members,
        // that is the first 3 of them.
        int JinyingStopIndex = (int)Math.Ceiling((double)currMemberNumber * 0.25);
        int tuanyuanStopIndex = (int)Math.Ceiling((double)currMemberNumber * 0.71);
        ranked.GetRange(startIndex, JinyingStopIndex).ForEach(
            c =>
            {
                c.Job = SociatyMemberJob.Eliter;
            });
        tempSecConfig = sociaty;
        return tempSecConfig;
    }

    public void reduceLimitDupTime()
    {
        // Finds the dungeon whose first stage has the chapter of DataSource.CurrentEnemyZhen;
        // litmitDupList must be loaded and hold such a dungeon.
        litmitDupList.Find(aa => aa[0].Chapter == DataSource.CurrentEnemyZhen.Chapter).ForEach(c =>
            {
                // Remaining attempts never go below 0 for every stage of the current enemy
                // formation's dungeon.
                c.LastNum = c.LastNum > 0 ? c.LastNum - 1 : 0;
            });
    }

    public void reducePataDupTime( int stage)
    {
        // Lowers LastNum by one on the entry in NewPataDupView.pataAllData whose Stage equals
        // stage.
        NewPataDupView.pataAllData.Find(aa => aa.Stage == stage).LastNum--;
    }

    #endregion
}
