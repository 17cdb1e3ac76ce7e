/*
 * A mediator that opens and closes the dungeon panel in response to OPEN_DUP and CLOSE_DUP. An
 * OPEN_DUP body carries a tab. For the tower and time-limited tabs, the role's LimitDic is checked
 * before opening, and a feature may be marked as opened. The tab is then stored in currTab, and
 * Open copies it into DupView. Closing while the level-choice tab is current sends a fresh
 * OPEN_DUP that brings back the time-limited list.
 */
using UnityEngine;
using PureMVC.Interfaces;
using System.Collections.Generic;

public class DupMediator : BaseMediator
{
	public const string MEDIATOR_NAME = "DupMediator";
    DupView view;
    DupView.Tab currTab;
    public LimitIdEum LimitIdEum;

    public static readonly DupMediator Instance = new DupMediator();
    public DupMediator()
        : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.Second;
        mNotify = NotifyDef.OPEN_DUP;
    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>() { NotifyDef.OPEN_DUP, NotifyDef.CLOSE_DUP };
    }


    public override void HandleNotification(INotification notification)
    {
        lastNotify = notification.Type;
        switch (notification.Name)
        {
            case NotifyDef.OPEN_DUP:
                {
                    // A missing body becomes -1, so both gate checks below pass it through. The
                    // body values match DupView.Tab, where PataDup is 0 and TimeLimitDup is 1.
                    int value = (notification.Body != null) ? ((int)notification.Body) : -1;
                  
                    // If the role's LimitDic has no key for the requested feature, a float message
                    // says the system is not yet open, and nothing is shown.
                    if (value == 1 && !UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.LimitStage))
                    {
                        UITool.ShowFloatMsg("系统暂未开放");
                        return;
                    }
                    if (value == 0 && !UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Floor))
                    {
                        UITool.ShowFloatMsg("系统暂未开放");
                        return;
                    }

                    // With no body, the view opens on whatever currTab was stored last; before any
                    // tabbed open that is PataDup, the enum's zero value.
                    if (notification.Body == null)
                    {
                        OpenView();
                    }
                    else
                    {
                        // The body becomes the tab to show, and HandleOpen applies the per-feature
                        // limit states before opening.
                        currTab = (notification.Body != null) ? ((DupView.Tab)notification.Body) : DupView.Tab.PataDup;
                        HandleOpen();
                    }
                }
                break;
            case NotifyDef.CLOSE_DUP:
                CloseView();
                break;

        }



    }

    /// <summary>
    /// Each feature's LimitDic value drives this step. A value of 0 shows that feature's
    /// description in a message box and aborts. A value of 1 calls Cmds1.SetLimitOpen and then
    /// opens. Any other value, and every tab other than the two feature tabs, goes straight to
    /// OpenView.
    /// </summary>
    void HandleOpen()
    {


        switch (currTab)
        { 
            
            case DupView.Tab.PataDup:
                if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Floor) && UIDataManager.Instance.role.LimitDic[LimitIdEum.Floor] == 0)
                {
                    UITool.ShowMsgBox(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.Floor).Discribe);
                    return;
                }
                else if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Floor) && UIDataManager.Instance.role.LimitDic[LimitIdEum.Floor] == 1)
                {
                    Cmds1.SetLimitOpen(LimitIdEum.Floor);
                }
                break;
            
            
            case DupView.Tab.TimeLimitDup:
                if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.LimitStage) && UIDataManager.Instance.role.LimitDic[LimitIdEum.LimitStage] == 0)
                {
                    UITool.ShowMsgBox(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.LimitStage).Discribe);
                    return;
                }
                else if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.LimitStage) && UIDataManager.Instance.role.LimitDic[LimitIdEum.LimitStage] == 1)
                {
                    Cmds1.SetLimitOpen(LimitIdEum.LimitStage);
                }
                break;
        }
       
        OpenView();
    }


    protected override void Init()
    {
        // The view object is created once here; view and baseView refer to the same DupView.
        go = UITool.FindUIGameObject("Dup", UITool.PanelType.Center);
        baseView = view = new DupView(go);

        base.Init();
    }

    protected override void Open()
    {
        // The tab is copied before base.Open so the view already holds the requested tab when it
        // is shown.
        view.currTab = currTab;
        base.Open();
    }

    protected override void Close() {

        base.Close();
        // view.currTab is still the tab from the last Open, so closing out of level choice reopens
        // the time-limited list instead of leaving the panel shut.
        if (view.currTab == DupView.Tab.TimeLimitDupChoice)
        {
            SendNotification(NotifyDef.OPEN_DUP, DupView.Tab.TimeLimitDup);
        }
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnBtnClicked;
    }

    /// <summary>
    /// Only the close button is handled; other names forwarded by the view are ignored.
    /// </summary>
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
