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

        /// <summary>The live root objects of the scene.</summary>
        public static IEnumerable<GameObject> Roots
        {
            get { return Engine.LiveRoots(); }
        }
    }
}
