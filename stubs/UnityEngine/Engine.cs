// A plain stand-in for Unity's engine: the frame loop, scene loads, time, input, saved prefs,
// resources, sound and the log, with only what src/ and the example host call. There is no
// renderer and no sound device: what they would show or play is written to the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: the scenes in build order, the frame loop, input for the next
    /// frame, the GUI drawn in the last frame and the loaded objects.
    /// </summary>
    public static class Engine
    {
        public static TextWriter Log = Console.Out;
        public static bool Quit { get; internal set; }
        public static IReadOnlyList<GameObject> Objects => objects;
        public static IReadOnlyList<(string kind, string text)> Drawn => drawn;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static (string name, Action build)[] scenes = { };
        internal static int level;
        internal static int? pendingLoad;
        internal static float time;
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static Vector3 mousePosition;
        static readonly List<(string kind, string text)> drawn = new List<(string kind, string text)>();
        static string click;

        public static void SetScenes(params (string name, Action build)[] buildOrder)
        {
            scenes = buildOrder;
        }

        /// <summary>Starts afresh: every object goes, kept or not, and the first scene is built.</summary>
        public static void LoadFirst()
        {
            objects.Clear();
            behaviours.Clear();
            drawn.Clear();
            Quit = false;
            Load(0);
        }

        public static void SavePrefsTo(string path)
        {
            PlayerPrefs.Open(path);
        }

        public static void Click(string text)
        {
            click = text;
        }

        public static void Press(params KeyCode[] keys)
        {
            held.UnionWith(keys);
        }

        public static void ClickAt(Vector3 screenPoint)
        {
            mousePosition = screenPoint;
            held.Add(KeyCode.Mouse0);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !Quit; i++)
                Frame();
        }

        public static void Frame()
        {
            time += Time.deltaTime;
            MonoBehaviour[] all = behaviours.ToArray();
            foreach (MonoBehaviour b in all)
                if (b.enabled && !b.started)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            foreach (MonoBehaviour b in all)
                if (b.enabled)
                    Call(b, "Update", null);
            drawn.Clear();
            // OnGUI runs once a frame here, while Unity can call it several times a frame, once
            // for each GUI event.
            foreach (MonoBehaviour b in all)
                if (b.enabled)
                    Call(b, "OnGUI", null);
            held.Clear();
            click = null;
            if (pendingLoad is int index)
            {
                pendingLoad = null;
                Load(index);
            }
        }

        static void Load(int index)
        {
            objects.RemoveAll(o => !o.kept);
            behaviours.RemoveAll(b => !b.gameObject.kept);
            level = index;
            scenes[index].build();
            Log.WriteLine("Loaded scene " + scenes[index].name);
        }

        /// <summary>Calls the named method, public or not, passing value where it takes one argument.</summary>
        internal static bool Call(MonoBehaviour target, string method, object value)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // An exception from a script escapes Frame, and the rest of that frame is skipped.
            // Unity logs the exception and goes on with the other scripts.
            m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { value } : null, null);
            return m != null;
        }

        internal static void Error(string message)
        {
            Log.WriteLine("Error: " + message);
        }

        internal static void Draw(string kind, string text)
        {
            drawn.Add((kind, text));
        }

        internal static bool Button(string text)
        {
            Draw("Button", text);
            if (click == null || text.Split('\n')[0] != click)
                return false;
            click = null;
            return true;
        }
    }

    public static class Application
    {
        public static int loadedLevel => Engine.level;
        public static string loadedLevelName => Engine.scenes[Engine.level].name;
        public static int levelCount => Engine.scenes.Length;

        public static void LoadLevel(string name)
        {
            LoadLevel(Array.FindIndex(Engine.scenes, s => s.name == name), name);
        }

        public static void LoadLevel(int index)
        {
            LoadLevel(index, index.ToString());
        }

        static void LoadLevel(int index, string name)
        {
            if (index < 0 || index >= levelCount)
                Engine.Error("Scene " + name + " is not in the build");
            else
                Engine.pendingLoad = index;
        }

        /// <summary>
        /// This only logs and sets Engine.Quit, which stops the host's loops. Unity's player closes
        /// the application.
        /// </summary>
        public static void Quit()
        {
            Engine.Log.WriteLine("Application.Quit");
            Engine.Quit = true;
        }
    }

    public static class Time
    {
        public static float time => Engine.time;
        /// <summary>
        /// This is a fixed step. Unity's deltaTime is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Screen
    {
        public static int width => 1200;
        public static int height => 800;
    }

    public enum KeyCode { A, D, F, R, S, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, Mouse0 }

    /// <summary>Keys and the left button are held for one frame, so each is down in that frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition => Engine.mousePosition;

        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.held.Contains(key);
        /// <summary>
        /// Only button 0 is known here. Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && Engine.held.Contains(KeyCode.Mouse0);
        public static bool GetMouseButtonDown(int button) => GetMouseButton(button);
    }

    /// <summary>Kept in memory and, where the host names a file, saved to it as key=value lines.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        internal static void Open(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                    values[line.Substring(0, line.LastIndexOf('='))] = int.Parse(line.Substring(line.LastIndexOf('=') + 1));
        }

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int value) ? value : defaultValue;

        /// <summary>
        /// The file is written on every SetInt and DeleteAll. Unity keeps prefs in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        static void Save()
        {
            if (file != null)
                File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log.WriteLine(message);
        }
    }

    public class AudioClip : Object
    {
    }

    public static class AudioSource
    {
        /// <summary>
        /// This writes a log line instead of playing. Unity creates a temporary object with an
        /// AudioSource that plays the clip.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
            Engine.Log.WriteLine(FormattableString.Invariant($"Sound: {clip.name} (volume {volume})"));
        }
    }

    /// <summary>Assets are read from the Resources folder beside the running program.</summary>
    public static class Resources
    {
        /// <summary>
        /// This only finds a .wav file and gives an AudioClip. Unity's Resources.Load returns an
        /// asset of any type at that path.
        /// </summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav");
            return File.Exists(file) ? new AudioClip { name = Path.GetFileName(path) } : null;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
