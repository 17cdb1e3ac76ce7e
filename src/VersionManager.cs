using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace VersionControl
{
    /// <summary>
    /// Start-up resource update. The resource server holds a version list (one "path,version" line
    /// a file, paths relative to the resource root); the last list fetched is kept under the local
    /// root. Files whose version differs from the local list are fetched into the local root, and
    /// only when all of them arrive is the new list saved, so a failed update is tried again on the
    /// next start.
    /// </summary>
    public class VersionManager
    {
        public const string VersionFile = "ResVersion.txt";

        public static readonly VersionManager Instance = new VersionManager();

        private Progress progress;
        private Action<bool> onFinish;

        public void Init(Progress progress, Action<bool> onFinish)
        {
            this.progress = progress;
            this.onFinish = onFinish;
        }

        /// <summary>
        /// Runs the update on GameStart and reports true when the local files match the server's
        /// list, false when the list or a file could not be fetched.
        /// </summary>
        public void InitPathToStart(string localDataPath, string netDataPath, string tipText)
        {
            progress.Show();
            progress.ShowTips(tipText);
            GameStart.Instance.StartCoroutine(CheckVersion(localDataPath, netDataPath));
        }

        private IEnumerator CheckVersion(string localDataPath, string netDataPath)
        {
            byte[] netList = null;
            yield return GameStart.Instance.StartCoroutine(Download(netDataPath + VersionFile, bytes => netList = bytes));
            bool result = netList != null;
            if (result)
            {
                string localFile = localDataPath + VersionFile;
                Dictionary<string, string> local = ReadList(File.Exists(localFile) ? File.ReadAllBytes(localFile) : new byte[0]);
                List<string> changed = new List<string>();
                foreach (KeyValuePair<string, string> item in ReadList(netList))
                {
                    if (!local.ContainsKey(item.Key) || local[item.Key] != item.Value)
                    {
                        changed.Add(item.Key);
                    }
                }
                for (int i = 0; i < changed.Count && result; i++)
                {
                    byte[] file = null;
                    yield return GameStart.Instance.StartCoroutine(Download(netDataPath + changed[i], bytes => file = bytes));
                    result = file != null;
                    if (result)
                    {
                        Save(localDataPath + changed[i], file);
                    }
                    progress.Update((i + 1f) / changed.Count);
                }
                if (result)
                {
                    Save(localFile, netList);
                }
            }
            progress.Close();
            onFinish(result);
        }

        /// <summary>
        /// Passes the body of a 200 answer, or null for any other outcome.
        /// </summary>
        private IEnumerator Download(string url, Action<byte[]> done)
        {
            HTTP.Request request = new HTTP.Request("GET", url);
            request.Send();
            while (!request.isDone)
            {
                yield return null;
            }
            done(request.response != null && request.response.status == 200 ? request.response.bytes ?? new byte[0] : null);
        }

        private static Dictionary<string, string> ReadList(byte[] bytes)
        {
            Dictionary<string, string> list = new Dictionary<string, string>();
            foreach (string line in Encoding.UTF8.GetString(bytes).Split('\n'))
            {
                string[] parts = line.Trim().Split(',');
                if (parts.Length == 2)
                {
                    list[parts[0]] = parts[1];
                }
            }
            return list;
        }

        private static void Save(string path, byte[] bytes)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, bytes);
        }
    }
}
