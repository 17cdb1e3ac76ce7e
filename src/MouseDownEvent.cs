/*
 * Forwards NGUI press events: a press calls onDown and a release calls onUP, each with this
 * GameObject and only if set. Touch IDs are not checked, so every touch's press and release is
 * forwarded.
 */
using UnityEngine;

public class MouseDownEvent : MonoBehaviour
{
    public delegate void MouseDown(GameObject go);
    public delegate void MouseUP(GameObject go);

    public MouseDown onDown;
    public MouseUP onUP;

    private GameObject mGO;
	
	void Awake()
    {
        mGO = gameObject;
    }

    void OnPress(bool pressed)
    {
        if(null != onDown)
        {
            if(pressed)
            {
                onDown(mGO);
            }
        }

        if(null != onUP)
        {
            if(!pressed)
            {
                onUP(mGO);
            }
        }
    }

    public static MouseDownEvent Get(GameObject go)
    {
        MouseDownEvent mde = go.GetComponent<MouseDownEvent>();
        if(null == mde)
        {
            mde = go.AddComponent<MouseDownEvent>();
        }
        return mde;
    }
}
