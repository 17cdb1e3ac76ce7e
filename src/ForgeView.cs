/*
 * Hosts the forge panel's upgrade and evolve sub-views and shows one at a time. The close button
 * forwards its GameObject name through onClickBtn, and ShowTab hides both sub-views before filling
 * and showing the chosen one.
 */
using UnityEngine;

public class ForgeView : BasePanel
{
    public StringDelegate onClickBtn;

    private GameObject item;
    private GameObject closeBtn;
    public CardUpgradeView upgradeView;
    public CardEvolveView evolveView;

    public enum Tab
    {
        Upgrade,
        Evolve
    }

    public Tab currTab { get; set; }

    public ForgeView(GameObject go) : base(go){}

    #region Base Functions

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        upgradeView = new CardUpgradeView(mTrans.Find("Tab/Upgrade").gameObject);
        evolveView = new CardEvolveView(mTrans.Find("Tab/Evolve").gameObject);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
    }

    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null) onClickBtn(source.name);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);

        if (isShow)
        {
            // No info is passed, so re-showing the panel resets the current tab's main card to
            // null.
            ShowTab(currTab);
        }
    }

    public void ShowTab(Tab tab, object info = null)
    {
        currTab = tab;

        // Hiding both first ensures only the chosen tab is visible.
        upgradeView.Show(false);
        evolveView.Show(false);

        switch (tab)
        {
            case Tab.Upgrade:
                // The main card is set before Show(true), so the tab's Show runs with the new
                // card.
                upgradeView.mainCard.ResetItemVO(info);
                upgradeView.Show(true);
                break;

            case Tab.Evolve:
                evolveView.mainCard.ResetItemVO(info);
                evolveView.Show(true);
                break;
        }
    }

    #endregion
}
