/*
 * Lets a grid item's sprite be dragged and dropped onto another grid cell. On press it records the
 * touch, builds a camera-facing plane through the hit point and disables its own collider. The
 * first drag shows target as a copy of source and moves it with the pointer. A release after a
 * drag calls Drop, which asks a GridDropEvent under the pointer whether to accept the item and
 * then hides the copy.
 */
using UnityEngine;

public class GridDragEvent : MonoBehaviour
{
    public delegate void GridStartDrag(MonoBehaviour source);
    public delegate void GridStopDrag(MonoBehaviour source, bool isDone);

    public GridStartDrag startDrag;
    public GridStopDrag stopDrag;

    public BaseItem item;
    public GridType type;
    public UISprite target;
    public UISprite source;

    Collider mCollider;
    Plane mPlane;
    Vector3 mLastPos;
    bool mPressed = false;
    int mTouchID;
    bool mStarted = false;
    Vector3 pos;

    public static GridDragEvent Get(GameObject go)
    {
        GridDragEvent dri = go.GetComponent<GridDragEvent>();
        if (null == dri)
        {
            dri = go.AddComponent<GridDragEvent>();
        }
        return dri;
    }

    void Start()
    {
        mCollider = collider;
        // target is the floating copy and starts hidden.
        target.cachedGameObject.SetActive(false);
    }

    void OnDrag(Vector2 delta)
    {
        if (mPressed && mTouchID == UICamera.currentTouchID &&
            enabled && target != null)
        {
            // A drag cancels the pending click.
            UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
            Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
            float dist = 0f;

            if (mPlane.Raycast(ray, out dist))
            {
                Vector3 currentPos = ray.GetPoint(dist);
                Vector3 offset = currentPos - mLastPos;
                mLastPos = currentPos;

                // The first hit only seeds mLastPos. Then the copy is shown at the source's
                // position with the source hidden, and its panel is raised one above the top depth
                // of UIManager's Second layer.
                if (!mStarted)
                {
                    mStarted = true;
                    offset = Vector3.zero;
                    pos = target.transform.localPosition;
                    target.cachedGameObject.SetActive(true);
                    source.enabled = false;
                    target.atlas = source.atlas;
                    target.spriteName = source.spriteName;
                    target.transform.position = source.transform.position;
                    target.panel.depth = UIManager.Instance.GetLayerTopDepth(UIManager.Layer.Second) + 1;
                    if(null != startDrag)
                    {
                        startDrag(this);
                    }
                }
                // Moves by the world offset between successive plane hits, so the copy keeps its
                // grab offset from the pointer.
                target.transform.position += offset;
            }
        }
    }

    void OnPress(bool pressed)
    {
        if (enabled && NGUITools.GetActive(gameObject) && target != null)
        {
            if (pressed)
            {
                if (!mPressed)
                {
                    mTouchID = UICamera.currentTouchID;
                    mPressed = true;
                    mStarted = false;
                    Transform trans = UICamera.currentCamera.transform;
                    mPlane = new Plane(trans.rotation * Vector3.back,UICamera.lastHit.point);
                    // With this collider off, the object under the pointer can be hit instead of
                    // this one, and Drop reads that hit at release.
                    mCollider.enabled = false;;
                }
            }
            else if (mPressed && mTouchID == UICamera.currentTouchID)
            {
                mPressed = false;
                mCollider.enabled = true;
                if (mStarted)
                {
                    Drop();
                }
            }
        }
    }

    void Drop()
    {
        Collider c = UICamera.lastHit.collider;
        GridDropEvent gde = null ;
        if(null != c)	gde = c.gameObject.GetComponent<GridDropEvent>();

        bool isEn = false;
        // With no GridDropEvent callback, or when the callback returns false, the source sprite is
        // shown again; stopDrag receives the result either way.
        if(null != gde && null != gde.callback)
        {
            isEn = gde.callback(item , gde.item);
        }

        if(!isEn)
        {
            source.enabled = true;
        }

        if(null != stopDrag)
        {
            stopDrag(this ,isEn);
        }

        target.cachedGameObject.SetActive(false);
    }
}
