// Stand-in for Unity's static services: Time, Random, Screen, Input, Physics, PlayerPrefs, Caching, Profiler.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Time moves only by the frames the host runs.</summary>
    public static class Time
    {
        internal static double now;
        private static double real;

        public static float time { get { return (float)now; } }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get { return (float)real; } }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            deltaTime = step * timeScale;
            now += deltaTime;
            real += step;
        }
    }

    /// <summary>A fixed seed, so runs repeat.</summary>
    public static class Random
    {
        private static readonly System.Random random = new System.Random(0);

        public static int Range(int min, int max)
        {
            return min < max ? random.Next(min, max) : min;
        }

        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }

        public static float value
        {
            get { return (float)random.NextDouble(); }
        }
    }

    public static class Screen
    {
        public static int width { get { return 960; } }
        public static int height { get { return 640; } }
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }

    /// <summary>No touches, mouse or keys, but the keys the host presses and its clicks (each for one frame).</summary>
    public static class Input
    {
        private static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static Collider clicked;
        internal static Collider mouseUpOn;

        /// <summary>The host presses a key: GetKeyDown sees it during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        /// <summary>The host's tap is a mouse click too: the button is up over the collider during the next frame.</summary>
        internal static void Click(Collider collider)
        {
            clicked = collider;
        }

        internal static void BeginFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
            mouseUpOn = clicked;
            clicked = null;
        }

        internal static void EndFrame()
        {
            down.Clear();
            mouseUpOn = null;
        }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKey(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool anyKeyDown { get { return down.Count > 0; } }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUpOn != null; }
        public static bool GetMouseButton(int button) { return false; }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static int touchCount { get { return 0; } }
        public static float GetAxis(string axisName) { return 0f; }
    }

    /// <summary>There are no physics shapes here: a ray hits only the collider that the mouse was just released over,
    /// and a camera's ray only where that camera films it (under the camera's parent).</summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            Collider hit = Input.mouseUpOn;
            Transform filmed = ray.camera != null ? ray.camera.transform.parent : null;
            if (hit != null && filmed != null && !hit.transform.IsChildOf(filmed))
            {
                hit = null;
            }
            hitInfo = hit != null ? new RaycastHit(hit.transform.position, hit) : new RaycastHit();
            return hit != null;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            return Raycast(ray, out hitInfo);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            return Raycast(ray, out hitInfo);
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { prefs.Remove(key); }
        public static void DeleteAll() { prefs.Clear(); }
        public static void Save() { }

        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }
    }

    public static class Caching
    {
        /// <summary>Nothing is cached here (bundles are blank), so there is nothing to clean.</summary>
        public static bool CleanCache()
        {
            return true;
        }
    }

    public static class Profiler
    {
        public static uint usedHeapSize
        {
            get { return (uint)GC.GetTotalMemory(false); }
        }
    }
}
