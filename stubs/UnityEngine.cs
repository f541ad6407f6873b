// Stand-in for the Unity engine (UnityEngine): only the types and members the scripts call, under Unity's
// own names. Engine, at the bottom, is not Unity's: it is the host's handle on the player loop that the real
// engine runs itself (scenes by name, one frame a call).
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        internal Object Clone() => (Object)MemberwiseClone();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.Active().SelectMany(g => g.components).OfType<T>().ToArray();

        /// <summary>
        /// Unlike Unity, which runs Awake on the copy inside Instantiate and applies the rotation,
        /// here the copies' scripts wait for the next Engine.Frame and the rotation argument is
        /// ignored.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            var copy = original.Copy(null, copies);
            foreach (var c in copies.Values.OfType<MonoBehaviour>())
                for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var f in t.GetFields(Engine.Any | BindingFlags.DeclaredOnly))
                        f.SetValue(c, Remap(f.GetValue(c), copies));
            copy.transform.position = position;
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object o && copies.TryGetValue(o, out var copy)) return copy;
            if (!(value is Object[] array)) return value;
            var mapped = (Object[])array.Clone();
            for (int i = 0; i < mapped.Length; i++) mapped[i] = (Object)Remap(mapped[i], copies);
            return mapped;
        }

        /// <summary>
        /// A component is marked destroyed at once, and a GameObject is removed at the end of the
        /// frame. Unity delays both until after the current update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject g) g.dying = true;
            else obj.destroyed = true;
        }

        /// <summary>
        /// Only a GameObject is accepted here, and a component would make the cast throw. Unity
        /// also accepts a component and keeps that component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool dying, kept;
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool active { get => activeSelf; set => SetActive(value); }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Only the flag changes here, while Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() => Attach(new T());

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);

        /// <summary>
        /// Components without the method are skipped in silence, unlike Unity, which by default
        /// logs an error when nothing receives the message.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                b.GetType().GetMethod(methodName, Engine.Any)?.Invoke(b, new[] { value });
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localScale = transform.localScale;
            copies[this] = copy;
            copies[transform] = copy.transform;
            foreach (var c in components.Where(c => !(c is Transform)))
            {
                var clone = copy.Attach((Component)c.Clone());
                if (clone is MonoBehaviour b) b.awake = b.started = false;
                copies[c] = clone;
            }
            foreach (var child in transform.children.ToList()) child.gameObject.Copy(copy.transform, copies);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        /// <summary>
        /// Position is a plain field, so moving a parent leaves its children where they are, unlike
        /// Unity's world position.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public void Rotate(Vector3 axis, float angle) => eulerAngles = eulerAngles + axis * angle;

        /// <summary>
        /// Only direct children are searched, by exact name, while Unity's Transform.Find also
        /// follows a path such as "a/b".
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);

        public static void print(object message) => Debug.Log(message);
    }

    public class Collider : Component { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Sprite : Object { }

    public class HideInInspector : System.Attribute { }

    public class Coroutine { }

    public class WaitForEndOfFrame { }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        public float progress;
        public bool allowSceneActivation = true;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b)
        {
            float x = a.x - b.x, y = a.y - b.y, z = a.z - b.z;
            return (float)System.Math.Sqrt(x * x + y * y + z * z);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = System.Math.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
        public static Color red => new Color(1, 0, 0);
        public static Color black => new Color(0, 0, 0);
    }

    public enum KeyCode { Alpha1, Alpha2 }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Random
    {
        /// <summary>
        /// The fixed seed 0 gives the same sequence on every run, unlike Unity, which picks a
        /// random seed at startup.
        /// </summary>
        internal static System.Random numbers = new System.Random(0);

        public static int Range(int minInclusive, int maxExclusive) => numbers.Next(minInclusive, maxExclusive);

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 p;
                do p = new Vector3(Next(), Next(), Next()); while (Vector3.Distance(p, Vector3.zero) > 1);
                return p;
            }
        }

        static float Next() => (float)(numbers.NextDouble() * 2 - 1);
    }

    public static class Application
    {
        public static string identifier = "com.DefaultCompany.PrototypeShooter"; // as the player settings hold it

        /// <summary>
        /// Only logs the address, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    // Kept in memory, as the player's saved data would be between runs of one session.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) ? (int)v : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static string GetString(string key) => prefs.TryGetValue(key, out var v) ? (string)v : "";
        public static void SetString(string key, string value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();
    }

    // A sprite named after src/Assets/Resources/<path>.png when that file was built in, else null.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object =>
            File.Exists(Path.Combine(System.AppContext.BaseDirectory, "Assets", "Resources", path + ".png"))
                ? new Sprite { name = Path.GetFileName(path) } as T : null;
    }

    // Stand-in for the publisher's billing plugin, reached as a Java class: there is no store here, so a "pay"
    // call is answered unpaid on the next frame, with payFalse(id) sent to the object named "PayManager".
    public class AndroidJavaClass
    {
        public static string answer = "payFalse"; // only a test's own call may set "paySuccess"

        public AndroidJavaClass(string className) { }

        public void CallStatic(string methodName, params object[] args)
        {
            string reply = answer;
            if (methodName == "pay")
                Engine.nextFrame.Add(() => GameObject.Find("PayManager")?.SendMessage(reply, args[0].ToString()));
        }
    }

    // Not Unity's: the host's handle on the player loop.
    public static class Engine
    {
        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        public static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<System.Action> nextFrame = new List<System.Action>();
        static List<Routine> routines = new List<Routine>();
        static AsyncOperation loading;
        static string loadingScene;
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public float until;
        }

        // An empty world, empty PlayerPrefs and a fresh random sequence.
        public static void Reset()
        {
            foreach (var g in objects.ToList()) Remove(g);
            routines.Clear();
            nextFrame.Clear();
            loading = null;
            frame = 0;
            Time.time = 0;
            PlayerPrefs.DeleteAll();
            Random.numbers = new System.Random(0);
            AndroidJavaClass.answer = "payFalse";
        }

        // Every object not kept by DontDestroyOnLoad goes; the host's code for the scene makes the new ones.
        public static void LoadScene(string name)
        {
            foreach (var g in objects.Where(g => !g.kept && g.transform.parent == null).ToList()) Remove(g);
            scenes[name]();
        }

        internal static AsyncOperation LoadAsync(string name)
        {
            loadingScene = name;
            return loading = new AsyncOperation();
        }

        public static void Frame(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var answers = nextFrame;
            nextFrame = new List<System.Action>();
            answers.ForEach(a => a());
            if (loading != null && loading.allowSceneActivation)
            {
                loading = null;
                LoadScene(loadingScene);
            }
            // A new object gets Awake at the next Frame, not when it is created as in Unity, and
            // only once it is active.
            foreach (var b in Behaviours().Where(b => !b.awake && Callable(b)))
            {
                b.awake = true;
                Call(b, "Awake");
            }
            foreach (var b in Behaviours().Where(b => !b.started && b.enabled && Callable(b)))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in Behaviours().Where(b => b.started && b.enabled && Callable(b)))
                Call(b, "Update");
            routines.RemoveAll(r => !Callable(r.owner));
            foreach (var r in routines.ToList())
                if (Callable(r.owner) && frame >= r.frame && Time.time >= r.until) Step(r);
            foreach (var g in objects.Where(g => g.dying).ToList()) Remove(g);
        }

        public static void Frames(int count, float deltaTime)
        {
            for (int i = 0; i < count; i++) Frame(deltaTime);
        }

        internal static IEnumerable<GameObject> Active() => objects.Where(g => !g.dying && g.activeInHierarchy).ToList();

        static List<MonoBehaviour> Behaviours() => Active().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        static bool Callable(MonoBehaviour b) => !b.destroyed && !b.gameObject.dying && b.gameObject.activeInHierarchy;

        static void Call(MonoBehaviour b, string message) =>
            b.GetType().GetMethod(message, Any)?.Invoke(b, null);

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator steps)
        {
            Step(new Routine { owner = owner, steps = steps });
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            routines.Remove(r);
            if (!r.steps.MoveNext()) return;
            r.frame = frame + 1;
            r.until = r.steps.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            routines.Add(r);
        }

        static void Remove(GameObject g)
        {
            objects.Remove(g);
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            foreach (var child in g.transform.children.ToList()) Remove(child.gameObject);
        }
    }
}
