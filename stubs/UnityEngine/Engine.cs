// Stand-in for the Unity engine, which these machines lack and which is not rebuilt: objects,
// components, a scene, timed invokes and a frame loop that a host drives, with only the members that
// the game's scripts call. It leaves out rendering, sound output, gravity and collisions: a rigidbody
// only moves by its velocity, and a trigger box only notices a rigidbody's position inside it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static implicit operator bool(Object o) => o != null;

        /// <summary>Copies a GameObject with its components and child objects, placed at position and
        /// rotation; references inside the copy point into the copy.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy((GameObject)original, map);
            foreach (var o in map.Values)
                for (var t = o.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(o) is Object v && map.TryGetValue(v, out var n)) f.SetValue(o, n);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject go, Dictionary<Object, Object> map)
        {
            var copy = (GameObject)go.MemberwiseClone();
            map[go] = copy;
            copy.components = go.components.Select(c => (Component)(map[c] = (Component)c.MemberwiseClone())).ToList();
            copy.transform.children = go.transform.children.Select(c => Copy(c.gameObject, map).transform).ToList();
            Host.objects.Add(copy);
            return copy;
        }

        /// <summary>Removes the component obj from its object after t seconds of game time.</summary>
        public static void Destroy(Object obj, float t) => Host.Later(t, () => ((Component)obj).gameObject.components.Remove((Component)obj));
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public bool activeSelf = true;
        public GameObject() { AddComponent<Transform>(); Host.objects.Add(this); }
        public Transform transform => (Transform)components[0];
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Collider collider => GetComponent<Collider>();
        public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        /// <summary>Calls the named method of this script after seconds of game time.</summary>
        public void Invoke(string methodName, float seconds) => Host.Later(seconds, () => Host.Send(this, methodName));
    }

    /// <summary>A child keeps its place relative to its parent: it stores its local position and
    /// rotation.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var (p, r) = (position, rotation);
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                (position, rotation) = (p, r);
            }
        }
        public Vector3 position
        {
            get => parent ? parent.position + parent.rotation * localPosition : localPosition;
            set => localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value;
        }
        public Quaternion rotation
        {
            get => parent ? parent.rotation * localRotation : localRotation;
            set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
        }
        public Vector3 forward => rotation * Vector3.forward;
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position, Vector3.up);
    }

    public class RectTransform : Transform { }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public void MovePosition(Vector3 position) => transform.position = position;
        public void MoveRotation(Quaternion rotation) => transform.rotation = rotation;
    }

    /// <summary>A box of size centred on its object; a trigger notices rigidbodies inside it.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);
        internal bool Holds(Vector3 p)
        {
            var d = p - transform.position;
            return Math.Abs(d.x) * 2 <= size.x && Math.Abs(d.y) * 2 <= size.y && Math.Abs(d.z) * 2 <= size.z;
        }
    }

    public class Camera : Behaviour { }
    public class AudioClip : Object { }
    public class Material : Object { }
    public class HideInInspector : Attribute { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop, isPlaying;
        public void Play() => isPlaying = true;
    }

    public static class Time
    {
        /// <summary>The frame's real length in seconds, not scaled by timeScale.</summary>
        public static float deltaTime;
        public static float timeScale = 1, fixedDeltaTime = 0.02f;
        public static float time;
    }

    public static class Input
    {
        /// <summary>The buttons that the host pressed for the next frame.</summary>
        public static HashSet<string> pressed = new HashSet<string>();
        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
    }

    public static class Application
    {
        public static int targetFrameRate, loadedLevel;
        /// <summary>The builders of the levels, by index, that the host registers.</summary>
        public static Dictionary<int, Action> levels = new Dictionary<int, Action>();
        /// <summary>Clears the scene and pending invokes, and builds level index again.</summary>
        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            Host.objects.Clear();
            Host.pending.Clear();
            levels[index]();
        }
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Screen { public static int width = 1920, height = 1080; }

    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

    /// <summary>The scene and the frame loop: the host calls Frame for each frame it runs.</summary>
    public static class Host
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<(float due, Action act)> pending = new List<(float, Action)>();
        static float physicsTime;

        internal static void Later(float seconds, Action act) => pending.Add((Time.time + seconds, act));

        /// <summary>Keeps go and its children out of the level, to be instantiated.</summary>
        public static void Prefab(GameObject go)
        {
            objects.Remove(go);
            go.transform.children.ForEach(c => Prefab(c.gameObject));
        }

        internal static void Send(MonoBehaviour b, string method, params object[] args)
        {
            try { b.GetType().GetMethod(method)?.Invoke(b, args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        static IEnumerable<T> Live<T>() where T : Component =>
            objects.ToList().Where(g => g.activeInHierarchy && objects.Contains(g)).SelectMany(g => g.components.OfType<T>().ToList());

        static void SendAll(string method, params object[] args)
        {
            foreach (var b in Live<MonoBehaviour>())
                if (b.started && b.enabled) Send(b, method, args);
        }

        /// <summary>Runs one frame that lasted seconds of real time: Start on new scripts, the physics
        /// steps that fit into its game time, Update, LateUpdate, OnGUI, then the invokes and destroys
        /// that fall due.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds;
            Time.time += seconds * Time.timeScale;
            foreach (var b in Live<MonoBehaviour>())
                if (!b.started && b.enabled) { b.started = true; Send(b, "Start"); }
            while (Time.fixedDeltaTime > 0 && physicsTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                physicsTime += Time.fixedDeltaTime;
                SendAll("FixedUpdate");
                foreach (var body in Live<Rigidbody>()) body.transform.position += body.velocity * Time.fixedDeltaTime;
                foreach (var box in Live<Collider>().Where(c => c.isTrigger))
                    foreach (var body in Live<Rigidbody>().Where(r => r.gameObject.collider && box.Holds(r.transform.position)))
                        foreach (var b in box.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(b, "OnTriggerStay", body.gameObject.collider);
            }
            SendAll("Update");
            SendAll("LateUpdate");
            SendAll("OnGUI");
            foreach (var p in pending.Where(p => p.due <= Time.time + 1e-5f).OrderBy(p => p.due).ToList())
            {
                pending.Remove(p);
                p.act();
            }
            Input.pressed.Clear();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour { public Color color; }
    public class Text : Behaviour { public string text; }
}
