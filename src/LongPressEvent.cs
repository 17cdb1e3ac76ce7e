/*
 * Calls onLongPress with param once a press on this object has been held for MIN_Time seconds of
 * real time. The component stays disabled, so Update does not run, except between a press and its
 * release or the firing.
 */
using UnityEngine;

public class LongPressEvent : MonoBehaviour
{
    public const float MIN_Time = 0.5f;

    public delegate void LongPress(object param);

    public LongPress onLongPress;
    public object param;

    private bool mPressed;
    private int mTouchID;

    private float startTime;

    public static LongPressEvent Get(GameObject go ,object param = null)
    {
        LongPressEvent lpe = go.GetComponent<LongPressEvent>();
        if(null == lpe)
        {
            lpe = go.AddComponent<LongPressEvent>();
        }
        // Each Get replaces param, using null when none is given.
        lpe.param = param;
        return lpe;
    }

    void Awake()
    {
        enabled = false;
        mPressed = false;
    }

    void Update()
    {
        // Disabling before the callback makes it fire only once per press; releasing the same
        // touch cancels it.
        if(mPressed && Time.realtimeSinceStartup - startTime >= MIN_Time)
        {
            enabled = false;
            if(null != onLongPress)
            {
                onLongPress(param);
            }
        }
    }

    void OnPress(bool pressed)
    {
        if (NGUITools.GetActive(gameObject))
        {
            if (pressed)
            {
                if (!mPressed)
                {
                    mTouchID = UICamera.currentTouchID;
                    mPressed = true;
                    startTime = Time.realtimeSinceStartup;
                    enabled = true;
                }
            }
            else if (mPressed && mTouchID == UICamera.currentTouchID)
            {
                mPressed = false;
                enabled = false;
            }
        }
    }
}
