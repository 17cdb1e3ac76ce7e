// Stand-in for NGUI's UIGrid, UIScrollView, UIDragScrollView, UICenterOnChild, UIDragDropRoot and UIDragDropContainer (NGUI is not here).
using UnityEngine;

/// <summary>
/// After repositionNow is set, the next frame lays the active children out in child order, one
/// cell apart, left to right (maxPerLine to a line, 0 for one line) and downward.
/// </summary>
public class UIGrid : UIWidgetContainer
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;
    public bool repositionNow;

    void Update()
    {
        if (!repositionNow)
        {
            return;
        }
        repositionNow = false;
        int x = 0;
        int y = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!NGUITools.GetActive(t.gameObject))
            {
                continue;
            }
            t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                y++;
            }
        }
    }
}

/// <summary>
/// Dragging moves the panel on its own object along the movement axis, and its clip offset the
/// other way (so onClipMove fires); the release recenters a UICenterOnChild on or under it.
/// </summary>
public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
        Custom,
    }

    public enum DragEffect
    {
        None,
        Momentum,
        MomentumAndSpring,
    }

    public enum ShowCondition
    {
        Always,
        OnlyIfNeeded,
        WhenDragging,
    }

    public Movement movement = Movement.Horizontal;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;
    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;
    public bool restrictWithinPanel = true;
    public bool disableDragIfFits;
    public float momentumAmount = 35f;
    public Vector3 currentMomentum;

    public bool isDragging { get; private set; }

    public void DisableSpring()
    {
        SpringPanel sp = NGUITools.Find<SpringPanel>(gameObject);
        if (sp != null)
        {
            sp.enabled = false;
        }
    }

    internal void Press(bool pressed)
    {
        if (pressed)
        {
            currentMomentum = Vector3.zero;
            DisableSpring();
        }
        else if (isDragging)
        {
            isDragging = false;
            foreach (UICenterOnChild center in GetComponentsInChildren<UICenterOnChild>())
            {
                center.Recenter();
            }
        }
    }

    internal void Drag(Vector2 delta)
    {
        UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
        Vector3 offset = (Vector3)delta * (root != null ? root.pixelSizeAdjustment : 1f);
        if (movement == Movement.Horizontal)
        {
            offset.y = 0f;
        }
        else if (movement == Movement.Vertical)
        {
            offset.x = 0f;
        }
        isDragging = true;
        currentMomentum = offset;
        UIPanel panel = GetComponent<UIPanel>();
        panel.cachedTransform.localPosition += offset;
        panel.clipOffset -= (Vector2)offset;
    }
}

/// <summary>
/// Lets a drag that starts on this object scroll the scroll view (its own, or the one above).
/// </summary>
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    void OnPress(bool pressed)
    {
        if (enabled && Target() != null)
        {
            scrollView.Press(pressed);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (enabled && Target() != null)
        {
            scrollView.Drag(delta);
        }
    }

    UIScrollView Target()
    {
        if (scrollView == null)
        {
            scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        }
        return scrollView;
    }
}

/// <summary>
/// Springs the panel above so that a child of this object sits in the middle of the clip window,
/// then runs onFinished.
/// </summary>
public class UICenterOnChild : MonoBehaviour
{
    public SpringPanel.OnFinished onFinished;

    public void CenterOn(Transform target)
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        Transform pt = panel.cachedTransform;
        Vector3[] corners = panel.worldCorners;
        Vector3 offset = pt.InverseTransformPoint(target.position) - pt.InverseTransformPoint((corners[0] + corners[2]) * 0.5f);
        UIScrollView scroll = NGUITools.Find<UIScrollView>(panel.gameObject);
        if (scroll != null && scroll.movement == UIScrollView.Movement.Horizontal)
        {
            offset.y = 0f;
        }
        else if (scroll != null && scroll.movement == UIScrollView.Movement.Vertical)
        {
            offset.x = 0f;
        }
        offset.z = 0f;
        SpringPanel.Begin(panel.cachedGameObject, pt.localPosition - offset, 8f).onFinished = onFinished;
    }

    /// <summary>
    /// Centres the active child nearest to the middle of the window.
    /// </summary>
    internal void Recenter()
    {
        Vector3[] corners = NGUITools.FindInParents<UIPanel>(gameObject).worldCorners;
        Vector3 centre = (corners[0] + corners[2]) * 0.5f;
        Transform nearest = null;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (NGUITools.GetActive(t.gameObject)
                && (nearest == null || (t.position - centre).sqrMagnitude < (nearest.position - centre).sqrMagnitude))
            {
                nearest = t;
            }
        }
        if (nearest != null)
        {
            CenterOn(nearest);
        }
    }
}

public class UIDragDropRoot : MonoBehaviour
{
    public static Transform root;

    void OnEnable()
    {
        root = transform;
    }

    void OnDisable()
    {
        if (root == transform)
        {
            root = null;
        }
    }
}

/// <summary>
/// Where a drop on this container puts the dragged item: reparentTarget, or the container itself.
/// </summary>
public class UIDragDropContainer : MonoBehaviour
{
    public Transform reparentTarget;

    void Awake()
    {
        if (reparentTarget == null)
        {
            reparentTarget = transform;
        }
    }
}
