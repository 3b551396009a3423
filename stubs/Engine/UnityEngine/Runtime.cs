// Stand-in for the Unity engine's runtime services the game's scripts call: Time, Input,
// PlayerPrefs (kept in a file under Application.persistentDataPath), Resources (assets the host
// registers, text assets from files), Application, QualitySettings, Debug (printed to the
// console), and the plain components Camera, renderers, Collider, AudioClip and AudioSource
// (which renders or plays nothing, but keeps what it was asked to play).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        static float s_timeScale = 1f;

        /// <summary>Seconds of the last frame, scaled by timeScale.</summary>
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value; }
        }

        internal static void Advance(float realDelta)
        {
            frameCount++;
            deltaTime = realDelta * s_timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            s_timeScale = 1f;
            deltaTime = 0f;
            time = 0f;
        }
    }

    public enum KeyCode
    {
        None,
        Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, PageUp, PageDown,
    }

    /// <summary>What the host pressed: Down and Up hold for the one frame in which they happen.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_up = new HashSet<KeyCode>();
        static bool s_mouseHeld, s_mouseDown, s_mouseUp;

        public static Vector3 mousePosition { get; private set; }

        public static bool anyKey { get { return s_held.Count > 0 || s_mouseHeld; } }
        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_up.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_mouseDown; }
        public static bool GetMouseButton(int button) { return button == 0 && s_mouseHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_mouseUp; }

        /// <summary>Host side: a key goes down (true) or up (false) before the next frame.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down && s_held.Add(key))
                s_down.Add(key);
            else if (!down && s_held.Remove(key))
                s_up.Add(key);
        }

        /// <summary>Host side: the left button's state and the pointer, in pixels from the bottom left.</summary>
        public static void SetMouse(bool held, Vector3 position)
        {
            mousePosition = position;
            if (held && !s_mouseHeld)
                s_mouseDown = true;
            if (!held && s_mouseHeld)
                s_mouseUp = true;
            s_mouseHeld = held;
        }

        internal static void EndFrame()
        {
            s_down.Clear();
            s_up.Clear();
            s_mouseDown = false;
            s_mouseUp = false;
        }

        internal static void Reset()
        {
            EndFrame();
            s_held.Clear();
            s_mouseHeld = false;
        }
    }

    /// <summary>Integer settings kept as key=value lines in a file.</summary>
    public static class PlayerPrefs
    {
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, int> Load()
        {
            Dictionary<string, int> prefs = new Dictionary<string, int>();
            if (File.Exists(FilePath))
            {
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    int eq = line.LastIndexOf('=');
                    int value;
                    if (eq > 0 && int.TryParse(line.Substring(eq + 1), out value))
                        prefs[line.Substring(0, eq)] = value;
                }
            }
            return prefs;
        }

        public static bool HasKey(string key) { return Load().ContainsKey(key); }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Load().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Load();
            prefs[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> kv in prefs)
                lines.Add(kv.Key + "=" + kv.Value);
            File.WriteAllLines(FilePath, lines);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }

        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.FindAsset(path); }

        /// <summary>A text asset not registered by the host is read from Data/Resources/path.txt.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Engine.FindAsset(path);
            if (asset != null && systemTypeInstance.IsInstanceOfType(asset))
                return asset;
            string file = Path.Combine(Application.dataPath, "Resources", path + ".txt");
            if (systemTypeInstance == typeof(TextAsset) && File.Exists(file))
                return new TextAsset(File.ReadAllText(file));
            return null;
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
        IPhonePlayer,
    }

    public static class Application
    {
        public static int targetFrameRate;

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        /// <summary>GAME_DATA_DIR, else the user's local application data folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "tabletennis");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static string dataPath { get { return Path.Combine(persistentDataPath, "Data"); } }

        /// <summary>The scene is loaded at the end of the current frame.</summary>
        public static void LoadLevel(string name) { Engine.RequestScene(name); }

        public static void Quit() { Engine.quitRequested = true; }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }

        /// <summary>Nothing is drawn here.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public class Camera : Behaviour
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
        public void Clear() { }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.length = (float)lengthSamples / frequency;
            return clip;
        }
    }

    /// <summary>Plays nothing; keeps the clip it was asked to play, how often, and for how long it would sound.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public AudioClip lastPlayed;
        public int playCount;
        bool m_playing;
        float m_end;

        public bool isPlaying { get { return m_playing && (loop || Time.time < m_end); } }

        public void Play() { Sound(clip); }

        public void PlayOneShot(AudioClip oneShot) { Sound(oneShot); }

        public void Stop() { m_playing = false; }

        void Sound(AudioClip c)
        {
            if (c == null)
                return;
            lastPlayed = c;
            playCount++;
            m_playing = true;
            m_end = Time.time + c.length;
        }
    }

    public class WWW
    {
    }
}
