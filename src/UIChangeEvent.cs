/*
 * Bridges NGUI's onChange and onFinished event lists to an ObjectDelegate that receives a stored
 * param. A GameObject holds one instance, and each Add overwrites its callBack and param, so every
 * list registered through it calls the latest callback with the latest param.
 */
using UnityEngine;

public class UIChangeEvent : MonoBehaviour
{
    public ObjectDelegate callBack;
    private object param;

    public static UIChangeEvent Get(GameObject go)
    {
        UIChangeEvent change = go.GetComponent<UIChangeEvent>();
        if (null == change)
        {
            change = go.AddComponent<UIChangeEvent>();
        }
        return change;
    }

    public static void Add(UISlider target, ObjectDelegate callBack , object param = null)
    {
        UIChangeEvent change = Get(target.gameObject);
        change.callBack = callBack;
        change.param = param;
        EventDelegate.Add(target.onChange, change.OnChange);
    }

    public static void Add(UIToggle target , ObjectDelegate callBack ,object param = null)
    {
		AudioTool.PlaySound("Ui_button.mp3");
		UIChangeEvent change = Get(target.gameObject);
        change.callBack = callBack;
        change.param = param;
        EventDelegate.Add(target.onChange, change.OnChange);
    }

    public static void Add(UITweener target,ObjectDelegate callBack ,object param = null)
    {
        UIChangeEvent change = Get(target.gameObject);
        change.callBack = callBack;
        change.param = param;
        EventDelegate.Add(target.onFinished, change.OnChange);
    }

    public void OnChange()
    {
        // Does nothing when no callback is set.
        if(null != callBack)
            callBack(param);
    }
}
