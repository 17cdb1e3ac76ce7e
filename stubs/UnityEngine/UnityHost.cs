// Stand-in for the Unity player itself: the host (example, tests) runs frames and hands in the scenes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class UnityHost
    {
        public const float FrameTime = 1f / 30f;

        /// <summary>Scene name -> builds that scene's objects (Application.LoadLevel calls it).</summary>
        public static void SetScenes(Dictionary<string, Action> scenes)
        {
            Engine.scenes = scenes;
        }

        /// <summary>
        /// Resources path, or folder (the path's first part) -> puts on a loaded prefab the
        /// components and children that it holds (prefabs are not here).
        /// </summary>
        public static void SetPrefabs(Dictionary<string, Action<GameObject>> prefabs)
        {
            Resources.prefabs = prefabs;
        }

        /// <summary>
        /// Script type -> fills the Inspector wiring of that script on its object (the scenes and
        /// prefabs that hold it are not here), just before its Awake.
        /// </summary>
        public static void SetWiring(Dictionary<Type, Action<MonoBehaviour>> wiring)
        {
            Cloner.wiring = wiring;
        }

        /// <summary>Object name -> what a prefab's object of that name holds (run when a find creates it).</summary>
        public static void SetContents(Dictionary<string, Action<GameObject>> contents)
        {
            Transform.contents = contents;
        }

        /// <summary>The immediate-mode GUI controls that the last frame's OnGUI drew: GUI/&lt;button text&gt;, GUI/TextField.</summary>
        public static IList<string> GUIControls
        {
            get { return GUI.drawn; }
        }

        /// <summary>Clicks a drawn GUI button (text null) or types the text into a drawn text field, in the next OnGUI; false when not drawn.</summary>
        public static bool UseGUI(string path, string text)
        {
            if (!GUI.drawn.Contains(path))
            {
                return false;
            }
            GUI.used[path] = text;
            return true;
        }

        /// <summary>
        /// The Inspector wiring of a script that the host places in a scene before it wakes: its
        /// null fields of a stand-in component type get that component on a child named after the field.
        /// </summary>
        public static void Wire(MonoBehaviour script)
        {
            Cloner.Wiring(script);
        }

        /// <summary>One frame: Start, Update, invokes, coroutines, LateUpdate, end of frame, destroys, level load.</summary>
        public static void Frame()
        {
            Engine.Frame();
        }

        /// <summary>Frames until that much (unscaled) time has passed.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 0.001);
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame();
            }
        }

        /// <summary>Whether the application has quit (Application.Quit).</summary>
        public static bool HasQuit { get; internal set; }

        /// <summary>The live root objects of the scene.</summary>
        public static IEnumerable<GameObject> Roots
        {
            get { return Engine.LiveRoots(); }
        }
    }
}
