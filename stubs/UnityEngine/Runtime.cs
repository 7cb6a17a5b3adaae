// Stand-in for the Unity engine: time, screen, application, logging, PlayerPrefs, resources,
// input, camera, 2D physics, audio, animation, renderers, gizmos, yield instructions, the
// inspector attributes and scene management, as Unity documents them. Art and sound are blank
// placeholders with a name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime, unscaledDeltaTime, time, unscaledTime;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static int sleepTimeout;
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Application
    {
        public static string persistentDataPath = ".";
        public static int targetFrameRate = -1;
        /// <summary>
        /// Only prints the URL; Unity opens it with the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) => Engine.Out.WriteLine("OpenURL: " + url);
        /// <summary>
        /// Prints and sets a flag for the host; Unity's Quit shuts the player down.
        /// </summary>
        public static void Quit() { Engine.Out.WriteLine("Application.Quit"); Engine.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Out.WriteLine(message);
        public static void LogWarning(object message) => Engine.Out.WriteLine("Warning: " + message);
        public static void LogError(object message) { Engine.Errors++; Engine.Out.WriteLine("Error: " + message); }
    }

    /// <summary>Kept in a file under persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        static Dictionary<string, string> Values
        {
            get
            {
                if (s_values != null) return s_values;
                s_values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int eq = line.IndexOf('=');
                        if (eq > 0) s_values[Uri.UnescapeDataString(line.Substring(0, eq))] = Uri.UnescapeDataString(line.Substring(eq + 1));
                    }
                return s_values;
            }
        }
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetString(string key, string value) => Values[key] = value;
        /// <summary>
        /// Only Save writes the file, so in this stub values set without it are lost between runs,
        /// whereas Unity also writes them when the application quits.
        /// </summary>
        public static void Save() =>
            File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Engine.ResourceLoader(path) as T;
    }

    public static class Input
    {
        /// <summary>True for the one frame of a tap.</summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.s_tapThisFrame;
        public static Vector3 mousePosition => Engine.s_mousePosition;
    }

    /// <summary>100 screen pixels to a world unit, the screen centre at world (0, 0).</summary>
    public class Camera : Behaviour
    {
        public static Camera main => Engine.Objects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        /// <summary>
        /// Ignores the camera's position, size and projection and the z of p, unlike Unity, which
        /// maps through the camera's view.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3((p.x - Screen.width / 2f) / 100f, (p.y - Screen.height / 2f) / 100f, 0);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public static implicit operator bool(RaycastHit2D h) => h.collider;
    }

    /// <summary>
    /// Raycast ignores the direction and tests only the origin point, whereas Unity casts a ray
    /// along the direction.
    /// </summary>
    public static class Physics2D
    {
        /// <summary>With a zero direction: the most recently created active non-trigger collider under the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D { collider = Engine.Raycast(origin) };
    }

    public class Rigidbody2D : Component { }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        protected Collider2D() { Engine.AddCollider(this); }
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent) { var r = t.GetComponent<Rigidbody2D>(); if (r) return r; }
                return null;
            }
        }
        protected Vector2 Center => transform.TransformPoint(offset);
        protected Vector2 Scale => new Vector2(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));
        internal abstract bool OverlapPoint(Vector2 p);
        internal abstract Vector2 Closest(Vector2 p);
        internal bool Overlaps(Collider2D other)
        {
            if (this is CircleCollider2D c) return Vector2.Distance(other.Closest(Center), Center) <= c.WorldRadius;
            if (other is CircleCollider2D) return other.Overlaps(this);
            var a = (BoxCollider2D)this; var b = (BoxCollider2D)other;
            // Boxes are compared as axis-aligned rectangles that ignore rotation, while Unity's
            // BoxCollider2D turns with its transform.
            Vector2 ha = a.Half, hb = b.Half, d = a.Center - b.Center;
            return Math.Abs(d.x) <= ha.x + hb.x && Math.Abs(d.y) <= ha.y + hb.y;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal float WorldRadius => radius * Math.Max(Scale.x, Scale.y);
        internal override bool OverlapPoint(Vector2 p) => Vector2.Distance(p, Center) <= WorldRadius;
        internal override Vector2 Closest(Vector2 p)
        {
            Vector2 d = p - Center;
            float m = d.magnitude;
            return m <= WorldRadius ? p : Center + d / m * WorldRadius;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal Vector2 Half => new Vector2(size.x * Scale.x / 2f, size.y * Scale.y / 2f);
        internal override bool OverlapPoint(Vector2 p) => Closest(p) == p;
        internal override Vector2 Closest(Vector2 p)
        {
            Vector2 c = Center, h = Half;
            return new Vector2(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y));
        }
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name) => new AudioClip { name = name };
    }

    public class AudioSource : Behaviour
    {
        public bool mute, loop;
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>The last one-shot clip, for the host's screen.</summary>
        [NonSerialized] public AudioClip lastOneShot;
        /// <summary>
        /// Play only sets the flag, which stays true until Stop; Unity plays the clip and clears
        /// isPlaying when a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) { Debug.LogWarning("PlayOneShot was called with a null AudioClip."); return; }
            lastOneShot = clip;
        }
    }

    public class AnimationClip : Object { public float length = 0.5f; }

    public class Animator : Behaviour
    {
        [NonSerialized] public string state = "";
        public void Play(string stateName) => state = stateName;
        public void Play(int stateNameHash) => state = "#" + stateNameHash;
    }

    public class Sprite : Object
    {
        public static Sprite Create(string name) => new Sprite { name = name };
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component { public string text = ""; }

    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) => Engine.Out.WriteLine("Gizmos.DrawLine " + from + " -> " + to + " " + color);
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float m_seconds; public WaitForSeconds(float seconds) { m_seconds = seconds; } }
    public sealed class WaitForSecondsRealtime : YieldInstruction { internal readonly float m_seconds; public WaitForSecondsRealtime(float time) { m_seconds = time; } }
    public sealed class WaitUntil : YieldInstruction { internal readonly Func<bool> m_predicate; public WaitUntil(Func<bool> predicate) { m_predicate = predicate; } }
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<System.Collections.IEnumerator> m_stack = new Stack<System.Collections.IEnumerator>();
        internal object m_wait;
        internal float m_until;
        internal int m_startFrame;
        internal bool m_done;
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }
    public struct Scene { public string name { get; internal set; } }

    /// <summary>
    /// LoadSceneAsync ignores the mode, unlike Unity, where Additive keeps the scenes already open.
    /// </summary>
    public static class SceneManager
    {
        /// <summary>The scene is built at the next frame; only Single loads are used.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Engine.LoadSceneAsync(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.ActiveScene };
    }
}
