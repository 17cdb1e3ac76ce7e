/*
 * Lays out one formation row of up to three cards and gives each card its seat number. Every
 * enabled grid is listed in the static GList. The ReSort methods share one pipeline: add the card
 * if it is new (reparenting it here), sort List, renumber seats with RestSeat, refresh warnings,
 * and move cards into their slots with SetPosition. Reposition is a separate layout pass over
 * active children, started by repositionNow or StartReposition.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MyUiGrid : UIWidgetContainer
{
	static public List<MyUiGrid> GList = new List<MyUiGrid>();
	void OnDisable ()
	{
		GList.Remove (this);
	}

	void OnEnable ()
	{
		GList.Add (this);
	}
	
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}
	public int Row;
	public bool StartReposition = false;
	public MyUiGrid GridOhter;
	private bool _activeSort;
	public List<GameObject> List;
	private UiEmbattle _uiEmbattle;
	public List<BattleConfig> RowMs; 
	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 3;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	bool mReposition = false;
	UIPanel mPanel;
	bool mInitDone = false;

	public bool repositionNow
	{
		set
		{
			if (value)
			{
				mReposition = true;
				// Enabling the component lets Update run Reposition on the next frame, since Start
				// turns the component off.
				enabled = true;
			}
		}
	}

	void Start () 
	{
		_uiEmbattle = NGUITools.FindInParents<UiEmbattle> (transform.parent);
		RowMs = new List<BattleConfig>();
		if (!mInitDone) Init();

		if (StartReposition)
		{
			Reposition();
		}
		enabled = false;
	}

	void Init ()
	{
		mInitDone = true;
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
	}
	
	public void ItemRemove(GameObject ob)
	{
		if (List.Contains (ob))
			List.Remove (ob);
	}
	
	public List<BattleConfig> SetSeat()
	{
		int i = 1;
		RowMs.Clear();
		foreach (GameObject ob in List)
		{
			// Seat positions passed to GetMySeat count from 1 in List order.
			BattleConfig tmp = ob.GetComponent<CardItem>().GetMySeat(Row, i);
			RowMs.Add(tmp);
			i++;
		}
		return RowMs;
	}

	void Update ()
	{
		if (mReposition) Reposition();
	}
	
	[ContextMenu("Execute")]
	public void Reposition ()
	{
		// While playing and not yet initialised, the layout is deferred to Update instead of
		// running now.
		if (Application.isPlaying && !mInitDone && NGUITools.GetActive(this))
		{
			mReposition = true;
			return;
		}
		
		if (!mInitDone) Init();
		mReposition = false;
		Transform myTrans = transform;
		
		int index = 0;
		int lineIndex = 0;
		
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!NGUITools.GetActive(t.gameObject)) continue;
			
			float depth = t.localPosition.z;
			Vector3 pos = (arrangement == Arrangement.Horizontal) ?
				new Vector3(cellWidth * index, -cellHeight * lineIndex, depth) :
					new Vector3(cellWidth * lineIndex, -cellHeight * index, depth);
			
			t.localPosition = pos;
			// index counts down, so horizontal children land at x = 0, -200, -400 with the default
			// cell width.
			index--;
			
			t.gameObject.SetActive(false);
			t.gameObject.SetActive(true);
		
		}
		
		if (mPanel != null)
			mPanel.ConstrainTargetToBounds(myTrans, true);
		
	}

	public void ReSort_Auto(GameObject ob, bool noAnimation = false)
	{
		if (!List.Contains (ob))
			SetTargetInfo (ob);
		SortList_BaseChar ();
		RestSeat ();
		SetPosition (noAnimation);
	}
	
	public void ReSort_BasePos(GameObject ob, bool noAnimation = false)
	{
		if (List.Contains (ob))
			return;

		// A full row pushes its last card into GridOhter, which may in turn push one of its own
		// cards back the same way.
		if (List.Count == 3)
			RemoveObToOtherRow ();
		
		SetTargetInfo (ob);
		SortList_BasePos();
		RestSeat ();
		CheckWarning();
		SetPosition (noAnimation);
		
	}

	public void ReSort_Null(bool noAnimation = false)
	{
		RestSeat ();
		CheckWarning ();
		SetPosition (noAnimation);
	}

	public void ReSort_Add(GameObject ob, bool noAnimation = false)
	{
		if (List.Contains (ob))
		{
			SetPosition (noAnimation);
			return;
		}
		SetTargetInfo (ob);
		RestSeat ();
		CheckWarning ();
		SetPosition (noAnimation);
	}

	public void Remove(GameObject ob)
	{
		if (!List.Contains (ob))
			return;
		List.Remove (ob);
		ob.transform.parent = _uiEmbattle.Bag;
		ReSort_Null ();
	}
	
	public void Clear()
	{
		if (List.Count == 0)
			return;
		List.Clear ();
	}
	
	private void RemoveObToOtherRow()
	{
		if (List.Count == 0)
			return;
		var ob = List[List.Count - 1];
		List.Remove (ob);
		GridOhter.ReSort_BasePos (ob);
	}
	
	private void SortList_BasePos()
	{
		List.Sort( delegate(GameObject o1, GameObject o)
		          {
					// The arguments are reversed, so cards sort by descending x. Slot 1 sits at
					// the largest x, and a dropped card's x decides its slot. Differences under
					// one unit truncate to 0 and count as equal.
					return (int)(o.transform.localPosition.x - o1.transform.localPosition.x);
		});
	}
	
	private void SortList_BaseChar()
	{
		List.Sort (delegate(GameObject o, GameObject o1) {
			// Sorts by ascending Character value.
			return o.GetComponent<CardItem>().MyHerosMs.hero.Character - o1.GetComponent<CardItem>().MyHerosMs.hero.Character;
		});
	}
	
	private void SetTargetInfo(GameObject target)
	{
		// No duplicate check here. Callers only pass a card that is not already listed.
		List.Add (target);
		target.transform.parent = transform;
		target.SetActive (false);
		target.SetActive (true);
	}
	
	private void RestSeat()//设置seat
	{
		for (int i = 0; i < List.Count; i++)
		{
			var tmp = List [i].GetComponent<CardItem>();
			if (tmp.MyHerosMs != null)
			{
				// The seat is (Row - 1) * 3 + i + 1, so the third card of row 2 gets seat 6. Cards
				// without MyHerosMs are skipped.
				tmp.MyHerosMs.seat = (Row - 1) * 3 + i + 1;
				tmp.MyHeroSeat = (Row - 1) * 3 + i + 1;
			}
		}

		if (_uiEmbattle == null)
		{
			_uiEmbattle = NGUITools.FindInParents<UiEmbattle> (transform.parent);
		}

		if (_uiEmbattle != null)
		{
			_uiEmbattle.SetLayer();
		}
	}

	private void SetPosition(bool noAnimation = false)
	{
		// Slots start at -cellWidth, so with the default width the cards go to x = -200, -400 and
		// -600, at z = -Row. A card already within 0.5 units of its slot is left alone.
		int pos = -1;
		foreach (GameObject ob in List)
		{
			var position = new Vector3(cellWidth * pos, 0, -Row);
			pos--;
			if (Vector3.Distance(ob.transform.localPosition, position) < 0.5f)
				continue;

			if (noAnimation)
			{
				ob.transform.localPosition = position;
			}
			else
			{
				var sp = SpringPosition.Begin(ob, position, 15);
				sp.onFinished += OnFinish_Pos;
			}
		}
	}
	
	private void CheckWarning()
	{
		foreach (GameObject ob in List )
		{
			var tmp = ob.GetComponent<CardItem>();
			tmp.SetWarning();
		}
	}

	void OnFinish_Pos ()
	{
		foreach (GameObject ob in List )
		{
			BoxCollider bCollider = ob.GetComponent<BoxCollider>();
			// Every finished spring resets the collider centre of all cards in the row, not just
			// the one that moved.
			bCollider.center = new Vector3 (0f, 0f, -2f);
		}
	}
}
