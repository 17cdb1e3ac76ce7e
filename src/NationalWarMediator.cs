/*
 * Runs the fief war screen. A shared singleton, FengFieldData, holds the player's fief config, the
 * neutral-city config and the current battle target, and a PureMVC mediator opens a
 * NationalWarView that builds and wires six sub-panels. Sub-panels raise string or index
 * callbacks, which the parent view turns into show and hide switches. Server requests through
 * Cmds1 write their results into FengFieldData and then send UPDATE_ROLEFIELDCONFIG or
 * UPDATE_COUNTRYFIELDCONFIG; the mediator passes these on to the territory views only while its
 * view exists. Displayed times shift the device clock by stored server and local tick values
 * before they are compared with harvest or plunder times.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// State shared by the fief screens and the battle flow, reached only through the static Instance,
/// because the constructor is private.
/// </summary>
class FengFieldData
{
    /// <summary>
    /// Created with the class and never replaced, so every reader and writer in the document sees
    /// the same fields.
    /// </summary>
    public static readonly FengFieldData Instance = new FengFieldData();
    private FengFieldData() { }
    /// <summary>
    /// ClickSetCardsBtn sets this to 1 before opening the formation screen, so that
    /// setFiefWaveConfig knows to reopen the national view afterwards.
    /// </summary>
    public int isChangeZhen=0;//0为从国战出发，1为从我的封地出发
    /// <summary>
    /// Used both as the key into myRoleFiefConfig.RoleFiefInfoDic and as the Num sent with a role
    /// battle result, so it must match a key present in that dictionary.
    /// </summary>
    public int FieldNum = 1;
    public int type = 0;//0:掠夺功能，1:复仇功能
    /// <summary>
    /// In fightResult, -1 makes a finished plunder add one to myRoleFiefConfig.Num, which
    /// MyTerritoryView.setMyInformation passes to GetCostByTimes for the displayed cost.
    /// </summary>
    public int isRevenge = 0;//1:当前是复仇，-1：非复仇
    //我的封地信息
    public RoleFiefConfig myRoleFiefConfig;
    //其他3个城市的封地信息
    public CountyFiefConfig countyFiefConfig;
    //要进攻的运营玩家的封地信息
    public GetRoleFief enemyFiefConfig;
    //要进攻的NPC城市信息
    public CountyFiefInfo enemycountyFiefInfo;
    /// <summary>
    /// Expects myRoleFiefConfig to be loaded already, since the new formation is written straight
    /// into its DefaultZhen before the views are told to refresh.
    /// </summary>
    public void setFiefWaveConfig(FiefWaveConfig config)
    {
        myRoleFiefConfig.DefaultZhen = config;
        Facade.Instance.SendNotification("UPDATE_ROLEFIELDCONFIG");
        // Reopens the national screen only when the formation edit was started from the fief
        // screen; isChangeZhen is not reset here, so it stays at 1 for later calls.
        if (isChangeZhen== 1)
        {
            Facade.Instance.SendNotification("OPEN_NATIONAL_VIEW");
        }
    }
    /// <summary>
    /// Stores the neutral-city config and lets the mediator push it to the neutral territory view;
    /// the battle callback below also relies on this method.
    /// </summary>
    public void setCountyFiefConfig(CountyFiefConfig config)
    {
        countyFiefConfig = config;
        Facade.Instance.SendNotification("UPDATE_COUNTRYFIELDCONFIG");
        
    }
   
    /// <summary>
    /// Reports a finished battle to the server, with value as the win count; type picks the
    /// request: 0 reports against enemyFiefConfig, 1 against enemycountyFiefInfo, and other values
    /// send nothing.
    /// </summary>
    public void fightResult(int value)
    {
        switch (type)
        {
            case 0:
                // The target's role id is read when the request is built, so enemyFiefConfig must
                // already be set for type 0.
                Cmds1.HandleRoleBattleFinish(new FiefBattleInfo() { winNum = value, Num = FieldNum, Revenge = isRevenge, thisRoleID = enemyFiefConfig.role._id }, (recadata) =>
               {
                   // The server may leave CurRoleFiefInfo out; when it does, the local entry for
                   // FieldNum is left unchanged.
                   if (recadata.CurRoleFiefInfo != null)
                   {
                       Instance.myRoleFiefConfig.RoleFiefInfoDic[FieldNum] = recadata.CurRoleFiefInfo;
                       Facade.Instance.SendNotification("UPDATE_ROLEFIELDCONFIG");
                   }
                   // Only a non-revenge plunder counts toward the plunder total Num; a revenge
                   // battle leaves it unchanged.
                   if (isRevenge == -1)
                   {
                       Instance.myRoleFiefConfig.Num += 1;
                   }
                   // Any finished role battle clears the local protection flag, so the protection
                   // countdown is not started again on the next refresh.
                   Instance.myRoleFiefConfig.IsProtect = false;

                   // The else-if chain credits at most one reward: with HarvestCoin 0 and
                   // HarvestDiamond 20, only Diamond grows by 20, and HarvestAnimal is then not
                   // checked.
                   if (recadata.HarvestCoin > 0)
                   {
                       UIDataManager.Instance.role.RoleInfo.Coin += recadata.HarvestCoin;
                   }
                   else if (recadata.HarvestDiamond > 0)
                   {
                       UIDataManager.Instance.role.RoleInfo.Diamond += recadata.HarvestDiamond;
                   }
                   else if (recadata.HarvestAnimal > 0)
                   {
                       UIDataManager.Instance.role.RoleInfo.AnimalMaterial += recadata.HarvestAnimal;
                   }
                   Facade.Instance.SendNotification("UPDATE_ROLE_INFO");

                   Facade.Instance.SendNotification("UPDATE_ROLEFIELDCONFIG");
               }, null);
                break;
            case 1:
                // For a neutral city, the reply is a whole CountyFiefConfig, and it replaces the
                // stored one through setCountyFiefConfig.
                Cmds1.HandleCountyBattleFinish(new FiefBattleInfo() { winNum = value, Num = FieldNum, thisRoleID = enemycountyFiefInfo.role._id }, (recadata) =>
                {
                    setCountyFiefConfig(recadata);
                }, null);
                break;
        }
    }
}
/// <summary>
/// 国战
/// </summary>
public class NationalWarMediator : BaseMediator
{
    /// <summary>
    /// PureMVC registers mediators by name, so this string identifies the one instance below.
    /// </summary>
    public const string MEDIATOR_NAME = "NationalWarMediator";

    public static readonly NationalWarMediator Instance = new NationalWarMediator();
    public NationalWarMediator()
        : base(MEDIATOR_NAME)
    {
        // The base mediator places the panel on the second UI layer, and mNotify names the
        // notification that opens it.
        _uiLayer = UIManager.Layer.Second;
        mNotify = "OPEN_NATIONAL_VIEW";
    }

    private NationalWarView view;
    /// <summary>
    /// The mediator reacts to exactly these four notifications, sent by FengFieldData and the
    /// sub-views.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        return new List<string>() 
        {
            "OPEN_NATIONAL_VIEW",
            "CLOSE_NATIONAL_VIEW",
            "UPDATE_ROLEFIELDCONFIG",
            "UPDATE_COUNTRYFIELDCONFIG"
 
        };
    }

    /// <summary>
    /// Open and close go to the base mediator. The two update notifications refresh a sub-view only
    /// after Init has created view; before that they are dropped.
    /// </summary>
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_NATIONAL_VIEW":
                OpenView();

                break;
            case "CLOSE_NATIONAL_VIEW":
                Close();
                break;
            case "UPDATE_ROLEFIELDCONFIG":
                if (view != null)
                {
                    view.myTerritoryView.setMyInformation(FengFieldData.Instance.myRoleFiefConfig);
                }
                break;
            case "UPDATE_COUNTRYFIELDCONFIG":
                if (view != null)
                {
                    view.neutralTerritoryView.setMyInformation(FengFieldData.Instance.countyFiefConfig);
                }
                break;
        }
    }

    /// <summary>
    /// Finds the NationalWar panel object and wraps it. view and baseView point to the same
    /// NationalWarView, so the base class and this mediator share one panel.
    /// </summary>
    protected override void Init()
    {
        go = UITool.FindUIGameObject("NationalWar", UITool.PanelType.Center);
        baseView = view = new NationalWarView(go);
        // Keeps this panel out of the UI back-navigation history.
        recordLast = false;//不记录到UI最后返回页面
        base.Init();
    }

    protected override void AddEvent()
    {
        // Only Btn_Close is acted on in OnBtnClicked; other names passed through onClickBtn fall
        // through the switch and do nothing.
        view.onClickBtn = OnBtnClicked;
    }

    void OnBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                break;
        }
       
    }
}

/// <summary>
/// 国战
/// </summary>
public class NationalWarView : BasePanel
{
    #region Bind Properties
    //关闭按钮
    UnityEngine.GameObject closeBtn;
    //我的领地
    UnityEngine.GameObject go1;
    //中立领地
    UnityEngine.GameObject go2;
    //掠夺界面
    UnityEngine.GameObject go3;
    //复仇
    UnityEngine.GameObject go4;
    //管理界面
    UnityEngine.GameObject go5;
    //中立领地管理界面
    UnityEngine.GameObject go6;
   
    /// <summary>
    /// 我的领地
    /// </summary>
    public MyTerritoryView myTerritoryView;
    /// <summary>
    /// 中立领地
    /// </summary>
    public NeutralTerritoryView neutralTerritoryView;
    /// <summary>
    /// 掠夺界面
    /// </summary>
    public PlunderView plunderView;
    /// <summary>
    /// 复仇界面
    /// </summary>
    public RevengeView revengeView;
    /// <summary>
    /// 管理界面
    /// </summary>
    public ManagementView managementView;
    /// <summary>
    /// 中立领地管理界面
    /// </summary>
    public NeutralMineView neutralMineView;
   
    #endregion 
    #region 事件
    /// <summary>
    /// Set by the mediator; raised with a clicked object's name for buttons that the mediator
    /// handles.
    /// </summary>
    public StringDelegate onClickBtn;
    #endregion
    public NationalWarView(UnityEngine.GameObject go)
        : base(go)
    {
    }
   
    #region Init
    /// <summary>
    /// Looks up each sub-panel by child name under mTrans and wraps it. Each Find must succeed,
    /// since .gameObject is read on the result.
    /// </summary>
    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        go1 = mTrans.Find("MyTerritory").gameObject;
        go2 = mTrans.Find("NeutralTerritory").gameObject;
        go3 = mTrans.Find("Plunder").gameObject;
        go4 = mTrans.Find("Revenge").gameObject;
        go5 = mTrans.Find("Management").gameObject;
        go6 = mTrans.Find("NeutralMine").gameObject;
        
        myTerritoryView = new MyTerritoryView(go1);
        neutralTerritoryView = new NeutralTerritoryView(go2);
        plunderView = new PlunderView(go3);
        revengeView = new RevengeView(go4);
        managementView = new ManagementView(go5);
        neutralMineView =new NeutralMineView(go6);
    }
    #endregion
    #region  事件注册反注册
    /// <summary>
    /// Routes sub-panel buttons to OnClickBtn, which switches panels inside this view. The
    /// management and mine panels instead receive onClickBtn, the mediator's handler.
    /// </summary>
    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        myTerritoryView.onClickBtn = this.OnClickBtn;
        myTerritoryView.itemOnclick = this.myTerritoryViewItemClck;
        neutralTerritoryView.onClickBtn = this.OnClickBtn;
        neutralTerritoryView.itemOnclick =this.neutralTerritoryViewItemCilck;
        plunderView.onClickBtn = this.OnClickBtn;
        revengeView.onClickBtn = this.OnClickBtn;
        managementView.onClickBtn = this.onClickBtn;
        neutralMineView.onClickBtn = this.onClickBtn;
        // Selects the starting tab: with "itemNeutral", my territory is shown and the neutral
        // territory is hidden.
        OnClickBtn("itemNeutral");
      
    }
  

    /// <summary>
    /// Passes the close button's object name to the mediator when a handler is set; with none set,
    /// the click is ignored.
    /// </summary>
    void OnBtnClicked(UnityEngine.GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }
    /// <summary>
    /// Every switch first hides the plunder, revenge, management and mine panels, so at most one of
    /// them stays open after a click.
    /// </summary>
    void OnClickBtn(string btnName)
    {
        CloseOther();
        switch (btnName)
        {
            // The "itemMy" object lives inside MyTerritoryView, so this case swaps from my
            // territory to the neutral one; "itemNeutral" swaps back.
            case "itemMy":
                myTerritoryView.Show(false);
                neutralTerritoryView.Show(true);
                break;
            case "itemNeutral":
                myTerritoryView.Show(true);
                neutralTerritoryView.Show(false);
                break;
            case "Button_Plunder":
                plunderView.Show(true);
                break;
            case "Button_Revencge":
                revengeView.Show(true);
                break;
            // The close cases only hide panels that CloseOther has already hidden, so for these
            // names the result is the same as CloseOther alone.
            case "Button_close":
                plunderView.Show(false);
                break;
            case "Rclose_Btn":
                revengeView.Show(false);
                break;
               
        }
    }

    /// <summary>
    /// Leaves the two territory views as they are and hides only the four pop-up panels.
    /// </summary>
    private void CloseOther()
    {
        plunderView.Show(false);
        revengeView.Show(false);
        managementView.Show(false);
        neutralMineView.Show(false);
    }

    /// <summary>
    /// value is the fief key (1 to 6) from MyTerritoryView.ItemClick; the management panel loads
    /// that fief's data and shows itself.
    /// </summary>
    void myTerritoryViewItemClck(int value)
    {
        CloseOther();
        managementView.showConfig(value);
    }
    /// <summary>
    /// Same pattern for the neutral territory: other pop-ups close first, then the mine panel shows
    /// the chosen item.
    /// </summary>
    void neutralTerritoryViewItemCilck(int value)
    {
        CloseOther();
        
        neutralMineView.showConfig(value);
    }
   
    #endregion
}

/// <summary>
/// Upgrade panel for one of the player's fiefs: it shows the current and next level from
/// UIDataManager.fiefConfig.PrivateFief and sends an upgrade request paid in coin or diamond.
/// </summary>
public class ManagementView : BaseView
{
    /// <summary>
    /// Highest fief level; the upgrade button refuses at this level, and showConfig skips the
    /// next-level preview.
    /// </summary>
    private const int maxLV = 10;
    public StringDelegate onClickBtn;
    //关闭
    public UnityEngine.GameObject MCloseBtn;
    //升级
    public UnityEngine.GameObject UpGradeBtn;
    //铜钱
    public UnityEngine.GameObject CoinBtn;
    public UnityEngine.GameObject Goldbtn;
    public UILabel totalGoldlab;
    public UILabel lvLab;
    public UILabel timeLab;
    public UILabel contentLab1;
    public UILabel contentLab2;
    public UILabel contentLab3;
    public UILabel costCoinLab;
    public UILabel costGodlab;
   
    /// <summary>
    /// Fief key set by showConfig; it starts at 1 so that the upgrade request has a valid key
    /// before any fief is chosen.
    /// </summary>
    int ItemIndex=1;

    /// <summary>
    /// Set by the two toggles and sent as CoinOrDiamond; it also picks which currency the reply
    /// handler deducts locally.
    /// </summary>
    private int cost=0;//0:铜钱 1:元宝
    RoleFiefInfo roleFiefInfo;



    public ManagementView(UnityEngine.GameObject go) : base(go)
	{

	}

    protected override void InitStatic()
    {

        MCloseBtn = mTrans.Find("MButton_close").gameObject;
        UpGradeBtn = mTrans.Find("Sprite/Button_Upgrade").gameObject;
        CoinBtn = mTrans.Find("Sprite/Toggle_OFF").gameObject;
        Goldbtn = mTrans.Find("Sprite/Toggle_ON").gameObject;


        costCoinLab = mTrans.Find("Sprite/Toggle_OFF/Label").GetComponent<UILabel>();
        costGodlab = mTrans.Find("Sprite/Toggle_ON/Label").GetComponent<UILabel>();

        lvLab = mTrans.Find("Sprite/Label_level").GetComponent<UILabel>();
        timeLab = mTrans.Find("Sprite/TimeLab").GetComponent<UILabel>();
        totalGoldlab = mTrans.Find("Sprite/Label_Gold").GetComponent<UILabel>();
        contentLab1 = mTrans.Find("Sprite/Label_1").GetComponent<UILabel>();
        contentLab2 = mTrans.Find("Sprite/Label_2").GetComponent<UILabel>();
        contentLab3 = mTrans.Find("Sprite/Label_3").GetComponent<UILabel>();
    }
    protected override void AddEvent()
    {
        MouseClickEvent.Get(MCloseBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(UpGradeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(CoinBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(Goldbtn).onClick = OnBtnClicked;
        
    }



    /// <summary>
    /// Objects are told apart by name, so the names in the prefab must match these case labels.
    /// </summary>
    void OnBtnClicked(UnityEngine.GameObject source)
    {

        switch (source.name)
        {
            case "MButton_close":
                Show(false);
                break;
            case "Button_Upgrade"://升级
                RoleFiefUpgrade data = new RoleFiefUpgrade();
                data.CoinOrDiamond = cost;
                data.Which = ItemIndex;
                Log.Cly("封地升级请求..", "");
                // Checked against the stored level before any request is sent, so a fief already
                // at level 10 causes no server call.
                if (FengFieldData.Instance.myRoleFiefConfig.RoleFiefInfoDic[ItemIndex].Leve == maxLV)
                {
                    UITool.ShowFloatMsg("等级已达上限");
                    return;
                }
                // On success, the cost shown in the panel is deducted locally, the level in
                // FengFieldData is raised by one, and the panel and the territory view are
                // refreshed.
                Cmds1.HandleRoleFiefUpgrade(data, (recadata) =>
                {
                    Log.Cly("封地升级返回..", "");
                    UITool.ShowLoading(false, true);
                    showConfig(ItemIndex);
                    if (cost == 0)//铜钱
                    {

                        // The cost comes from the row for the current level, so a level 3 fief
                        // pays UpgradeCoin from PrivateFief[ItemIndex][3].
                        UIDataManager.Instance.role.RoleInfo.Coin -= UIDataManager.Instance.fiefConfig.PrivateFief[ItemIndex][roleFiefInfo.Leve].UpgradeCoin;
                    }
                    else//元宝
                    {
                        UIDataManager.Instance.role.RoleInfo.Diamond  -= UIDataManager.Instance.fiefConfig.PrivateFief[ItemIndex][roleFiefInfo.Leve].UpgradeDiamond;
                    }
                    // The local level is raised by hand here; no fief info from the reply is
                    // stored.
                    FengFieldData.Instance.myRoleFiefConfig.RoleFiefInfoDic[ItemIndex].Leve+=1;
                    showConfig(ItemIndex);
                    Facade.Instance.SendNotification("UPDATE_ROLEFIELDCONFIG");
                }, null);
                break;
            case "Toggle_OFF":
                cost = 0;
                break;
            case "Toggle_ON":
                cost = 1;
                break;
        }
    }

    public override void Show(bool isShow)
    {
        
        base.Show(isShow);
        if (isShow)
        {

        }
    }
    /// <summary>
    /// Remembers value as the upgrade target, fills the labels from the stored level, and opens the
    /// panel.
    /// </summary>
    public void showConfig(int value)
    {
        ItemIndex = value;
        Log.Cly(FengFieldData.Instance.myRoleFiefConfig._id + " " + FengFieldData.Instance.myRoleFiefConfig.IsProtect, "");
        if (FengFieldData.Instance.myRoleFiefConfig.RoleFiefInfoDic==null)
        {
            Log.Cly(" is null................", "");
        }
        // The dictionary is indexed even after the null log above, so a missing RoleFiefInfoDic or
        // key still throws here.
        roleFiefInfo = FengFieldData.Instance.myRoleFiefConfig.RoleFiefInfoDic[value];
        PrivateFiefInfo privateFiefInfo = UIDataManager.Instance.fiefConfig.PrivateFief[value][roleFiefInfo.Leve];
        lvLab.text ="LV."+ roleFiefInfo.Leve.ToString()+" "+privateFiefInfo.Name;
        totalGoldlab.text = privateFiefInfo.ProductionLimit.ToString(); ;
        
        // Below the maximum, the preview reads the next level's row; for level 4 that is
        // PrivateFief[value][5], which gives the new Production and ProductionLimit.
        if (roleFiefInfo.Leve != maxLV)
        {
            PrivateFiefInfo newprivateFiefInfo = UIDataManager.Instance.fiefConfig.PrivateFief[value][roleFiefInfo.Leve + 1];
            contentLab1.text = "LV." + (roleFiefInfo.Leve + 1).ToString() + " " + newprivateFiefInfo.Name; ;
            contentLab2.text = "产出效率提升至" + newprivateFiefInfo.Production.ToString() + "/小时";
            contentLab3.text = "产出上限提升至" + newprivateFiefInfo.ProductionLimit.ToString();
        }else
        {
            contentLab1.text = string.Empty;
            contentLab2.text = string.Empty;
            contentLab3.text = string.Empty;
        }
       
        // The cost labels show the current level's upgrade cost, matching what the reply handler
        // deducts.
        costCoinLab.text =privateFiefInfo.UpgradeCoin.ToString();
        costGodlab.text =privateFiefInfo.UpgradeDiamond.ToString();
        Show(true);
    }
    /// <summary>
    /// Opens the panel without loading any fief data; value is not used.
    /// </summary>
    public void showInfo(int value)
    {
        Show(true);
    }
}


/// <summary>
/// 我的领地
/// </summary>
public class MyTerritoryView : BaseView
{
    /// <summary>
    /// Raised with a fief key from 1 to 6 when a tapped fief is not ready to harvest.
    /// </summary>
    public delegate void ItemOnClick(int param);
    public ItemOnClick itemOnclick; //子物体界面点击事件
    /// <summary>
    /// Number of fief slots: items holds Sections/item0 to item5, which map to dictionary keys 1 to
    /// 6.
    /// </summary>
    public const int TotalItem = 6;
    /// <summary>
    /// Minutes that must pass since HarvestTime before a fief with level above 0 can be harvested
    /// or shows its ready marker.
    /// </summary>
    public const int GetSpan = 3;

    public StringDelegate onClickBtn;
    //子物体
    public System.Collections.Generic.List<UnityEngine.GameObject> items = new System.Collections.Generic.List<UnityEngine.GameObject>();

    //小时产出铜钱
    public UILabel lab1;
    //小时产出游元宝
    public UILabel lab2;

    public UILabel time;
    //复仇
    public UILabel CostLab;

    public UnityEngine.GameObject item6;
    //小时产出铜钱
    public UILabel lab_1;
    //小时产出元宝
    public UILabel lab_2;
    //低档数量
    public UILabel labNum;

    public UnityEngine.GameObject plunderBtn;
    public UnityEngine.GameObject revencgeBtn;
    public UIButton setCardsBtn;
    public System.Collections.Generic.List<DefendCardItemView> DefendCards = new System.Collections.Generic.List<DefendCardItemView>();
    
    public MyTerritoryView(UnityEngine.GameObject go) : base(go)
    {

    }
    #region Init
    protected override void InitStatic()
    {
        lab1 = mTrans.Find("Yield/Label_1").GetComponent<UILabel>();
        lab2 = mTrans.Find("Yield/Label_2").GetComponent<UILabel>();
        time = mTrans.Find("Time/Label").GetComponent<UILabel>();
        CostLab= mTrans.Find("CostLab").GetComponent<UILabel>();
        // Both registering the item and adding its click handler depend on the list order, because
        // ItemClick turns the list position back into a fief key.
        for (int i = 0; i < TotalItem; i++)
        {
            items.Add(mTrans.Find("Sections/item" + i).gameObject);
            MouseClickEvent.Get(mTrans.Find("Sections/item" + i).gameObject).onClick = ItemClick;
        }
        // These find the same Yield labels as lab1 and lab2, so both pairs of fields refer to the
        // same two UILabels.
        lab_1 = mTrans.Find("Yield/Label_1").GetComponent<UILabel>();
        lab_2 = mTrans.Find("Yield/Label_2").GetComponent<UILabel>();
        setCardsBtn = mTrans.Find("Defend/Button_SetCards").GetComponent<UIButton>();
        item6 =  mTrans.Find("Sections/itemMy").gameObject;
        plunderBtn = mTrans.Find("Button_Plunder").gameObject;
        revencgeBtn = mTrans.Find("Button_Revencge").gameObject;
        // Exactly five defend card slots are wrapped, which caps how many heroes SetDefendCards
        // can show.
        for (int i = 0; i < 5; i++)
        {
            UnityEngine.GameObject go = mTrans.Find("Defend/Cards/DefendCardPrefab" + i).gameObject;
            DefendCardItemView item = new DefendCardItemView(go);
            DefendCards.Add(item);
        }
    }
    #endregion
    protected override void AddEvent()
    {
        MouseClickEvent.Get(item6).onClick = OnBtnClicked;
        MouseClickEvent.Get(plunderBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(revencgeBtn).onClick = OnBtnClicked;
        EventDelegate.Add(setCardsBtn.onClick, ClickSetCardsBtn);
    }
    void OnBtnClicked(UnityEngine.GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    /// <summary>
    /// Guild bonus ratio for production: 0 when there is no guild config or science table;
    /// otherwise the Per of the named science at the player's level.
    /// </summary>
    private double getPer()
    {
        double per = 0;
        if (UIDataManager.Instance.sociatyConfig != null )
        {
            if (UIDataManager.Instance.sociatyConfig.SociatyScience!=null)
            {
                // The science config is found by its display name, and its _id then gives the
                // player's level in that science.
                SociatyScienceConfig config = UIDataManager.Instance.SociatyScienceConfigs.Find((a) => { return a.Name == "精耕细作"; });
                int lv = UIDataManager.Instance.sociatyConfig.SociatyScience[config._id];
                per = config.SociatyParame[lv].Per;
            }
        }
        return per;
    }
  
    
    /// <summary>
    /// A tap either harvests the fief, when it is ready and built, or opens its management panel
    /// through itemOnclick.
    /// </summary>
    void ItemClick(UnityEngine.GameObject souce)
    {
        // The list index is 0-based and the dictionary keys are 1-based, so item0 maps to key 1.
        int index = items.IndexOf(souce) + 1;
        // Moves the device UTC clock by the server offset: if serverTicks is five minutes of ticks
        // ahead of localTicks, nowtime is five minutes ahead of the device.
        System.DateTime nowtime = new System.DateTime(System.DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks).ToLocalTime();
        
        int minute = TimeTool.TimeDiff(nowtime, FengFieldData.Instance.myRoleFiefConfig.RoleFiefInfoDic[index].HarvestTime.ToLocalTime(), "m");
        // Both must hold: a level 0 fief, or one harvested less than three minutes ago, opens the
        // management panel instead.
        if (minute >= GetSpan && FengFieldData.Instance.myRoleFiefConfig.RoleFiefInfoDic[index].Leve>0)
        { 
            UITool.ShowLoading(true, true);
            Log.Cly("我的封地获取获取请求..", "");
            Cmds1.HandleRoleFiefHarvest(index, (data) =>
            {
                Log.Cly("我的封地获取放回..", "");
                // Hides this item's ready marker at once, without waiting for the next refresh.
                souce.transform.Find("Sprite").GetComponent<UISprite>().alpha = 0;
                UITool.ShowLoading(false, true);
                FengFieldData.Instance.myRoleFiefConfig.RoleFiefInfoDic[index].HarvestTime = data.CurRoleFiefInfo.HarvestTime;
                // As in FengFieldData.fightResult, only the first positive reward is credited, and
                // a matching floating message is shown.
                if (data.HarvestCoin > 0)
                {
                    UIDataManager.Instance.role.RoleInfo.Coin += data.HarvestCoin;
                    UITool.ShowFloatMsg("收获了" + data.HarvestCoin + "金币");
                }
                else if (data.HarvestDiamond > 0)
                {
                    UIDataManager.Instance.role.RoleInfo.Diamond += data.HarvestDiamond;
                    UITool.ShowFloatMsg("收获了" + data.HarvestDiamond + "元宝");
                }
                else if (data.HarvestAnimal > 0)
                {
                    UIDataManager.Instance.role.RoleInfo.AnimalMaterial += data.HarvestAnimal;
                    UITool.ShowFloatMsg("收获了" + data.HarvestAnimal + "个神兽材料");
                }
                setMyInformation(FengFieldData.Instance.myRoleFiefConfig);
                Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
            }, null);
        }else
        {
            if (itemOnclick != null)
            {
                itemOnclick(index);
            }
        }
    }

    /// <summary>
    /// Switches the game into field mode and opens the formation screen; setting isChangeZhen makes
    /// FengFieldData.setFiefWaveConfig reopen this screen once the formation is saved.
    /// </summary>
    void ClickSetCardsBtn()
    {
        AudioTool.PlaySound("Ui_button.mp3");

        GameManager.GAMEMODE = GameManager.GameMODE.FIELD;
        SceneControl.Instance.battleType = SceneControl.BattleType.FIELD;
        //前往
        FengFieldData.Instance.isChangeZhen = 1;
        Debug.Log("调整阵型!");
        Facade.Instance.SendNotification("OPEN_EMBATTLE");
    }

    /// <summary>
    /// A null formation returns before any card is touched, so the cards keep what they showed
    /// before.
    /// </summary>
    void SetDefendCards(FiefWaveConfig role)
    {
        if (role == null)
        {
            return;
        }
        // Hero ids not found in the bag are skipped, so the list holds only heroes in the bag.
        List<HeroConfig> heroConfigs = new List<HeroConfig>();
        if (role.Heros != null)
        {
            foreach (string    id in role.Heros.Values)
            {

                HeroConfig tempConfig = UIDataManager.Instance.Bag.Find((a) => { return a._id == id; });
                if (tempConfig != null)
                {
                    heroConfigs.Add(tempConfig);
                }
            }
        }
        int count = heroConfigs.Count;
        // Fills the five card slots in order from the found heroes and clears every slot past the
        // hero count; heroes beyond five are not shown.
        for (int i = 0; i < DefendCards.Count; i++)
        {
            if (i < count)
            {
                HeroConfig heroConfig = heroConfigs[i];
                int quality = heroConfig.lvData[heroConfig.CurrQualityIndex].Quality;
                // A quality 4 hero whose name passes Config.GetIsFirstCardName is drawn with the
                // quality 5 image.
                if (Config.GetIsFirstCardName(heroConfig.Name) && quality == 4)
                {
                    quality = 5;
                }
                // The image name is "C", then the card id, then the suffix DataSource gives for
                // the quality.
                string imageName = "C" + heroConfig.CardId + DataSource.GetImageInfo(quality);
                DefendCards[i].SetDefendCardInfo(imageName, heroConfig);
            }
            else
            {
                DefendCards[i].SetDefendCardInfo(string.Empty, null);
            }
        }
    }
    /// <summary>
    /// Works out each fief's pending output since its last harvest, adds the results into the
    /// hourly labels, updates the slot labels and markers, and restarts the protection timer from
    /// config.
    /// </summary>
    public void  setMyInformation(RoleFiefConfig config)
    {
        int zongBi = 0;
        int zongGrain = 0;
        int zongGold = 0;
        for (int i = 0; i < TotalItem;i++ )
        {
            int count = 0;
            // Slots past the dictionary's Count keep level 0 and skip the output math, but still
            // take their label from the level 0 row below.
            if (config.RoleFiefInfoDic !=null &&  i< config.RoleFiefInfoDic.Count)
            {
                // The key is i + 1, which lines up with ItemClick's mapping from a list index to a
                // fief key.
                count = config.RoleFiefInfoDic[i + 1].Leve;
                PrivateFiefInfo PirvateInfo = UIDataManager.Instance.fiefConfig.PrivateFief[i + 1][count];
                System.DateTime nowTime = System.DateTime.UtcNow;
                System.DateTime nowtime = new System.DateTime(nowTime.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
                System.DateTime chiangeTime = nowtime.ToLocalTime();
                // Whole minutes since this fief's last harvest, measured against the
                // server-shifted clock.
                int minute = TimeTool.TimeDiff(chiangeTime, config.RoleFiefInfoDic[i + 1].HarvestTime.ToLocalTime(), "m");
                switch (PirvateInfo.Type)
                {
                    case 0://铜钱
                        // Production is multiplied by the elapsed minutes before dividing by 60,
                        // e.g. Production 150 and 20 minutes give 150 * 20 / 60 = 50.
                        int coin = (int)((long)PirvateInfo.Production * minute / 60);
                        // Output is capped at ProductionLimit; for coin, Proportion then scales
                        // the capped value, so a cap of 300 with Proportion 50 adds 150.
                        if (coin > PirvateInfo.ProductionLimit)
                        {
                            coin = PirvateInfo.ProductionLimit;
                        }
                        zongBi +=coin*PirvateInfo.Proportion/100;
                        break;
                    case 1://元宝
                        int Diamond = (int)((long)PirvateInfo.Production * minute / 60);
                        if (Diamond > PirvateInfo.ProductionLimit)
                        {
                            // For diamond and grain, Proportion is applied only when the output is
                            // over the limit; output at or under the limit is added as it is.
                            Diamond = PirvateInfo.ProductionLimit*PirvateInfo.Proportion/100;
                        }
                        zongGold +=Diamond;
                        break;
                    case 2://粮食
                        int grain = (int)((long)PirvateInfo.Production * minute / 60);
                        if (grain > PirvateInfo.ProductionLimit)
                        {
                            grain = PirvateInfo.ProductionLimit * PirvateInfo.Proportion / 100;
                        }
                        zongGrain +=grain;
                        break;
                }
                // The ready marker uses the same rule as ItemClick: built, and at least GetSpan
                // minutes since the last harvest.
                items[i].transform.Find("Sprite").GetComponent<UISprite>().alpha = minute >= GetSpan&&count>0 ?1:0;
            }
            PrivateFiefInfo privateFiefInfo = UIDataManager.Instance.fiefConfig.PrivateFief[i + 1][count];
            items[i].transform.Find("Label").GetComponent<UILabel>().text = "Lv."+count.ToString() + privateFiefInfo.Name;
           
        }
        // The cost label uses the running plunder count Num, which FengFieldData.fightResult
        // raises after a non-revenge plunder.
        ShopConfig shopConfig = UIDataManager.Instance.shopConfigDic[BuyShopItemType.FiefCostCoin.ToString()];
        CostLab.text = shopConfig.GetCostByTimes(FengFieldData.Instance.myRoleFiefConfig.Num).ToString();
        // The guild bonus is rounded up, so a total of 101 with Per 0.05 gives 101 + ceil(5.05) =
        // 107.
        zongBi += Convert.ToInt32(Math.Ceiling(zongBi * getPer()));
        lab_1.text = zongBi.ToString() +"/小时";
        zongGrain += Convert.ToInt32(Math.Ceiling(zongGrain * getPer()));
        lab_2.text = zongGrain.ToString() + "/小时"; 
        SetDefendCards(config.DefaultZhen);
        // The callback is always removed before it may be added again, so repeated refreshes never
        // register timerHander twice.
        TimerMgr.Instance.RemoveCallBack(timerHander, TimerMgr.RepeatType.OneSecond);
        if (config.IsProtect)
        {
            
            TimerMgr.Instance.AddCallBack(timerHander, TimerMgr.RepeatType.OneSecond);

        }
         // Only removes GetTimerHander; nothing in the document registers it.
         TimerMgr.Instance.RemoveCallBack(GetTimerHander, TimerMgr.RepeatType.OneSecond);
    }

    /// <summary>
    /// Runs once a second while protected, showing the span between the server-shifted now and
    /// LastPlunder.
    /// </summary>
    void timerHander()
    {
        System.DateTime nowTime = System.DateTime.UtcNow;
        System.DateTime nowtime = new System.DateTime(nowTime.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
        System.DateTime chiangeTime = nowtime.ToLocalTime();
        System.TimeSpan dwTime = chiangeTime-FengFieldData.Instance.myRoleFiefConfig.LastPlunder;
        // Uses the Hours, Minutes and Seconds parts only, so whole days are not shown: a span of 1
        // day 2 hours shows as 02:00:00.
        time.text =  String.Format("{0:00}:{1:00}:{2:00}", dwTime.Hours, dwTime.Minutes,dwTime.Seconds);
        // The countdown stops only when the whole span reaches zero or below.
        if (dwTime.TotalSeconds <= 0)
        {
            TimerMgr.Instance.RemoveCallBack(timerHander, TimerMgr.RepeatType.OneSecond);
        }
    }
    /// <summary>
    /// Walks the dictionary in its enumeration order and maps the n-th value to items[n-1]. Unlike
    /// setMyInformation, it does not check the fief level.
    /// </summary>
    void GetTimerHander()
    {
        System.Collections.Generic.Dictionary<int, RoleFiefInfo> dic = FengFieldData.Instance.myRoleFiefConfig.RoleFiefInfoDic;
        int index=0;
        foreach(RoleFiefInfo each in dic.Values)
        {
            index++;
            System.DateTime nowTime =System.DateTime.UtcNow;
            System.DateTime nowtime = new System.DateTime(nowTime.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
            System.DateTime chiangeTime = nowtime.ToLocalTime();
            int minute = TimeTool.TimeDiff(chiangeTime, each.HarvestTime.ToLocalTime(), "m");
            items[index-1].transform.Find("Sprite").GetComponent<UISprite>().alpha = minute >= GetSpan ? 1 : 0;
        }
    }
    /// <summary>
    /// Every time the panel is shown, the fief list is fetched again, stored in FengFieldData, and
    /// drawn through setMyInformation.
    /// </summary>
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            Log.Cly("封地请求..", "");
            UITool.ShowLoading(true, true);
            Cmds1.HandleRoleFiefList((data) =>
            {
                Log.Cly("封地放回..", "");
                UITool.ShowLoading(false, true);
                FengFieldData.Instance.myRoleFiefConfig = data;
                setMyInformation(data);
            }, null);
        }
    }
}
