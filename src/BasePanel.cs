/*
 * Wraps a GameObject as a panel group and makes sure the root carries a UIPanel. The constructor
 * gathers every UIPanel under it, including inactive ones, and sorts them. startDepth then
 * renumbers their depths as one consecutive block.
 */
using UnityEngine;
using System.Collections.Generic;

public class BasePanel : BaseView {

    List<UIPanel> panels;

    public BasePanel(GameObject go)
        : base(go)
    {

        UIPanel panel = go.GetComponent<UIPanel>();
        if (panel == null)
            panel = go.AddComponent<UIPanel>();
        // The result includes the root's own panel, added just above if missing.
        panels = new List<UIPanel>(go.GetComponentsInChildren<UIPanel>(true));
        panels.Sort(UIPanel.CompareFunc);
    }

    public int startDepth
    {
        get
        {
            if (panels.Count > 0)
                return panels[0].depth;
            return -1;
        }
        set
        {
            if (panels.Count > 0 && startDepth != value)
            {
                AdjustDepth(value);
            }
        }
    }

    public int endDepth
    {
        get
        {
            if (panels.Count > 0)
                return panels[panels.Count - 1].depth;
            return -1;
        }
    }

    protected override void InitStatic()
    {

    }

    /// <summary>
    /// Panels sharing a depth keep sharing one; each change of depth takes the next number. E.g.
    /// depths 3,3,5,9 with start 10 become 10,10,11,12.
    /// </summary>
    protected void AdjustDepth(int start)
    {
        if (panels.Count > 0)
        {
            int depth = panels[0].depth;
            for (int i = 0, count = panels.Count; i < count; i++)
            {
                UIPanel p = panels[i];
                if (p.depth == depth)
                {
                    p.depth = start;
                }
                else
                {
                    depth = p.depth;
                    p.depth = ++start;
                }
            }
        }
    }
}
