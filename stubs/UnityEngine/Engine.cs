// Stand-in for the Unity engine's player loop: the world of objects, the message calls (Awake,
// OnEnable, Start, Update, OnDisable, OnDestroy), coroutines, deferred Destroy, Instantiate, scene
// loading, and the host-side calls (RegisterScene, RegisterPrefab, NewPrefab, Build, LoadScene,
// Step, Wait, SetMouse, Reset) that the example host and the tests drive it with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>One frame of game time, in seconds.</summary>
        public const float FrameTime = 1f / 30f;

        static readonly List<GameObject> _roots = new List<GameObject>();
        static readonly List<Component> _all = new List<Component>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<Object> _toDestroy = new List<Object>();
        static readonly List<AsyncOperation> _loads = new List<AsyncOperation>();
        static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        static List<Component> _deferred;
        static string _pendingScene;

        internal static string ActiveScene = "";

        /// <summary>Exceptions thrown by the game's code; Unity logs them and goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        // ---- host-side calls -------------------------------------------------------------

        public static void RegisterScene(string name, Action build) { _scenes[name] = build; }

        public static void RegisterPrefab(string path, GameObject prefab) { _prefabs[path] = prefab; }

        internal static Object LoadResource(string path) { GameObject go; return _prefabs.TryGetValue(path, out go) ? go : null; }

        /// <summary>A new prefab root: an asset, in no scene; its parts and itself never get messages.</summary>
        public static GameObject NewPrefab(string name)
        {
            GameObject go = new GameObject(name);
            go._asset = true;
            _roots.Remove(go);
            return go;
        }

        /// <summary>Runs a builder: every component it adds gets its Awake and OnEnable only after it returns, in creation order.</summary>
        public static void Build(Action build)
        {
            List<Component> outer = _deferred;
            _deferred = new List<Component>();
            List<Component> built = _deferred;
            try { build(); }
            finally { _deferred = outer; }
            if (outer != null) { outer.AddRange(built); return; }
            foreach (Component c in built) Wake(c);
        }

        /// <summary>Loads a registered scene now, as SceneManager.LoadScene does at the end of a frame.</summary>
        public static void LoadScene(string name)
        {
            _pendingScene = null;
            foreach (GameObject root in _roots.ToArray())
                if (!root._kept) DestroyNow(root);
            ActiveScene = name;
            Action build;
            if (!_scenes.TryGetValue(name, out build))
                throw new ArgumentException("Scene '" + name + "' is not registered");
            Build(build);
            SceneManager.RaiseLoaded(new Scene(name));
        }

        public static void SetMouse(Vector3 position, bool pressed)
        {
            Input._position = position;
            Input._pressed = pressed;
        }

        /// <summary>Runs frames until the given seconds of frame time have passed.</summary>
        public static void Wait(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>Root objects of the scene, those kept by DontDestroyOnLoad included.</summary>
        public static GameObject[] Roots { get { return _roots.Where(r => !r._destroyed).ToArray(); } }

        public static T[] FindObjectsOfType<T>() where T : class
        {
            return _roots.ToArray().SelectMany(r => r.GetComponentsInChildren<T>()).ToArray();
        }

        /// <summary>Clears the whole world, kept objects too, and the clock, input and tweens.</summary>
        public static void Reset()
        {
            foreach (GameObject root in _roots.ToArray()) DestroyNow(root);
            _roots.Clear();
            _all.Clear();
            _coroutines.Clear();
            _toDestroy.Clear();
            _loads.Clear();
            _pendingScene = null;
            ActiveScene = "";
            Errors.Clear();
            Time.Reset();
            Input._pressed = false;
            Input.Latch();
            DG.Tweening.DOTween.KillAll();
        }

        /// <summary>One frame: async scene loads, Start, fixed-update waits, Update, coroutines, tweens, end of frame, destroys, scene loads.</summary>
        public static void Step()
        {
            // Each frame moves the clock by exactly FrameTime, one thirtieth of a second. In Unity
            // the frame time follows real time and varies from frame to frame.
            Time.Advance(FrameTime);
            Input.Latch();
            foreach (AsyncOperation op in _loads.ToArray())
            {
                // Loading progress rises by a fixed 0.1 each frame, however large the scene is.
                // Unity's progress follows the real load and also holds at 0.9 until activation is
                // allowed.
                op.progress = Math.Min(0.9f, op.progress + 0.1f);
                if (op.progress >= 0.9f && op.allowSceneActivation)
                {
                    _loads.Remove(op);
                    LoadScene(op._scene);
                    op.progress = 1;
                    op.isDone = true;
                }
            }
            foreach (Component c in _all.ToArray())
                if (Live(c) && !c._started) { c._started = true; Call(c, "Start"); }
            // Waits for the fixed update resume at most once per frame, from the frame after the
            // yield. Unity's fixed step can run zero, one or several times in a frame. This stub
            // also runs no physics step and sends no FixedUpdate message.
            Resume(co => co._wait is WaitForFixedUpdate && co._frame < Time.frameCount);
            // Only Update is sent here after Start. Unlike Unity, this stub never sends
            // LateUpdate, so code placed there does not run.
            foreach (Component c in _all.ToArray())
                if (Live(c) && c._started) Call(c, "Update");
            Resume(co => Ready(co._wait, co._frame));
            DG.Tweening.DOTween.Tick(Time.deltaTime);
            Resume(co => co._wait is WaitForEndOfFrame);
            foreach (Object o in _toDestroy.ToArray()) DestroyNow(o);
            _toDestroy.Clear();
            _all.RemoveAll(c => c._destroyed);
            if (_pendingScene != null) LoadScene(_pendingScene);
        }

        internal static void RequestLoad(string name) { _pendingScene = name; }

        internal static AsyncOperation LoadAsync(string name)
        {
            AsyncOperation op = new AsyncOperation { _scene = name, allowSceneActivation = true };
            _loads.Add(op);
            return op;
        }

        // ---- world -----------------------------------------------------------------------

        internal static void Created(GameObject go) { _roots.Add(go); }
        internal static void AddRoot(GameObject go) { if (!go._asset && !_roots.Contains(go)) _roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { _roots.Remove(go); }

        internal static void Added(Component c)
        {
            _all.Add(c);
            if (_deferred != null) _deferred.Add(c);
            else Wake(c);
        }

        static bool Active(GameObject go) { return !go._destroyed && go.activeInHierarchy && !go.isAsset; }

        static bool Live(Component c)
        {
            Behaviour b = c as Behaviour;
            return c is MonoBehaviour && !c._destroyed && c._awoken && b.enabled && Active(c.gameObject);
        }

        static void Wake(Component c)
        {
            if (c._destroyed || !Active(c.gameObject)) return;
            if (!c._awoken) { c._awoken = true; Call(c, "Awake"); }
            Behaviour b = c as Behaviour;
            if (b != null && b.enabled && !c._enabledCalled && !c._destroyed && Active(c.gameObject))
            {
                c._enabledCalled = true;
                Call(c, "OnEnable");
            }
        }

        static void Disable(Component c)
        {
            if (!c._enabledCalled) return;
            c._enabledCalled = false;
            StopCoroutines(c);
            Call(c, "OnDisable");
        }

        static List<GameObject> Subtree(GameObject go)
        {
            List<GameObject> list = new List<GameObject> { go };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform t in list[i].transform._children) list.Add(t.gameObject);
            return list;
        }

        /// <summary>Applies a change of activity or parent, then sends OnEnable/OnDisable (and a first Awake) where it changed.</summary>
        internal static void ChangeHierarchy(GameObject go, Action change)
        {
            List<GameObject> tree = Subtree(go);
            bool[] before = tree.Select(Active).ToArray();
            change();
            if (_deferred != null) return;
            for (int i = 0; i < tree.Count; i++)
            {
                bool now = Active(tree[i]);
                if (now == before[i]) continue;
                foreach (Component c in tree[i]._components.ToArray())
                {
                    if (now) Wake(c);
                    else Disable(c);
                }
            }
        }

        internal static void ChangeEnabled(Behaviour b, Action change)
        {
            change();
            if (_deferred != null || !b._awoken || !Active(b.gameObject)) return;
            if (b.enabled) Wake(b);
            else Disable(b);
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !_toDestroy.Contains(obj)) _toDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj._destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = obj as Component;
                if (c == null) { obj._destroyed = true; return; }
                // Destroying a Transform here destroys its whole GameObject. Unity refuses to
                // destroy a Transform component and logs an error that asks for the GameObject to
                // be destroyed instead.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                Disable(c);
                if (c._awoken) Call(c, "OnDestroy");
                c._destroyed = true;
                c.gameObject._components.Remove(c);
                return;
            }
            List<GameObject> tree = Subtree(go);
            foreach (GameObject g in tree)
                foreach (Component c in g._components.ToArray()) Disable(c);
            foreach (GameObject g in tree)
                foreach (Component c in g._components.ToArray())
                {
                    if (c._awoken) Call(c, "OnDestroy");
                    c._destroyed = true;
                }
            foreach (GameObject g in tree) g._destroyed = true;
            Transform parent = go.transform._parent;
            if (parent != null) parent._children.Remove(go.transform);
            _roots.Remove(go);
        }

        internal static GameObject Find(string path)
        {
            // Leading slashes are trimmed, so "/A/B" matches an A/B pair at any depth. In Unity, a
            // leading slash ties the path to a root object.
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject root in _roots.ToArray())
            {
                if (!Active(root)) continue;
                foreach (GameObject g in Subtree(root))
                    if (Active(g) && PathEndsWith(g.transform, parts)) return g;
            }
            return null;
        }

        static bool PathEndsWith(Transform t, string[] parts)
        {
            for (int i = parts.Length - 1; i >= 0; i--, t = t._parent)
                if (t == null || t.name != parts[i]) return false;
            return true;
        }

        /// <summary>
        /// A tag that no active object carries gives null here, whether or not it exists. Unity
        /// throws an exception when asked for a tag that is not defined in its tag list.
        /// </summary>
        internal static GameObject FindWithTag(string tag)
        {
            foreach (GameObject root in _roots.ToArray())
                foreach (GameObject g in Subtree(root))
                    if (Active(g) && g.tag == tag) return g;
            return null;
        }

        // ---- messages --------------------------------------------------------------------

        /// <summary>Calls the named method found on the most derived class that declares it, with one argument when it takes one.</summary>
        internal static void Call(Component c, string name, object arg = null)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo m;
            if (_methods.TryGetValue((type, name), out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            _methods[(type, name)] = m;
            return m;
        }

        public static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogException(e);
        }

        // ---- coroutines ------------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!Active(owner.gameObject))
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine);
            _coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(Component owner)
        {
            foreach (Coroutine co in _coroutines)
                if (co._owner == owner) co._stopped = true;
        }

        static bool Ready(object wait, int frame)
        {
            if (wait is WaitForEndOfFrame || wait is WaitForFixedUpdate) return false;
            WaitForSeconds ws = wait as WaitForSeconds;
            if (ws != null) return Time.time >= ws._until - 1e-4f;
            WaitUntil wu = wait as WaitUntil;
            if (wu != null) return wu._predicate();
            AsyncOperation op = wait as AsyncOperation;
            if (op != null) return op.isDone;
            Coroutine other = wait as Coroutine;
            if (other != null) return other._done;
            return frame < Time.frameCount;
        }

        static void Resume(Func<Coroutine, bool> due)
        {
            _coroutines.RemoveAll(co => co._done || co._stopped || co._owner._destroyed);
            foreach (Coroutine co in _coroutines.ToArray())
                if (!co._done && !co._stopped && !co._owner._destroyed && due(co)) Advance(co);
        }

        static void Advance(Coroutine co)
        {
            while (true)
            {
                IEnumerator top = co._stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { co._done = true; Report(e); return; }
                if (co._stopped) return;
                if (!moved)
                {
                    co._stack.Pop();
                    if (co._stack.Count == 0) { co._done = true; return; }
                    continue;
                }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null) { co._stack.Push(nested); continue; }
                WaitForSeconds ws = y as WaitForSeconds;
                if (ws != null) ws._until = Time.time + ws._seconds;
                co._wait = y;
                co._frame = Time.frameCount;
                return;
            }
        }

        // ---- Instantiate -----------------------------------------------------------------

        internal static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = null;
            Build(() =>
            {
                clone = CloneTree(source, null, map);
                foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
                clone.name = source.name + "(Clone)";
            });
            return original is GameObject ? clone : (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            map[source] = go;
            go.tag = source.tag;
            go._activeSelf = source._activeSelf;
            Transform s = source.transform, t = go.transform;
            map[s] = t;
            ((RectTransform)t).sizeDelta = ((RectTransform)s).sizeDelta;
            t.localPosition = s.localPosition;
            t.localRotation = s.localRotation;
            t.localScale = s.localScale;
            if (parent != null)
            {
                _roots.Remove(go);
                t._parent = parent;
                parent._children.Add(t);
            }
            foreach (Component c in source._components)
                if (!(c is Transform) && !c._destroyed) map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in s._children)
                if (!child._destroyed) CloneTree(child.gameObject, t, map);
            return go;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly)
                        yield return f;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map));
            Behaviour b = from as Behaviour;
            if (b != null) ((Behaviour)to).enabled = b.enabled;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            Object o = value as Object;
            if (o != null) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
            Type type = value.GetType();
            if (type.IsArray)
            {
                Array src = (Array)value;
                Array dst = Array.CreateInstance(type.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++) dst.SetValue(CopyValue(src.GetValue(i), map), i);
                return dst;
            }
            if (value is IList && type.IsGenericType)
            {
                IList dst = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) dst.Add(CopyValue(item, map));
                return dst;
            }
            if (type.IsClass && type != typeof(string) && type.IsSerializable && !(value is Delegate))
            {
                object dst = Activator.CreateInstance(type, true);
                CopyFields(value, dst, map);
                return dst;
            }
            return value;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal object _wait;
        internal int _frame;
        internal bool _stopped, _done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { _owner = owner; _stack.Push(routine); }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;
        internal float _until;
        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> _predicate;
        public WaitUntil(Func<bool> predicate) { _predicate = predicate; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string _scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;

    }
}
