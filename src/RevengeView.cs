/*
 * Lists revenge log entries in a one-column ClipView and forwards close button clicks, by name,
 * through onClickBtn. Show(true) requests the list and resets the ClipView with it. CreateItem
 * builds each row as a RevengeItemView.
 */
using System.Collections.Generic;
using UnityEngine;
public class RevengeView : BaseView
{
	public StringDelegate onClickBtn;
	public GameObject RCloseBtn;
	public ClipView clipView;

	public RevengeView(GameObject go) : base(go)
	{
	}

	protected override void InitStatic()
	{
        RCloseBtn = mTrans.Find("Rclose_Btn").gameObject;
        clipView = new ClipView(mTrans.Find("ClipView").gameObject)
        {
          createItem = CreateItem,
          Padding = new Vector2(5f, 5f),
          MaxPerLine = 1
        };
    }

	protected override void AddEvent()
	{
		MouseClickEvent.Get(this.RCloseBtn).onClick = new MouseClickEvent.MouseClick(this.OnBtnClicked);
	}

	private void OnBtnClicked(GameObject source)
    {
		if (this.onClickBtn != null)
		{
			onClickBtn(source.name);
		}
	}

	public override void Show(bool isShow)
	{
		base.Show(isShow);
		if (isShow)
		{
			Cmds1.HandleFiefRevengeList(delegate (List<FiefLogConfig> data)
			{
				Log.Cly("复仇列表反回..", string.Empty);
				UITool.ShowLoading(false, true);
				// A null list is replaced by an empty one, so ResetAllItem always receives a list
				// and old rows are replaced.
				if (data == null)
				{
					this.clipView.ResetAllItem<FiefLogConfig>(new List<FiefLogConfig>());
				}
				else
				{
					this.clipView.ResetAllItem<FiefLogConfig>(data);
				}
			}, null);
		}
	}

	private BaseItem CreateItem(GameObject itemGO, object itemVO)
	{
		return new RevengeItemView(itemGO, itemVO);
	}
}
