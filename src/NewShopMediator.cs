/*
 * Controls the shop window as a PureMVC mediator. It opens the window on "OPEN_NEWSHOP" with the
 * requested tab, and on "UPDATE_ROLE_INFO" it refreshes the friend and win tabs. Opening the
 * window fetches the diamond shop list whenever there is no cache or a restock hour has begun. In
 * that case base.Open runs only after the server replies, so the window never opens with stale
 * diamond data.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;
public class NewShopMediator : BaseMediator
{
    /// <summary>
    /// Server-clock hours at which the diamond shop restocks, used by Open.
    /// </summary>
    private List<int> flashtimes = new List<int> { 7, 12, 18 };
    public const string MEDIATOR_NAME = "NewShopMediator";
    public static readonly NewShopMediator Instance = new NewShopMediator();
    private NewShopView view;
    private NewShopView.TanView curTanView;
    /// <summary>
    /// Server time of the last diamond-shop restock, taken from the fetch reply.
    /// </summary>
    private DateTime dataServerTime;
    public NewShopMediator() : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.First;
        mNotify = "OPEN_NEWSHOP";
    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>
        {
            "OPEN_NEWSHOP",
            "UPDATE_ROLE_INFO"
        };
    }

    public override void HandleNotification(INotification notification)
    {
        lastNotify = notification.Type;
        switch (notification.Name)
        {
            case "OPEN_NEWSHOP":
                // The notification body carries the tab index; a null body selects tab 0, the gold
                // shop.
                curTanView = (NewShopView.TanView)(notification.Body == null ? 0 : (int)notification.Body);
                OpenView();
                break;
            case "UPDATE_ROLE_INFO":
                UpdateData();
                break;
        }
    }

    /// <summary>
    /// Does nothing until Init has created the view.
    /// </summary>
    public void UpdateData()
    {
        if (view != null)
        {
            RoleInfo role = UIDataManager.Instance.role.RoleInfo;
            view.FriendShop.Updata();
            view.WinShop.Updata();
        }
    }
    protected override void Init()
    {
        go = UITool.FindUIGameObject("NewShop", UITool.PanelType.Center);
        baseView = view = new NewShopView(go);
        UpdateData();
        base.Init();
    }
    protected override void Open()
    {
        view.CurrTanView = curTanView;
        if (UIDataManager.Instance.NewShopItemConfigDictionary == null)
        {
            GetNewShopDic(ShopItemType.DiamondNum);
        }
        else
        {
            // Estimates current server time by adding the server-minus-local tick offset to the
            // local UTC clock.
            var time = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
            var toocalTime = time - dataServerTime;
            // The shop is refetched only during a restock hour and when the last fetch came from
            // an earlier hour, so one fetch covers each restock hour. Data from a previous day is
            // always treated as earlier.
            if (flashtimes.IndexOf(time.Hour) != -1 && (dataServerTime.Date < time.Date || dataServerTime.Hour < time.Hour))
            {
                // Example: data restocked at 11:40 and the window opened at 12:05 leads to a
                // refetch. Opening again at 12:30 does not, because the stored hour is 12.
                GetNewShopDic(ShopItemType.DiamondNum);
            }
            else
            {
                base.Open();
            }
        }


    }

    private void GetNewShopDic(ShopItemType shopItemType)
    {
        UITool.ShowLoading();
        switch (shopItemType)
        {
            case ShopItemType.DiamondNum:
                Cmds1.GetShopItemList(shopItemType, (param) =>
                {

                    // Stores the server's restock time rather than the local clock, so the hour
                    // test in Open compares like with like.
                    dataServerTime = new DateTime(param.LastGetNewItemTime[ShopItemType.DiamondNum]);
                    UIDataManager.Instance.ShopItemListConfig = param;
                    UIDataManager.Instance.NewShopItemConfigDictionary = param.ShopItemList[ShopItemType.DiamondNum];
                    UITool.ShowLoading(false);
                    base.Open();
                }, (error) =>
                {
                });
                break;
            // Only the diamond shop is fetched here; other shops are loaded by NewShopView.
            case ShopItemType.WinNum:
                break;
        }
    }

    protected override void AddEvent()
    {
        view.OnClickBtn = OnBtnClick;
        base.AddEvent();
    }

    /// <summary>
    /// Buttons are identified by GameObject name; only "Close_btn" is handled.
    /// </summary>
    private void OnBtnClick(string str)
    {
        switch (str)
        {
            case "Close_btn":
                Close();
                break;
        }
    }
}
