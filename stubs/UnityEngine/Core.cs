// STAND-IN for Unity's object model (UnityEngine.Object, GameObject, Component, Transform, MonoBehaviour).
// Unity does not run here: this plain engine holds only what the game's scripts call, and Engine.cs
// runs it frame by frame for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object counts as null.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original) => Engine.Clone(original, null, null, null);
        public static GameObject Instantiate(GameObject original, Transform parent) => Engine.Clone(original, parent, null, null);
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            Engine.Clone(original, null, position, rotation);

        public static void Destroy(GameObject obj) => Engine.Destroy(obj);
        public static void DontDestroyOnLoad(GameObject target) => target.transform.root.gameObject.kept = true;

        public static T FindObjectOfType<T>() where T : Component =>
            Engine.Live().Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T { name = typeof(T).Name };
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        internal readonly List<Component> components = new List<Component>();
        internal bool born, prefab, kept;

        /// <summary>A RectTransform among the types makes the object a UI object, as in Unity.</summary>
        public GameObject(string name = "GameObject", params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal void Attach(Component c)
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            if (born && activeInHierarchy && c is MonoBehaviour b) Engine.Awaken(b);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() =>
            transform.Tree().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        /// <summary>Objects that become active get Awake (once) and OnEnable; those that stop get OnDisable.</summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            var tree = transform.Tree().Select(t => t.gameObject).ToList();
            var was = tree.Select(g => g.activeInHierarchy).ToList();
            activeSelf = value;
            if (!born) return;
            for (int i = 0; i < tree.Count; i++)
            {
                if (was[i] == tree[i].activeInHierarchy) continue;
                foreach (var b in tree[i].components.OfType<MonoBehaviour>().ToList())
                {
                    if (value) Engine.Awaken(b);
                    else if (b.awoken && b.enabled) Engine.Send(b, "OnDisable");
                }
            }
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.Live().Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour b && b.awoken && gameObject.activeInHierarchy) Engine.Send(b, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled => m_Enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public static void print(object message) => Debug.Log(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Rotation about z only, and children follow their parent.</summary>
    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation;
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Transform root => parent == null ? this : parent.root;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 right => rotation * Vector3.right;

        /// <summary>Keeps the world position, as Unity's SetParent does.</summary>
        public void SetParent(Transform newParent)
        {
            var pos = position;
            var rot = rotation;
            Join(newParent);
            position = pos;
            rotation = rot;
        }

        internal void Join(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        internal IEnumerable<Transform> Tree() => new[] { this }.Concat(children.ToList().SelectMany(c => c.Tree()));
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform { }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }
}
