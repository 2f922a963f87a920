// Stand-in for the Unity engine (UnityEngine and UnityEngine.SceneManagement), with only the members
// that the game's scripts, the host and the other stand-ins call: objects and components, scenes from a
// build list, the frame loop with Invoke and coroutines, time, and PlayerPrefs in a key=value file.
// It renders nothing and simulates no physics: a rotation is kept as the direction it faces, and
// trigger contacts come from the host through Engine.Trigger.
using System;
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

        // A destroyed object compares equal to null and is false, as in the engine.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj)
        {
            if (obj) Engine.doomed.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Engine.Copy((original as Component)?.gameObject ?? original as GameObject, null);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Enable(copy);
            // For a component other than Transform, the copied GameObject itself is cast to T
            // here, unlike Unity, which returns the clone's component of that type.
            return (T)(original is Transform ? copy.transform : (Object)copy);
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t; t = t.parent)
                if (t.gameObject.GetComponent<T>() is T found) return found;
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is Behaviour behaviour && !Engine.loading && activeInHierarchy) Engine.Wake(behaviour);
            return component;
        }

        /// <summary>
        /// Deactivating calls no OnDisable here, unlike Unity, which calls it on each enabled
        /// script of the object and its children.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy && !Engine.loading) Engine.Enable(this);
        }

        /// <summary>
        /// A method that no component has is skipped silently here, unlike Unity, whose default
        /// SendMessage logs an error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components.ToList()) Engine.Call(component, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>
        /// The local position is kept when the parent changes, so the world position moves; Unity
        /// keeps the world position instead.
        /// </summary>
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

        public Vector3 position
        {
            // Only the parent's position is added; Unity also applies the parent's rotation and
            // scale.
            get => parent ? parent.position + localPosition : localPosition;
            set => localPosition = parent ? value - parent.position : value;
        }

        public Vector3 forward => rotation.forward;
        public Transform GetChild(int index) => children[index];
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            if (routine.MoveNext()) Engine.coroutines.Add(coroutine);
            return coroutine;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
    }

    public class WaitForSeconds
    {
        internal readonly float until;
        public WaitForSeconds(float seconds) => until = Time.time + seconds;
    }

    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;
        internal int scene;
    }

    public class ScriptableObject : Object { }
    public class CreateAssetMenuAttribute : Attribute { }
    public class SerializeField : Attribute { }
    public struct RaycastHit { }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;

        // An impulse changes the velocity at once; a force acts over one physics step of 0.02 s.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += force / mass * (mode == ForceMode.Impulse ? 1 : 0.02f);
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Animator : Component
    {
        public List<string> triggers = new List<string>();
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetTrigger(string name) => triggers.Add(name);
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 0 ? this / magnitude : this;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var way = target - current;
            return way.magnitude <= maxDistanceDelta ? target : current + way.normalized * maxDistanceDelta;
        }

        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
    }

    public struct Quaternion
    {
        public Vector3 forward;
        public static Quaternion identity => LookRotation(Vector3.forward);
        public static Quaternion LookRotation(Vector3 forward) => new Quaternion { forward = forward.normalized };
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime, time;
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static int loadedLevel => Engine.scene;
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
        public static AsyncOperation LoadLevelAsync(string name) => SceneManagement.SceneManager.LoadSceneAsync(name);
        /// <summary>
        /// This only prints the URL, unlike Unity, which opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
        /// <summary>
        /// This only prints, unlike Unity, which closes the running player.
        /// </summary>
        public static void Quit() => Console.WriteLine("Application.Quit");
    }

    public static class PlayerPrefs
    {
        public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        static Dictionary<string, string> Read() => File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        /// <summary>
        /// The whole file is read and rewritten on every set, unlike Unity, which keeps changes in
        /// memory until Save or quit.
        /// </summary>
        static void Write(string key, string value)
        {
            var prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static void SetInt(string key, int value) => Write(key, value.ToString());
        public static void SetString(string key, string value) => Write(key, value);
        public static int GetInt(string key) => Read().TryGetValue(key, out var value) && int.TryParse(value, out var number) ? number : 0;
    }

    /// <summary>
    /// The engine's part that the host drives: the build list, the loaded objects, one frame, and
    /// trigger contacts between two objects.
    /// </summary>
    public static class Engine
    {
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static float frameTime = 0.02f;
        static double clock;
        internal static int scene = -1, pending = -1;
        internal static bool loading;
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();

        public static void Reset()
        {
            scenes.Clear();
            objects.Clear();
            doomed.Clear();
            invokes.Clear();
            coroutines.Clear();
            operations.Clear();
            scene = pending = -1;
            Time.time = 0;
            Time.timeScale = 1;
            clock = 0;
        }

        /// <summary>
        /// Only Start, Update, Invoke calls and coroutines run here; unlike in Unity, there is no
        /// FixedUpdate, LateUpdate, OnDisable or OnDestroy.
        /// </summary>
        public static void Frame()
        {
            Time.deltaTime = frameTime * Time.timeScale;
            StartAll();
            foreach (var b in Behaviours().Where(Live)) Call(b, "Update");
            // The frame's time passes after Update. It is kept in double so that 200 frames of
            // 0.02 s make exactly 4 s.
            clock += (double)frameTime * Time.timeScale;
            Time.time = (float)clock;
            foreach (var call in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList())
            {
                invokes.Remove(call);
                if (call.owner) Call(call.owner, call.method);
            }
            foreach (var c in coroutines.ToList())
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (Ready(c.routine.Current) && !Resume(c.routine)) coroutines.Remove(c);
            }
            foreach (var op in operations.ToList())
            {
                // Progress grows by a fixed 0.02 per frame whatever is loading, so reaching 0.9
                // takes 45 frames; in Unity it follows the real load.
                if (op.progress < 0.9f) op.progress = Math.Min(op.progress + 0.02f, 0.9f);
                else if (op.allowSceneActivation)
                {
                    operations.Remove(op);
                    op.progress = 1;
                    op.isDone = true;
                    pending = op.scene;
                }
            }
            foreach (var obj in doomed.ToList()) Remove(obj);
            doomed.Clear();
            if (pending >= 0) Load(pending);
        }

        public static void Load(int index)
        {
            pending = -1;
            foreach (var go in objects.Where(o => !o.transform.parent && !o.kept).ToList()) Remove(go);
            scene = index;
            Console.WriteLine("Scene loaded: " + scenes[index].name);
            int first = objects.Count;
            loading = true;
            scenes[index].build();
            loading = false;
            foreach (var go in objects.Skip(first).Where(o => !o.transform.parent).ToList()) Enable(go);
            // The new scene's first frame begins here, so it is shown with Start already run.
            StartAll();
        }

        /// <summary>
        /// OnTriggerEnter or OnTriggerExit on the scripts of both objects, when both are active and
        /// have an enabled collider; false when they cannot touch.
        /// </summary>
        public static bool Trigger(GameObject a, GameObject b, bool enter)
        {
            var ca = a.GetComponent<Collider>();
            var cb = b.GetComponent<Collider>();
            if (!ca || !cb || !ca.enabled || !cb.enabled || !a.activeInHierarchy || !b.activeInHierarchy) return false;
            string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
            a.SendMessage(message, cb);
            b.SendMessage(message, ca);
            return true;
        }

        internal static int Index(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0) Console.WriteLine($"Scene '{name}' couldn't be loaded because it has not been added to the build settings");
            return index;
        }

        internal static void Enable(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<Behaviour>().ToList()) Wake(b);
            foreach (var child in go.transform.children.ToList()) Enable(child.gameObject);
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled) Call(b, "OnEnable");
        }

        internal static void Call(object target, string method, params object[] args)
        {
            var found = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (found == null) return;
            try { found.Invoke(target, found.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        /// <summary>
        /// Every field, private ones included, is copied as it is, so references into the copied
        /// hierarchy still point at the originals. Unity copies only serialized fields and points
        /// such references at the clones.
        /// </summary>
        internal static GameObject Copy(GameObject source, Transform parent)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            foreach (var component in source.components)
            {
                var clone = (Component)Activator.CreateInstance(component.GetType());
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        field.SetValue(clone, field.GetValue(component));
                if (clone is Behaviour b) b.awoken = b.started = false;
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (var child in source.transform.children.ToList()) Copy(child.gameObject, copy.transform);
            return copy;
        }

        static List<Behaviour> Behaviours() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Behaviour>()).ToList();

        static void StartAll()
        {
            foreach (var b in Behaviours().Where(b => !b.started && Live(b)))
            {
                b.started = true;
                Call(b, "Start");
            }
        }

        static bool Live(Behaviour b) => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;

        static bool Ready(object wait) => wait switch
        {
            WaitForSeconds w => Time.time >= w.until,
            AsyncOperation op => op.isDone,
            _ => true
        };

        static bool Resume(IEnumerator routine)
        {
            try { return routine.MoveNext(); }
            catch (Exception e) { Report(e); return false; }
        }

        static void Report(Exception e) => Console.WriteLine(e.GetType().Name + ": " + e.Message);

        static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component) component.gameObject.components.Remove(component);
            if (!(obj is GameObject go)) return;
            objects.Remove(go);
            go.transform.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            go.transform.parent = null;
            foreach (var child in go.transform.children.ToList()) Remove(child.gameObject);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            int index = Engine.Index(sceneName);
            if (index >= 0) Engine.pending = index;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation { scene = Engine.Index(sceneName) };
            if (operation.scene >= 0) Engine.operations.Add(operation);
            return operation;
        }
    }
}
