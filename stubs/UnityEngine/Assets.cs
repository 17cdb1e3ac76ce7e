// Stand-in for Unity's assets (Unity is not here): Resources, AssetBundle, Texture2D, Material, AudioClip, curves.
// Prefabs and art are not in the repository: a prefab loads as a blank GameObject, art as a blank texture or clip.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public static class Resources
    {
        // The Resources folders that hold textures (the callers read them as Texture); the rest hold prefabs.
        private static readonly HashSet<string> textureFolders = new HashSet<string> { "Card", "CardTest", "ShowCard", "FightHeroIcon", "UITexture" };
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        internal static Dictionary<string, Action<GameObject>> prefabs = new Dictionary<string, Action<GameObject>>();

        /// <summary>
        /// This never returns null. A path with no asset gives a blank one, where Unity returns
        /// null, and the first folder of the path picks the type.
        /// </summary>
        public static Object Load(string path)
        {
            int slash = path.IndexOf('/');
            return Load(path, slash > 0 && textureFolders.Contains(path.Substring(0, slash)) ? typeof(Texture2D) : typeof(GameObject));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = path + "|" + systemTypeInstance.Name;
            if (!loaded.TryGetValue(key, out Object asset))
            {
                asset = Blank(path, systemTypeInstance);
                loaded[key] = asset;
            }
            return asset;
        }

        /// <summary>A blank asset of that type, named after the last part of the path (less its extension).</summary>
        internal static Object Blank(string path, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(path);
            if (typeof(Texture).IsAssignableFrom(type))
            {
                return new Texture2D(0, 0) { name = name };
            }
            if (type == typeof(AudioClip))
            {
                return new AudioClip { name = name };
            }
            var prefab = new GameObject(name, null, true);
            if (prefabs.TryGetValue(path, out Action<GameObject> make) || prefabs.TryGetValue(path.Split('/')[0], out make))
            {
                make(prefab);
            }
            return typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) ?? prefab.AddComponent(type) : prefab;
        }

        /// <summary>
        /// Unity frees the asset's memory, but this does nothing, and the load cache still holds
        /// the asset.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
        }

        /// <summary>
        /// Unity unloads unreferenced assets over later frames, but this frees nothing and returns
        /// an operation that is already done.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation { isDone = true };
        }
    }

    /// <summary>A blank bundle: every asset it is asked for is there, blank.</summary>
    public sealed class AssetBundle : Object
    {
        private readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        internal AssetBundle(string name)
        {
            this.name = name;
        }

        public Object mainAsset
        {
            get { return Load(name); }
        }

        public bool Contains(string name)
        {
            return true;
        }

        public Object Load(string name)
        {
            return Load(name, typeof(GameObject));
        }

        public Object Load(string name, Type type)
        {
            string key = name + "|" + type.Name;
            if (!assets.TryGetValue(key, out Object asset))
            {
                asset = Resources.Blank(name, type);
                assets[key] = asset;
            }
            return asset;
        }

        /// <summary>
        /// Unity unloads the bundle and, given true, destroys the objects loaded from it, but this
        /// does nothing.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    /// <summary>Holds its pixels; nothing is rendered, so pixels read from the screen are black.</summary>
    public sealed class Texture2D : Texture
    {
        private Color[] pixels;

        public Texture2D(int width, int height)
        {
            Resize(width, height);
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
        {
        }

        /// <summary>
        /// Unity leaves the pixels undefined after a resize, but here they all become zero (clear
        /// black). A negative size counts as 0.
        /// </summary>
        public bool Resize(int width, int height)
        {
            this.width = Math.Max(0, width);
            this.height = Math.Max(0, height);
            pixels = new Color[this.width * this.height];
            return true;
        }

        public Color[] GetPixels()
        {
            return (Color[])pixels.Clone();
        }

        /// <summary>
        /// An array of the wrong length is copied only as far as it reaches, where Unity reports an
        /// error if it is shorter than the texture.
        /// </summary>
        public void SetPixels(Color[] colors)
        {
            Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length));
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
            {
                for (int x = 0; x < (int)source.width; x++)
                {
                    int px = destX + x, py = destY + y;
                    if (px < width && py < height)
                    {
                        pixels[py * width + px] = Color.black;
                    }
                }
            }
        }

        /// <summary>
        /// SetPixels already wrote the pixel array. Unity's Apply uploads it to the GPU, which has
        /// nothing to do here.
        /// </summary>
        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[y * width + x];
                    raw.Write(new[] { c.r, c.g, c.b, c.a }, 0, 4);
                }
            }
            var zipped = new MemoryStream();
            using (var z = new ZLibStream(zipped, CompressionLevel.Optimal, true))
            {
                raw.WriteTo(z);
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            BigEndian(header, 0, (uint)width);
            BigEndian(header, 4, (uint)height);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", zipped.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void BigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        private static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] body = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++)
            {
                body[i] = (byte)type[i];
            }
            data.CopyTo(body, 4);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            byte[] word = new byte[4];
            BigEndian(word, 0, (uint)data.Length);
            png.Write(word, 0, 4);
            png.Write(body, 0, body.Length);
            BigEndian(word, 0, ~crc);
            png.Write(word, 0, 4);
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material(Material source)
        {
            name = source.name;
            renderQueue = source.renderQueue;
            mainTexture = source.mainTexture;
            properties = new Dictionary<string, object>(source.properties);
        }

        internal Material()
        {
        }

        public int renderQueue { get; set; }
        public Texture mainTexture { get; set; }

        public void SetColor(string propertyName, Color color) { properties[propertyName] = color; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { properties[propertyName + "_ST_Offset"] = offset; }
        public void SetTextureScale(string propertyName, Vector2 scale) { properties[propertyName + "_ST_Scale"] = scale; }
    }

    public sealed class AudioClip : Object
    {
        /// <summary>
        /// Unity gives the clip's length in seconds, but every clip here is blank and gives 0.
        /// </summary>
        public float length { get { return 0f; } }
    }

    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float slope = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
        }

        /// <summary>Hermite curve through the keys; held flat before the first and after the last.</summary>
        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0)
            {
                return 0f;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe a = keys[i - 1], b = keys[i];
                if (time <= b.time)
                {
                    float span = b.time - a.time, t = (time - a.time) / span, t2 = t * t, t3 = t2 * t;
                    return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * span * a.outTangent
                        + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * span * b.inTangent;
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    /// <summary>Only the Inspector sets a gradient's keys; a new one is white throughout.</summary>
    public class Gradient
    {
        public Color Evaluate(float time)
        {
            return Color.white;
        }
    }
}
