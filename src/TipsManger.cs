/*
 * Provides press-and-hold tooltips. RegisterTips links a GameObject to a data object and an offset
 * and attaches down and up handlers, so pressing shows the shared TipsView and releasing closes
 * it. Instance is created lazily and builds that TipsView once.
 */
using UnityEngine;
using System.Collections.Generic;

public class TipsManger
{

    public TipsView tipsView;

    public TipsManger()
    {
        tipsPool = new Dictionary<GameObject, object>();
        tipslayerPool = new Dictionary<GameObject, Layer>();
        tipsPositionPool = new Dictionary<GameObject, Vector3>();
        tipsView = new TipsView();
        tipsView.initView();
    }

    public enum Layer
    {
        NORMAL = 0,
        BATTLE = 1,
        Titem = 2,
        ACTIVITY = 3,
        MAIL = 4,
    }
    /// <summary>
    /// Both dictionaries are keyed by the registered GameObject, and they are filled and cleared
    /// together.
    /// </summary>
    Dictionary<GameObject, object> tipsPool;
    Dictionary<GameObject, Layer> tipslayerPool;
    Dictionary<GameObject, Vector3> tipsPositionPool;

    private static TipsManger instance;
    public static TipsManger Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TipsManger();
            }
            return TipsManger.instance;
        }
    }

    public void RegisterTips(GameObject go, object vo, Vector3 postion = default(Vector3), Layer layer = Layer.NORMAL)
    {
        // A first registration attaches the handlers. A repeat registration only replaces the data
        // and offset, then refreshes the current tooltip at once through updateTips without
        // showing it.
        if (!tipsPool.ContainsKey(go) && !tipsPositionPool.ContainsKey(go))
        {
            tipsPool.Add(go, vo);
            tipsPositionPool.Add(go, postion);

            MouseDownEvent.Get(go).onDown = OnDownClick;
            MouseDownEvent.Get(go).onUP = OnUpClick;
        }
        else
        {
            tipsPool[go] = vo;
            tipsPositionPool[go] = postion;
            tipsView.updateTips(vo, go, postion);
        }
    }

    /// <summary>
    /// The data entry and offset are dropped and the handlers detached, so the next
    /// RegisterTips takes the first-registration branch and reattaches handlers.
    /// </summary>
    public void RemoveTips(GameObject go)
    {
        if (tipsPool.ContainsKey(go))
        {
            tipsPool.Remove(go);
        }
        tipsPositionPool.Remove(go);
        if (go.GetComponent<MouseDownEvent>() != null)
        {
            Object.DestroyImmediate((go.GetComponent<MouseDownEvent>()));
        }
    }

    public void closeTips()
    {
        tipsView.CloseTips();
    }
    private void OnDownClick(GameObject source)
    {
        // The source must still be registered, because the dictionary indexer throws
        // KeyNotFoundException otherwise. A missing offset falls back to zero.
        object obj = tipsPool[source];
        Vector3 distance = new Vector3(0, 0, 0);
        if (tipsPositionPool.ContainsKey(source))
        {
            distance = tipsPositionPool[source];
        }

        tipsView.showTips(obj, source, distance);
    }

    private void OnUpClick(GameObject source)
    {
        tipsView.CloseTips();
    }

}
