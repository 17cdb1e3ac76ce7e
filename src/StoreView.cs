/*
 * Store panel with three tabs, each a sub-view built in InitStatic from its own Tab child, plus
 * one toggle per tab mapped by Tab in tabToggle. ShowTab hides all three sub-views and shows only
 * the chosen one. A toggle turning on for a tab other than currTab triggers ShowTab, and
 * Show(true) reopens currTab and switches its toggle on. Close-button clicks go to onClickBtn by
 * name.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreView : BasePanel {
    public enum Tab{
        GetCard,
        Prop,
        Recharge
    }
    public StringDelegate onClickBtn;
    public Tab currTab { get; set; }
    public Dictionary<Tab, UIToggle> tabToggle;

    public StoreGetCardView cardView;
    public StorePropView propView;
    public StoreRechargeView rechargeView;

    GameObject closeBtn;

    int step;//教程新手标记

    GameObject guide;//店铺购买道具引导

    public StoreView(GameObject go)
        : base(go) {
    }

    protected override void InitStatic() {
        guide = mTrans.Find("Guide").gameObject;
        closeBtn = mTrans.Find("Btn_Close").gameObject;
       

        tabToggle = new Dictionary<Tab, UIToggle>();
        tabToggle.Add(Tab.GetCard, mTrans.Find("TabBtns/GetCard").GetComponent<UIToggle>());
        tabToggle.Add(Tab.Prop, mTrans.Find("TabBtns/Prop").GetComponent<UIToggle>());
        tabToggle.Add(Tab.Recharge, mTrans.Find("TabBtns/Recharge").GetComponent<UIToggle>());

        GameObject go = mTrans.Find("Tab/GetCard").gameObject;
        cardView = new StoreGetCardView(go);
        go = mTrans.Find("Tab/Prop").gameObject;
        propView = new StorePropView(go);
        go = mTrans.Find("Tab/Recharge").gameObject;
        rechargeView = new StoreRechargeView(go);
    }

    protected override void AddEvent() {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
       
        UIChangeEvent.Add(tabToggle[Tab.GetCard], ToggleTab, Tab.GetCard);
        UIChangeEvent.Add(tabToggle[Tab.Prop], ToggleTab, Tab.Prop);
        UIChangeEvent.Add(tabToggle[Tab.Recharge], ToggleTab, Tab.Recharge);
    }

    void OnBtnClicked(GameObject source) {
        if (step == 7 || step == 10) {
            guide.SetActive(false);
        }
        if (onClickBtn != null) {
            onClickBtn(source.name);
        }
    }

    void ToggleTab(object tab) {
        Tab aTab = (Tab)(int)tab;
        // Checking value skips the toggle that is turning off, and the currTab check skips
        // reopening a tab that is already shown.
        if (tabToggle[aTab].value && currTab != aTab) {
            ShowTab(aTab);
        }
    }

    public override void Show(bool isShow) {
        base.Show(isShow);
        if (isShow) {
            // ShowTab runs before the toggle is set, so if the toggle's change handler fires,
            // currTab already matches and the tab is not shown a second time.
            ShowTab(currTab);
            if (tabToggle.ContainsKey(currTab)) {
                tabToggle[currTab].value = true;
            }
        }

    }

    public void ShowTab(Tab tab) {
        // Hiding all three first leaves at most one visible, and a value outside the enum leaves
        // none shown.
        currTab = tab;
        cardView.Show(false);
        propView.Show(false);
        rechargeView.Show(false);
        switch (tab) {
            case Tab.GetCard:
                cardView.Show(true);
                break;
            case Tab.Prop:
                propView.Show(true);
                break;
            case Tab.Recharge:
                rechargeView.Show(true);
                break;
            default:
                break;
        }
    }
}
