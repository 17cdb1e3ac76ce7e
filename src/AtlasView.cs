/*
 * Collection screen with four country tabs over a six-column grid of card entries. Assigning
 * dataSource refilters the current tab at once. showItemByTab keeps entries whose hero Country
 * equals the tab value plus one, counts the seen ones and writes "seen/total". Switching tabs
 * rebuilds the grid and scrolls to the top. Re-showing the same tab without new data only restores
 * the scroll position saved on hide. Clicking a card prepares the hero's base config and opens its
 * detail, or shows a message for unreleased cards.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;
using System.Linq;
public class AtlasView : BasePanel
{
    /// <summary>
    /// When set, ShowTab rebuilds even if the tab is unchanged, and the flag is cleared after the
    /// rebuild.
    /// </summary>
    public bool dataChange = false;
    public StringDelegate onClickBtn;
    public ClipView clipView;
    private GameObject closeBtn;
    public Dictionary<Tab, UIToggle> tabToggle;
    private List<CardItemConfig> mData;
    public UILabel count;
    private Tab _curtab;
    /// <summary>
    /// Saved when the panel hides and restored by ShowTab when nothing needs rebuilding.
    /// </summary>
    private float lastScrollValue;
    UIScrollBar myscrollBar;
    GameObject Panel;
    private List<CardItemConfig> currentList;
    private int total;
    private int cur;
    public Tab currTab
    {
        get { return _curtab; }
        set { _curtab = value; }
    }
    public List<CardItemConfig> dataSource
    {
        get { return mData; }
        set { mData = value; showItemByTab(currTab); }
    }
    /// <summary>
    /// Tab values sit one below hero Country, so SHUGUO (0) lists Country 1 and QUNYING (3) lists
    /// Country 4.
    /// </summary>
    public enum Tab
    {
        SHUGUO = 0,
        WUGUO = 1,
        WEIGUO = 2,
        QUNYING = 3,
    }

    public AtlasView(GameObject go) : base(go)
    {
        mData = new List<CardItemConfig>();
    }
    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        count = mTrans.Find("Bag/count/Label").gameObject.GetComponent<UILabel>();
       
        tabToggle = new Dictionary<Tab, UIToggle>();
        tabToggle.Add(Tab.SHUGUO, mTrans.Find("TabBtns/btn1").GetComponent<UIToggle>());
        tabToggle.Add(Tab.WUGUO, mTrans.Find("TabBtns/btn2").GetComponent<UIToggle>());
        tabToggle.Add(Tab.WEIGUO, mTrans.Find("TabBtns/btn3").GetComponent<UIToggle>());
        tabToggle.Add(Tab.QUNYING, mTrans.Find("TabBtns/btn4").GetComponent<UIToggle>());
        
        clipView = new ClipView(mTrans.Find("Bag/ClipView").gameObject);
        clipView.createItem = new BaseItem.Create(CreateItem);
        clipView.Padding = new Vector2(9, 44);
        clipView.MaxPerLine = 6;
        myscrollBar = mTrans.Find("Bag/ClipView/ScrollBar").GetComponent<UIScrollBar>();
        Panel = mTrans.Find("Bag/ClipView/Panel").gameObject;
    }

    BaseItem CreateItem(GameObject itemGO, System.Object itemVO)
    {
        return new AtlasGridItem(itemGO, itemVO){toggleValue = false};
    }
    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = new MouseClickEvent.MouseClick(OnBtnClicked);
        UIChangeEvent.Add(tabToggle[Tab.SHUGUO], new ObjectDelegate(ToggleTab), Tab.SHUGUO);
        UIChangeEvent.Add(tabToggle[Tab.WUGUO], new ObjectDelegate(ToggleTab), Tab.WUGUO);
        UIChangeEvent.Add(tabToggle[Tab.WEIGUO], new ObjectDelegate(ToggleTab), Tab.WEIGUO);
        UIChangeEvent.Add(tabToggle[Tab.QUNYING], new ObjectDelegate(ToggleTab), Tab.QUNYING);

        clipView.onClickItem = new BaseItem.OnClick(OnClickBagItem);
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    private void OnClickBagItem(BaseItem source)
    {
        if (source.itemVO == null) { return; }
        CardItemConfig tVO = source.itemVO as CardItemConfig;
        HeroConfig hero = UIDataManager.Instance.GetHeroBaseConfigByName(tVO.Name);
        // This changes the shared base config: the quality index is set to the matching entry, the
        // level to 1 and the kill-skill level to 0. The change happens before the IsShow check, so
        // it applies in both branches.
        HeroLevelData data = hero.lvData.Find(o => { return o.Quality == tVO.Quality; });
        hero.CurrQualityIndex = hero.lvData.IndexOf(data);
        hero.Level = 1;
        hero.SkillKill.Level = 0;
        // IsShow 0 shows the not-released message, and any other value opens the detail on the
        // Atlas tab.
        if (tVO.IsShow == 0)
        {
            UITool.ShowFloatMsg("尚未投放，敬请期待");
        }
        else
        {
            UITool.ShowCardDetail(hero, CardDetailView.Tab.Atlas);
            
        }              
    }

    private void ToggleTab(System.Object tab)
    {
        Tab selectTab = (Tab)tab;   
        // Acts only when this toggle is now on and differs from the current tab. Reselecting the
        // current tab does nothing.
        if (tabToggle[selectTab].value)
        {
            if (currTab != selectTab)
            {
                moveToTop();
                ShowTab(selectTab);
            }
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // ShowTab runs before the toggle is turned on. Any ToggleTab this triggers then finds
            // the tab already current and returns.
            ShowTab(currTab);

            if (tabToggle.ContainsKey(currTab))
            {
                tabToggle[currTab].value = true;
            }
        }
        else
        {
            lastScrollValue = clipView.ScrollValue;
        }

    }

    void moveToTop() { clipView.ScrollValue = 0.0f; }
    public void ShowTab(Tab tab)
    {
        // Same tab and no new data: only the saved scroll is restored, and the grid is not
        // rebuilt.
        if(_curtab == tab && (!dataChange))
        {
            clipView.ScrollValue = lastScrollValue;
            return;
        }

        Debug.Log("datachange " + dataChange);
        currTab = tab;
        showItemByTab(currTab);
        moveToTop();
        dataChange = false;
        switch (tab)
        {
            case Tab.SHUGUO:
                break;
            case Tab.WUGUO:
                break;

            case Tab.WEIGUO:

                break;

            case Tab.QUNYING:

                break;
        }

    }

    public void showItemByTab(Tab value)
    {
        cur = total = 0;
        if(currentList != null)
        {
            currentList.Clear();
        }
        currentList = new List<CardItemConfig>();
        foreach (CardItemConfig config in mData)
        {
            HeroConfig hero = UIDataManager.Instance.GetHeroBaseConfigByName(config.Name);
            // The hero is looked up by name on every rebuild, and the tab value is offset by one
            // to match Country.
            if (hero.Country == ((int)value + 1))
            {
                currentList.Add(config);
                if(config.CardSeen != 0)
                {
                    cur++;
                }
            }
        }
        total = currentList.Count;
        // The clip view receives a copy made by ToList, separate from currentList.
        clipView.ResetAllItem(currentList.ToList());
        // For example, 12 entries of this country with 5 of them seen give "5/12".
        count.text = cur.ToString() + "/" + total.ToString();


    }

    int SortHeroByCountry(CardItemConfig a, CardItemConfig b)
    {
        if (a != null && b != null)
        {
            if (a.Name == b.Name)
            {
                if (a.Quality > b.Quality)
                {
                    return -1;
                }
                else if (a.Quality < b.Quality)
                {
                    return 1;
                }
            }           
        }
        return 0;
    }
}
