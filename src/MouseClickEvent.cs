/*
 * Plays the button sound on every NGUI click, then passes this GameObject to onClick if one is
 * set; Get returns the existing component or adds one.
 */
using UnityEngine;

public class MouseClickEvent : MonoBehaviour {

    public delegate void MouseClick(GameObject go);

    public MouseClick onClick;

    private GameObject mGO;

    void Awake()
    {
        mGO = gameObject;
    }

    void OnClick()
    {
		AudioTool.PlaySound("Ui_button.mp3");
		if(null != onClick)
        {
            onClick(mGO);
        }
    }

    public static MouseClickEvent Get(GameObject go)
    {
        MouseClickEvent mce = go.GetComponent<MouseClickEvent>();
        if(null == mce)
        {
            mce = go.AddComponent<MouseClickEvent>();
        }
        return mce;
    }
}
