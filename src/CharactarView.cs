/*
 * Builds a panel of three tabs, bag, fragments and zhuling, each a sub-view under "Tab/" with a
 * toggle under "TabBtns/". Callers set currTab before Show(true), which shows that tab and checks
 * its toggle. Later toggle changes switch tabs through ShowTab, and the close click goes out by
 * object name through onClickBtn.
 */
using System.Collections.Generic;
using UnityEngine;
public class CharactarView : BasePanel
{
    public StringDelegate onClickBtn;

    /// <summary>
    /// Holds one toggle for each Tab value, and ToggleTab and Show index it directly.
    /// </summary>
    public Dictionary<Tab, UIToggle> tabToggle;

    public object vo;
    public BagCardView bagView;
    public CharactarPartCardView partCardView;
    public ZhuLingCardView zhuLingCardView;
    private GameObject closeBtn;
    public enum Tab
    {
        Bag,
        Debris,
        Zhuling,
    }
    public Tab currTab
    {
        get;
        set;
    }
    public CharactarView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        tabToggle = new Dictionary<Tab, UIToggle>();
        tabToggle.Add(Tab.Bag, mTrans.Find("TabBtns/Bag").GetComponent<UIToggle>());
        tabToggle.Add(Tab.Debris, mTrans.Find("TabBtns/PartCard").GetComponent<UIToggle>());
        tabToggle.Add(Tab.Zhuling, mTrans.Find("TabBtns/Zhuling").GetComponent<UIToggle>());

        bagView = new BagCardView(mTrans.Find("Tab/Bag").gameObject);
        partCardView = new CharactarPartCardView(mTrans.Find("Tab/PartCard").gameObject);
        zhuLingCardView = new ZhuLingCardView(mTrans.Find("Tab/Zhuling").gameObject);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        UIChangeEvent.Add(tabToggle[Tab.Bag], ToggleTab, Tab.Bag);
        UIChangeEvent.Add(tabToggle[Tab.Debris], ToggleTab, Tab.Debris);
        UIChangeEvent.Add(tabToggle[Tab.Zhuling], ToggleTab, Tab.Zhuling);
    }

    private void OnBtnClicked(GameObject source)
    {
        // Sends the clicked object's name, such as "Btn_Close", which the mediator matches.
        if (onClickBtn != null) onClickBtn(source.name);
    }

    private void ToggleTab(object tab)
    {
        Tab t = (Tab)tab;
        // Acts only when the toggle is now on and differs from currTab, so turning a toggle off,
        // or checking the current tab's toggle in Show, never calls ShowTab again.
        if (tabToggle[t].value && currTab != t)
        {
            ShowTab(t);
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // ShowTab runs before the toggle is checked, so currTab already matches when that
            // toggle reports its change.
            ShowTab(currTab);
            if (tabToggle.ContainsKey(currTab))
                tabToggle[currTab].value = true;
        }
    }

    public void ShowTab(Tab tab)
    {
        // All three tabs are hidden first, so only the chosen tab is left visible.
        currTab = tab;
        bagView.Show(false);
        partCardView.Show(false);
        zhuLingCardView.Show(false);
        switch (tab)
        {
            case Tab.Bag:
                bagView.Show(true);
                break;
            case Tab.Debris:
                partCardView.Show(true);
                break;
            case Tab.Zhuling:
                zhuLingCardView.Show(true);
                break;
            default:
                break;
        }
    }

}
