/*
 * Recycles a fixed set of item objects as an NGUI panel scrolls, rebinding each to the data entry
 * its new grid slot maps to. It takes over the scroll view's scroll bar, converts between a 0 to 1
 * scroll value and the panel offset using totalLine, viewLine and the cell size, and fades the bar
 * in and out. ClipView supplies the shared item and entry lists, the counts and the cell size, and
 * places each rebound item through SetItemPosByIndex. OnMove runs on every clip move and shifts
 * items that have left the view window to the opposite side.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 主要处理之前未考虑的边界情况
/// 因此直接copy代码稍作改动
/// 
/// [需要明确的]
/// wrapContent 只是item内容copy
/// 适用于很多item重复的、字段相同的
/// DEMO DiceMain.biaojipingtai DiceMain.miji
/// 
/// 所有的item位置在初始化的时候就创建好了的，所以没必要判断是否在panel显示区域
/// </summary>
public class MyUIWrap : MonoBehaviour {
	public ClipView clipView;
  public int itemMax;
  public int maxPerLine = 1;  // 一行个数

	public virtual bool shouldMove {
		get {
			// Scrolling is only needed when more lines exist than fit in the view.
			return totalLine > viewLine;
		}
	}
	public int totalLine;	// 总行数
  /// <summary>
  /// Fractional, such as 5.3 when the panel shows five and a third lines.
  /// </summary>
  public float viewLine; 					// 当前显示的行数，0表示不充满
  private float _scrollValue;
  public float scrollValue {
    get { return _scrollValue; }
    set { SetScrollValue(value); }
  }

  // 位置
  private Vector3 panelStartPos;
  private Vector3 panelStartClipOffset;
  public Vector2 ceilSize;

  // 包含的组建
  private Transform mTrans;
  private GameObject mGO;
  private UIPanel mPanel;
  private UIScrollView mScroll;
  private UIScrollBar mScrollBar;

  // 变量
  private Vector2 itemSize;
  private bool findScroll;
  private bool mHorizontal;
  private bool mFirstTime = true;
  private bool mIgnoreCallbacks = false;

  private List<BaseItem> itemList = new List<BaseItem>();
  private List<object> itemVOList = new List<object>();

	public static MyUIWrap Get(GameObject go) {
		MyUIWrap comp = go.GetComponent<MyUIWrap>();
    if (comp == null)
    {
      comp = go.AddComponent<MyUIWrap>();
    }
    return comp;
	}

	/// <summary>
	/// Stores the caller's lists themselves, so later additions and removals by ClipView are
	/// visible here.
	/// </summary>
	public void Init(List<BaseItem> items, List<object> itemVOs) {
    itemList = items;
    itemVOList = itemVOs;
  }
  void Awake () {
    // Done in Awake so panel start position and clip offset are recorded before any scrolling.
    findScroll = CacheScrollView();
  }

	void Start () {
    if (Application.isPlaying)
    {
      if (!findScroll)
      {
        enabled = false;
        return;
      }

      WrapContent ();
      mPanel.onClipMove = OnMove;

      // 当totalLine小于viewLine时，无需我们自己操作时，这个过程会导致startWrapPosition计算错误
      totalLine = totalLine > 0 ? totalLine : 1;

      if (mScrollBar != null)
      {
        mScrollBar.onChange.Clear ();
        EventDelegate.Add (mScrollBar.onChange, OnScrollBar);
        // The bar starts hidden unless it is set to always show or the content overflows.
        mScrollBar.alpha = mScroll.showScrollBars == UIScrollView.ShowCondition.Always || shouldMove ? 1f : 0f;
        mScrollBar.barSize = viewLine / totalLine;
      }
    }
  }
  void OnDisable () 
  {
    if (!findScroll) {
      return;
    }
    // Stops leftover momentum and spring motion so the panel does not keep sliding while disabled.
    mScroll.currentMomentum = Vector3.zero;
    mScroll.DisableSpring ();
  }
  void LateUpdate () {
    if (!findScroll) {
      return;
    }
    if (mScroll.showScrollBars != UIScrollView.ShowCondition.Always && mScrollBar) {
      float delta = RealTime.deltaTime;
      bool b = false;
      if (mScroll.showScrollBars != UIScrollView.ShowCondition.WhenDragging || mScroll.isDragging
        || mScroll.currentMomentum.magnitude > 0.01f) {
        b = shouldMove;
      }
      float target = mScrollBar.alpha;
      // Fades in at 6 per second and out at 3 per second, so a full bar disappears in a third of a
      // second.
      target += b ? delta * 6f : -delta * 3f;
      target = Mathf.Clamp01 (target);
      if (mScrollBar.alpha != target) {
        mScrollBar.alpha = target;
      }
    }
  }

  protected bool CacheScrollView() {
    if (findScroll) {
      return true;
    }

    mTrans = transform;
    mGO = gameObject;

    mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
    panelStartPos = mPanel.cachedTransform.localPosition;
    panelStartClipOffset = mPanel.clipOffset;

    mScroll = mPanel.GetComponent<UIScrollView>();
    if (mScroll == null) {
      return false;
    }
    // Dragging is disabled when content fits, and momentum drag is forced.
    mScroll.disableDragIfFits = true;
    mScroll.dragEffect = UIScrollView.DragEffect.Momentum;

    if (mScroll.movement == UIScrollView.Movement.Horizontal) {
      mHorizontal = true;
      mScrollBar = mScroll.horizontalScrollBar as UIScrollBar;
      // The scroll view's own bar link is cleared so only this component moves the bar.
      mScroll.horizontalScrollBar = null;
    } else if (mScroll.movement == UIScrollView.Movement.Vertical) {
      mHorizontal = false;
      mScrollBar = mScroll.verticalScrollBar as UIScrollBar;
      mScroll.verticalScrollBar = null;
    } else {
      return false;
    }
    return true;
  }

  protected virtual void OnMove(UIPanel panel) {
    WrapContent();
    UpdateScrollBar();
  }

  protected void WrapContent () {
    // With fewer items than itemMax every entry already has its own item, so nothing is wrapped.
    if (itemList.Count < itemMax) {
      return;
    }
    
    Vector3[] v3Array = mPanel.worldCorners;
    for (int i = 0; i < 4; i++) {
      Vector3 v = v3Array[i];
      v = mTrans.InverseTransformPoint(v);
      v3Array[i] = v;
    }
    // Centre of the visible area in this object's local space; items are measured from it.
    Vector3 cPos = Vector3.Lerp(v3Array[0], v3Array[2], 0.5f);
    int max = itemVOList.Count;
    bool refresh = false;
    for (int i = 0; i < itemMax; i++) {
      BaseItem item = itemList[i];
      Vector3 v = item.LocalPos;
      int index = item.voIndex;
      if (mHorizontal) {
        // The item set spans ceil(viewLine + 2) lines; with viewLine 5 and 100-wide cells that is
        // 700, so an item more than 350 left of centre jumps forward itemMax entries and one more
        // than 350 right jumps back.
        float halfWidth = ceilSize.x * Mathf.CeilToInt(viewLine + 2) * 0.5f;
        float itemWidth = halfWidth * 2f;
        float dis = v.x - cPos.x;
        if (dis < -halfWidth) {
          v.x += itemWidth;
          index += itemMax;
          UpdateItem(item, index);
        } else if (dis > halfWidth) {
          v.x -= itemWidth;
          index -= itemMax;
          UpdateItem(item, index);
        } else {
					// Items staying in the window are hidden when their index is outside the entry
					// list.
					NGUITools.SetActive(item.cachedGO, index >= 0 && index < max, false);
        }
      } else {
        float halfHeight = ceilSize.y * Mathf.CeilToInt(viewLine + 2) * 0.5f;
        float itemHeight = halfHeight * 2f;
        float dis = v.y - cPos.y;
        if (dis < -halfHeight) {  // VT_Anchor_UpLeft方向，边界
          // Vertical indices grow downward, so an item too far below centre goes back itemMax
          // entries and one too far above goes forward; the position actually used comes from
          // UpdateItem placing it by the new index.
          v.y += itemHeight;
          index -= itemMax;
          UpdateItem(item, index);
        } else if (dis > halfHeight) {  // VT_Anchor_UpLeft 方向，边界
          v.y -= itemHeight;
          index += itemMax;
          UpdateItem(item, index);
        } else {
          NGUITools.SetActive(item.cachedGO, index >= 0 && index < max, false);
        }
      }
      if (!CheckInRange(index)) {
        refresh = true;
      }
    }
  }

  private void UpdateScrollBar() {
    if (shouldMove) {
      Vector3 pos = mPanel.cachedTransform.localPosition - panelStartPos;
			if (mHorizontal) {
        // Inverse of ScrollValueChange: the panel's offset from its start divided by the
        // scrollable length.
        _scrollValue = pos.x / ((totalLine - viewLine) * ceilSize.x);
			} else {
        _scrollValue = pos.y / ((totalLine - viewLine) * ceilSize.y);
			}

			if (mScrollBar != null) {
				// The flag stops the bar's change callback from feeding the value back into the
				// panel.
				mIgnoreCallbacks = true;
        mScrollBar.value = _scrollValue;
        mScrollBar.barSize = viewLine / totalLine;
				mIgnoreCallbacks = false;
			}

			// Outside 0 to 1 the scroll view is allowed to pull the panel back inside its bounds.
			mScroll.restrictWithinPanel = _scrollValue < 0f || _scrollValue > 1f;
		}
	}
  private void OnScrollBar() {
		if (!mIgnoreCallbacks) {
			mIgnoreCallbacks = true;
      _scrollValue = mScrollBar.value;
      ScrollValueChange();
			mIgnoreCallbacks = false;
		}
	}

  /// <summary>
  /// 根据当前的scrollvalue计算出clip偏移位置
  /// </summary>
  protected void ScrollValueChange() {
    if (shouldMove) {
      // Example: value 0.5, 20 lines, viewLine 5 and 100-high cells move the panel 750 and shift
      // the clip offset by -750, so the visible window stays put while the content scrolls.
      Vector2 pos = _scrollValue * (totalLine - viewLine) * ceilSize;
      Vector3 p = mPanel.cachedTransform.localPosition;
      Vector3 o = mPanel.clipOffset;
			if (mHorizontal) {
        p.x = panelStartPos.x + pos.x;
        o.x = panelStartClipOffset.x - pos.x;
			} else {
        p.y = panelStartPos.y + pos.y;
        o.y = panelStartClipOffset.y - pos.y;
			}
      mPanel.cachedTransform.localPosition = p;
      mPanel.clipOffset = o;
    }
	}
  protected void SetScrollValue (float tValue) {
		_scrollValue = tValue;

		if (!findScroll) {
			return;
		}

		mIgnoreCallbacks = true;
		if ((mScrollBar != null) && mScrollBar.enabled) {
			mScrollBar.value = _scrollValue;
		}
    ScrollValueChange();
		mIgnoreCallbacks = false;

		float maxValue = itemList.Count >= itemMax ? totalLine - viewLine - 1 : 0;
		int index = Mathf.FloorToInt(_scrollValue * maxValue);

  	int startIdx = index * maxPerLine;
		for (int i = 0, imax = itemList.Count; i < imax; i++) {
			BaseItem item = itemList[i];
			int idx = startIdx + i;
      UpdateItem(item, idx);
		}
  }

  /// <summary>
  /// 检查voIndex是否在范围内
  /// </summary>
  /// <returns><c>true</c>, if number was checked, <c>false</c> otherwise.</returns>
  /// <param name="voIndex">Vo index.</param>
  protected bool CheckInRange(int voIndex)
  {
    bool hasChange = false;
    int idx = Mathf.CeilToInt(voIndex / maxPerLine);
    if (idx > 0 && idx < totalLine) {
      hasChange = true;
    }
    return hasChange;
  }

  /// <summary>
  /// 检查item位置是否需要更新
  /// </summary>
  /// <param name="item">Item.</param>
  /// <param name="targetPos">Target position.</param>
  protected bool CheckItemMove(BaseItem item, Vector3 targetPos)
  {
    int voIndex = GetVOIndex(item, targetPos);
    UpdateItem(item, voIndex);

    bool hasChange = false;
    int idx = Mathf.CeilToInt(voIndex / maxPerLine);
    if (idx > 0 && idx < totalLine) {
      hasChange = true;
    }

    return hasChange;
  }

  /// <summary>
  /// Gets the index of the VO.
  /// </summary>
  /// <returns>The VO index.</returns>
  /// <param name="item">Item.</param>
  /// <param name="targetPos">Target position.</param>
  private int GetVOIndex(BaseItem item, Vector3 targetPos) {
    int num = 0;
    int moveIdx = 0;
    if (mHorizontal) {
      moveIdx = Mathf.RoundToInt(targetPos.x / ceilSize.x);
      num = moveIdx * maxPerLine + (int)item.posIndex.y;
    } else {
      moveIdx = Mathf.RoundToInt(-targetPos.y / ceilSize.y);
      num = moveIdx * maxPerLine + (int)item.posIndex.x;
    }
    return num;
  }

  protected virtual void UpdateItem(BaseItem item, int voIndex)
  {
    // Items mapped outside the entry list are deactivated but still moved to their index position.
    bool isShow = voIndex >= 0 && voIndex < itemVOList.Count;
		NGUITools.SetActive(item.cachedGO, isShow, false);

    item.voIndex = voIndex;
		clipView.SetItemPosByIndex(item, voIndex);
    if (isShow) {
      item.ResetItemVO(itemVOList[voIndex]);
    }
  }
}
