/*
 * Opens the login award panel when the OPEN_LOGINAWARD notification arrives, and closes it on its
 * close button. Init wraps the LoginAward UI object in a LoginAwardView and hands it to the base
 * class, then AddEvent routes the view's button names into OnBtnClicked.
 */
using PureMVC.Interfaces;
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;

public class LoginAwardMediator : BaseMediator
{
    public new const string MEDIATOR_NAME = "LoginAwardMediator";
    /// <summary>
    /// One shared instance, created when the class is first used.
    /// </summary>
    public static readonly LoginAwardMediator Instance = new LoginAwardMediator();
   
    private LoginAwardView view;

    public LoginAwardMediator()
        : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.First;
        mNotify = "OPEN_LOGINAWARD";
    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>() { "OPEN_LOGINAWARD" };
    }
    public override void HandleNotification(INotification notification)
    {
        lastNotify = notification.Type;
        switch (notification.Name)
        {
            case "OPEN_LOGINAWARD":
                OpenView();
                break; 
        }
    }
    protected override void Init()
    {
        go = UITool.FindUIGameObject("LoginAward", UITool.PanelType.Center);
        baseView = view = new LoginAwardView(go);
        base.Init();
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnBtnClicked;
    }

    /// <summary>
    /// Only Btn_Close is handled; any other name from the view is ignored.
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
