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
    /// game, then reads one command a line: click PATH, type PATH TEXT, wait SECONDS, show, quit.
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
            while ((line = Console.ReadLine()) != null && GameHost.Execute(line.Trim(), Console.Out))
            {
            }
            Application.Quit();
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
        uiRoot = new GameObject("UI_Root");
        uiRoot.AddComponent<UIRoot>();
        uiRoot.AddComponent<AudioSource>();
        uiRoot.transform.Find("Camera").gameObject.AddComponent<UICamera>();
        Panels.Build(uiRoot);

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

    /// <summary>Each active label's path and text, and each active clickable path, under UI_Root.</summary>
    public static void Show(TextWriter output)
    {
        foreach (KeyValuePair<string, GameObject> item in Walk(uiRoot.transform, string.Empty))
        {
            UILabel label = (UILabel)item.Value.GetComponent(typeof(UILabel));
            if (label != null && !string.IsNullOrEmpty(label.text))
            {
                output.WriteLine("label " + item.Key + " = " + label.text.Replace("\n", "\\n"));
            }
            if (UICamera.IsClickable(item.Value))
            {
                output.WriteLine("click " + item.Key);
            }
        }
        output.WriteLine("--");
        output.Flush();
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
