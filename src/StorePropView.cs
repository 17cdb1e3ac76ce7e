/*
 * Lists store props in a single-column scroll view, wrapping each data object in a PropItem and
 * scrolling back to 0 each time the view is shown.
 */
using UnityEngine;

public class StorePropView:BaseView
{
    public ClipView clipView;

    public StorePropView(GameObject go)
        : base(go)
    { }

    protected override void InitStatic()
    {
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;

        clipView.Padding = new Vector2(5, 5);
        // One item per row with 5-pixel padding.
        clipView.MaxPerLine = 1;
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)//生成item
    {
        PropItem item = new PropItem(itemGO, itemVO);
        return item;
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // Resets the scroll position on every show so the list always opens at the same place.
            clipView.ScrollValue = 0;
        }
    }
}
