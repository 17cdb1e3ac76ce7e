/*
 * PureMVC mediator that owns the ExperienceView panel, builds it on first open and keeps its
 * stage, refresh count and currency labels in step with the role's RoleInfo. It opens on
 * OPEN_EXPERICENCE_VIEW, closes on CLOSE_EXPERICENCE_VIEW, and refreshes on UPDATE_ROLE_INFO once
 * the view exists. Button names from the view arrive through onClickBtn and are mapped to closing,
 * the rule panel, a confirmed restart of progress, or the shop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class ExperienceMediator : BaseMediator {
    public const string MEDIATOR_NAME = "ExperienceMediator";
    private ExperienceView view;
    private bool isLoading;

    public ExperienceMediator() : base(ExperienceMediator.MEDIATOR_NAME) {
        _uiLayer = UIManager.Layer.Second;
        mNotify = "OPEN_EXPERICENCE_VIEW";
    }
    public static readonly ExperienceMediator Instance = new ExperienceMediator();
    public override IList<string> ListNotificationInterests() {
        return new List<string>() { "OPEN_EXPERICENCE_VIEW", "CLOSE_EXPERICENCE_VIEW", "UPDATE_ROLE_INFO" };
    }
    public override void HandleNotification(PureMVC.Interfaces.INotification notification) {
        switch (notification.Name) {
            case "OPEN_EXPERICENCE_VIEW":
                // A non-empty notification Type is kept in lastNotify before opening; an empty
                // Type leaves the previous value in place.
                if (!string.IsNullOrEmpty(notification.Type)) {
                    lastNotify = notification.Type;
                }
                OpenView();
                break;
            case "CLOSE_EXPERICENCE_VIEW":
                CloseView();
                break;
            case "UPDATE_ROLE_INFO":
                if (view != null) {
                    updataView();
                }
                break;
        }
    }

    protected override void Init() {
        go = UITool.FindUIGameObject("Experience", UITool.PanelType.Center);
        baseView = view = new ExperienceView(go);
        recordLast = false;
        base.Init();
        // updataView needs view, so it runs only after the view has been built.
        updataView();
    }
    private void updataView() {
        view.setStage(UIDataManager.Instance.role.RoleInfo.MaxLiLian);
        view.setExperienceNum(UIDataManager.Instance.role.RoleInfo.MaxLiLianNum);
        view.setExperienceCoin(UIDataManager.Instance.role.RoleInfo.Lilian);
    }

    protected override void AddEvent() {
        view.onClickBtn = OnClickBtn;
    }
    void OnClickBtn(string btnName) {
        switch (btnName) {
            // Btn_Close closes the whole panel, while Button_Close is the close button inside the
            // Rule panel and only hides that panel.
            case "Btn_Close":
                Close();
                break;
            case "Button_Close":
                view.showRule(false);
                break;
            case "Button_Rule":
                view.showRule(true);
                break;
            case "Button_Restart":
                // A restart needs at least one remaining refresh; with MaxLiLianNum 0 only a float
                // message appears, otherwise a confirmation box calls resetHande.
                if (UIDataManager.Instance.role.RoleInfo.MaxLiLianNum == 0)
                { UITool.ShowFloatMsg("历练秘境刷新次数不足");
                }
                else {
                    MsgBox.Instance.Show(resetHande, "提示", "是否初始化当前历练进度？", "确定", "取消", true);
                }
                break;
            case "Button_Change":
                SendNotification("OPEN_NEWSHOP", NewShopView.TanView.LilianShop);
                break;
        }
    }

    void resatSethander(bool value)
    {
        if (value)
        {
            Cmds1.BuyToLiLian((RewardConfig data) =>
            {

                UIDataManager.Instance.AddRewardData(data, false, true);
                updataView();
                return;
            });
        }
    }

    void resetHande(bool value) {
        if (value) {
            // After the server returns the new stage list, progress is reset locally: MaxLiLian
            // goes to 0 and one refresh is spent, the map scroll returns to its start, and the
            // labels are redrawn.
            Cmds1.ReStartLiLian((List<ZhenConfig> data) => {
                view.setData = data;
                UIDataManager.Instance.role.RoleInfo.MaxLiLian = 0;
                UIDataManager.Instance.role.RoleInfo.MaxLiLianNum--;
                view.ResetPanelPos();
                updataView();
                return;
            });
        }
    }

    public void showStageTip(int stage) {
        // Does nothing until the view has been created.
        if (view != null) {
            view.setTips(stage);
        }
    }

    public void Win() {
        
        view.setTips(DataSource.CurrentEnemyZhen.Stage);
    }
}
