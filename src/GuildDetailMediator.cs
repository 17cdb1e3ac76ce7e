/*
 * Mediator for the guild detail panel, a second-layer window. It is opened by the
 * OPEN_GUILD_DETAIL notification and closed by CLOSE_GUILD_DETAIL or by the panel's close button.
 * The notification body picks the starting tab, and its type, when non-empty, is kept as
 * lastNotify. Init builds the view from the GuildDetail object and copies the chosen tab into it
 * before the base setup runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GuildDetailMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "GuildDetailMediator";

    public static readonly GuildDetailMediator Instance = new GuildDetailMediator();

    private GuildDetailView view;

    private GuildDetailView.Tab currTab = GuildDetailView.Tab.GuildList;
    private GuildData data;
    public GuildDetailMediator() : base(GuildDetailMediator.MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.Second;
        mNotify = "OPEN_GUILD_DETAIL";
    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string> { "OPEN_GUILD_DETAIL", "CLOSE_GUILD_DETAIL" };
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_GUILD_DETAIL":
                if (!string.IsNullOrEmpty(notification.Type))
                {
                    lastNotify = notification.Type;
                }
                // The body is unboxed as an int and cast to the tab enum, so body 2 opens
                // EnrollCheck and a null body opens GuildList.
                currTab = (GuildDetailView.Tab)(notification.Body != null ? (int)notification.Body : 0);
                // Before the first Init the view does not exist yet, so the tab is only stored
                // here and applied in Init.
                if (view!=null)
                {
                    view.currTab = currTab;
                }
                OpenView();
                break;
            case "CLOSE_GUILD_DETAIL":
                Close();
                break;
            default:
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("GuildDetail", UITool.PanelType.Center);
        // The same instance is kept as baseView for the base class and as view for typed access.
        baseView = view = new GuildDetailView(go);
        view.currTab = currTab;
        base.Init();
    }
    protected override void AddEvent()
    {
        view.onClickCloseBtn = OnClickCloseBtn;
    }

    void OnClickCloseBtn()
    {
        Close();
    }
    
    

}
