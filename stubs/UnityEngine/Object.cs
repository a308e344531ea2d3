// Unity engine stand-in (not Unity): objects, components, behaviours and their messages (SendMessage).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        /// <summary>
        /// The menu name is dropped here; Unity's attribute keeps it in its componentMenu property.
        /// </summary>
        public AddComponentMenu(string menuName) { }
    }

    public class Object
    {
        [NonSerialized] string objectName = "";
        [NonSerialized] internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aGone = ReferenceEquals(a, null) || a.destroyed, bGone = ReferenceEquals(b, null) || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>Removes the object at the end of the frame: a GameObject with its children, a component alone.</summary>
        public static void Destroy(Object obj) { if (obj) Scene.pendingDestroy.Add(obj); }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            Scene.Copy(original, position, rotation);
    }

    public class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool prefab;
        [NonSerialized] bool active = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            var t = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            t.owner = this;
            this.components.Add(t);
            Scene.objects.Add(this);
            foreach (var type in components)
                if (type != typeof(RectTransform)) AddComponent(type);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool inScene => !transform.root.gameObject.prefab && !destroyed;

        public void SetActive(bool value)
        {
            // Only activation is acted on: turning an object off sends no OnDisable to its
            // behaviours in this stub, unlike Unity, which calls OnDisable when an active object
            // is deactivated.
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Scene.Wake(this, true);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            if (!Scene.loading) Scene.Wake(this);
            return c;
        }

        public T GetComponent<T>() where T : class => GetComponent(typeof(T)) as T;

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>() where T : class => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        public void SendMessage(string methodName) => Messages.Send(this, methodName, null, false);
        public void SendMessage(string methodName, object value) => Messages.Send(this, methodName, value, true);

        /// <summary>Finds an active object in the scene by name, or by a path of names such as "a/b".</summary>
        public static GameObject Find(string name)
        {
            // Empty entries are dropped, so a leading slash is ignored and "/a/b" matches b under
            // a at any depth, whereas in Unity a leading slash ties the path to a root object.
            string[] path = name.Split('/', StringSplitOptions.RemoveEmptyEntries);
            foreach (var go in Scene.objects.ToArray())
            {
                if (!go.inScene || !go.activeInHierarchy || go.name != path[path.Length - 1]) continue;
                Transform t = go.transform;
                int i = path.Length - 2;
                while (i >= 0 && t.parent != null && t.parent.name == path[i]) { t = t.parent; i--; }
                if (i < 0) return go;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Scene.objects.Where(go => go.inScene && go.activeInHierarchy && go.tag == tag).ToArray();
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public string tag { get => owner.tag; set => owner.tag = value; }
        public T GetComponent<T>() where T : class => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public void SendMessage(string methodName) => owner.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => owner.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        [NonSerialized] bool isEnabled = true;
        [NonSerialized] internal bool awoken, started;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                // Only enabling sends a message: setting enabled to false calls no OnDisable in
                // this stub, unlike Unity, which calls it when an enabled behaviour on an active
                // object is disabled.
                if (value && awoken && gameObject.activeInHierarchy) Messages.Call(this, "OnEnable");
            }
        }

    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine, null);
        public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
        public Coroutine StartCoroutine(string methodName) => Messages.StartByName(this, methodName, null, false);
        public Coroutine StartCoroutine(string methodName, object value) => Messages.StartByName(this, methodName, value, true);
        public void StopCoroutine(string methodName) => Coroutine.Stop(this, methodName);
    }

    /// <summary>Finds message methods by name and calls them, as the engine does for its messages and SendMessage.</summary>
    static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out var found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            return cache[(type, name)] = found;
        }

        /// <summary>Calls the method if the component has one; an IEnumerator result runs as a coroutine under that name.</summary>
        internal static bool Call(Component c, string name, object value = null, bool hasValue = false)
        {
            var m = Find(c.GetType(), name);
            if (m == null) return false;
            object result = m.Invoke(c, Arguments(m, value, hasValue));
            if (result is IEnumerator e && c is MonoBehaviour mb) Coroutine.Start(mb, e, name);
            return true;
        }

        static object[] Arguments(MethodInfo m, object value, bool hasValue)
        {
            var ps = m.GetParameters();
            if (ps.Length == 0) return null;
            Type pt = ps[0].ParameterType;
            if (!hasValue || value == null) return new[] { pt.IsValueType ? Activator.CreateInstance(pt) : null };
            if (!pt.IsInstanceOfType(value) && value is IConvertible) value = Convert.ChangeType(value, pt);
            return new[] { value };
        }

        internal static void Send(GameObject go, string name, object value, bool hasValue)
        {
            bool any = false;
            foreach (var c in go.components.ToArray())
                if (!c.destroyed) any |= Call(c, name, value, hasValue);
            if (!any) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        internal static Coroutine StartByName(MonoBehaviour mb, string name, object value, bool hasValue)
        {
            var m = Find(mb.GetType(), name);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + name + "' couldn't be started!");
                return null;
            }
            return Coroutine.Start(mb, (IEnumerator)m.Invoke(mb, Arguments(m, value, hasValue)), name);
        }
    }
}
