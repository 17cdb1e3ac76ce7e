// Stand-in for Unity's Instantiate copy (Unity is not here): the tree, its components and their field values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Dictionary<Type, Action<MonoBehaviour>> wiring = new Dictionary<Type, Action<MonoBehaviour>>();

        /// <summary>
        /// Copies the tree as a new scene root named "(Clone)". Components get the values that Unity would
        /// serialize (public and [SerializeField] fields; every field of the stand-ins' own types, which
        /// keep their state in plain fields); references into the copied tree point into the copy. A value of a
        /// [Serializable] class is copied by its serialized fields (so an NGUI EventDelegate keeps only a
        /// MonoBehaviour target, which points into the copy).
        /// Awake/OnEnable run once the whole copy is there.
        /// </summary>
        internal static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            map = map ?? new Dictionary<Object, Object>();
            GameObject copy = CopyNode(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = original.transform.position;
            copy.transform.localRotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, (Component)pair.Value, map);
                }
            }
            Engine.roots.Add(copy);
            if (copy.activeInHierarchy)
            {
                Engine.Propagate(copy.transform, true, true);
            }
            return copy;
        }

        private static GameObject CopyNode(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var node = new GameObject(source.name, parent, true);
            node.asset = false;
            node.selfActive = source.selfActive;
            node.layer = source.layer;
            node.tag = source.tag;
            node.transform.localPosition = source.transform.localPosition;
            node.transform.localRotation = source.transform.localRotation;
            node.transform.localScale = source.transform.localScale;
            map[source] = node;
            map[source.transform] = node.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    var made = (Component)Activator.CreateInstance(c.GetType(), true);
                    node.Attach(made);
                    map[c] = made;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CopyNode(child.go, node.transform, map);
            }
            return node;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b)
            {
                ((Behaviour)to).enabledFlag = b.enabledFlag;
            }
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool standIn = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType)
                        || (!standIn && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))))))
                    {
                        continue;
                    }
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        /// <summary>
        /// What Unity's serializer gives a new script: its serialized fields (public or [SerializeField])
        /// that are still null become "", an empty array or list, or a new serializable object.
        /// </summary>
        internal static void Defaults(Component c)
        {
            for (Type t = c.GetType(); t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && f.GetValue(c) == null)
                    {
                        f.SetValue(c, Blank(f.FieldType));
                    }
                }
            }
        }

        /// <summary>
        /// The Inspector wiring that scenes and prefabs would hold (they are not here): the host's
        /// wiring for the script's type, then a serialized field of a stand-in component type (a
        /// widget, a collider ...) that is still null gets that component on a child named after the
        /// field. Other fields of the game's own types and GameObject fields are left alone, since the
        /// game also keeps its state in such fields.
        /// </summary>
        internal static void Wiring(MonoBehaviour mb)
        {
            if (wiring != null && wiring.TryGetValue(mb.GetType(), out Action<MonoBehaviour> wire))
            {
                wire(mb);
            }
            for (Type t = mb.GetType(); t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type type = f.FieldType;
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly
                        && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type.Assembly == typeof(Object).Assembly && (Object)f.GetValue(mb) == null)
                    {
                        Transform child = mb.transform.Find(f.Name);
                        f.SetValue(mb, type == typeof(Transform) ? child : child.gameObject.GetComponent(type) ?? child.gameObject.AddComponent(type));
                    }
                }
            }
        }

        private static object Blank(Type type)
        {
            if (type == typeof(string))
            {
                return "";
            }
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (type == typeof(AnimationCurve))
            {
                return new AnimationCurve();
            }
            bool listType = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
            bool ownType = type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !type.IsAbstract && !typeof(Object).IsAssignableFrom(type)
                && !typeof(Delegate).IsAssignableFrom(type) && !(type.Namespace ?? "").StartsWith("System")
                && type.GetConstructor(Type.EmptyTypes) != null;
            return listType || ownType || type == typeof(Gradient) ? Activator.CreateInstance(type) : null;
        }

        private static bool Serialized(Type type)
        {
            return type.IsClass && !type.IsArray && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type)
                && !(type.Namespace ?? "").StartsWith("System");
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            if (value != null && Serialized(value.GetType()))
            {
                // A [Serializable] class is copied by its serialized fields; [NonSerialized] ones start blank.
                object made = Activator.CreateInstance(value.GetType(), true);
                for (Type t = value.GetType(); t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        {
                            f.SetValue(made, CopyValue(f.GetValue(value), map));
                        }
                    }
                }
                return made;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(CopyValue(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object element in list)
                {
                    copy.Add(CopyValue(element, map));
                }
                return copy;
            }
            return value;
        }
    }
}
