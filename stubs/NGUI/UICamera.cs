// Stand-in for NGUI's UICamera, the input dispatcher; also the host's tap, drag and type entries (NGUI is not here).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Input arrives from the host, not from a device: Tap, Drag and Type act on a given object as a
/// finger would on its collider, sending NGUI's messages to the object's MonoBehaviours with the
/// statics below describing the touch while the handlers run.
/// </summary>
public class UICamera : MonoBehaviour
{
    public enum ClickNotification
    {
        None,
        Always,
        BasedOnDelta,
    }

    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 totalDelta;
        public ClickNotification clickNotification = ClickNotification.Always;
    }

    public delegate void OnScreenResize();

    public static OnScreenResize onScreenResize;
    public static MouseOrTouch currentTouch;
    public static int currentTouchID = -100;
    public static Camera currentCamera;
    public static GameObject hoveredObject;
    public static GameObject selectedObject;
    public static RaycastHit lastHit;
    public static Vector3 lastWorldPosition;

    private static List<UICamera> list = new List<UICamera>();

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    /// <summary>
    /// Press and release over go: OnPress(true), OnPress(false), then OnClick unless the press
    /// turned the click off. Nothing happens if go is inactive or its collider is off.
    /// </summary>
    public static void Tap(GameObject go)
    {
        if (!IsHit(go))
        {
            return;
        }
        Press(go);
        Input.Click(go.collider);
        Notify(go, "OnPress", false);
        if (currentTouch.clickNotification != ClickNotification.None)
        {
            Notify(go, "OnClick", null);
        }
        Release();
    }

    /// <summary>
    /// Press on from, drag to over to, release there: OnPress(true), OnDragStart, OnDrag(delta)
    /// and OnDragEnd to from, OnDrop(from) to to, then OnPress(false) to from, with hoveredObject
    /// and lastHit on to from the drag's end.
    /// </summary>
    public static void Drag(GameObject from, GameObject to)
    {
        if (!IsHit(from))
        {
            return;
        }
        Press(from);
        Vector2 end = ScreenPos(to);
        Vector2 delta = end - currentTouch.pos;
        currentTouch.pos = end;
        currentTouch.totalDelta = delta;
        Notify(from, "OnDragStart", null);
        Notify(from, "OnDrag", delta);
        Hit(to);
        Notify(from, "OnDragEnd", null);
        Notify(to, "OnDrop", from);
        Notify(from, "OnPress", false);
        Release();
    }

    /// <summary>
    /// Taps the input on go, then types text into it in place of what it held; a slider's thumb is
    /// dragged to the value that the text gives (0 to 1).
    /// </summary>
    public static void Type(GameObject go, string text)
    {
        UISlider slider = (UISlider)go.GetComponent(typeof(UISlider));
        if (slider != null)
        {
            try
            {
                slider.value = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (System.Exception e)
            {
                Debug.LogException(e, slider);
            }
            return;
        }
        Tap(go);
        go.GetComponent<UIInput>().Type(text);
    }

    /// <summary>
    /// Whether a tap on go reaches something: a UIButton, a UIToggle, a UIEventListener with a
    /// delegate, or a MonoBehaviour with its own OnClick or OnPress.
    /// </summary>
    public static bool IsClickable(GameObject go)
    {
        if (!IsHit(go))
        {
            return false;
        }
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            UIEventListener listener = mb as UIEventListener;
            if (listener != null ? listener.onClick != null || listener.onPress != null
                : !(mb is UIDragScrollView) && (Messages.Find(mb.GetType(), "OnClick").Length > 0
                    || Messages.Find(mb.GetType(), "OnPress").Length > 0))
            {
                return true;
            }
        }
        return false;
    }

    static bool IsHit(GameObject go)
    {
        Collider c = NGUITools.Find<Collider>(go);
        return NGUITools.GetActive(go) && (c == null || c.enabled);
    }

    static void Press(GameObject go)
    {
        UICamera cam = list.Count > 0 ? list[0] : null;
        foreach (UICamera c in list)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (t == c.transform)
                {
                    cam = c;
                }
            }
        }
        currentCamera = cam != null ? cam.GetComponent<Camera>() : null;
        currentTouchID = -1;
        currentTouch = new MouseOrTouch();
        currentTouch.pos = ScreenPos(go);
        selectedObject = go;
        Hit(go);
        Notify(go, "OnPress", true);
    }

    static void Release()
    {
        currentTouch = null;
        currentTouchID = -100;
    }

    /// <summary>
    /// The finger is over go: what it hit is go's collider (one is added if the scene lacks it).
    /// </summary>
    static void Hit(GameObject go)
    {
        hoveredObject = go;
        lastWorldPosition = go.transform.position;
        lastHit = new RaycastHit(go.transform.position, go.collider);
    }

    static Vector2 ScreenPos(GameObject go)
    {
        return currentCamera != null ? (Vector2)currentCamera.WorldToScreenPoint(go.transform.position) : Vector2.zero;
    }

    /// <summary>
    /// SendMessage logs a handler's exception, as Unity does, and the tap goes on.
    /// </summary>
    static void Notify(GameObject go, string message, object arg)
    {
        if (NGUITools.GetActive(go))
        {
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
