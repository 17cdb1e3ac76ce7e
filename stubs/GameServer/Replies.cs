// Stand-in for the game's server (not here): the reply type of each command, as Cmds1 expects it, and the key of its reply.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static partial class Server
    {
        /// <summary>
        /// ExchangeMethod -> the type that Cmds1 reads the reply body as.
        /// </summary>
        private static readonly Dictionary<ExchangeMethod, Type> Replies = new Dictionary<ExchangeMethod, Type>
        {
            { ExchangeMethod.AcceptInvite, typeof(FriendBag) },
            { ExchangeMethod.AcitivtyReward, typeof(RewardConfig) },
            { ExchangeMethod.AddSociatyByScId, typeof(List<string>) },
            { ExchangeMethod.AgreeAddSociaty, typeof(SociatyConfig) },
            { ExchangeMethod.BuyAShopItem, typeof(RewardConfig) },
            { ExchangeMethod.BuyShopItem, typeof(RewardConfig) },
            { ExchangeMethod.BuyToLiLian, typeof(RewardConfig) },
            { ExchangeMethod.CancelAddSociaty, typeof(List<string>) },
            { ExchangeMethod.Charge, typeof(Role) },
            { ExchangeMethod.ClearFloor, typeof(GetShaoDanReward1Config) },
            { ExchangeMethod.CreateSociaty, typeof(KeyValuePair<SociatyConfig, RewardConfig>) },
            { ExchangeMethod.DebugGetEnemy, typeof(bool) },
            { ExchangeMethod.DebugGetReward, typeof(RewardConfig) },
            { ExchangeMethod.DissolveSociaty, typeof(bool) },
            { ExchangeMethod.EnhanceSociatyMember, typeof(SociatyConfig) },
            { ExchangeMethod.EvolveCard, typeof(RewardConfig) },
            { ExchangeMethod.ExchangeKBookToSp, typeof(RewardConfig) },
            { ExchangeMethod.ExchangeKillBook, typeof(RewardConfig) },
            { ExchangeMethod.Fight, typeof(string) },
            { ExchangeMethod.FightToLiLian, typeof(string) },
            { ExchangeMethod.FragmentCombining, typeof(RewardConfig) },
            { ExchangeMethod.GainDailyLoginRewards, typeof(RewardConfig) },
            { ExchangeMethod.GainTaskReward, typeof(RewardConfig) },
            { ExchangeMethod.GetActivityChapterList, typeof(List<ZhenConfig>) },
            { ExchangeMethod.GetActivityList, typeof(List<ActivityConfig>) },
            { ExchangeMethod.GetAddSociatyList, typeof(List<SociatyMemberConfig>) },
            { ExchangeMethod.GetAllFragmentConfigs, typeof(List<FragmentConfig>) },
            { ExchangeMethod.GetAllHeroes, typeof(List<HeroConfig>) },
            { ExchangeMethod.GetAllKillBooks, typeof(List<KillBookConfig>) },
            { ExchangeMethod.GetAllLiLianList, typeof(List<ZhenConfig>) },
            { ExchangeMethod.GetAllSkillDesc, typeof(Dictionary<string, string>) },
            { ExchangeMethod.GetAllSkillLevel, typeof(List<SkillLevelConfig>) },
            { ExchangeMethod.GetAllSociatyDonationList, typeof(List<SociatyDonationConfig>) },
            { ExchangeMethod.GetAllSociatyDrawList, typeof(List<SociatyDrawConfig>) },
            { ExchangeMethod.GetAllSociatyLevelList, typeof(List<SociatyLevelConfig>) },
            { ExchangeMethod.GetAllSociatyScienceList, typeof(List<SociatyScienceConfig>) },
            { ExchangeMethod.GetAllTalents, typeof(List<TalentConfig>) },
            { ExchangeMethod.GetAllVIPList, typeof(List<VIPConfig>) },
            { ExchangeMethod.GetAllZhulingList, typeof(List<ZhuLingStoneConfig>) },
            { ExchangeMethod.GetAllZhulingUpgradeList, typeof(List<ZhuLingStoneUpgradeConfig>) },
            { ExchangeMethod.GetBuyGiftList, typeof(RewardConfig) },
            { ExchangeMethod.GetCardCollection, typeof(CardCollectionConfig) },
            { ExchangeMethod.GetChargeList, typeof(List<ChargeConfig>) },
            { ExchangeMethod.GetDailyLoginRewardsList, typeof(List<DailyLoginRewardsConfig>) },
            { ExchangeMethod.GetEnemyList, typeof(List<EnimyCreateConfig>) },
            { ExchangeMethod.GetEvolvCostList, typeof(List<EvolveCardCostConfig>) },
            { ExchangeMethod.GetFirstGetNewCardList, typeof(List<FirstGetNewCardConfig>) },
            { ExchangeMethod.GetFriendList, typeof(FriendBag) },
            { ExchangeMethod.GetGiftList, typeof(List<VIPGiftConfig>) },
            { ExchangeMethod.GetHelperList, typeof(Dictionary<int, List<FriendInfo>>) },
            { ExchangeMethod.GetLevelData, typeof(List<LevelDataConfig>) },
            { ExchangeMethod.GetLiLianCardsInfo, typeof(Dictionary<int, List<LiLianCardInfoConfig>>) },
            { ExchangeMethod.GetLianXieSkillList, typeof(List<LianXieSkillConfig>) },
            { ExchangeMethod.GetLimitConfigList, typeof(List<LimitConfig>) },
            { ExchangeMethod.GetMapStarList, typeof(StageClearRecordConfig) },
            { ExchangeMethod.GetMySociaty, typeof(SociatyConfig) },
            { ExchangeMethod.GetNewCard, typeof(RewardConfig) },
            { ExchangeMethod.GetNewCardPrices, typeof(Dictionary<GetNewCardType, PriceConfig>) },
            { ExchangeMethod.GetNewRoleInfo, typeof(RoleInfo) },
            { ExchangeMethod.GetNewbiGuideList, typeof(List<NewbiGuideConfig>) },
            { ExchangeMethod.GetNoticeList, typeof(List<NoticeConfig>) },
            { ExchangeMethod.GetNpcDialogList, typeof(Dictionary<string, NpcDialogConfig>) },
            { ExchangeMethod.GetPvPRivalList, typeof(Dictionary<int, Role>) },
            { ExchangeMethod.GetPvPTop10, typeof(Dictionary<int, Role>) },
            { ExchangeMethod.GetRoleInfo, typeof(Role) },
            { ExchangeMethod.GetRoleLevelList, typeof(List<RoleLevelConfig>) },
            { ExchangeMethod.GetRoleZhen, typeof(ZhenConfig) },
            { ExchangeMethod.GetSevenAcitivtyReward, typeof(RewardConfig) },
            { ExchangeMethod.GetSevenActiveList, typeof(List<SevenActivityListConfig>) },
            { ExchangeMethod.GetShopItemList, typeof(ShopItemListConfig) },
            { ExchangeMethod.GetShopList, typeof(List<ShopConfig>) },
            { ExchangeMethod.GetShowCard, typeof(ShowCardConfig) },
            { ExchangeMethod.GetSkillUpDesXyList, typeof(Dictionary<string, string>) },
            { ExchangeMethod.GetSociatyDrawList, typeof(SociatyDrawShowListConfig) },
            { ExchangeMethod.GetSociatyFatigue, typeof(Role) },
            { ExchangeMethod.GetSociatyList, typeof(List<SociatyConfig>) },
            { ExchangeMethod.GetSociatyShowList, typeof(SociatyShowListConfig) },
            { ExchangeMethod.GetSociatySociatyDraw, typeof(RewardConfig) },
            { ExchangeMethod.GetSociatysByName, typeof(List<SociatyConfig>) },
            { ExchangeMethod.GetStageInfo, typeof(ZhenConfig) },
            { ExchangeMethod.GetStageList, typeof(List<ZhenConfig>) },
            { ExchangeMethod.GetStarPass, typeof(RewardConfig) },
            { ExchangeMethod.GetStarPassRewardList, typeof(List<StarPasssConfig>) },
            { ExchangeMethod.GetStrongEnemy, typeof(EnimyCreateConfig) },
            { ExchangeMethod.GetTalents, typeof(List<TalentSimpleConfig>) },
            { ExchangeMethod.GetTips, typeof(List<string>) },
            { ExchangeMethod.HandleCounryFiefHarvest, typeof(HarvestConfig) },
            { ExchangeMethod.HandleCounryFiefList, typeof(CountyFiefConfig) },
            { ExchangeMethod.HandleCountyBattleFinish, typeof(CountyFiefConfig) },
            { ExchangeMethod.HandleCountyFiefRole, typeof(CountyFiefInfo) },
            { ExchangeMethod.HandleCountyGiveUp, typeof(CountyFiefConfig) },
            { ExchangeMethod.HandleErrorLog, typeof(bool) },
            { ExchangeMethod.HandleFiefList, typeof(FiefConfig) },
            { ExchangeMethod.HandleFiefRevengeList, typeof(List<FiefLogConfig>) },
            { ExchangeMethod.HandleGetOneRoleFief, typeof(GetRoleFief) },
            { ExchangeMethod.HandleGetOpponent, typeof(GetRoleFief) },
            { ExchangeMethod.HandleRoleBattleFinish, typeof(HarvestConfig) },
            { ExchangeMethod.HandleRoleFiefHarvest, typeof(HarvestConfig) },
            { ExchangeMethod.HandleRoleFiefList, typeof(RoleFiefConfig) },
            { ExchangeMethod.HandleRoleFiefUpgrade, typeof(bool) },
            { ExchangeMethod.HeroSkillUpgrade, typeof(RewardConfig) },
            { ExchangeMethod.LeaveSociaty, typeof(bool) },
            { ExchangeMethod.LockHero, typeof(string) },
            { ExchangeMethod.LoginByDevice, typeof(User) },
            { ExchangeMethod.MakeNick, typeof(string) },
            { ExchangeMethod.ModifySociatyInfo, typeof(SociatyConfig) },
            { ExchangeMethod.PvPFinish, typeof(Role) },
            { ExchangeMethod.RandomHelpRoles, typeof(List<FriendInfo>) },
            { ExchangeMethod.ReStartFloor, typeof(RewardConfig) },
            { ExchangeMethod.ReStartLiLian, typeof(List<ZhenConfig>) },
            { ExchangeMethod.ReadedNotice, typeof(RewardConfig) },
            { ExchangeMethod.RefuseInvite, typeof(FriendBag) },
            { ExchangeMethod.RemoveFriend, typeof(FriendBag) },
            { ExchangeMethod.RemoveSociatyMember, typeof(SociatyConfig) },
            { ExchangeMethod.SaveLiLianCardsInfo, typeof(bool) },
            { ExchangeMethod.SaveNewbiGuide, typeof(Dictionary<string, string>) },
            { ExchangeMethod.SearchRoleById, typeof(Role) },
            { ExchangeMethod.SelectInitCard, typeof(Role) },
            { ExchangeMethod.SellCards, typeof(RoleInfo) },
            { ExchangeMethod.SendInvite, typeof(bool) },
            { ExchangeMethod.SendInviteByNick, typeof(bool) },
            { ExchangeMethod.SetHeadCard, typeof(RoleInfo) },
            { ExchangeMethod.SetLimitOpen, typeof(bool) },
            { ExchangeMethod.SetTutorialStep, typeof(int) },
            { ExchangeMethod.SociatyDonation, typeof(KeyValuePair<SociatyConfig, RewardConfig>) },
            { ExchangeMethod.SociatyUpdateScience, typeof(int) },
            { ExchangeMethod.TalentUpgrade, typeof(RewardConfig) },
            { ExchangeMethod.UnLockHero, typeof(string) },
            { ExchangeMethod.UpdateShopItemList, typeof(ShopItemListConfig) },
            { ExchangeMethod.UpgradeCard, typeof(RewardConfig) },
            { ExchangeMethod.UseActivationCode, typeof(RewardConfig) },
            { ExchangeMethod.UseLoginActivationCode, typeof(bool) },
            { ExchangeMethod.Win, typeof(RewardConfig) },
            { ExchangeMethod.WinTenTime, typeof(GetShaoDanReward1Config) },
            { ExchangeMethod.WinToEnemy, typeof(RewardConfig) },
            { ExchangeMethod.WinToLiLian, typeof(RewardConfig) },
            { ExchangeMethod.Zhuling, typeof(RewardConfig) },
        };

        /// <summary>
        /// ExchangeMethod -> the key of the item, card or entry sent, as Cmds1 builds the request: its
        /// reply is data/&lt;Method&gt;.&lt;key&gt;.json when there is one, else the plain file.
        /// </summary>
        private static readonly Dictionary<ExchangeMethod, Func<byte[], string>> Keys = new Dictionary<ExchangeMethod, Func<byte[], string>>
        {
            { ExchangeMethod.AcitivtyReward, body => Body<string>(body) }, // the activity
            { ExchangeMethod.BuyAShopItem, body => Strings(body)[1] }, // the good of [currency, good, shop]
            { ExchangeMethod.BuyShopItem, body => Body<BuyData>(body).BuyShopItemType }, // the item
            { ExchangeMethod.DebugGetReward, body => Body<string>(body) }, // the GM text typed in the debug console, as sent: 元宝(100) ...; none for another text
            { ExchangeMethod.EvolveCard, body => Body<UseCards1>(body).MajorCard }, // the card evolved
            { ExchangeMethod.ExchangeKBookToSp, body => Body<string>(body) }, // the talent bead taken for points
            { ExchangeMethod.ExchangeKillBook, body => string.Join("+", Strings(body)) }, // the bead and the count given back, [bead, count]
            { ExchangeMethod.FragmentCombining, body => Body<string>(body) }, // the fragment combined
            { ExchangeMethod.GetNewCard, body => Body<GetNewCardType>(body).ToString() }, // the draw
            { ExchangeMethod.GetStageInfo, body => string.Join("_", Strings(body)) }, // the stage of [chapter, stage]
            { ExchangeMethod.PvPFinish, body => Body<JjcSaveConfig>(body) is JjcSaveConfig fight && fight.winNum > 0 ? fight.thisRoleID : "-1" }, // the rival beaten, or -1 lost
            { ExchangeMethod.ReadedNotice, body => Body<string>(body) }, // the notice
            { ExchangeMethod.SellCards, body => string.Join("+", Strings(body).OrderBy(id => id)) }, // the cards sold, in the order of their ids
            { ExchangeMethod.UpgradeCard, body => Body<UseCards1>(body) is UseCards1 cards ? string.Join("+", cards.MaterialCards.OrderBy(id => id).Prepend(cards.MajorCard)) + (cards.Type == 2 ? ".Type2" : "") : null }, // the card upgraded + the materials fed, in the order of their ids (c1+c2+c5); .Type2 for the mode of 1.5 times the exp (c1+c2.Type2)
            { ExchangeMethod.WinTenTime, body => Body<WinInfo>(body).Count.ToString() }, // the number of sweeps
            { ExchangeMethod.Zhuling, body => Body<string>(body) }, // the card infused
        };
    }
}
