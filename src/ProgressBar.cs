/*
 * Single loading progress bar on the center panel that shows a random tip from a list and ignores
 * Show calls while it is already visible.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 进度条
/// <summary>
public class ProgressBar : Progress
{
    private static ProgressBar instance;
    public static ProgressBar Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ProgressBar(UITool.FindUIGameObject("ProgressBar",UITool.PanelType.Center).gameObject);
            }
            return instance;
        }
    }
    private List<string> _tips;
    public List<string> tips
    {
        set
        {
            _tips = value;
            if(tipsLabel!=null && _tips!=null && _tips.Count > 0)
            {
                // Random.Range with ints excludes the upper end, so three tips give index 0, 1 or
                // 2; a null or empty list leaves the label unchanged.
                tipsLabel.text = _tips[UnityEngine.Random.Range(0, _tips.Count)];
            }
        }
    }
    private int index;

    private string currUrl = string.Empty;

    private ProgressBar(GameObject go)
        : base(go)
    {

    }

    public override void Show()
    {
        if (isShow)
        {
            return;
        }
        base.Show();
    }

    private void HeroResLoaded(LoadHelper data)
    {

    }
}
