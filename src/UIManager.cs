/*
 * Tracks every open non-MainUI mediator, both in open order and by layer, and keeps UI state
 * consistent as they open and close. Registering a mediator can close others, sets its
 * lastMediator for back navigation, hides the main menu and chat and shows a mask. Unregistering
 * reopens that lastMediator and restores the main menu when nothing is left. Each layer owns a
 * depth band starting at ten times its enum index, used for the mask and for raising a panel to
 * the top of its layer.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;

public class UIManager
{
    private const int layerDepthStep = 10;
    private static UIManager instance;

    public static UIManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIManager();
            }
            return instance;
        }
    }
    //分类自动关闭界面需要
    public BaseMediator lastOpen;
    /// <summary>
    /// The mediator most recently removed by UnRegisterDisplay; RegisterDisplay compares it with
    /// lastOpen.
    /// </summary>
    public BaseMediator lastClose;

    /// <summary>
    /// 需要强制一个Layer类别上只显示一个UI
    /// </summary>
    private bool isOneDisplayPerLayer = true;

    private Dictionary<Layer, List<BaseMediator>> dicDisplayMediator;

    private List<BaseMediator> basicDisplayMediator;
    /// <summary>
    /// Open mediators in open order; the last entry is the newest.
    /// </summary>
    private List<BaseMediator> otherDisplayMediator;

    protected UIManager()
    {
        this.dicDisplayMediator = new Dictionary<Layer, List<BaseMediator>>();
        this.basicDisplayMediator = new List<BaseMediator>();
        this.otherDisplayMediator = new List<BaseMediator>();
    }
    public void UnRegisterAllDisplay(bool isIncludeMainUI = true)
    {
        // The loop only ends if clearing isOpen removes the mediator from this list, as
        // UnRegisterDisplay does.
        while (otherDisplayMediator.Count > 0)
        {
            otherDisplayMediator[0].isOpen = false;
        }
        if (isIncludeMainUI)
        {
            ShowMainUI(false);
        }
    }

    /// <summary>
    /// 关闭最后打开的界面，除Login外
    /// </summary>
    public bool UnRegisterLastDisplay(bool isClose = false)
    {
        // Returns true when a newest display exists and is not the login screen; isClose also
        // closes it.
        if (otherDisplayMediator.Count > 0 && otherDisplayMediator[otherDisplayMediator.Count - 1] != LoginMediator.Instance)
        {
            if (isClose)
            {
                otherDisplayMediator[otherDisplayMediator.Count - 1].isOpen = false;
            }
            return true;
        }
        return false;
    }
    public void UnRegisterLayerDisplay(Layer layer)
    {
        if (!dicDisplayMediator.ContainsKey(layer))
        {
            return;
        }
        List<BaseMediator> list = dicDisplayMediator[layer];
        while (list.Count > 0)
        {
            list[0].isOpen = false;
        }
    }

    public void RegisterMainUI(BaseMediator mediator)
    {
        if (basicDisplayMediator.Contains(mediator))
        {
            return;
        }
        basicDisplayMediator.Add(mediator);
    }

    public void ShowMainUI(bool isShow)
    {
        for (int i = 0, count = basicDisplayMediator.Count; i < count; i++)
        {
            basicDisplayMediator[i].isOpen = isShow;
        }
    }

    /// <summary>
    /// 注册 displaymediator 界面
    /// </summary>
    /// <param name="mediator"></param>
    /// <param name="recordLast">是否需要记录上次的界面</param>
    public void RegisterDisplay(BaseMediator mediator, bool recordLast = true)
    {

        if (mediator.uiLayer == Layer.MainUI)
        {
            return;
        }

        if (!otherDisplayMediator.Contains(mediator))
        {
            lastOpen = otherDisplayMediator.Count > 0 ? otherDisplayMediator[otherDisplayMediator.Count - 1] : null;
            if (!dicDisplayMediator.ContainsKey(mediator.uiLayer))
            {
                dicDisplayMediator.Add(mediator.uiLayer, new List<BaseMediator>());
            }
            // Any non-Fourth mediator closes every open display, on any layer, before it is added;
            // Fourth-layer mediators stack on top of the others.
            if (isOneDisplayPerLayer && mediator.uiLayer != Layer.Fourth)
            {
                UnRegisterAllDisplay(false);
            }
            otherDisplayMediator.Add(mediator);
            dicDisplayMediator[mediator.uiLayer].Add(mediator);

            if (recordLast)
            {
                // If the previous top is also the last closed mediator and sits on the same or a
                // lower layer, it becomes the back link, and closing the new mediator will reopen
                // it.
                if (this.lastOpen != null && this.lastOpen == this.lastClose)
                {
                    if (this.lastOpen.uiLayer <= mediator.uiLayer)
                    {
                        mediator.lastMediator = this.lastOpen;
                    }
                }
                else
                {
                    // No previous display, or a last closed mediator on a lower layer, clears the
                    // back link; otherwise any existing lastMediator is kept.
                    if (this.lastOpen == null)
                    {
                        mediator.lastMediator = null;
                    }
                    else
                    {
                        if (this.lastClose != null && this.lastClose.uiLayer < mediator.uiLayer)
                        {
                            mediator.lastMediator = null;
                        }
                    }
                }
            }
        }
        // Runs even when the mediator was already registered; the mask is shown at the MainUI
        // layer's top depth unless login or the pop box is open.
        if (otherDisplayMediator.Count > 0)
        {
            Facade.Instance.SendNotification("CLOSE_MAIN_MENU");
            Facade.Instance.SendNotification("CLOSE_CHAT");
            
            if (!LoginMediator.Instance.isOpen && !PopBoxMediator.Instance.isOpen)
            {
                UITool.ShowMask(true, GetLayerTopDepth(Layer.MainUI));
            }
        }
    }

    public void UnRegisterDisplay(BaseMediator mediator, bool recordLast = true)
    {
        if (mediator.uiLayer == Layer.MainUI)
        {
            return;
        }

        if (otherDisplayMediator.Contains(mediator))
        {
            otherDisplayMediator.Remove(mediator);
            dicDisplayMediator[mediator.uiLayer].Remove(mediator);

            if (recordLast)
            {
                if (mediator.lastMediator != null && mediator.uiLayer >= mediator.lastMediator.uiLayer)
                {
                    mediator.lastMediator.isOpen = true;
                }
            }

            this.lastClose = mediator;
        }
        // Once no display remains, the main menu returns and the mask is hidden, except when the
        // mediator being closed is the login screen.
        if (otherDisplayMediator.Count <= 0 && mediator != LoginMediator.Instance)
        {
            Facade.Instance.SendNotification("OPEN_MAIN_MENU");
            UITool.ShowMask(false, 0);
        }
    }
    public int GetLayerTopDepth(Layer layer)
    {
        // Starts at the layer band base, so Second (2) gives 20; when the layer has mediators, the
        // result is the endDepth of the last one after sorting, and the sort reorders the stored
        // list.
        int depth = layerDepthStep * (int)layer;
        if (dicDisplayMediator.ContainsKey(layer))
        {
            List<BaseMediator> list = dicDisplayMediator[layer];
            if (list.Count > 0)
            {
                list.Sort(BaseMediator.CompareFunc);
                int index = list.Count;
                depth = list[index - 1].endDepth;
            }
        }
        return depth;
    }
    /// <summary>
    /// 将一个界面设置为同Type最上层
    /// </summary>
    /// <param name="mediator"></param>
    public void SetToLayerTop(BaseMediator mediator)
    {
        if (!dicDisplayMediator.ContainsKey(mediator.uiLayer))
        {
            return;
        }
        List<BaseMediator> list = dicDisplayMediator[mediator.uiLayer];
        int currMaxDepth = layerDepthStep * (int)mediator.uiLayer;
        int count;
        if (list.Count > 0)
        {
            //排序
            list.Sort(BaseMediator.CompareFunc);
            count = list.Count;
            //如果已经是最上层了或同类界面只有1个
            if (list[count - 1] == mediator)
            {
                // Already last after sorting: it is only lifted to the band base if it has dropped
                // below it.
                if (mediator.startDepth < currMaxDepth)
                {
                    mediator.startDepth = currMaxDepth;
                }
                return;
            }
            int top = list[count - 1].endDepth;
            // Placed above the current top, then the whole layer is shifted so its first
            // startDepth equals the band base. With base 20, A at 20 and B at 25 ending at 28, A
            // moves to 29; if sorting then puts B first, the shift of 5 leaves B at 20 and A at
            // 24.
            mediator.startDepth = top + 1;
            //重新归置UI界面深度
            list.Sort(BaseMediator.CompareFunc);
            int bottom = list[0].startDepth;
            if (currMaxDepth == bottom)
            {
                return;
            }
            for (int i = 0; i < count; i++)
            {
                BaseMediator md = list[i];
                md.startDepth -= bottom - currMaxDepth;
            }
        }
    }

    /// <summary>
    /// Order matters: the int value sets the depth band, and the &lt;, &lt;= and &gt;= comparisons
    /// treat later members as higher.
    /// </summary>
    public enum Layer
    {
        MainUI,
        First,
        Second,
        Third,
        Fourth,
        HighTop,
        MessageBox,
        Message
    }
}
