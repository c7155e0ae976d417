// Stand-in for Unity's engine (UnityEngine): objects, their hierarchy and components, only what the game and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>
        /// Unlike Unity, the copy keeps the original's name without "(Clone)". Its components are
        /// shallow copies, so references to objects inside the copied tree still point at the
        /// original's rather than the copy's.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var copy = Copy(original, parent);
            World.AwakeTree(copy);
            return copy;
        }
        static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { active = original.active };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            foreach (var c in original.components.Skip(1))
            {
                copy.Attach(c.Clone());
            }
            foreach (var child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }
        /// <summary>
        /// Unity destroys at the end of the frame and also accepts components. This stub takes the
        /// whole tree down at once and casts to GameObject, so passing a component throws.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var root = (GameObject)obj;
            foreach (var g in root.Tree().ToList())
            {
                foreach (var c in g.components)
                {
                    if (c.awoken)
                    {
                        World.Send(c, "OnDestroy");
                    }
                    c.destroyed = true;
                }
                g.destroyed = true;
                World.objects.Remove(g);
            }
            root.transform.SetParent(null);
        }
        public static void DontDestroyOnLoad(Object obj)
        {
            var t = ((GameObject)obj).transform;
            while (t.parent != null)
            {
                t = t.parent;
            }
            t.gameObject.keep = true;
        }
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            World.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep;
        public Transform transform { get; }
        public GameObject(string name)
        {
            this.name = name;
            Attach(transform = new Transform());
            World.objects.Add(this);
        }
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            active = value;
            World.AwakeTree(this);
        }
        internal void Attach(Component c)
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
        }
        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree()));
        public T AddComponent<T>() where T : Component
        {
            var c = Activator.CreateInstance<T>();
            Attach(c);
            JsonUtility.Fill(c);
            World.AwakeTree(this);
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() =>
            Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.activeInHierarchy ? t.GetComponent<T>() : default;
                if (c != null)
                {
                    return c;
                }
            }
            return default;
        }
        /// <summary>An active object by its name, or by a path from a root object.</summary>
        public static GameObject Find(string path)
        {
            var parts = path.Split('/', 2);
            foreach (var g in World.objects.Where(g => g.name == parts[0] && (parts.Length == 1 || g.transform.parent == null)).ToList())
            {
                var t = parts.Length == 1 ? g.transform : g.transform.Find(parts[1]);
                if (t != null && t.gameObject.activeInHierarchy)
                {
                    return t.gameObject;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal Component Clone()
        {
            var c = (Component)MemberwiseClone();
            c.awoken = c.started = false;
            return c;
        }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        /// <summary>
        /// Sums local positions only; Unity also applies each parent's rotation and scale.
        /// </summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
        /// <summary>Keeps the local position.</summary>
        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
        public Transform Find(string path)
        {
            var t = this;
            foreach (var n in path.Split('/'))
            {
                t = t?.children.FirstOrDefault(c => c.gameObject.name == n);
            }
            return t;
        }
        public void Translate(Vector3 v) => localPosition += v;
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => World.StartCoroutine(this, routine);
    }
}
