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
