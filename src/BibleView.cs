/*
 * Shows KillBookConfig entries in a three-per-line ClipView grid and opens a card detail view when
 * an entry is clicked. The list arrives through dataSource. Show rebuilds the grid from a copy of
 * that list and resets the scroll to the top. InitStatic must have created clipView before
 * dataSource is assigned, because the setter resets clipView directly.
 */
using UnityEngine;
using System.Collections.Generic;


public class BibleView : BaseView
{
    public StringDelegate onClickBtn;

    public ClipView clipView;

	private List<KillBookConfig> _data;

    public UIScrollBar scrollBar;

    private GameObject item;

    public BibleView(GameObject go)
        : base(go)
    {
		_data = new List<KillBookConfig> ();
		_mData = new List<KillBookConfig> ();
    }

	private List<KillBookConfig> _mData;
	public List<KillBookConfig> dataSource{
		set{
			// This is a reference comparison, so assigning the same list instance again does not
			// rebuild the grid, even after its contents have changed.
			if (_mData != value) {
				_mData = value;
                Log.Cly("madata count:" + value.Count + " ------------------------");
				clipView.ResetAllItem<KillBookConfig> (_mData);
			}
		}
	}
    protected override void InitStatic()
    {
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.onClickItem = OnClickItem;
        scrollBar = mTrans.Find("ClipView/ScrollBar").GetComponent<UIScrollBar>();
        clipView.Padding = new Vector2(10, 15);
        clipView.MaxPerLine = 3;
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        ValentBibleGridItem item = new ValentBibleGridItem(itemGO, itemVO);
        // Every grid item starts untoggled.
        item.toggleValue = false;
        return item;
    }

    private void OnClickItem(BaseItem source)
    {
        UITool.ShowCardDetail(source.itemVO, CardDetailView.Tab.BagDebris);
    }


    protected override void AddEvent()
    {
    }

    private void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Button":
                break;
        }
    }



    private void DebrisCardSort(DebrisCardSortType type)
    {
        // Copies _mData into _data in its existing order, so the grid is rebuilt from a separate
        // list.
        _data.Clear();
        _data.AddRange(_mData);
        clipView.ResetAllItem<KillBookConfig>(_data);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            clipView.Show(isShow);
            clipView.ScrollValue = 0.0f;
            DebrisCardSort(DebrisCardSortType.CollectTime);
        }
    }
}
