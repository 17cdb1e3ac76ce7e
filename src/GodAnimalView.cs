/*
 * Root of the god-animal panel, with Detail and Change tabs. The mediator sets currTab, Show
 * displays that tab, and ShowTab hides both sub-views before showing the chosen one. The close
 * button forwards its GameObject name through onClickBtn.
 */
using UnityEngine;
using System.Timers;


public class GodAnimalView : BasePanel
{
    public enum Tab
    {
        Detail,
        Change,
    }

    public StringDelegate onClickBtn;

    GameObject closeBtn;
    public GodAnimalDetailview godAnimalDetailview;
    public GodAnimalChangeview godAnimalChangeview;
    public GodAnimalView(GameObject go)
        : base(go) { }

    public Tab currTab { get; set; }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        godAnimalDetailview = new GodAnimalDetailview(mTrans.Find("Detail").gameObject);
        godAnimalChangeview = new GodAnimalChangeview(mTrans.Find("Change").gameObject);
        // Only the Change tab is hidden at build time, so Detail is the one visible before any
        // ShowTab call.
        godAnimalChangeview.Show(false);
    }

    BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        return new AtlasGridItem(itemGO, itemVO) { toggleValue = false };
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
            // currTab holds Detail, the first enum member, when nothing has set it.
            ShowTab(currTab);
        }
    }

    public void ShowTab(Tab tab, object info = null)
    {
        currTab = tab;

        godAnimalDetailview.Show(false);
        godAnimalChangeview.Show(false);
        switch (tab)
        {
            case Tab.Detail:
                godAnimalDetailview.Show(true);
                break;
            case Tab.Change:
                godAnimalChangeview.Show(true);
                break;
        }
    }
}
