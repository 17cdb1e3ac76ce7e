/*
 * PureMVC mediator for the mail panel, shared through a single static Instance. An OPEN_MAIL
 * notification opens the view. Init builds a MailView over the centre panel's "Mail" object, and
 * AddEvent routes the close button to Close. A click on a list item sends OPEN_MAIL_DETAIL with
 * that item's NoticeConfig.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

public class MailMediator : BaseMediator
{
    public new const string MEDIATOR_NAME = "MailMediator";

    public static readonly MailMediator Instance = new MailMediator();

    private MailView view;

    public MailMediator() : base(MEDIATOR_NAME)
    {
        // Places this mediator on UIManager's First layer under the OPEN_MAIL notification.
        mNotify = NotifyDef.OPEN_MAIL;
        _uiLayer = UIManager.Layer.First;
    }

    #region override methods

    public override IList<string> ListNotificationInterests()
    {
        return new List<string> { NotifyDef.OPEN_MAIL };
    }

    public override void HandleNotification(INotification notification)
    {
        string notifyName = notification.Name;

        switch (notifyName)
        {
            case NotifyDef.OPEN_MAIL:
                OpenView();
                return;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("Mail", UITool.PanelType.Center);
        baseView = view = new MailView(go);

        base.Init();
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnCilckBtn;
        view.clipView.onClickItem = OnClickItem;
    }
    #endregion
    //----------------------- Event ------------------------------

    #region UI Event

    private void OnClickItem(BaseItem source)
    {
        // vo is null if the item's data is not a NoticeConfig, and it is still sent as the
        // notification body.
        NoticeConfig vo = source.itemVO as NoticeConfig;

        SendNotification(NotifyDef.OPEN_MAIL_DETAIL, vo);
    }

    #endregion UI Event

    /// <summary>
    /// Only "Btn_Close" is handled. Other names are ignored.
    /// </summary>
    private void OnCilckBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                break;
        }
    }
}
