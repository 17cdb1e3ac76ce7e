/*
 * Root of the friend panel: it builds the four tab sub-views from the Tab children and maps each
 * Tab value to its toggle under TabBtns. Turning a toggle on calls ShowTab, which hides every tab
 * and shows the chosen one. Show reopens whatever currTab holds and switches its toggle on. The
 * close button's name goes out through onClickBtn, and SetCount writes the friend count label that
 * FriendMediator updates.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendView : BasePanel
{
    public enum Tab
    {
        Friend,
        Stranger,
        FriendReq,
        FriendFind,
    }

    public StringDelegate onClickBtn;

    public GameObject CloseBtn;
    public FriendTabView friendTab;
    public StrangerTabView strangerTab;
    public FriendReqTabView friendReqTab;
    public FriendFindView friendFindTab;

    public Dictionary<FriendView.Tab, UIToggle> tabToggle;
    UILabel countLabel;

    /// <summary>
    /// Holds Friend, the first enum member, until a tab is shown.
    /// </summary>
    public Tab currTab { get; set; }

    public FriendView(GameObject go)
        : base(go)
    { }

    protected override void InitStatic()
    {
        tabToggle = new Dictionary<Tab, UIToggle>();
        tabToggle.Add(Tab.Friend, mTrans.Find("TabBtns/Friend").GetComponent<UIToggle>());
        tabToggle.Add(Tab.Stranger, mTrans.Find("TabBtns/Stranger").GetComponent<UIToggle>());
        tabToggle.Add(Tab.FriendReq, mTrans.Find("TabBtns/FriendReq").GetComponent<UIToggle>());
        tabToggle.Add(Tab.FriendFind, mTrans.Find("TabBtns/FriendFind").GetComponent<UIToggle>());

        countLabel = mTrans.Find("Label_Count").GetComponent<UILabel>();
        // Stays blank until FriendMediator calls SetCount.
        countLabel.text = string.Empty;

        CloseBtn = mTrans.Find("Btn_Close").gameObject;

        GameObject tab = mTrans.Find("Tab/Friend").gameObject;
        friendTab = new FriendTabView(tab);

        tab = mTrans.Find("Tab/Stranger").gameObject;
        strangerTab = new StrangerTabView(tab);

        tab = mTrans.Find("Tab/FriendReq").gameObject;
        friendReqTab = new FriendReqTabView(tab);

        tab = mTrans.Find("Tab/FriendFind").gameObject;
        friendFindTab = new FriendFindView(tab);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(CloseBtn).onClick = OnBtnClicked;
        // Each toggle is registered with its own Tab value, which ToggleTab casts back from
        // object.
        UIChangeEvent.Add(tabToggle[Tab.Friend], ToggleTab, Tab.Friend);
        UIChangeEvent.Add(tabToggle[Tab.Stranger], ToggleTab, Tab.Stranger);
        UIChangeEvent.Add(tabToggle[Tab.FriendReq], ToggleTab, Tab.FriendReq);
        UIChangeEvent.Add(tabToggle[Tab.FriendFind], ToggleTab, Tab.FriendFind);
    }

    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    void ToggleTab(object tab)
    {
        FriendView.Tab t = (Tab)tab;
        // Only a toggle whose value is now on switches tabs; a change event for a toggle going off
        // is ignored.
        if (tabToggle[t].value)
        {
            ShowTab(t);
        }
    }

    public void SetCount(int count, int countMax)
    {
        // Shows the count over the limit; for example, 12 and 50 give "12/50".
        countLabel.text = string.Format("{0}/{1}", count, countMax);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);

        if (isShow)
        {
            ShowTab(currTab);
            // Setting the toggle keeps the tab buttons in step with the tab just shown.
            if (tabToggle.ContainsKey(currTab))
            {
                tabToggle[currTab].value = true;
            }
        }
    }

    public void ShowTab(Tab tab)
    {
        currTab = tab;

        // All four tabs are hidden first, so at most one is visible after the switch.
        friendTab.Show(false);
        strangerTab.Show(false);
        friendReqTab.Show(false);
        friendFindTab.Show(false);

        switch (tab)
        {
            case Tab.Friend:
                friendTab.Show(true);
                break;

            case Tab.Stranger:
                strangerTab.Show(true);
                break;

            case Tab.FriendReq:
                friendReqTab.Show(true);
                break;

            case Tab.FriendFind:
                friendFindTab.Show(true);
                break;
        }
    }
}
