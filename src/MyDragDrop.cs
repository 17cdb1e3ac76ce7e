/*
 * Lets a card be dragged between formation row grids and the bag on the team-setup screen, using
 * NGUI touch events. OnDragStart checks the restriction, takes the card out of its grid and
 * reparents it under the drag root. OnDrag then moves the card, and OnDragEnd reparents it by the
 * surface under the touch. The virtual hooks update UiEmbattle, either placing the card in a row
 * or removing it from the team. mTouchID holds the touch driving the drag, and int.MinValue means
 * no drag is in progress, so a second touch cannot take over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyDragDrop : MonoBehaviour 
{
	public enum MyRestriction
	{
		None,
		Horizontal,
		Vertical,
		PressAndHold,
	}

	public MyRestriction Restriction = MyRestriction.None;
	private CardItem _cardItem;
	public Transform Bag;
	private UiEmbattle _uiEmbattle;
	protected Transform mTrans;
	public Transform mParent;
	public bool OutRow;
	protected Collider mCollider;
	protected UIRoot mRoot;
	protected MyUiGrid mGrid;
	protected float mPressTime;
	protected UIDragScrollView mDragScrollView;
	protected int mTouchID = int.MinValue;
	

	protected virtual void Start () {
		_cardItem = GetComponent<CardItem> ();
		_uiEmbattle = NGUITools.FindInParents<UiEmbattle> (transform.parent);
		Bag = GameObject.FindGameObjectWithTag ("Bag").transform;
		mTrans = transform;
		mCollider = collider;
		mDragScrollView = GetComponent<UIDragScrollView> ();
	}

	void OnPress (bool isPressed)
	{
		if (isPressed) {
			// The press time is used only by PressAndHold, which starts a drag only after one
			// second of holding.
			mPressTime = RealTime.time;
		}
	}

	void OnDragStart ()
	{
		if (!enabled || mTouchID != int.MinValue)
			return;
		
		if (Restriction != MyRestriction.None) {
			if (Restriction == MyRestriction.Horizontal) {
				Vector2 totalDelta = UICamera.currentTouch.totalDelta;
				// With Horizontal, a total movement of (3, 10) is mostly vertical, so no drag
				// starts.
				if (Mathf.Abs (totalDelta.x) < Mathf.Abs (totalDelta.y))
					return;
			} 
			else if (Restriction == MyRestriction.Vertical) {
				Vector2 totalDelta = UICamera.currentTouch.totalDelta;
				if (Mathf.Abs (totalDelta.x) > Mathf.Abs (totalDelta.y))
					return;
			} 
			else if (Restriction == MyRestriction.PressAndHold) {
				if (mPressTime + 1f > RealTime.time)
					return;
			}
		}
		
		// See if there is a scroll view to disable while dragging
		if (mDragScrollView != null)
			mDragScrollView.enabled = false;
		
		// Disable the collider so that OnDragOver gets to see what's underneath
		if (mCollider != null)
			mCollider.enabled = false;
		
		// The original parent, root and grid are stored before reparenting, because FindInParents
		// would afterwards search under the drag root instead.
		mTouchID = UICamera.currentTouchID;
		mParent = mTrans.parent;
		mRoot = NGUITools.FindInParents<UIRoot>(mParent);
		mGrid = NGUITools.FindInParents<MyUiGrid>(mParent);
		
		// Re-parent the item
		if (UIDragDropRoot.root != null)
			mTrans.parent = UIDragDropRoot.root;
		
		// Notify all widgets that the parent has been changed
		Vector3 pos = mTrans.localPosition;
		pos.z = 0f;
		mTrans.localPosition = pos;
		NGUITools.MarkParentAsChanged(gameObject);
		
		OnDragDropStart();
	}

	void OnDrag (Vector2 delta) {
		if (!enabled || mTouchID != UICamera.currentTouchID)
			return;
		// The touch delta is in screen pixels. Scaling it by the root's pixel size adjustment
		// converts it to local units.
		OnDragDropMove ((Vector3)delta * mRoot.pixelSizeAdjustment);
	}

	void OnDragEnd ()
	{
		if (!enabled || mTouchID != UICamera.currentTouchID)
			return;
		
		mTouchID = int.MinValue;
		
		// Re-enable the collider
		if (mCollider != null)
			mCollider.enabled = true;
		
		// Notify the widgets that the parent has been changed
		OnDragDropRelease (UICamera.hoveredObject);
		
		// From here on, mParent and mGrid describe the drop destination, so DoInRow works on the
		// grid the card landed in. mGrid is null when the card was sent to the bag.
		mParent = mTrans.parent;
		mGrid = NGUITools.FindInParents<MyUiGrid> (mParent);
		// Re-enable the scroll view
		if (mDragScrollView != null)
			mDragScrollView.enabled = true;
		
		NGUITools.MarkParentAsChanged (gameObject);
		
		OnDragDropEnd();
	}

	protected virtual void OnDragDropStart ()
	{
		CardItem.SetOff ();
		// During guide step 4 the drag tips stay hidden.
		if (UIDataManager.Instance.localGuideStep != 4) {
			_uiEmbattle.DragHeroTip.SetActive (true);
			_uiEmbattle.DragOutTips.SetActive (true);
		}

		_uiEmbattle.Draging = true;
		_uiEmbattle.DragObj = gameObject;
		_uiEmbattle.SelectCard (gameObject.GetComponent<CardItem> (), true);
		if (mGrid != null) {
			// Removing the card and re-sorting closes the gap it left in its old row.
			mGrid.ItemRemove (gameObject);
			mGrid.ReSort_Null ();
		}
	}

	protected virtual void OnDragDropMove (Vector3 delta)
	{
		mTrans.localPosition += delta;
	}

	protected virtual void OnDragDropRelease (GameObject surface)
	{
		UIDragDropContainer container = surface ? NGUITools.FindInParents<UIDragDropContainer>(surface) : null;
		
		if (container != null) {
			mTrans.parent = container.reparentTarget;
			OutRow = false;
		} else {
			var tmp = gameObject.GetComponent<CardItem>();
			// An aid hero dropped outside a container goes back to its old parent rather than to
			// the bag.
			if (tmp.IsAidHeros) {
				mTrans.parent = mParent;
				OutRow = false;
			}
			else
			{
				mTrans.parent = Bag;
				OutRow = true;
			}
		}
	}

	protected virtual void OnDragDropEnd () {

		_uiEmbattle.DragHeroTip.SetActive (false);
		_uiEmbattle.DragOutTips.SetActive (false);

		// In the guided step, the card is always auto-placed into Row1 sorted by character, and
		// the normal in-row or out-of-row handling is skipped.
		if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.BATTLE_Step6
			|| UIDataManager.Instance.localGuideStep == 4) {

			NewGuildManager.Instance.removeGuild (_uiEmbattle.gameObject);
			mGrid = _uiEmbattle.Row1;
			mGrid.ReSort_Auto (gameObject);
			_uiEmbattle.SetSeatsEffect();

			_uiEmbattle.Guide8.SetActive(false);

			if (!DataSource.newguide) {
				foreach (var item in CardItem.CList) {
					item.GetComponent<MyDragDrop>().enabled = true;
				}
			}

			return;
		}

		if(!DataSource.XinShouStep1Finish) {
			DataSource.XinShouStep1Finish = true;
		}

		if (OutRow)
			DoOutRow ();
		else
			DoInRow ();
	}

	void DoOutRow()
	{
		var tmp = gameObject.GetComponent<CardItem> ();
		tmp.RemoveHero ();
		_uiEmbattle.Draging = false;
		_uiEmbattle.DragObj = null;
		_uiEmbattle.RemoveHero (gameObject);
		_uiEmbattle.SetSeatsEffect();
		_uiEmbattle.SelectOne ();
	}

	void DoInRow()
	{
		if (mGrid == null)
			return;

		_uiEmbattle.Draging = false;
		_uiEmbattle.DragObj = null;
		mGrid.ReSort_BasePos (gameObject);
		
		_uiEmbattle.SetSeatsEffect();
		_uiEmbattle.CheckWarningTips ();
		
		// Pins the old parent's local position each frame while the spring animations run.
		StartCoroutine(Reset(mParent, mParent.transform.localPosition));
	}

	IEnumerator Reset(Transform owner, Vector3 position)
	{
		// After 0.3 seconds CloseIE stops every coroutine on this component, which ends the
		// otherwise endless loop below.
		Invoke ("CloseIE", 0.3f);
		while(true)
		{
			owner.localPosition = position;
			yield return null;
		}	
	}

	void CloseIE()
	{
		StopAllCoroutines ();
	}
}
