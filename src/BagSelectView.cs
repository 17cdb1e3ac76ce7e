/*
 * Card list panel made of a ClipView of CardGridItem laid out three per line, a title, close,
 * filter and confirm buttons, and a nested MultiModeView that holds the multi selection and its
 * counter. Assigning dataSource rebuilds every item. Setting isMulti shows or hides the multi part
 * and sets each item's toggle. Button clicks pass the clicked object's name to onClickBtn, which
 * the mediator switches on.
 */
using Holoville.HOTween;
using System.Collections.Generic;
using UnityEngine;

public class BagSelectView : BasePanel
{
	private List<HeroConfig> mData;

	private GameObject closeBtn;
	private GameObject filterBtn;

	private GameObject confirmBtn;

	public StringDelegate onClickBtn;

	public ClipView clipView;

	public UILabel titleLabel;


	public MultiModeView multiModeView;

	private UILabel multiBtnLabel;
	/// <summary>
	/// Starts as true, so the first assignment of true does nothing; only a change in value updates
	/// the view.
	/// </summary>
	private bool _isMulti = true;

	public BagSelectView(GameObject go) : base(go)
	{
		mData = new List<HeroConfig>();
	}

	/// <summary>
	/// Write-only; replaces the list reference and calls ResetAllItem to rebuild the items.
	/// </summary>
	public List<HeroConfig> dataSource
	{
		set
		{
			mData = value;
			clipView.ResetAllItem(mData);
		}
	}

	public bool isMulti
	{
		get
		{
			return _isMulti;
		}
		set
		{
			if (_isMulti != value)
			{
				// The multi panel is shown or hidden before the flag and item toggles change.
				multiModeView.Show(value);

				_isMulti = value;
				for (int i = 0, imax = clipView.itemList.Count; i < imax; i++)
				{
					BaseItem item = clipView.itemList[i];
					item.toggleEnabled = _isMulti;
				}
			}
		}
	}

	protected override void InitStatic()
	{
		closeBtn = mTrans.Find("Btn_Close").gameObject;
		titleLabel = mTrans.Find("Title").GetComponent<UILabel>();
		filterBtn = mTrans.Find("Btn_Filter").gameObject;
		confirmBtn = mTrans.Find("MultiMode/Btn_Confirm").gameObject;

		multiModeView = new MultiModeView(mTrans.Find("MultiMode").gameObject);

		clipView = new ClipView(mTrans.Find("ClipView").gameObject);
		clipView.createItem = CreateItem;
		clipView.Padding = new Vector2(12f, 12f);
		clipView.MaxPerLine = 3;
	}

	private BaseItem CreateItem(GameObject itemGO, object itemVO)
	{
		CardGridItem item = new CardGridItem(itemGO, itemVO);
		return item;
	}

	protected override void AddEvent()
	{
		UIEventListener.Get(closeBtn).onClick = OnBtnClicked;
		MouseClickEvent.Get(filterBtn).onClick = OnBtnClicked;
		MouseClickEvent.Get(confirmBtn).onClick = OnBtnClicked;
	}

	private void OnBtnClicked(GameObject source)
	{
		if (onClickBtn != null)
		{
			onClickBtn(source.name);
		}
	}

	// 选中状态下的卡牌不会被CLOSE掉，因此需要根据最新的可选择卡牌刷新按钮
	public void ResetMulti()
	{
		// In multi mode, items that hold a card get their toggle enabled and empty slots get it
		// disabled; in single mode nothing changes.
		if (!_isMulti)
		{
			return;
		}
		for (int i = 0, imax = clipView.itemList.Count; i < imax; i++)
		{
			BaseItem item = clipView.itemList[i];
			if (item.itemVO != null)
			{
				item.toggleEnabled = _isMulti;
			}
			else
			{
				item.toggleEnabled = false;
			}
		}
	}

	public override void Show(bool isShow)
	{
		base.Show(isShow);
		if (isShow)
		{
			clipView.Show(true);
			// Every show scrolls back to the top of the list.
			clipView.ScrollValue = 0f;
		}
	}

	/// <summary>
	/// Holds the cards picked in multi mode, capped by countMax, which the mediator sets from its
	/// slot count.
	/// </summary>
	public class MultiModeView : BaseView
	{
		public List<HeroConfig> selectList;
		public int countMax;

		private UILabel countLabel;

		public MultiModeView(GameObject go) : base(go)
		{
			selectList = new List<HeroConfig>();
		}

		protected override void InitStatic()
		{
			countLabel = mTrans.Find("Count").GetComponent<UILabel>();
		}

		public void UpdateCount()
		{
			// For example, 2 picks with a limit of 5 show "2/5".
			countLabel.text = selectList.Count + "/" + (countMax);
		}

		public void ClearSelect()
		{
			// Clears each card's flags before emptying the list, because these are the bag's
			// shared card objects.
			for (int i = 0, imax = selectList.Count; i < imax; i++)
			{
				HeroConfig hc = selectList[i];
				hc.tips = string.Empty;
				hc.isUsed = false;
				hc.isSelected = false;
			}
			selectList.Clear();
		}

		public void ResetMulti(List<HeroConfig> selectList)
		{
			// Copies the elements, so later changes to the caller's list do not affect this
			// selection.
			this.selectList.Clear();
			this.selectList.AddRange(selectList);
			UpdateCount();
		}
	}
}
