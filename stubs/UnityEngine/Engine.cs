// Stand-in for the Unity player loop: scene registry, Awake/OnEnable/Start/Update/OnDisable,
// Invoke, coroutines, Instantiate/Destroy, scaled time, the plain sphere physics and the
// per-frame order the host steps through (see UnityEngine.SceneManagement.Host).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        static readonly List<(MonoBehaviour mb, string method, float due, int seq)> invokes = new List<(MonoBehaviour, string, float, int)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float due)> pendingDestroys = new List<(Object, float)>();
        static readonly HashSet<(int, int)> overlapping = new HashSet<(int, int)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly List<Action> posted = new List<Action>();
        internal static readonly List<string> errors = new List<string>();
        internal static int building, cloning, invokeSeq, frameCount;
        internal static float time, deltaTime, unscaledDeltaTime, realtime, timeScale = 1;
        /// <summary>
        /// Every frame advances both scaled and real time by this fixed step, whereas Unity
        /// measures each frame by the clock, so real time here is not wall time.
        /// </summary>
        internal const float FrameTime = 1f / SceneManagement.Host.FramesPerSecond;

        internal static void Reset()
        {
            objects.Clear(); components.Clear(); invokes.Clear(); coroutines.Clear(); pendingDestroys.Clear();
            overlapping.Clear(); keysDown.Clear(); posted.Clear(); errors.Clear();
            building = cloning = frameCount = 0;
            time = deltaTime = unscaledDeltaTime = realtime = 0;
            timeScale = 1;
        }

        /// <summary>A copy: live scene objects in creation order (assets and destroyed ones are not listed).</summary>
        internal static IEnumerable<GameObject> SceneObjects() => objects.ToList();

        internal static void Register(GameObject go)
        {
            go.inScene = true;
            objects.Add(go);
        }

        internal static void ComponentAdded(Component c)
        {
            components.Add(c);
            if (c is MonoBehaviour mb && cloning == 0) Wake(mb);
        }

        /// <summary>Takes a tree out of the scene: it becomes an asset that only Instantiate copies.</summary>
        internal static void MakeAsset(GameObject go)
        {
            go.inScene = false;
            objects.Remove(go);
            foreach (var c in go.components) components.Remove(c);
            foreach (var child in go.transform.children) MakeAsset(child.owner);
        }

        // ---- lifecycle ----------------------------------------------------------------------

        static bool Alive(MonoBehaviour mb) => !mb.destroyed && mb.owner.inScene && building == 0 && mb.owner.activeInHierarchy;

        internal static void Wake(MonoBehaviour mb)
        {
            if (!Alive(mb)) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.isEnabled && !mb.onEnableCalled && Alive(mb))
            {
                mb.onEnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            if (!mb.onEnableCalled) return;
            mb.onEnableCalled = false;
            Call(mb, "OnDisable");
        }

        /// <summary>Wakes every script of an active tree, object by object, in component order.</summary>
        internal static void WakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb) Wake(mb);
            foreach (var child in go.transform.children.ToArray()) WakeTree(child.owner);
        }

        static void SleepTree(GameObject go, bool root = false)
        {
            if (!root && !go.activeFlag) return;
            foreach (var c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                Sleep(mb);
                StopCoroutines(mb);
            }
            foreach (var child in go.transform.children.ToArray()) SleepTree(child.owner);
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeFlag == value) return;
            bool wasActive = go.activeInHierarchy;
            go.activeFlag = value;
            ActivationChanged(go, wasActive);
        }

        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (wasActive == now || !go.inScene || building > 0) return;
            if (now) WakeTree(go);
            else SleepTree(go, true);
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.isEnabled == value) return;
            b.isEnabled = value;
            if (b is MonoBehaviour mb)
            {
                if (value) Wake(mb);
                else Sleep(mb);
            }
        }

        // ---- calls by name ------------------------------------------------------------------

        static MethodInfo Find(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (methods.TryGetValue(key, out var m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
            return methods[key] = m;
        }

        /// <summary>Calls a method by name; a message declared without its argument is called without it.</summary>
        internal static void Call(MonoBehaviour mb, string name, object[] args = null)
        {
            MethodInfo m = Find(mb.GetType(), name, args?.Length ?? 0);
            if (m == null && args != null) { m = Find(mb.GetType(), name, 0); args = null; }
            if (m == null) return;
            Guard(() => m.Invoke(mb, args));
        }

        /// <summary>Like Unity, an exception in a script is logged and the frame goes on.</summary>
        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                errors.Add(e.ToString());
                Console.Error.WriteLine("Exception: " + e);
            }
        }

        internal static void Broadcast(string message, object arg)
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed && mb.owner.activeInHierarchy) Call(mb, message, new[] { arg });
        }

        // ---- invoke and coroutines ----------------------------------------------------------

        internal static void Invoke(MonoBehaviour mb, string method, float delay) =>
            invokes.Add((mb, method, time + delay, ++invokeSeq));

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (var co in coroutines.Where(r => r.owner == mb)) co.done = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (!mb.owner.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, routine = routine };
            Advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            bool more = false;
            Guard(() => more = co.routine.MoveNext());
            if (!more) { co.done = true; return; }
            object current = co.routine.Current;
            co.atEndOfFrame = current is WaitForEndOfFrame;
            // Any yield other than WaitForSeconds and WaitForEndOfFrame, including a nested
            // coroutine or IEnumerator, resumes on the next frame here, whereas Unity waits for a
            // yielded coroutine to finish first.
            co.resumeAt = current is WaitForSeconds w ? time + w.seconds : float.MinValue;
            co.resumeFrame = frameCount;
        }

        // ---- instantiate and destroy --------------------------------------------------------

        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            // Anything that is neither a GameObject nor a Component, such as a ScriptableObject,
            // comes back as the same object here, whereas Unity's Instantiate returns a copy.
            if (source == null) return original;
            var map = new Dictionary<Object, Object>();
            cloning++;
            GameObject clone;
            try
            {
                clone = CloneTree(source, map);
                clone.name = source.name + "(Clone)";
                foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            finally { cloning--; }
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            WakeTree(clone);
            return original is Component ? (T)map[original] : clone as T;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, activeFlag = source.activeFlag };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Skip(1)) map[c] = go.AddComponent(c.GetType());
            foreach (var child in source.transform.children)
            {
                var copy = CloneTree(child.owner, map);
                copy.transform.parentTransform = go.transform;
                go.transform.children.Add(copy.transform);
            }
            return go;
        }

        /// <summary>
        /// Copies what Unity would serialize (all fields for the stand-ins' own types; public or
        /// [SerializeField] ones for scripts), pointing references inside the tree at the copy.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool own = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
                    if (!own && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
            if (from is Behaviour b) ((Behaviour)to).isEnabled = b.isEnabled;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case Array a when typeof(Object).IsAssignableFrom(a.GetType().GetElementType()):
                    var copy = (Array)a.Clone();
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                    return copy;
                case Events.UnityEventBase e: return e.Copy();
                // Lists, arrays of non-engine values and serializable class instances are shared
                // with the original here, whereas Unity's Instantiate gives the clone its own
                // copies.
                default: return value;
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if ((object)obj != null) pendingDestroys.Add((obj, time + delay));
        }

        /// <summary>
        /// No OnDestroy message is sent here, whereas Unity sends it to each destroyed script that
        /// had been awoken.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy && go.inScene) SleepTree(go, true);
                go.transform.parentTransform?.children.Remove(go.transform);
                go.transform.parentTransform = null;
                MarkDestroyed(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb) Sleep(mb);
                c.owner.components.Remove(c);
                components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (var c in go.components) { c.destroyed = true; components.Remove(c); }
            foreach (var child in go.transform.children) MarkDestroyed(child.owner);
        }

        // ---- the frame ----------------------------------------------------------------------

        internal static void Step(List<Action> input)
        {
            frameCount++;
            unscaledDeltaTime = FrameTime;
            deltaTime = FrameTime * timeScale;
            time += deltaTime;
            realtime += FrameTime;

            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && mb.onEnableCalled && !mb.started && !mb.destroyed)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }

            var messages = posted.ToList();
            posted.Clear();
            foreach (var a in input.Concat(messages)) Guard(a);

            // Only Update runs each frame here; FixedUpdate and LateUpdate, which Unity also
            // calls, are never called.
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && mb.started && mb.onEnableCalled && !mb.destroyed) Call(mb, "Update");

            foreach (var inv in invokes.Where(i => i.due <= time).OrderBy(i => i.due).ThenBy(i => i.seq).ToList())
            {
                invokes.Remove(inv);
                if (!inv.mb.destroyed) Call(inv.mb, inv.method);
            }

            foreach (var co in coroutines.ToList())
                if (!co.done && !co.atEndOfFrame && (co.resumeAt == float.MinValue ? frameCount > co.resumeFrame : time >= co.resumeAt)) Advance(co);

            DOTween.Update(deltaTime);
            Physics();

            foreach (var co in coroutines.ToList())
                if (!co.done && co.atEndOfFrame) Advance(co);
            coroutines.RemoveAll(co => co.done || co.owner.destroyed);

            var due = pendingDestroys.Where(p => p.due <= time).ToList();
            pendingDestroys.RemoveAll(p => p.due <= time);
            foreach (var d in due) DestroyNow(d.obj);
            invokes.RemoveAll(i => i.mb.destroyed);
            keysDown.Clear();
            PlayerPrefs.Flush();
        }

        static void Physics()
        {
            // Physics runs once per frame after the tweens, not on Unity's fixed timestep; only
            // Enter messages are sent, never Stay or Exit, and no Rigidbody is needed for them,
            // whereas Unity requires one.
            var live = components.OfType<Collider>().Where(Live).ToList();
            var now = new HashSet<(int, int)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (a.transform.Root() == b.transform.Root() || !a.Overlaps(b)) continue;
                    var key = (a.id, b.id);
                    now.Add(key);
                    if (overlapping.Contains(key)) continue;
                    if (!Live(a) || !Live(b)) { now.Remove(key); continue; }
                    if (a.particles || b.particles)
                    {
                        if (a.particles) Send(a.gameObject, "OnParticleCollision", b.gameObject);
                        if (b.particles) Send(b.gameObject, "OnParticleCollision", a.gameObject);
                    }
                    else if (a.isTrigger || b.isTrigger)
                    {
                        Send(a.gameObject, "OnTriggerEnter", b);
                        Send(b.gameObject, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Send(a.gameObject, "OnCollisionEnter", new Collision(b));
                        Send(b.gameObject, "OnCollisionEnter", new Collision(a));
                    }
                }
            overlapping.Clear();
            overlapping.UnionWith(now);
        }

        static bool Live(Collider c) => c.isEnabled && !c.destroyed && c.owner.activeInHierarchy;

        static void Send(GameObject go, string message, object arg)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, message, new[] { arg });
        }
    }
}
