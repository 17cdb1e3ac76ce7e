/*
 * Drives one day's cell in the daily login reward grid. Update parses the cell's
 * DailyLoginRewardsConfig reward string, sets the icon, size and caption for that reward kind, and
 * then shows the sign-in state from IsGetReward: 0 not signed, 1 can sign in, anything else
 * already signed. A click fills the tips popup owned by the scene's LoginAwardMamager. When the
 * day can be claimed, the click also points the manager's sign-in button at OnBtnClicked, which
 * requests the reward from the server and marks the day claimed both here and in the shared config
 * list. Update must run before a click, because it sets the caption text and curType that the
 * popup reads.
 */
using UnityEngine;
using PureMVC.Patterns;
using System.Linq;
using System;
public class LoginAwardSignInItem : BaseItem
{    
    /// <summary>
    /// 每日登录奖励数据
    /// </summary>
	private DailyLoginRewardsConfig dailyLoginRewardsConfig;

    /// <summary>
    /// 奖励的logo
    /// </summary>
	private GameObject logo;

    /// <summary>
    /// 奖励obj
    /// </summary>
    public GameObject item;

	/// <summary>
	/// Assigned on each click by finding the "LoginAward" scene object, so it is null until this
	/// cell has been clicked once. OnPressItemBackground and OnBtnClicked both depend on it.
	/// </summary>
	public LoginAwardMamager LoginAwardMamager;

    private GameObject ShowTips;

    /// <summary>
    /// Re-read from UIDataManager on every click, so the popup text follows the player's current
    /// VIP level.
    /// </summary>
    private RoleInfo roleInfo;

    /// <summary>
    /// Its AddVipExp is the VIP experience quoted in the popup's "签到成功可获得…点Vip经验" line.
    /// </summary>
    private VIPConfig vipConfig;

    /// <summary>
    /// Overlay shown only for fragment rewards. Update hides it first and the FragDic case sets its
    /// alpha back to 1.
    /// </summary>
    public UISprite cardDebris;

    public UISprite showtipsLogo;

    public UILabel showtipsLabel1;

    public UILabel showtipsLabel2;

    public UILabel showtipsAmount;

    public UILabel showtipsTimes;

    public UILabel showtipsLabel3;

    public GameObject btnQd;

    /// <summary>
    /// 第几天
    /// </summary>
	public UILabel day;
    

	/// <summary>
	/// The "Get" child. It is shown once the day's reward has been claimed, both by Update and by
	/// the claim callback.
	/// </summary>
	private GameObject tick;

	private GameObject itemBackground;

	/// <summary>
	/// Reward caption set by Update, for example "100金币". Its text is also copied into the popup's
	/// name and amount labels.
	/// </summary>
	private UILabel card;

	private bool is_tick;

    /// <summary>
    /// 动画
    /// </summary>
	public GameObject buff;


    /// <summary>
    /// Reward kind recorded by the last Update. The click handler uses it to size the popup icon.
    /// </summary>
    private RewardType curType;

    /// <summary>
    /// 构造器
    /// </summary>
    public LoginAwardSignInItem(UnityEngine.GameObject go, object itemVO)
        : base(go, itemVO)
    {
        // The as-cast leaves the field null if itemVO is not a DailyLoginRewardsConfig.
        this.dailyLoginRewardsConfig = itemVO as DailyLoginRewardsConfig;
    }

    protected override void InitStatic()
    {
        this.cardDebris = this.mTrans.Find("CardDebris").GetComponent<UISprite>();
        this.item = mTrans.gameObject;
        this.day = this.mTrans.Find("day").GetComponent<UILabel>();
        this.tick = this.mTrans.Find("Get").gameObject;
        this.itemBackground = this.mTrans.Find("ItemBackground").gameObject;
        this.logo = this.mTrans.Find("Logo").gameObject;
        this.card = this.mTrans.Find("Card").GetComponent<UILabel>();
        this.buff = this.mTrans.Find("AutoEfs_2").gameObject;
        // Hidden at start. Update turns this effect on only while IsGetReward is 1.
        NGUITools.SetActive(this.buff, false);

        base.InitStatic();
    }

    protected override void AddEvent()
    {
        // The listener is on the cell's root object, so a click anywhere on the cell opens the
        // popup.
        UIEventListener.Get(this.item).onClick = OnClickItemBackground;

        base.AddEvent();
    }

    #region 点击和按下奖励的回调

    /// <summary>
    /// Shows the popup while the cell is held down and hides it on release. It reads
    /// LoginAwardMamager, so it needs a prior click to have set that field. Its last line quotes
    /// the caption text rather than the VIP experience.
    /// </summary>
    private void OnPressItemBackground(GameObject ob, bool onPress)
    {
        if (onPress)
        {
            Debug.Log("按下");
            this.LoginAwardMamager.showtips.SetActive(true);
            this.LoginAwardMamager.showtipsLogo.spriteName = logo.GetComponent<UISprite>().spriteName;
            this.LoginAwardMamager.showtipsLabel1.text = this.card.text;
            this.LoginAwardMamager.showtipsLabel2.text = this.card.text;
            this.LoginAwardMamager.showtipsAmount.text = this.card.text;
            this.LoginAwardMamager.showtipsLabel3.text = "签到成功可获得" + this.card.text + "点Vip经验";
        }
        else
        {
            this.LoginAwardMamager.showtips.SetActive(false);
        }
    }

    #endregion 点击和按下奖励的回调

    /// <summary>
    /// 点击
    /// </summary>
    /// <param name="source"></param>
    private void OnClickItemBackground(GameObject source)
    {
        roleInfo = UIDataManager.Instance.role.RoleInfo;
        vipConfig = UIDataManager.Instance.GetVipConfig(roleInfo.VIP);
        // Each click rebinds the manager's single sign-in button to this cell, so the button
        // always claims for the most recently clicked cell.
        this.LoginAwardMamager = GameObject.Find("LoginAward").GetComponent<LoginAwardMamager>();
        //设置点击下方的进行签到
        MouseClickEvent.Get(LoginAwardMamager.btnQd).onClick = OnBtnClicked;

        this.LoginAwardMamager.showtipsLogo.spriteName = logo.GetComponent<UISprite>().spriteName;

        // Claimable day: the button is shown and the popup is always opened rather than toggled.
        // ShowtipsUiLabel3 is cleared so that no earlier status text remains.
        if (this.dailyLoginRewardsConfig.IsGetReward == 1)
        {
            this.logo.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
            NGUITools.SetActive(this.LoginAwardMamager.btnQd, true);
            this.LoginAwardMamager.showtips.SetActive(true);
            this.LoginAwardMamager.ShowtipsUiLabel3.text = string.Empty;
            this.LoginAwardMamager.showtipsLabel1.text = this.card.text;
            this.LoginAwardMamager.showtipsLabel2.text = this.card.text;
            this.LoginAwardMamager.showtipsAmount.text = this.card.text;
            this.LoginAwardMamager.showtipsLabel3.text = "签到成功可获得" + vipConfig.AddVipExp + "点Vip经验";
        }
        else
        {
            // Not claimable: the button is hidden and the popup toggles, so a second click on the
            // same cell closes it.
            NGUITools.SetActive(this.LoginAwardMamager.btnQd, false);
            if (this.LoginAwardMamager.showtips.activeSelf)
            {
                this.LoginAwardMamager.showtips.SetActive(false);
            }
            else
            {
                this.LoginAwardMamager.showtips.SetActive(true);
                // Icon size by reward kind. Diamond, Point and the enum's default value get 80x79,
                // and every other kind gets 120x120. CardDic then overrides this, so a card reward
                // ends at 136x136.
                if (curType == RewardType.Diamond || curType == RewardType.Point || curType == default(RewardType))
                {
                    this.LoginAwardMamager.showtipsLogo.width = 80;
                    this.LoginAwardMamager.showtipsLogo.height = 79;
                }
                else
                {
                    this.LoginAwardMamager.showtipsLogo.width = 120;
                    this.LoginAwardMamager.showtipsLogo.height = 120;
                }
                if (curType == RewardType.CardDic)
                {
                    this.LoginAwardMamager.showtipsLogo.width = 136;
                    this.LoginAwardMamager.showtipsLogo.height = 136;
                }
                this.LoginAwardMamager.showtipsLabel1.text = this.card.text;
                this.LoginAwardMamager.showtipsLabel2.text = this.card.text;
                this.LoginAwardMamager.showtipsAmount.text = this.card.text;
                this.LoginAwardMamager.showtipsLabel3.text = "签到成功可获得" + vipConfig.AddVipExp + "点Vip经验";
                this.LoginAwardMamager.showtipsTimes.text = this.day.text;
                // Already claimed (2): the effect and the day count are hidden and the status
                // reads "已经获得奖励". State 0 instead shows which cumulative sign-in count earns this
                // reward.
                if (this.dailyLoginRewardsConfig.IsGetReward == 2)
                {
                    NGUITools.SetActive(this.buff, false);
                    this.LoginAwardMamager.showtipsTimes.text = string.Empty;
                    this.LoginAwardMamager.ShowtipsUiLabel3.text = "已经获得奖励";
                }
                else
                {
                    this.LoginAwardMamager.ShowtipsUiLabel3.text = "本月累计签到第" + this.day.text + "次可以获得";
                }
            }
        }
    }

    /// <summary>
    /// Resets the debris overlay, tick, logo colour and caption visibility first, so nothing
    /// carries over from the previous config or reward kind. The state block at the end then
    /// applies the current status.
    /// </summary>
    public override void Update()
    {
        cardDebris.alpha = 0;
        this.tick.SetActive(false);
        this.logo.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
        card.gameObject.SetActive(true);
        this.dailyLoginRewardsConfig = itemVO as DailyLoginRewardsConfig;
        this.day.text = this.dailyLoginRewardsConfig.day.ToString();

        if (this.dailyLoginRewardsConfig == null)
        {
            Debug.Log("dailyLoginRewardsConfig == null");
        }
        // Dictionary-based rewards (cards, fragments, books, stones) show only their first entry
        // below.
        RewardForShow reward = UIDataManager.Instance.GetRewardFromString(this.dailyLoginRewardsConfig.RewardSt);

        curType = reward.RewardType;

        switch (reward.RewardType)
        {
            //card
            case RewardType.CardDic:
                string key;
                // The card key holds a name and a quality separated by an ASCII or full-width
                // comma, with empty parts dropped. For example, "X,3" gives key "X" and Quality 3.
                // The sprite name is then "C" + the hero's CardId + the image suffix for that
                // quality.
                string[] temp = reward.CardDic.Keys.ToList()[0].Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);

                key = temp[0];
                int Quality = Convert.ToInt32(temp[1]);

                // The count is read with the same first key that was split above.
                int value = reward.CardDic[reward.CardDic.Keys.ToList()[0]];
                card.text = key + "卡牌x" + value;
                this.logo.GetComponent<UISprite>().width = 112;
                this.logo.GetComponent<UISprite>().height = 110;
                HeroConfig config = UIDataManager.Instance.GetHeroBaseConfigByName(key);
                string str = "C" + config.CardId + DataSource.GetImageInfo(Quality);
                this.logo.GetComponent<UISprite>().spriteName = str;
                break;
            //coin
            case RewardType.Coin:
                card.text = reward.Coin.ToString() + "金币";
                this.logo.GetComponent<UISprite>().spriteName = "coin1";
                this.logo.GetComponent<UISprite>().width = 80;
                this.logo.GetComponent<UISprite>().height = 79;
                break;
            //diamond
            case RewardType.Diamond:
                card.text = reward.Diamond.ToString() + "元宝";
                this.logo.GetComponent<UISprite>().spriteName = "gold";
                this.logo.GetComponent<UISprite>().width = 80;
                this.logo.GetComponent<UISprite>().height = 79;
                break;
            //exp
            case RewardType.Exp:
                // Experience sets no width or height, so the logo keeps whatever size it already
                // has.
                card.text = reward.Exp.ToString() + "经验";
                this.logo.GetComponent<UISprite>().spriteName = "task_Exp";
                break;
            //fatigue
            case RewardType.Fatigue:
                card.text = reward.Fatigue.ToString() + "体力";
                this.logo.GetComponent<UISprite>().spriteName = "tili";
                this.logo.GetComponent<UISprite>().width = 80;
                this.logo.GetComponent<UISprite>().height = 79;
                break;
            //frag
            case RewardType.FragDic:
                // Fragments show the debris overlay. The quality suffix comes from the hero's
                // first level entry, not from the reward string.
                cardDebris.alpha = 1; //碎片
                string name = reward.FragDic.Keys.ToList()[0];
                int value1 = reward.FragDic.Values.ToList()[0];
                card.text = reward.FragDic.Keys.ToList()[0] + "碎片x" + value1;
                HeroConfig configs = UIDataManager.Instance.GetHeroBaseConfigByName(name);
                string imageinfo2 = "C" + configs.CardId;
                
                string the1 = DataSource.GetImageInfo(configs.lvData[0].Quality);
                this.logo.GetComponent<UISprite>().spriteName = imageinfo2 + the1;

                break;
            //point
            case RewardType.Point:
                card.text = reward.Point.ToString() + "友情点";
                this.logo.GetComponent<UISprite>().spriteName = "frdpoint";
                this.logo.GetComponent<UISprite>().width = 80;
                this.logo.GetComponent<UISprite>().height = 79;
                break;
            case RewardType.KillBook:
                cardDebris.alpha = 0;
                string resouce = reward.Killbook.Keys.ToList()[0];
                int critical = reward.Killbook.Values.ToList()[0];
                KillBookConfig kbConfig = UIDataManager.Instance.GetKillBookConfig(resouce);
                // A kill book's icon is "T" followed by its config _id. The caption is the book
                // name, "x" and the count.
                this.logo.GetComponent<UISprite>().spriteName = "T" + kbConfig._id;
                card.text = resouce + "x" + critical;
                break;
            //灵石 "ZhuLingStoneList"
            case RewardType.ZhuLingStone:
                cardDebris.alpha = 0;

                string resouceName = reward.ZhuLingStoneList.Keys.ToList()[0];
                int count = reward.ZhuLingStoneList.Values.ToList()[0];
                ZhuLingStoneConfig zhulinc = UIDataManager.Instance.GetZhuLingConfig(resouceName);
                HeroConfig hc = UIDataManager.Instance.GetHeroBaseConfigByName(resouceName);
                card.text = resouceName + "灵石x" + count;
                // The dictionary indexer throws KeyNotFoundException if the stone name has no
                // entry. The icon is "NoteLingSprite" followed by that entry's _id.
                ZhuLingStoneConfig zlc = UIDataManager.Instance.zhuLingConfigNameDic[resouceName];
                this.logo.GetComponent<UISprite>().spriteName = "NoteLingSprite" + zlc._id;
break;
            //历练值
            case RewardType.LiLian:
                card.text = reward.LiLian.ToString() + "历练币";
                this.logo.GetComponent<UISprite>().spriteName = "lilianbi";
                this.logo.GetComponent<UISprite>().width = 80;
                this.logo.GetComponent<UISprite>().height = 79;
                break;
            //胜点
            case RewardType.WinCount:
                card.text = reward.WinCount.ToString() + "胜点";
                this.logo.GetComponent<UISprite>().spriteName = "shengdian";
                this.logo.GetComponent<UISprite>().width = 80;
                this.logo.GetComponent<UISprite>().height = 79;
                break;
        }
        #region 设置签到的状态
        // Status display: 0 leaves the effect off, and 1 shows the logo at full colour with the
        // effect on. Any other value shows the tick and greys the logo to (54,54,54).
        if (this.dailyLoginRewardsConfig.IsGetReward == 0)   //未签到
        {
            NGUITools.SetActive(this.buff, false);
        }
        else if (this.dailyLoginRewardsConfig.IsGetReward == 1)  //可以签到
        {
            this.logo.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
            NGUITools.SetActive(this.buff, true);
        }
        else  //已经签到
        {
            this.tick.SetActive(true);
            this.logo.GetComponent<UISprite>().color = new Color32(54, 54, 54, 255);
            NGUITools.SetActive(this.buff, false);
        }
        #endregion
    }

    #region 签到点击按钮的回调

    /// <summary>
    /// Acts only when the clicked object is named "Button". The status label is hidden while the
    /// request is pending.
    /// </summary>
    private void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Button":
                this.LoginAwardMamager.ShowtipsUiLabel3.alpha = 0;
                // On success the reward is added without a floating message. IsGetReward becomes 2
                // on this config and on the list entry for the same day, so later Updates and
                // other readers see the day as claimed. If no list entry matches the day, Find
                // returns null and the assignment throws. The callback then refreshes role info,
                // greys and ticks the cell, and closes the popup. It records the current VIP
                // experience before StatisticsManager.Signin is called.
                Cmds1.GainDailyLoginRewards((RewardConfig role) =>
                {
                    UIDataManager.Instance.AddRewardData(role, showFloatMsg: false);
                    this.dailyLoginRewardsConfig.IsGetReward = 2;
                    UIDataManager.Instance.dailyLoginRewardsConfigList.Find((DailyLoginRewardsConfig a) => a.day == this.dailyLoginRewardsConfig.day).IsGetReward = 2;
                    Facade.Instance.SendNotification(NotifyDef.UPDATE_ROLE_INFO);
                    NGUITools.SetActive(this.LoginAwardMamager.btnQd, false);
                    this.LoginAwardMamager.ShowtipsUiLabel3.text = "已经获得奖励";
                    this.LoginAwardMamager.ShowtipsUiLabel3.alpha = 1;
                    UITool.ShowFloatMsg("签到成功");
                    this.tick.SetActive(true);
                    this.logo.GetComponent<UISprite>().color = new Color32(54, 54, 54, 255);
                    NGUITools.SetActive(this.buff, false);
                    this.LoginAwardMamager.showtips.SetActive(false);
                    StatisticsManager.Instance.exper = UIDataManager.Instance.GetVipConfig(UIDataManager.Instance.role.RoleInfo.VIP).AddVipExp;
                    StatisticsManager.Instance.Signin();
                }, null);
                break;
        }
    }

    #endregion 签到点击按钮的回调
}
