// Stand-in for NGUI's NGUITools, NGUIMath and RealTime (NGUI is not here).
using UnityEngine;

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        SetActive(go, state, true);
    }

    public static void SetActive(GameObject go, bool state, bool compatibilityMode)
    {
        if (go != null)
        {
            go.SetActive(state);
        }
    }

    public static void SetActiveSelf(GameObject go, bool state)
    {
        go.SetActive(state);
    }

    public static bool GetActive(GameObject go)
    {
        return go != null && go.activeInHierarchy;
    }

    public static bool GetActive(Behaviour mb)
    {
        return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
    }

    /// <summary>
    /// The component on the object itself or the nearest ancestor; none is added.
    /// </summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
        {
            T comp = Find<T>(t.gameObject);
            if (comp != null)
            {
                return comp;
            }
        }
        return null;
    }

    public static T FindInParents<T>(Transform trans) where T : Component
    {
        return trans != null ? FindInParents<T>(trans.gameObject) : null;
    }

    /// <summary>
    /// A new empty child of parent, on its layer, at its origin.
    /// </summary>
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        go.layer = parent.layer;
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        return go;
    }

    /// <summary>
    /// A new child of parent carrying a new widget.
    /// </summary>
    public static T AddWidget<T>(GameObject parent) where T : UIWidget
    {
        GameObject go = AddChild(parent);
        go.name = typeof(T).Name;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// A GameObject leaves its parent at once, so a grid laid out this frame no longer counts it.
    /// </summary>
    public static void Destroy(Object obj)
    {
        GameObject go = obj as GameObject;
        if (go != null)
        {
            go.transform.parent = null;
        }
        Object.Destroy(obj);
    }

    /// <summary>
    /// Widgets look their panel up each time, so there is nothing to tell them.
    /// </summary>
    public static void MarkParentAsChanged(GameObject go)
    {
    }

    /// <summary>
    /// The component of type T already on the object, or null (nothing is added).
    /// </summary>
    internal static T Find<T>(GameObject go) where T : Component
    {
        T[] comps = go.GetComponents<T>();
        return comps.Length > 0 ? comps[0] : null;
    }
}

public static class NGUIMath
{
    /// <summary>
    /// Closes the gap to target by the share a spring of this strength covers in deltaTime.
    /// </summary>
    public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
    {
        return Vector3.Lerp(from, to, 1f - Mathf.Exp(-strength * deltaTime));
    }

    public static Quaternion SpringLerp(Quaternion from, Quaternion to, float strength, float deltaTime)
    {
        return Quaternion.Slerp(from, to, 1f - Mathf.Exp(-strength * deltaTime));
    }

    /// <summary>
    /// Slows velocity down by the spring's strength over deltaTime and returns the distance it
    /// covered meanwhile.
    /// </summary>
    public static Vector3 SpringDampen(ref Vector3 velocity, float strength, float deltaTime)
    {
        float keep = Mathf.Exp(-strength * deltaTime);
        Vector3 offset = velocity * ((1f - keep) / strength);
        velocity *= keep;
        return offset;
    }
}

/// <summary>
/// Time that Time.timeScale does not slow down.
/// </summary>
public static class RealTime
{
    public static float time
    {
        get { return Time.realtimeSinceStartup; }
    }

    public static float deltaTime
    {
        get { return Time.unscaledDeltaTime; }
    }
}
