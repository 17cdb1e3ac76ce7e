/*
 * Hosts two tabs: a list of BossItem rows and a BossDetailView. Showing the panel hides both, then
 * requests the enemy list from the server behind a loading indicator. A null or empty reply shows
 * a message and sends Close_Boss. Otherwise the reply is stored in UIDataManager.bossList, the
 * list is filled and shown, and CheckBoss starts running each second. Hiding the panel stops that
 * timer. The close button's name is forwarded through onClickBtn to BossMediator.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class BossView : BasePanel {
    public enum Tab {
        BossList,
        BossDetail
    }

    public bool refresh;
    public StringDelegate onClickBtn;

    GameObject closeBtn;

    public ClipView clipView;
    public BossDetailView bossDetail;

    DateTime dataServerTime;

    public BossView(GameObject go)
        : base(go) {
    }

    public Tab currTab { get; set; }

    protected override void InitStatic() {
        closeBtn = mTrans.Find("Btn_Close").gameObject;

        bossDetail = new BossDetailView(mTrans.Find("BossDetail").gameObject);
        clipView = new ClipView(mTrans.Find("BossList").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5f, 5f);
        clipView.MaxPerLine = 1;
        // Registers a fixed hover tip on a sprite inside the detail tab.
        TipsManger.Instance.RegisterTips(mTrans.Find("BossDetail/BossInfo/Sprite1").gameObject, "随机掉落武将灵石", Vector3.zero, TipsManger.Layer.NORMAL);
    }

    BaseItem CreateItem(GameObject itemGO, object itemVO) {
        BossItem item = new BossItem(itemGO, itemVO);

        return item;
    }

    protected override void AddEvent() {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
    }

    void OnBtnClicked(GameObject source) {
        if (onClickBtn != null) {
            onClickBtn(source.name);
        }
    }

    public override void Show(bool isShow) {
        base.Show(isShow);

        if (isShow) {
            // Both tabs stay hidden until the server reply arrives.
            bossDetail.Show(false);
            clipView.Show(false);

            GetBossList();
        } else {
            ShowBossList(false);
            UITool.ShowLoading(false, true);
        }
        // Runs on both show and hide.
        MainSceneManager.SetHasNews(18, false);
    }

    /// <summary>
    ///     请求列表
    /// </summary>
    void GetBossList() {
        UITool.ShowLoading(true, false);
        // null and an empty list are handled the same way: a message, then closing the panel.
        Cmds1.GetEnemyList(delegate(List<EnimyCreateConfig> list) {

            if (list == null)
            {
                UITool.ShowFloatMsg("尚未发现强敌");
                Facade.Instance.SendNotification("Close_Boss");
                return;
            }
            if (list.Count == 0)
            {
                UITool.ShowFloatMsg("尚未发现强敌");
                Facade.Instance.SendNotification("Close_Boss");
                return;
            }

            UIDataManager.Instance.bossList = list;
            dataServerTime = new DateTime(UIDataManager.Instance.serverTicks);

            clipView.ResetAllItem(list);
            clipView.Show(true);

            ShowBossList(true);

            UITool.ShowLoading(false, true);
        }, null);
    }

    void ShowBossList(bool isShow) {
        if (isShow) {
            // Adding and removing use the same callback and repeat type, so they pair with each
            // other.
            TimerMgr.Instance.AddCallBack(CheckBoss, TimerMgr.RepeatType.OneSecond);
        } else {
            TimerMgr.Instance.RemoveCallBack(CheckBoss, TimerMgr.RepeatType.OneSecond);
        }
    }

    void CheckBoss() {
        for (int i = 0; i < clipView.itemList.Count; i++) {
            // Each call also refreshes the row's countdown label. When a row is removed, i is
            // stepped back so the row that shifts into index i is checked next. For example, if
            // rows 1 and 2 both expired, removing row 1 moves the old row 2 into slot 1, which is
            // then checked again.
            if ((clipView.itemList[i] as BossItem).GetLastTime() <= 0.01f) {
                clipView.RemoveItemAt(i);
                i--;
            }
        }

        // The timer stops once no rows remain.
        if (clipView.itemList.Count == 0) {
            ShowBossList(false);
        }
    }

    /// <summary>
    /// Hides both tabs, then shows only the requested one.
    /// </summary>
    public void ShowTab(Tab tab) {
        currTab = tab;

        clipView.Show(false);
        bossDetail.Show(false);

        switch (tab) {
            case Tab.BossList:
                clipView.Show(true);
                break;
            case Tab.BossDetail:
                bossDetail.Show(true);
                break;
        }
    }
}
