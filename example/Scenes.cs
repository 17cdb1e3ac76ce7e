// The scenes that the game loads (not in the repository): the objects each one holds, as the Inspector wires them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes
{
    public static readonly Dictionary<string, Action> Table = new Dictionary<string, Action>
    {
        { SceneControl.SCENE_LOAD, () => { } },
        { SceneControl.SCENE_MAIN, BuildMain },
        { SceneControl.SCENE_FIGHT, () => { } },
    };

    /// <summary>The GameObject fields of the prefabs' scripts, as the Inspector wires them (run before Awake).</summary>
    public static readonly Dictionary<Type, Action<MonoBehaviour>> Wiring = new Dictionary<Type, Action<MonoBehaviour>>
    {
        { typeof(LoginAwardMamager), script => WireLoginAward((LoginAwardMamager)script) },
    };

    /// <summary>Prefab objects (by name) that the Inspector sets otherwise than a new one: "already taken" marks and pop-up boxes start hidden.</summary>
    public static readonly Dictionary<string, Action<GameObject>> Contents = new Dictionary<string, Action<GameObject>>
    {
        { "Sprite_yijing", go => go.AddComponent<UISprite>().alpha = 0 },
        { "sp_yijing", go => go.AddComponent<UISprite>().alpha = 0 },
        { "SaleMode", go => go.SetActive(false) },
    };

    /// <summary>The sign-in panel's tips box and its claim button.</summary>
    static void WireLoginAward(LoginAwardMamager manager)
    {
        Transform tips = manager.transform.Find("SignInShowTips");
        manager.showtips = tips.gameObject;
        manager.frame = tips.Find("Frame").gameObject;
        manager.btnQd = tips.Find("Button").gameObject;
        manager.showtipsLogo = Child(manager.showtips, "Logo").AddComponent<UISprite>();
        manager.showtipsLabel1 = Child(manager.showtips, "Label1").AddComponent<UILabel>();
        manager.showtipsLabel2 = Child(manager.showtips, "Label2").AddComponent<UILabel>();
        manager.showtipsLabel3 = Child(manager.showtips, "Label3").AddComponent<UILabel>();
        manager.showtipsAmount = Child(manager.showtips, "Amount").AddComponent<UILabel>();
        manager.showtipsTimes = Child(manager.showtips, "Times").AddComponent<UILabel>();
        manager.ShowtipsUiLabel3 = Child(manager.showtips, "State").AddComponent<UILabel>();
        manager.showtips.SetActive(false);
    }

    /// <summary>The hub map: MainSceneManager with its thirteen buildings (Btn0..Btn12, each with its news Sprite).</summary>
    static void BuildMain()
    {
        GameObject scene = new GameObject("MainScene");
        scene.SetActive(false);
        MainSceneManager manager = scene.AddComponent<MainSceneManager>();
        manager.MainSenceCamera = Child(scene, "Camera");
        manager.GuideList = Children(scene, "Guide", 2);
        manager.GuidelistLabels = new[] { manager.GuideList[0].GetComponent<UILabel>() };
        manager.Sprites = Children(scene, "Btn", 13).Select(button => Child(button, "Sprite").GetComponent<UISprite>()).ToArray();
        manager.newGuideList = Children(scene, "NewGuide", 6);
        manager.Effect = Child(scene, "Effect");
        manager.Map = Child(scene, "Map").GetComponent<DragRotationObject>();
        scene.SetActive(true);
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static GameObject[] Children(GameObject parent, string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => Child(parent, name + i)).ToArray();
    }
}
