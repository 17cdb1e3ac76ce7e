/*
 * Shows one task row and handles its two buttons. Update fills the name, progress bar, reward icon
 * and reward counts from the TaskTableConfig record, and chooses the visible button from its
 * IsFinish state. The Goto button sends a notification chosen by PermitType, after checks on
 * chapter unlocks, feature limits or team cards. The Get button claims the reward from the server,
 * but first offers to clear or buy bag space when a card reward has no free slot. Both buttons
 * remove the task guide from TaskView's cached object at the end of a normal run.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;

public class TaskItem : BaseItem
{
    /// <summary>
    /// Scratch value read from the role's LimitDic by the WinCycle and Jjc branches; it is only
    /// meaningful within a single click.
    /// </summary>
    private int limitConfig;

    public TaskItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
        
    }
    public TaskTableConfig vo;

    public GameObject GoToBtn;
    public PermitType MyPermitType;
    private GameObject card;
    private UILabel cardAmountLabel;
    private GameObject getBtn;
    private UILabel nameLabel;
    private UILabel progressLabel;
    private UISlider taskBar;
    private UISprite iconSprite;
    private UISprite stateSprite;
    private TaskRewardView coinReward;
    private TaskRewardView cardReward;
    private TaskRewardView expReward;
    private UIGrid grid;
    /// <summary>
    /// Set by the SetLimitOpen callback in the WinEnemy branch and read right after that call.
    /// </summary>
    public bool B_Qiangdi = false;
    public ShopConfig bagGridProp;
    /// <summary>
    /// Fatigue amount cut out of the BuyCoin shop entry's GitSt text, used only to build the
    /// confirm message.
    /// </summary>
    public string value;
    protected override void InitStatic()
    {
        base.InitStatic();

        this.GoToBtn = this.mTrans.Find("Goto").gameObject;
        this.card = this.mTrans.Find("Reward/Card").gameObject;
        this.cardAmountLabel = this.mTrans.Find("Reward/Card/Label_Count").GetComponent<UILabel>();
        this.nameLabel = this.mTrans.Find("Label_Name").GetComponent<UILabel>();
        this.progressLabel = this.mTrans.Find("Label_Progress").GetComponent<UILabel>();
        this.iconSprite = this.mTrans.Find("Icon").GetComponent<UISprite>();
        this.stateSprite = this.mTrans.Find("Sprite_Complete").GetComponent<UISprite>();
        this.taskBar = this.mTrans.Find("TaskBar").GetComponent<UISlider>();
        this.getBtn = this.mTrans.Find("Btn_Get").gameObject;
        this.grid = this.mTrans.Find("Reward").GetComponent<UIGrid>();
        this.coinReward = new TaskRewardView(this.mTrans.Find("Reward/Coin").gameObject);
        this.cardReward = new TaskRewardView(this.mTrans.Find("Reward/Card").gameObject);
        this.expReward = new TaskRewardView(this.mTrans.Find("Reward/Exp").gameObject);

        MouseClickEvent.Get(this.getBtn).onClick = OnClickBtn;
        MouseClickEvent.Get(this.GoToBtn).onClick = OnClickGoToBtn;
        // The BuyCoin shop entry is read once here; its price and trimmed GitSt feed the Fatigue
        // confirm text.
        bagGridProp = UIDataManager.Instance.shopConfigDic[BuyShopItemType.BuyCoin.ToString()];
    }

    private void OnClickGoToBtn(GameObject ob)
    {
        switch (this.MyPermitType)
        {
            case PermitType.UpgradeCard:
                this.OpenEvolve_Level();
                break;
            case PermitType.Evolve:
                Facade.Instance.SendNotification("OPEN_CHARACTAR", CharactarView.Tab.Bag);
                break;
            case PermitType.Win:
                UIDataManager.Instance.Battle_Type = UIDataManager.BattleType.Normal;
                UIDataManager.Instance.isTask = true;
                // Expects Premisest to hold the chapter number between an opening bracket and the
                // first comma, trying the full-width bracket first and then the ASCII one.
                int str = vo.Premisest.IndexOf('（');
                if (str == -1)
                {
                    str = vo.Premisest.IndexOf('(');
                }
                int end = vo.Premisest.IndexOf(',');
                // Worked case: for "Win(12,3)", str is 3 and end is 6, so Substring(4, 2) gives
                // "12".
                int chapter = int.Parse(vo.Premisest.Substring(str + 1, end - str - 1));
                int lastChapter = 0;
                int lastStage = 0;
                // Chapters above 50 are treated as hard mode, and the role's hard progress is read
                // instead of the normal progress.
                if (chapter > 50)
                {
                    lastChapter = UIDataManager.Instance.role.RoleInfo.HardLastChapter;
                    lastStage = UIDataManager.Instance.role.RoleInfo.HardLastStage;
                    UIDataManager.Instance.Battle_Type = UIDataManager.BattleType.Hard;
                }
                else 
                {
                    lastChapter = UIDataManager.Instance.role.RoleInfo.LastChapter;
                    lastStage = UIDataManager.Instance.role.RoleInfo.LastStage;
                    UIDataManager.Instance.Battle_Type = UIDataManager.BattleType.Normal;
                }
                // A chapter is open when chapter - 1 is no greater than the last cleared chapter.
                // With lastChapter 10, chapter 11 opens but chapter 12 (11 > 10) shows a message,
                // resets the battle type to Normal and returns before the guide is removed.
                if ((chapter - 1) > lastChapter)
                {
                    UITool.ShowFloatMsg("关卡尚未开启");
                    UIDataManager.Instance.Battle_Type = UIDataManager.BattleType.Normal;
                    return;
                }
                UIDataManager.Instance.isTask = true;
                UIDataManager.Instance.TaskChapter = chapter;
                Facade.Instance.SendNotification(
                            "OPEN_BATTLE");
                break;
            case PermitType.AllWin:
                UIDataManager.Instance.Battle_Type = UIDataManager.BattleType.Normal;
                Facade.Instance.SendNotification(
                            "OPEN_BATTLE");
                break;
            case PermitType.GetNewCard:
                Facade.Instance.SendNotification("OPEN_STORE", StoreView.Tab.GetCard);
                break;
            case PermitType.Charge:
                Facade.Instance.SendNotification("OPEN_STORE", StoreView.Tab.Recharge);
                break;
            case PermitType.OneCharge:
                Facade.Instance.SendNotification("OPEN_STORE", StoreView.Tab.Recharge);
                break;
            case PermitType.Fatigue:
                // Removes the first three characters and the last one. For a GitSt of length n,
                // this keeps characters 3 through n-2.
                value = this.bagGridProp.GitSt.Remove(0, 3);
                value = value.Remove(value.Length - 1, 1);
                // BuyTili is the callback that receives the player's choice from the confirm box.
                MsgBox.Instance.Show(BuyTili, string.Empty, "确定花" + bagGridProp.currPrice + "购买" +value+ "体力吗", "确定", "取消", true);
                break;
            case PermitType.WinCycle:
                // When LimitStage is missing from LimitDic, nothing happens. A value above zero
                // opens the time-limited dungeon. Exactly 1 first calls SetLimitOpen and hides
                // guide object 2. Zero or below shows the limit's description instead.
                if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.LimitStage))
                {
                    limitConfig = UIDataManager.Instance.role.LimitDic[LimitIdEum.LimitStage];
                    if (limitConfig > 0)
                    {
                        if (limitConfig == 1)
                        {
                            Cmds1.SetLimitOpen(LimitIdEum.LimitStage);
                            MainSceneManager.Instance.newGuideList[2].SetActive(false);
                        }
                        Facade.Instance.SendNotification("OPEN_DUP", DupView.Tab.TimeLimitDup);
                    }
                    else
                    {
                        UITool.ShowMsgBox(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.LimitStage).Discribe + "\nTips:完成任务能获得大量经验");
                    }
                }
                break;
            case PermitType.WinEnemy:                
                // The callback stores the result of SetLimitOpen in B_Qiangdi, which the branch
                // below reads to choose between opening the boss view and showing a message.
                Cmds1.SetLimitOpen(LimitIdEum.StrongeEnemy, (param)=> { B_Qiangdi = param;});
                
                if (B_Qiangdi)
                {
                    Facade.Instance.SendNotification("Open_Boss");
                }
                else
                {
                    UITool.ShowFloatMsg("尚未发现强敌");
                }
                break;
            case PermitType.WinToFloor:
                Facade.Instance.SendNotification("OPEN_DUP", DupView.Tab.PataDup);
                break;
            case PermitType.SkillUpdate:
                OpenEvolve_Skill();
                break;
            case PermitType.Combin:
                Facade.Instance.SendNotification("OPEN_DEBRIS_BAG");
                break;
            case PermitType.Jjc:
                // Same limit pattern as WinCycle, for the arena. Exactly 1 also calls SetLimitOpen
                // and hides guide object 0 before the challenge view opens.
                if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Jjc))
                {
                    limitConfig = UIDataManager.Instance.role.LimitDic[LimitIdEum.Jjc];
                    if (limitConfig > 0)
                    {
                        
                        if (limitConfig == 1)
                        {
                            Cmds1.SetLimitOpen(LimitIdEum.Jjc);
                            MainSceneManager.Instance.newGuideList[0].SetActive(false);
                        }
                        Facade.Instance.SendNotification("OPEN_CHALLENGE");
                    }
                    else
                    {
                        UITool.ShowMsgBox(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.Jjc).Discribe + "\nTips:完成任务能获得大量经验");
                    }
                   
                }
                break;
            case PermitType.SkillUpdateTimes:
                Facade.Instance.SendNotification("OPEN_CHARACTAR");
                break;
            case PermitType.Friend:
                Facade.Instance.SendNotification("OPEN_FRIEND", FriendView.Tab.Stranger);
                break;
            case PermitType.Level:
                Facade.Instance.SendNotification("OPEN_BATTLE");
                break;
            case PermitType.GetHero:
                Facade.Instance.SendNotification("OPEN_STORE");
                break;
            case PermitType.Sociaty:
                Facade.Instance.SendNotification("OPEN_GUID");
                break;
            case PermitType.zhuling:
                Facade.Instance.SendNotification("OPEN_NOTELING_VIEW");
                break;
            case PermitType.Lilian:
                Facade.Instance.SendNotification("OPEN_EXPERICENCE_VIEW");
                break;
           
        }
        // Runs after every case except the locked-chapter return above.
        NewGuildManager.Instance.removeGuild(TaskView.Instance.cachedGO);
    }

    /// <summary>
    /// Opens the detail view for the first team card whose skill level is below its card level. If
    /// no card qualifies, or the team is empty, it opens the character bag tab.
    /// </summary>
    private void OpenEvolve_Skill()
    {
        List<HeroConfig> teamHero = UIDataManager.Instance.GetTeamCard();
        if (teamHero.Count > 0)
        {
            for (int i = 0, cnt = teamHero.Count; i < cnt; i++)
            {
                HeroConfig carddata = teamHero[i];
                if (carddata.SkillKill.Level < carddata.Level)
                {
                    Facade.Instance.SendNotification("OPEN_CARD_DETAIL", carddata);
                    return;
                }
            }
        }
        Facade.Instance.SendNotification("OPEN_CHARACTAR",CharactarView.Tab.Bag);
    }

    /// <summary>
    /// Opens the detail view for the first team card whose level is below the MaxLv for its current
    /// quality index in lvData. Otherwise it falls back to the character bag tab.
    /// </summary>
    private void OpenEvolve_Level()
    {
        List<HeroConfig> teamHero = UIDataManager.Instance.GetTeamCard();
        if (teamHero.Count > 0)
        {
            for (int i = 0, cnt = teamHero.Count; i < cnt; i++)
            {
                HeroConfig carddata = teamHero[i];
                if (carddata.Level < carddata.lvData[carddata.CurrQualityIndex].MaxLv)
                {
                    Facade.Instance.SendNotification("OPEN_CARD_DETAIL", carddata);
                    return;
                }
            }
        }
        Facade.Instance.SendNotification("OPEN_CHARACTAR", CharactarView.Tab.Bag);
    }

    private void OnClickBtn(GameObject source)
    {
        RewardForShow reward = UIDataManager.Instance.GetRewardFromString(this.vo.Reward);
        // The claim is blocked only when all three hold: the card reward object is active, the bag
        // has no free slot, and the parsed reward has at least one card. isfull then handles the
        // player's choice, and the early return skips guide removal.
        if (card.activeSelf && UIDataManager.Instance.GetBagRemainNum() < 1&&reward.CardDic.Count > 0)
        {
            MsgBox.Instance.Show(isfull, string.Empty, "您的武将存放位置不足？", "强化武将", "购买背包",false);
            UITool.chouka.Go_Close();
            return;
        }
        else
        {
            // Coin and diamond balances, together with type codes, are recorded before the
            // request, for the logs written in the callback.
            StatisticsManager.Instance.remain_Coin = UIDataManager.Instance.role.RoleInfo.Coin;
            StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
            StatisticsManager.Instance.CoinType = 6;
            StatisticsManager.Instance.GoldType = 1;

            UITool.ShowLoading(true,true);
            // The loading overlay shown above is hidden first thing in the response callback.
            Cmds1.GainTaskReward(vo._id, data =>
            {
                UITool.ShowLoading(false, true);
                // Role info is read before AddRewardData is applied; its Level and Leadership are
                // compared with the response to decide whether to play the level-up animation.
                RoleInfo info = UIDataManager.Instance.role.RoleInfo;
                UIDataManager.Instance.AddRewardData(data,false,true);
                if (data.roleInfo != null && data.roleInfo.Level != info.Level)
                {
                    UITool.shengJi.AnitionGo(info.Level, data.roleInfo.Level, info.Leadership, data.roleInfo.Leadership);
                }
                StatisticsManager.Instance.task_id = this.vo._id;
                StatisticsManager.Instance.LogTask();
                StatisticsManager.Instance.LogUserCoin();
                StatisticsManager.Instance.LogUserGold();
            });
        }
        // Runs once the claim request is sent, without waiting for its response.
        NewGuildManager.Instance.removeGuild(TaskView.Instance.cachedGO);
    }
   
    /// <summary>
    /// A false answer does nothing. A true answer buys the BuyFatigue shop entry by its _id and
    /// applies the returned reward data.
    /// </summary>
    public void BuyTili(bool Buy)
    {
        if (Buy)
        {
            UITool.ShowLoading(true, true);
            ShopConfig buyGridProp = UIDataManager.Instance.shopConfigDic[BuyShopItemType.BuyFatigue.ToString()];
            BuyData buyData = new BuyData { BuyShopItemType = buyGridProp._id };
            Cmds1.BuyShopItem(buyData, (param) =>
                {
                    UIDataManager.Instance.AddRewardData(param,false,true);
                    UITool.ShowLoading(false, true);
                    UITool.ShowFloatMsg("购买成功");
                });
        }
    }
    protected override void UpdateItemVO(object itemVO)
    {
        // The as cast leaves vo null for any other record type, which makes Update return without
        // touching the row.
        this.vo = itemVO as TaskTableConfig;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (this.vo == null)
        {
            return;
        }
        else
        {
            // Goto is hidden first; the IsFinish switch below shows it again only for state 0.
            this.GoToBtn.SetActive(false);
            this.MyPermitType = this.vo.PermitType;
            this.nameLabel.text = string.Format("{0}:{1}", this.vo.Name, this.vo.Describe);
            if (this.vo.PermitType == PermitType.JjcRank)
            {
                this.progressLabel.text = string.Format("{0}/{1}", this.vo.CurrentCount, this.vo.TargetCount);
                // For JjcRank the ratio is reversed, target over current: with target 10 and
                // current 20 the bar sits at 0.5.
                this.taskBar.value = (float)this.vo.TargetCount / (float)this.vo.CurrentCount;

            }
            else
            {
                // A target of zero or less is replaced by 1 as the divisor. For example, 3 of 5
                // gives 0.6.
                this.taskBar.value = (float)this.vo.CurrentCount / (float)(this.vo.TargetCount <= 0 ? 1 : this.vo.TargetCount);
                // The shown count is capped at the target, so 7 of 5 reads "5/5". The bar value
                // above is not capped.
                this.progressLabel.text = string.Format("{0}/{1}", this.vo.CurrentCount > this.vo.TargetCount ? this.vo.TargetCount : this.vo.CurrentCount, this.vo.TargetCount);

            }
            // RewardIcon values 0 to 5 each pick one sprite; any other value leaves the sprite
            // name unchanged.
            switch (this.vo.RewardIcon)
            {
                case 0:
                    this.iconSprite.spriteName = "task_debris";
                    break;
                case 1:
                    this.iconSprite.spriteName = "task_Jinbi";
                    break;
                case 2:
                    this.iconSprite.spriteName = "task_doubleGold";
                    break;
                case 3:
                    this.iconSprite.spriteName = "task_tiLi";
                    break;
                case 4:
                    this.iconSprite.spriteName = "task_card";
                    break;
                case 5:
                    this.iconSprite.spriteName = "task_wujiang";
                    break;
            }

            // When Reward is null or empty, the three reward views keep whatever visibility and
            // counts they already had.
            if (!string.IsNullOrEmpty(this.vo.Reward))
            {
                RewardForShow reward = UIDataManager.Instance.GetRewardFromString(this.vo.Reward);
                this.coinReward.Show(reward.Coin > 0);
                this.coinReward.SetCount(reward.Coin);
                // The card reward is only shown or hidden here; its count label is never set.
                this.cardReward.Show(reward.CardDic.Count > 0);
                this.expReward.Show(reward.Exp > 0);
                this.expReward.SetCount(reward.Exp);
            }
            // Asks the grid to lay out again, so hidden reward entries leave no gaps.
            this.grid.repositionNow = true;
            // State 0 shows Goto and state 2 shows the complete mark. States 1 and 3 both show Get
            // and leave the complete mark as it was.
            switch (vo.IsFinish)
            {
                case 0:
                    this.stateSprite.cachedGameObject.SetActive(false);
                    this.GoToBtn.SetActive(true);
                    this.getBtn.SetActive(false);
                    break;
                case 1:
                    this.getBtn.SetActive(true);
                    this.GoToBtn.SetActive(false);
                    break;
                case 2:
                    this.stateSprite.cachedGameObject.SetActive(true);
                    this.getBtn.SetActive(false);
                    this.GoToBtn.SetActive(false);
                    break;
                case 3:
                    getBtn.SetActive(true);
                    GoToBtn.SetActive(false);
                    break;
            }
        }
    }
    /// <summary>
    /// A true answer opens the character view. A false answer buys the BuyMaxBag shop entry and
    /// applies the returned reward data.
    /// </summary>
    private void isfull(bool isClick)
    {
        Log.Cly(isClick + " isClick");
        if (isClick == true)
        {
            Facade.Instance.SendNotification("OPEN_CHARACTAR");
        }
        else
        {
            UITool.ShowLoading(true, true);
            ShopConfig buyGridProp = UIDataManager.Instance.shopConfigDic[BuyShopItemType.BuyMaxBag.ToString()];
            BuyData buyData = new BuyData { BuyShopItemType = buyGridProp._id };
            Cmds1.BuyShopItem(buyData, (param) =>
                {
                    UIDataManager.Instance.AddRewardData(param,false,true);
                    UITool.ShowLoading(false, true);
                    UITool.ShowFloatMsg("购买成功");
                });
        }
    }

    /// <summary>
    /// One reward entry in the row, made up of its root object and a Label_Count child.
    /// </summary>
    class TaskRewardView : BaseView
    {
        private UILabel countLabel;

        public TaskRewardView(GameObject go)
            : base(go)
        { 
        
        }

        protected override void InitStatic()
        {
            this.countLabel = this.mTrans.Find("Label_Count").GetComponent<UILabel>();
        }

        /// <summary>
        /// Counts below 10000 show in full. Larger counts are divided by 10000 with integer
        /// division and get the 万 suffix, so 25000 shows "x2万" and 9999 shows "x9999".
        /// </summary>
        public void SetCount(int count)
        {
            if (count < 10000)
            {
                this.countLabel.text = string.Format("x{0}", count);
            }
            else
            {
                this.countLabel.text = string.Format("x{0}万", (count / 10000));
            }
        }
    }
}
