// Stand-in for Unity's engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only what
// src/ calls and the host needs, with a plain player loop, no rendering and no collisions.
using System;
using System.Collections.Generic;
using System.Linq;
using static System.Reflection.BindingFlags;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class SerializeFieldAttribute : Attribute { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new(0, 1, 0);
        public static Vector3 forward => new(0, 0, 1);
        public static Vector3 right => new(1, 0, 0);
        public static Vector3 left => new(-1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion { public static Quaternion identity => default; }

    public struct Ray { public Vector3 direction; }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    public static class Random
    {
        static readonly System.Random rng = new();
        public static int Range(int min, int max) => rng.Next(min, max);
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime, time;
    }

    public enum KeyCode { Mouse0 }

    public static class Input
    {
        internal static bool held;
        public static Vector3 mousePosition;
        /// <summary>
        /// Every key reads the same held flag, which only the host sets; Unity reports each key on
        /// its own.
        /// </summary>
        public static bool GetKey(KeyCode key) => held;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the life of the process, unlike Unity's
        /// PlayerPrefs, which are saved between runs.
        /// </summary>
        internal static Dictionary<string, object> keys = new();
        public static int GetInt(string key) => keys.GetValueOrDefault(key) is int i ? i : 0;
        public static string GetString(string key) => keys.GetValueOrDefault(key) as string ?? "";
        public static void SetInt(string key, int value) => keys[key] = value;
        public static void SetString(string key, string value) => keys[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("the phone vibrated");
    }

#pragma warning disable CS0660, CS0661
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T FindObjectOfType<T>() where T : Object => SceneManager.running().OfType<T>().FirstOrDefault();

        /// <summary>
        /// Takes effect at once and accepts only a GameObject; Unity's Destroy accepts any Object
        /// and delays the destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(GameObject original)
        {
            foreach (var g in original.tree())
            {
                g.destroyed = true;
                g.comps.ForEach(c => c.destroyed = true);
                SceneManager.objects.Remove(g);
            }
        }

        // Copies the object with its children and components; fields that pointed into the original
        // point at the copy's own parts.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = clone(original, null, map);
            copy.name += "(Clone)";
            copy.transform.position = position;
            foreach (var c in map.Values.OfType<Component>())
                foreach (var f in c.GetType().GetFields(Instance | Public | NonPublic))
                    if (f.GetValue(c) is Object o && map.ContainsKey(o)) f.SetValue(c, map[o]);
            return copy;
        }

        static GameObject clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(original.name) { tag = original.tag, active = original.active };
            map[original] = g;
            g.transform.parent = parent;
            g.transform.local = original.transform.local;
            foreach (var c in original.comps.Where(c => c is not Transform))
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = g;
                g.comps.Add(k);
                map[c] = k;
            }
            original.transform.kids.ForEach(t => clone(t.gameObject, g.transform, map));
            return g;
        }
    }
#pragma warning restore CS0660, CS0661

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal bool active = true;
        internal List<Component> comps = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        /// <summary>
        /// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value) => active = value;
        /// <summary>
        /// Unity calls Awake and OnEnable on a newly added script; this stub calls nothing on it
        /// when it is added.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            comps.Add(c);
            return c;
        }
        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        internal bool live => active && !destroyed && (transform.parent is null || transform.parent.gameObject.live);
        internal IEnumerable<GameObject> tree() => transform.kids.SelectMany(t => t.gameObject.tree()).Prepend(this);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool started;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
    }

    public class Behaviour : Component { }
    public class MonoBehaviour : Behaviour { }
    public class Collider : Component { }

    public class Transform : Component
    {
        internal Vector3 local;
        internal List<Transform> kids = new();
        Transform up;

        // A child keeps its place relative to its parent.
        public Transform parent
        {
            get => up;
            set { var p = position; up?.kids.Remove(this); up = value; up?.kids.Add(this); position = p; }
        }
        public Vector3 position
        {
            get => up is null ? local : up.position + local;
            set => local = up is null ? value : value - up.position;
        }
        public void Translate(Vector3 translation) => position += translation;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        internal void step()
        {
            velocity.y -= 9.81f * 0.02f;
            transform.Translate(velocity * 0.02f);
        }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1;
        float begun;
        void Start() => begun = Time.time;
        public bool isPlaying => Time.time < begun + duration;
    }

    // A portrait phone screen of 1080 x 1920 pixels with a 60 degree vertical field of view.
    public class Camera : Behaviour
    {
        /// <summary>
        /// Gives the first running camera whatever its tag, whereas Unity's Camera.main gives the
        /// first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();
        /// <summary>
        /// The ray ignores the camera's position and rotation and assumes a fixed screen size;
        /// Unity's ray starts at the camera and follows its transform and the real screen.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pixel)
        {
            float t = MathF.Tan(MathF.PI / 6), x = (pixel.x / 540 - 1) * t * 1080 / 1920, y = (pixel.y / 960 - 1) * t;
            return new Ray { direction = new Vector3(x, y, 1) * (1 / MathF.Sqrt(x * x + y * y + 1)) };
        }
    }

    public class AudioSource : Behaviour
    {
        public void Play() => Console.WriteLine($"sound: {gameObject.name}");
    }

    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { public Sprite sprite; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static List<GameObject> objects = new();
        internal static string scene = "", next;
        internal static Action<string> build;
        static float steps;

        public static void LoadScene(string name) => next = name;

        internal static List<Component> running() => objects.Where(g => g.live).SelectMany(g => g.comps).ToList();

        // Calls a script's message by name, as Unity does, private or public.
        internal static void call(Component c, string method, params object[] args) =>
            c.GetType().GetMethod(method, Instance | Public | NonPublic)?.Invoke(c, args);

        // Start before a script's first message, then the method, on every script of an active object.
        static void run(string method)
        {
            foreach (var c in running().Where(c => c.gameObject.live))
            {
                if (!c.started) { c.started = true; call(c, "Start"); }
                if (method != null) call(c, method);
            }
        }

        // One frame of Unity's player loop.
        internal static void frame()
        {
            run(null);
            for (steps += Time.timeScale; steps >= 1; steps--)
            {
                run("FixedUpdate");
                running().OfType<Rigidbody>().ToList().ForEach(r => r.step());
            }
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            run("Update");
            if (next == null) return;
            objects.ToList().ForEach(Object.Destroy);
            scene = next;
            next = null;
            Console.WriteLine($"scene: {scene}");
            build(scene);
            running().ForEach(c => call(c, "OnLevelWasLoaded"));
            run(null);
        }
    }
}
