// Stand-in for the rest of UnityEngine that src/ names (Unity is not here): GUI, Android calls, attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Immediate-mode GUI draws nothing here. The controls that a frame's OnGUI asks for are kept
    /// by name (GUI/&lt;button text&gt;, GUI/TextField), so that the host can list them and use one:
    /// a used button returns true, a used text field returns the typed text, in the next OnGUI.
    /// </summary>
    public static class GUI
    {
        internal static List<string> drawn = new List<string>();
        internal static readonly Dictionary<string, string> used = new Dictionary<string, string>();
        private static List<string> drawing = new List<string>();

        internal static void Draw()
        {
            drawing = new List<string>();
            Engine.Send("OnGUI");
            drawn = drawing;
        }

        private static bool Use(string path, out string text)
        {
            drawing.Add(path);
            return used.Remove(path, out text);
        }

        public static bool Button(Rect position, string text) { return Use("GUI/" + text, out _); }
        public static void Label(Rect position, string text) { }
        public static string TextField(Rect position, string text) { return Use("GUI/TextField", out string typed) ? typed : text; }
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
