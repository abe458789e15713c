// Stand-in for the Unity engine's Object, GameObject, Component, Transform and MonoBehaviour: the
// members the game's scripts call, with the engine's lifetime rules (deferred Destroy, Instantiate
// copying a hierarchy with its components, FindObjectOfType, "== null" once destroyed).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj, float t = 0) { Engine.Destroy(obj, t); }
        public static void DontDestroyOnLoad(Object obj) { Engine.KeepOnLoad(obj); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }
        /// <summary>
        /// The position argument is ignored, unlike Unity, which places the copy there.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Engine.Clone(original);
            GameObject go = copy as GameObject;
            if (go != null) go.transform.rotation = rotation;
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.Scene)
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && go.activeInHierarchy) return c;
            return null;
        }

        internal Object CopyShallow() { return (Object)MemberwiseClone(); }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        private bool active = true;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool register)
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            components.Add(transform);
            if (register) Engine.Register(this);
        }
        internal void SetTransform(Transform t) { transform = t; }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Engine.Activated(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        /// <summary>
        /// Also searches inactive children, unlike Unity, whose default search returns components
        /// only from active objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>The first active object with this name.</summary>
        public static GameObject Find(string name)
        {
            return Engine.Scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>Calls the method on every component that has it, private methods included.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToList())
            {
                MethodInfo m = Engine.FindMethod(c.GetType(), methodName);
                if (m != null) Engine.Call(c, m, value);
            }
        }
    }

    public class Component : Object
    {
        private GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        internal void Attach(GameObject go) { owner = go; }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitingOn;
        internal float resumeAt;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 eulerAngles;

        public Transform parent { get { return parentTransform; } }

        /// <summary>
        /// worldPositionStays is ignored and no position is kept, unlike Unity, which adjusts the
        /// local transform to keep the world position.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            bool was = gameObject.activeInHierarchy;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (!was && gameObject.activeInHierarchy) Engine.Activated(gameObject);
        }

        public Transform FindChild(string childName) { return Find(childName); }
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        /// <summary>
        /// Only adds the angles to eulerAngles and leaves rotation unchanged, unlike Unity, where
        /// both describe one rotation.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            eulerAngles = new Vector3((eulerAngles.x + xAngle) % 360, (eulerAngles.y + yAngle) % 360, (eulerAngles.z + zAngle) % 360);
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }
}
