// The UI panels that the game finds under UI_Root's anchors (their prefabs are not in the repository): the contents that the code reads from them.
using UnityEngine;

public static class Prefabs
{
    /// <summary>Puts the panels, hidden, where UITool.FindUIGameObject looks for them first.</summary>
    public static void Build(GameObject uiRoot)
    {
        Transform center = uiRoot.transform.Find("Camera/CenterAnchor");
        // The guild inputs' hint texts: the views take a label still showing its hint for an empty input.
        Transform guild = Panel(center, "Guild");
        Hint(guild, "Tab/GuildList/CreateGuild/Input_Name/Label", "请输入公会名称");
        Hint(guild, "Tab/GuildList/CreateGuild/Input_Description/Label", "公会描述不超过15个字");
        Hint(guild, "Tab/GuildList/SearchGuild/Input_Search/Label", "请输入公会名称");
        Hint(guild, "Tab/Myguild/GuildDesSetting/Input_Description/Label", "公会描述不超过15个字");
        // Its two tab groups, each with its first tab on; the overlays that no tab hides start hidden.
        Tabs(guild, 16, "TabBtns/TabBtn1", "TabBtns/TabBtn2");
        Tabs(guild, 17, "Tab/Myguild/TabBtns/MyGuild", "Tab/Myguild/TabBtns/GuildStore", "Tab/Myguild/TabBtns/GuildSkill", "Tab/Myguild/TabBtns/GuildActivity", "Tab/Myguild/TabBtns/GuildMeber");
        guild.Find("Tab/Myguild/GuildContribution").gameObject.SetActive(false);
        guild.Find("Tab/Myguild/ActivityContent").gameObject.SetActive(false);
        // The guild, member and applicant lists: four rows in view.
        Rows(guild, "Tab/GuildList/GuildList/ClipView");
        Rows(guild, "Tab/Myguild/Member/ClipView");
        Rows(guild, "Tab/Myguild/EnrollCheck/ClipView");
    }

    static Transform Panel(Transform anchor, string name)
    {
        Transform panel = anchor.Find(name);
        panel.gameObject.SetActive(false);
        return panel;
    }

    static void Hint(Transform panel, string path, string text)
    {
        panel.Find(path).GetComponent<UILabel>().text = text;
    }

    static void Tabs(Transform panel, int group, params string[] toggles)
    {
        foreach (string path in toggles)
        {
            panel.Find(path).GetComponent<UIToggle>().group = group;
        }
        panel.Find(toggles[0]).GetComponent<UIToggle>().value = true;
    }

    /// <summary>A ClipView's clip window, direction and row size, from which it counts the rows it lays out.</summary>
    static void Rows(Transform panel, string clipView)
    {
        panel.Find(clipView + "/Panel").GetComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, 760f, 400f);
        panel.Find(clipView + "/Panel").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
        ((BoxCollider)panel.Find(clipView + "/Item").gameObject.collider).size = new Vector3(760f, 100f, 0f);
    }
}
