// A plain stand-in for the Unity engine's API, not Unity: objects, components, the scene and its
// frames, only as far as the game's scripts and the example host use them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable CS0660, CS0661 // == is Unity's: a destroyed object equals null

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, null, position);
        public static GameObject Instantiate(GameObject original, Transform parent) => Engine.Instantiate(original, parent, original.transform.localPosition);
        public static void Destroy(GameObject obj) => Engine.destroys.Add(obj);
        public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() => Engine.Active().SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool prefab; // the host's: a prefab is kept out of the scene
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent is null ? !prefab : transform.parent.gameObject.activeInHierarchy);
        internal IEnumerable<GameObject> Hierarchy() => transform.children.SelectMany(c => c.gameObject.Hierarchy()).Prepend(this);

        /// <summary>
        /// Only sets the flag. Unlike Unity, no OnEnable or OnDisable message is sent.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => Hierarchy().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();
        public void SendMessage(string methodName, params object[] args)
        {
            // A method name that no behaviour has is silently skipped here. Unity's SendMessage
            // logs an error by default when nothing receives it.
            if (activeInHierarchy) foreach (var b in components.OfType<MonoBehaviour>().ToList()) Engine.Send(b, methodName, args);
        }

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public int childCount => children.Count;

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + localPosition;
            set => localPosition = parent is null ? value : value - parent.position;
        }

        public void SetParent(Transform p)
        {
            var world = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            position = world;
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform { }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        /// <summary>
        /// Returns nothing, unlike Unity's StartCoroutine, which returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine { owner = this, steps = routine });
        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
    }

    /// <summary>The host's side of the engine: the scene's objects, its frames and a new scene.</summary>
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public int frame; public double time; }

        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroys = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static double time;
        static int frame;

        internal static List<GameObject> Active() => objects.Where(g => g.activeInHierarchy).ToList();
        static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> all) => all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Calls a message by name, private ones too; an exception is logged, as Unity does.</summary>
        internal static void Send(MonoBehaviour b, string method, params object[] args)
        {
            try { b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        static void Wake(IEnumerable<GameObject> all)
        {
            foreach (var b in Behaviours(all).Where(b => !b.awoken)) { b.awoken = true; Send(b, "Awake"); }
        }

        internal static GameObject Instantiate(GameObject original, Transform parent, Vector3 localPosition)
        {
            var copy = Copy(original, parent);
            copy.name += "(Clone)";
            copy.transform.localPosition = localPosition;
            Wake(copy.Hierarchy());
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            foreach (var c in original.components) { var k = c.Copy(); k.gameObject = copy; copy.components.Add(k); }
            foreach (Transform child in original.transform) Copy(child.gameObject, copy.transform);
            return copy;
        }

        internal static void Step(Routine r)
        {
            if (!r.steps.MoveNext()) { routines.Remove(r); return; }
            r.frame = frame;
            r.time = time + (r.steps.Current is WaitForSeconds w ? w.seconds : 0);
            if (!routines.Contains(r)) routines.Add(r);
        }

        /// <summary>Runs one frame: Awake, Start, FixedUpdate and physics (not while paused), Update, coroutines, LateUpdate, destroys.</summary>
        public static void Frame()
        {
            frame++;
            Wake(objects);
            foreach (var b in Behaviours(objects).Where(b => !b.started)) { b.started = true; Send(b, "Start"); }
            if (Time.timeScale != 0)
            {
                foreach (var b in Behaviours(objects)) Send(b, "FixedUpdate");
                Physics();
            }
            foreach (var b in Behaviours(objects)) Send(b, "Update");
            // Every frame is a fixed 0.02 s of scaled time with exactly one FixedUpdate. In Unity,
            // frame length varies and FixedUpdate may run zero or several times per frame.
            time += 0.02 * Time.timeScale;
            foreach (var r in routines.Where(r => r.frame < frame && r.time <= time && r.owner.gameObject.activeInHierarchy).ToList()) Step(r);
            foreach (var b in Behaviours(objects)) Send(b, "LateUpdate");
            foreach (var g in destroys.ToList()) Kill(g);
            destroys.Clear();
        }

        // Colliders are boxes 0.5 wide; a pair that starts to overlap gets OnTriggerEnter2D on both sides.
        static void Physics()
        {
            // Unlike Unity, a trigger message here needs no Rigidbody2D and no trigger flag; any
            // two Collider2D components count. OnTriggerStay2D and OnTriggerExit2D are never sent.
            var colliders = Object.FindObjectsOfType<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in colliders)
                foreach (var b in colliders)
                    if (a != b && Near(a, b.transform.position, 0.5f))
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b))) a.gameObject.SendMessage("OnTriggerEnter2D", b);
                    }
            touching = now;
        }

        internal static bool Near(Component c, Vector2 point, float within) =>
            System.Math.Abs(c.transform.position.x - point.x) < within && System.Math.Abs(c.transform.position.y - point.y) < within;

        static void Kill(GameObject g)
        {
            if (g.destroyed) return;
            foreach (Transform child in g.transform) Kill(child.gameObject);
            foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => b.awoken)) Send(b, "OnDestroy");
            g.transform.parent?.children.Remove(g.transform);
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            routines.RemoveAll(r => r.owner.destroyed);
            objects.Remove(g);
        }

        /// <summary>Clears the scene for a new one, with time running again.</summary>
        public static void Clear()
        {
            objects.ForEach(g => g.destroyed = true);
            objects.Clear();
            destroys.Clear();
            routines.Clear();
            touching.Clear();
            Time.timeScale = 1;
        }
    }
}
