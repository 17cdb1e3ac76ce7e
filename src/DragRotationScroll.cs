/*
 * Snaps a dragged rotating object to the nearest of a set of page angles once a drag ends.
 * DragRotation forwards NGUI press and drag events to a DragRotationObject; DragCenterOn registers
 * OnDragFinished on that object, picks a target page from the current z angle plus damped momentum
 * and the total touch movement, and starts a SpringRotation toward it. The target object is either
 * assigned through dragRotationTarget or found among the parents on first use.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 给一个物体加一个UIPanel，当进行滑动的时候会影响里面的元素吗
/// 这样子关掉panel滑动反而可以了不知道是为什么,需要理解一下UIDraggablePanel这种NGUI控制层面的效果
/// </summary>
public class DragCenterOn : MonoBehaviour {
	/// <summary>
	/// 居中触发回调
	/// </summary>
	public delegate void OnCenterCallback();

	public float springStrength = 8f;

	public List<Vector3> pageAngles;
	/// <summary>
	/// OnValidate keeps this non-negative; zero turns off page stepping by drag distance.
	/// </summary>
	public float nextPageThreshold;

	public SpringRotation.OnFinished onFinished;
	public OnCenterCallback onCenter;

	private DragRotationObject dragRotationObj;

	/// <summary>
	/// The page last passed to CenterOn; stepping to a neighbour page is only considered when the
	/// nearest page is still this one.
	/// </summary>
	private Vector3 mCenteredPage;

	public DragRotationObject dragRotationTarget {
		set {
			if (value != null) {
				dragRotationObj = value;
				dragRotationObj.onDragFinished = OnDragFinished;
			}
		}
	}
	void OnEnable() {
		// Each enable snaps straight to a page.
		Recenter();
	}

	/// <summary>
	/// 绑在这个回调做恢复处理
	/// </summary>
	public void OnDragFinished() {
		if (enabled) {
			Recenter();
		}
	}
	void OnValidate() {
		nextPageThreshold = Mathf.Abs(nextPageThreshold);
	}

	void FindDragRotationObj() {
		dragRotationObj = NGUITools.FindInParents<DragRotationObject>(gameObject);
		if (dragRotationObj == null)
		{
			Debug.LogWarning(GetType() + " requires " + typeof(DragRotationObject) + " on a parent object in order to work", this);
			enabled = false;
		}
		else dragRotationObj.onDragFinished = OnDragFinished;
	}

  public static DragCenterOn Get(GameObject go)
	{
    DragCenterOn c = go.GetComponent<DragCenterOn>();
    if (c == null) c = go.AddComponent<DragCenterOn>();
    return c;
	}

	/// <summary>
	/// 归位
	/// </summary>
	[ContextMenu("Execute")]
	public void Recenter() {
		if (pageAngles == null || pageAngles.Count == 0) {
			return;
		}

		if (dragRotationObj == null) {
			FindDragRotationObj();
			if (dragRotationObj == null) {
				return;
			}
		}

		// 到期的时候速度不期望减成零，所以会对之乘以0.1，即疯狂减震
		// 目的为了弹性归位自然
		Vector3 vel = dragRotationObj.currentMomentum * (dragRotationObj.momentumAmount * 0.1f);

		// 计算偏移角度
		// 这里直接用的z轴偏移，不考虑x - y转动
		// ？为什么用了这个就可以通用了
		// 1、这里是由向量实现，所以z为绝对值，不考虑三维
		// 2、无论x-y和y-x，图形依然变化的是z
		float z1 = dragRotationObj.cachedTrans.localEulerAngles.z -
				(dragRotationObj.movement == DragRotationObject.Movement.Horizontal ? vel.x : vel.y);
		// The angle is moved by whole turns to the turn nearest the middle of the pages, so it is
		// compared with the pageAngles z values on their turn. Example: for pages 330 to 420, 10
		// becomes 370.
		z1 += 360f * Mathf.Round(((pageAngles[0].z + pageAngles[pageAngles.Count - 1].z) * 0.5f - z1) / 360f);
		// Momentum is cleared so only the spring moves the object from here on.
		dragRotationObj.currentMomentum = Vector3.zero;

		float minDiff = float.MaxValue;
		Vector3 closestPage = pageAngles[0];
    int pageIdx = 0;
		// Picks the page whose z is closest to the projected angle; on ties the first one wins.
		for (int i = 0, imax = pageAngles.Count; i < imax; ++i) {
			Vector3 v = pageAngles[i];
			float diff = Mathf.Abs(v.z - z1);
			if (diff < minDiff)
			{
				minDiff = diff;
        pageIdx = i;
				closestPage = pageAngles[i];
			}
		}

		if (nextPageThreshold > 0f && UICamera.currentTouch != null &&
      mCenteredPage == pageAngles[pageIdx])
		{
			Vector2 totalDelta = UICamera.currentTouch.totalDelta;

			float prop = 0.0f;

			switch (dragRotationObj.movement)
			{
				case DragRotationObject.Movement.Horizontal:
					prop = totalDelta.x;
					break;
				case DragRotationObject.Movement.Vertical:
					prop = totalDelta.y;
					break;
				default:
					prop = totalDelta.magnitude;
					break;
			}

			// Example: threshold 50 and a horizontal drag of 80 moves to the page before the
			// nearest one, a drag of -80 to the page after it; the first and last pages do not
			// step past the ends.
			if (prop > nextPageThreshold)
			{
        if (pageIdx > 0) {
				  closestPage = pageAngles[pageIdx - 1];
        }
			}
			else if (prop < -nextPageThreshold && pageIdx < (pageAngles.Count-1))
			{
				closestPage = pageAngles[pageIdx + 1];
			}
		}

		CenterOn(closestPage);
	}

  public void CenterOn(Vector3 targetEulerAngles)
  {
		// 通过SpringRotation设置归位
		if (dragRotationObj != null) {
			mCenteredPage = targetEulerAngles;

			// The spring runs on real time, so it still settles while the game is paused.
			SpringRotation sr = SpringRotation.Begin(dragRotationObj.cachedGO, targetEulerAngles, 13f, null);
			sr.ignoreTimeScale = true;
			sr.onFinished = onFinished;
		}

    // onCenter runs even when no rotation target was found.
    if (onCenter != null)
    {
			onCenter();
    }
	}
}

/// <summary>
/// 作用：
/// DragRotation注册物体的DragRotationObject脚本
/// 进行OnPress和OnDrag，事件虚化为上下左右或推拽方向上的操作
/// </summary>
public class DragRotation : MonoBehaviour {
	public DragRotationObject rotationObject;

	// components
	private Transform mTrans;
	private GameObject mGO;

	void Start () {
    mTrans = transform;
    mGO = gameObject;
  }

	/// <summary>
	/// Press and drag are forwarded only while this component is active and a target is set.
	/// </summary>
	void OnPress (bool pressed) {
		if (rotationObject && NGUITools.GetActive(this))
		{
			rotationObject.Press(pressed);
    }
  }

	void OnDrag (Vector2 delta) {
		if (rotationObject && NGUITools.GetActive(this))
		{
			rotationObject.Drag();
    }
  }
}
