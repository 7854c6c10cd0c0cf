// Stand-in for Unity's services (not Unity's code): Time, Input, Debug, Application, PlayerPrefs
// (kept in a file under Application.persistentDataPath), Resources and SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        /// <summary>Scaled seconds of this frame; inside FixedUpdate, the fixed step.</summary>
        public static float deltaTime { get { return Runtime.inFixedStep ? fixedDeltaTime : Runtime.scaledDelta; } }
        /// <summary>
        /// Inside FixedUpdate this still gives the frame's time, where Unity returns
        /// Time.fixedTime.
        /// </summary>
        public static float time { get { return (float)Runtime.time; } }
    }

    public enum KeyCode { Space, LeftControl, UpArrow, DownArrow, LeftArrow, RightArrow }

    public struct Touch
    {
        public Vector2 deltaPosition;
    }

    /// <summary>Keys and touches as the host set them for the current frame.</summary>
    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static List<Touch> touches = new List<Touch>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            touches.Clear();
        }
    }

    public class Logger
    {
        public bool logEnabled = true;
    }

    public static class Debug
    {
        public static Logger unityLogger = new Logger();

        public static void Log(object message)
        {
            if (unityLogger.logEnabled) Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Runtime.errors.Add(Convert.ToString(message));
            Console.Error.WriteLine(message);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, IPhonePlayer, Android }

    public static class Application
    {
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-stand-in");
        /// <summary>
        /// Always LinuxPlayer whatever the machine, unlike Unity, which reports the platform
        /// actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        /// <summary>Stand-in record of every address opened.</summary>
        public static List<string> openedURLs = new List<string>();
        internal static bool quitRequested;

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
            Debug.Log("[open] " + url);
        }

        /// <summary>
        /// Only sets a flag; Unity shuts the player down.
        /// </summary>
        public static void Quit() { quitRequested = true; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, int> Values()
        {
            if (loadedFrom == FilePath) return values;
            loadedFrom = FilePath;
            values = new Dictionary<string, int>();
            if (File.Exists(loadedFrom))
            {
                foreach (string line in File.ReadAllLines(loadedFrom))
                {
                    int eq = line.LastIndexOf('=');
                    if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
                }
            }
            return values;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            return Values().TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            // Each SetInt rewrites the file at once, whereas Unity keeps changes in memory until
            // Save or quit.
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> kv in Values()) lines.Add(kv.Key + "=" + kv.Value);
            File.WriteAllLines(FilePath, lines);
        }
    }

    public static class Resources
    {
        /// <summary>What the host registered under the path; unregistered art is a blank placeholder named after the path.</summary>
        public static Object Load(string path)
        {
            Object found;
            if (Runtime.resources.TryGetValue(path, out found)) return found;
            string folder = path.Split('/')[0];
            Type art = folder == "Sounds" ? typeof(AudioClip) : folder == "Materials" ? typeof(Material)
                : folder == "Sprites" ? typeof(Sprite) : folder == "Textures" ? typeof(Texture2D) : null;
            return art == null ? null : Placeholder(path, art);
        }

        public static T Load<T>(string path) where T : Object
        {
            Object found;
            if (Runtime.resources.TryGetValue(path, out found)) return found as T;
            // Any missing asset other than a GameObject becomes a placeholder, whatever its
            // folder, where Unity returns null.
            return typeof(T) == typeof(GameObject) ? null : (T)Placeholder(path, typeof(T));
        }

        static Object Placeholder(string path, Type type)
        {
            Object blank = (Object)Activator.CreateInstance(type, true);
            blank.name = path;
            Runtime.resources[path] = blank;
            return blank;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Loads at the end of the frame, as Unity does.</summary>
        public static void LoadScene(string sceneName)
        {
            // Unity logs an error for a scene not in the build instead of throwing.
            if (!Runtime.scenes.ContainsKey(sceneName)) throw new ArgumentException("Scene '" + sceneName + "' is not registered");
            Runtime.pendingScene = sceneName;
        }

        public static Scene GetActiveScene() { return new Scene { name = Runtime.activeScene }; }

        internal static void RaiseSceneLoaded(string name)
        {
            if (sceneLoaded == null) return;
            foreach (UnityAction<Scene, LoadSceneMode> handler in sceneLoaded.GetInvocationList())
            {
                try
                {
                    handler(new Scene { name = name }, LoadSceneMode.Single);
                }
                catch (Exception e)
                {
                    Runtime.LogException(e);
                }
            }
        }
    }
}
