using System;

public static class ResTool
{
    /// <summary>
    /// Loads every path into the ResManager cache, then calls back once with whether all of them
    /// loaded. A given progress bar shows the tips and moves from 0.2, where the scene flow left
    /// it, to 0.9 as the files arrive.
    /// </summary>
    public static void GetGroupRes(string[] paths, string tips, Action<bool> callBack, Progress progress = null)
    {
        int count = 0;
        bool loadAll = true;
        if (progress != null)
        {
            progress.ShowTips(tips);
        }
        foreach (string path in paths)
        {
            ResManager.Instance.GetRes(path, delegate(LoadHelper data)
            {
                count++;
                loadAll = loadAll && !data.loadError;
                if (progress != null)
                {
                    progress.Update(0.2f + 0.7f * count / paths.Length);
                }
                if (count == paths.Length)
                {
                    callBack(loadAll);
                }
            });
        }
    }
}
