// The UI panels that the game finds under UI_Root's anchors, and the lists that its prefabs hold in their scripts' Inspector fields (the prefabs are not in the repository).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Prefabs
{
    /// <summary>The fields and lists of the prefabs' scripts, as the Inspector wires them (run before Awake).</summary>
    public static readonly Dictionary<Type, Action<MonoBehaviour>> Wiring = new Dictionary<Type, Action<MonoBehaviour>>
    {
        { typeof(LoginAwardMamager), script => WireLoginAward((LoginAwardMamager)script) },
        { typeof(BattlePassReward), WirePassReward },
        { typeof(SaoDangManger), WireSweepResults },
        { typeof(SaoDangItem), WireSweepRow },
        { typeof(ShengJI), WireLevelUp },
    };

    /// <summary>Prefab objects (by name) that the Inspector sets otherwise than a new one: "already taken" marks and pop-up boxes start hidden.</summary>
    public static readonly Dictionary<string, Action<GameObject>> Contents = new Dictionary<string, Action<GameObject>>
    {
        { "Sprite_yijing", go => go.AddComponent<UISprite>().alpha = 0 },
        { "sp_yijing", go => go.AddComponent<UISprite>().alpha = 0 },
        { "SaleMode", go => go.SetActive(false) },
        // A lilian stage's chest: it plays its opening box (sibling MoveBox) under a hidden input mask.
        { "Sprite0", go => go.AddComponent<BoxMoveAnimator>().Mask = Hidden(go.transform.parent.Find("Mask").gameObject) },
    };

    /// <summary>The sign-in panel's tips box and its claim button.</summary>
    static void WireLoginAward(LoginAwardMamager manager)
    {
        Transform tips = manager.transform.Find("SignInShowTips");
        manager.showtips = tips.gameObject;
        manager.frame = tips.Find("Frame").gameObject;
        manager.btnQd = tips.Find("Button").gameObject;
        manager.showtipsLogo = tips.Find("Logo").GetComponent<UISprite>();
        manager.showtipsLabel1 = tips.Find("Label1").GetComponent<UILabel>();
        manager.showtipsLabel2 = tips.Find("Label2").GetComponent<UILabel>();
        manager.showtipsLabel3 = tips.Find("Label3").GetComponent<UILabel>();
        manager.showtipsAmount = tips.Find("Amount").GetComponent<UILabel>();
        manager.showtipsTimes = tips.Find("Times").GetComponent<UILabel>();
        manager.ShowtipsUiLabel3 = tips.Find("State").GetComponent<UILabel>();
        manager.showtips.SetActive(false);
    }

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
        // The card bag: its three tabs in one group with the bag tab on, and the fragment drop list with four rows in view.
        Transform charactar = center.Find("Charactar");
        charactar.gameObject.SetActive(false);
        foreach (string tab in new[] { "TabBtns/Bag", "TabBtns/PartCard", "TabBtns/Zhuling" })
        {
            charactar.Find(tab).GetComponent<UIToggle>().group = 12;
        }
        charactar.Find("TabBtns/Bag").GetComponent<UIToggle>().value = true;
        Transform drops = charactar.Find("Tab/PartCard/PartCardGet/ClipView");
        drops.Find("Panel").GetComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, 600f, 400f);
        drops.Find("Panel").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
        ((BoxCollider)drops.Find("Item").gameObject.collider).size = new Vector3(600f, 100f, 0f);
        // The friend tabs in one group; the friend, task and mail lists with their rows in view; the
        // notice panel's bag box, which shows only when the bag is full, hidden.
        Transform friend = Panel(center, "Friend");
        foreach (string tab in new[] { "TabBtns/Friend", "TabBtns/Stranger", "TabBtns/FriendReq", "TabBtns/FriendFind" })
        {
            friend.Find(tab).GetComponent<UIToggle>().group = 1;
        }
        foreach (string list in new[] { "Tab/Friend", "Tab/Stranger", "Tab/FriendReq" })
        {
            Rows(friend, list);
        }
        Transform task = Panel(center, "Task");
        foreach (string list in new[] { "Tab/MainTask", "Tab/DayTask", "Tab/Achieve", "Tab/Designation" })
        {
            Rows(task, list);
        }
        Rows(Panel(center, "Mail"), "ClipView");
        Panel(center, "Notice").Find("MyMsgBox").gameObject.SetActive(false);
        // The tower prize box: its view hides it only after a win, so it starts hidden.
        Panel(center, "Dup").Find("Tab/PataReward").gameObject.SetActive(false);
        // The talent screen's three tabs in one group, and the atlas's four country tabs in another.
        Tabs(Panel(center, "Valent"), 13, "TabBtns/Talent", "TabBtns/Bible", "TabBtns/Bag");
        Tabs(Panel(center, "Atlas"), 15, "TabBtns/btn1", "TabBtns/btn2", "TabBtns/btn3", "TabBtns/btn4");
        // The overlays that the arena, lilian and note ling screens open on demand start hidden.
        Overlays(Panel(center, "Challenge"), "Center/Rule", "Center/Ranking", "Center/Record", "Center/RoleDetail");
        Overlays(Panel(center, "Experience"), "Rule", "Reward");
        Overlays(Panel(center, "NoteLing"), "Tab/ComeCopy", "Tab/BackSprite");
        // The formation screen and its card bag carry the tags that the map's preload and the cards' drag look up.
        Transform embattle = Panel(center, "Embattle");
        embattle.gameObject.tag = "UiEmbattal";
        embattle.Find("Bag").gameObject.tag = "Bag";
        BuildStore(center.Find("Store").gameObject);
        BuildNewShop(center.Find("NewShop").gameObject);
    }

    /// <summary>
    /// The store's three tabs in one group. The recruit tab: the pick box (Mask) and the showcase
    /// (SpecialCard) start hidden, and the free-draw timers (StoreGetCardTime) write on the diamond
    /// and famous cards' time and cost labels.
    /// </summary>
    static void BuildStore(GameObject store)
    {
        store.SetActive(false);
        Tabs(store.transform, 18, "TabBtns/GetCard", "TabBtns/Prop", "TabBtns/Recharge");
        Transform tab = store.transform.Find("Tab/GetCard");
        tab.Find("Mask").gameObject.SetActive(false);
        tab.Find("SpecialCard").gameObject.SetActive(false);
        // The showcase's three tabs in one group; the props list, a window tall enough for all its rows.
        Tabs(tab.Find("SpecialCard"), 14, "TabBtns/Tab1", "TabBtns/Tab2", "TabBtns/Tab3");
        Rows(store.transform, "Tab/Prop/ClipView", 1400f);
        StoreGetCardTime time = tab.gameObject.AddComponent<StoreGetCardTime>();
        time.TimeLabel = tab.Find("Tab2/CardTexture/RefTime1").GetComponent<UILabel>();
        time.MengjiangCostLabel = tab.Find("Tab2/CardTexture/Cost").GetComponent<UILabel>();
        time.FamousTimeLabel = tab.Find("Tab3/CardTexture/Sprite/RefTime2").GetComponent<UILabel>();
        time.FamousCostLabel = tab.Find("Tab3/CardTexture/Sprite/Cost").GetComponent<UILabel>();
        time.SeFamousLabel = tab.Find("Mask/CardBuy/Tab1/BG1/Amount").GetComponent<UILabel>();
    }

    /// <summary>
    /// The exchange shops, their four tabs (Titles) in one group: each tab holds its goods (GoodItem,
    /// Main_main/Good0..) under its GoodManager, whose buy button Bnt sits in the tab's hidden tip box BuyTips.
    /// </summary>
    static void BuildNewShop(GameObject shop)
    {
        shop.SetActive(false);
        string[] tabs = { "GoldShop", "LilianShop", "WinShop", "FriendShop" };
        Tabs(shop.transform, 19, tabs.Select(tab => "Shopmanager/Titles/" + tab).ToArray());
        int[] slots = { 15, 6, 18, 18 };
        for (int t = 0; t < tabs.Length; t++)
        {
            Transform tab = shop.transform.Find("Shopmanager/Tab/" + tabs[t]);
            GameObject tips = tab.Find("BuyTips").gameObject;
            tips.SetActive(false);
            GoodManager manager = tab.gameObject.AddComponent<GoodManager>();
            manager.Bnt = tips.transform.Find("Bnt").GetComponent<UIButton>();
            manager.MoneyAmountLabel = tab.Find(tabs[t] == "FriendShop" ? "Gold_icon/Fiend_lab" : "Gold_icon/Shengdian_lab").GetComponent<UILabel>();
            UnityHost.Wire(manager);
            for (int i = 0; i < slots[t]; i++)
            {
                Transform good = tab.Find("Main_main/Good" + i);
                GoodItem item = good.gameObject.AddComponent<GoodItem>();
                item.GoodSprite = good.Find("GoodSprite").gameObject;
                item.BuyTipsShow = tips;
                item.Mask = tips.transform.Find("Mask").gameObject;
                item.BuyGoodName = tips.transform.Find("Name").GetComponent<UILabel>();
                item.BuyGoodDes = tips.transform.Find("Des").GetComponent<UILabel>();
                item.BuyLabel = tips.transform.Find("Price").GetComponent<UILabel>();
                UnityHost.Wire(item);
            }
        }
    }

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static Transform Panel(Transform anchor, string name)
    {
        Transform panel = anchor.Find(name);
        panel.gameObject.SetActive(false);
        return panel;
    }

    static void Overlays(Transform panel, params string[] paths)
    {
        foreach (string path in paths)
        {
            panel.Find(path).gameObject.SetActive(false);
        }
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

    /// <summary>A ClipView's clip window (a taller one keeps the same top edge), direction and row size, from which it counts the rows it lays out.</summary>
    static void Rows(Transform panel, string clipView, float height = 400f)
    {
        panel.Find(clipView + "/Panel").GetComponent<UIPanel>().baseClipRegion = new Vector4(0f, 200f - height / 2, 760f, height);
        panel.Find(clipView + "/Panel").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
        ((BoxCollider)panel.Find(clipView + "/Item").gameObject.collider).size = new Vector3(760f, 100f, 0f);
    }

    /// <summary>The ten-sweep results (on MapMessage): rows copied from an inactive row into SaoDangTenTime/Grid.</summary>
    static void WireSweepResults(MonoBehaviour script)
    {
        SaoDangManger panel = (SaoDangManger)script;
        panel.PaTransform = panel.transform.Find("SaoDangTenTime/Grid");
        panel.PreItem = panel.transform.Find("SaoDangTenTime/Row").gameObject;
        panel.PreItem.SetActive(false);
        panel.PreItem.AddComponent<SaoDangItem>();
    }

    /// <summary>A ten-sweep row: four reward slots (Item0..Item3, each a Sprite, Frame and Stone).</summary>
    static void WireSweepRow(MonoBehaviour script)
    {
        SaoDangItem row = (SaoDangItem)script;
        row.TenItems = Slots(row, 4).Select(item => item.gameObject).ToArray();
        row.TenSprites = Slots(row, 4).Select(item => item.Find("Sprite").GetComponent<UISprite>()).ToArray();
        row.TenFrames = Slots(row, 4).Select(item => item.Find("Frame").GetComponent<UISprite>()).ToArray();
        row.TenStones = Slots(row, 4).Select(item => item.Find("Stone").GetComponent<UISprite>()).ToArray();
    }

    /// <summary>The chapter chest panel: three reward slots (Item0..Item2, each a Sprite and a Label) and the chest sprite.</summary>
    static void WirePassReward(MonoBehaviour script)
    {
        BattlePassReward panel = (BattlePassReward)script;
        panel.ItemSprite = Slots(panel, 3).Select(item => item.Find("Sprite").GetComponent<UISprite>()).ToList();
        panel.ItemLabels = Slots(panel, 3).Select(item => item.Find("Label").GetComponent<UILabel>()).ToList();
    }

    /// <summary>The level-up popup's close button and its two arrows.</summary>
    static void WireLevelUp(MonoBehaviour script)
    {
        ShengJI popup = (ShengJI)script;
        popup.Button = popup.transform.Find("Button").gameObject;
        popup.Arrow1 = popup.transform.Find("Arrow1").gameObject;
        popup.Arrow2 = popup.transform.Find("Arrow2").gameObject;
    }

    static IEnumerable<Transform> Slots(MonoBehaviour script, int count)
    {
        return Enumerable.Range(0, count).Select(i => script.transform.Find("Item" + i));
    }
}
