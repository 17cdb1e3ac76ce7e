/*
 * A panel holding a seven-per-line scrolling grid of DebrisGridItem cells, plus a filter button.
 * Clicks on the mask or the filter button pass the object's name to onClickBtn; unlike the menu
 * popup, this panel does not hide itself. Each Show(true) shows the grid again and resets its
 * scroll.
 */
using UnityEngine;
public class DebrisSelectView : BasePanel
{

    public StringDelegate onClickBtn;

    GameObject filterBtn;

    public UILabel titleLabel;
    public ClipView clipView;

    public DebrisSelectView(GameObject go) : base(go) { }

    protected override void InitStatic() {
        titleLabel = mTrans.Find("Title").GetComponent<UILabel>();
        filterBtn = mTrans.Find("Btn_Filter").gameObject;


        // createItem is wired here, before any data reaches the grid, so every data object becomes
        // a DebrisGridItem built by CreateItem.
        this.clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 10);
        clipView.MaxPerLine = 7;
    }

    BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        DebrisGridItem item = new DebrisGridItem(itemGO, itemVO);
        return item;
    }

    protected override void AddEvent()
    {

        MouseClickEvent.Get(mTrans.Find("Mask").gameObject).onClick = OnBtnClicked;
        MouseClickEvent.Get(filterBtn).onClick = OnBtnClicked;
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
            this.clipView.Show(isShow);
            // The scroll resets to 0 on every opening, so the last scroll position is not kept.
            this.clipView.ScrollValue = 0;
        }
    }
}
