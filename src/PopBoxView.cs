
/*
 * Hosts five sub-views under one pop-up root and shows exactly one of them per opening, chosen by
 * currTab. The mediator sets vo and currTab first. Show then calls ShowTab, which hides
 * everything, converts vo to the type the chosen tab needs, and shows that tab.
 */
using UnityEngine;

public class PopBoxView : BasePanel
{
    public StringDelegate onClickBtn;

    public object vo;
    public Tab currTab { get; set; }
    public HeroMenuView heroMenu;
    public CardBuyView cardBuy;
    public HeroSortView heroSort;
    public GuildSkillUpgradeView guildSkillUpgrade;
    public SellCardView sellCard;

    public PopBoxView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        sellCard = new SellCardView(mTrans.Find("SellCard").gameObject);
        heroMenu = new HeroMenuView(mTrans.Find("HeroMenu").gameObject);
        cardBuy = new CardBuyView(mTrans.Find("CardBuy").gameObject);
        heroSort = new HeroSortView(mTrans.Find("HeroSort").gameObject);
        guildSkillUpgrade = new GuildSkillUpgradeView(mTrans.Find("GuildSkillUpgrade").gameObject);
    }

    protected override void AddEvent()
    {
        // Only the background mask is wired here; its click is forwarded as the name Mask.
        MouseClickEvent.Get(mTrans.Find("Mask").gameObject).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        // Hiding skips ShowTab, so sub-view states stay as they were.
        if (isShow)
        {
            ShowTab(currTab);
        }
    }

    public void ShowTab(Tab tab)
    {
        currTab = tab;
        // All five are hidden first, so a tab left from the previous opening never stays visible.
        heroMenu.Show(false);
        cardBuy.Show(false);
        heroSort.Show(false);
        guildSkillUpgrade.Show(false);
        sellCard.Show(false);
        switch (tab)
        {
            case Tab.HeroMenu:
                heroMenu.heroItem = vo as CardGridItem;
                heroMenu.Show(true);
                break;
            case Tab.CardBuy:
                // vo must be a boxed int here; unboxing anything else throws InvalidCastException.
                cardBuy.cardBuyType = (int)vo;
                cardBuy.Show(true);
                break;
            case Tab.HeroSort:
                // Both sort tabs share heroSort, and the flag tells it whether fragment sorting is
                // wanted.
                heroSort.Show(true);
                heroSort.isPartCardFiter = false;
                break;
            case Tab.PartSort:
                heroSort.Show(true);
                heroSort.isPartCardFiter = true;
                break;
            case Tab.GuildSkillUpgrade:
                guildSkillUpgrade.vo = vo;
                guildSkillUpgrade.Show(true);
                break;
            case Tab.SellCard:
                // Requires vo to be a BagCardView.SellView, whose selection and price are copied
                // into the sell view.
                BagCardView.SellView selled = vo as BagCardView.SellView;
                sellCard.sellList = selled.selectList;
                sellCard.price = selled.Price;
                sellCard.Show(true);
                break;

        }
    }

    public enum Tab
    {
        HeroMenu,
        CardBuy,
        HeroSort,
        PartSort,
        GuildSkillUpgrade,
        SellCard,
    }
}
