// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform):
// only the members the scripts call. The frame loop and the messages are in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of scene objects: a destroyed one is false and equals null, as in Unity.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Destroying a component here destroys its whole GameObject, unlike Unity, which removes
        /// only that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) => Host.Destroy(Owner(obj), t);

        /// <summary>
        /// Takes only a GameObject, so passing a component throws InvalidCastException here, while
        /// Unity copies the component's object and returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Host.Copy((GameObject)original, position, rotation);

        public static void DontDestroyOnLoad(Object target)
        {
            Transform t = Owner(target).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.keep = true;
        }

        static GameObject Owner(Object o) => o is Component c ? c.gameObject : (GameObject)o;
    }

    public sealed class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        internal bool prefab, keep;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Host.Add(this, new Transform());
            Host.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy =>
            activeSelf && !prefab && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public Renderer renderer => GetComponent<Renderer>();

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Host.Toggle(this, value);
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => (T)Host.Add(this, new T());

        /// <summary>
        /// Calls the named method on this object's scripts (how NGUI delivers OnClick).
        /// </summary>
        public void SendMessage(string methodName) => Host.SendTo(this, methodName);

        /// <summary>
        /// Matches the name alone, unlike Unity's Find, which also takes a path such as
        /// Parent/Child.
        /// </summary>
        public static GameObject Find(string name) => Host.Active().FirstOrDefault(g => g.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Host.Active().FirstOrDefault(g => g.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Active().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public Renderer renderer => GetComponent<Renderer>();
        public Camera camera => GetComponent<Camera>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() where T : Component => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() where T : Component =>
            Host.Tree(gameObject).SelectMany(g => g.components.OfType<T>()).ToArray();

        /// <summary>
        /// What the screen shows of this component, for the host's show; null for nothing.
        /// </summary>
        internal virtual string Show() => null;

        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awoken, started;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (awoken && gameObject.activeInHierarchy) Host.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Host.Routine> routines = new List<Host.Routine>();

        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Host.Routine { body = routine };
            routines.Add(r);
            Host.Step(this, r);
        }

        public void StopAllCoroutines()
        {
            foreach (Host.Routine r in routines) r.done = true;
            routines.Clear();
        }

        public static void print(object message) => Host.Say(message.ToString());
    }

    public class Transform : Component
    {
        Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => mParent;
            // Only relinks the parent and leaves localPosition and localRotation as they were, so
            // the world position moves with the new parent; Unity's parent setter keeps the world
            // position and rotation instead.
            set
            {
                mParent?.children.Remove(this);
                mParent = value;
                value?.children.Add(this);
            }
        }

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

        public Vector3 up => rotation * new Vector3(0, 1, 0);

        public void Rotate(Vector3 eulers)
        {
            Quaternion q = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            localRotation = new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
    }
}
