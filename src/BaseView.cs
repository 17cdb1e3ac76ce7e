/*
 * Base wrapper for a GameObject. The constructor stores the object and its transform, then runs
 * the subclass hooks InitStatic and AddEvent in that order. Setting show changes activity only
 * when it differs from activeSelf.
 */
using UnityEngine;

public abstract class BaseView {

    protected abstract void InitStatic();

    protected GameObject mGO;
    protected Transform mTrans;

    public GameObject cachedGO { get { return mGO; } }
    public Transform cachedTrans { get { return mTrans; } }

    public bool show
    {
        get { return mGO.activeSelf; }
        set
        {
            if (show != value)
            {
                Show(value);
            }
        }
    }

    public BaseView(GameObject go)
    {
        InitStatic(go);
    }

    public virtual void Show(bool isShow)
    {
        NGUITools.SetActive(mGO, isShow);
    }

    /// <summary>
    /// Calling this again rebinds to another GameObject and reruns both hooks on it.
    /// </summary>
    public void InitStatic(GameObject go)
    {

        mGO = go;
        mTrans = go.transform;

        InitStatic();
        AddEvent();
    }

    protected virtual void AddEvent()
    {
    }
}
