/*
 * Lazily builds one boss health bar, a Progress, around the "BigBossBar" object found on the
 * center panel.
 */
using System;
using UnityEngine;
/// <summary>
/// 大Boss血条
/// </summary>
public class BigBossBar : Progress
{
    private static BigBossBar instance;
    public static BigBossBar Instance
    {
        get
        {
            if (instance == null)
            {
                // Created on first access only; later calls reuse the same instance.
                instance = new BigBossBar(UITool.FindUIGameObject("BigBossBar", UITool.PanelType.Center).gameObject);
            }
            return instance;
        }
    }
    private BigBossBar(GameObject go)
        : base(go)
    {
    }
}
