/*
 * Runs a stage-detail panel on the map screen. Show resets the tip sections and, depending on
 * SceneControl's battle type, fills the panel with the boss model, title, fatigue cost,
 * description, drop rewards, enemy lineup, summed fight power and stars, partly through
 * asynchronous UIDataManager callbacks. The sweep buttons check stars, remaining stage attempts,
 * fatigue, bag space and daily sweep count, then call Cmds1.WinTenTime and render the returned
 * rewards. Failed checks open either the shared MsgBox or the panel's own two-button box, whose
 * mode (bag or store) decides what its buttons do. State passes between calls through tenCount,
 * Onewininfo, myEnum and DataSource.CurrentEnemyZhen, which MainShow sets and the sweep and Enter
 * handlers read.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using PureMVC.Patterns;

/// <summary>
/// Panel wrapper around a scene GameObject. Most widget fields stay null until InitStatic finds
/// them by hierarchy path, so the click handlers and Show depend on InitStatic having run.
/// </summary>
public class MapMessageView : BasePanel
{
    /// <summary>
    /// Remaining attempts for the current stage, written by OnSaoDangTenTimeClicked before it caps
    /// the value at 10.
    /// </summary>
    public int times;
    /// <summary>
    /// Shows remaining attempts capped at 10 (see TimeShow), the most the multi-sweep will request.
    /// </summary>
    public UILabel TimesLabel;
    public GameObject FinishLabel;
    public GameObject title;
    /// <summary>
    /// Displays the enemy fight-power sum multiplied by 1.6 and truncated to an int.
    /// </summary>
    public UILabel FifhtAmountlLabel;
    /// <summary>
    /// Overlay sprites for the four drop slots (hero0..hero3); their alpha is set to 1 only for
    /// fragment drops.
    /// </summary>
    public List<UISprite> frameDropframList;
    /// <summary>
    /// The panel's own dialog. MyMsgBoxShow opens it and sets myEnum, which the two button handlers
    /// then branch on.
    /// </summary>
    public GameObject MyMsgBox;
    public UILabel MsgBoxLabel;
    public GameObject MsgBoxBtn1;
    public UILabel MsgBoxBtn1Label;
    public GameObject MsgBoxBtn2;
    public UILabel MsgBoxBtn2Label;
    /// <summary>
    /// Accumulator for enemy fight power. It is reset to 0 before each enemy loop, so repeated Show
    /// calls do not add up.
    /// </summary>
    public double FifhtAmount;

    /// <summary>
    /// Four parallel slot lists for the one-time sweep result: index n maps to child Item(n+2) in
    /// OneFrames, OneSprites, OneStone and OneItems.
    /// </summary>
    public List<UISprite> OneFrames;
    public List<UISprite> OneSprites;
    public List<UISprite> OneStone;
    public List<GameObject> OneItems;
    /// <summary>
    /// Mode of MyMsgBox: store means the second button buys fatigue, bag means it buys bag space
    /// and the first button opens the bag tab.
    /// </summary>
    public enum MyEnum { store, bag };
    public MyEnum myEnum;
    /// <summary>
    /// Shows the daily sweep count as "left/max", taken from RoleInfo.LeftDateTime and
    /// MaxLeftDateTime.
    /// </summary>
    public UILabel SaoDangTimes;
    /// <summary>
    /// Holds sections Tips0..Tips6. Stage views use entries 0 to 4; the tower view also uses 5
    /// (rewards) and 6 (enemies).
    /// </summary>
    public List<GameObject> TipsList;
    public GameObject MapmessageView;
    public UILabel ItemEXP;
    public UILabel ItemCoin;
    public GameObject saoDangOneTimeCloseBtn;
    public GameObject saoDangTenTimeCloseBtn;
    public GameObject saoDangOneTimeShow;
    public GameObject saoDangTenTimeShow;
    public UILabel TenItemEXP;
    public UILabel TenItemCoin;
    public UILabel TenItemLabel2;
    public UILabel TenItemLabel3;
    /// <summary>
    /// Rows Item1..Item3 of the one-time result panel; only Item1, which holds coin and exp, is
    /// revealed after a sweep.
    /// </summary>
    public List<GameObject> SaoDangItemList;

    /// <summary>
    /// External handler that OnBtnClicked calls with the clicked object's name.
    /// </summary>
    public StringDelegate onClickBtn;
    public int type;

    private GameObject tiliShow;
    private GameObject saoDangShow;
    private BoolDelegate callback;
    private GameObject star;

    public ZhenConfig ZhenConfig;
    public int stage;
    public int chapter;
    private object item;
    private BoolDelegate callBack;
    private List<UISprite> starList;
    private UILabel Title;
    private UISprite boss;
    private UILabel tili;
    private UILabel desc;
    private GameObject btn_close;
    private GameObject saodangOneTime;
    private GameObject saodangTenTimes;
    private GameObject Enter;
    private List<UISprite> enemyList;
    private List<UISprite> awardList;
    private List<UISprite> enemyFrame;
    private List<UISprite> bosslogo;
    private GameObject guide;
    public int step;
    private GameObject model;
    public SkeletonAnimation modelAnim;
    /// <summary>
    /// Fetched in the constructor and InitStatic, and looked up again on the object named
    /// "MapMessage" in saoDanOneTips before use.
    /// </summary>
    private SaoDangManger saodangmanager;
    /// <summary>
    /// Request for a single sweep. OnSaoDangOneTimeClicked builds it and saoDanOneTips sends it, so
    /// the click handler must run first.
    /// </summary>
    private WinInfo Onewininfo;
    /// <summary>
    /// Frame sprites (Frame0..Frame3) of the four stage drop slots; the slot's frame name comes
    /// from the dropped hero's ShowValue.
    /// </summary>
    private List<UISprite> dropFrameList;
    public UILabel tips6Label;
    public UILabel lefttimeLab;
    /// <summary>
    /// Number of sweeps for the multi-sweep, between 1 and 10 in normal use. It is stored in a
    /// field because saoDanTenTips may run later as a MsgBox callback that cannot carry the
    /// WinInfo.
    /// </summary>
    private int tenCount;

    /// <summary>
    /// Passes the root object to BasePanel and reads its SaoDangManger. InitStatic later assigns
    /// the same field again from mTrans.
    /// </summary>
    public MapMessageView(GameObject go)
        : base(go)
    {
        this.saodangmanager = go.GetComponent<SaoDangManger>();
    }
    /// <summary>
    /// Finds every widget by path under mTrans, so the paths must match the prefab hierarchy. A
    /// missing child makes Find return null and the chained GetComponent or gameObject call throw.
    /// </summary>
    protected override void InitStatic()
    {
        OneFrames = new List<UISprite>();
        OneSprites = new List<UISprite>();
        OneStone = new List<UISprite>();
        OneItems = new List<GameObject>();
        // Slot i maps to child Item(i+2), so i=0 gives Item2 and i=3 gives Item5; Item1 is the
        // coin and exp row read below.
        for (int i = 0; i < 4; i++)
        {
            OneFrames.Add(mTrans.Find("SaoDangOneTime/Item" + (i + 2) + "/Frame").GetComponent<UISprite>());
            OneSprites.Add(mTrans.Find("SaoDangOneTime/Item" + (i + 2) + "/Logo").GetComponent<UISprite>());
            OneStone.Add(mTrans.Find("SaoDangOneTime/Item" + (i + 2) + "/Stone").GetComponent<UISprite>());
            OneItems.Add(mTrans.Find("SaoDangOneTime/Item" + (i + 2)).gameObject);
        }

        TimesLabel = mTrans.Find("Detial/Tips3/SaoDangTenTimes/Times").GetComponent<UILabel>();
        FinishLabel = mTrans.Find("SaoDangOneTime/FinishSprite").gameObject;
        title = mTrans.Find("SaoDangOneTime/Title").gameObject;
        SaoDangItemList = new List<GameObject>();
        // Adds rows Item1, Item2 and Item3 in order; the close handler and the sweep callback
        // toggle them by these indices.
        for (int i = 0; i < 3; i++)
        {
            SaoDangItemList.Add(mTrans.Find("SaoDangOneTime/Item" + (i + 1).ToString()).gameObject);
        }
        FifhtAmountlLabel = mTrans.Find("Detial/Tips0/FightAmount").GetComponent<UILabel>();
        frameDropframList = new List<UISprite>();
        // The overlay list is indexed 0..3 in parallel with awardList and dropFrameList built
        // below.
        for (int i = 0; i < 4; i++)
        {
            frameDropframList.Add(mTrans.Find("Detial/Tips2/Awards/hero" + i.ToString()).GetComponent<UISprite>());
        }
        saodangmanager = mTrans.GetComponent<SaoDangManger>();
        MyMsgBox = mTrans.Find("MyMsgBox").gameObject;
        MsgBoxLabel = mTrans.Find("MyMsgBox/MsgBoxLabel").GetComponent<UILabel>();
        MsgBoxBtn1 = mTrans.Find("MyMsgBox/MsgBoxBtn1").gameObject;
        MsgBoxBtn1Label = mTrans.Find("MyMsgBox/MsgBoxBtn1/Label").GetComponent<UILabel>();
        MsgBoxBtn2 = mTrans.Find("MyMsgBox/MsgBoxBtn2").gameObject;
        MsgBoxBtn2Label = mTrans.Find("MyMsgBox/MsgBoxBtn2/Label").GetComponent<UILabel>();
        SaoDangTimes = mTrans.Find("Detial/Tips3/Detials/LeftTime").GetComponent<UILabel>();
        MapmessageView = mTrans.gameObject;
        saoDangTenTimeShow = mTrans.Find("SaoDangTenTime").gameObject;
        saoDangOneTimeShow = mTrans.Find("SaoDangOneTime").gameObject;
        saoDangOneTimeCloseBtn = mTrans.Find("SaoDangOneTime/CloseBtn").gameObject;
        saoDangTenTimeCloseBtn = mTrans.Find("SaoDangTenTime/CloseBtn").gameObject;
        ItemCoin = mTrans.Find("SaoDangOneTime/Item1/Coin").GetComponent<UILabel>();
        ItemEXP = mTrans.Find("SaoDangOneTime/Item1/Exp").GetComponent<UILabel>();
        TipsList = new List<GameObject>();
        // Exactly seven sections are cached, matching the highest index used: Show touches up to 5
        // and PaTaShow up to 6.
        for (int i = 0; i < 7; i++)
        {
            TipsList.Add(mTrans.Find("Detial/Tips" + i.ToString()).gameObject);
        }
        tips6Label = mTrans.Find("Detial/Tips6/Label").GetComponent<UILabel>();
        guide = mTrans.Find("Detial/Tips4/Guide").gameObject;
        dropFrameList = new List<UISprite>();
        // Frame0..Frame3 are the same four slots that awardList and frameDropframList index.
        for (int i = 0; i < 4; i++)
        {
            dropFrameList.Add(mTrans.Find("Detial/Tips2/Awards/Frame" + i.ToString()).GetComponent<UISprite>());
        }
        awardList = new List<UISprite>();
        for (int i = 0; i < 4; i++)
        {
            awardList.Add(mTrans.Find("Detial/Tips2/Awards/Sprite" + i.ToString()).GetComponent<UISprite>());
        }
        enemyList = new List<UISprite>();
        enemyFrame = new List<UISprite>();
        bosslogo = new List<UISprite>();
        // Six enemy slots, with boss tag, portrait and frame lists kept in parallel under the same
        // index.
        for (int i = 0; i < 6; i++)
        {
            bosslogo.Add(mTrans.Find("Detial/Tips1/Enemy/BossTag" + i.ToString()).GetComponent<UISprite>());
            enemyList.Add(mTrans.Find("Detial/Tips1/Enemy/Sprite" + i.ToString()).GetComponent<UISprite>());
            enemyFrame.Add(mTrans.Find("Detial/Tips1/Enemy/Frame" + i.ToString()).GetComponent<UISprite>());
        }
        desc = mTrans.Find("Detial/Tips0/Label").GetComponent<UILabel>();
        saoDangShow = mTrans.Find("Detial/Tips3").gameObject;
        tiliShow = mTrans.Find("Detial/Tips4/TiliShow").gameObject;
        star = mTrans.Find("Detial/Tips0/star").gameObject;
        Title = mTrans.Find("Detial/Title").GetComponent<UILabel>();
        boss = mTrans.Find("Detial/Tips0/Boss").GetComponent<UISprite>();
        tili = mTrans.Find("Detial/Tips4/TiliShow/Tili").GetComponent<UILabel>();

        starList = new List<UISprite>();
        // Three star sprites; other methods light the first N of them and Show dims all three
        // first.
        for (int i = 0; i < 3; i++)
        {
            starList.Add(mTrans.Find("Detial/Tips0/star/Item" + i.ToString()).GetComponent<UISprite>());
        }


        btn_close = mTrans.Find("Btn_Close").gameObject;
        saodangOneTime = mTrans.Find("Detial/Tips3/SaoDang").gameObject;
        saodangTenTimes = mTrans.Find("Detial/Tips3/SaoDangTenTimes").gameObject;
        Enter = mTrans.Find("Detial/Tips4/Enter").gameObject;
        model = mTrans.Find("Detial/Tips0/Model").gameObject;
        // This SkeletonAnimation receives the loaded boss's skeleton data in HeroResLoaded.
        modelAnim = model.GetComponent<SkeletonAnimation>();
        lefttimeLab = mTrans.Find("Detial/Tips3/Detials/Label").GetComponent<UILabel>();
    }

    /// <summary>
    /// Binds every button through MouseClickEvent. Each assignment with = replaces any handler set
    /// before for that object.
    /// </summary>
    protected override void AddEvent()
    {
        MouseClickEvent.Get(saoDangTenTimeCloseBtn).onClick = OnsaoDangTenTimeCloseBtnClick;
        MouseClickEvent.Get(saoDangOneTimeCloseBtn).onClick = OnsaoDangOneTimeCloseBtnClick;
        // Debug log of the currently selected section and chapter from UIDataManager.
        Debug.Log("当前选中关卡是" + UIDataManager.Instance.section + "当前选中的章节是" + UIDataManager.Instance.chapterSelected);
        MouseClickEvent.Get(btn_close).onClick = OnBtnClicked;
        MouseClickEvent.Get(saodangOneTime).onClick = OnSaoDangOneTimeClicked;
        MouseClickEvent.Get(saodangTenTimes).onClick = OnSaoDangTenTimeClicked;
        MouseClickEvent.Get(Enter).onClick = OnEnterBtnClicked;
        MouseClickEvent.Get(MsgBoxBtn1).onClick = OnClickMsgBoxBtn1Click;
        MouseClickEvent.Get(MsgBoxBtn2).onClick = OnClickMsgBoxBtn2Click;
    }
    /// <summary>
    /// First button of MyMsgBox. In bag mode it clears and closes the box, then sends
    /// OPEN_CHARACTAR with the Bag tab; in store mode it only clears and closes.
    /// </summary>
    private void OnClickMsgBoxBtn1Click(GameObject ob)
    {
        switch (myEnum)
        {
            case MyEnum.bag:
                MsgBoxLabel.text = string.Empty;
                MyMsgBox.SetActive(false);
                Facade.Instance.SendNotification("OPEN_CHARACTAR", CharactarView.Tab.Bag);
                break;
            case MyEnum.store:
                MsgBoxLabel.text = string.Empty;
                MyMsgBox.SetActive(false);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Second button of MyMsgBox: a purchase. The loading indicator goes up first and each branch
    /// takes it down, either in the purchase callback or straight away when the fatigue purchase
    /// limit is reached.
    /// </summary>
    private void OnClickMsgBoxBtn2Click(GameObject ob)
    {
        UITool.ShowLoading(true,true);
        switch (myEnum)
        {
            case MyEnum.bag:

                // Finds the shop entry by the enum member's name and sends its _id as the item to
                // buy.
                ShopConfig Bagconfig = UIDataManager.Instance.shopConfigDic[BuyShopItemType.BuyMaxBag.ToString()];
                BuyData bagdata = new BuyData() { BuyShopItemType = Bagconfig._id };
                Cmds1.BuyShopItem(bagdata, delegate(RewardConfig param)
                {
                    UIDataManager.Instance.AddRewardData(param);
                    UITool.ShowLoading(false, true);
                    UITool.ShowFloatMsg("购买成功");
                });
                break;
            case MyEnum.store:
                int buycount = UIDataManager.Instance.role.RoleInfo.LeftBuyFatigueNum;
                int TotalbuyCount = UIDataManager.Instance.role.RoleInfo.MaxBuyFatigueNum;
                // Number of purchases already made today. For example, max 5 and left 0 give 5,
                // which is shown in the limit message.
                int havabuy = TotalbuyCount - buycount;
                // With no purchases left, it stops loading and offers the VIP view through GoToVip
                // instead of buying.
                if (buycount<= 0)
                {
                    UITool.ShowLoading(false, true);
                    MsgBox.Instance.Show(GoToVip,"提示", "今天已购买体力" + havabuy + "次,购买体力次数不足，提升vip等级可以获得更多次数", "查看特权", "取消",
                        true);
                }
                else
                {
                    ShopConfig Storeconfig = UIDataManager.Instance.shopConfigDic[BuyShopItemType.BuyFatigue.ToString()];
                    BuyData storedata = new BuyData() { BuyShopItemType = Storeconfig._id };
                    Cmds1.BuyShopItem(storedata, delegate(RewardConfig param)
                    {
                        UIDataManager.Instance.AddRewardData(param);
                        UITool.ShowLoading(false, true);
                        UITool.ShowFloatMsg("购买成功");
                    });
                }
                break;
        }
        // Runs after the switch in every mode, so the box closes straight away without waiting for
        // the purchase callback.
        MyMsgBox.SetActive(false);
    }

    /// <summary>
    /// MsgBox callback. Only a true result opens the VIP view, passing VipType.TWO.
    /// </summary>
    private void GoToVip(bool is_Click)
    {
        if (is_Click)
        {
            Facade.Instance.SendNotification("OPEN_VIP_VIEW", VipView.VipType.TWO); 
        }
    }

    /// <summary>
    /// Hides the title, all three rows, the finish sprite and the panel, so the next sweep's
    /// callback can reveal them again.
    /// </summary>
    private void OnsaoDangOneTimeCloseBtnClick(GameObject ob)
    {
        title.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            SaoDangItemList[i].SetActive(false);
        }
        FinishLabel.SetActive(false);
        saoDangOneTimeShow.SetActive(false);
    }
    private void OnsaoDangTenTimeCloseBtnClick(GameObject ob)
    {
        saoDangTenTimeShow.SetActive(false);
    }
    /// <summary>
    /// Takes the chapter and stage from DataSource.CurrentEnemyZhen and prepares a Count=1 request.
    /// It then asks UIDataManager for the star rating asynchronously and makes every decision
    /// inside that callback.
    /// </summary>
    private void OnSaoDangOneTimeClicked(GameObject ob)
    {
        int m_chapter = DataSource.CurrentEnemyZhen.Chapter;
        int m_stage = DataSource.CurrentEnemyZhen.Stage;
        Debug.Log("扫荡的星数是" + DataSource.CurrentEnemyZhen.Star);
        Onewininfo = new WinInfo() { Chapter = DataSource.CurrentEnemyZhen.Chapter, Stage = DataSource.CurrentEnemyZhen.Stage, Count = 1 };
        UIDataManager.Instance.GetLevelStar(UIDataManager.Instance.chapterSelected, UIDataManager.Instance.section,
            delegate(int starAmount)
            {
                int currTimes = UIDataManager.Instance.role.RoleInfo.LeftDateTime;
                int maxleftTimes = UIDataManager.Instance.role.RoleInfo.MaxLeftDateTime;
                int needfatigu = DataSource.CurrentEnemyZhen.Fatigue;
                int currFatigu = FatigueTimer.GetCurrFatigue();
                int LevelLastTimes = UIDataManager.Instance.GetLevelLastTimes(UIDataManager.Instance.chapterSelected, UIDataManager.Instance.section);
                
                // Sweeps directly only if all of these hold: attempts > 0, three stars, fatigue at
                // or above the cost and above 0, more than 2 free bag slots, and daily sweeps > 0.
                // For stage 8, the attempts for CurrentEnemyZhen's chapter and stage must also be
                // non-zero. The else branches report the first failing check in their order.
                if (LevelLastTimes > 0 && starAmount == 3 && currFatigu >= needfatigu && currFatigu > 0 && UIDataManager.Instance.GetBagRemainNum() > 2 && currTimes > 0 && (m_stage != 8 || (m_stage == 8 && UIDataManager.Instance.GetLevelLastTimes(m_chapter, m_stage) != 0)))
                {
                    saoDanOneTips(true);
                }
                else if (LevelLastTimes <= 0)
                {
                    // LevelLastTimes here comes from chapterSelected and section, not from the
                    // captured m_chapter and m_stage.
                    MsgBox.Instance.Show(null, string.Empty, "挑战次数用完", "确定");
                }
                else if (LevelLastTimes <= 0 && UIDataManager.Instance.sectionSelected == 8)
                {
                    MsgBox.Instance.Show(null, string.Empty, "挑战次数用完", "确定");
                }
                else if (starAmount < 3)
                {
                    // Reached with attempts left but fewer than three stars.
                    UITool.ShowMsgBox("三星通关后才可以扫荡");
                }
                else if (UIDataManager.Instance.GetBagRemainNum() <= 2)
                {
                    // Bag mode: the second button buys a bag expansion.
                    MyMsgBoxShow("你的武将存放位置不足或者强化武将", "强化武将", "购买背包", MyEnum.bag);
                }
                else if (currFatigu < needfatigu || currFatigu <= 0)
                {
                    ShopConfig Fatigueconfig = UIDataManager.Instance.shopConfigDic[BuyShopItemType.BuyFatigue.ToString()];
                    int consum = Fatigueconfig.currPrice;
                    int buyFatigu = Fatigueconfig.effectValue;
                    MyMsgBoxShow("体力不足，是否花费" + consum + "点元宝购买" + buyFatigu + "点体力?", "返回", "购买体力", MyEnum.store);
                }
                else if (currTimes <= 0)
                {
                    // When daily sweeps run out, this offers a paid sweep at DiamondSaoDan's
                    // currPrice. saoDanOneTips then receives the MsgBox result and proceeds only
                    // on true.
                    ShopConfig config = UIDataManager.Instance.shopConfigDic[BuyShopItemType.DiamondSaoDan.ToString()];
                    MsgBox.Instance.Show(new BoolDelegate(saoDanOneTips), "提示", "确定花费" + config.currPrice + "元宝进行扫荡", "确定", "取消", true);
                }
            });
    }
    /// <summary>
    /// Performs the single sweep with Onewininfo. It shows the result panel, records the diamond
    /// balance and GoldType for StatisticsManager, and keeps srcRoleInfo so the callback can
    /// compare level and leadership afterwards.
    /// </summary>
    private void saoDanOneTips(bool value)
    {
        if (value == true)
        {
            int maxleftTimes = UIDataManager.Instance.role.RoleInfo.MaxLeftDateTime;
            UITool.ShowLoading(true, true);
            Debug.Log("三星能扫荡");
            saoDangOneTimeShow.SetActive(true);
            saodangmanager = GameObject.Find("MapMessage").GetComponent<SaoDangManger>();
            saodangmanager.SetOneTimeDisable();
            StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
            StatisticsManager.Instance.GoldType = 53;
            var srcRoleInfo = UIDataManager.Instance.role.RoleInfo;
            // The callback hides the loading indicator, merges rewards, renders the first result
            // entry, updates counters and labels, and may play the level-up animation.
            Cmds1.WinTenTime(Onewininfo, delegate(GetShaoDanReward1Config param)
            {
                UITool.ShowLoading(false, true);
                UIDataManager.Instance.AddRewardData(param.Rewards);
                List<ShaoDanRewardConfig> reslist = param.rewadlist;
                // Only reslist[0] is rendered, so the reply must contain at least one entry.
                ItemCoin.text = reslist[0].Coin.ToString();
                ItemEXP.text = reslist[0].Exp.ToString();
                if (reslist[0].ResList.Count > 0) Log.Cly(reslist[0].ResList[0], "");
                // Reads up to four reward strings. Each string can fill one slot per category
                // (card, fragment, book, stone), and index counts filled slots. For example, one
                // card string and one fragment string give index 2, and the loop after this one
                // hides slots 2 and 3.
                int cnt = Math.Min(4, reslist[0].ResList.Count);
                int index = 0;
                Log.Cly(("R_length:" + param.rewadlist.Count), "");
                for (int i = 0; i < cnt; i++)
                {
                    string resStr = reslist[0].ResList[i];
                    var res = UIDataManager.Instance.GetRewardFromString(resStr);
                    if (res.CardDic.Count != 0)
                    {
                        // A card key is split on an ASCII or full-width comma; part 0 is looked up
                        // as the hero name and part 1 is parsed as the color int.
                        string[] str_data = res.CardDic.Keys.ToList()[0].Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
                        string name = str_data[0];
                        int color = Convert.ToInt32(str_data[1]);
                        HeroConfig card = UIDataManager.Instance.GetHeroBaseConfigByName(name);
                        // The portrait sprite name is "C" plus CardId plus the suffix
                        // DataSource.GetImageInfo returns for the color.
                        OneSprites[index].spriteName = "C" + card.CardId + DataSource.GetImageInfo(color);
                        OneItems[i].GetComponent<UISprite>().spriteName = "kuang" + (card.ShowValue + 1);
                        // Card slots hide the frame and stone overlays; fragment slots show the
                        // frame (alpha 1 below).
                        OneFrames[index].alpha = 0;
                        OneStone[index].alpha = 0;
                        TipsManger.Instance.RegisterTips(OneItems[index], card, new Vector3(1, 370, 0), TipsManger.Layer.NORMAL);
                        OneItems[index].SetActive(true);
                        index++;
                    }
                    if (res.FragDic.Count != 0)
                    {
                        OneFrames[index].alpha = 1;
                        string fragName = res.FragDic.Keys.ToList()[0];
                        int count = res.FragDic.Values.ToList()[0];
                        HeroConfig card = UIDataManager.Instance.GetHeroBaseConfigByName(fragName);
                        TipsManger.Instance.RegisterTips(OneItems[i], UIDataManager.Instance.GetFragmentConfigByName(fragName), new Vector3(1, 370, 0), TipsManger.Layer.NORMAL);
                        // Fragments use the quality of the hero's first level entry, not a parsed
                        // color.
                        OneSprites[index].spriteName = "C" + card.CardId + DataSource.GetImageInfo(card.lvData[0].Quality);
                        OneItems[index].GetComponent<UISprite>().spriteName = "kuang" + (card.ShowValue + 1);
                        OneStone[index].alpha = 0;
                        OneItems[index].SetActive(true);
                        index++;
                    }
                    if (res.Killbook.Count != 0)
                    {
                        OneFrames[index].alpha = 0;
                        //判断是斗笠还是兵书
                        string bookId = res.Killbook.Keys.ToList()[0];
                        int count = res.Killbook.Values.ToList()[0];
                        KillBookConfig killbook = UIDataManager.Instance.GetKillBookConfig(bookId);
                        TipsManger.Instance.RegisterTips(OneItems[index], killbook, new Vector3(1, 370, 0), TipsManger.Layer.NORMAL);
                        // Book slots always use the kuang1 frame and a "T" plus id sprite.
                        OneItems[index].GetComponent<UISprite>().spriteName = "kuang1";
                        OneSprites[index].spriteName = "T" + killbook._id;
                        OneStone[index].alpha = 0;
                        OneItems[index].SetActive(true);
                        index++;
                    }
                    if (res.ZhuLingStoneList.Count != 0)
                    {
                        OneFrames[index].alpha = 0;
                        string zhuLingId = res.ZhuLingStoneList.Keys.ToList()[0];
                        int count = res.ZhuLingStoneList.Values.ToList()[0];
                        ZhuLingStoneConfig zhuLingConfig = UIDataManager.Instance.GetZhuLingConfig(zhuLingId);
                        // Stone slots use "NoteLingSprite" plus the config id. The frame alpha is
                        // set to 0 here; the stone overlay alpha is not changed.
                        OneSprites[index].GetComponent<UISprite>().spriteName = "NoteLingSprite" + zhuLingConfig._id;
                        TipsManger.Instance.RegisterTips(OneItems[index], zhuLingConfig, new Vector3(1, 370, 0), TipsManger.Layer.NORMAL);
                        OneItems[index].SetActive(true);
                        index++;
                    }
                }
                // Hides the slots from index onward, so leftovers from an earlier sweep do not
                // stay visible.
                for (int i = index; i < 4; i++)
                {
                    OneItems[i].SetActive(false);
                }
                // Asks other mediators to refresh the bag and role info after the rewards are
                // merged.
                Facade.Instance.SendNotification("UPDATE_BAG");
                Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
                SaoDangTimes.text = string.Format("{0}/{1}", UIDataManager.Instance.role.RoleInfo.LeftDateTime, maxleftTimes);
                saodangmanager.SetOneTimeWin();
                // Lowers the locally cached attempt count by one, then reads it back so TimeShow
                // shows the new value.
                UIDataManager.Instance.ReduceLevelLastTimes(DataSource.CurrentEnemyZhen.Chapter, DataSource.CurrentEnemyZhen.Stage, 1);
                int LevelLastTimes = UIDataManager.Instance.GetLevelLastTimes(DataSource.CurrentEnemyZhen.Chapter, DataSource.CurrentEnemyZhen.Stage);
                TimeShow(LevelLastTimes, DataSource.CurrentEnemyZhen.Stage, DataSource.CurrentEnemyZhen.Chapter);
                title.SetActive(true);
                // The bound of 1 reveals only Item1, the coin and exp row, out of the three cached
                // rows.
                for (int i = 0; i < 1; i++)
                {
                    SaoDangItemList[i].SetActive(true);
                }
                FinishLabel.SetActive(true);
                StatisticsManager.Instance.LogUserGold();
                // Plays the level-up animation only when the reply carries a roleInfo whose Level
                // differs from the level read before the request.
                if (param.Rewards.roleInfo != null && param.Rewards.roleInfo.Level != srcRoleInfo.Level)
                {
                    UITool.shengJi.AnitionGo(srcRoleInfo.Level, param.Rewards.roleInfo.Level, srcRoleInfo.Leadership, param.Rewards.roleInfo.Leadership);
                }
            });

    }
    }

    /// <summary>
    /// Fills MyMsgBox's text and both button labels and stores the mode that the button handlers
    /// read.
    /// </summary>
    private void MyMsgBoxShow(string MsgBoxLabel1, string MsgBoxBtn1Label1, string MsgBoxBtn2Label1, MyEnum tabMyEnum)
    {
        MyMsgBox.SetActive(true);
        MsgBoxBtn1Label.text = MsgBoxBtn1Label1;
        MsgBoxBtn2Label.text = MsgBoxBtn2Label1;
        MsgBoxLabel.text = MsgBoxLabel1;
        myEnum = tabMyEnum;
    }
    /// <summary>
    /// Multi-sweep entry point. The count is the stage's remaining attempts capped at 10: for
    /// example 7 gives 7 and 23 gives 10. A count of 0 stops with a message.
    /// </summary>
    private void OnSaoDangTenTimeClicked(GameObject ob)
    {	
		int m_chapter=DataSource.CurrentEnemyZhen.Chapter;
		int m_stage=DataSource.CurrentEnemyZhen.Stage;

        times = UIDataManager.Instance.GetLevelLastTimes(m_chapter,m_stage);
        int maxTimes = times;
        Log.Cly(m_chapter + " " + m_stage + " " + times);
        if (maxTimes > 10)
        {
            maxTimes = 10;
        }
        Log.Cly(maxTimes + " -----");
        if (maxTimes == 0)
        {
            MsgBox.Instance.Show(null, string.Empty, "该副本挑战次数不足", "确定");
            return;
        }
        // A negative remaining count also lands here, which leaves Count below 1, so the first
        // condition in the callback fails.
        if (maxTimes<10)
        {
            tenCount = maxTimes;
        }
        else
        {
            tenCount = 10;
        }
        // The request uses chapterSelected and section, while the attempt lookup above used
        // CurrentEnemyZhen's chapter and stage.
        var wininfo = new WinInfo() { Chapter = UIDataManager.Instance.chapterSelected, Stage = UIDataManager.Instance.section, Count = tenCount };
        UIDataManager.Instance.GetLevelStar(UIDataManager.Instance.chapterSelected, UIDataManager.Instance.section,
            delegate(int starAmount)
            {
                Log.Cly("444 :" + wininfo.Count);
                int currTimes = UIDataManager.Instance.role.RoleInfo.LeftDateTime;
                int maxleftTimes = UIDataManager.Instance.role.RoleInfo.MaxLeftDateTime;
                int needfatigu = DataSource.CurrentEnemyZhen.Fatigue;
                int currFatigu = FatigueTimer.GetCurrFatigue();
                // Every resource check is scaled by the count. With Count 10 and cost 6, the sweep
                // needs 60 fatigue, 10 free bag slots and 10 daily sweeps.
                if (wininfo.Count > 0 && starAmount == 3 && currFatigu >= needfatigu * wininfo.Count && UIDataManager.Instance.GetBagRemainNum() >= 1 * wininfo.Count && currTimes >= wininfo.Count)
                {
                    saoDanTenTips(true);
                }
                else if (starAmount < 3)
                {
                    Debug.Log("三星才能扫荡谢谢");
                    MsgBox.Instance.Show(null, string.Empty, "三星才能扫荡谢谢", "确定");
                }
                else if (UIDataManager.Instance.GetBagRemainNum() < 1 * wininfo.Count)
                {

                    MyMsgBoxShow("你的武将存放位置不足或者强化武将", "强化武将", "购买背包", MyEnum.bag);
                }
                else if (currFatigu < needfatigu * wininfo.Count || currFatigu <= 0)
                {
                    ShopConfig Fatigueconfig = UIDataManager.Instance.shopConfigDic[BuyShopItemType.BuyFatigue.ToString()];
                    int consum = Fatigueconfig.currPrice;
                    int buyFatigu = Fatigueconfig.effectValue;
                    MyMsgBoxShow("体力不足，是否花费" + consum + "点元宝购买" + buyFatigu + "点体力?", "返回", "购买体力", MyEnum.store);
                }
                else if (currTimes < 10)
                {
                    ShopConfig config = UIDataManager.Instance.shopConfigDic[BuyShopItemType.DiamondSaoDan.ToString()];
                    // The price covers only the missing sweeps. For example, Count 10, currTimes 4
                    // and price 20 give (10-4)*20 = 120.
                    MsgBox.Instance.Show(new BoolDelegate(saoDanTenTips), "提示", "确定花费" + (wininfo.Count - currTimes) * config.currPrice + "元宝进行扫荡", "确定", "取消", true);
                }
                else if (wininfo.Count < 1)
                {
                    MsgBox.Instance.Show(null, string.Empty, "扫荡次数不足", "确定");
                }
            });


    }

  


    /// <summary>
    /// Performs the multi-sweep once value is true. It rebuilds the request from tenCount, because
    /// this can run as a MsgBox callback after OnSaoDangTenTimeClicked has returned.
    /// </summary>
    private void saoDanTenTips(bool value)
    {
        if (value == true)
        {

            var wininfo = new WinInfo() { Chapter = UIDataManager.Instance.chapterSelected, Stage = UIDataManager.Instance.section, Count = tenCount };
            Log.Cly(tenCount + " ....tenCount");
            StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
            StatisticsManager.Instance.GoldType = 53;
            var srcRoleInfo = UIDataManager.Instance.role.RoleInfo;
            Cmds1.WinTenTime(wininfo, delegate(GetShaoDanReward1Config param)
                {
                    Log.Cly(param.rewadlist.Count + " ....param.rewadlist.Coun");
                    List<ShaoDanRewardConfig> reslist = param.rewadlist;
                    // Appends every result entry to DataSource.sandang before SaoDangManger.Go
                    // runs on the "MapMessage" object.
                    foreach (ShaoDanRewardConfig item in reslist)
                    {
                        DataSource.sandang.Add(item);
                    }
                    saoDangTenTimeShow.SetActive(true);
                    GameObject SaofangMgr = GameObject.Find("MapMessage");
                    SaofangMgr.GetComponent<SaoDangManger>().Go();
                    saodangmanager.SetTenTimeWin();
                    // Lowers the cached attempts by the count actually sent, then refreshes the
                    // labels through TimeShow.
                    UIDataManager.Instance.ReduceLevelLastTimes(DataSource.CurrentEnemyZhen.Chapter, DataSource.CurrentEnemyZhen.Stage, wininfo.Count);
                    int LevelLastTimes = UIDataManager.Instance.GetLevelLastTimes(DataSource.CurrentEnemyZhen.Chapter, DataSource.CurrentEnemyZhen.Stage);
                    Debug.Log("最后一张第八关次数是" + LevelLastTimes);
                    TimeShow(LevelLastTimes, DataSource.CurrentEnemyZhen.Stage, DataSource.CurrentEnemyZhen.Chapter);
                    UIDataManager.Instance.AddRewardData(param.Rewards);
                    Debug.Log("扫荡次数还剩" + UIDataManager.Instance.role.RoleInfo.LeftDateTime);
                    StatisticsManager.Instance.LogUserGold();
                    // Shows the daily sweep counter as "left/max" after AddRewardData has run.
                    SaoDangTimes.text = string.Format("{0}/{1}", UIDataManager.Instance.role.RoleInfo.LeftDateTime, UIDataManager.Instance.role.RoleInfo.MaxLeftDateTime);
                    int LevelLastTimesAgain = UIDataManager.Instance.GetLevelLastTimes(UIDataManager.Instance.chapterSelected, UIDataManager.Instance.section);
                    // Only when chapterSelected is above 50 does the Enter button switch to the
                    // buy-count look at zero attempts; otherwise it always shows the battle look.
                    if (UIDataManager.Instance.chapterSelected > 50)
                    {
                        Enter.transform.Find("Sprite").GetComponent<UISprite>().spriteName = LevelLastTimesAgain > 0 ? "进入战斗" : "购买次数";
                        Enter.transform.Find("Background").GetComponent<UISprite>().spriteName = LevelLastTimesAgain > 0 ? "button1_red" : "button1_green";
                    }
                    else
                    {
                        Enter.transform.Find("Background").GetComponent<UISprite>().spriteName = "button1_red";
                        Enter.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "进入战斗";
                    }
                    if (param.Rewards.roleInfo != null && param.Rewards.roleInfo.Level != srcRoleInfo.Level)
                    {
                        UITool.shengJi.AnitionGo(srcRoleInfo.Level, param.Rewards.roleInfo.Level, srcRoleInfo.Leadership, param.Rewards.roleInfo.Leadership);
                    }
                });
        }
    }


    /// <summary>
    /// Fills the detail view for the time-limited battle type from DataSource.CurrentEnemyZhen,
    /// which must already be set. Drops are filled in the GetStageInfo callback; enemies, fight
    /// power and stars are filled at once.
    /// </summary>
    private void LimitenShow()
    {
        FifhtAmount = 0;
        TipsList[3].SetActive(false);
        boss.alpha = 1;
        // Starts loading the boss prefab; HeroResLoaded applies it to the model when it arrives.
        ResManager.Instance.getHeorRes(DataSource.CurrentEnemyZhen.NPCid, HeroResLoaded);
        boss.spriteName = "C" + DataSource.CurrentEnemyZhen.NPCid + DataSource.GetlvQuality(DataSource.CurrentEnemyZhen.QualityIndex);
        Title.text = DataSource.CurrentEnemyZhen.Name.ToString();
        tili.text = DataSource.CurrentEnemyZhen.Fatigue.ToString();
        desc.text = DataSource.CurrentEnemyZhen.Describest.ToString();
        List<KeyValuePair<string, int>> Dropkeyvalue = new List<KeyValuePair<string, int>>();
        List<string> Dropkeys = new List<string>();
        UIDataManager.Instance.GetStageInfo(DataSource.CurrentEnemyZhen.Chapter, DataSource.CurrentEnemyZhen.Stage, delegate(ZhenConfig param)
        {


            var RFS = UIDataManager.Instance.GetRewardFromString(param.Drop.DropStForShow);
            // Cards, then fragments, then stones share one slot cursor. For example, one card and
            // one fragment fill slots 0 and 1, and the final loop clears slots 2 and 3.
            int i = 0;
            foreach (string item in RFS.CardDic.Keys.ToList())
            {
                string[] str_data = item.Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
                string name = str_data[0];
                int color = Convert.ToInt32(str_data[1]);
                HeroConfig card = UIDataManager.Instance.GetHeroBaseConfigByName(name);
                awardList[i].spriteName = "C" + card.CardId + DataSource.GetImageInfo(color);
                awardList[i].alpha = 1;
                TipsManger.Instance.RegisterTips(mTrans.Find("Detial/Tips2/Awards/Sprite" + i.ToString()).gameObject, card, new Vector3(1, 370, 0), TipsManger.Layer.NORMAL);
                dropFrameList[i].alpha = 1;
                dropFrameList[i].spriteName = "kuang" + (card.ShowValue + 1);
                frameDropframList[i].alpha = 0;
                mTrans.Find("Detial/Tips2/Awards/NoteLing" + i.ToString()).GetComponent<UISprite>().alpha = 0;
                i++;
                // The cursor is held at 3 so that further entries never index past the four-slot
                // lists.
                if (i >= 4)
                {
                    i = 3;
                }
            }
            int j = i;
            foreach (string item in RFS.FragDic.Keys.ToList())
            {
                string name = item;
                HeroConfig card = UIDataManager.Instance.GetHeroBaseConfigByName(name);
                awardList[j].spriteName = "C" + card.CardId + DataSource.GetImageInfo(card.lvData[0].Quality);
                TipsManger.Instance.RegisterTips(mTrans.Find("Detial/Tips2/Awards/Sprite" + j.ToString()).gameObject, UIDataManager.Instance.GetFragmentConfigByName(name), new Vector3(1, 370, 0), TipsManger.Layer.NORMAL);
                awardList[j].alpha = 1;
                dropFrameList[j].alpha = 1;
                dropFrameList[j].spriteName = "kuang" + (card.ShowValue + 1);
                // Fragment slots show the extra overlay; card and stone slots hide it.
                frameDropframList[j].alpha = 1;
                mTrans.Find("Detial/Tips2/Awards/NoteLing" + j.ToString()).GetComponent<UISprite>().alpha = 0;
                j++;
                if (j >= 4)
                {
                    j = 3;
                }
            }
            int GoodsIndex = j;
            foreach (string item in RFS.ZhuLingStoneList.Keys.ToList())
            {
                string name = item;
                ZhuLingStoneConfig card = UIDataManager.Instance.GetZhuLingConfig(name);
                awardList[GoodsIndex].spriteName = "NoteLingSprite" + card._id;
                awardList[GoodsIndex].alpha = 1;
                TipsManger.Instance.RegisterTips(mTrans.Find("Detial/Tips2/Awards/Sprite" + GoodsIndex.ToString()).gameObject, card, new Vector3(1, 370, 0), TipsManger.Layer.NORMAL);

                dropFrameList[GoodsIndex].alpha = 1;
                dropFrameList[GoodsIndex].spriteName = "kuang1";
                frameDropframList[GoodsIndex].alpha = 0;
                GoodsIndex++;
                if (GoodsIndex >= 4)
                {
                    GoodsIndex = 3;
                }
            }
            // Clears every slot from the cursor to 3: empty sprite name and alpha 0 on all its
            // layers.
            for (int k = GoodsIndex; k < 4; k++)
            {
                awardList[k].spriteName = string.Empty;
                awardList[k].alpha = 0;
                dropFrameList[k].alpha = 0;
                frameDropframList[k].alpha = 0;
                mTrans.Find("Detial/Tips2/Awards/NoteLing" + k.ToString()).GetComponent<UISprite>().alpha = 0;
            }
        });
        List<HeroConfig> heroList = DataSource.CurrentEnemyZhen.GetListHero();
        // Six enemy slots. Slots past heroList.Count are hidden and their tips removed, so nothing
        // stale from an earlier stage stays.
        for (int i = 0; i < 6; i++)
        {
            if (i < heroList.Count)
            {
                TipsManger.Instance.RegisterTips(mTrans.Find("Detial/Tips1/Enemy/Sprite" + i).gameObject, UIDataManager.Instance.GetHeroBaseConfigByName(heroList[i].Name), Vector3.zero, TipsManger.Layer.NORMAL);
                double num = heroList[i].HeroFightNum();
                FifhtAmount = num + FifhtAmount;
                enemyFrame[i].alpha = 1;

                Log.Cly("enmy:" + heroList[i].Name + " " + heroList[i].ShowValue);
                enemyFrame[i].spriteName = "kuang" + (heroList[i].ShowValue + 1);
                enemyList[i].alpha = 1;
                enemyList[i].spriteName = "C" + heroList[i].CardId + DataSource.GetlvQuality(heroList[i].lvData[heroList[i].CurrQualityIndex].Quality);
                // Heroes whose _id starts with the character "2" get the boss tag in their slot.
                if (heroList[i]._id.Substring(0, 1) == "2")
                {
                    bosslogo[i].alpha = 1;
                }
                else
                {
                    bosslogo[i].alpha = 0;
                }
            }
            else
            {
                TipsManger.Instance.RemoveTips(mTrans.Find("Detial/Tips1/Enemy/Sprite" + i).gameObject);
                enemyList[i].alpha = 0;
                enemyFrame[i].alpha = 0;
                bosslogo[i].alpha = 0;


            }
        }
        // Example: an enemy fight-power sum of 1250.5 times 1.6 is 2000.8, and the int cast
        // truncates it to 2000.
        FifhtAmountlLabel.text = ((int)(FifhtAmount * 1.6)).ToString();
        // Lights the first Star sprites; Show dimmed all three before this runs.
        for (int j = (DataSource.CurrentEnemyZhen.Star), i = 0; i < j; i++)
        {
            starList[i].alpha = 1;
        }
        // Enables Tips0..Tips4, then hides Tips3, the sweep section, again.
        for (int i = 0; i < 5; i++)
        {
            TipsList[i].SetActive(true);
        }
        TipsList[3].SetActive(false);
    }

    /// <summary>
    /// Forwards the clicked object's name to onClickBtn when a handler is set.
    /// </summary>
    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    /// <summary>
    /// Decides what the Enter button does for each battle type. The fatigue cost falls back to 0
    /// when there is no current stage.
    /// </summary>
    private void OnEnterBtnClicked(GameObject source)
    {


        int need = 0;
        if (DataSource.CurrentEnemyZhen != null)
        {
            need = DataSource.CurrentEnemyZhen.Fatigue;
        }

        // The Level and TimeLimitDup checks require maxBag - 4 > bagNum, that is, more than four
        // free slots: max 100 with 95 heroes passes, with 96 it fails.
        int maxBag = UIDataManager.Instance.role.RoleInfo.MaxBag;
        int bagNum = UIDataManager.Instance.Bag.Count;
        int LevelLastTimes = UIDataManager.Instance.GetLevelLastTimes(UIDataManager.Instance.chapterSelected, UIDataManager.Instance.section);
        guide.SetActive(false);
        switch (SceneControl.Instance.battleType)
        {
            case SceneControl.BattleType.Level:
                chapter = DataSource.CurrentEnemyZhen.Chapter;
                stage = DataSource.CurrentEnemyZhen.Stage;

                //体力足够，背包空位大于4，副本剩余次数不为0
                if (FatigueTimer.GetCurrFatigue() >= need && maxBag - 4 > bagNum
                    && LevelLastTimes > 0)
                {
                    if (LevelLastTimes != 0)
                    {
                        // Players who have the Helper limit entry go to helper selection first;
                        // others go straight to the formation screen.
                        if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Helper))
                        {
                            Facade.Instance.SendNotification("OPEN_AID_SELECT");
                        }
                        else
                        {
                            Facade.Instance.SendNotification("OPEN_EMBATTLE");
                        }
                    }
                    else if (UIDataManager.Instance.chapterSelected > 50)
                    {
                        buyTime(true);
                        MsgBox.Instance.Show(null, string.Empty, "此关卡剩余数次为0", "确定");
                    }
                    else
                    {
                        MsgBox.Instance.Show(null, string.Empty, "挑战次数已经用完", "确定");
                    }
                }
                else if (FatigueTimer.GetCurrFatigue() < need || FatigueTimer.GetCurrFatigue() <= 0)
                {
                    ShopConfig Fatigueconfig = UIDataManager.Instance.shopConfigDic[BuyShopItemType.BuyFatigue.ToString()];
                    int consum = Fatigueconfig.currPrice;
                    int buyFatigu = Fatigueconfig.effectValue;
                    MyMsgBoxShow("体力不足，是否花费" + consum + "点元宝购买" + buyFatigu + "点体力?", "返回", "购买体力", MyEnum.store);

                }
                else if (LevelLastTimes < 1)
                {
                    if (UIDataManager.Instance.chapterSelected > 50)
                    {
                        buyTime(true);
                    }
                    else
                    {
                        MsgBox.Instance.Show(null, string.Empty, "此关卡剩余数次为0", "确定");
                    }
                }
                else
                {
                    // Reached when fatigue and attempts are fine, so bag space is what failed.
                    MyMsgBoxShow("你的武将存放位置不足或者清理背包", "强化武将", "购买背包", MyEnum.bag);
                }
                break;
            // The tower reads its attempts from PaTaZhenConfigs[0] and checks free bag slots with
            // GetBagRemainNum.
            case SceneControl.BattleType.PaTaDup:
                Debug.Log("爬塔剩余次数是" + DataSource.PaTaZhenConfigs[0].LastNum);
                if (DataSource.PaTaZhenConfigs[0].LastNum > 0)
                {
                    if (UIDataManager.Instance.GetBagRemainNum() > 4)
                    {
                        if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Helper))
                        {
                            Facade.Instance.SendNotification("OPEN_AID_SELECT");
                        }
                        else
                        {
                            Facade.Instance.SendNotification("OPEN_EMBATTLE");
                        }
                    }
                    else
                    {
                        MyMsgBoxShow("你的武将存放位置不足或者强化武将", "清理背包", "购买背包", MyEnum.bag);
                    }
                }
                else
                {
                    MsgBox.Instance.Show(null, string.Empty, "挑战次数已经用完", "确定");
                }
                break;
            // The time-limited type checks fatigue and bag first, then the stage's own LastNum.
            case SceneControl.BattleType.TimeLimitDup:
                if (FatigueTimer.GetCurrFatigue() >= need && FatigueTimer.GetCurrFatigue() > 0 && maxBag - 4 > bagNum)
                {
                    if (DataSource.CurrentEnemyZhen.LastNum > 0)
                    {
                        if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Helper))
                        {
                            Facade.Instance.SendNotification("OPEN_AID_SELECT");
                        }
                        else
                        {
                            Facade.Instance.SendNotification("OPEN_EMBATTLE");
                        }
                    }
                    else
                    {
                        MsgBox.Instance.Show(null, string.Empty, "挑战次数已经用完", "确定");
                    }
                }
                else if (FatigueTimer.GetCurrFatigue() < need || FatigueTimer.GetCurrFatigue() <= 0)
                {
                    MyMsgBoxShow("体力不足，去商店购买体力", "返回", "购买体力", MyEnum.store);
                }
                else
                {
                    MyMsgBoxShow("你的武将存放位置不足或者强化武将", "清理背包", "购买背包", MyEnum.bag);
                }
                break;
            // Experience has no action on Enter.
            case SceneControl.BattleType.Experience:
                break;
        }
        // Runs after the switch for every battle type and removes this panel's guide.
        NewGuildManager.Instance.removeGuild(cachedGO, true);
    }
    /// <summary>
    /// Ignores its argument and asks UIDataManager to buy BuyHardStageNum.
    /// </summary>
    private void buyTime(bool value)
    {
        UIDataManager.Instance.BuyShopItem(BuyShopItemType.BuyHardStageNum);
    }
    /// <summary>
    /// After the base Show, it resets the Enter button to the battle look and hides Tips0..Tips5
    /// whether showing or hiding. The remaining setup runs only when showing.
    /// </summary>
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        Enter.transform.Find("Background").GetComponent<UISprite>().spriteName = "button1_red";
        Enter.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "进入战斗";
        for (int i = 0; i < 6; i++)
        {
            TipsList[i].SetActive(false);
        }
        if (isShow)
        {
            // The guide is visible only at local guide steps 4 and 6.
            step = UIDataManager.Instance.localGuideStep;

            if (step == 4)
            {
                guide.SetActive(true);
            }
            else if (step == 6)
            {
                guide.SetActive(true);
            }
            else
            {
                guide.SetActive(false);
            }
            // Each battle type turns on its own sections. Level and TimeLimitDup dim the stars
            // first, because the fill methods only light them.
            switch (SceneControl.Instance.battleType)
            {
                //关卡战
                case SceneControl.BattleType.Level:
                    star.SetActive(true);
                    for (int i = 0; i < 3; i++)
                    {
                        starList[i].alpha = 0;
                    }
                    // MainShow finishes asynchronously; its callback re-enables Tips0..Tips4 and
                    // the fatigue display.
                    MainShow();
                    TipsList[5].SetActive(false);
                    TipsList[6].SetActive(false);
                    break;
                //爬塔
                case SceneControl.BattleType.PaTaDup:
                    for (int i = 0; i < 4; i++)
                    {
                        TipsList[i].SetActive(false);
                    }
                    saoDangShow.SetActive(false);
                    tiliShow.SetActive(false);
                    star.SetActive(false);
                    PaTaShow();
                    break;
                case SceneControl.BattleType.TimeLimitDup:
                    star.SetActive(true);
                    for (int i = 0; i < 3; i++)
                    {
                        starList[i].alpha = 0;
                    }
                    TipsList[5].SetActive(false);
                    TipsList[6].SetActive(false);
                    saoDangShow.SetActive(false);
                    LimitenShow();
                    break;
                case SceneControl.BattleType.Experience:
                    for (int i = 0; i < 4; i++)
                    {
                        TipsList[i].SetActive(false);
                    }
                    saoDangShow.SetActive(false);
                    tiliShow.SetActive(false);
                    star.SetActive(false);
                    break;
            }
        }
    }
    /// <summary>
    /// Writes the full remaining count into lefttimeLab and a copy capped at 10 into TimesLabel: 14
    /// shows "10" and 7 shows "7".
    /// </summary>
    public void TimeShow(int time, int section, int chapter)
    {
        Log.Cly("TimeShow" + time);
        lefttimeLab.text = "今日剩余副本次数:" + time;
        if (time <= 10)
        {
            TimesLabel.text = time.ToString();
        }
        else
        {
            TimesLabel.text = "10";
        }
    }


    /// <summary>
    /// Fills the stage view. The stage request uses chapterSelected and sectionSelected, and the
    /// callback stores the result in DataSource.CurrentEnemyZhen, which the sweep and Enter
    /// handlers read later.
    /// </summary>
    private void MainShow()
    {
        int LevelLastTimes = UIDataManager.Instance.GetLevelLastTimes(UIDataManager.Instance.chapterSelected, UIDataManager.Instance.section);
        // As in saoDanTenTips, only chapters above 50 switch the Enter look by remaining attempts.
        if (UIDataManager.Instance.chapterSelected > 50)
        {
            Enter.transform.Find("Sprite").GetComponent<UISprite>().spriteName = LevelLastTimes > 0 ? "进入战斗" : "购买次数";
            Enter.transform.Find("Background").GetComponent<UISprite>().spriteName = LevelLastTimes > 0 ? "button1_red" : "button1_green";
        }
        lefttimeLab.text = "今天剩余副本次数:" + LevelLastTimes;
        int currTimes = UIDataManager.Instance.role.RoleInfo.LeftDateTime;
        int maxleftTimes = UIDataManager.Instance.role.RoleInfo.MaxLeftDateTime;
        int chapter = UIDataManager.Instance.chapterSelected;
        int stage = UIDataManager.Instance.sectionSelected;
        FifhtAmount = 0;
        SaoDangTimes.text = string.Format("{0}/{1}", currTimes, maxleftTimes);
        // The loading indicator stays up until the end of the GetStageInfo callback.
        UITool.ShowLoading(true, true);
        UIDataManager.Instance.GetStageInfo(chapter, stage, delegate(ZhenConfig param)
        {
            boss.alpha = 1;

            ResManager.Instance.getHeorRes(param.NPCid, HeroResLoaded);
            boss.spriteName = "C" + param.NPCid + DataSource.GetlvQuality(param.QualityIndex);
            Title.text = param.Name.ToString();
            tili.text = param.Fatigue.ToString();
            desc.text = param.Describest;
            DataSource.CurrentEnemyZhen = param;
            var RFS = UIDataManager.Instance.GetRewardFromString(param.Drop.DropStForShow);
            int i = 0;
            // Same slot-cursor scheme as LimitenShow: cards, then fragments, then stones, held at
            // slot 3, with unused slots cleared after.
            foreach (string item in RFS.CardDic.Keys.ToList())
            {
                string[] str_data = item.Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
                string name = str_data[0];
                int color = Convert.ToInt32(str_data[1]);
                HeroConfig card = UIDataManager.Instance.GetHeroBaseConfigByName(name);
                awardList[i].spriteName = "C" + card.CardId + DataSource.GetImageInfo(color);
                awardList[i].alpha = 1;
                dropFrameList[i].alpha = 1;
                dropFrameList[i].spriteName = "kuang" + (card.ShowValue + 1);
                frameDropframList[i].alpha = 0;
                mTrans.Find("Detial/Tips2/Awards/NoteLing" + i.ToString()).GetComponent<UISprite>().alpha = 0;
                TipsManger.Instance.RegisterTips(awardList[i].cachedGameObject, card, new Vector3(1, 370, 0), TipsManger.Layer.NORMAL);
                i++;
                if (i >= 4)
                {
                    i = 3;
                }
            }
            int j = i;
            foreach (string item in RFS.FragDic.Keys.ToList())
            {
                string name = item;
                HeroConfig card = UIDataManager.Instance.GetHeroBaseConfigByName(name);
                awardList[j].spriteName = "C" + card.CardId + DataSource.GetImageInfo(card.lvData[0].Quality);
                awardList[j].alpha = 1;

                TipsManger.Instance.RegisterTips(awardList[j].cachedGameObject, UIDataManager.Instance.GetFragmentConfigByName(name), new Vector3(1, 370, 0), TipsManger.Layer.NORMAL);
                dropFrameList[j].alpha = 1;
                dropFrameList[j].spriteName = "kuang" + (card.ShowValue + 1);
                frameDropframList[j].alpha = 1;
                mTrans.Find("Detial/Tips2/Awards/NoteLing" + j.ToString()).GetComponent<UISprite>().alpha = 0;
                j++;
                if (j >= 4)
                {
                    j = 3;
                }
            }

            int GoodsIndex = j;
            foreach (string item in RFS.ZhuLingStoneList.Keys.ToList())
            {
                string name = item;
                ZhuLingStoneConfig card = UIDataManager.Instance.GetZhuLingConfig(name);
                awardList[GoodsIndex].spriteName = "NoteLingSprite" + card._id;
                awardList[GoodsIndex].alpha = 1;
                TipsManger.Instance.RegisterTips(awardList[GoodsIndex].cachedGameObject, card, new Vector3(1, 370, 0), TipsManger.Layer.NORMAL);

                // Unlike LimitenShow, the stone branch here does not set a frame sprite name, so
                // the frame keeps whatever name it had.
                dropFrameList[GoodsIndex].alpha = 1;
                frameDropframList[GoodsIndex].alpha = 0;
                GoodsIndex++;
                if (GoodsIndex >= 4)
                {
                    GoodsIndex = 3;
                }
            }
            for (int k = GoodsIndex; k < 4; k++)
            {
                awardList[k].spriteName = string.Empty;
                awardList[k].alpha = 0;
                dropFrameList[k].alpha = 0;
                frameDropframList[k].alpha = 0;
                mTrans.Find("Detial/Tips2/Awards/NoteLing" + k.ToString()).GetComponent<UISprite>().alpha = 0;
            }
            List<HeroConfig> heroList = param.GetListHero();
            int count = heroList.Count;
            // Same six-slot enemy fill as LimitenShow, but the tips are registered with the
            // lineup's own HeroConfig rather than a lookup by name.
            for (int m = 0; m < 6; m++)
            {
                if (m < count)
                {
                    TipsManger.Instance.RegisterTips(enemyList[m].cachedGameObject, heroList[m], Vector3.zero, TipsManger.Layer.NORMAL);
                    double num = heroList[m].HeroFightNum();
                    FifhtAmount = num + FifhtAmount;

                    enemyFrame[m].alpha = 1;

                    enemyList[m].alpha = 1;
                    enemyFrame[m].spriteName = "kuang" + (heroList[m].ShowValue + 1);
                    enemyList[m].spriteName = "C" + heroList[m].CardId + DataSource.GetlvQuality(heroList[m].lvData[heroList[m].CurrQualityIndex].Quality);
                    if (heroList[m]._id.Substring(0, 1) == "2")
                    {
                        bosslogo[m].alpha = 1;
                    }
                    else
                    {
                        bosslogo[m].alpha = 0;
                    }
                }
                else
                {
                    TipsManger.Instance.RemoveTips(enemyList[m].cachedGameObject);
                    enemyList[m].alpha = 0;
                    enemyFrame[m].alpha = 0;
                    bosslogo[m].alpha = 0;

                }
            }

            FifhtAmountlLabel.text = ((int)(FifhtAmount * 1.6)).ToString();
            // Stars are lit later by another asynchronous star query.
            starShow();
            for (int n = 0; n < 5; n++)
            {
                TipsList[n].SetActive(true);
            }
            tiliShow.SetActive(true);
            // Ends the loading started before GetStageInfo.
            UITool.ShowLoading(false, true);
        });
    }

    /// <summary>
    /// Lights the first starAmount star sprites once the rating arrives. It never dims any, so it
    /// relies on Show's reset.
    /// </summary>
    private void starShow()
    {
        UIDataManager.Instance.GetLevelStar(UIDataManager.Instance.chapterSelected, UIDataManager.Instance.section, delegate(int starAmount)
        {
            Debug.Log("获取的地图显示星数是" + starAmount);
            for (int i = 0; i < starAmount; i++)
            {
                starList[i].alpha = 1;
            }
        });
    }
    /// <summary>
    /// Fills the tower view: fixed title and text, up to six enemies in Tips6 and up to five
    /// rewards in Tips5. Both use one-based child names Sprite1, Sprite2 and so on.
    /// </summary>
    private void PaTaShow()
    {
        Title.text = "爬塔";
        tips6Label.text = "神塔艰难无比，层数越高难度越大，但奖励也将越丰富。";
        TipsList[4].SetActive(true);
        TipsList[5].SetActive(true);
        TipsList[6].SetActive(true);
        // Dims all six enemy slots first so that a shorter lineup leaves no stale portraits.
        for (int j = 1; j < 7; j++)
        {
            TipsList[6].transform.Find("Sprite" + j).gameObject.GetComponent<UISprite>().alpha = 0;
            TipsList[6].transform.Find("TipsFrame/Sprite" + j).gameObject.GetComponent<UISprite>().alpha = 0;
        }

        List<HeroConfig> heroList = DataSource.PaTaZhenConfigs[0].GetListHero();
        // The one-based i maps child Sprite(i) to heroList[i-1].
        for (int i = 1; i < heroList.Count + 1; i++)
        {
            TipsList[6].transform.Find("Sprite" + i).gameObject.GetComponent<UISprite>().alpha = 1;
            TipsList[6].transform.Find("TipsFrame/Sprite" + i).gameObject.GetComponent<UISprite>().alpha = 1;
            TipsList[6].transform.Find("TipsFrame/Sprite" + i).gameObject.GetComponent<UISprite>().spriteName = "kuang" + (heroList[i - 1].ShowValue + 1);
            TipsList[6].transform.Find("Sprite" + i).gameObject.GetComponent<UISprite>().spriteName = "C" + heroList[i - 1].CardId + DataSource.GetlvQuality(heroList[i - 1].lvData[heroList[i - 1].CurrQualityIndex].Quality);
            TipsManger.Instance.RegisterTips(TipsList[6].transform.Find("Sprite" + i).gameObject, UIDataManager.Instance.GetHeroBaseConfigByName(heroList[i - 1].Name), Vector3.zero, TipsManger.Layer.NORMAL);
        }
        for (int i = 1; i < 6; i++)
        {
            TipsList[5].transform.Find("Sprite" + i).gameObject.GetComponent<UISprite>().alpha = 0;
            TipsList[5].transform.Find("TipsFrame/Sprite" + i).gameObject.GetComponent<UISprite>().alpha = 0;
        }

        // Rewards come from the last tower config, while enemies and attempts use the first.
        var RFS = UIDataManager.Instance.GetRewardFromString(DataSource.PaTaZhenConfigs[DataSource.PaTaZhenConfigs.Count - 1].AllDropStr.DropStForShow);
        // Each category pre-increments index, so the first filled slot is Sprite1; cards and
        // fragments fill at most one slot each.
        int index = 0;
        if (RFS.CardDic.Count != 0)
        {
            ++index;
            string[] str_data = RFS.CardDic.Keys.ToList()[0].Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
            string name = str_data[0];
            int color = Convert.ToInt32(str_data[1]);
            HeroConfig card = UIDataManager.Instance.GetHeroBaseConfigByName(name);
            string imgName = "C" + card.CardId + DataSource.GetImageInfo(color);
            TipsList[5].transform.Find("Sprite" + index).gameObject.GetComponent<UISprite>().spriteName = imgName;
            TipsList[5].transform.Find("Sprite" + index).gameObject.GetComponent<UISprite>().alpha = 1;
            TipsList[5].transform.Find("TipsFrame/Sprite" + index).gameObject.GetComponent<UISprite>().alpha = 1;
            TipsList[5].transform.Find("TipsFrame/Sprite" + index).gameObject.GetComponent<UISprite>().spriteName = "kuang" + (card.ShowValue + 1);
            TipsManger.Instance.RegisterTips(TipsList[5].transform.Find("Sprite" + index).gameObject, card, new Vector3(1, 300, 0), TipsManger.Layer.NORMAL);
        }
        if (RFS.FragDic.Count != 0)
        {
            ++index;
            string name = RFS.FragDic.Keys.ToList()[0];
            HeroConfig card = UIDataManager.Instance.GetHeroBaseConfigByName(name);
            string imgName = "C" + card.CardId + DataSource.GetImageInfo(card.lvData[0].Quality);
            TipsList[5].transform.Find("Sprite" + index).gameObject.GetComponent<UISprite>().spriteName = imgName;
            TipsList[5].transform.Find("Sprite" + index).gameObject.GetComponent<UISprite>().alpha = 1;
            TipsList[5].transform.Find("TipsFrame/Sprite" + index).gameObject.GetComponent<UISprite>().alpha = 1;
            TipsList[5].transform.Find("TipsFrame/Sprite" + index).gameObject.GetComponent<UISprite>().spriteName = "kuang" + (card.ShowValue + 1);
            FragmentConfig fragmentCard = UIDataManager.Instance.GetFragmentConfigByName(name);
            TipsManger.Instance.RegisterTips(TipsList[5].transform.Find("Sprite" + index).gameObject, fragmentCard, new Vector3(1, 0, 0), TipsManger.Layer.NORMAL);
        }
        if (RFS.Killbook.Count != 0)
        {
            foreach (string bookId in RFS.Killbook.Keys)
            {
                KillBookConfig killbook = UIDataManager.Instance.GetKillBookConfig(bookId);
                // Books can fill several slots. Once index passes 4, the method returns and skips
                // the stones: for example, one fragment and five books fill slots 1 to 5, and the
                // fifth book ends the method.
                if (index > 4)
                {
                    return;
                }
                ++index;
                TipsList[5].transform.Find("Sprite" + index).gameObject.GetComponent<UISprite>().alpha = 1;
                TipsList[5].transform.Find("TipsFrame/Sprite" + index).gameObject.GetComponent<UISprite>().alpha = 1;
                TipsList[5].transform.Find("TipsFrame/Sprite" + index).gameObject.GetComponent<UISprite>().spriteName = "kuang1";
                TipsList[5].transform.Find("Sprite" + index).gameObject.GetComponent<UISprite>().spriteName = "T" + killbook._id.ToString();
                TipsManger.Instance.RegisterTips(TipsList[5].transform.Find("Sprite" + index).gameObject, killbook, new Vector3(1, 370, 0), TipsManger.Layer.NORMAL);
            }
        }
        if (RFS.ZhuLingStoneList.Count != 0)
        {
            ++index;
            string zhuLingId = RFS.ZhuLingStoneList.Keys.ToList()[0];
            ZhuLingStoneConfig zhuLingConfig = UIDataManager.Instance.GetZhuLingConfig(zhuLingId);
            TipsList[5].transform.Find("Sprite" + index).gameObject.GetComponent<UISprite>().spriteName = "NoteLingSprite" + zhuLingConfig._id;
            TipsList[5].transform.Find("Sprite" + index).gameObject.GetComponent<UISprite>().alpha = 1;
            TipsList[5].transform.Find("TipsFrame/Sprite" + index).gameObject.GetComponent<UISprite>().alpha = 1;
            TipsManger.Instance.RegisterTips(TipsList[5].transform.Find("Sprite" + index).gameObject, zhuLingConfig, new Vector3(1, 0, 0), TipsManger.Layer.NORMAL);
        }
    }

    /// <summary>
    /// Applies a loaded boss prefab to the panel's model. On a load error nothing changes and the
    /// previous model stays.
    /// </summary>
    private void HeroResLoaded(LoadHelper data)
    {
        if (!data.loadError)
        {
            GameObject go;
            // WWW loads take the asset bundle's mainAsset; other load types already provide the
            // GameObject.
            if (data.resType == LoadHelper.RESTYPE.WWW)
            {
                go = data.www.assetBundle.mainAsset as GameObject;
            }
            else
            {
                go = data.gameObj;
            }

            // If HeroManager's animation reference is unset, it is looked up on the "Model" child.
            if (go.GetComponent<HeroManager>().MySkeletonAnimation == null)
            {
                go.GetComponent<HeroManager>().MySkeletonAnimation = go.transform.FindChild("Model").GetComponent<SkeletonAnimation>();
            }
            SkeletonDataAsset skeletonData = go.GetComponent<HeroManager>().MySkeletonAnimation.skeletonDataAsset;
            modelAnim.skeletonDataAsset = skeletonData;
            // The panel's model receives the prefab's skeleton data, which is then cleared and
            // reset so the model is rebuilt from it.
            modelAnim.skeletonDataAsset.Clear();
            modelAnim.Reset();
            const float Mix = 0.5f;
            const float MixWalk = 0.2f;
            // Blend times: Attack to Idle and Walk to Idle take 0.5s, Skill to Idle 0.35s, and
            // Attack to Walk 0.2s.
            modelAnim.state.Data.SetMix("Attack", "Idle", Mix);
            modelAnim.state.Data.SetMix("Walk", "Idle", Mix);
            modelAnim.state.Data.SetMix("Skill", "Idle", 0.35f);
            modelAnim.state.Data.SetMix("Attack", "Walk", MixWalk);
            // Loops Idle on track 0, then makes the model visible.
            modelAnim.state.SetAnimation(0, "Idle", true);
            model.SetActive(true);
        }
    }

    //领完奖励 更新关卡的信息
    public void UpdataStageRecod()
    {
        // Unlike MainShow, this switches the Enter look by remaining attempts for every chapter.
        // TimeShow runs last with the count for CurrentEnemyZhen's chapter and stage, so that
        // value is what lefttimeLab ends up showing.
        int LevelLastTimes = UIDataManager.Instance.GetLevelLastTimes(UIDataManager.Instance.chapterSelected, UIDataManager.Instance.section);
        lefttimeLab.text = "今天剩余副本次数:" + LevelLastTimes;
        Enter.transform.Find("Sprite").GetComponent<UISprite>().spriteName = LevelLastTimes > 0 ? "进入战斗" : "购买次数";
        Enter.transform.Find("Background").GetComponent<UISprite>().spriteName = LevelLastTimes > 0 ? "button1_red" : "button1_green";
        int LevelLastTimesAgain = UIDataManager.Instance.GetLevelLastTimes(DataSource.CurrentEnemyZhen.Chapter, DataSource.CurrentEnemyZhen.Stage);

        TimeShow(LevelLastTimesAgain, DataSource.CurrentEnemyZhen.Stage, DataSource.CurrentEnemyZhen.Chapter);
    }
}
