// Stand-in for UnityEngine.Component and UnityEngine.Behaviour (Unity is not here).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go == null ? null : go.transform; }
        }

        public override string name
        {
            get { return go == null ? null : go.name; }
            set { go.name = value; }
        }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public bool CompareTag(string tag)
        {
            // Only compares the strings, so a tag that was never defined just gives false here,
            // unlike Unity, which reports an error for an undefined tag.
            return go.tag == tag;
        }

        public Collider collider
        {
            get { return go.collider; }
        }

        public Renderer renderer
        {
            get { return go.renderer; }
        }

        public Camera camera
        {
            get { return go.camera; }
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return go.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return go.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return go.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return go.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return go.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return go.GetComponentInParent<T>();
        }

        public void SendMessage(string methodName)
        {
            go.SendMessage(methodName);
        }

        public void SendMessage(string methodName, object value)
        {
            go.SendMessage(methodName, value);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            go.SendMessage(methodName, value, options);
        }

        public void BroadcastMessage(string methodName)
        {
            go.BroadcastMessage(methodName);
        }

        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            go.BroadcastMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        /// <summary>Switching a MonoBehaviour on or off sends OnEnable/OnDisable while its object is active.</summary>
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag != value)
                {
                    enabledFlag = value;
                    if (this is MonoBehaviour mb)
                    {
                        Engine.EnabledChanged(mb);
                    }
                }
            }
        }
    }
}
