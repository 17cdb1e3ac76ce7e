/*
 * Mediates the boss panel. It opens it on Open_Boss, switches to the detail tab on OPEN_BossDetail
 * and closes it on Close_Boss. Before opening, it checks the role's GoToEnemy limit: a value of 0
 * shows the limit description and does not open, a value of 1 calls Cmds1.SetLimitOpen and then
 * opens, and a missing key or any other value just opens. The close button goes back from the
 * detail tab to the list, and closes the panel from the list.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;

public class BossMediator : BaseMediator {
    public new const string MEDIATOR_NAME = "BossMediator";

    /// <summary>
    /// The single shared instance used to reach the panel from elsewhere.
    /// </summary>
    public static readonly BossMediator Instance = new BossMediator();

    BossView view;
    BossView.Tab currTab;

    /// <summary>
    /// The setter only, forwarded to the view once it exists and ignored before that.
    /// </summary>
    public bool refresh
    {
        set
        {
            if (view != null)
            {
                view.refresh = value;
            }
        }
    }
    public LimitIdEum LimitIdEum;
    public BossMediator()
        : base(MEDIATOR_NAME) {
        mNotify = "Open_Boss";
        _uiLayer = UIManager.Layer.Second;
    }

    public override IList<string> ListNotificationInterests() {
        return new List<string> { "Open_Boss", "OPEN_BossDetail", "Close_Boss" };
    }

    public override void HandleNotification(INotification notification) {
        switch (notification.Name) {
            case "Open_Boss":



                if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.GoToEnemy))
                {
                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.GoToEnemy] == 0)
                    {
                        UITool.ShowMsgBox(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.GoToEnemy).Discribe);
                        // Leaving the switch here skips OpenView, so the panel stays closed.
                        break;
                    }else if (UIDataManager.Instance.role.LimitDic[LimitIdEum.GoToEnemy] == 1)
                    {
                        Cmds1.SetLimitOpen(global::LimitIdEum.GoToEnemy,null,null);
                    }
                }
                currTab = BossView.Tab.BossList;
                OpenView();
                break;
            case "OPEN_BossDetail":
                currTab = BossView.Tab.BossDetail;
                // The request is ignored until the view has been created.
                if (view != null) {
                    view.ShowTab(currTab);
                    // A body of another type becomes null, and SetVO then stores null and returns
                    // early.
                    view.bossDetail.SetVO(notification.Body as EnimyCreateConfig);
                }
                break;
            case "Close_Boss":
                CloseView();
                break;
        }
    }

    protected override void Init() {
        go = UITool.FindUIGameObject("Boss", UITool.PanelType.Center);
        view = new BossView(go);
        baseView = view;

        base.Init();
    }

    protected override void Open() {
        // The chosen tab is copied to the view before the base open runs.
        view.currTab = currTab;
        base.Open();
    }

    protected override void AddEvent() {
        view.onClickBtn = OnClickBtn;
    }

    void OnClickBtn(string btnName) {
        switch (btnName) {
            case "Btn_Close":
                if (currTab == BossView.Tab.BossList) {
                    Close();
                } else {
                    currTab = BossView.Tab.BossList;
                    view.ShowTab(currTab);
                }
                break;
        }
    }
}
