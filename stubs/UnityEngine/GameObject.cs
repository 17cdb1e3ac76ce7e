// Stand-in for UnityEngine.GameObject (Unity is not here): the object tree, components and active flags.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;        // a prefab or bundle asset: never part of the scene
        internal bool keepOnLoad;
        internal bool selfActive = true;
        private readonly Transform trans;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, null, false)
        {
        }

        internal GameObject(string name, Transform parent, bool asset)
        {
            this.name = name;
            this.asset = asset;
            trans = new Transform();
            trans.go = this;
            components.Add(trans);
            if (parent != null)
            {
                layer = parent.gameObject.layer;
                trans.parentT = parent;
                parent.children.Add(trans);
            }
            else if (!asset)
            {
                Engine.roots.Add(this);
            }
        }

        public Transform transform
        {
            get { return trans; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public int layer { get; set; }

        public string tag { get; set; } = "Untagged";

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public bool activeSelf
        {
            get { return selfActive; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform t = trans;
                for (; t.parentT != null; t = t.parentT)
                {
                    if (!t.go.selfActive)
                    {
                        return false;
                    }
                }
                return t.go.selfActive && !t.go.asset;
            }
        }

        /// <summary>Unity 4's obsolete flag: reads as activeInHierarchy.</summary>
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (selfActive == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            selfActive = value;
            Engine.ActiveChanged(this, was);
        }

        public Collider collider
        {
            // When the object has no Collider, this stub adds a BoxCollider and returns it, while
            // Unity's collider property adds nothing and gives null.
            get { return (Collider)GetComponent(typeof(Collider)) ?? AddComponent<BoxCollider>(); }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public Camera camera
        {
            get { return GetComponent<Camera>(); }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (c is MonoBehaviour mb && activeInHierarchy)
            {
                Engine.Activate(mb);
            }
            else if (c is MonoBehaviour script && transform.root.gameObject.asset)
            {
                // A prefab never wakes: its wiring is there from the start, and its copies keep it.
                Cloner.Wiring(script);
            }
            return c;
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            Cloner.Defaults(c);
            if (c is MonoBehaviour mb)
            {
                Engine.behaviours.Add(mb);
            }
        }

        /// <summary>The component of type T; one that the scene lacks is added (scenes are not here).</summary>
        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            Type type = typeof(T);
            if (destroyed || type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type)
                || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour))
            {
                return default(T);
            }
            // Where no component matches, a concrete component type is added and returned here (a
            // BoxCollider when Collider is asked for), unlike Unity, whose GetComponent adds
            // nothing and gives null.
            return (T)(object)AddComponent(type == typeof(Collider) ? typeof(BoxCollider) : type);
        }

        /// <summary>The component of that type if there is one (nothing is added).</summary>
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(trans, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(Transform t, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !t.go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in t.go.components)
            {
                if (c is T x)
                {
                    found.Add(x);
                }
            }
            foreach (Transform child in t.children)
            {
                Collect(child, includeInactive, found);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = trans; t != null; t = t.parentT)
            {
                foreach (Component c in t.go.components)
                {
                    if (c is T found)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        /// <summary>Calls the method of that name on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    received |= Messages.Send(mb, methodName, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string methodName)
        {
            BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, object value)
        {
            BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            BroadcastMessage(methodName, null, options);
        }

        /// <summary>SendMessage to this object and its active children.</summary>
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            // The options argument is ignored: this object and every child are sent with
            // DontRequireReceiver, so a message that no behaviour takes is never reported, while
            // Unity logs an error for it under RequireReceiver.
            SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in trans.children.ToArray())
            {
                if (child.go.selfActive)
                {
                    child.go.BroadcastMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        /// <summary>The active object of that name or path; else the root of that name, or a scene object that is not here made empty.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject root in Engine.LiveRoots())
            {
                GameObject found = Search(root.transform, name.Trim('/'), null);
                if (found != null)
                {
                    return found;
                }
            }
            // Reached when no active object matches: the stub gives back a root of that name, or a
            // new empty root, and follows the rest of the path from it, while Unity's Find gives
            // null here.
            string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
            GameObject made = Engine.roots.Find(r => r.name == parts[0]) ?? new GameObject(parts[0]);
            return parts.Length == 1 ? made : made.transform.Find(parts[1]).gameObject;
        }

        /// <summary>An active object that carries the tag, else null (the host gives the tags that prefabs carry).</summary>
        public static GameObject FindWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, and so null from
            // FindWithTag, unlike Unity, which throws for an undefined tag.
            var found = new List<GameObject>();
            foreach (GameObject root in Engine.LiveRoots())
            {
                Search(root.transform, null, tag, found);
            }
            return found.ToArray();
        }

        private static GameObject Search(Transform t, string path, string tag, List<GameObject> found = null)
        {
            if (!t.go.selfActive)
            {
                return null;
            }
            if (path != null)
            {
                if (path.IndexOf('/') < 0 ? t.go.name == path : path.StartsWith(t.go.name + "/"))
                {
                    if (path.IndexOf('/') < 0)
                    {
                        return t.go;
                    }
                    Transform hit = t.FindExisting(path.Substring(t.go.name.Length + 1));
                    if (hit != null && hit.go.activeInHierarchy)
                    {
                        return hit.go;
                    }
                }
            }
            else if (t.go.tag == tag)
            {
                found.Add(t.go);
            }
            foreach (Transform child in t.children)
            {
                GameObject hit = Search(child, path, tag, found);
                if (hit != null)
                {
                    return hit;
                }
            }
            return null;
        }
    }
}
