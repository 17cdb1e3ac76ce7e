/*
 * A Unity panel with three tabbed grids of hero cards, filled from hero names in a config object
 * fetched from the server. InitStatic finds the close button, the three tab toggles and the three
 * ClipView grids, and AddEvent connects the close button and toggle-change handlers to them. Each
 * Show(true) switches to the first tab. If UIDataManager has no ShowCardConfig yet, Show also
 * shows a loading indicator, requests the config through Cmds1.GetShowCard, and fills all three
 * grids in the callback via GetSpCardConfig. Clicking any card opens its detail view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 特殊卡牌 视图
/// 状元卡、展示卡、特殊卡
/// </summary>
public class SpecialCardView : BaseView
{
    /// <summary>
    /// tab类型 状元卡、展示卡、特殊卡
    /// </summary>
    public enum Tab : int
    {
        Tab1 = 0,
        Tab2 = 1,
        Tab3 = 2
    }

    /// <summary>
    /// Tab
    /// </summary>
    public Dictionary<Tab, UIToggle> tabToggle;

    private GameObject closeBtn;

    /// <summary>
    /// Tab列表 状元卡
    /// </summary>
    public ClipView tab1View;
    /// <summary>
    /// Tab列表 展示卡
    /// </summary>
    public ClipView tab2View;

    /// <summary>
    /// Tab列表 特殊卡
    /// </summary>
    public ClipView tab3View;

    /// <summary>
    /// 状元卡卡图列表
    /// </summary>
    private List<HeroConfig> tab1CardVOList;
    /// <summary>
    /// 展示卡卡图列表
    /// </summary>
    private List<HeroConfig> tab2CardVOList;
    /// <summary>
    /// 特殊卡卡图列表
    /// </summary>
    private List<HeroConfig> tab3CardVOList;

    public SpecialCardView(GameObject go)
        : base(go)
    { }

    /// <summary>
    /// 当前标签页
    /// </summary>
    public Tab currTab
    {
        // ToggleTab reads this to skip rebuilding the tab that is already shown.
        get;
        set;
    }

    /// <summary>
    /// 初始化静态数据
    /// </summary>
    protected override void InitStatic()
    {
        // Paths are relative to mTrans; if a child is missing, Find returns null and .gameObject
        // throws.
        this.closeBtn = this.mTrans.Find("Btn_Close").gameObject;
        this.tabToggle = new Dictionary<Tab, UIToggle>();
        // AddEvent and ToggleTab index this dictionary by every Tab value, so all three keys must
        // be added here.
        this.tabToggle.Add(Tab.Tab1, this.mTrans.Find("TabBtns/Tab1").GetComponent<UIToggle>());
        this.tabToggle.Add(Tab.Tab2, this.mTrans.Find("TabBtns/Tab2").GetComponent<UIToggle>());
        this.tabToggle.Add(Tab.Tab3, this.mTrans.Find("TabBtns/Tab3").GetComponent<UIToggle>());

        GameObject goItems = this.mTrans.Find("Tab/Tab1").gameObject;
        tab1View = new ClipView(goItems);
        // All three grids share the same item factory and click handler, so they differ only in
        // the data given to ResetAllItem.
        tab1View.createItem = CreateItem;
        tab1View.onClickItem = OnClickCardItem;
        tab1View.Padding = new UnityEngine.Vector2(10f,15f);
        tab1View.MaxPerLine = 3;

        goItems = this.mTrans.Find("Tab/Tab2").gameObject;
        tab2View = new ClipView(goItems);
        tab2View.createItem = CreateItem;
        tab2View.onClickItem = OnClickCardItem;

        tab2View.Padding = new UnityEngine.Vector2(10f, 15f);
        tab2View.MaxPerLine = 3;

        goItems = this.mTrans.Find("Tab/Tab3").gameObject;
        tab3View = new ClipView(goItems);
        tab3View.createItem = CreateItem;
        tab3View.onClickItem = OnClickCardItem;

        tab3View.Padding = new UnityEngine.Vector2(10f, 15f);
        tab3View.MaxPerLine = 3;
    }

    /// <summary>
    /// 创建ClipItem
    /// </summary>
    /// <param name="itemGO"></param>
    /// <param name="itemVO"></param>
    /// <returns></returns>
    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        // Every card item starts with its toggle off.
        return new CardGridItem(itemGO, itemVO) { toggleValue=false };
    }

    /// <summary>
    /// 点击一个卡牌Item的事件
    /// </summary>
    /// <param name="source"></param>
    private void OnClickCardItem(BaseItem source)
    {
        HeroConfig heroData = source.itemVO as HeroConfig;
        // The item's data object is passed as is and opens the detail view on its Card tab.
        UITool.ShowCardDetail(source.itemVO, CardDetailView.Tab.Card);
    }

    /// <summary>
    /// 添加鼠标事件
    /// </summary>
    protected override void AddEvent()
    {
        // The close button only hides the view through Show(false).
        MouseClickEvent.Get(this.closeBtn).onClick = new MouseClickEvent.MouseClick(this.OnBtnClicked);
        // Each registration passes its own Tab as the argument, and ToggleTab casts it back.
        UIChangeEvent.Add(tabToggle[Tab.Tab1], ToggleTab, Tab.Tab1);
        UIChangeEvent.Add(tabToggle[Tab.Tab2], ToggleTab, Tab.Tab2);
        UIChangeEvent.Add(tabToggle[Tab.Tab3], ToggleTab, Tab.Tab3);
    }

    /// <summary>
    /// 关闭按钮点击
    /// </summary>
    /// <param name="source"></param>
    private void OnBtnClicked(GameObject source)
    {
        Show(false);
    }

    /// <summary>
    /// 切换标签元素
    /// </summary>
    /// <param name="tab"></param>
    private void ToggleTab(object tab)
    {
        Tab tabType = (Tab)tab;
        // A change event also arrives for the toggle being turned off, so checking value ignores
        // it. The currTab check skips re-showing the active tab.
        if (tabToggle[tabType].value && this.currTab != tabType)
        {
            this.ShowTab(tabType);
        }
    }

    /// <summary>
    /// 显示哪个标签页
    /// </summary>
    /// <param name="tab"></param>
    public void ShowTab(Tab tab)
    {
        //修改当前标签页
        currTab = tab;

        // All grids are hidden first so that only the selected one is visible afterwards; a Tab
        // value outside the switch leaves all three hidden.
        tab1View.Show(false);
        tab2View.Show(false);
        tab3View.Show(false);

        switch (tab)
        {
            case Tab.Tab1:
                tab1View.Show(true);
                break;
            case Tab.Tab2:
                tab2View.Show(true);
                break;
            case Tab.Tab3:
                tab3View.Show(true);
                break;
        }
    }

    /// <summary>
    /// 设置特殊卡牌列表数据
    /// </summary>
    public void GetSpCardConfig()
    {
        //状元卡
        List<string> tab1HeroList = UIDataManager.Instance.ShowCardConfig.Point3Hero.Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries).ToList();
        //展示卡
        List<string> tab2HeroList = UIDataManager.Instance.ShowCardConfig.Point4Hero.Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries).ToList();
        //特殊卡
        List<string> tab3HeroList = UIDataManager.Instance.ShowCardConfig.Point5Hero.Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries).ToList();

        //状元卡
        tab1CardVOList = new List<HeroConfig>();
        // The name lists above split on both the ASCII and the full-width comma and drop empty
        // entries, so "A,,B，C" gives A, B, C; spaces are not trimmed.
        for (int i = 0, count = tab1HeroList.Count; i < count; i++)
        {
            string heroName = tab1HeroList[i];
            HeroConfig heroConfig = UIDataManager.Instance.GetHeroBaseConfigByName(heroName);
            //状元卡以最高级显示
            heroConfig.CurrQualityIndex = heroConfig.lvData.Count - 1;
            tab1CardVOList.Add(heroConfig);
        }
        // Replaces the grid's items with the newly built list.
        tab1View.ResetAllItem(tab1CardVOList);

        //展示卡
        tab2CardVOList = new List<HeroConfig>();
        // Same build as the first grid, using the second name list.
        for (int i = 0, count = tab2HeroList.Count; i < count; i++)
        {
            string heroName = tab2HeroList[i];
            HeroConfig heroConfig = UIDataManager.Instance.GetHeroBaseConfigByName(heroName);
            //展示卡以最高级显示
            heroConfig.CurrQualityIndex = heroConfig.lvData.Count - 1;
            tab2CardVOList.Add(heroConfig);
        }
        tab2View.ResetAllItem(tab2CardVOList);
        //特殊卡
        tab3CardVOList = new List<HeroConfig>();
        // Same build again, for the third grid.
        for (int i = 0, count = tab3HeroList.Count; i < count; i++)
        {
            string heroName = tab3HeroList[i];
            HeroConfig heroConfig = UIDataManager.Instance.GetHeroBaseConfigByName(heroName);
            //特殊卡以最高级显示
            heroConfig.CurrQualityIndex = heroConfig.lvData.Count - 1;
            tab3CardVOList.Add(heroConfig);
        }
        tab3View.ResetAllItem(tab3CardVOList);
    }

    /// <summary>
    /// 显示/隐藏视图
    /// </summary>
    /// <param name="isShow">是/否</param>
    public override void Show(bool isShow)
    {
        // The base view is toggled before the tab and data setup.
        base.Show(isShow);
        if (isShow)
        {
            currTab = Tab.Tab1;
            this.ShowTab(currTab);
            // currTab is already Tab1 when the toggle is set, so if this raises ToggleTab, the
            // currTab check makes it a no-op.
            if (tabToggle.ContainsKey(currTab))
            {
                tabToggle[currTab].value = true;
            }

            // The config is requested only once; later opens reuse whatever the grids were last
            // filled with.
            if (UIDataManager.Instance.ShowCardConfig == null)
            {
                UITool.ShowLoading(true, true);
                // The callback stores the config before GetSpCardConfig reads it, then hides the
                // loading indicator.
                Cmds1.GetShowCard(param =>
                {
                    UIDataManager.Instance.ShowCardConfig = param;
                    this.GetSpCardConfig();
                    UITool.ShowLoading(false, true);
                }, null);
            }
        }

    }
}
