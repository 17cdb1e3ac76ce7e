// The UI panels' Inspector wiring that no code sets (the prefabs are not here), on UI_Root of the start scene.
using UnityEngine;

public static class Panels
{
    /// <summary>Puts the wired parts of the panels in place before the game opens them; the panels start hidden.</summary>
    public static void Build(GameObject uiRoot)
    {
        // The friend panel's tab buttons are one toggle group, as tabs are.
        Transform friend = Hidden(uiRoot, "Camera/CenterAnchor/Friend");
        Group(friend, 1, "TabBtns/Friend", "TabBtns/Stranger", "TabBtns/FriendReq", "TabBtns/FriendFind");
        Rows(friend, "Tab/Friend", "Tab/Stranger", "Tab/FriendReq");
        Rows(Hidden(uiRoot, "Camera/CenterAnchor/Task"), "Tab/MainTask", "Tab/DayTask", "Tab/Achieve", "Tab/Designation");
        Rows(Hidden(uiRoot, "Camera/CenterAnchor/Mail"), "ClipView");
        // The mail and notice panel's bag box shows only when the bag is full.
        Transform notice = Hidden(uiRoot, "Camera/CenterAnchor/Notice");
        notice.Find("MyMsgBox").gameObject.SetActive(false);
    }

    static Transform Hidden(GameObject uiRoot, string path)
    {
        Transform panel = uiRoot.transform.Find(path);
        panel.gameObject.SetActive(false);
        return panel;
    }

    /// <summary>Each list's clip window, direction and row size, from which its ClipView counts the rows it lays out.</summary>
    static void Rows(Transform panel, params string[] clipViews)
    {
        foreach (string path in clipViews)
        {
            panel.Find(path + "/Panel").GetComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, 760f, 400f);
            panel.Find(path + "/Panel").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
            ((BoxCollider)panel.Find(path + "/Item").gameObject.collider).size = new Vector3(760f, 100f, 0f);
        }
    }

    static void Group(Transform panel, int group, params string[] paths)
    {
        foreach (string path in paths)
        {
            panel.Find(path).gameObject.AddComponent<UIToggle>().group = group;
        }
    }
}
