/*
 * The root dungeon panel, which owns five sub-views found under Tab. Show(true) calls ShowTab with
 * currTab. The prize, sweep-prize and level-choice tabs are shown on top without hiding the others
 * or changing currTab. The tower and time-limited tabs hide every sub-view first, then show the
 * background, the close button and their own view. The close button's name is passed to
 * onClickBtn.
 */
using UnityEngine;

public class DupView : BasePanel
{
    public StringDelegate onClickBtn;

   
    public NewPataDupView newPataDupView;
    public DupPrizeView dupPrizeView;
    public NewLitmitDupView newLitmitDupView;
    public NewLitmitDupChoiceView newLitmitDupChoiceView;
    public DupSaodanPrizeView saodanPrize;

    GameObject closeBtn;
    GameObject bg;

    public DupView(GameObject go) : base(go) { }

    public Tab currTab { get; set; }
    /// <summary>
    /// The numeric values matter because OPEN_DUP bodies carry them: DupMediator checks 0 and 1 as
    /// ints for the feature gates.
    /// </summary>
    public enum Tab
    {
        PataDup = 0,
        TimeLimitDup = 1,
        DupPrize = 2,
        SaodanPrize = 3,
        TimeLimitDupChoice = 4,
    }

    protected override void InitStatic()
    {

        closeBtn = mTrans.Find("Btn_Close").gameObject;

        newPataDupView = new NewPataDupView(mTrans.Find("Tab/NewPataDup").gameObject);
        dupPrizeView = new DupPrizeView(mTrans.Find("Tab/PataReward").gameObject);
        newLitmitDupView = new NewLitmitDupView(mTrans.Find("Tab/NewLimitDup").gameObject);
        newLitmitDupChoiceView = new NewLitmitDupChoiceView(mTrans.Find("Tab/LimitDupLvChoice").gameObject);
        saodanPrize = new DupSaodanPrizeView(mTrans.Find("Tab/PataDaodanView").gameObject);



        bg = mTrans.Find("Sprite_Bg").gameObject;
    }
    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
    }
    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            ShowTab(this.currTab);
        }
    }
    public void ShowTab(Tab tab)
    {
        if (tab == Tab.TimeLimitDupChoice)
        {
            this.newLitmitDupChoiceView.Show(true);
            return;
        }
        else if (tab == Tab.SaodanPrize)
        {
            this.saodanPrize.Show(true);
            return;
        }
        else if (tab == Tab.DupPrize)
        {
            this.dupPrizeView.Show(true);

            return;
        }

        // Only the tower and time-limited tabs get here; they become currTab after all sub-views
        // are hidden. The prize view is hidden only when shown: hiding it clears a pending win.
        this.currTab = tab;
        newPataDupView.Show(false);
        dupPrizeView.show = false;
        newLitmitDupView.Show(false);
        newLitmitDupChoiceView.Show(false);
        saodanPrize.Show(false);

        // The background and close button are made visible only on this path, not for the overlay
        // tabs.
        NGUITools.SetActive(bg, true);
        NGUITools.SetActive(closeBtn, true);

        switch (tab)
        {
            case Tab.PataDup:
                newPataDupView.Show(true);
                break;
            case Tab.TimeLimitDup:
                newLitmitDupView.Show(true);
                break; 
           

        }
    }

}
