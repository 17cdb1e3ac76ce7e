// Stand-in for Unity's player loop (Unity is not here): scene roots, messages, coroutines, Invoke, Destroy, level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal static class Engine
    {
        internal sealed class InvokeEntry
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
            internal float repeat;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        internal static Dictionary<string, Action> scenes;
        private static string pendingLevel;
        private static AsyncOperation pendingLoad;
        private static bool beforeEndOfFrame;

        internal static GameObject[] LiveRoots()
        {
            return roots.ToArray();
        }

        internal static void Frame()
        {
            Time.Advance(UnityHost.FrameTime);
            Input.BeginFrame();
            beforeEndOfFrame = true;
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (Live(mb) && mb.awoken && !mb.started && mb.enabledFlag)
                {
                    mb.started = true;
                    Messages.Call(mb, "Start");
                }
            }
            Send("Update");
            RunInvokes();
            RunCoroutines(false);
            Send("LateUpdate");
            GUI.Draw();
            beforeEndOfFrame = false;
            RunCoroutines(true);
            RunDestroys();
            RunLevelLoad();
            Input.EndFrame();
        }

        private static bool Live(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.go != null && mb.go.activeInHierarchy;
        }

        internal static void Send(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && mb.enabledFlag && Live(mb))
                {
                    Messages.Call(mb, message);
                }
            }
        }

        internal static void SendToAll(string message, object value)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (Live(mb))
                {
                    Messages.Send(mb, message, value);
                }
            }
        }

        // Awake (once, when first active), then OnEnable.
        internal static void Activate(MonoBehaviour mb)
        {
            if (!Live(mb))
            {
                return;
            }
            if (!mb.awoken)
            {
                mb.awoken = true;
                Cloner.Wiring(mb);
                Messages.Call(mb, "Awake");
                if (!Live(mb))
                {
                    return;
                }
            }
            if (mb.enabledFlag && !mb.enableSent)
            {
                mb.enableSent = true;
                Messages.Call(mb, "OnEnable");
            }
        }

        // OnDisable; coroutines stop with their object (not with the behaviour).
        private static void Deactivate(MonoBehaviour mb)
        {
            StopCoroutines(mb, null);
            if (mb.enableSent)
            {
                mb.enableSent = false;
                Messages.Call(mb, "OnDisable");
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.awoken && Live(mb) && mb.enabledFlag != mb.enableSent)
            {
                mb.enableSent = mb.enabledFlag;
                Messages.Call(mb, mb.enabledFlag ? "OnEnable" : "OnDisable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (go.activeInHierarchy != was)
            {
                Propagate(go.transform, !was, true);
            }
        }

        internal static void Propagate(Transform t, bool active, bool top)
        {
            if (!top && !t.go.selfActive)
            {
                return;
            }
            foreach (Component c in t.go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    if (active)
                    {
                        Activate(mb);
                    }
                    else if (!mb.go.activeInHierarchy)
                    {
                        Deactivate(mb);
                    }
                }
            }
            foreach (Transform child in t.children.ToArray())
            {
                Propagate(child, active, false);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (!Live(mb))
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(mb, routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, IEnumerator routine)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == (object)mb && (routine == null || co.routine == routine))
                {
                    co.done = true;
                }
            }
        }

        // Runs the coroutine to its next yield; a yielded IEnumerator runs nested, at once.
        private static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    co.done = true;
                    Debug.LogException(e, co.owner);
                    return;
                }
                if (co.done)
                {
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    co.done = co.stack.Count == 0;
                    if (co.done)
                    {
                        ResumeWaiting(co);
                    }
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                if (yielded is Coroutine other && other.done)
                {
                    continue;
                }
                co.waitFor = yielded;
                co.waitFrame = Time.frameCount - (yielded is WaitForEndOfFrame && beforeEndOfFrame ? 1 : 0);
                co.resumeTime = Time.now + (yielded is WaitForSeconds w ? w.seconds : 0f);
                return;
            }
        }

        // A coroutine that waited on this one goes on at once, as in Unity.
        private static void ResumeWaiting(Coroutine finished)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && co.waitFor == finished && Live(co.owner))
                {
                    co.waitFor = null;
                    Step(co);
                }
            }
        }

        private static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (Time.frameCount <= co.waitFrame)
            {
                return false;
            }
            if (co.waitFor is WaitForEndOfFrame || endOfFrame)
            {
                return co.waitFor is WaitForEndOfFrame && endOfFrame;
            }
            switch (co.waitFor)
            {
                case WaitForSeconds _:
                    return Time.now >= co.resumeTime - 1e-6;
                case WWW www:
                    return www.isDone;
                case Coroutine other:
                    return other.done;
                case AsyncOperation op:
                    return op.isDone;
                default:
                    return true;
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && !Live(co.owner))
                {
                    co.done = true;
                }
                if (!co.done && Ready(co, endOfFrame))
                {
                    Step(co);
                }
            }
            coroutines.RemoveAll(co => co.done);
        }

        internal static void Invoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            if (!Messages.Has(mb, method))
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            invokes.Add(new InvokeEntry { owner = mb, method = method, due = Time.now + time, repeat = repeat });
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry entry in invokes.ToArray())
            {
                if (!invokes.Contains(entry) || Time.now + 1e-6 < entry.due)
                {
                    continue;
                }
                if (entry.repeat > 0f)
                {
                    entry.due += entry.repeat;
                }
                else
                {
                    invokes.Remove(entry);
                }
                Messages.Call(entry.owner, entry.method);
            }
        }

        internal static void DestroyLater(Object obj, float delay)
        {
            doomed.Add(new KeyValuePair<Object, double>(obj, Time.now + delay));
        }

        private static void RunDestroys()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var due = doomed.Where(d => d.Value <= Time.now + 1e-6).ToList();
                if (due.Count == 0)
                {
                    return;
                }
                doomed.RemoveAll(d => d.Value <= Time.now + 1e-6);
                foreach (KeyValuePair<Object, double> d in due)
                {
                    if (!Object.IsNull(d.Key))
                    {
                        DestroyNow(d.Key);
                    }
                }
            }
        }

        // OnDisable for what was enabled, then OnDestroy for what was awake; afterwards the objects read as null.
        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                Disable(go.transform);
                Kill(go.transform);
                if (go.transform.parentT != null)
                {
                    go.transform.parentT.children.Remove(go.transform);
                }
                roots.Remove(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Deactivate(mb);
                    Forget(mb);
                }
                c.go?.components.Remove(c);
                c.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void Disable(Transform t)
        {
            foreach (Component c in t.go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Deactivate(mb);
                }
            }
            foreach (Transform child in t.children.ToArray())
            {
                Disable(child);
            }
        }

        private static void Kill(Transform t)
        {
            foreach (Component c in t.go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Forget(mb);
                }
                c.destroyed = true;
            }
            foreach (Transform child in t.children.ToArray())
            {
                Kill(child);
            }
            t.go.destroyed = true;
        }

        private static void Forget(MonoBehaviour mb)
        {
            StopCoroutines(mb, null);
            invokes.RemoveAll(i => i.owner == (object)mb);
            if (mb.awoken)
            {
                Messages.Call(mb, "OnDestroy");
            }
            behaviours.Remove(mb);
        }

        internal static AsyncOperation LoadLevel(string name)
        {
            var op = new AsyncOperation();
            if (scenes == null || !scenes.ContainsKey(name))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                op.isDone = true;
                return op;
            }
            pendingLevel = name;
            pendingLoad = op;
            return op;
        }

        // Keeps the DontDestroyOnLoad roots, drops the rest, builds the scene, then OnLevelWasLoaded.
        private static void RunLevelLoad()
        {
            if (pendingLevel == null)
            {
                return;
            }
            string name = pendingLevel;
            pendingLevel = null;
            foreach (GameObject root in roots.ToArray())
            {
                if (!root.keepOnLoad)
                {
                    DestroyNow(root);
                }
            }
            int level = scenes.Keys.ToList().IndexOf(name);
            Application.loadedLevel = level;
            Application.loadedLevelName = name;
            try
            {
                scenes[name]();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            SendToAll("OnLevelWasLoaded", level);
            // The load completes here even when allowSceneActivation is false, unlike Unity, which
            // then holds the load at progress 0.9 without activating the scene.
            pendingLoad.isDone = true;
        }
    }
}
