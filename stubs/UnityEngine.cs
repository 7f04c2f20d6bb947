// Stand-in for the Unity engine, which cannot run here: only the members that the game's scripts call,
// and a frame loop (Engine.Frame) that the start and the tests drive in place of the editor. No window,
// no rendering: a scene is a list of objects, and circle colliders give the 2D contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        internal Vector3 Turn(float degrees)
        {
            double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
            return new Vector3((float)(x * c - y * s), (float)(x * s + y * c), z);
        }
    }

    /// <summary>
    /// Quaternion keeps none of its four values in this stub, unlike Unity, where they are the
    /// rotation's components.
    /// </summary>
    public struct Quaternion { public Quaternion(float x, float y, float z, float w) { } }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public enum KeyCode { Escape = 27 }

    public class Object
    {
        /// <summary>
        /// The rotation is ignored here, unlike Unity, which turns the copy by it.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject { tag = original.tag };
            foreach (var c in original.components.Skip(1)) copy.components.Add(c.Copy(copy));
            copy.transform.position = position;
            return copy;
        }

        /// <summary>
        /// Destroying a component does nothing in this stub, unlike Unity, which removes it. A
        /// destroyed object's children also stay here, whereas Unity destroys them with it.
        /// </summary>
        public static void Destroy(Object obj) { if (obj is GameObject g) g.destroyed = true; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform => (Transform)components[0];

        /// <summary>A new object joins the scene, as in Unity; a prefab is taken out of Engine.scene.</summary>
        public GameObject() { AddComponent<Transform>(); Engine.scene.Add(this); }

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.activeSelf && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Copy(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        public void StartCoroutine(IEnumerator routine) => Engine.Run(routine, this);
        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
    }

    /// <summary>Position and a turn about z; a child's world position follows its parent's.</summary>
    public class Transform : Component
    {
        Vector3 local;
        float angle;
        public Transform parent;
        float turn => angle + (parent?.turn ?? 0);

        public Vector3 position
        {
            get => parent == null ? local : parent.position + local.Turn(parent.turn);
            set => local = parent == null ? value : (value - parent.position).Turn(-parent.turn);
        }

        public void Translate(Vector3 v) => position += v.Turn(turn);
        /// <summary>
        /// Only the z angle is used here, while Unity's Rotate also turns about x and y.
        /// </summary>
        public void Rotate(Vector3 euler) => angle += euler.z;
    }

    public class SpriteRenderer : Component { public Color color; }

    public class CircleCollider2D : Component { public float radius = 0.5f; }

    public class Collision2D { public GameObject gameObject; }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Input
    {
        internal static bool tap, escape;
        /// <summary>
        /// This is true only on a tap's frame in this stub, unlike Unity, where GetMouseButton
        /// stays true for as long as the button is held.
        /// </summary>
        public static bool GetMouseButton(int button) => tap && button == 0;
        public static bool GetMouseButtonDown(int button) => tap && button == 0;
        public static bool GetKeyDown(KeyCode key) => escape && key == KeyCode.Escape;
    }

    public static class Application { public static void Quit() => Engine.quit = true; }

    public static class Screen { public static void SetResolution(int width, int height, bool fullscreen) { } }

    /// <summary>Kept in a file of key=value lines, so that values outlive the program.</summary>
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";

        static Dictionary<string, string> Load() => File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => Load().ContainsKey(key);
        public static int GetInt(string key) => Load().TryGetValue(key, out var v) ? int.Parse(v) : 0;
        public static void SetInt(string key, int value)
        {
            var all = Load();
            all[key] = value.ToString();
            File.WriteAllLines(path, all.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    /// <summary>No account here: sign-in fails; what is reported is kept and shown on the console.</summary>
    public static class Social
    {
        public static readonly List<long> scores = new List<long>();
        public static readonly List<string> achievements = new List<string>();
        public static SocialPlatforms.ILocalUser localUser { get; } = new NoAccount();

        class NoAccount : SocialPlatforms.ILocalUser { public void Authenticate(Action<bool> callback) => callback(false); }

        public static void ReportScore(long score, string board, Action<bool> callback) { scores.Add(score); callback(true); }
        public static void ReportProgress(string id, double progress, Action<bool> callback) { achievements.Add(id); callback(true); }
        public static void ShowLeaderboardUI() => Console.WriteLine("Leaderboard: " + string.Join(", ", scores.OrderByDescending(s => s)));
        public static void ShowAchievementsUI() => Console.WriteLine("Achievements: " + string.Join(", ", achievements.Distinct()));
    }

    /// <summary>The editor's part: the scene, and one frame of fixed time (0.02 s) at a time.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        public static bool quit;
        internal static readonly List<(IEnumerator routine, double due, MonoBehaviour owner)> routines = new List<(IEnumerator, double, MonoBehaviour)>();
        static readonly HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();
        static int frames;
        static double time => frames * 0.02;

        public static void Reset()
        {
            scene.Clear();
            routines.Clear();
            touching.Clear();
            frames = 0;
            quit = false;
        }

        internal static void Run(IEnumerator routine, MonoBehaviour owner)
        {
            if (routine.MoveNext()) routines.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), owner));
        }

        /// <summary>Awake then Start for new scripts, FixedUpdate, contacts, Update, due coroutines, removals.</summary>
        public static void Frame(bool tap, bool escape)
        {
            frames++;
            Input.tap = tap;
            Input.escape = escape;
            var scripts = Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            // Awake waits for the next Frame here, unlike Unity, which calls it as soon as an
            // active object's script is created.
            foreach (var s in scripts.Where(s => !s.awoken).ToList()) { s.awoken = true; Send(s, "Awake"); }
            foreach (var s in scripts.Where(s => !s.started).ToList()) { s.started = true; Send(s, "Start"); }
            foreach (var s in scripts) Send(s, "FixedUpdate");
            var colliders = Live().SelectMany(g => g.components.OfType<CircleCollider2D>()).ToList();
            // Any two circle colliders that begin to overlap get OnCollisionEnter2D here, unlike
            // Unity, which needs a Rigidbody2D on at least one of them.
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    var d = a.transform.position - b.transform.position;
                    if (Math.Sqrt(d.x * d.x + d.y * d.y) >= a.radius + b.radius) touching.Remove((a, b));
                    else if (touching.Add((a, b))) { Hit(a, b); Hit(b, a); }
                }
            foreach (var s in scripts) Send(s, "Update");
            foreach (var r in routines.Where(r => r.due <= time + 1e-6).ToList()) { routines.Remove(r); Run(r.routine, r.owner); }
            touching.RemoveWhere(t => t.Item1.gameObject.destroyed || t.Item2.gameObject.destroyed);
            scene.RemoveAll(g => g.destroyed);
        }

        static List<GameObject> Live() => scene.Where(g => g.activeSelf).ToList();

        static void Hit(Component a, Component b)
        {
            foreach (var s in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                Send(s, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
        }

        static void Send(MonoBehaviour script, string message, params object[] args) =>
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text = ""; }
    public class Button : Component { public bool interactable = true; }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { void Authenticate(Action<bool> callback); }
}
