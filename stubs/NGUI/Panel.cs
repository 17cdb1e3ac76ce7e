// Stand-in for NGUI's UIPanel and UIRoot (NGUI is not here).
using UnityEngine;

/// <summary>
/// Clipping as the lists use it: the clip window sits at clipOffset (plus the region's centre) in
/// the panel's own space, so moving the panel by d and the offset by -d scrolls the content while
/// the window stays put.
/// </summary>
public class UIPanel : UIRect
{
    public delegate void OnClippingMoved(UIPanel panel);

    public OnClippingMoved onClipMove;
    public int depth;
    /// <summary>Centre (x, y) and size (z, w) of the clip window, as set in the prefab.</summary>
    public Vector4 baseClipRegion;

    private float mAlpha = 1f;
    private Vector2 mClipOffset;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            if (mClipOffset == value)
            {
                return;
            }
            mClipOffset = value;
            if (onClipMove != null)
            {
                onClipMove(this);
            }
        }
    }

    /// <summary>
    /// A new array each time: bottom-left, top-left, top-right, bottom-right of the clip window.
    /// </summary>
    public Vector3[] worldCorners
    {
        get
        {
            float x = mClipOffset.x + baseClipRegion.x;
            float y = mClipOffset.y + baseClipRegion.y;
            float hw = baseClipRegion.z * 0.5f;
            float hh = baseClipRegion.w * 0.5f;
            Transform t = transform;
            return new Vector3[]
            {
                t.TransformPoint(new Vector3(x - hw, y - hh, 0f)),
                t.TransformPoint(new Vector3(x - hw, y + hh, 0f)),
                t.TransformPoint(new Vector3(x + hw, y + hh, 0f)),
                t.TransformPoint(new Vector3(x + hw, y - hh, 0f)),
            };
        }
    }

    /// <summary>
    /// Nothing is drawn, so no widget has bounds to keep inside the window: nothing moves.
    /// </summary>
    public bool ConstrainTargetToBounds(Transform target, bool immediate)
    {
        return false;
    }

    public static int CompareFunc(UIPanel a, UIPanel b)
    {
        return a.depth.CompareTo(b.depth);
    }
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;

    /// <summary>
    /// UI units per screen pixel.
    /// </summary>
    public float pixelSizeAdjustment
    {
        get { return (float)manualHeight / Screen.height; }
    }
}
