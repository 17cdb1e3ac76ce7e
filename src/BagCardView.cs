/*
 * Shows the player's hero card bag in a clip view with three items per row, and switches it
 * between browsing and selling. Assigning data splits the cards into used ones (the head card
 * first, then team cards) and unused ones. It then sorts the unused ones and rebuilds the grid
 * with the used cards ahead of them. In selling mode the grid shows only unlocked unused cards,
 * and each click adds a card to or removes it from the nested SellView, which holds the selection,
 * count and total price. Switching modes, assigning data and showing the view all clear the
 * current selection through ResetSell.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// Wraps the bag panel GameObject. InitStatic finds every child by path, so those paths must match
/// the panel hierarchy.
/// </summary>
public class BagCardView : BaseView
{

    public StringDelegate onClickBtn;
    /// <summary>
    /// Starts false, so the panel opens in browsing mode. InitStatic applies this starting value by
    /// hand because the isSell setter only acts on a change.
    /// </summary>
    private bool _isSell;
    public BagCardView.SellView sellDetail;
    public ClipView clipView;
    /// <summary>
    /// The full card list from the last dataSource assignment. The count label compares its size
    /// with clipView.CountMax.
    /// </summary>
    private List<HeroConfig> mData = new List<HeroConfig>();
    /// <summary>
    /// Filled by FindUsedCard with every card that is neither the head card nor in the team.
    /// </summary>
    private List<HeroConfig> unUsedCards = new List<HeroConfig>();
    /// <summary>
    /// Filled by FindUsedCard: the head card at index 0, then team cards in mData order.
    /// </summary>
    private List<HeroConfig> usedCards = new List<HeroConfig>();
    /// <summary>
    /// Alternates on each Show: true jumps to the top and becomes false, false refreshes in place
    /// and becomes true. Opening a card detail sets it false, so the next Show keeps the scroll
    /// position.
    /// </summary>
    private bool scrollToTop = true;
    /// <summary>
    /// Browsing list: used cards first, then the sorted unused cards.
    /// </summary>
    private List<HeroConfig> _data = new List<HeroConfig>();
    /// <summary>
    /// Selling list: the sorted unused cards minus the locked ones.
    /// </summary>
    private List<HeroConfig> sellData = new List<HeroConfig>();
    private GameObject filterBtn;
    private GameObject sellBtn;
    private GameObject cancelBtn;
    private GameObject addGridBtn;
    private UILabel titleLabel;
    private UILabel countLabel;
    private UISprite sellBtnSp;
    private GameObject itemGO;
    private GameObject countGO;
    public GameObject guide3;
    private GameObject guide2;
    public GameObject guide;
    private GameObject shouzhi;
    private GameObject IgnoreBox;
    private GameObject IgnoreBox1;
    /// <summary>
    /// The last type picked in the sort popup; it starts as the enum's default. It is applied again
    /// whenever data changes or selling starts.
    /// </summary>
    private HeroCardSortType sortType;
    /// <summary>
    /// The local guide step read in Show; steps 5, 6 and 7 turn on the guide overlay.
    /// </summary>
    private int step;

    public BagCardView(GameObject go)
        : base(go)
    {
    }

    /// <summary>
    /// The setter does nothing when the value is unchanged. On a change it swaps the sell button
    /// sprite, hides the count row while selling, shows or hides the sell panel and clears the
    /// selection. It then rebuilds the grid: selling re-sorts to produce sellData, while browsing
    /// shows _data as it was last built.
    /// </summary>
    public bool isSell
    {
        get { return _isSell; }
        set
        {
            if (_isSell != value)
            {
                _isSell = value;
                sellBtnSp.spriteName = isSell ? "确定出售" : "出售卡牌";
                countGO.SetActive(!_isSell);
                sellDetail.Show(_isSell);
                ResetSell();
                if (_isSell)
                {
                    HeroCardSort(sortType);
                }
                else
                {
                    clipView.ResetAllItem<HeroConfig>(_data);
                }
            }
        }
    }

    /// <summary>
    /// Assigning a list updates the count label, splits and sorts the cards again and clears the
    /// selection. Example: 45 cards with CountMax 40 shows 45/40 with the 45 inside the red color
    /// tag; 30 cards shows a plain 30/40.
    /// </summary>
    public List<HeroConfig> dataSource
    {
        set
        {
            mData = value;
            countLabel.text = (mData.Count <= clipView.CountMax ? mData.Count.ToString() : "[ff0000]" + mData.Count + "[-]") +
                              "/" + clipView.CountMax;
            UpdateData();
            ResetSell();
        }
    }

    /// <summary>
    /// Sets the bag capacity on the clip view and redraws the count label with the same red
    /// coloring when over capacity. It does not rebuild the grid.
    /// </summary>
    public int bagGridCount
    {
        set
        {
            clipView.CountMax = value;
            countLabel.text = (mData.Count <= clipView.CountMax ? mData.Count.ToString() : "[ff0000]" + mData.Count + "[-]") +
                              "/" + clipView.CountMax;
        }
    }

    /// <summary>
    /// Sets up the clip view with 15 by 20 padding and three items per line, and binds CreateItem
    /// as its cell factory.
    /// </summary>
    protected override void InitStatic()
    {
        IgnoreBox1 = mTrans.Find("IgnoreBox1").gameObject;
        IgnoreBox = mTrans.Find("IgnoreBox").gameObject;
        countGO = mTrans.Find("Count").gameObject;
        countLabel = mTrans.Find("Count/Label").GetComponent<UILabel>();
        addGridBtn = mTrans.Find("Count/Btn_Add").gameObject;
        filterBtn = mTrans.Find("Btn_Filter").gameObject;
        sellBtn = mTrans.Find("Btn_Sell").gameObject;
        sellBtnSp = sellBtn.transform.Find("Sprite").GetComponent<UISprite>();
        cancelBtn = mTrans.Find("SellDetails/Btn_Cancel").gameObject;
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(15, 20);
        clipView.MaxPerLine = 3;
        sellDetail = new SellView(mTrans.Find("SellDetails").gameObject);
        itemGO = mTrans.Find("ClipView/Item").gameObject;
        guide = mTrans.Find("Guide").gameObject;
        shouzhi = mTrans.Find("Guide/Sprite").gameObject;
        guide2 = mTrans.Find("Guide2").gameObject;
        guide3 = mTrans.Find("Guide3").gameObject;
        sellBtnSp.spriteName = _isSell ? "确定出售" : "出售卡牌";
        countGO.SetActive(!_isSell);
        sellDetail.Show(_isSell);
    }

    /// <summary>
    /// The clip view calls this for each grid cell; each new CardGridItem starts untoggled.
    /// </summary>
    private BaseItem CreateItem(GameObject itemGO, System.Object itemVO)
    {
        return new CardGridItem(itemGO, itemVO) {toggleValue = false};
    }

    /// <summary>
    /// All four buttons go to OnBtnClicked, which tells them apart by GameObject name, so a renamed
    /// button object no longer matches its case. The template item's UIToggle is disabled; the
    /// selection lives in SellView.selectList and HeroConfig.isSelected.
    /// </summary>
    protected override void AddEvent()
    {
        MouseClickEvent.Get(addGridBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(filterBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(sellBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(cancelBtn).onClick = OnBtnClicked;
        clipView.onClickItem = OnClickBagItem;
        itemGO.GetComponent<UIToggle>().enabled = false;
    }

    private void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Btn_Add":
                UIDataManager.Instance.BuyShopItem(BuyShopItemType.BuyMaxBag);
                break;
            case "Btn_Filter":
                // The sort popup calls back HeroCardSort with the chosen type.
                PopBoxMediator.Instance.OpenHeroCardSort(HeroCardSort);
                break;
            case "Btn_Sell":
                // The sell button has two roles. The first press enters selling mode; a press
                // while selling sends the selection to the sell dialog, but only when at least one
                // card is picked, and otherwise shows a message.
                if (isSell)
                {
                    if (sellDetail.selectList.Count > 0)
                    {
                        // The SellView itself is the notification body, so the receiver gets
                        // selectList and Price together.
                        Facade.Instance.SendNotification("OPEN_SELLCARD", sellDetail);
                    }
                    else
                    {
                        UITool.ShowFloatMsg("请选择要出售的卡牌");
                    }
                }
                else
                {
                    isSell = true;
                }
                break;
            case "Btn_Cancel":
                isSell = false;
                break;
        }
    }

    /// <summary>
    /// Any click hides the first two guide overlays. A cell with a null itemVO is untoggled and
    /// ignored.
    /// </summary>
    private void OnClickBagItem(BaseItem source)
    {
        guide2.SetActive(false);
        guide.SetActive(false);

        if (source.itemVO == null)
        {
            source.toggleValue = false;
            return;
        }

        var vo = source.itemVO as HeroConfig;

        // While selling, a click toggles the card in the selection and moves the price by worth =
        // Worth × Level × the quality of the current quality level. Example: Worth 10, Level 5 and
        // quality 3 add 150 on select and take 150 off on deselect. Selecting a card with quality
        // 7 or more also shows a message.
        if (isSell)
        {
            int quality = vo.lvData[vo.CurrQualityIndex].Quality;
            int worth = vo.Worth*vo.Level*quality;
            if (sellDetail.selectList.Contains(vo))
            {
                vo.isSelected = false;
                sellDetail.selectList.Remove(vo);
                sellDetail.Price -= worth;
            }
            else
            {
                vo.isSelected = true;
                sellDetail.selectList.Add(vo);
                sellDetail.Price += worth;
                if (quality >= 7)
                {
                    UITool.ShowFloatMsg("您选择了一张品级为四星以上的卡");
                }
            }
            // Count is rewritten from the list size after either branch.
            sellDetail.Count = sellDetail.selectList.Count;
        }
        else
        {
            // While browsing, only cards whose current Leadership value is below 900 open the
            // detail view.
            if (vo.lvData[vo.CurrQualityIndex].Leadership < 900)
            {
                UITool.ShowCardDetail(source.itemVO, CardDetailView.Tab.BagCard);
                scrollToTop = false;
                NewGuildManager.Instance.removeGuild(cachedGO, true);
            }
        }
    }

    /// <summary>
    /// Sorts unUsedCards in place, then builds two lists from it: sellData without the locked
    /// cards, and _data with all used cards put in front in FindUsedCard order. Used cards are not
    /// sorted; they only receive the sort type. The grid shows the list that matches the current
    /// mode.
    /// </summary>
    private void HeroCardSort(HeroCardSortType type)
    {
        sortType = type;
        DataSort.SortHeroCard(unUsedCards, type);
        sellData.Clear();
        sellData.AddRange(unUsedCards);
        // The index steps back after RemoveAt so the element that moved into slot i is checked
        // too. Example: with locked cards at 2 and 3, removing 2 moves the other to 2, and i--
        // makes the loop test slot 2 again.
        for (int i = 0; i < sellData.Count; i++)
        {
            if (sellData[i].Locked)
            {
                sellData.RemoveAt(i);
                i--;
            }
        }

        _data.Clear();
        _data.AddRange(unUsedCards);
        for (int i = 0, imax = usedCards.Count; i < imax; i++)
        {
            usedCards[i].sortType = type;
        }
        _data.InsertRange(0, usedCards);
        if (_isSell)
        {
            clipView.ResetAllItem<HeroConfig>(sellData);
        }
        else
        {
            clipView.ResetAllItem<HeroConfig>(_data);
        }
    }

    public void SetTitle(string title)
    {
    }

    /// <summary>
    /// FindUsedCard must run before HeroCardSort, because the sort reads the used and unused lists
    /// it fills. After the rebuild each grid item's toggle is enabled only in selling mode.
    /// </summary>
    private void UpdateData()
    {
        List<HeroConfig> temp = UIDataManager.Instance.GetTeamCard();
        FindUsedCard();
        HeroCardSort(sortType);
        for (int i = 0, imax = clipView.itemList.Count; i < imax; i++)
        {
            var item = clipView.itemList[i];
            item.toggleEnabled = _isSell;
        }
    }

    /// <summary>
    /// Hides all three guide overlays and both input blockers; Show calls this before turning on
    /// the ones the current step needs.
    /// </summary>
    public void ReSetGuide()
    {
        IgnoreBox.SetActive(false);
        IgnoreBox1.SetActive(false);
        guide.SetActive(false);
        guide2.SetActive(false);
        guide3.SetActive(false);
    }

    /// <summary>
    /// On show, turns on IgnoreBox1 and the guide overlay for guide steps 5, 6 and 7 and hides
    /// everything for other steps. It then resets the used cards' flags and tips, alternates
    /// between scrolling to the top and refreshing in place, and returns to browsing mode.
    /// </summary>
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            step = UIDataManager.Instance.localGuideStep;
            ReSetGuide();
            if (step == 5)
            {
                IgnoreBox1.SetActive(true);
                guide.SetActive(true);
            }
            else if (step == 6)
            {
                IgnoreBox1.SetActive(true);
                guide.SetActive(true);
            }
            else if (step == 7)
            {
                IgnoreBox1.SetActive(true);
                guide.SetActive(true);
            }
            else
            {
                guide3.SetActive(false);
                guide2.SetActive(false);
                guide.SetActive(false);
                IgnoreBox.SetActive(false);
                IgnoreBox1.SetActive(false);
            }

            // Used cards get isUsed cleared and their tip set again. The head card's tip overrides
            // the team tip, the same way FindUsedCard sets them.
            for (int i = 0, imax = usedCards.Count; i < imax; i++)
            {
                HeroConfig vo = usedCards[i];
                vo.isUsed = false;
                vo.tips = "使用中";
                if (UIDataManager.Instance.HeadCard == vo)
                {
                    vo.tips = "代表";
                }
            }
            if (scrollToTop)
            {
                scrollToTop = false;
                clipView.ScrollValue = 0;
            }
            else
            {
                scrollToTop = true;
                clipView.Refresh();
            }
            // The setter does its work here only if the view was still selling.
            isSell = false;
        }
    }

    /// <summary>
    /// Sets each existing grid item's toggle to the current mode, then empties the selection. That
    /// also clears each selected card's isSelected and zeroes the count and price.
    /// </summary>
    public void ResetSell()
    {
        for (int i = 0, imax = clipView.itemList.Count; i < imax; i++)
        {
            var item = clipView.itemList[i];
            item.toggleEnabled = _isSell;
        }
        sellDetail.ResetSell();
    }

    /// <summary>
    /// Sorts each card in mData by reference: the head card goes to index 0 of usedCards, other
    /// team cards are appended after it, and the rest go to unUsedCards with an empty tip. Both
    /// lists are cleared first, so calling this again does not duplicate cards.
    /// </summary>
    private void FindUsedCard()
    {
        List<HeroConfig> teamCardVOs = UIDataManager.Instance.GetTeamCard();
        unUsedCards.Clear();
        usedCards.Clear();
        for (int i = 0, imax = mData.Count; i < imax; i++)
        {
            var vo = mData[i];
            vo.isUsed = false;
            if (UIDataManager.Instance.HeadCard == vo)
            {
                vo.tips = "代表";
                usedCards.Insert(0, vo);
            }
            else if (teamCardVOs.Contains(vo))
            {
                vo.tips = "使用中";
                usedCards.Add(vo);
            }
            else
            {
                vo.tips = string.Empty;
                unUsedCards.Add(vo);
            }
        }
    }

    /// <summary>
    /// The panel for the cards picked for sale. selectList holds the selection, and Count and Price
    /// push numbers to labels. Price keeps its value so OnClickBagItem can add to it and subtract
    /// from it.
    /// </summary>
    public class SellView : BaseView
    {
        public List<HeroConfig> selectList = new List<HeroConfig>();
        private int _price;
        private UILabel countLabel;
        private UILabel priceLabel;

        public SellView(GameObject go) : base(go)
        {
        }

        public int Count
        {
            set { countLabel.text = value.ToString(); }
        }

        public int Price
        {
            get { return _price; }
            set
            {
                _price = value;
                priceLabel.text = value.ToString();
            }
        }

        protected override void InitStatic()
        {
            countLabel = mTrans.Find("Count").GetComponent<UILabel>();
            priceLabel = mTrans.Find("Price").GetComponent<UILabel>();
        }

        /// <summary>
        /// Each show starts with an empty selection.
        /// </summary>
        public override void Show(bool isShow)
        {
            base.Show(isShow);
            if (isShow)
            {
                ResetSell();
            }
        }

        /// <summary>
        /// Clears isSelected on each selected card before emptying the list, so no card stays
        /// marked after selling ends.
        /// </summary>
        public void ResetSell()
        {
            Count = 0;
            Price = 0;
            for (int i = 0, imax = selectList.Count; i < imax; i++)
            {
                var vo = selectList[i];
                vo.isSelected = false;
            }
            selectList.Clear();
        }
    }
}
