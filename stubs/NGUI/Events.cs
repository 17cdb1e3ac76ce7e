// Stand-in for NGUI's EventDelegate and UIEventListener (NGUI is not here).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// As NGUI serializes it: a callback into a MonoBehaviour is kept as its target and method name, so
/// that a copy (Instantiate) calls the copy's target; a callback into anything else is kept only
/// by this object, and a copy gets none.
/// </summary>
[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] private MonoBehaviour mTarget;
    [SerializeField] private string mMethodName;
    [System.NonSerialized] private Callback mCallback;

    private EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        mCallback = call;
        mTarget = call.Target as MonoBehaviour;
        mMethodName = mTarget != null ? call.Method.Name : null;
    }

    /// <summary>
    /// A delegate as a prefab stores it: a target behaviour and the name of its method.
    /// </summary>
    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    private Callback Get()
    {
        if (mCallback == null && mTarget != null)
        {
            MethodInfo method = mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            mCallback = (Callback)System.Delegate.CreateDelegate(typeof(Callback), mTarget, method);
        }
        return mCallback;
    }

    public void Execute()
    {
        Callback call = Get();
        if (call != null)
        {
            call();
        }
    }

    /// <summary>
    /// A callback already in the list is not added twice.
    /// </summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate del in list)
        {
            if (del.Get() == callback)
            {
                return del;
            }
        }
        EventDelegate added = new EventDelegate(callback);
        list.Add(added);
        return added;
    }

    /// <summary>
    /// Runs a copy of the list, so callbacks may change the list itself.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate del in list.ToArray())
        {
            del.Execute();
        }
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null)
        {
            onPress(gameObject, isPressed);
        }
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }
}
