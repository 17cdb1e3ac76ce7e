/*
 * Shows a scrolling grid of data entries inside an NGUI clipped panel while creating only enough
 * item objects to cover the visible lines plus two spare lines. Entries live in itemVOList, with
 * itemVOBackList holding the last list given to ResetAllItem. Each edit ends in VOChange, which
 * returns surplus item objects to a hidden pool, updates the line count on the MyUIWrap component
 * and re-resolves the focused entry. MyUIWrap holds the same itemList and itemVOList instances and
 * calls SetItemPosByIndex to place the items it recycles while scrolling.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 裁剪区域列表
/// 在滚动列表中控制对象显示的数量，减少drawcall
/// </summary>
public class ClipView : BaseView
{
	/// <summary>
	/// Used when a new item object must be instantiated; without it a plain BaseItem wraps the
	/// copy.
	/// </summary>
	public BaseItem.Create createItem;
	/// <summary>
	/// Called after ClipView has already updated focusVO, focusIndex and the focus marker.
	/// </summary>
	public BaseItem.OnClick onClickItem;

	public enum ShowCondition 
	{ 
		Always, 
		OnlyIfNeeded, 
		WhenDragging,
	}

	/// <summary>
	/// Stays -1 while the entry list is empty.
	/// </summary>
	public int focusIndex = -1;	//选中的项
	public object focusVO = null;		//选中的vo

  public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;
  protected int maxPerLine = 1;	// 一行个数
	protected int itemMax = 1; 		// 显示的个数

  public List<BaseItem> itemList = new List<BaseItem>();
	protected Queue<BaseItem> itemPoolQueue = new Queue<BaseItem>();
  protected List<object> itemVOList = new List<object>(); 						// 当前显示的vo
	protected List<object> itemVOBackList = new List<object>();					// 最初的vo
  protected GameObject itemRoot; 						// 布局下的item
	protected GameObject itemPoolRoot; 				// 缓存item，没有使用的item
	protected GameObject itemGO;
	private Dictionary<int, Vector3> itemPosDic = new Dictionary<int, Vector3>();
	private Dictionary<int, Vector2> itemPosIndexDic = new Dictionary<int, Vector2>();	//idx -> 坐标

	protected GameObject focusMark;
	private Vector3 focusStartPos;

	private bool mHorizontal;
	private UIScrollView mScrollView;
	private UIPanel mPanel;
  private MyUIWrap wrapCom;

	/// <summary>
	/// 最大显示数量
	/// </summary>
	protected int countMax = 0;	// 显示的总个数

  protected Vector2 ceilSize; // item规格,宽，高
  protected Vector2 itemSize; // item自己的大小，宽，高
						// (项目中的大部分对象用ceilSize做宽高比较合适)
	private Vector3[] corners;
	private Vector3 panelStartPos;
	private Vector3 panelStartClipOffset;

	/// <summary>
	/// While true, VOChange returns at once, so ResetAllItem can make several edits and refresh
	/// once at the end.
	/// </summary>
	private bool ignoreVOChange = false; 	// 批量修改数据结构时使用

	/// <summary>
	/// Pooled items sit under an inactive PoolRoot child so they stay hidden without being
	/// destroyed; Init passes the same list instances, so edits made here are what the wrap
	/// component reads.
	/// </summary>
	public ClipView(GameObject go) : base(go) {
		itemPoolRoot = new GameObject("PoolRoot");
		UITool.AddChild(itemPoolRoot, mGO);
		itemPoolRoot.SetActive(false);

    wrapCom = MyUIWrap.Get(itemRoot);
    wrapCom.clipView = this;
    wrapCom.ceilSize = ceilSize;
    wrapCom.Init(itemList, itemVOList);
  }

	public Vector2 Padding {
		set {
			// Example: a 100x80 item with padding 10x10 gives 110x90 cells, and the visible item
			// count is recomputed from that.
			ceilSize = itemSize + value;
			wrapCom.ceilSize = ceilSize;
			UpdateItemMax();
		}
	}

  /// <summary>
  /// 设置一行放置item的数量
  /// </summary>
  public int MaxPerLine {
    set {
			maxPerLine = value;
      wrapCom.maxPerLine = value;
      UpdateItemMax();
    }
  }
	/// <summary>
	/// 设置item总个数
	/// </summary>
	public int CountMax {
		get { return countMax; }
		// Growing pads itemVOList up to the new count, taking entries from itemVOBackList where it
		// is long enough and null otherwise; shrinking leaves the entries in place and only stores
		// the new count.
		set {
			if (countMax != value) {
				if (countMax < value) {
          while (itemVOList.Count < value) {
						AddItem<object>(itemVOBackList.Count > itemVOList.Count ? itemVOBackList[itemVOList.Count] : null);
					}
				} else {
					// 判断是否剔除数据
				}
				countMax = value;
				VOChange();
			}
		}
	}

	public bool IsOpen {
		get {
      return mGO.activeSelf;
		}
	}

  public float ScrollValue {
    get { return wrapCom.scrollValue; }
    set { wrapCom.scrollValue = value; }
  }

  protected override void InitStatic() {
		// clip区域
    mPanel = mTrans.Find("Panel").GetComponent<UIPanel>();
		panelStartClipOffset = mPanel.clipOffset;
		panelStartPos = mPanel.cachedTransform.localPosition;

		mScrollView = mPanel.GetComponent<UIScrollView>();
		mScrollView.momentumAmount = 40f;

		mHorizontal = mScrollView.movement == UIScrollView.Movement.Horizontal;

		// get size
		itemGO = mTrans.Find("Item").gameObject;
		// The template's BoxCollider size is taken as the item size, so the template must carry
		// one.
		itemSize = ((BoxCollider)itemGO.collider).size;
		ceilSize = itemSize;

    // 绑定拖拽
    UIDragScrollView dragView = itemGO.GetComponent<UIDragScrollView>();
    if (dragView != null) {
      dragView.scrollView = mScrollView;
    }
    // The template is only copied, never shown itself.
    NGUITools.SetActive(itemGO, false);

    itemRoot = mTrans.Find("Panel/ItemRoot").gameObject;
		// Aligning itemRoot with the template makes the grid origin, index 0, sit where the
		// template was placed.
		itemRoot.transform.position = itemGO.transform.position;

		// panel 大小 corners
		corners = mPanel.worldCorners;
		// Panel corners are turned into this view's local space; UpdateItemMax measures the
		// visible length from corners 0 and 2.
		for (int i = 0; i < 4; i++) {
			Vector3 v = corners[i];
			v = mTrans.InverseTransformPoint(v);
			corners[i] = v;
		}

		Transform focusMarkTran = itemGO.transform.Find("FocusMark");
		if (focusMarkTran != null) {
			focusMark = focusMarkTran.gameObject;
			focusStartPos = focusMarkTran.localPosition;
			// The marker is moved under itemRoot so it scrolls with the items; focusStartPos keeps
			// its offset inside an item.
			UITool.AddChild(focusMark, itemRoot);
			focusMark.SetActive(false);
		}
  }

	// ------------------------------------
	// public functions
	/// <summary>
	/// 重置所动态item数据(不会清理当前显示的数据空位)
	/// </summary>
	/// <param name="voList">Vo list.</param>
  public void ResetAllItem<T>(List<T> voList) {
    if (voList == null) {
      return;
    }

		ignoreVOChange = true;

		// Kept so a later CountMax increase can refill padded slots from this list.
		itemVOBackList = voList.ConvertAll(t => (object)t);

		// 不同直接修改itemVOList中内容
		int itemVOCount = itemVOList.Count;
		int voCount = voList.Count;

		int cCount = Mathf.Min(itemVOCount, voCount);
		int dCount = Mathf.Abs(itemVOCount - voCount);

		T[] items = voList.ToArray();
		// Slots present in both lists are overwritten in place, so the shared list object keeps
		// its identity.
		for (int i = 0; i < cCount; i++) {
			ResetItemAt(items[i], i);
		}

		if (itemVOCount < voCount) {		// 追加
			AddItem(voList.GetRange(itemVOCount, dCount));
		} else if (itemVOCount > voCount) {	// 减少
			// Example: 10 current entries, 6 new ones and countMax 8: entries 8 and 9 are removed
			// and slots 6 and 7 are set to null, keeping 8 slots.
			if (countMax == 0) {
				RemoveItemRange(voCount, dCount);
			} else {
				int keepCount = Mathf.Max(countMax, voCount);
				RemoveItemRange(keepCount, itemVOCount - keepCount);
				for (int i = voCount; i < countMax; i++) {
					ResetItemAt(null, i);
				}
			}
		}

		ignoreVOChange = false;
		VOChange();
  }

  /// <summary>
  /// 重置item，只修改指定位置、数据
  /// </summary>
  /// <param name="vo">Vo.</param>
  /// <param name="index">Index.</param>
  public void ResetItemAt(object vo, int index) {
		int itemMaxCount = itemVOList.Count;
    if (itemMaxCount > 0) {
			// An index past either end writes to the nearest end; with 10 entries index 12
			// overwrites entry 9, and an empty list is left unchanged.
			index = Mathf.Clamp(index, 0, itemMaxCount - 1);
      itemVOList[index] = vo;
    }
  }

  /// <summary>
  /// 增加item的range
  /// </summary>
  /// <param name="voList">Vo list.</param>
  /// <typeparam name="T">The 1st type parameter.</typeparam>
  public void AddItem<T>(List<T> voList) {
    T[] items = voList.ToArray();
    for (int i = 0, max = items.Length; i < max; i++) {
      AddItem(items[i]);
    }
    // Inside ResetAllItem this call is suppressed by ignoreVOChange.
    VOChange();
  }

  /// <summary>
  /// 从尾部增加item
  /// </summary>
  /// <param name="vo">Vo.</param>
  private void AddItem<T>(T vo) {
    itemVOList.Add(vo);

		// Beyond itemMax only the entry is stored; MyUIWrap shows it later by rebinding an
		// existing item when scrolled to.
		if (itemList.Count < itemMax) {
			BaseItem item;
	    // A pooled item is reused first and gets the new entry through ResetItemVO.
	    if (itemPoolQueue.Count > 0) {
	      item = itemPoolQueue.Dequeue();
		  	UITool.AddChild(item.cachedGO, itemRoot);
	      item.ResetItemVO(vo);
	    } else {
	      GameObject newGO = Object.Instantiate(itemGO) as GameObject;
	      UITool.AddChild(newGO, itemRoot);
	      item = createItem != null ? createItem(newGO, vo) : new BaseItem(newGO, vo);
	    }
	    // Visibility follows itemRoot so items added while the root is hidden stay hidden.
	    item.Show(itemRoot.activeSelf);

      // 绑定点击事件
      item.SetClickFunc(OnClickItem);
      // The new item takes the next slot in itemList and is placed at that grid index.
      item.voIndex = itemList.Count;
      itemList.Add(item);
			SetItemPosByIndex(item, item.voIndex);
		}
  }

	/// <summary>
	/// 根据panel大小计算可显示的item数量
	/// </summary>
	private void UpdateItemMax() {
		// Example: a visible height of 500 with 100-high cells gives viewLine 5 and itemMax
		// ceil(7) * maxPerLine, 21 items for 3 per line; the two spare lines cover partly visible
		// rows at both edges.
		float viewLine = mHorizontal ?
			(corners[2].x - corners[0].x) / ceilSize.x :
			(corners[2].y - corners[0].y) / ceilSize.y;
		itemMax = Mathf.CeilToInt(viewLine + 2f) * maxPerLine;
		wrapCom.itemMax = itemMax;
		wrapCom.viewLine = viewLine;
		wrapCom.totalLine = Mathf.CeilToInt((float)itemVOList.Count / (float)maxPerLine);
	}

  /// <summary>
  /// 玩家自己移除了item
  /// </summary>
  /// <param name="index">Index.</param>
  public void RemoveItemAt(int index)
  {
    int num = itemVOList.Count;
    // An out-of-range index removes nothing but still refreshes.
    if (index >= 0 && index < num) {
      itemVOList.RemoveAt(index);
    }
    VOChange();
  }

  public void RemoveTheEnd()
  {
		int itemMaxCount = itemVOList.Count;
		if (itemMaxCount > 0) {
			itemVOList.RemoveAt(itemMaxCount - 1);
		}
    VOChange();
  }

  /// <summary>
  /// 从index开始移除指定个数
  /// </summary>
  public void RemoveItemRange(int index, int count)
  {
    int num = itemVOList.Count;
    if (index >= 0 && index < num) {
      // Example: with 10 entries, index 8 and count 5 removes only entries 8 and 9.
      count = Mathf.Min(count, num - index);
      itemVOList.RemoveRange(index, count);
    }
    VOChange();
  }
	public void Refresh() {
		VOChange();
	}

	public void SetItemPosByIndex(BaseItem item, int index) {
		item.LocalPos = GetItemPosByIndex(index);
		item.posIndex = GetItemPosIndex(index);
	}
	/// <summary>
	/// 根据index获取item的坐标
	/// </summary>
	/// <returns>The position.</returns>
	/// <param name="index">Index.</param>
	private Vector3 GetItemPosByIndex(int index) {
		// Vector3.back gives z = -1; results are cached per index.
		Vector3 v = Vector3.back;
		if (itemPosDic.ContainsKey(index)) {
			v = itemPosDic[index];
		} else {
			Vector2 posIndex = GetItemPosIndex(index);
			v.x = posIndex.x * ceilSize.x;
			v.y = -posIndex.y * ceilSize.y;
			itemPosDic.Add(index, v);
		}
		return v;
	}

	/// <summary>
	/// 获取index在位置数组中的index
	/// </summary>
	/// <returns>The item position index.</returns>
	/// <param name="index">Index.</param>
	private Vector3 GetItemPosIndex(int index) {
		Vector2 posIndex;
		if (itemPosIndexDic.ContainsKey(index)) {
			posIndex = itemPosIndexDic[index];
		} else {
			// index / maxPerLine is integer division; for a vertical grid with 3 per line, index 7
			// gives column 1 and row 2, which GetItemPosByIndex turns into (100, -200) for 100x100
			// cells.
			posIndex = mHorizontal ?
				new Vector2(Mathf.CeilToInt(index / maxPerLine), index % maxPerLine) : 
				new Vector2(index % maxPerLine, Mathf.CeilToInt(index / maxPerLine));
			itemPosIndexDic.Add(index, posIndex);
		}
		return posIndex;
	}

  /// <summary>
  /// 出现改变(当itemVOList变化时调用)
  /// </summary>
  private void VOChange()
  {
		if (ignoreVOChange) {
			return;
		}
    // Surplus items are pooled before the line count and scroll position are reapplied.
    RecycleItem();
    wrapCom.totalLine = Mathf.CeilToInt((float)itemVOList.Count / (float)maxPerLine);
    // Reassigning the value runs SetScrollValue, which rebinds every item to entries from the
    // current scroll position.
    ScrollValue = wrapCom.scrollValue;

    focusIndex = -1;
    if (itemVOList.Count > 0) {
      // The focused entry is kept if it is still in the list; otherwise focus falls back to entry
      // 0.
      if (focusVO == null) {
        focusVO = itemVOList[0];
        focusIndex = 0;
      } else {
        focusIndex = itemVOList.IndexOf(focusVO);
        if (focusIndex == -1) {
          focusVO = itemVOList[0];
          focusIndex = 0;
        }
      }
    } else {
      focusVO = null;
    }

		if (focusMark != null) {
			bool isShow = focusIndex != -1;
			focusMark.SetActive(isShow);
			if (isShow) {
				focusMark.transform.localPosition = focusStartPos + GetItemPosByIndex(focusIndex);
			}
		}
  }


	/// <summary>
	/// 回收item
	/// </summary>
  private void RecycleItem() {
    // Items are taken from the end of itemList until there is no more than one item per entry.
    while (itemList.Count > itemVOList.Count) {
			BaseItem item = itemList[itemList.Count - 1];
			UITool.AddChild(item.cachedGO, itemPoolRoot);
			item.Show(itemPoolRoot.activeSelf);
			itemPoolQueue.Enqueue(item);
			itemList.Remove(item);
		}
  }

  /// <summary>
  /// The marker goes to the clicked item's current position, which may differ from its index
  /// position after wrapping.
  /// </summary>
  private void OnClickItem(BaseItem source)
    {
    focusVO = source.itemVO;
		focusIndex = source.voIndex;

		if (focusMark != null) {
			focusMark.transform.localPosition = focusStartPos + source.LocalPos;
		}

		if (onClickItem != null) {
			onClickItem(source);
		}
  }
}
