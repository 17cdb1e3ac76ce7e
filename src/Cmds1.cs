/*
 * Turns each server command into one static call. The arguments are packed into a single payload
 * and passed to ConvertHelper1 along with ExchangeBase.carrier and the command's ExchangeMethod.
 * Every method returns void, so the reply can reach the caller only through action. A command with
 * no arguments passes String.Empty. A command with one value passes it unchanged, whether int,
 * string, enum or data object. A command with several values wraps them in a List<string>, and any
 * int, bool or enum among them is turned into text with ToString.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The commands the client sends to the game server. Each one queues a single request through
/// ConvertHelper1 under its own ExchangeMethod; a command with several arguments sends them as a
/// list of strings, in the order of its parameters. The Handle* fief commands use the fief path.
/// </summary>
public static class Cmds1
{
    /// <summary>
    /// playId is sent alone as a plain string. The updated friend data comes back as a FriendBag,
    /// the same reply type that RefuseInvite, RemoveFriend and GetFriendList use.
    /// </summary>
    public static void AcceptInvite(string playId, Action<FriendBag> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.AcceptInvite, playId, action);
    }

    /// <summary>
    /// activityId is sent as a bare string. error defaults to null, so a call with only two
    /// arguments passes null for it to ConvertHelper1.
    /// </summary>
    public static void AcitivtyReward(string activityId, Action<RewardConfig> action, Action<String> error = null)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.AcitivtyReward, activityId, action, error);
    }

    /// <summary>
    /// The reply is a List&lt;string&gt;, the same shape CancelAddSociaty returns when it withdraws
    /// a request by the same sociatyId.
    /// </summary>
    public static void AddSociatyByScId(string sociatyId, Action<List<string>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.AddSociatyByScId, sociatyId, action, error);
    }

    /// <summary>
    /// agree is converted with bool.ToString, so the payload reads [memberId, "True"] or [memberId,
    /// "False"]. Swapping the two entries would change what the server receives.
    /// </summary>
    public static void AgreeAddSociaty(string memberId, bool agree, Action<SociatyConfig> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.AgreeAddSociaty, new List<string> { memberId, agree.ToString() }, action, error);
    }

    /// <summary>
    /// Three strings are packed in a fixed order. For currency 100 and goodId g, the list is
    /// ["100", g, member name of itemType], because an enum's ToString gives its name, not its
    /// number. GetShopItemList, by contrast, passes the same enum as a value.
    /// </summary>
    public static void BuyAShopItem(int currency, string goodId, ShopItemType itemType, Action<RewardConfig> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.BuyAShopItem, new List<string> { currency.ToString(), goodId, itemType.ToString() }, action, error);
    }

    /// <summary>
    /// The whole BuyData object is the payload rather than a string list. error is optional here.
    /// </summary>
    public static void BuyShopItem(BuyData buyData, Action<RewardConfig> action, Action<String> error = null)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.BuyShopItem, buyData, action, error);
    }

    /// <summary>
    /// No argument is needed, so String.Empty fills the payload slot. No error callback can be
    /// given.
    /// </summary>
    public static void BuyToLiLian(Action<RewardConfig> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.BuyToLiLian, String.Empty, action);
    }

    public static void CancelAddSociaty(string sociatyId, Action<List<string>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.CancelAddSociaty, sociatyId, action, error);
    }

    /// <summary>
    /// chargeId travels alone. The reply is a full Role rather than a RewardConfig.
    /// </summary>
    public static void Charge(string chargeId, Action<Role> action, Action<String> error = null)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.Charge, chargeId, action, error);
    }

    /// <summary>
    /// ClearFloor and WinTenTime both reply with GetShaoDanReward1Config instead of RewardConfig.
    /// Neither accepts an error callback.
    /// </summary>
    public static void ClearFloor(Action<GetShaoDanReward1Config> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.ClearFloor, String.Empty, action);
    }

    /// <summary>
    /// Four strings are sent in the order name, slogan, desc, icon. The reply pairs two results in
    /// one KeyValuePair: Key holds the SociatyConfig and Value the RewardConfig.
    /// </summary>
    public static void CreateSociaty(string name, string slogan, string desc, string icon, Action<KeyValuePair<SociatyConfig, RewardConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.CreateSociaty, new List<string> { name, slogan, desc, icon }, action, error);
    }

    public static void DebugGetEnemy(Action<bool> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.DebugGetEnemy, String.Empty, action, error);
    }

    /// <summary>
    /// text is passed through unchanged as the single payload, and the result arrives as a
    /// RewardConfig.
    /// </summary>
    public static void DebugGetReward(string text, Action<RewardConfig> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.DebugGetReward, text, action, error);
    }

    /// <summary>
    /// No payload is sent and the reply is only a bool. There is no error parameter, so the
    /// four-argument overload is used.
    /// </summary>
    public static void DissolveSociaty(Action<bool> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.DissolveSociaty, String.Empty, action);
    }

    /// <summary>
    /// memberId is sent alone. The reply is the updated SociatyConfig, as with AgreeAddSociaty and
    /// RemoveSociatyMember.
    /// </summary>
    public static void EnhanceSociatyMember(string memberId, Action<SociatyConfig> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.EnhanceSociatyMember, memberId, action, error);
    }

    /// <summary>
    /// EvolveCard and UpgradeCard both send a UseCards1 object unchanged. Only UpgradeCard also
    /// takes an error callback.
    /// </summary>
    public static void EvolveCard(UseCards1 useCards, Action<RewardConfig> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.EvolveCard, useCards, action);
    }

    /// <summary>
    /// killBookId is sent alone. ExchangeKillBook sends the same id together with a count.
    /// </summary>
    public static void ExchangeKBookToSp(string killBookId, Action<RewardConfig> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.ExchangeKBookToSp, killBookId, action, error);
    }

    /// <summary>
    /// count is converted to text after the id. For count 3 the payload is [killBookId, "3"].
    /// </summary>
    public static void ExchangeKillBook(string killBookId, int count, Action<RewardConfig> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.ExchangeKillBook, new List<string> { killBookId, count.ToString() }, action, error);
    }

    /// <summary>
    /// Fight(3, 5) sends ["3", "5"] and the reply is a plain string. chapter goes out exactly as
    /// given, so any chapter offset, such as the one Challenge_type describes for trial chapters,
    /// must already be in it, because nothing here adds one.
    /// </summary>
    public static void Fight(int chapter, int stage, Action<string> action, Action<String> error = null)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.Fight, new List<string> { chapter.ToString(), stage.ToString() }, action, error);
    }

    /// <summary>
    /// stage and npcId are already strings and go out in that order with no conversion. WinToLiLian
    /// uses the same order.
    /// </summary>
    public static void FightToLiLian(string stage, string npcId, Action<string> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.FightToLiLian, new List<string> { stage, npcId }, action);
    }

    /// <summary>
    /// fragmentName is the whole payload, and the combined result comes back as a RewardConfig.
    /// </summary>
    public static void FragmentCombining(string fragmentName, Action<RewardConfig> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.FragmentCombining, fragmentName, action, error);
    }

    public static void GainDailyLoginRewards(Action<RewardConfig> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GainDailyLoginRewards, String.Empty, action, error);
    }

    /// <summary>
    /// taskId is sent alone. There is no error callback, so only action can be supplied.
    /// </summary>
    public static void GainTaskReward(string taskId, Action<RewardConfig> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GainTaskReward, taskId, action);
    }

    /// <summary>
    /// Sends String.Empty and receives a List&lt;ZhenConfig&gt;. GetAllLiLianList, GetStageList and
    /// ReStartLiLian return the same type, while GetRoleZhen and GetStageInfo return a single
    /// ZhenConfig.
    /// </summary>
    public static void GetActivityChapterList(Action<List<ZhenConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetActivityChapterList, String.Empty, action, error);
    }

    /// <summary>
    /// error defaults to null here. GetActivityList(cb) therefore compiles, while the neighbouring
    /// GetActivityChapterList needs both callbacks.
    /// </summary>
    public static void GetActivityList(Action<List<ActivityConfig>> action, Action<String> error = null)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetActivityList, String.Empty, action, error);
    }

    /// <summary>
    /// No argument is sent, and the pending members come back as a List&lt;SociatyMemberConfig&gt;.
    /// </summary>
    public static void GetAddSociatyList(Action<List<SociatyMemberConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetAddSociatyList, String.Empty, action, error);
    }

    public static void GetAllFragmentConfigs(Action<List<FragmentConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetAllFragmentConfigs, String.Empty, action, error);
    }

    /// <summary>
    /// Sends String.Empty and receives every hero as a List&lt;HeroConfig&gt;. error is required.
    /// </summary>
    public static void GetAllHeroes(Action<List<HeroConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetAllHeroes, String.Empty, action, error);
    }

    public static void GetAllKillBooks(Action<List<KillBookConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetAllKillBooks, String.Empty, action, error);
    }

    public static void GetAllLiLianList(Action<List<ZhenConfig>> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetAllLiLianList, String.Empty, action);
    }

    /// <summary>
    /// The reply is a string-to-string dictionary, the same shape GetSkillUpDesXyList and
    /// SaveNewbiGuide return.
    /// </summary>
    public static void GetAllSkillDesc(Action<Dictionary<string, string>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetAllSkillDesc, String.Empty, action, error);
    }

    public static void GetAllSkillLevel(Action<List<SkillLevelConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetAllSkillLevel, String.Empty, action, error);
    }

    public static void GetAllSociatyDonationList(Action<List<SociatyDonationConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetAllSociatyDonationList, String.Empty, action, error);
    }

    public static void GetAllSociatyDrawList(Action<List<SociatyDrawConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetAllSociatyDrawList, String.Empty, action, error);
    }

    public static void GetAllSociatyLevelList(Action<List<SociatyLevelConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetAllSociatyLevelList, String.Empty, action, error);
    }

    public static void GetAllSociatyScienceList(Action<List<SociatyScienceConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetAllSociatyScienceList, String.Empty, action, error);
    }

    public static void GetAllTalents(Action<List<TalentConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetAllTalents, String.Empty, action, error);
    }

    public static void GetAllVIPList(Action<List<VIPConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetAllVIPList, String.Empty, action, error);
    }

    public static void GetAllZhulingList(Action<List<ZhuLingStoneConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetAllZhulingList, String.Empty, action, error);
    }

    public static void GetAllZhulingUpgradeList(Action<List<ZhuLingStoneUpgradeConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetAllZhulingUpgradeList, String.Empty, action, error);
    }

    /// <summary>
    /// Unlike the argument-free getters around it, this one sends vipGiftId and replies with a
    /// RewardConfig, not a list.
    /// </summary>
    public static void GetBuyGiftList(string vipGiftId, Action<RewardConfig> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetBuyGiftList, vipGiftId, action);
    }

    public static void GetCardCollection(Action<CardCollectionConfig> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetCardCollection, String.Empty, action);
    }

    public static void GetChargeList(Action<List<ChargeConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetChargeList, String.Empty, action, error);
    }

    public static void GetDailyLoginRewardsList(Action<List<DailyLoginRewardsConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetDailyLoginRewardsList, String.Empty, action, error);
    }

    public static void GetEnemyList(Action<List<EnimyCreateConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetEnemyList, String.Empty, action, error);
    }

    public static void GetEvolvCostList(Action<List<EvolveCardCostConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetEvolvCostList, String.Empty, action, error);
    }

    public static void GetFirstGetNewCardList(Action<List<FirstGetNewCardConfig>> action, Action<String> error = null)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetFirstGetNewCardList, String.Empty, action, error);
    }

    public static void GetFriendList(Action<FriendBag> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetFriendList, String.Empty, action);
    }

    public static void GetGiftList(Action<List<VIPGiftConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetGiftList, String.Empty, action, error);
    }

    /// <summary>
    /// The reply is a dictionary from int to lists of FriendInfo. RandomHelpRoles returns a flat
    /// List&lt;FriendInfo&gt; instead.
    /// </summary>
    public static void GetHelperList(Action<Dictionary<int, List<FriendInfo>>> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetHelperList, String.Empty, action);
    }

    public static void GetLevelData(Action<List<LevelDataConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetLevelData, String.Empty, action, error);
    }

    /// <summary>
    /// stage is passed as a raw int, not turned into text as ints inside multi-argument lists are.
    /// The reply keys lists of LiLianCardInfoConfig by int, the same shape SaveLiLianCardsInfo
    /// sends.
    /// </summary>
    public static void GetLiLianCardsInfo(int stage, Action<Dictionary<int, List<LiLianCardInfoConfig>>> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetLiLianCardsInfo, stage, action);
    }

    public static void GetLianXieSkillList(Action<List<LianXieSkillConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetLianXieSkillList, String.Empty, action, error);
    }

    public static void GetLimitConfigList(Action<List<LimitConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetLimitConfigList, String.Empty, action, error);
    }

    public static void GetMapStarList(Action<StageClearRecordConfig> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetMapStarList, String.Empty, action);
    }

    public static void GetMySociaty(Action<SociatyConfig> action, Action<String> error = null)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetMySociaty, String.Empty, action, error);
    }

    /// <summary>
    /// cardType goes out as the enum value itself. GetNewCardPrices replies with a dictionary keyed
    /// by the same GetNewCardType.
    /// </summary>
    public static void GetNewCard(GetNewCardType cardType, Action<RewardConfig> action, Action<String> error = null)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetNewCard, cardType, action, error);
    }

    public static void GetNewCardPrices(Action<Dictionary<GetNewCardType, PriceConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetNewCardPrices, String.Empty, action, error);
    }

    /// <summary>
    /// error is optional, and the reply is a RoleInfo rather than a full Role.
    /// </summary>
    public static void GetNewRoleInfo(Action<RoleInfo> action, Action<String> error = null)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetNewRoleInfo, String.Empty, action, error);
    }

    public static void GetNewbiGuideList(Action<List<NewbiGuideConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetNewbiGuideList, String.Empty, action, error);
    }

    public static void GetNoticeList(Action<List<NoticeConfig>> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetNoticeList, String.Empty, action);
    }

    public static void GetNpcDialogList(Action<Dictionary<string, NpcDialogConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetNpcDialogList, String.Empty, action, error);
    }

    /// <summary>
    /// GetPvPRivalList and GetPvPTop10 both return Dictionary&lt;int, Role&gt;. Neither takes an
    /// error callback.
    /// </summary>
    public static void GetPvPRivalList(Action<Dictionary<int, Role>> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetPvPRivalList, String.Empty, action);
    }

    public static void GetPvPTop10(Action<Dictionary<int, Role>> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetPvPTop10, String.Empty, action);
    }

    /// <summary>
    /// userId is sent alone. SearchRoleById has the same shape with a roleId argument.
    /// </summary>
    public static void GetRoleInfo(string userId, Action<Role> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetRoleInfo, userId, action, error);
    }

    public static void GetRoleLevelList(Action<List<RoleLevelConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetRoleLevelList, String.Empty, action, error);
    }

    /// <summary>
    /// roleId is the only payload, and error is optional. The reply is a single ZhenConfig.
    /// </summary>
    public static void GetRoleZhen(string roleId, Action<ZhenConfig> action, Action<String> error = null)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetRoleZhen, roleId, action, error);
    }

    /// <summary>
    /// dayId and index are both strings already and are sent as [dayId, index], in that order, with
    /// no conversion.
    /// </summary>
    public static void GetSevenAcitivtyReward(string dayId, string index, Action<RewardConfig> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetSevenAcitivtyReward, new List<string> { dayId, index }, action, error);
    }

    public static void GetSevenActiveList(Action<List<SevenActivityListConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetSevenActiveList, String.Empty, action, error);
    }

    /// <summary>
    /// itemType is passed as an enum value. UpdateShopItemList takes the same argument and reply
    /// type but no error callback.
    /// </summary>
    public static void GetShopItemList(ShopItemType itemType, Action<ShopItemListConfig> action, Action<String> error = null)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetShopItemList, itemType, action, error);
    }

    public static void GetShopList(Action<List<ShopConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetShopList, String.Empty, action, error);
    }

    public static void GetShowCard(Action<ShowCardConfig> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetShowCard, String.Empty, action, error);
    }

    public static void GetSkillUpDesXyList(Action<Dictionary<string, string>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetSkillUpDesXyList, String.Empty, action, error);
    }

    public static void GetSociatyDrawList(Action<SociatyDrawShowListConfig> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetSociatyDrawList, String.Empty, action, error);
    }

    public static void GetSociatyFatigue(Action<Role> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetSociatyFatigue, String.Empty, action, error);
    }

    public static void GetSociatyList(Action<List<SociatyConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetSociatyList, String.Empty, action, error);
    }

    public static void GetSociatyShowList(Action<SociatyShowListConfig> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetSociatyShowList, String.Empty, action);
    }

    public static void GetSociatySociatyDraw(Action<RewardConfig> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetSociatySociatyDraw, String.Empty, action, error);
    }

    public static void GetSociatysByName(string name, Action<List<SociatyConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetSociatysByName, name, action, error);
    }

    /// <summary>
    /// GetStageInfo(2, 4) sends ["2", "4"]. GetStageList, below, sends chapter alone as a raw int.
    /// </summary>
    public static void GetStageInfo(int chapter, int section, Action<ZhenConfig> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetStageInfo, new List<string> { chapter.ToString(), section.ToString() }, action);
    }

    public static void GetStageList(int chapter, Action<List<ZhenConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetStageList, chapter, action, error);
    }

    /// <summary>
    /// chapter is passed as a raw int, and the reply is a RewardConfig.
    /// </summary>
    public static void GetStarPass(int chapter, Action<RewardConfig> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetStarPass, chapter, action, error);
    }

    public static void GetStarPassRewardList(Action<List<StarPasssConfig>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetStarPassRewardList, String.Empty, action, error);
    }

    public static void GetStrongEnemy(string bossId, Action<EnimyCreateConfig> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetStrongEnemy, bossId, action, error);
    }

    /// <summary>
    /// roleId is sent alone, and error defaults to null.
    /// </summary>
    public static void GetTalents(string roleId, Action<List<TalentSimpleConfig>> action, Action<String> error = null)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetTalents, roleId, action, error);
    }

    public static void GetTips(Action<List<string>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.GetTips, String.Empty, action, error);
    }

    /// <summary>
    /// This command and the other fief Handle* commands call FiefExchangeData instead of
    /// ExchangeData, with the same carrier. county is sent as a raw int.
    /// </summary>
    public static void HandleCounryFiefHarvest(int county, Action<HarvestConfig> action, Action<String> error)
    {
        ConvertHelper1.FiefExchangeData(ExchangeBase.carrier, ExchangeMethod.HandleCounryFiefHarvest, county, action, error);
    }

    public static void HandleCounryFiefList(Action<CountyFiefConfig> action, Action<String> error)
    {
        ConvertHelper1.FiefExchangeData(ExchangeBase.carrier, ExchangeMethod.HandleCounryFiefList, String.Empty, action, error);
    }

    /// <summary>
    /// battleInfo is sent unchanged. The reply is a CountyFiefConfig, as with HandleCounryFiefList
    /// and HandleCountyGiveUp.
    /// </summary>
    public static void HandleCountyBattleFinish(FiefBattleInfo battleInfo, Action<CountyFiefConfig> action, Action<String> error)
    {
        ConvertHelper1.FiefExchangeData(ExchangeBase.carrier, ExchangeMethod.HandleCountyBattleFinish, battleInfo, action, error);
    }

    public static void HandleCountyFiefRole(int county, Action<CountyFiefInfo> action, Action<String> error)
    {
        ConvertHelper1.FiefExchangeData(ExchangeBase.carrier, ExchangeMethod.HandleCountyFiefRole, county, action, error);
    }

    public static void HandleCountyGiveUp(int county, Action<CountyFiefConfig> action, Action<String> error)
    {
        ConvertHelper1.FiefExchangeData(ExchangeBase.carrier, ExchangeMethod.HandleCountyGiveUp, county, action, error);
    }

    /// <summary>
    /// Unlike its Handle* neighbours, HandleErrorLog goes through ExchangeData, the non-fief path.
    /// message is sent unchanged, and the reply is a bool.
    /// </summary>
    public static void HandleErrorLog(string message, Action<bool> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.HandleErrorLog, message, action, error);
    }

    public static void HandleFiefList(Action<FiefConfig> action, Action<String> error)
    {
        ConvertHelper1.FiefExchangeData(ExchangeBase.carrier, ExchangeMethod.HandleFiefList, String.Empty, action, error);
    }

    public static void HandleFiefRevengeList(Action<List<FiefLogConfig>> action, Action<String> error)
    {
        ConvertHelper1.FiefExchangeData(ExchangeBase.carrier, ExchangeMethod.HandleFiefRevengeList, String.Empty, action, error);
    }

    /// <summary>
    /// Both this command and HandleGetOpponent reply with GetRoleFief. This one names the player by
    /// playerId, while HandleGetOpponent sends nothing.
    /// </summary>
    public static void HandleGetOneRoleFief(string playerId, Action<GetRoleFief> action, Action<String> error)
    {
        ConvertHelper1.FiefExchangeData(ExchangeBase.carrier, ExchangeMethod.HandleGetOneRoleFief, playerId, action, error);
    }

    public static void HandleGetOpponent(Action<GetRoleFief> action, Action<String> error)
    {
        ConvertHelper1.FiefExchangeData(ExchangeBase.carrier, ExchangeMethod.HandleGetOpponent, String.Empty, action, error);
    }

    /// <summary>
    /// The reply is a HarvestConfig, the same type HandleCounryFiefHarvest and
    /// HandleRoleFiefHarvest return.
    /// </summary>
    public static void HandleRoleBattleFinish(FiefBattleInfo battleInfo, Action<HarvestConfig> action, Action<String> error)
    {
        ConvertHelper1.FiefExchangeData(ExchangeBase.carrier, ExchangeMethod.HandleRoleBattleFinish, battleInfo, action, error);
    }

    /// <summary>
    /// fiefIndex is sent as a raw int on the fief path.
    /// </summary>
    public static void HandleRoleFiefHarvest(int fiefIndex, Action<HarvestConfig> action, Action<String> error)
    {
        ConvertHelper1.FiefExchangeData(ExchangeBase.carrier, ExchangeMethod.HandleRoleFiefHarvest, fiefIndex, action, error);
    }

    public static void HandleRoleFiefList(Action<RoleFiefConfig> action, Action<String> error)
    {
        ConvertHelper1.FiefExchangeData(ExchangeBase.carrier, ExchangeMethod.HandleRoleFiefList, String.Empty, action, error);
    }

    /// <summary>
    /// upgrade is sent as an object, and the reply is only a bool.
    /// </summary>
    public static void HandleRoleFiefUpgrade(RoleFiefUpgrade upgrade, Action<bool> action, Action<String> error)
    {
        ConvertHelper1.FiefExchangeData(ExchangeBase.carrier, ExchangeMethod.HandleRoleFiefUpgrade, upgrade, action, error);
    }

    /// <summary>
    /// addLevel becomes text after cardId. For addLevel 2 the payload is [cardId, "2"].
    /// </summary>
    public static void HeroSkillUpgrade(string cardId, int addLevel, Action<RewardConfig> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.HeroSkillUpgrade, new List<string> { cardId, addLevel.ToString() }, action, error);
    }

    public static void LeaveSociaty(Action<bool> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.LeaveSociaty, String.Empty, action);
    }

    /// <summary>
    /// bagIndex is sent as a raw int, and the reply is a plain string. UnLockHero has the same
    /// shape.
    /// </summary>
    public static void LockHero(int bagIndex, Action<string> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.LockHero, bagIndex, action, error);
    }

    /// <summary>
    /// platId becomes text after userName. For platId 1 the payload is [userName, "1"], and the
    /// reply is a User.
    /// </summary>
    public static void LoginByDevice(string userName, int platId, Action<User> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.LoginByDevice, new List<string> { userName, platId.ToString() }, action, error);
    }

    /// <summary>
    /// nick and sex are both strings and are sent in that order.
    /// </summary>
    public static void MakeNick(string nick, string sex, Action<string> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.MakeNick, new List<string> { nick, sex }, action, error);
    }

    /// <summary>
    /// slogan, desc and icon are sent in the same order as the last three entries of CreateSociaty,
    /// without the name. There is no error callback.
    /// </summary>
    public static void ModifySociatyInfo(string slogan, string desc, string icon, Action<SociatyConfig> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.ModifySociatyInfo, new List<string> { slogan, desc, icon }, action);
    }

    /// <summary>
    /// saveConfig is sent unchanged, and the reply is a Role.
    /// </summary>
    public static void PvPFinish(JjcSaveConfig saveConfig, Action<Role> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.PvPFinish, saveConfig, action, error);
    }

    public static void RandomHelpRoles(Action<List<FriendInfo>> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.RandomHelpRoles, String.Empty, action);
    }

    /// <summary>
    /// No payload is sent, and the reply is a RewardConfig. ReStartLiLian, below, replies with a
    /// List&lt;ZhenConfig&gt; instead.
    /// </summary>
    public static void ReStartFloor(Action<RewardConfig> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.ReStartFloor, String.Empty, action);
    }

    public static void ReStartLiLian(Action<List<ZhenConfig>> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.ReStartLiLian, String.Empty, action);
    }

    /// <summary>
    /// noticeId is sent alone, and the reply is a RewardConfig.
    /// </summary>
    public static void ReadedNotice(string noticeId, Action<RewardConfig> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.ReadedNotice, noticeId, action);
    }

    public static void RefuseInvite(string playId, Action<FriendBag> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.RefuseInvite, playId, action);
    }

    public static void RemoveFriend(string playId, Action<FriendBag> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.RemoveFriend, playId, action);
    }

    public static void RemoveSociatyMember(string memberId, Action<SociatyConfig> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.RemoveSociatyMember, memberId, action, error);
    }

    /// <summary>
    /// The whole dictionary is the payload, and only a bool comes back.
    /// </summary>
    public static void SaveLiLianCardsInfo(Dictionary<int, List<LiLianCardInfoConfig>> cardsInfo, Action<bool> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.SaveLiLianCardsInfo, cardsInfo, action);
    }

    public static void SaveNewbiGuide(SaveGuideNum guideNum, Action<Dictionary<string, string>> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.SaveNewbiGuide, guideNum, action, error);
    }

    public static void SearchRoleById(string roleId, Action<Role> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.SearchRoleById, roleId, action, error);
    }

    /// <summary>
    /// index is sent as a raw int, and the reply is a Role.
    /// </summary>
    public static void SelectInitCard(int index, Action<Role> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.SelectInitCard, index, action, error);
    }

    /// <summary>
    /// cardIds itself is the payload, so it has the same List&lt;string&gt; form a multi-argument
    /// command builds, one string per card. An empty list is still passed to ConvertHelper1.
    /// </summary>
    public static void SellCards(List<string> cardIds, Action<RoleInfo> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.SellCards, cardIds, action);
    }

    /// <summary>
    /// error is optional. SendInviteByNick takes a nick instead of a roleId and has no error
    /// callback.
    /// </summary>
    public static void SendInvite(string roleId, Action<bool> action, Action<String> error = null)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.SendInvite, roleId, action, error);
    }

    public static void SendInviteByNick(string nick, Action<bool> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.SendInviteByNick, nick, action);
    }

    /// <summary>
    /// cardId is sent alone, and error is optional. The reply is a RoleInfo, as with SellCards.
    /// </summary>
    public static void SetHeadCard(string cardId, Action<RoleInfo> action, Action<String> error = null)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.SetHeadCard, cardId, action, error);
    }

    /// <summary>
    /// Both callbacks default to null, so SetLimitOpen(id) alone is a valid call. limitId is passed
    /// as the enum value.
    /// </summary>
    public static void SetLimitOpen(LimitIdEum limitId, Action<bool> action = null, Action<String> error = null)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.SetLimitOpen, limitId, action, error);
    }

    /// <summary>
    /// step is sent as a raw int, and the reply is also an int. error is optional.
    /// </summary>
    public static void SetTutorialStep(int step, Action<int> action, Action<String> error = null)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.SetTutorialStep, step, action, error);
    }

    /// <summary>
    /// The reply has the same KeyValuePair shape as CreateSociaty. There is no error callback.
    /// </summary>
    public static void SociatyDonation(string donationId, Action<KeyValuePair<SociatyConfig, RewardConfig>> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.SociatyDonation, donationId, action);
    }

    public static void SociatyUpdateScience(string scienceId, Action<int> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.SociatyUpdateScience, scienceId, action);
    }

    /// <summary>
    /// talentLine is sent as a raw int, and the reply is a RewardConfig.
    /// </summary>
    public static void TalentUpgrade(int talentLine, Action<RewardConfig> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.TalentUpgrade, talentLine, action, error);
    }

    public static void UnLockHero(int bagIndex, Action<string> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.UnLockHero, bagIndex, action, error);
    }

    public static void UpdateShopItemList(ShopItemType itemType, Action<ShopItemListConfig> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.UpdateShopItemList, itemType, action);
    }

    public static void UpgradeCard(UseCards1 useCards, Action<RewardConfig> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.UpgradeCard, useCards, action, error);
    }

    /// <summary>
    /// code is sent alone, and error is optional. UseLoginActivationCode sends a UserCode object
    /// and replies with a bool.
    /// </summary>
    public static void UseActivationCode(string code, Action<RewardConfig> action, Action<String> error = null)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.UseActivationCode, code, action, error);
    }

    public static void UseLoginActivationCode(UserCode userCode, Action<bool> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.UseLoginActivationCode, userCode, action);
    }

    /// <summary>
    /// Win and WinTenTime both send a WinInfo object unchanged. Win replies with a RewardConfig.
    /// WinTenTime replies with a GetShaoDanReward1Config and takes no error callback.
    /// </summary>
    public static void Win(WinInfo winInfo, Action<RewardConfig> action, Action<String> error = null)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.Win, winInfo, action, error);
    }

    public static void WinTenTime(WinInfo winInfo, Action<GetShaoDanReward1Config> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.WinTenTime, winInfo, action);
    }

    /// <summary>
    /// The ints become text after enemyId. For damage 1200 and hpLeft 0 the payload is [enemyId,
    /// "1200", "0"].
    /// </summary>
    public static void WinToEnemy(string enemyId, int damage, int hpLeft, Action<RewardConfig> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.WinToEnemy, new List<string> { enemyId, damage.ToString(), hpLeft.ToString() }, action, error);
    }

    /// <summary>
    /// [stage, npcId] uses the same order as FightToLiLian, and the result comes back as a
    /// RewardConfig.
    /// </summary>
    public static void WinToLiLian(string stage, string npcId, Action<RewardConfig> action, Action<String> error)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.WinToLiLian, new List<string> { stage, npcId }, action, error);
    }

    /// <summary>
    /// cardId is sent alone, and there is no error callback.
    /// </summary>
    public static void Zhuling(string cardId, Action<RewardConfig> action)
    {
        ConvertHelper1.ExchangeData(ExchangeBase.carrier, ExchangeMethod.Zhuling, cardId, action);
    }
}
