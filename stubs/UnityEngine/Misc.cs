// Stand-in for the rest of UnityEngine that src/ names (Unity is not here): GUI, Android calls, attributes.
using System;

namespace UnityEngine
{
    /// <summary>Immediate-mode GUI draws nothing here and is never clicked.</summary>
    public static class GUI
    {
        public static bool Button(Rect position, string text) { return false; }
        public static void Label(Rect position, string text) { }
        public static string TextField(Rect position, string text) { return text; }
        public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue) { return value; }
    }

    public sealed class GUISkin : Object
    {
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }

    /// <summary>There is no Java VM here: calls go nowhere.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}

namespace UnityEngine.EventSystems
{
    // Named only in two using-aliases of src/ExchangeBase.cs.
    public static class ExecuteEvents
    {
    }

    public class PointerEventData
    {
    }
}
