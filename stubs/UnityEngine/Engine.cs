// Stand-in for the Unity engine (UnityEngine): the frame loop, and the host API that the example and
// the tests drive it with (register and load scenes, advance frames, reset, read the log). No
// rendering: a frame runs Start, Update, coroutines, Invoke timers and OnGUI, then the end of the
// frame (WaitForEndOfFrame, destroys, a scene load that Application.LoadLevel asked for).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        sealed class PendingInvoke
        {
            public MonoBehaviour owner;
            public string methodName;
            public double due;
            public int frame;
        }

        /// <summary>Unscaled length of one frame, in seconds.</summary>
        public static float FrameTime = 1 / 30f;
        /// <summary>Every line logged, errors and exceptions prefixed with "Error: ".</summary>
        public static readonly List<string> Log = new List<string>();
        public static int ErrorCount { get; private set; }
        /// <summary>Lets the other stand-ins clear their state with the engine's.</summary>
        public static event Action Resetting;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingScene;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool loading;
        static int frame;

        /// <summary>All live game objects, in creation order.</summary>
        public static GameObject[] Objects { get { return objects.ToArray(); } }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad, runs the scene's builder, then Awake and
        /// OnEnable on the built objects, in creation order.
        /// </summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            Application.loadedLevelName = name;
            int first = objects.Count;
            loading = true;
            try { scenes[name](); }
            finally { loading = false; }
            foreach (GameObject go in objects.GetRange(first, objects.Count - first))
                if (go && go.activeInHierarchy)
                    foreach (MonoBehaviour mb in OwnBehaviours(go)) Activate(mb);
        }

        public static void Frame()
        {
            frame++;
            Time.now += Time.deltaTime;
            List<MonoBehaviour> all = AllBehaviours();
            foreach (MonoBehaviour mb in all)
                if (!mb.started && mb.awoken && Running(mb)) { mb.started = true; Call(mb, "Start"); }
            // FixedUpdate and LateUpdate are never called in this stub, unlike Unity.
            foreach (MonoBehaviour mb in all)
                if (mb.started && Running(mb)) Call(mb, "Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && !(c.waitFor is WaitForEndOfFrame) && Ready(c)) Step(c);
            foreach (PendingInvoke p in invokes.ToArray())
            {
                if (!p.owner) invokes.Remove(p);
                else if (frame > p.frame && Time.now + 1e-6 >= p.due)
                {
                    invokes.Remove(p);
                    MethodInfo m = Method(p.owner.GetType(), p.methodName);
                    if (m == null) Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.methodName + " couldn't be called.");
                    else Call(p.owner, m);
                }
            }
            // OnGUI runs once a frame here, where Unity calls it once for each GUI event, so often
            // several times a frame.
            foreach (MonoBehaviour mb in AllBehaviours())
                if (mb.awoken && Running(mb)) Call(mb, "OnGUI");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.waitFor is WaitForEndOfFrame) Step(c);
            Input.EndFrame();
            while (toDestroy.Count > 0)
            {
                Object[] batch = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (Object o in batch)
                {
                    if (o is GameObject) DestroyNow((GameObject)o);
                    else if (!o.isDestroyed)
                    {
                        if (o is MonoBehaviour) Deactivate((MonoBehaviour)o, true);
                        o.isDestroyed = true;
                        ((Component)o).gameObject.components.Remove((Component)o);
                    }
                }
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        /// <summary>Runs frames for that many seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Ceiling(seconds / FrameTime - 1e-4); i > 0; i--) Frame();
        }

        /// <summary>Forgets every object, scene, coroutine, log line and preference, as at a new start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) go.isDestroyed = true;
            objects.Clear();
            scenes.Clear();
            coroutines.Clear();
            invokes.Clear();
            toDestroy.Clear();
            Log.Clear();
            ErrorCount = 0;
            pendingScene = null;
            frame = 0;
            Time.now = 0;
            Time.timeScale = 1;
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Application.loadedLevelName = null;
            Social.reports.Clear();
            if (Resetting != null) Resetting();
        }

        internal static void AddLog(string message, bool error)
        {
            Log.Add(error ? "Error: " + message : message);
            if (error) ErrorCount++;
        }

        static void LogException(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            AddLog(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace, true);
        }

        static bool Running(MonoBehaviour mb) { return mb && mb.enabled && mb.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> AllBehaviours()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in objects) all.AddRange(OwnBehaviours(go));
            return all;
        }

        static List<MonoBehaviour> OwnBehaviours(GameObject go)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Component c in go.components)
                if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            return list;
        }

        /// <summary>Awake at first activation, then OnEnable while the behaviour is enabled.</summary>
        internal static void Activate(MonoBehaviour mb)
        {
            if (loading || !mb || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.onEnableCalled && mb && mb.gameObject.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void Deactivate(MonoBehaviour mb, bool stopCoroutines)
        {
            if (mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable"); }
            if (stopCoroutines) StopCoroutines(c => c.owner == mb);
        }

        /// <summary>Runs the callbacks of the objects whose active state in the hierarchy changed.</summary>
        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            List<MonoBehaviour> changed = new List<MonoBehaviour>();
            Collect(go, changed);
            foreach (MonoBehaviour mb in changed)
                if (nowActive) Activate(mb); else Deactivate(mb, true);
        }

        static void Collect(GameObject go, List<MonoBehaviour> list)
        {
            list.AddRange(OwnBehaviours(go));
            foreach (Transform child in go.transform.children)
                if (child.gameObject.activeSelf) Collect(child.gameObject, list);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return methods[key] = m;
        }

        static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m != null) Call(mb, m);
        }

        static void Call(MonoBehaviour mb, MethodInfo m)
        {
            try { m.Invoke(mb, null); }
            catch (Exception e) { LogException(e); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines.FindAll(match)) c.done = true;
            coroutines.RemoveAll(match);
        }

        static bool Ready(Coroutine c)
        {
            if (frame <= c.yieldFrame) return false;
            if (c.waitFor is WaitForSeconds) return Time.now + 1e-6 >= c.resumeAt;
            if (c.waitFor is Coroutine) return ((Coroutine)c.waitFor).done;
            // Any other yielded value, such as an AsyncOperation or WaitForFixedUpdate, resumes on
            // the next frame here, where Unity waits for the operation to finish or for the
            // physics step.
            return true;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (!more)
            {
                c.done = true;
                coroutines.Remove(c);
                return;
            }
            c.waitFor = c.routine.Current;
            c.yieldFrame = frame;
            if (c.waitFor is WaitForSeconds) c.resumeAt = Time.now + ((WaitForSeconds)c.waitFor).seconds;
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float time)
        {
            invokes.Add(new PendingInvoke { owner = owner, methodName = methodName, due = Time.now + time, frame = frame });
        }

        internal static void Destroy(Object obj)
        {
            if (obj) toDestroy.Add(obj);
        }

        static void DestroyNow(GameObject go)
        {
            if (go.isDestroyed) return;
            // A destroyed behaviour gets OnDisable only. OnDestroy is never called in this stub,
            // unlike Unity.
            foreach (MonoBehaviour mb in OwnBehaviours(go)) Deactivate(mb, true);
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            go.isDestroyed = true;
            go.transform.Detach();
            objects.Remove(go);
        }

        /// <summary>
        /// Copies a game object with its children and components: fields are copied, references into the
        /// copied tree point at the copies, lists are new lists. Awake and OnEnable run at once on an
        /// active copy.
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            GameObject root = CloneTree(original, null, map);
            loading = wasLoading;
            root.name = original.name + "(Clone)";
            root.transform.localPosition = original.transform.position;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            if (root.activeInHierarchy) ActiveChanged(root, true);
            return root;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            Transform from = original.transform;
            GameObject go = from is RectTransform ? new GameObject(original.name, typeof(RectTransform)) : new GameObject(original.name);
            go.tag = original.tag;
            go.SetActive(original.activeSelf);
            map[original] = go;
            map[from] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = from.localPosition;
            go.transform.localScale = from.localScale;
            go.transform.localRotation = from.localRotation;
            if (from is RectTransform)
            {
                RectTransform a = (RectTransform)from, b = (RectTransform)go.transform;
                b.pivot = a.pivot;
                b.offsetMin = a.offsetMin;
                b.sizeDelta = a.sizeDelta;
            }
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in from.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                // Every instance field is copied, private and non-serialized ones too. Unity's
                // Instantiate copies only serialized fields and leaves the rest as the constructor
                // set them.
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    object value = f.GetValue(from);
                    Object reference = value as Object;
                    Object mapped;
                    if (reference != null && map.TryGetValue(reference, out mapped)) value = mapped;
                    else if (value is ICollection && !(value is Array)) value = Activator.CreateInstance(value.GetType(), value);
                    f.SetValue(to, value);
                }
            }
            if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
        }
    }
}
