using UnityEngine;

/// <summary>
/// Debug output, one channel per developer. Print writes to the on-screen debug panel only, since
/// it runs inside the Unity log callback.
/// </summary>
public static class Log
{
    public static void Cly(object message, string tag = null)
    {
        Debug.Log("[Cly]" + tag + message);
    }

    public static void Wsy(string message)
    {
        Debug.Log("[Wsy]" + message);
    }

    public static void Cyd(string message)
    {
        Debug.Log("[Cyd]" + message);
    }

    public static void Fenmetro(string message)
    {
        Debug.Log("[Fenmetro]" + message);
    }

    public static void Print(string message)
    {
        if (UITool.panel != null)
        {
            UITool.panel.AddLog(message);
        }
    }
}
