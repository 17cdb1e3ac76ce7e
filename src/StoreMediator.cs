/*
 * Mediator for the store panel, with a shared instance in Instance. OPEN_STORE records the
 * requested tab from the notification body, using the first tab when the body is null, and opens
 * the view. Init builds the StoreView and loads every shop config into the prop list, and Open
 * passes the remembered tab to the view before the base opening runs. ADD_ZHAOMU_GUILD places the
 * recruitment tutorial marker on the card tab once the view exists.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System;
public class StoreMediator : BaseMediator
{


    public const string MEDIATOR_NAME = "StoreMediator";

    public static readonly StoreMediator Instance = new StoreMediator();

    StoreView view;
    StoreView.Tab currTab;

    public StoreMediator()
        : base(MEDIATOR_NAME) {
        _uiLayer = UIManager.Layer.First;
        mNotify = "OPEN_STORE";
    }

    public override IList<string> ListNotificationInterests() {
        return new List<string> {
           "OPEN_STORE",
           "UPDATE_ROLE_INFO",
           "ADD_ZHAOMU_GUILD"
        };
    }

    public override void HandleNotification(INotification notification) {
        lastNotify = notification.Type;
        switch (notification.Name) {
            case "OPEN_STORE":
                // When a body is present it must be an int tab index: 1 opens Prop and 2 opens
                // Recharge.
                currTab = (StoreView.Tab)(notification.Body != null ? (int)notification.Body : 0);
                OpenView();
                break;
            case "UPDATE_ROLE_INFO":
                UpdateData();
                break;
            case "ADD_ZHAOMU_GUILD":
                if (view != null) {
                    addNewGuild();
                }
                break;
            default:
                break;
        }
    }
    public void UpdateData() {
        if (view != null) {
          
        }
    }

    protected override void Init() {
        go = UITool.FindUIGameObject("Store", UITool.PanelType.Center);
        baseView = view = new StoreView(go);
        // 初始化道具 itemslist
        view.propView.clipView.ResetAllItem(UIDataManager.Instance.shopConfigDic.Values.ToList());
        UpdateData();
        base.Init();
    }
    protected override void Open() {
        view.currTab = currTab;
        base.Open();
    }
    protected override void AddEvent() {
        view.onClickBtn = OnBtnClicked;
    }

    void OnBtnClicked(string btnName) {
        switch (btnName) {
            // Only the close button is handled here; every other name from the view is ignored.
            case "Btn_Close":
                Close();
                break;
            default:
               
                break;
        }
    }

    private void addNewGuild() {
        // Steps 2 and 4 hide the card-buy popup and then place the marker at different positions,
        // while step 5 leaves the popup as it is. Any other guide action does nothing.
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.ZHAOMU_Step2) {
            view.cardView.CardBuyShow.SetActive(false);
            NewGuildManager.Instance.addGuild(view.cardView.cachedGO, new Vector3(262, -189, 0), 2, 1.5f);
        } else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.ZHAOMU_Step4) {
            view.cardView.CardBuyShow.SetActive(false);
            NewGuildManager.Instance.addGuild(view.cardView.cachedGO, new Vector3(588, -192, 0), 2, 1.5f);
        } else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.ZHAOMU_Step5) {
            NewGuildManager.Instance.addGuild(view.cardView.cachedGO, new Vector3(102, -87, 0), 2, 1.5f);
        }
    }
}
