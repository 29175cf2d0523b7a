// Stand-in for the Unity engine's runtime services and plain components: Time, Input, Screen,
// Physics, Camera, Debug, Application, PlayerPrefs (written through to a file), Resources, art
// placeholders, and the recording Animator, AudioSource, ParticleSystem, Rigidbody and colliders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float frame)
        {
            frameCount++;
            deltaTime = frame * timeScale;
            time += deltaTime;
        }

        internal static void Reset() { timeScale = 1f; deltaTime = 0; time = 0; }
    }

    public static class Input
    {
        internal static Vector3 _position;
        internal static bool _pressed;
        static bool _was, _down, _up;

        internal static void Latch()
        {
            _down = _pressed && !_was;
            _up = !_pressed && _was;
            _was = _pressed;
        }

        public static Vector3 mousePosition { get { return _position; } }
        /// <summary>
        /// Only button 0 is tracked. Buttons 1 and 2, which Unity reports for the right and middle
        /// buttons, always read false here.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && _down; }
        public static bool GetMouseButton(int button) { return button == 0 && _pressed; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && _up; }
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 640;
        public static int height { get; private set; } = 1136;
        /// <summary>
        /// Mirrors the window size, unlike Unity, where it is the display's own resolution.
        /// </summary>
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    /// <summary>No simulation: bodies move only where the game puts them, and rays hit nothing.</summary>
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit();
            return false;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
        /// <summary>
        /// Ignores pos: every ray starts at the camera and points along its forward, where Unity
        /// casts through the given screen pixel.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos) { return new Ray { origin = transform.position, direction = transform.forward }; }
        /// <summary>
        /// Ignores pos and returns the camera's position, where Unity maps the screen point into
        /// the world.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 pos) { return transform.position; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        static void Write(string text, string stack, LogType type)
        {
            Console.WriteLine(text);
            Application.Raise(text, stack, type);
        }
        public static void Log(object message) { Write(message == null ? "Null" : message.ToString(), "", LogType.Log); }
        /// <summary>
        /// Adds an "Error: " prefix that Unity's LogError does not add.
        /// </summary>
        public static void LogError(object message) { Write("Error: " + message, "", LogType.Error); }
        public static void LogException(Exception e) { Write(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public static class Application
    {
        public static bool isEditor { get { return false; } }
        public static event Action<string, string, LogType> logMessageReceived;
        internal static void Raise(string text, string stack, LogType type)
        {
            if (logMessageReceived != null) logMessageReceived(text, stack, type);
        }
    }

    /// <summary>Kept in memory and written through to the file named by UNITY_PLAYERPREFS (default PlayerPrefs.txt).</summary>
    public static class PlayerPrefs
    {
        static string _path;
        static Dictionary<string, string> _values = new Dictionary<string, string>();

        static Dictionary<string, string> Values
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
                if (string.IsNullOrEmpty(path)) path = "PlayerPrefs.txt";
                if (path != _path)
                {
                    _path = path;
                    _values = new Dictionary<string, string>();
                    if (File.Exists(path))
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) _values[line.Substring(0, tab)] = Unescape(line.Substring(tab + 1));
                        }
                }
                return _values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t"); }
        static string Unescape(string s) { return s.Replace("\\t", "\t").Replace("\\n", "\n").Replace("\\\\", "\\"); }

        static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Values) lines.Add(pair.Key + "\t" + Escape(pair.Value));
            File.WriteAllLines(_path, lines);
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            string s;
            int v;
            // An int stored with SetString still reads back here if it parses, while Unity returns
            // the default for a key saved as a string.
            return Values.TryGetValue(key, out s) && int.TryParse(s, out v) ? v : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            string s;
            return Values.TryGetValue(key, out s) ? s : defaultValue;
        }
        /// <summary>
        /// Each set rewrites the whole file at once, where Unity keeps changes in memory until Save
        /// or quitting.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); Save(); }
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    public static class Resources
    {
        /// <summary>
        /// The type argument is ignored; Unity returns only an asset of that type at the path.
        /// </summary>
        public static Object Load(string path, Type type) { return Engine.LoadResource(path); }
        public static T Load<T>(string path) where T : Object { return Engine.LoadResource(path) as T; }
    }

    /// <summary>Art is a blank placeholder with a name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(texture.name); }
    }
    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }
    public class Material : Object { public Material(string name) { this.name = name; } }
    public class Texture2D : Object
    {
        public Texture2D(string name) { this.name = name; }
        /// <summary>
        /// Always 1 by 1, whatever the image, where a real texture reports its pixel size.
        /// </summary>
        public int width { get { return 1; } }
        public int height { get { return 1; } }
    }

    /// <summary>Records its parameters and plays nothing.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { _bools[name] = value; }
        public bool GetBool(string name) { bool v; return _bools.TryGetValue(name, out v) && v; }
    }

    /// <summary>Records what it plays and makes no sound.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>Every clip started, by Play or PlayOneShot, with the volume it played at.</summary>
        public readonly List<KeyValuePair<AudioClip, float>> played = new List<KeyValuePair<AudioClip, float>>();

        public void Play() { isPlaying = true; played.Add(new KeyValuePair<AudioClip, float>(clip, volume)); }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip c, float volumeScale = 1f) { played.Add(new KeyValuePair<AudioClip, float>(c, volume * volumeScale)); }
    }

    /// <summary>Records Play and Stop.</summary>
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public int playCount;
        public Color startColor;
        public void Play() { isPlaying = true; playCount++; }
        public void Stop() { isPlaying = false; }
        public MainModule main { get { return new MainModule(this); } }

        public struct MainModule
        {
            readonly ParticleSystem _system;
            internal MainModule(ParticleSystem system) { _system = system; }
            public Color startColor { get { return _system.startColor; } set { _system.startColor = value; } }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        public Vector3 angularVelocity;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    /// <summary>A contact, as the host hands it to OnCollisionEnter.</summary>
    public class Collision
    {
        public Collision(Collider collider) { this.collider = collider; }
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    /// <summary>Reads file:// addresses; there is no network, so any other address reports an error.</summary>
    public class WWW : IEnumerator
    {
        public WWW(string url)
        {
            const string scheme = "file://";
            if (url != null && url.StartsWith(scheme) && File.Exists(url.Substring(scheme.Length)))
                texture = new Texture2D(Path.GetFileNameWithoutExtension(url.Substring(scheme.Length)));
            else
                error = "Cannot resolve destination host";
        }
        public string error { get; private set; }
        public Texture2D texture { get; private set; }
        public bool isDone { get { return true; } }
        object IEnumerator.Current { get { return null; } }
        bool IEnumerator.MoveNext() { return false; }
        void IEnumerator.Reset() { }
    }
}
