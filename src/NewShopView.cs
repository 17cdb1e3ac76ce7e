/*
 * Builds the four-tab shop panel and switches between the gold, lilian, win and friend sub-views.
 * InitStatic locates the close button, tab toggles and sub-views by hierarchy path, and AddEvent
 * links each toggle to ToggleTab. ShowTab hides every sub-view, then shows the chosen one. For the
 * lilian, win and friend tabs it first fetches the item list if nothing is cached or the cached
 * data is older than twelve hours. Those three tabs share one timestamp for that age check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class NewShopView : BasePanel
{
    #region 按钮事件
    public StringDelegate OnClickBtn;
    #endregion

    #region 按钮
    private GameObject closeBtn;
    #endregion

    #region 面板分类列表
    /// <summary>
    /// The enum values match the integers sent as the "OPEN_NEWSHOP" body and the boxed values
    /// passed to ToggleTab.
    /// </summary>
    public enum TanView
    {
        GoldShop,
        LilianShop,
        WinShop,
        Friend
    }

    public Dictionary<TanView, UIToggle> TabToggles;
    #endregion

    #region 居酒屋
    public GoldShopView GoldShop;
    #endregion

    public LilianShopView LilianShop;
    public WinShopView WinShop;
    public FriendShopView FriendShop;
    /// <summary>
    /// One timestamp for the lilian, win and friend tabs, so a fetch for any of them resets the age
    /// check for all three. It starts at DateTime.MinValue, so the first check on a new view counts
    /// any cached dictionary as expired.
    /// </summary>
    private DateTime dataServerTime;

    public NewShopView(GameObject go)
        : base(go)
    { }

    public TanView CurrTanView { get; set; }
    /// <summary>
    /// All paths are relative to the panel root; a missing child makes Find return null and the
    /// following access throws.
    /// </summary>
    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Shopmanager/Close_btn").gameObject;
        TabToggles = new Dictionary<TanView, UIToggle>
        {
            { TanView.GoldShop, mTrans.Find("Shopmanager/Titles/GoldShop").GetComponent<UIToggle>() },
            { TanView.LilianShop, mTrans.Find("Shopmanager/Titles/LilianShop").GetComponent<UIToggle>() },
            { TanView.WinShop, mTrans.Find("Shopmanager/Titles/WinShop").GetComponent<UIToggle>() },
             { TanView.Friend, mTrans.Find("Shopmanager/Titles/FriendShop").GetComponent<UIToggle>() }
        };

        #region 商店界面
        GameObject ob = mTrans.Find("Shopmanager/Tab/GoldShop").gameObject;
        GoldShop = new GoldShopView(ob);

        ob = mTrans.Find("Shopmanager/Tab/LilianShop").gameObject;
        LilianShop = new LilianShopView(ob);

        ob = mTrans.Find("Shopmanager/Tab/WinShop").gameObject;
        WinShop = new WinShopView(ob);

        ob = mTrans.Find("Shopmanager/Tab/FriendShop").gameObject;
        FriendShop = new FriendShopView(ob);
        #endregion
        base.InitStatic();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClick;
        base.AddEvent();
        // Each toggle passes its own TanView as the event argument, so one handler serves all four
        // tabs.
        UIChangeEvent.Add(TabToggles[TanView.GoldShop], ToggleTab, TanView.GoldShop);
        UIChangeEvent.Add(TabToggles[TanView.LilianShop], ToggleTab, TanView.LilianShop);
        UIChangeEvent.Add(TabToggles[TanView.WinShop], ToggleTab, TanView.WinShop);
        UIChangeEvent.Add(TabToggles[TanView.Friend], ToggleTab, TanView.Friend);
    }

    protected void OnBtnClick(GameObject ob)
    {
        if (OnClickBtn != null)
        {
            OnClickBtn(ob.name);
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            ShowTab(CurrTanView);
            if (TabToggles.ContainsKey(CurrTanView))
            {
                // Turning the toggle on fires ToggleTab. ShowTab has already set CurrTanView, so
                // the tab is not shown a second time.
                TabToggles[CurrTanView].value = true;
            }
        }
    }

    private void ToggleTab(object tab)
    {
        var type = (TanView)((int)tab);
        // A toggle also fires when it is switched off. Only the one turned on, and not already
        // current, triggers ShowTab.
        if (TabToggles[type].value && CurrTanView != type)
        {
            ShowTab(type);
        }
    }
    public void ShowTab(TanView tanView)
    {
        CurrTanView = tanView;
        // All four sub-views are hidden first, so exactly one of them is visible after the switch.
        GoldShop.Show(false);
        LilianShop.Show(false);
        WinShop.Show(false);
        FriendShop.Show(false);
        switch (tanView)
        {
            case TanView.GoldShop:
                GoldShop.Show(true);
                break;
            case TanView.LilianShop:
                if (UIDataManager.Instance.LilianShopItemConfigDictionary == null)
                {
                    GetLilianShopDic();
                }
                else
                {
                    // Server time is estimated as in NewShopMediator: local UTC plus the recorded
                    // server-minus-local tick offset.
                    var time = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
                    var timetoken = time - dataServerTime;
                    // 720 minutes is twelve hours. Example: data stamped at 08:00 is refetched
                    // when the tab is opened after 20:00.
                    if (timetoken.TotalMinutes > 720)
                    {
                        GetLilianShopDic();
                    }
                    else
                    {
                        LilianShop.Show(true);
                    }
                }
                // The sub-view is shown in every branch. The fetch callbacks only store data and
                // hide the loading indicator.
                LilianShop.Show(true);
                break;
            case TanView.WinShop:
                if (UIDataManager.Instance.WinShopItemConfigDictionary == null)
                {
                    GetWinShopDic();
                }
                else
                {
                    var time = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
                    var timetoken = time - dataServerTime;
                    if (timetoken.TotalMinutes > 720)
                    {
                        GetWinShopDic();
                    }
                    else
                    {
                        WinShop.Show(true);
                    }
                }
                WinShop.Show(true);
                break;
            case TanView.Friend:
                if (UIDataManager.Instance.FriendnShopItemConfigDictionary == null)
                {
                    GetFriendShopDic();
                }
                else
                {
                    var time = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
                    var timetoken = time - dataServerTime;
                    if (timetoken.TotalMinutes > 720)
                    {
                        GetFriendShopDic();
                    }
                    else
                    {
                        FriendShop.Show(true);
                    }
                }
                FriendShop.Show(true);
                break;
        }

    }

    private void GetLilianShopDic()
    {
        UITool.ShowLoading();
        Cmds1.GetShopItemList(ShopItemType.LilianNum, (param) =>
        {
            // Stamped with the last recorded serverTicks, not the estimated current server time.
            dataServerTime = new DateTime(UIDataManager.Instance.serverTicks);
            UIDataManager.Instance.LilianShopItemListConfig = param;
            UIDataManager.Instance.LilianShopItemConfigDictionary = param.ShopItemList[ShopItemType.LilianNum];
            UITool.ShowLoading(false);
        }, (error) =>
        {
        });
    }

    private void GetWinShopDic()
    {
        UITool.ShowLoading();
        Cmds1.GetShopItemList(ShopItemType.WinNum, (param) =>
        {
            dataServerTime = new DateTime(UIDataManager.Instance.serverTicks);
            UIDataManager.Instance.WinShopItemListConfig = param;
            UIDataManager.Instance.WinShopItemConfigDictionary = param.ShopItemList[ShopItemType.WinNum];
            UITool.ShowLoading(false);
        }, (error) =>
        {
        });
    }

    private void GetFriendShopDic()
    {
        UITool.ShowLoading();
        // The friend shop is requested as ShopItemType.PointNum, and its list is cached under
        // FriendnShopItemConfigDictionary.
        Cmds1.GetShopItemList(ShopItemType.PointNum, (param) =>
        {
            dataServerTime = new DateTime(UIDataManager.Instance.serverTicks);
            UIDataManager.Instance.FriendShopItemListConfig = param;
            UIDataManager.Instance.FriendnShopItemConfigDictionary = param.ShopItemList[ShopItemType.PointNum];
            UITool.ShowLoading(false);
        }, (error) =>
        {
        });
    }
}
