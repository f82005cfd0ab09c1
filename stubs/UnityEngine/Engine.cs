// A plain stand-in of the Unity engine, so that the game's scripts run here: the frame loop, scenes,
// Invoke, coroutines, 2D triggers, time, keys and saved preferences. Engine is the host's side.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 1f / 60;
        public static string scene;
        public static bool quit;
        /// <summary>Every object of the running scene, and those kept across loads, in creation order.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(GameObject obj, float time)> destroyQueue = new List<(GameObject, float)>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> timers = new List<(MonoBehaviour, string, float)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static bool building;
        internal static string sceneToLoad;
        static int frame;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>The key counts as pressed during the next frame.</summary>
        public static void Press(KeyCode key) => pressed.Add(key);

        /// <summary>Takes the object and its children out of the running scene, to serve as a prefab.</summary>
        public static GameObject Prefab(GameObject g)
        {
            g.prefab = true;
            objects.Remove(g);
            foreach (var t in g.transform.children) Prefab(t.gameObject);
            return g;
        }

        /// <summary>Destroys every object not kept across loads, builds the scene, then runs Awake.</summary>
        public static void Load(string name)
        {
            foreach (var g in objects.ToList()) if (!Root(g).kept) DestroyNow(g);
            scene = name;
            building = true;
            scenes[name]();
            building = false;
            foreach (var g in objects.Where(g => g.transform.parent is null).ToList()) Awaken(g);
        }

        /// <summary>Clears everything, kept objects too, and restores time.</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToList()) DestroyNow(g);
            destroyQueue.Clear(); timers.Clear(); coroutines.Clear(); touching.Clear(); pressed.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            quit = false;
            sceneToLoad = null;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / step)) && !quit; i++) Step();
        }

        public static void Step()
        {
            frame++;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            (keys, pressed) = (pressed, keys);
            pressed.Clear();
            Triggers();
            var live = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (var b in live) if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
            foreach (var b in live) if (b.started && Runs(b)) Call(b, "Update");
            foreach (var t in timers.Where(t => t.time <= Time.time).ToList())
            {
                timers.Remove(t);
                if (!t.owner.destroyed) Call(t.owner, t.method);
            }
            foreach (var c in coroutines.ToList())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (coroutines.Contains(c) && c.ready()) Advance(c);
            }
            foreach (var d in destroyQueue.Where(d => d.time <= Time.time).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.obj);
            }
            keys.Clear();
            if (sceneToLoad != null)
            {
                var name = sceneToLoad;
                sceneToLoad = null;
                Load(name);
            }
        }

        static bool Runs(MonoBehaviour b) => b.awoken && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
        static GameObject Root(GameObject g) => g.transform.parent is null ? g : Root(g.transform.parent.gameObject);

        /// <summary>Calls a message method by name, private ones too; an exception is logged and the frame goes on.</summary>
        static void Call(Component c, string name, params object[] args)
        {
            var key = (c.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(c, args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        /// <summary>Runs Awake once on the active behaviours of the object and its children.</summary>
        internal static void Awaken(GameObject g)
        {
            if (g.prefab || g.destroyed) return;
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                if (!b.awoken && g.activeInHierarchy) { b.awoken = true; Call(b, "Awake"); }
            if (g.activeInHierarchy) foreach (var t in g.transform.children.ToList()) Awaken(t.gameObject);
        }

        internal static void DestroyNow(GameObject g)
        {
            if (g.destroyed) return;
            foreach (var t in g.transform.children.ToList()) DestroyNow(t.gameObject);
            g.transform.parent = null;
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
            objects.Remove(g);
        }

        /// <summary>Copies the object with its children and components; references into the copied
        /// hierarchy point at the copy's own parts.</summary>
        internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            var copy = Clone(original, null, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            building = wasBuilding;
            copy.name = original.name + "(Clone)";
            copy.transform.parent = parent;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (!building) Awaken(copy);
            return copy;
        }

        static GameObject Clone(GameObject o, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(o.name) { tag = o.tag, activeSelf = o.activeSelf };
            g.transform.parent = parent;
            g.transform.localPosition = o.transform.localPosition;
            g.transform.localEulerAngles = o.transform.localEulerAngles;
            g.transform.localScale = o.transform.localScale;
            map[o] = g;
            map[o.transform] = g.transform;
            foreach (var c in o.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                g.Attach(n);
                map[c] = n;
            }
            foreach (var t in o.transform.children) Clone(t.gameObject, g.transform, map);
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Every field is copied, private and unserialized ones too, unlike Unity's
            // Instantiate, which copies only serialized fields.
            for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out var mapped)) v = mapped;
                    else if (v is Object[] array)
                    {
                        var a = (Object[])array.Clone();
                        for (int i = 0; i < a.Length; i++) if (!(a[i] is null) && map.TryGetValue(a[i], out var m)) a[i] = m;
                        v = a;
                    }
                    f.SetValue(to, v);
                }
        }

        /// <summary>Runs the routine up to its next yield and says when it may go on.</summary>
        internal static Coroutine Advance(Coroutine c)
        {
            coroutines.Remove(c);
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Console.Error.WriteLine(e); more = false; }
            if (!more) return c;
            int f = frame;
            if (c.routine.Current is WaitForSeconds w)
            {
                float t = Time.time + w.seconds;
                c.ready = () => frame > f && Time.time >= t;
            }
            else if (c.routine.Current is WaitUntil u) c.ready = () => frame > f && u.predicate();
            else c.ready = () => frame > f;
            coroutines.Add(c);
            return c;
        }

        /// <summary>OnTriggerEnter2D goes to both objects when two enabled boxes begin to overlap and
        /// one of the two objects has a Rigidbody2D.</summary>
        static void Triggers()
        {
            var cols = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    if (a.gameObject == b.gameObject || a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    Vector3 pa = a.transform.position, pb = b.transform.position;
                    // Boxes are compared by position and size only, ignoring rotation and scale,
                    // and no trigger flag is checked, unlike Unity, where one collider of the pair
                    // must be a trigger.
                    if (Math.Abs(pa.x - pb.x) * 2 >= a.size.x + b.size.x || Math.Abs(pa.y - pb.y) * 2 >= a.size.y + b.size.y) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnTriggerEnter2D", b);
                    foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnTriggerEnter2D", a);
                }
            touching = now;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal Func<bool> ready;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
    }

    /// <summary>Scaled by timeScale; 0 freezes them.</summary>
    public static class Time
    {
        public static float time, deltaTime;
        public static float timeScale = 1;
    }

    /// <summary>
    /// Only the two arrow keys exist, unlike Unity's KeyCode, which also names every other key and
    /// the mouse buttons.
    /// </summary>
    public enum KeyCode { LeftArrow, RightArrow }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    /// <summary>Kept in a file beside the program, so that they outlive the run.</summary>
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
        static Dictionary<string, int> values;
        static Dictionary<string, int> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) ? v : defaultValue;
        /// <summary>
        /// Each SetInt and DeleteAll rewrites the file at once, unlike Unity, which writes
        /// preferences to disk on PlayerPrefs.Save or when the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        static void Save() => File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
    }

    public static class Application
    {
        /// <summary>
        /// Only sets the flag that ends Run and the input loop; in Unity the application closes,
        /// and in the Editor the call is ignored.
        /// </summary>
        public static void Quit() => Engine.quit = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is built at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
