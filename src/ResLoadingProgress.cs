/*
 * Lazily creates one resource-loading progress bar, a Progress, from the "ResLoading" object on
 * the center panel and reuses it afterwards.
 */
using System;
using UnityEngine;

/// <summary>
/// 进度条
/// <summary>
public class ResLoadingProgress : Progress
{
    private static ResLoadingProgress instance;
    public static ResLoadingProgress Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ResLoadingProgress(UITool.FindUIGameObject("ResLoading",UITool.PanelType.Center).gameObject);
            }
            return instance;
        }
    }
    private ResLoadingProgress(GameObject go)
        : base(go)
    {

    }

}
