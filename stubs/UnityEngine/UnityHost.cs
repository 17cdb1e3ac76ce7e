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

        /// <summary>The live root objects of the scene.</summary>
        public static IEnumerable<GameObject> Roots
        {
            get { return Engine.LiveRoots(); }
        }
    }
}
