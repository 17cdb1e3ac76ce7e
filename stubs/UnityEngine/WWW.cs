// Stand-in for UnityEngine.WWW (Unity is not here): real HTTP through HttpClient, real file reads for file paths.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// The request starts at once; reading its result waits for it, so a frame never sees a half-done
    /// request and runs repeat. Art (texture, clip, bundle) is blank.
    /// </summary>
    public sealed class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        private readonly Task<Tuple<byte[], string>> request;
        private Texture2D tex;
        private AudioClip clip;
        private AssetBundle bundle;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, byte[] postData)
        {
            this.url = url;
            request = Task.Run(() => Fetch(url, postData));
        }

        public string url { get; private set; }

        private static async Task<Tuple<byte[], string>> Fetch(string url, byte[] postData)
        {
            if (!url.Contains("://") || url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string path = url.Contains("://") ? new Uri(url).LocalPath : url;
                return File.Exists(path) ? Tuple.Create(File.ReadAllBytes(path), (string)null)
                    : Tuple.Create(new byte[0], "Couldn't open file " + path);
            }
            if (!new Uri(url).IsLoopback)
            {
                // The device here reaches this machine only, as the machine itself does.
                return Tuple.Create(new byte[0], "Couldn't resolve host " + new Uri(url).Host);
            }
            try
            {
                using (HttpResponseMessage response = postData == null ? await client.GetAsync(url)
                    : await client.PostAsync(url, new ByteArrayContent(postData)))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync();
                    return Tuple.Create(body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
                }
            }
            catch (Exception e)
            {
                return Tuple.Create(new byte[0], e.InnerException?.Message ?? e.Message);
            }
        }

        private Tuple<byte[], string> Result
        {
            get { return request.Result; }
        }

        /// <summary>
        /// Reading isDone blocks here until the request has ended, unlike Unity, where isDone
        /// returns false at once while the download is still running.
        /// </summary>
        public bool isDone
        {
            get { return Result != null; }
        }

        public float progress
        {
            get { return isDone ? 1f : 0f; }
        }

        public byte[] bytes
        {
            get { return Result.Item1; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); }
        }

        public string error
        {
            get { return Result.Item2; }
        }

        private string AssetName
        {
            get { return Path.GetFileNameWithoutExtension(url.Split('?')[0]); }
        }

        public Texture2D texture
        {
            get { return tex ?? (tex = new Texture2D(0, 0) { name = AssetName }); }
        }

        public AudioClip audioClip
        {
            get { return clip ?? (clip = new AudioClip { name = AssetName }); }
        }

        public AssetBundle assetBundle
        {
            get { return error != null ? null : bundle ?? (bundle = new AssetBundle(AssetName)); }
        }

        /// <summary>
        /// Dispose does nothing in this stub, unlike Unity, where it stops an unfinished download
        /// and frees the request.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
