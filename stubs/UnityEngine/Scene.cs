// Unity engine stand-in (not Unity): the scene, the frame loop, coroutines and copies of objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
        internal static bool loading;
        internal static int frame;
        static double time;
        static float fixedTimeLeft;

        internal static void Reset()
        {
            foreach (var go in objects) go.destroyed = true;
            objects.Clear();
            pendingDestroy.Clear();
            levels.Clear();
            Coroutine.all.Clear();
            loading = false;
            frame = 0;
            time = 0;
            fixedTimeLeft = 0;
        }

        static IEnumerable<Behaviour> Tree(GameObject go) =>
            go.components.OfType<Behaviour>().Concat(go.transform.children.SelectMany(c => Tree(c.gameObject)));

        /// <summary>
        /// Awake, then OnEnable, for each behaviour of an active object in the scene that has not had it;
        /// an object that was switched on again also sends OnEnable to the behaviours already awake.
        /// </summary>
        internal static void Wake(GameObject go, bool switchedOn = false)
        {
            if (loading || !go.inScene || !go.activeInHierarchy) return;
            foreach (var b in Tree(go).ToArray())
            {
                if (b.destroyed || !b.gameObject.activeInHierarchy || (b.awoken && !switchedOn)) continue;
                if (!b.awoken)
                {
                    b.awoken = true;
                    Messages.Call(b, "Awake");
                }
                if (b.enabled && b.gameObject.activeInHierarchy) Messages.Call(b, "OnEnable");
            }
        }

        /// <summary>Builds a registered level: the old scene goes, the new one is built, then woken.</summary>
        internal static void Load(int index)
        {
            if (!levels.TryGetValue(index, out var build))
            {
                Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            // The old scene is destroyed and the new one is built within this call, while Unity
            // completes a level load in the next frame.
            foreach (var go in objects.Where(o => o.inScene).ToArray()) DestroyNow(go);
            Coroutine.all.Clear();
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (var go in objects.Where(o => o.inScene && o.transform.parent == null).ToArray()) Wake(go);
        }

        static IEnumerable<Behaviour> Live() =>
            objects.ToArray().Where(o => o.inScene && o.activeInHierarchy)
                .SelectMany(o => o.components.ToArray()).OfType<Behaviour>().Where(b => !b.destroyed && b.enabled);

        static void CallAll(string message)
        {
            foreach (var b in Live().ToArray())
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy && b.started) Messages.Call(b, message);
        }

        internal static void Step(float frameTime)
        {
            frame++;
            Input.BeginFrame();
            foreach (var go in objects.Where(o => o.inScene && o.activeInHierarchy && o.transform.parent == null).ToArray()) Wake(go);
            foreach (var b in Live().ToArray())
                if (!b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Messages.Call(b, "Start");
                }
            float dt = frameTime * Time.timeScale;
            time += dt;
            Time.time = (float)time;
            fixedTimeLeft += dt;
            // Fixed steps run as often as the elapsed time allows, with no per-frame cap such as
            // Unity's maximum allowed timestep.
            while (fixedTimeLeft >= Time.fixedDeltaTime - 1e-6f && dt > 0)
            {
                fixedTimeLeft -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                CallAll("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                Coroutine.Resume(fixedStep: true);
            }
            Time.deltaTime = dt;
            CallAll("Update");
            Tweens.Advance(dt);
            Coroutine.Resume(fixedStep: false);
            CallAll("LateUpdate");
            GUI.BeginFrame();
            CallAll("OnGUI");
            FlushDestroys();
            Input.EndFrame();
        }

        static void FlushDestroys()
        {
            var list = pendingDestroy.ToArray();
            pendingDestroy.Clear();
            foreach (var o in list)
            {
                if (o is GameObject go) DestroyNow(go);
                else if (o is Component c && !c.destroyed)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
        }

        /// <summary>
        /// No OnDisable or OnDestroy is sent here, or for components removed in FlushDestroys,
        /// while Unity sends these to the behaviours being destroyed.
        /// </summary>
        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            go.transform.parent?.children.Remove(go.transform);
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            objects.Remove(go);
        }

        /// <summary>Copies a whole hierarchy with its components; references inside it point at the copies.</summary>
        internal static GameObject Copy(GameObject source, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            GameObject copy;
            try
            {
                copy = CopyTree(source, null, map);
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            }
            finally { loading = wasLoading; }
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            Wake(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            // The copy keeps the source's name, while Unity's Instantiate adds "(Clone)" to it.
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            Transform st = source.transform, ct = copy.transform;
            map[st] = ct;
            ct.SetParent(parent, false);
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            foreach (var c in source.components.Skip(1).Where(c => !c.destroyed))
            {
                var cc = copy.AddComponent(c.GetType());
                if (c is Behaviour b) ((Behaviour)cc).enabled = b.enabled;
                map[c] = cc;
            }
            foreach (var child in st.children.ToArray()) CopyTree(child.gameObject, ct, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engineType;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                engineType = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = engineType ? !f.IsDefined(typeof(NonSerializedAttribute), false)
                        : (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false)) || f.IsDefined(typeof(SerializeField), false);
                    // Lists and other non-array references, including plain serializable classes,
                    // are shared with the source here. Unity instead copies serialized lists and
                    // class fields by value and leaves out fields of types it cannot serialize.
                    if (serialized && !f.IsInitOnly) f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            if (value is Array a)
            {
                var b = (Array)a.Clone();
                for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
                return b;
            }
            return value;
        }
    }

    public class Coroutine
    {
        internal static readonly List<Coroutine> all = new List<Coroutine>();
        readonly MonoBehaviour owner;
        readonly string name;
        readonly IEnumerator routine;
        object waitingFor;
        int readyFrame;
        float readyTime;
        internal bool done;

        Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            this.owner = owner;
            this.routine = routine;
            this.name = name;
        }

        /// <summary>Runs the body at once up to its first yield.</summary>
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine, name);
            c.Advance();
            if (!c.done) all.Add(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, string name)
        {
            foreach (var c in all)
                if (c.owner == owner && c.name == name) c.done = true;
        }

        void Advance()
        {
            if (!routine.MoveNext()) { done = true; return; }
            waitingFor = routine.Current;
            readyFrame = Scene.frame + 1;
            if (waitingFor is WaitForSeconds w) readyTime = Time.time + w.seconds;
        }

        bool Ready(bool fixedStep)
        {
            switch (waitingFor)
            {
                case WaitForFixedUpdate _: return fixedStep;
                case WaitForSeconds _: return !fixedStep && Time.time >= readyTime - 1e-5f;
                case Coroutine inner: return !fixedStep && inner.done;
                default: return !fixedStep && Scene.frame >= readyFrame;
            }
        }

        internal static void Resume(bool fixedStep)
        {
            foreach (var c in all.ToArray())
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
                if (!c.done && c.Ready(fixedStep)) c.Advance();
            }
            all.RemoveAll(c => c.done);
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForFixedUpdate : YieldInstruction { }
}
