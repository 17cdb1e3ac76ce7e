// The host's part: what Unity, its scenes and the Inspector would do, around the game's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Starts the server stand-in (unless the caller runs it: --no-server), the start scene and the
    /// game, then reads one command a line: click PATH, type PATH TEXT, key NAME, wait SECONDS, show, quit.
    /// </summary>
    public static int Main(string[] args)
    {
        bool server = !args.Contains("--no-server");
        if (server)
        {
            GameServer.Server.Start();
        }
        try
        {
            GameHost.Start();
            string line;
            while (!UnityHost.HasQuit && (line = Console.ReadLine()) != null && GameHost.Execute(line.Trim(), Console.Out))
            {
            }
            if (UnityHost.HasQuit)
            {
                Console.WriteLine("the game has quit");
            }
            else
            {
                Application.Quit();
            }
        }
        finally
        {
            if (server)
            {
                GameServer.Server.Stop();
            }
        }
        return 0;
    }
}

public static class GameHost
{
    /// <summary>Time that a click or a typed text is given to take effect.</summary>
    public const float StepSeconds = 1f;

    public static GameObject uiRoot;

    /// <summary>The start scene as the Inspector sets it up, then the first seconds of the game.</summary>
    public static void Start()
    {
        UnityHost.SetScenes(Scenes.Table);
        UnityHost.SetPrefabs(Scenes.Prefabs);
        UnityHost.SetWiring(Prefabs.Wiring.Concat(Scenes.Wiring).ToDictionary(pair => pair.Key, pair => pair.Value));
        UnityHost.SetContents(Prefabs.Contents);
        uiRoot = new GameObject("UI_Root");
        uiRoot.AddComponent<UIRoot>();
        uiRoot.AddComponent<AudioSource>();
        uiRoot.transform.Find("Camera").gameObject.AddComponent<UICamera>();
        // The popups and bars that the start scene holds hidden under the Center anchor.
        foreach (string view in new[] { "MsgBox", "TipsBox", "ShareLoginBox", "Tips", "ProgressBar", "BigBossBar", "ResLoading", "LevelUp" })
        {
            uiRoot.transform.Find("Camera/CenterAnchor/" + view).gameObject.SetActive(false);
        }
        Prefabs.Build(uiRoot);
        Effects.Build(uiRoot.transform.Find("Main").gameObject);

        GameObject start = new GameObject("GameStart");
        start.SetActive(false);
        start.AddComponent<AudioSource>();
        GameStart gameStart = start.AddComponent<GameStart>();
        gameStart.loginPrefab = (GameObject)Resources.Load("UI/Login");
        start.SetActive(true);
        UnityHost.Run(3f);
    }

    /// <summary>Runs one input line; false when the game should end.</summary>
    public static bool Execute(string line, TextWriter output)
    {
        string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
        {
            return true;
        }
        switch (parts[0])
        {
            case "click":
            case "type":
                if (parts.Length > 1 && parts[1].StartsWith("GUI/"))
                {
                    // A button's text may hold spaces: the rest of a click line is its path.
                    string control = parts[0] == "click" ? line.Substring(parts[0].Length).Trim() : parts[1];
                    if (!UnityHost.UseGUI(control, parts[0] == "type" ? (parts.Length > 2 ? parts[2] : string.Empty) : null))
                    {
                        output.WriteLine("not found: " + control);
                    }
                    UnityHost.Run(StepSeconds);
                    break;
                }
                GameObject target = Find(parts.Length > 1 ? parts[1] : string.Empty, output);
                if (target == null)
                {
                    break;
                }
                if (parts[0] == "click")
                {
                    UICamera.Tap(target);
                }
                else
                {
                    UICamera.Type(target, parts.Length > 2 ? parts[2] : string.Empty);
                }
                UnityHost.Run(StepSeconds);
                break;
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), parts[1]));
                UnityHost.Run(StepSeconds);
                break;
            case "wait":
                UnityHost.Run(float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "show":
                Show(output);
                break;
            case "quit":
                return false;
            default:
                output.WriteLine("unknown command: " + parts[0]);
                break;
        }
        return true;
    }

    /// <summary>
    /// Each active label's path and text, and each active clickable path, under UI_Root and a scene's own UI root;
    /// then each active object right under another scene root (the hub map's hints, such as MainScene/NewGuide0).
    /// </summary>
    public static void Show(TextWriter output)
    {
        foreach (KeyValuePair<string, GameObject> item in Walk(uiRoot.transform, string.Empty).Concat(SceneUi().SelectMany(root => Walk(root.transform, root.name + "/"))))
        {
            UILabel label = (UILabel)item.Value.GetComponent(typeof(UILabel));
            if (label != null && !string.IsNullOrEmpty(label.text) && Visible(label.transform))
            {
                output.WriteLine("label " + item.Key + " = " + label.text.Replace("\n", "\\n"));
            }
            if (UICamera.IsClickable(item.Value))
            {
                output.WriteLine("click " + item.Key);
            }
        }
        foreach (GameObject root in UnityHost.Roots.Where(root => root.activeSelf && root.GetComponent(typeof(UIRoot)) == null))
        {
            foreach (KeyValuePair<string, GameObject> item in Walk(root.transform, root.name + "/").Where(item => item.Value.transform.parent == root.transform))
            {
                output.WriteLine("object " + item.Key);
            }
        }
        foreach (string control in UnityHost.GUIControls)
        {
            output.WriteLine("click " + control);
        }
        output.WriteLine("--");
        output.Flush();
    }

    /// <summary>A faded widget or panel (alpha 0) hides what is under it.</summary>
    static bool Visible(Transform t)
    {
        for (; t != null; t = t.parent)
        {
            if (t.GetComponents<UIRect>().Any(rect => rect.alpha <= 0f))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>The active UI roots (UIRoot) that a scene holds besides UI_Root, such as the Fight scene's FightUI.</summary>
    static IEnumerable<GameObject> SceneUi()
    {
        return UnityHost.Roots.Where(root => root != uiRoot && root.activeSelf && root.GetComponent(typeof(UIRoot)) != null);
    }

    /// <summary>Active objects under the parent with their paths; a repeated name gets #n (n from 2).</summary>
    static IEnumerable<KeyValuePair<string, GameObject>> Walk(Transform parent, string path)
    {
        Dictionary<string, int> seen = new Dictionary<string, int>();
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            seen[child.name] = seen.TryGetValue(child.name, out int count) ? count + 1 : 1;
            string childPath = path + child.name + (seen[child.name] > 1 ? "#" + seen[child.name] : string.Empty);
            yield return new KeyValuePair<string, GameObject>(childPath, child.gameObject);
            foreach (KeyValuePair<string, GameObject> item in Walk(child, childPath + "/"))
            {
                yield return item;
            }
        }
    }

    /// <summary>A path under UI_Root, or from a scene root (such as MainScene/Btn0, the hub map's buildings).</summary>
    static GameObject Find(string path, TextWriter output)
    {
        foreach (KeyValuePair<string, GameObject> item in Walk(uiRoot.transform, string.Empty).Concat(UnityHost.Roots.SelectMany(root => Walk(root.transform, root.name + "/"))))
        {
            if (item.Key == path)
            {
                return item.Value;
            }
        }
        output.WriteLine("not found: " + path);
        return null;
    }
}
