/*
 * Mediates the main screen. OPEN_MAIN_UI opens the MainUIView, and UPDATE_ROLE_INFO refreshes its
 * coin, diamond and fatigue display. Clicks from the view arrive keyed by button name and become
 * notifications, fatigue purchases or messages. Until Init has created the view, UpdateData and
 * the tip setters do nothing because they check view for null. Role values are read from
 * UIDataManager on each refresh and click.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// 主界面调解器
/// </summary>
public class MainUIMediator : BaseMediator
{
    public new const string MEDIATOR_NAME = "MainUIMediator";
    public bool isloading;
    private static Dictionary<string, int> coinBuyCounts;
    private static Dictionary<string, int> goldBuyCounts;
    /// <summary>
    /// 主界面实例
    /// </summary>
    public static readonly MainUIMediator Instance = new MainUIMediator();

    private MainUIView view;
    private RoleInfo roleInfo;
    private int limitConfig;
    public bool B_Qiangdi = false;

    /// <summary>
    /// Sets the notification that opens this panel and its UI layer, then registers with UIManager
    /// as the main UI. Because Instance is created statically, this normally runs when the class is
    /// first used.
    /// </summary>
    public MainUIMediator()
        : base(MEDIATOR_NAME)
    {
        mNotify = NotifyDef.OPEN_MAIN_UI;
        _uiLayer = UIManager.Layer.MainUI;
        UIManager.Instance.RegisterMainUI(this);
    }
    /// <summary>
    /// 开启新功能
    /// </summary>
    /// <param name="type">开启功能的type (LimitIdEum.)</param>
    /// <param name="isOpen">是否开启</param>
    public void ShowNewGuide(LimitIdEum type, int isOpen)
    {
        // Index 2 is the Boss button's tips sprite, given the order MainUIView adds them. An
        // isOpen of 1 shows it and any other value hides it.
        if (view != null)
        {
            if (isOpen == 1)
            {
                view.tipsSprite[2].alpha = 1;
            }
            else
            {
                view.tipsSprite[2].alpha = 0;
            }
        }
    }

    /// <summary>
    /// 显示跑马灯
    /// </summary>
    /// <param name="index">跑马灯广播的index</param>
    /// <param name="isShow">是否显示跑马灯</param>
    public void ShowNewsTips(int index, bool isShow)
    {
        // Only indexes from 1 up to Count - 1 are accepted. With the three sprites built by
        // MainUIView, only the SignIn (1) and Boss (2) markers can be set here.
        if (view != null && index > 0 && index < view.tipsSprite.Count)
        {
            view.tipsSprite[index].alpha = isShow ? 1 : 0;
        }
    }

    /// <summary>
    /// Only these two notification names reach HandleNotification.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        return new List<string>()
        {
            NotifyDef.OPEN_MAIN_UI,
            NotifyDef.UPDATE_ROLE_INFO,
        };
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_MAIN_UI:
                OpenView();
                break;
            case NotifyDef.UPDATE_ROLE_INFO:
                UpdateData();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The view is created before UpdateData so the labels can be filled. The notice panel is
    /// requested only once the locally stored guide step has reached 7.
    /// </summary>
    protected override void Init()
    {
        go = UITool.FindUIGameObject("MainUI", UITool.PanelType.Center);
        baseView = view = new MainUIView(go);
        UpdateData();
        base.Init();
        if (UIDataManager.Instance.localGuideStep >= 7)
        {
            SendNotification(NotifyDef.OPEN_NOTICE);
        }
    }
    /// <summary>
    /// details:更新主场景UI界面的显示<para />
    /// </summary>
    private void UpdateData()
    {
        // The guide display is refreshed even without a role, but the labels are only set once a
        // role is loaded.
        if (view != null)
        {
            if (MainSceneManager.Instance != null)
            {
                MainSceneManager.Instance.UpdateGuideShow();
            }
            if (UIDataManager.Instance.role == null)
            {
                return;
            }
            roleInfo = UIDataManager.Instance.role.RoleInfo;
            // Diamond goes to the view's gold label and Coin to the coin label, following
            // SetData's parameter order (coin, gold, strength, max).
            view.SetData(roleInfo.Coin, roleInfo.Diamond, roleInfo.Fatigue, roleInfo.MaxFatigue);
            Log.Wsy("体力：" + roleInfo.Fatigue + "/" + roleInfo.MaxFatigue);
        }
    }

    protected override void AddEvent()
    {
        // The view reports clicks by GameObject name, and those names are what the switch in
        // OnBtnClicked matches.
        view.onClickBtn = OnBtnClicked;
    }
    /// <summary>
    /// 主界面按钮事件处理
    /// </summary>
    /// <param name="btnName"></param>
    private void OnBtnClicked(string btnName)
    {
        // All role values are read before the guide check, so a role must already be loaded
        // whenever a main screen button is clicked.
        int maxBuy=UIDataManager.Instance.role.RoleInfo.MaxBuyFatigueNum;
        int LeftBuy = UIDataManager.Instance.role.RoleInfo.LeftBuyFatigueNum;
        int vip = UIDataManager.Instance.role.RoleInfo.VIP;
        int maxCoin = UIDataManager.Instance.role.RoleInfo.MaxBuyMoneyNum;
        int LeftCoin = UIDataManager.Instance.role.RoleInfo.LeftBuyMoneyNum;
        Log.Wsy("Click Btn:" + btnName);
        // While the new-player guide is running, every main screen button is ignored.
        if (DataSource.newguide)
        {
            Debug.Log("李明新手步骤中按钮不可用");
            return;
        }
        switch (btnName)
        {
            case "SignIn":

                SendNotification(NotifyDef.OPEN_LOGINAWARD);
                MainSceneManager.Instance.CloseAllTips();
                break;
            case "Coin":
                SendNotification(NotifyDef.OPEN_BUYGOLD_VIEW);

                MainSceneManager.Instance.CloseAllTips();
                break;
            case "Gold":
                Facade.Instance.SendNotification(NotifyDef.OPEN_VIP_VIEW);

                MainSceneManager.Instance.CloseAllTips();
                // Returns instead of breaking; nothing follows the switch, so the effect is the
                // same.
                return;
            case "Strength":

                // A nonzero LeftBuyFatigueNum allows a purchase only when current fatigue from
                // FatigueTimer is below the maximum. At zero the else branch handles it.
                if (LeftBuy != 0)
                {
                    if (FatigueTimer.GetCurrFatigue() < UIDataManager.Instance.role.RoleInfo.MaxFatigue)
                    {
                        UIDataManager.Instance.BuyShopItem(BuyShopItemType.BuyFatigue);
                    }
                    else
                    {
                        UITool.ShowFloatMsg("体力已满");
                    }
                }
                else
                {
                    int leftCount = UIDataManager.Instance.role.RoleInfo.LeftBuyFatigueNum;
                    int maxCount = UIDataManager.Instance.role.RoleInfo.MaxBuyFatigueNum;
                    // Example: MaxBuyFatigueNum 5 and LeftBuyFatigueNum 0 give expendCount 5,
                    // shown as today's purchase count. The dialog's callback is GoToVip.
                    int expendCount = maxCount - leftCount;
                    if (leftCount <= 0)
                    {
                        MsgBox.Instance.Show(GoToVip, "提示", "今天已购买体力" + expendCount + "次,购买体力次数不足，提升vip等级可以获得更多次数", "查看特权", "取消", true);
                    }
                    else
                    {
                        UIDataManager.Instance.BuyShopItem(BuyShopItemType.BuyFatigue);
                    }
                }
                break;
            case "Recharge":

                SendNotification(NotifyDef.OPEN_VIP_VIEW);

                MainSceneManager.Instance.CloseAllTips();
                break;
            case "Boss":
                // Whether StrongeEnemy is present in LimitDic decides access. Both stored values
                // open the Boss panel and close tips, only in a different order. Without the key,
                // the description from the limit config is shown instead.
                if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.StrongeEnemy))
                {
                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.StrongeEnemy] == 1)
                    {
                        MainSceneManager.Instance.CloseAllTips();
                        SendNotification(NotifyDef.Open_Boss);
                    }
                    else
                    {
                        SendNotification(NotifyDef.Open_Boss);
                        MainSceneManager.Instance.CloseAllTips();
                    }
                }
                else
                {
                    UITool.ShowFloatMsg(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.StrongeEnemy).Discribe);
                }
                break;
        }

    }
    /// <summary>
    /// MsgBox callback. It opens the VIP panel on its TWO page only when is_Click is true.
    /// </summary>
    private void GoToVip(bool is_Click)
    {
        if (is_Click)
        {
            Facade.Instance.SendNotification(NotifyDef.OPEN_VIP_VIEW, VipView.VipType.TWO);
        }
    }

    /// <summary>
    /// Builds the daily purchase limit message from the VIP level and the allowed count.
    /// </summary>
    private void VipShowTips(int Vip_Level, int MaxTime)
    {
        UITool.ShowFloatMsg("VIP" + Vip_Level.ToString() + "一天只能购买" + MaxTime.ToString() + "次");
    }
}
