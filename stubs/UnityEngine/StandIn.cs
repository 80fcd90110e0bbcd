// Stand-in for the Unity engine (not Unity's code): the player loop that a host drives.
// These calls are not Unity API: the host and the tests use them to run frames and feed input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class StandIn
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> awake = new List<Component>(); // In the order they woke.
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // As in Unity, an exception that ends a script's own thread is logged; the game goes on.
        static StandIn()
        {
            try { System.Runtime.ExceptionServices.ExceptionHandling.SetUnhandledExceptionHandler(e => { Debug.LogException(e); return true; }); }
            catch (InvalidOperationException) { } // The host set one already.
        }

        /// <summary>The live objects, in the order they were made.</summary>
        public static GameObject[] Objects => objects.Where(o => !o.destroyed).ToArray();

        public static bool KeptOnLoad(GameObject go) => go.dontDestroyOnLoad;

        public static void PressKey(KeyCode key)
        {
            Input.down.Add(key);
            Input.held.Add(key);
            Input.tapped.Add(key);
        }

        public static void MoveMouse(Vector3 position) => Input.mousePosition = position;

        public static void MouseButton(int button, bool pressed)
        {
            var key = KeyCode.Mouse0 + button;
            if (pressed) { Input.down.Add(key); Input.held.Add(key); }
            else { Input.held.Remove(key); Input.up.Add(key); }
        }

        /// <summary>Runs one frame: pending Starts, FixedUpdate, Update, coroutines; then time moves on and the frame's presses end.</summary>
        public static void Frame()
        {
            for (int i = 0; i < awake.Count; i++)
            {
                var c = awake[i];
                if (!c.started && Runs(c)) { c.started = true; Send(c, "Start"); }
            }
            // FixedUpdate runs exactly once per frame here, while Unity runs it zero or more times
            // by the fixed timestep; LateUpdate is never sent.
            foreach (var c in awake.ToArray()) if (c.started && Runs(c)) Send(c, "FixedUpdate");
            foreach (var c in awake.ToArray()) if (c.started && Runs(c)) Send(c, "Update");
            foreach (var co in coroutines.ToArray())
            {
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) coroutines.Remove(co);
                else if (coroutines.Contains(co) && !co.Step()) coroutines.Remove(co);
            }
            awake.RemoveAll(c => c.destroyed);
            Time.time += Time.deltaTime;
            Time.frameCount++;
            Input.held.ExceptWith(Input.tapped);
            Input.tapped.Clear();
            Input.down.Clear();
            Input.up.Clear();
        }

        /// <summary>Destroys every live object; their OnDestroy runs.</summary>
        public static void DestroyAll()
        {
            foreach (var go in objects.ToArray())
                if (go.transform.parent == null) Destroy(go);
            coroutines.Clear();
        }

        static bool Runs(Component c) => !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);

        internal static void Wake(GameObject go)
        {
            foreach (var c in go.components.ToArray()) Wake(c);
            foreach (var child in go.transform.m_Children.ToArray())
                if (child.gameObject.activeSelf) Wake(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            if (c.destroyed || c.awoken) return;
            c.awoken = true;
            awake.Add(c);
            Send(c, "Awake");
            if (c is Behaviour b && b.enabled && !c.destroyed) Send(c, "OnEnable");
        }

        // A message is found by name at any visibility; a virtual one runs the most derived override.
        internal static void Send(Component c, string message)
        {
            var type = c.GetType();
            if (!messages.TryGetValue((type, message), out var method))
            {
                for (var t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(type, message)] = method;
            }
            if (method == null) return;
            // The return value is dropped, so the body of an IEnumerator Start, which Unity runs
            // as a coroutine, never executes here.
            try { method.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Destroy(Object obj)
        {
            // Destruction happens at once, not after the current frame's updates as with Unity's
            // Destroy.
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (var c in go.components.ToArray()) Destroy(c);
                foreach (var child in go.transform.m_Children.ToArray()) Destroy(child.gameObject);
                go.transform.SetParent(null);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component component)
            {
                component.destroyed = true;
                if (!(component is Transform)) component.gameObject.components.Remove(component);
                // Unlike Unity, no OnDisable is sent before OnDestroy.
                if (component.awoken) Send(component, "OnDestroy");
            }
            else obj.destroyed = true;
        }

        /// <summary>Instantiate: the object with its children and components; references inside the original point at the clones.</summary>
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(original, null, map);
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    foreach (var field in SerializedFields(from.GetType()))
                        field.SetValue(pair.Value, MapValue(field.GetValue(from), map));
            clone.name = original.name + "(Clone)";
            clone.SetActive(original.activeSelf); // Wakes the clone, its fields set.
            return clone;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name) { layer = original.layer };
            go.SetActive(false);
            map[original] = go;
            foreach (var c in original.components)
            {
                if (c is Transform t)
                {
                    if (t is RectTransform rect) ((RectTransform)go.AddComponent(typeof(RectTransform))).anchoredPosition = rect.anchoredPosition;
                    // Only position and rotation, plus anchoredPosition, are copied; Unity's
                    // Instantiate copies the whole Transform, scale included.
                    go.transform.position = t.position;
                    go.transform.eulerAngles = t.eulerAngles;
                    map[t] = go.transform;
                }
                else map[c] = go.AddComponent(c.GetType());
            }
            go.transform.SetParent(parent);
            foreach (var child in original.transform.m_Children) CloneTree(child.gameObject, go.transform, map);
            if (parent != null) go.SetActive(original.activeSelf);
            return go;
        }

        // As Unity serializes them: public fields, and private ones marked [SerializeField], in the class and its bases.
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly)
                        yield return f;
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(MapValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(MapValue(item, map));
                return copy;
            }
            // Other values, including instances of serializable classes, are shared with the
            // original, while Unity's Instantiate gives the clone its own copies.
            return value;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        // Runs the routine to its next yield, unless it waits; false once it has ended.
        internal bool Step()
        {
            if (Time.time < resumeAt) return true;
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); return false; }
            // Any yield other than WaitForSeconds waits one frame, so a yielded IEnumerator or
            // Coroutine does not run as a nested routine as it would in Unity.
            if (more) resumeAt = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
            return more;
        }
    }
}
