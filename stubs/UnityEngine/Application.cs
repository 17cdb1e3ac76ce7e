// Stand-in for UnityEngine.Application and UnityEngine.Debug (Unity is not here): the editor as the author ran it.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        private static string repository;
        internal static LogCallback logHandler;

        /// <summary>
        /// These are fixed: the platform is always WindowsEditor, and isEditor and isPlaying are
        /// always true on any machine, where Unity reports the real platform and play state.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsEditor; } }
        public static bool isEditor { get { return true; } }
        public static bool isPlaying { get { return true; } }

        /// <summary>Carrier data, not a LAN, so the start-up resource update (StartupCommand) does not run.</summary>
        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaCarrierDataNetwork; }
        }

        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";

        // The folder that holds Game.sln, found from the current directory (or the current directory).
        private static string Repository
        {
            get
            {
                if (repository == null)
                {
                    for (DirectoryInfo d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null && repository == null; d = d.Parent)
                    {
                        if (File.Exists(Path.Combine(d.FullName, "Game.sln")))
                        {
                            repository = d.FullName;
                        }
                    }
                    repository = (repository ?? Directory.GetCurrentDirectory()).Replace('\\', '/');
                }
                return repository;
            }
        }

        public static string dataPath { get { return Repository + "/Assets"; } }
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

        /// <summary>Under the game's ignored cache folder, ResControl/Data/.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Repository + "/ResControl/Data/Persistent";
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            return Engine.LoadLevel(levelName);
        }

        public static void LoadLevel(string levelName)
        {
            Engine.LoadLevel(levelName);
        }

        /// <summary>Sends OnApplicationQuit; the host ends the run.</summary>
        public static void Quit()
        {
            // Unity ignores Application.Quit in the editor, but here it still sends
            // OnApplicationQuit and ends the run, even though isEditor is true.
            UnityHost.HasQuit = true;
            Engine.SendToAll("OnApplicationQuit", null);
        }

        /// <summary>There is no browser here.</summary>
        public static void OpenURL(string url)
        {
        }

        /// <summary>Only the last handler is kept, as in Unity 4.</summary>
        public static void RegisterLogCallback(LogCallback handler)
        {
            logHandler = handler;
        }
    }

    /// <summary>Prints to standard output and feeds the RegisterLogCallback handler.</summary>
    public static class Debug
    {
        private static readonly object gate = new object();
        [ThreadStatic] private static bool inHandler;

        /// <summary>
        /// Log and LogWarning give the callback an empty stack trace, where Unity by default passes
        /// a script stack trace for these too.
        /// </summary>
        public static void Log(object message) { Write(Text(message), "", LogType.Log); }
        /// <summary>
        /// The context only picks out an object in Unity's console, so these overloads drop it and
        /// log as the plain ones do.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Write(Text(message), "", LogType.Warning); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Write(Text(message), Environment.StackTrace, LogType.Error); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Write(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        private static void Write(string condition, string stackTrace, LogType type)
        {
            Application.LogCallback handler;
            lock (gate)
            {
                Console.Out.WriteLine(type == LogType.Log ? condition : type + ": " + condition + (type == LogType.Exception ? "\n" + stackTrace : ""));
                handler = Application.logHandler;
            }
            if (handler != null && !inHandler)
            {
                inHandler = true;   // a log from inside the handler is printed, not fed back
                try
                {
                    handler(condition, stackTrace, type);
                }
                catch (Exception e)
                {
                    Console.Out.WriteLine("Exception in the log callback: " + e.Message);
                }
                finally
                {
                    inHandler = false;
                }
            }
        }
    }
}
