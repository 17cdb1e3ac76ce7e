using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Resources under two roots. A key such as "Res/Xml/ServerList.xml" is read from dataPath + key
/// when that file exists, otherwise from netDataPath + key; each loaded WWW is kept under its key
/// until it is removed. Loads run one at a time, Immediate ones first. dataPath also holds the
/// cache files that ReadFromLocal and SaveToLocal work on.
/// </summary>
public class ResManager : MonoBehaviour
{
    public enum LoadPriority
    {
        Normal,
        Immediate
    }

    public static class RES_TYPE
    {
        public const LoadResType INSIDE = LoadResType.local;
    }

    private static ResManager instance;
    public static ResManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("ResManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<ResManager>();
            }
            return instance;
        }
    }

    public string dataPath { get; private set; }
    public string netDataPath { get; set; }

    private Dictionary<string, WWW> loadedRes = new Dictionary<string, WWW>();
    private Dictionary<string, List<Action<LoadHelper>>> waitingRes = new Dictionary<string, List<Action<LoadHelper>>>();
    private List<string> loadQueue = new List<string>();
    private bool isLoading;

    public void InitPath(string dataPath, string netDataPath)
    {
        this.dataPath = dataPath;
        this.netDataPath = netDataPath;
    }

    public bool ReadFromLocal(out byte[] bytes, string path)
    {
        bytes = null;
        if (!File.Exists(dataPath + path))
        {
            return false;
        }
        bytes = File.ReadAllBytes(dataPath + path);
        return true;
    }

    public void SaveToLocal(byte[] bytes, string path)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(dataPath + path));
        File.WriteAllBytes(dataPath + path, bytes);
    }

    /// <summary>
    /// The hero prefab from Resources when it is built in (answered at once), otherwise from its
    /// bundle. Returns whether it was built in.
    /// </summary>
    public bool getHeorRes(string cardId, Action<LoadHelper> callBack)
    {
        GameObject prefab = Resources.Load(Config.GetHeroResourcePath(cardId)) as GameObject;
        if (prefab == null)
        {
            GetRes(Config.GetHeroPath(cardId), callBack);
            return false;
        }
        LoadHelper data = new LoadHelper();
        data.Url = Config.GetHeroResourcePath(cardId);
        data.gameObj = prefab;
        data.resType = LoadResType.local;
        callBack(data);
        return true;
    }

    /// <summary>
    /// Calls back once: at once when the key is loaded, otherwise when its load ends. A failed
    /// load is not kept, so the next request tries again.
    /// </summary>
    public void GetRes(string path, Action<LoadHelper> callBack, LoadPriority priority = LoadPriority.Normal)
    {
        if (loadedRes.ContainsKey(path))
        {
            callBack(NewHelper(path, loadedRes[path]));
            return;
        }
        if (!waitingRes.ContainsKey(path))
        {
            waitingRes.Add(path, new List<Action<LoadHelper>>());
            loadQueue.Add(path);
        }
        waitingRes[path].Add(callBack);
        // An Immediate request moves its key, if not yet loading, to the front of the queue.
        if (priority == LoadPriority.Immediate && loadQueue.Remove(path))
        {
            loadQueue.Insert(0, path);
        }
        if (!isLoading)
        {
            StartCoroutine(LoadQueue());
        }
    }

    public WWW GetRes(string path)
    {
        return loadedRes[path];
    }

    public bool ContainsRes(string path)
    {
        return loadedRes.ContainsKey(path);
    }

    public void RemoveRes(string[] paths)
    {
        foreach (string path in paths)
        {
            if (loadedRes.ContainsKey(path))
            {
                Unload(path);
            }
        }
    }

    public void RemoveAllRes(List<string> keepList)
    {
        foreach (string path in new List<string>(loadedRes.Keys))
        {
            if (!keepList.Contains(path))
            {
                Unload(path);
            }
        }
    }

    /// <summary>
    /// Bundles (the .u32 files) are unloaded as well, keeping what was already made from them.
    /// </summary>
    private void Unload(string path)
    {
        if (path.EndsWith(".u32") && loadedRes[path].assetBundle != null)
        {
            loadedRes[path].assetBundle.Unload(false);
        }
        loadedRes.Remove(path);
    }

    private IEnumerator LoadQueue()
    {
        isLoading = true;
        // A callback that throws ends this run; the next GetRes starts a new one.
        try
        {
            while (loadQueue.Count > 0)
            {
                string path = loadQueue[0];
                loadQueue.RemoveAt(0);
                WWW www = new WWW(File.Exists(dataPath + path) ? "file://" + dataPath + path : netDataPath + path);
                yield return www;

                LoadHelper data = NewHelper(path, www);
                if (!data.loadError)
                {
                    loadedRes[path] = www;
                }
                List<Action<LoadHelper>> callBacks = waitingRes[path];
                waitingRes.Remove(path);
                foreach (Action<LoadHelper> callBack in callBacks)
                {
                    callBack(data);
                }
            }
        }
        finally
        {
            isLoading = false;
        }
    }

    private LoadHelper NewHelper(string path, WWW www)
    {
        LoadHelper data = new LoadHelper();
        data.Url = path;
        data.www = www;
        data.resType = LoadResType.www;
        data.loadError = !string.IsNullOrEmpty(www.error);
        return data;
    }
}
