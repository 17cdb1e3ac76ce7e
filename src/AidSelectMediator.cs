/*
 * Mediator for the helper-selection panel, kept as one static instance and opened by
 * OPEN_AID_SELECT. Init builds the view lazily, and the view's button names are routed through
 * OnClickBtn. Confirm converts the focused friend into the aid role and goes on to the embattle
 * screen. Cancel clears the aid role and goes to the same screen. Close hides the panel and sends
 * the notification that matches the current battle type.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;

public class AidSelectMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "AidSelectMediator";
    public static readonly AidSelectMediator Instance = new AidSelectMediator();
    private AidSelectView view;

    public AidSelectMediator() : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.Second;
        mNotify = "OPEN_AID_SELECT";
    }

    /// <summary>
    /// This is a write-only pass-through. Before Init has created the view, the value is dropped,
    /// so setting it early has no effect.
    /// </summary>
    public bool refresh
    {
        set { if (view != null) { view.refresh = value; } }
    }

    #region implement from INotificationInterested

    public override IList<string> ListNotificationInterests()
    {
        return new List<string> {
            "OPEN_AID_SELECT"
        };
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_AID_SELECT":
                // A non-empty notification type replaces lastNotify, while an empty one leaves the
                // previous value in place.
                if (!string.IsNullOrEmpty(notification.Type))
                { lastNotify = notification.Type; }
                OpenView();
                break;
        }
    }
    #endregion

    protected override void Init()
    {
        go = UITool.FindUIGameObject("AidSelect", UITool.PanelType.Center);
        view = new AidSelectView(go);
        baseView = view;
        recordLast = false;//just close
        base.Init();
    }

    protected override void AddEvent()
    {
        view.onClickBtn = new StringDelegate(OnClickBtn);
    }


    void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                // Battle types not listed here only close the panel and send nothing.
                switch (SceneControl.Instance.battleType)
                {
                    case SceneControl.BattleType.Level:
                        SendNotification("OPEN_BATTLE");
                        break;
                    case SceneControl.BattleType.PaTaDup:
                        SendNotification("OPEN_DUP", DupView.Tab.PataDup);
                        break;
                    case SceneControl.BattleType.TimeLimitDup:
                        SendNotification("OPEN_DUP", DupView.Tab.TimeLimitDup);
                        break;
                    case SceneControl.BattleType.Challenge:
                        SendNotification("OPEN_CHALLENGE");
                        break;
                }

                break;
            case "Btn_Confirm":
                // vo is null when the focused item is not a FriendInfo, and it is passed on as it
                // is.
                FriendInfo vo = view.clipView.focusVO as FriendInfo;
                UIDataManager.Instance.AidRole = FriendInfo.FriendInfoToRole(vo);
                Facade.Instance.SendNotification("OPEN_EMBATTLE");
                break;
            case "Btn_Cancel":
                // Cancel goes to the same embattle screen as confirm, with no aid role set.
                UIDataManager.Instance.AidRole = null;
                Facade.Instance.SendNotification("OPEN_EMBATTLE");
                break;
        }
    }

}
