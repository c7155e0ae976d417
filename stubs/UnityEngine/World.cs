// Stand-in for Unity's player loop (UnityEngine): frames of simulated time, lifecycle messages, coroutines,
// 2D trigger contacts, input and scene loads. The host registers the scenes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class World
    {
        /// <summary>
        /// Each frame advances a fixed 0.02 seconds of simulated time, so Time.deltaTime is
        /// constant here, unlike Unity, where it follows the real frame time.
        /// </summary>
        public const float Step = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int frame;
        internal static string activeScene, pendingScene;
        internal static AsyncOperation pendingLoad;
        static bool building;

        /// <summary>Destroys every object and reads PlayerPrefs again from its file.</summary>
        public static void Reset()
        {
            foreach (var g in objects.Where(g => g.transform.parent == null).OrderBy(g => g.keep).ToList())
            {
                Object.Destroy(g);
            }
            PlayerPrefs.Load();
        }

        public static void Frame()
        {
            if (pendingScene != null)
            {
                LoadScene();
            }
            frame++;
            var live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.awoken).ToList();
            foreach (var b in live.Where(b => !b.started).ToList())
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in live.Where(b => b && b.gameObject.activeInHierarchy))
            {
                Send(b, "Update");
            }
            Physics();
            foreach (var r in routines.ToList())
            {
                if (!r.Next())
                {
                    routines.Remove(r);
                }
            }
            Input.down.Clear();
        }

        static void LoadScene()
        {
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.keep).ToList())
            {
                Object.Destroy(g);
            }
            activeScene = pendingScene;
            pendingScene = null;
            building = true;
            // Scenes here are code registered by name by the host, not scene files loaded as in
            // Unity.
            SceneManager.scenes[activeScene]();
            building = false;
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList())
            {
                AwakeTree(g);
            }
            pendingLoad.isDone = true;
        }

        /// <summary>Awake for each component of the tree that is active for the first time.</summary>
        internal static void AwakeTree(GameObject root)
        {
            if (building)
            {
                return;
            }
            foreach (var g in root.Tree().Where(g => g.activeInHierarchy).ToList())
            {
                foreach (var c in g.components.Where(c => !c.awoken).ToList())
                {
                    if (c)
                    {
                        c.awoken = true;
                        Send(c, "Awake");
                    }
                }
            }
        }

        /// <summary>A script's exception is logged, as Unity does, and the game goes on.</summary>
        internal static void Log(Exception e) => Debug.LogError(e.GetType().Name + ": " + e.Message);

        /// <summary>Calls a message method found by name on the script's class, most-derived first.</summary>
        internal static void Send(Component c, string message, object arg = null)
        {
            var key = (c.GetType(), message);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = c.GetType(); m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    m = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                }
                methods[key] = m;
            }
            try
            {
                if (m != null && m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, arg == null ? null : new[] { arg }, null) is IEnumerator e)
                {
                    StartCoroutine((MonoBehaviour)c, e);
                }
            }
            catch (Exception e)
            {
                Log(e);
            }
        }

        static void Physics()
        {
            var colliders = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            contacts.RemoveWhere(p => !colliders.Contains(p.Item1) || !colliders.Contains(p.Item2));
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    // Contacts here are overlapping boxes from collider size and position alone,
                    // with no Rigidbody2D needed, and only OnTriggerEnter2D is sent; Unity needs a
                    // Rigidbody2D on one side and also sends OnTriggerStay2D and OnTriggerExit2D.
                    if (Math.Abs(d.x) * 2 < a.size.x + b.size.x && Math.Abs(d.y) * 2 < a.size.y + b.size.y)
                    {
                        if (contacts.Add((a, b)))
                        {
                            a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => Send(s, "OnTriggerEnter2D", b));
                            b.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => Send(s, "OnTriggerEnter2D", a));
                        }
                    }
                    else
                    {
                        contacts.Remove((a, b));
                    }
                }
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Routine { owner = owner, routine = routine };
            if (r.Next())
            {
                routines.Add(r);
            }
        }

        class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator routine;
            Func<bool> ready = () => true;
            /// <summary>Runs to the next yield when its wait is over; false once it has ended.</summary>
            internal bool Next()
            {
                // A routine ends here only on this test or when its enumerator finishes or throws;
                // deactivating the owner does not stop it, unlike Unity, which stops coroutines on
                // deactivation.
                if (!owner)
                {
                    return false;
                }
                if (!ready())
                {
                    return true;
                }
                try
                {
                    if (!routine.MoveNext())
                    {
                        return false;
                    }
                }
                catch (Exception e)
                {
                    Log(e);
                    return false;
                }
                int start = frame;
                ready = routine.Current switch
                {
                    WaitForSeconds w => () => frame >= start + (int)Math.Ceiling(w.seconds / Step - 0.001),
                    AsyncOperation op => () => op.isDone,
                    _ => () => frame > start,
                };
                return true;
            }
        }
    }

    public static class Time
    {
        public static float deltaTime => World.Step;
        public static float time => World.frame * World.Step;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>The host presses a key for the next frame.</summary>
        public static void Press(KeyCode key) => down.Add(key);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// Here it counts simulated frames just like WaitForSeconds, whereas Unity's measures unscaled
    /// real time.
    /// </summary>
    public class WaitForSecondsRealtime : WaitForSeconds
    {
        public WaitForSecondsRealtime(float seconds) : base(seconds) { }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>The scenes by name, each built in code by the host.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static void LoadScene(string name) => LoadSceneAsync(name);
        /// <summary>The load applies at the start of the next frame.</summary>
        public static AsyncOperation LoadSceneAsync(string name)
        {
            World.pendingScene = name;
            return World.pendingLoad = new AsyncOperation();
        }
        public static Scene GetActiveScene() => new Scene { name = World.activeScene };
    }
}
