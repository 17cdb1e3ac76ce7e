/*
 * Runs the task panel as a PureMVC mediator. OPEN_TASK opens it. UPDATE_TASK and the two guide
 * notifications take effect only once the view exists. Update pushes the role's current task list
 * into TaskView. AddEvent routes tab buttons to OnClickBtn and row clicks to OnClickTaskItem. The
 * daily tab is gated by the role's DailyTask limit and can move the tutorial from step 12 to 13.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class TaskMediator : BaseMediator
{
    public new const string MEDIATOR_NAME = "TaskMediator";
    public LimitIdEum LimitIdEum;
    private TaskView view;
    private TaskView.Tab currTab;
    public TaskMediator()
        : base(MEDIATOR_NAME)
    {
        this.mNotify = "OPEN_TASK";
        this._uiLayer = UIManager.Layer.First;
    }

    /// <summary>
    /// Shared instance; its constructor sets the UI layer and the notification that opens the
    /// panel.
    /// </summary>
    public static readonly TaskMediator Instance = new TaskMediator();

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>()
        {
            "OPEN_TASK",
            "UPDATE_TASK",
            "ADD_MAINREWARD_GUILD",
            "ADD_FIGHT_GUILD"
        };
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_TASK":
                // The tab is reset to DayTask only before the view has been built; later opens
                // keep currTab as it is.
                if (this.view == null)
                {
                    this.currTab = TaskView.Tab.DayTask;
                }
                OpenView();
                break;
            case "UPDATE_TASK":
                // Notifications that arrive before Init has created the view are dropped.
                if (this.view != null)
                {
                    this.Update();
                }
                break;
            case "ADD_MAINREWARD_GUILD":
                if (this.view != null)
                {
                    this.addNewGuild();
                }
                break;
            case "ADD_FIGHT_GUILD":
                if (this.view != null)
                {
                    this.addNewGuild();
                }
                break;
        }
    }

    protected override void Init()
    {
        this.go = UITool.FindUIGameObject("Task",UITool.PanelType.Center);
        this.view = new TaskView(this.go);
        // baseView must be set before base.Init, which works through that reference.
        this.baseView = this.view;

        base.Init();
    }

    protected override void Open()
    {
        base.Open();
    }

    protected override void Update()
    {
        this.view.SetTaskData(UIDataManager.Instance.role.CurrTasks);
    }

    protected override void AddEvent()
    {
        this.view.onClickBtn = OnClickBtn;
        this.view.SetTaskItemClickCallback(OnClickTaskItem);
    }

    private void OnClickBtn(string btnName)
    {
       // Tutorial step and role level are read once before the switch, for the DayTask tutorial
       // check.
       int mainTutorialStep = UIDataManager.Instance.localGuideStep;
        int level = UIDataManager.Instance.role.RoleInfo.Level;
        switch (btnName)
        {
            case "Btn_Close":
                this.Close();
                break;
            case "DayTask":
                // When DailyTask is missing from LimitDic, the main task toggle is turned back on
                // and the limit's description is shown. The daily tab does not open.
                if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.DailyTask))
                {

                    int limitConfig = UIDataManager.Instance.role.LimitDic[LimitIdEum.DailyTask];
                    if (limitConfig > 0)
                    {
                        // A limit value of exactly 1 also calls SetLimitOpen before the tab is
                        // shown; a value of 2 or more only shows the tab.
                        if (limitConfig == 1)
                        {
                            Cmds1.SetLimitOpen(LimitIdEum.DailyTask);
                        }
                            view.ShowTab(TaskView.Tab.DayTask);
                        // Only tutorial step 12 with a role level of 10 or more advances the
                        // tutorial. The callback hides the guide and stores 13 locally and the
                        // server's returned step on the role.
                        if (mainTutorialStep == 12 && level >= 10)
                        {
                           
                                Cmds1.SetTutorialStep(13, param =>
                                {
                                    view.guide.SetActive(false);
                                    UIDataManager.Instance.localGuideStep = 13;
                                    UIDataManager.Instance.role.RoleInfo.TutorialStep = param;
                                });
                        }
                    }
                    else
                    {
                        UITool.ShowMsgBox(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.DailyTask).Discribe);
                    }
                  
                    // Runs after both branches above, so the daily tab opens even when the limit
                    // value is zero or below and the description box was shown.
                    view.ShowTab(TaskView.Tab.DayTask);
                }
                else
                {
                    view.mainTaskBtn.GetComponent<UIToggle>().value = true;
                    UITool.ShowMsgBox(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.DailyTask).Discribe);
                }
                break;
            case "MainTask":
                this.view.ShowTab(TaskView.Tab.MainTask);
                break;
            case"Achieve":
                UITool.ShowFloatMsg("该系统暂未开放");
                break;
            case"Designation":
                UITool.ShowFloatMsg("该系统暂未开放");
                break;
        }
    }

    /// <summary>
    /// Routes a clicked row to a feature by PermitType, with no chapter or limit checks, unlike the
    /// row's own Goto button. Permit types not listed here do nothing.
    /// </summary>
    private void OnClickTaskItem(BaseItem source)
    {
        TaskTableConfig tastData = source.itemVO as TaskTableConfig;
        // Rows that are missing a TaskTableConfig, or whose IsFinish is not 0, ignore the click.
        if (tastData == null || tastData.IsFinish != 0)
        {
            return;
        }
        switch (tastData.PermitType)
        {
            case PermitType.UpgradeCard:
                Facade.Instance.SendNotification("OPEN_CHARACTAR", CharactarView.Tab.Bag);
                break;
            case PermitType.Evolve:
                Facade.Instance.SendNotification("OPEN_CHARACTAR", CharactarView.Tab.Bag);
                break;
            case PermitType.Win:
                Facade.Instance.SendNotification(
                            "OPEN_BATTLE");
                break;
            case PermitType.AllWin:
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
                Facade.Instance.SendNotification("OPEN_STORE", StoreView.Tab.Prop);
                break;
            case PermitType.WinCycle:
                Facade.Instance.SendNotification("OPEN_DUP", DupView.Tab.TimeLimitDup);
                break;
            case PermitType.WinEnemy:
                Facade.Instance.SendNotification("Open_Boss");
                break;
            case PermitType.WinToFloor:
                Facade.Instance.SendNotification("OPEN_DUP", DupView.Tab.PataDup);
                break;
            case PermitType.SkillUpdate:
                Facade.Instance.SendNotification("OPEN_CHARACTAR", CharactarView.Tab.Bag);
                break;
            case PermitType.Combin:
                Facade.Instance.SendNotification("OPEN_DEBRIS_BAG");
                break;
        }
    }
    private void addNewGuild()
    {
        // Both guide actions place the same guide on the task view at (511, -251, 0) with the same
        // arguments; any other action adds nothing.
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.MAIN_Awards3)
        {
            NewGuildManager.Instance.addGuild(this.view.cachedGO, new Vector3(511, -251, 0), 1, 1.5f, 0, "");
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Fighting1)
        {
            NewGuildManager.Instance.addGuild(this.view.cachedGO, new Vector3(511, -251, 0), 1, 1.5f, 0, "");
        }
    }
}
