/*
 * Opens and closes the god-animal panel on the second UI layer in answer to OPEN_GODANIMAL_VIEW
 * and CLOSE_GODANIMAL_VIEW, and also closes it on the panel's Btn_Close. The tab to show travels
 * in the open notification's body and is kept in currTab, so it reaches the view whether or not
 * the view has been built yet.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class GodAnimalMediator : BaseMediator
{

    public const string MEDIATOR_NAME = "GodAnimalMediator";

    GodAnimalView view;
    bool isLoading = false;
    GodAnimalView.Tab currTab;

    public GodAnimalMediator()
        : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.Second;
        mNotify = "OPEN_GODANIMAL_VIEW";
    }

    public static readonly GodAnimalMediator Instance = new GodAnimalMediator();

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>
        {
            "OPEN_GODANIMAL_VIEW",
            "CLOSE_GODANIMAL_VIEW",
        };
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_GODANIMAL_VIEW":
                {
                    // A non-empty notification type is stored as lastNotify; an empty one keeps
                    // the previous value.
                    if (!string.IsNullOrEmpty(notification.Type))
                    {
                        lastNotify = notification.Type;
                    }
                    // The body must be a boxed GodAnimalView.Tab; with no body, the Detail tab
                    // opens.
                    currTab = notification.Body != null ? (GodAnimalView.Tab)notification.Body : GodAnimalView.Tab.Detail;
                    // Before the first open the view does not exist yet, so Init copies currTab in
                    // instead.
                    if (view != null)
                    {
                        view.currTab = currTab;
                    }
                    OpenView();
                }
                break;
            case "CLOSE_GODANIMAL_VIEW":
                {
                    CloseView();
                }
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("GodAnimal", UITool.PanelType.Center);
        this.baseView = view = new GodAnimalView(go);
        view.currTab = currTab;
        recordLast = false;
        base.Init();
    }

    void Getdata()
    {
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnClickBtn;
    }

    void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case"Btn_Close":
                {
                    Close();
                }
                break;


        }
    }


}
