/*
 * Wraps the talent panel's UI. It finds three tab toggles and three sub-views by child path and
 * shows one sub-view at a time. Toggle changes go through ToggleTab to ShowTab, which hides all
 * three, shows the chosen one and swaps the header sprite. The close button's click is passed on
 * as the clicked object's name through onClickBtn. The SP label is rewritten on every Show and by
 * getDataLab.
 */
using System.Collections.Generic;
using UnityEngine;

public class ValentView : BasePanel
{
    public enum Tab
    {
        Talent, // 天赋
        Bible, // 兑换
        Bag, // 背包
    }
    /// <summary>
    /// Set by the mediator; while null, close clicks do nothing.
    /// </summary>
    public StringDelegate onClickBtn;
    public Dictionary<Tab, UIToggle> tabToggle;
    public object vo;

    public TalentView talentView;  // 天赋
    public BibleView bibleView;  // 经书
    public ValentBagView valentBagView; // 背包
    private GameObject closeBtn;  // 关闭
    public UILabel valentLeftLabel;  // 天赋点

    public UISprite sprite;
    /// <summary>
    /// Starts at Talent, the enum's first value, so the first Show opens the talent tab.
    /// </summary>
    public Tab currTab
    {
        get;
        set;
    }
    public ValentView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;  // 关闭
        tabToggle = new Dictionary<Tab, UIToggle>();
        tabToggle.Add(Tab.Talent, mTrans.Find("TabBtns/Talent").GetComponent<UIToggle>());  // 天赋
        tabToggle.Add(Tab.Bible, mTrans.Find("TabBtns/Bible").GetComponent<UIToggle>());   // 经书
        tabToggle.Add(Tab.Bag, mTrans.Find("TabBtns/Bag").GetComponent<UIToggle>());  // 背包
        talentView = new TalentView(mTrans.Find("Tab/Talent").gameObject);
        bibleView = new BibleView(mTrans.Find("Tab/Bible").gameObject);
        valentBagView = new ValentBagView(mTrans.Find("Tab/Bag").gameObject);
		valentLeftLabel = mTrans.Find("Tab/PointLeft/Label").GetComponent<UILabel>();
        sprite = mTrans.Find("Sprite").GetComponent<UISprite>();

    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        UIChangeEvent.Add(tabToggle[Tab.Talent], ToggleTab, Tab.Talent);
        UIChangeEvent.Add(tabToggle[Tab.Bible], ToggleTab, Tab.Bible);
        UIChangeEvent.Add(tabToggle[Tab.Bag], ToggleTab, Tab.Bag);
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }


    private void ToggleTab(object tab)
    {
        Tab targetTab = (Tab)tab;
        // Acts only when the toggle is now on and names a different tab; the toggle being switched
        // off, or the current tab chosen again, changes nothing.
        if (tabToggle[targetTab].value && currTab != targetTab)
        {
            ShowTab(targetTab);
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);

        if (isShow)
        {
            // The sub-view is shown first; if setting the toggle then raises ToggleTab, the
            // currTab check stops a second ShowTab.
            ShowTab(currTab);
            if (tabToggle.ContainsKey(currTab))
            {
                tabToggle[currTab].value = true;
            }
        }

        // Runs on hide as well as show, so the label always reflects RoleInfo.SP.
        valentLeftLabel.text = UIDataManager.Instance.role.RoleInfo.SP.ToString();
    }
	
	public void getDataLab()
	{
		valentLeftLabel.text = UIDataManager.Instance.role.RoleInfo.SP.ToString();
	}

    public void ShowTab(Tab tab)
    {
        // Stored before any view is shown so ToggleTab's comparison already sees the new tab.
        currTab = tab;

        talentView.Show(false);
        bibleView.Show(false);
        valentBagView.Show(false);

        switch (tab)
        {
            case Tab.Talent:
                talentView.Show(true);
                sprite.spriteName = "tianfu";
                break;
            case Tab.Bible:
                bibleView.Show(true);
                // The bible list is scrolled back to its start each time its tab is shown.
                bibleView.scrollBar.value = 0;
                sprite.spriteName = "duihuan";
                break;
            case Tab.Bag:
                valentBagView.Show(true);
                sprite.spriteName = "bag001";
                break;
        }
    }
}
