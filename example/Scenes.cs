// The scenes that the game loads (not in the repository): the objects each one holds, as the Inspector wires them.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
    public static readonly Dictionary<string, Action> Table = new Dictionary<string, Action>
    {
        { SceneControl.SCENE_LOAD, () => { } },
        { SceneControl.SCENE_MAIN, BuildMain },
        { SceneControl.SCENE_FIGHT, () => { } },
    };

    static void BuildMain()
    {
        new GameObject("MainScene").AddComponent<MainSceneManager>();
    }
}
