// Stand-in for the Unity engine (not Unity's code): objects, components and their hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = "";
        internal bool destroyed;

        public virtual string name { get => m_Name; set => m_Name = value; }

        // As in Unity, a destroyed object compares equal to null.
        static Object Alive(Object o) => o is null || o.destroyed ? null : o;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(Alive(a), Alive(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o) is not null;
        public override bool Equals(object other) => other is Object o ? this == o : other is null && Alive(this) is null;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only a GameObject can be cloned here, and any other original fails the cast with
        /// InvalidCastException. Unity also clones components and assets.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)StandIn.Clone((GameObject)(Object)original);

        public static void Destroy(Object obj) => StandIn.Destroy(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.dontDestroyOnLoad = true;
        }
    }

    public class ScriptableObject : Object
    {
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroyOnLoad;
        bool m_Active = true;

        public int layer;
        public Transform transform { get; private set; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            StandIn.objects.Add(this);
        }

        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Switching an object off calls nothing on its components, unlike Unity, which sends them
        /// OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            m_Active = value;
            if (!wasActive && activeInHierarchy) StandIn.Wake(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.m_Type0) == null) AddComponent(required.m_Type0);

            if (typeof(Transform).IsAssignableFrom(type)) return ReplaceTransform(type);

            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy) StandIn.Wake(component);
            return component;
        }

        // A UI object's Transform is a RectTransform: adding one takes the plain Transform's place.
        Transform ReplaceTransform(Type type)
        {
            var old = transform;
            var t = (Transform)Activator.CreateInstance(type, true);
            t.gameObject = this;
            t.position = old.position;
            t.eulerAngles = old.eulerAngles;
            t.m_Parent = old.m_Parent;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = t;
            foreach (var child in old.m_Children) { child.m_Parent = t; t.m_Children.Add(child); }
            components[0] = transform = t;
            return t;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (!c.destroyed && c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components)
                if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            CollectInChildren(list);
            return list.ToArray();
        }

        void CollectInChildren<T>(List<T> list)
        {
            if (!activeInHierarchy) return;
            list.AddRange(GetComponents<T>());
            foreach (var child in transform.m_Children) child.gameObject.CollectInChildren(list);
        }

        /// <summary>
        /// Matches the whole name only; unlike in Unity, a path containing '/' is not followed down
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var go in StandIn.objects)
                if (!go.destroyed && go.activeInHierarchy && go.name == name) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            // Turning a component off sends no OnDisable here, unlike in Unity.
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (value && awoken && gameObject.activeInHierarchy) StandIn.Send(this, "OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            StandIn.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopAllCoroutines() => StandIn.coroutines.RemoveAll(c => c.owner == this);
    }

    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        Vector3 m_EulerAngles;

        /// <summary>
        /// A plain stored value with no link to the parent, so moving a parent leaves its children
        /// where they are. In Unity, the world-space position follows the parent chain.
        /// </summary>
        public Vector3 position { get; set; }

        public Vector3 eulerAngles
        {
            get => m_EulerAngles;
            set => m_EulerAngles = new Vector3(Mathf.Repeat(value.x, 360f), Mathf.Repeat(value.y, 360f), Mathf.Repeat(value.z, 360f));
        }

        public Transform parent { get => m_Parent; set => SetParent(value); }

        public void SetParent(Transform newParent)
        {
            m_Parent?.m_Children.Remove(this);
            m_Parent = newParent;
            newParent?.m_Children.Add(this);
        }

        /// <summary>
        /// Adds the angles to the stored Euler angles, whereas Unity composes the rotation in local
        /// space. The two can differ once more than one axis is turned.
        /// </summary>
        public void Rotate(Vector3 eulers) => eulerAngles += eulers;

        // Unity's rotation order: Z, then X, then Y.
        public Vector3 forward => Rotated(Vector3.forward);
        public Vector3 up => Rotated(Vector3.up);

        Vector3 Rotated(Vector3 v)
        {
            float rad = Mathf.PI / 180f;
            float cx = MathF.Cos(eulerAngles.x * rad), sx = MathF.Sin(eulerAngles.x * rad);
            float cy = MathF.Cos(eulerAngles.y * rad), sy = MathF.Sin(eulerAngles.y * rad);
            float cz = MathF.Cos(eulerAngles.z * rad), sz = MathF.Sin(eulerAngles.z * rad);
            v = new Vector3(cz * v.x - sz * v.y, sz * v.x + cz * v.y, v.z);
            v = new Vector3(v.x, cx * v.y - sx * v.z, sx * v.y + cx * v.z);
            return new Vector3(cy * v.x + sy * v.z, v.y, -sy * v.x + cy * v.z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
    }
}
