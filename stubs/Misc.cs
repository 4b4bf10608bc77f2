// Stand-in for the Unity engine (not Unity's code): application, saved preferences, input, assets,
// scene loading, and plain components that hold state without drawing or playing anything.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        static string dataPath;
        public static int targetFrameRate { get; set; }
        public static string version { get; set; } = "1.0";
        /// <summary>Where saves go; tests point it at a temporary folder.</summary>
        public static string persistentDataPath
        {
            get => dataPath ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GameSave");
            set => dataPath = value;
        }
        /// <summary>
        /// This only sets a flag and returns, and nothing exits in this call. A Unity player shuts
        /// down on Quit.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;
    }

    /// <summary>Kept as a JSON file in persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, string> Values
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                }
                return values;
            }
        }
        static void Write()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetString(string key, string value) { Values[key] = value; Write(); }
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() { Values.Clear(); Write(); }
        public static void Save() => Write();
    }

    public enum KeyCode { None, Space, A, D, H, J, K, L, S, W, Return, Escape, Mouse0 }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
        /// <summary>The key counts as pressed during the next frame only.</summary>
        public static void Press(KeyCode key) => next.Add(key);
        internal static void BeginFrame() { pressed.UnionWith(next); next.Clear(); }
        internal static void EndFrame() => pressed.Clear();
        public static bool anyKeyDown => pressed.Count > 0;
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static float GetAxisRaw(string axis)
        {
            // Only Horizontal is read, from A and D that were pressed for this frame, not keys
            // held down. Unity reads held keys and arrows, has a Vertical axis by default, and
            // throws for an axis that is not set up.
            if (axis != "Horizontal") return 0;
            return (pressed.Contains(KeyCode.D) ? 1 : 0) - (pressed.Contains(KeyCode.A) ? 1 : 0);
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        /// <summary>Where the build's Resources folder is; the game's data files are copied there.</summary>
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static void Register(string path, Object asset) { asset.name ??= path; assets[path] = asset; }

        public static Object Load(string path) => Load<Object>(path);
        public static T Load<T>(string path) where T : Object
        {
            if (assets.TryGetValue(path, out Object o) && o is T t) return t;
            if (typeof(T) == typeof(TextAsset) || typeof(T) == typeof(Object))
            {
                string dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? "");
                string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
                if (file != null) return new TextAsset(File.ReadAllText(file)) { name = path } as T;
            }
            // Art and sound nobody registered are blank placeholders.
            if (typeof(T) == typeof(Sprite)) return new Sprite { name = path } as T;
            if (typeof(T) == typeof(AudioClip)) return new AudioClip { name = path } as T;
            return null;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    /// <summary>Records what it was told to play; nothing is animated.</summary>
    public class Animator : Behaviour
    {
        public AnimatorUpdateMode updateMode;
        public string lastTrigger, lastState;
        public void SetTrigger(string name) => lastTrigger = name;
        public void Play(string state) => lastState = state;
    }

    public class Animation : Behaviour
    {
        public int playCount;
        /// <summary>
        /// This always counts the call and returns true. Unity's Animation.Play returns false when
        /// there is no default clip to play.
        /// </summary>
        public bool Play() { playCount++; return true; }
    }

    /// <summary>Holds a clip and volume; no sound is output.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop is called. In Unity it turns false by itself when a clip
        /// that does not loop reaches its end.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }

    public class Canvas : Behaviour { }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<(string name, AsyncOperation op)> pending = new List<(string, AsyncOperation)>();
        public static string activeScene { get; private set; }

        /// <summary>The host registers what each scene holds.</summary>
        public static void Register(string name, Action build) => scenes[name] = build;

        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build)) throw new ArgumentException("Scene '" + name + "' is not registered");
            // The old scene is unloaded and the new one is built at once, within this call.
            // Unity's LoadScene completes in the next frame.
            Engine.UnloadScene();
            activeScene = name;
            Engine.BuildScene(build);
        }

        /// <summary>Loads over a few frames up to 0.9, then waits for allowSceneActivation.</summary>
        public static AsyncOperation LoadSceneAsync(string name)
        {
            var op = new AsyncOperation();
            pending.Add((name, op));
            return op;
        }

        internal static void Tick()
        {
            foreach (var p in pending.ToList())
            {
                if (p.op.progress < 0.9f) { p.op.progress = Math.Min(0.9f, p.op.progress + 0.3f); continue; }
                if (!p.op.allowSceneActivation) continue;
                pending.Remove(p);
                LoadScene(p.name);
                p.op.progress = 1;
                p.op.isDone = true;
            }
        }
    }
}
