/*
 * Mediator for the card detail panel. It opens either for a hero (OPEN_CARD_DETAIL with a
 * HeroConfig body) or for a fragment (OPEN_DEBRIS_DETAIL), in which case it looks up the target
 * hero and sets that hero's quality index. Update pushes cardVO and currTab to the view. The
 * button handler routes to upgrade, evolve, skill upgrade, lock/unlock, fragment compounding and
 * browsing the bag left and right. Skill upgrades are applied locally at once, counted in
 * skillAddLevel and sent to the server in one request when the panel closes. The tutorial flag and
 * NewGuildManager's step gate several buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PureMVC.Interfaces;
using PureMVC.Patterns;

    public class CardDetailMediator : BaseMediator
    {
        public const string MEDIATOR_NAME = "CardDetailMediator";
        public static readonly CardDetailMediator Instance = new CardDetailMediator();
        private CardDetailView view;
        /// <summary>
        /// Tab passed to view.Set; nothing in this class assigns it.
        /// </summary>
        public CardDetailView.Tab currTab;
        /// <summary>
        /// Set only on the fragment path; Compound and CompoundHanlder read it.
        /// </summary>
        private FragmentConfig debrisVO;
        public HeroConfig cardVO;
        /// <summary>
        /// Level entry for cardVO at its current quality. upGradeCard reads MaxLv from it, and it
        /// is reassigned whenever cardVO changes.
        /// </summary>
        private HeroLevelData levelData;

        /// <summary>
        /// Skill levels bought locally since the last Close that have not yet been sent to the
        /// server.
        /// </summary>
        private int skillAddLevel;

        public CardDetailMediator() : base(MEDIATOR_NAME)
        {
            _uiLayer = UIManager.Layer.Second;
            mNotify = NotifyDef.OPEN_CARD_DETAIL;
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>
            {
                NotifyDef.OPEN_CARD_DETAIL,
                NotifyDef.OPEN_DEBRIS_DETAIL,
                NotifyDef.ADD_STRENGTH_GUILD,
                NotifyDef.ADD_EVOlE_GUILD
            };
        }

        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
                case NotifyDef.OPEN_CARD_DETAIL:
                    if (!string.IsNullOrEmpty(notification.Type))
                    {
                        // A non-empty notification Type is kept in lastNotify; an empty one leaves
                        // the previous value.
                        lastNotify = notification.Type;
                    }
                    cardVO = notification.Body as HeroConfig;
                    levelData = cardVO.lvData[cardVO.CurrQualityIndex];
                    OpenView();
                    break;
                case NotifyDef.OPEN_DEBRIS_DETAIL:
                    if (!string.IsNullOrEmpty(notification.Type))
                    {
                        lastNotify = notification.Type;
                    }
                    debrisVO = notification.Body as FragmentConfig;
                    cardVO = UIDataManager.Instance.GetHeroBaseConfigByID(debrisVO.TargetHeroId);
                    // This writes CurrQualityIndex on the config object that GetHeroBaseConfigByID
                    // returned.
                    cardVO.CurrQualityIndex = debrisVO.TargetQualityIndex;
                    levelData = cardVO.lvData[debrisVO.TargetQualityIndex];
                    OpenView();
                    // The fragment count is written after OpenView, because it needs
                    // view.debrisDetail.
                    view.debrisDetail.debrisCount = UIDataManager.Instance.GetFragmentConut(debrisVO);
                    break;
                case NotifyDef.ADD_STRENGTH_GUILD:
                    // Guide notifications are ignored until a view exists.
                    if (view != null)
                    {
                        addNewGuild();
                    }
                    break;
                case NotifyDef.ADD_EVOlE_GUILD:
                    if (view != null)
                    {
                        addNewGuild();
                    }
                    break;
                default:
                    break;
            }
    }


        protected override void Init()
        {
            go = UITool.FindUIGameObject("CardDetail", UITool.PanelType.Center);
            baseView = view = new CardDetailView(go);
            base.Init();
        }

        protected override void Update()
        {
            view.Set(cardVO, currTab);
            // A locked card offers "取消收藏"; an unlocked one offers "收藏".
            view.collectBtnText = cardVO.Locked ? "取消收藏" : "收藏";
            view.ShowCollctTips = false;
            view.collectBtnIsCollect = cardVO.Locked;
        }

        protected override void Close()
        {
            // Sends every pending skill level in one HeroSkillUpgrade request. Coins were already
            // deducted locally, and the counter is reset without waiting for the reply.
            if (skillAddLevel > 0)
            {
                #region
                StatisticsManager.Instance.remain_Coin = UIDataManager.Instance.role.RoleInfo.Coin;
                StatisticsManager.Instance.CoinType = 51;
                #endregion
                Cmds1.HeroSkillUpgrade(cardVO._id, skillAddLevel, (RewardConfig data) =>
                {
                    UIDataManager.Instance.AddRewardData(data,true);
                    #region
                    StatisticsManager.Instance.LogUserCoin();
                    #endregion
                }, null);
                skillAddLevel = 0;
            }
            base.Close();
        }


        protected override void AddEvent()
        {
            view.onClickBtn = OnClickBtn;
        }

        void OnClickBtn(string btnName)
        {
            switch (btnName)
            {
                case "Btn_Close":
                    // During the tutorial, closing is refused until the local guide step reaches
                    // 6.
                    if (UIDataManager.Instance.localGuideStep < 6 && DataSource.newguide)
                    {
                        UnityEngine.Debug.Log("新手状态不能退出进化");
                        return;
                    }
                    Close();
                    break;
                case "Upgrade":
                    view.guide.SetActive(false);
                    // While the tutorial is on, Upgrade works only at step Strength_Step4, and
                    // that step's guide is then removed.
                    if (DataSource.newguide)
                    {
                        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Strength_Step4)
                        {
                            upGradeCard();
                            NewGuildManager.Instance.removeGuild(view.bagCardDetail.cachedGO, true);
                        }
                    }
                    else
                    {
                        upGradeCard();
                    }
                    break;
                case "Evolve":
                    if (DataSource.newguide)
                    {
                        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EVOlE_Step4)
                        {
                            SendNotification(NotifyDef.OPEN_EVOLVE, cardVO);
                            NewGuildManager.Instance.removeGuild(view.bagCardDetail.cachedGO, true);
                        }
                    }
                    else
                    {
                        // The max-quality check runs only outside the tutorial.
                        if (UIDataManager.Instance.GetCardReachMaxQuailty(cardVO))
                        {
                            UITool.ShowFloatMsg("卡牌已进化到最大品质");
                            return;
                        }

                        SendNotification(NotifyDef.OPEN_EVOLVE, cardVO);
                    }

                    // Reached by every Evolve press except the max-quality early return.
                    view.guide1.SetActive(false);
                    break;
                case "UpgradeSkill":
                    UpgradeSkill();
                    break;
                case "Collect":
                    // The request is keyed by the card's bag index. The local Locked flag and the
                    // button change only in the success callback.
                    if (cardVO.Locked)
                    {
                        Cmds1.UnLockHero(UIDataManager.Instance.GetBagIndex(cardVO),
                                         (string data) =>
                                         {
                                             Log.Wsy("unlocked:" + data);
                                             cardVO.Locked = false;
                                             view.ShowCollctTips = true;
                                             view.collectBtnText = cardVO.Locked ? "取消收藏" : "收藏";
                                             view.collectBtnIsCollect = cardVO.Locked;
                                         },
                                         null);
                    }
                    else
                    {

                        Cmds1.LockHero(UIDataManager.Instance.GetBagIndex(cardVO),
                                       (string data) =>
                                       {
                                           Log.Wsy("locked:" + data);
                                           cardVO.Locked = true;
                                           view.collectBtnText = cardVO.Locked ? "取消收藏" : "收藏";
                                           view.ShowCollctTips = true;
                                           view.collectBtnIsCollect = cardVO.Locked;
                                       },
                                       null);
                    }

                    break;
                case "Compound":
                    int debrisIndex = UIDataManager.Instance.GetDebrisIndex(UIDataManager.Instance.role.Fragments.Find(a => { return a.Name == debrisVO.Name; })); 
                    // Own plus universal fragments must reach Compound_Num. If own fragments alone
                    // fall short, the player is asked to confirm first: for example, Compound_Num
                    // − 3 own plus 5 universal passes but asks.
                    if (view.debrisDetail.debrisCount + view.debrisDetail.wannengSuipanCount >= DebrisCardDetailView.Compound_Num)
                    {
                        if (view.debrisDetail.debrisCount < DebrisCardDetailView.Compound_Num)
                        {
                            MsgBox.Instance.Show(CompoundHanlder, string.Empty, "确定使用万能碎片合成卡牌?", "确定", "取消");
                        }
                        else
                        {
                            CompoundHanlder(true);
                        }
                    }
                    else
                    {
                        UITool.ShowFloatMsg("碎片不足");
                    }
                    break;
                case "Showlian":
                    view.ShowLianxie();
                    break;
                case "resourceBtn":
                    view.ShowCard(false);
                    break;

                case "LeftBtn":
                    int index = UIDataManager.Instance.GetBagIndex(cardVO);
                    // Browsing stops at the first bag slot on the left and the last on the right.
                    if (index == 0)
                    {
                        return;
                    }
                    cardVO = UIDataManager.Instance.Bag[index - 1];
                    levelData = cardVO.lvData[cardVO.CurrQualityIndex];
                    // Redraws with the new card without reopening the panel.
                    Update();
                    break;
                case "RightBtn":
                    int index1 = UIDataManager.Instance.GetBagIndex(cardVO);
                    if (index1 == UIDataManager.Instance.Bag.Count - 1)
                    {
                        return;
                    }
                    cardVO = UIDataManager.Instance.Bag[index1 + 1];
                    levelData = cardVO.lvData[cardVO.CurrQualityIndex];
                    Update();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Also serves as the MsgBox callback; false means declined, and nothing happens.
        /// </summary>
        void CompoundHanlder(bool value)
        {
            if (value)
            {
                UITool.ShowLoading(true);

                Cmds1.FragmentCombining(debrisVO.Name, (RewardConfig data) =>
                {
                    UITool.ShowLoading(false);
                    UIDataManager.Instance.AddRewardData(data);
                    FragmentSimpleConfig _config = UIDataManager.Instance.role.Fragments.Find(a => { return a.Name == debrisVO.Name; });
                    // Own fragments minus the cost. If you own Compound_Num − 3, the remainder is
                    // -3: the own entry is removed and 3 are taken from the "万能碎片" entry, which is
                    // itself removed once it reaches 0.
                    int _remain = (_config != null ? _config.Count : 0) - DebrisCardDetailView.Compound_Num;
                    if (_config != null) _config.Count = _remain;
                    if (_remain <= 0)
                    {
                        if (_config != null) UIDataManager.Instance.role.Fragments.Remove(_config);
                        if (_remain < 0)
                        {
                            // This branch expects a "万能碎片" entry to exist whenever the remainder
                            // is negative.
                            var _config1 = UIDataManager.Instance.role.Fragments.Find(a => { return a.Name == "万能碎片"; });
                            _config1.Count -= UnityEngine.Mathf.Abs(_remain);
                            if (_config1.Count <= 0)
                            {
                                UIDataManager.Instance.role.Fragments.Remove(_config1);
                            }
                            view.debrisDetail.resetSuipianLab();
                        }
                    }
                    SendNotification(NotifyDef.UPDATE_DEBRIS_BAG);
                    // The displayed count is clamped so it never goes below 0.
                    view.debrisDetail.debrisCount = UIDataManager.Instance.GetFragmentConut(debrisVO) < 0 ? 0 : UIDataManager.Instance.GetFragmentConut(debrisVO); ;
                    
                }, null);
            }
        }

        void UpgradeSkill()
        {
            // Skill level + 1 must stay below card level. Skill 3 on a level-5 card passes (4 <
            // 5), and the cost is looked up for level 5.
            if (cardVO.SkillKill.Level + 1 < cardVO.Level)
            {
                int lg = UIDataManager.Instance.GetSkillLevelUpCoin(cardVO.SkillKill.Level + 2);
                if (lg > UIDataManager.Instance.role.RoleInfo.Coin)
                {
                    UITool.ShowFloatMsg("金币不足");
                    return;
                }

                // Level and coins change locally only; Close sends the accumulated count.
                skillAddLevel++;
                cardVO.SkillKill.Level++;
                UIDataManager.Instance.role.RoleInfo.Coin -= lg;
                SendNotification(NotifyDef.UPDATE_ROLE_INFO);
                // Plays Win once and then queues a looping Idle, unless Win is already playing.
                if (view.bagCardDetail.modelAnim.AnimationName != "Win")
                {
                    view.bagCardDetail.modelAnim.state.SetAnimation(0, "Win", false);
                    view.bagCardDetail.modelAnim.state.AddAnimation(0, "Idle", true, 0);
                }
                // Reloads the card from the bag by _id, then reopens to redraw.
                cardVO = UIDataManager.Instance.Bag.Find(t => { return t._id == cardVO._id; });
                OpenView();
                if (cardVO.SkillKill != null)
                {
                    int quality = cardVO.lvData[cardVO.currqualityIndex].Quality;
                    // The description takes the third growth value for the card's quality; without
                    // one, no message is shown.
                    List<int> list;
                    if (cardVO.SkillKill.AddDelt.TryGetValue(quality, out list) && list != null && list.Count > 2)
                    {
                        string s = cardVO.SkillKill.LevelDesc.Replace("{2}", list[2].ToString());
                        UITool.ShowFloatMsg(s);
                    }
                }
                if (UIDataManager.Instance.localGuideStep == 11)
                {
                    // At local guide step 11 the server is moved to step 12; the local step and
                    // guide update in the callback.
                    Cmds1.SetTutorialStep(12, (int param) =>
                    {
                        UIDataManager.Instance.role.RoleInfo.TutorialStep = param;
                        view.guide.SetActive(false);
                        UIDataManager.Instance.localGuideStep = 12;
                    });

                }
            }
            else
            {
                UITool.ShowFloatMsg("技能等级不可超过武将等级");
            }

        }


        void upGradeCard()
        {
            // Upgrading needs the card below MaxLv for its quality and its level not above the
            // role's level.
            if (cardVO.Level < levelData.MaxLv)
            {
                if (cardVO.Level > UIDataManager.Instance.role.RoleInfo.Level)
                {
                    UITool.ShowFloatMsg("卡牌等级大于角色等级，无法强化");
                    return;
                }
                // Only opens the upgrade panel; this class does not perform the upgrade itself.
                SendNotification(NotifyDef.OPEN_UPGRADE, cardVO);
            }
            else
            {
                UITool.ShowFloatMsg("已达等级上限");
            }
        }

        void addNewGuild()
        {
            
            // The two step checks are independent, and each places the guide pointer at its own
            // offset on the detail view.
            if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Strength_Step4)
            {
                NewGuildManager.Instance.addGuild(view.bagCardDetail.cachedGO, new UnityEngine.Vector3(140, -276, 0),
                           1, 1.5f, 0, string.Empty);
            }
            if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EVOlE_Step4)
            {
                NewGuildManager.Instance.addGuild(view.bagCardDetail.cachedGO, new UnityEngine.Vector3(291, -278, 0),
                                    1, 1.5f, 0, string.Empty);
            }
        }
    }
