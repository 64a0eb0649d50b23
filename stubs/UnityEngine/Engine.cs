// Stand-in for Unity's player loop: scene loading, the script life cycle (Awake, OnEnable, Start,
// FixedUpdate, Update, OnGUI, OnDisable, OnDestroy), coroutines, Invoke, Instantiate and Destroy.
// host/ registers the scenes and prefabs and calls Step once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const string DontDestroyScene = "DontDestroyOnLoad";
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<Component> all = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object target, float at)> destroys = new List<(Object, float)>();
        static List<Component> deferred;
        static string pendingScene;
        static bool makingAssets;

        public static string ActiveScene { get; private set; }
        public static int Frame { get; private set; }
        internal static string NewObjectScene { get { return makingAssets ? null : ActiveScene ?? "Untitled"; } }

        /// <summary>Registers a scene builder; the order of registration is the build order.</summary>
        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
        public static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }
        internal static string SceneName(int index) { return scenes[index].Key; }
        internal static void RequestLoad(string name) { pendingScene = name; }

        /// <summary>Objects made inside build are prefabs: outside every scene, with no life cycle.</summary>
        public static GameObject MakeAsset(Func<GameObject> build)
        {
            bool outer = makingAssets;
            makingAssets = true;
            try { return build(); }
            finally { makingAssets = outer; }
        }

        /// <summary>Ends the running game: every object goes, as when the app is closed.</summary>
        public static void Reset()
        {
            foreach (var c in all) { c.destroyed = true; c.gameObject.destroyed = true; }
            all.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
            scenes.Clear();
            pendingScene = null; ActiveScene = null; Frame = 0;
            Time.Reset();
            Input.EndFrame();
            Resources.Clear();
            Debug.exceptions.Clear();
            SceneManagement.SceneManager.Reset();
            Application.openedURLs.Clear();
            Application.quitRequested = false;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Social.localUser.SignOut();
            Social.shownLists.Clear();
            Social.progress.Clear();
        }

        public static void LoadNow(string name)
        {
            pendingScene = name;
            LoadPending();
        }

        static void LoadPending()
        {
            string name = pendingScene;
            pendingScene = null;
            int index = SceneIndex(name);
            if (index < 0) throw new ArgumentException("Scene '" + name + "' is not in the build");
            foreach (var c in all.Where(c => c is Transform && c.transform.parent == null && c.gameObject.scene != null && c.gameObject.scene == ActiveScene).ToList())
                DestroyNow(c.gameObject);
            coroutines.RemoveAll(c => c.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
            ActiveScene = name;
            Defer(scenes[index].Value);
            ProcessDestroys();
            SceneManagement.SceneManager.Loaded();
        }

        /// <summary>Runs make with the life cycle held back, then wakes what it made, in order.</summary>
        internal static void Defer(Action make)
        {
            var outer = deferred;
            deferred = new List<Component>();
            var made = deferred;
            try { make(); }
            finally { deferred = outer; }
            foreach (var c in made)
                if (!c.destroyed && c.gameObject.InScene && c.gameObject.activeInHierarchy) Wake(c);
        }

        internal static void Added(Component c)
        {
            all.Add(c);
            if (deferred != null) deferred.Add(c);
            else if (c.gameObject.InScene && c.gameObject.activeInHierarchy) Wake(c);
        }

        public static IEnumerable<Component> LiveComponents() { return LiveComponents<Component>(); }
        public static IEnumerable<T> LiveComponents<T>() where T : Component { return all.OfType<T>().Where(c => !c.destroyed && c.gameObject.InScene); }

        static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !c.enabledCalled && !c.destroyed && c.gameObject.activeInHierarchy)
            {
                c.enabledCalled = true;
                Send(c, "OnEnable");
            }
        }

        static void Sleep(Component c)
        {
            if (c.enabledCalled)
            {
                c.enabledCalled = false;
                Send(c, "OnDisable");
            }
        }

        internal static void ActiveChanged(GameObject g, bool nowActive)
        {
            if (deferred != null || !g.InScene) return;
            var comps = new List<Component>();
            CollectTree(g, comps);
            foreach (var c in comps)
            {
                if (nowActive)
                {
                    if (c.gameObject.activeInHierarchy) Wake(c);
                }
                else
                {
                    Sleep(c);
                    if (c is MonoBehaviour m) StopCoroutines(m, null);
                }
            }
        }

        static void CollectTree(GameObject g, List<Component> into)
        {
            into.AddRange(g.components);
            foreach (Transform child in g.transform) CollectTree(child.gameObject, into);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (deferred != null || !b.gameObject.InScene || !b.gameObject.activeInHierarchy || !b.awoken) return;
            if (b.enabled) Wake(b); else Sleep(b);
        }

        // ---------- messages ----------

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name);
            methods[(type, name)] = m;
            return m;
        }

        /// <summary>Calls a Unity message on one component, as Unity does, if the script has it.</summary>
        public static void Send(Component c, string message, params object[] args)
        {
            var m = FindMethod(c.GetType(), message);
            if (m == null || c.destroyed) return;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        /// <summary>Sends a message to every script on a GameObject.</summary>
        public static void SendToObject(GameObject g, string message, params object[] args)
        {
            foreach (var c in g.components.ToList()) Send(c, message, args);
        }

        // ---------- the frame ----------

        /// <summary>Runs one frame of dt seconds of real time.</summary>
        public static void Step(float dt)
        {
            Frame++;
            Time.Advance(dt);
            GUI.labels.Clear();
            foreach (var c in all.Where(c => !c.started && c is MonoBehaviour && IsRunning(c)).ToList())
            {
                c.started = true;
                Send(c, "Start");
            }
            // Unity runs FixedUpdate on a fixed time step, zero or more times a frame. Here it
            // runs exactly once per Step, whatever dt is.
            foreach (var c in Running("FixedUpdate")) if (IsRunning(c)) Send(c, "FixedUpdate");
            Physics.Step();
            foreach (var c in Running("Update")) if (IsRunning(c) && c.started) Send(c, "Update");
            RunInvokes();
            RunCoroutines();
            foreach (var c in Running("LateUpdate")) if (IsRunning(c)) Send(c, "LateUpdate");
            // Unity calls OnGUI several times a frame, once for each GUI event such as layout and
            // repaint. Here it is called once, after LateUpdate.
            foreach (var c in Running("OnGUI")) if (IsRunning(c)) Send(c, "OnGUI");
            ProcessDestroys();
            Input.EndFrame();
            if (pendingScene != null) LoadPending();
        }

        static bool IsRunning(Component c) { return !c.destroyed && c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy && c.gameObject.InScene; }
        /// <summary>The running scripts that have this message.</summary>
        static List<Component> Running(string message)
        {
            return all.Where(c => c is MonoBehaviour && FindMethod(c.GetType(), message) != null && IsRunning(c)).ToList();
        }

        static void RunInvokes()
        {
            foreach (var due in invokes.Where(i => i.at <= Time.time).ToList())
            {
                if (!invokes.Remove(due) || due.owner.destroyed) continue;
                try { FindMethod(due.owner.GetType(), due.method).Invoke(due.owner, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay) { invokes.Add((owner, method, Time.time + delay)); }
        internal static void CancelInvoke(MonoBehaviour owner, string method) { invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method)); }
        internal static bool IsInvoking(MonoBehaviour owner, string method) { return invokes.Any(i => i.owner == owner && i.method == method); }

        // ---------- coroutines ----------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, methodName = name };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { c.done = true; Debug.LogException(e); return; }
            if (!more) { c.done = true; return; }
            // Unity waits for a yielded Coroutine to finish and also honours WaitForEndOfFrame,
            // WaitForFixedUpdate and custom yield instructions. Here every yield other than
            // WaitForSeconds, a Coroutine included, resumes on the next frame.
            if (c.routine.Current is WaitForSeconds w) { c.resumeAt = Time.time + w.seconds; c.resumeFrame = Frame + 1; }
            else { c.resumeAt = 0; c.resumeFrame = Frame + 1; }
        }

        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.done || c.owner.destroyed || Frame < c.resumeFrame || Time.time < c.resumeAt) continue;
                Advance(c);
            }
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (var c in coroutines)
                if (c.owner == (object)owner && (name == null || c.methodName == name)) c.done = true;
        }

        // ---------- destroy ----------

        internal static void Destroy(Object o, float delay) { destroys.Add((o, Time.time + delay)); }

        static void ProcessDestroys()
        {
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform) DestroyNow(child.gameObject);
                foreach (var c in g.components.ToList()) Teardown(c);
                if (g.transform.parent != null) g.transform.SetParent(null, false);
                g.destroyed = true;
            }
            else if (o is Component c)
            {
                Teardown(c);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Teardown(Component c)
        {
            if (c.destroyed) return;
            Sleep(c);
            if (c.awoken) Send(c, "OnDestroy");
            c.destroyed = true;
            all.Remove(c);
            if (c is MonoBehaviour m) { StopCoroutines(m, null); CancelInvoke(m, null); }
        }

        // ---------- instantiate ----------

        internal static Object Clone(Object original, Transform parent)
        {
            if (original is GameObject g) return CloneTree(g, parent);
            var comp = (Component)original;
            var copy = CloneTree(comp.gameObject, parent);
            int i = comp.gameObject.components.IndexOf(comp);
            return copy.components[i];
        }

        static GameObject CloneTree(GameObject original, Transform parent)
        {
            var map = new Dictionary<object, object>();
            GameObject root = null;
            Defer(() =>
            {
                root = CopyObjects(original, map);
                root.name = original.name + "(Clone)";
                if (parent != null) root.transform.SetParent(parent, false);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
            });
            return root;
        }

        static GameObject CopyObjects(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            if (!src.activeSelf) g.SetActive(false);
            map[src] = g;
            map[src.transform] = g.transform;
            CopyTransform(src.transform, g.transform);
            var made = new List<Component>();
            foreach (var c in src.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(g);
                g.components.Add(copy);
                made.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform)
            {
                var cg = CopyObjects(child.gameObject, map);
                cg.transform.SetParent(g.transform, false);
            }
            foreach (var c in made) Added(c);
            return g;
        }

        static void CopyTransform(Transform from, Transform to)
        {
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            // Unity's clone keeps the whole RectTransform. Here only pivot, sizeDelta,
            // anchoredPosition and offsetMin are copied, on top of the local position, rotation
            // and scale.
            if (from is RectTransform a && to is RectTransform b)
            {
                b.pivot = a.pivot; b.sizeDelta = a.sizeDelta; b.anchoredPosition = a.anchoredPosition;
                b.offsetMin = a.offsetMin;
            }
        }

        /// <summary>Copies the serialized fields (public or [SerializeField]), pointing references
        /// into the copied hierarchy at the copy, as Unity does.</summary>
        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unity also skips public fields marked [System.NonSerialized], so the clone
                    // keeps its own initial value. Here every public field is copied from the
                    // original.
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.IsInitOnly) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
            }
            if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            var type = v.GetType();
            if (v is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (type.IsClass && type != typeof(string) && type.GetCustomAttribute<SerializableAttribute>() != null && !(v is Delegate))
            {
                var copy = Activator.CreateInstance(type);
                // Within a [Serializable] class, Unity also copies private fields marked
                // [SerializeField]. Here only public fields are copied, so the rest keep the
                // values the constructor gave them.
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                    f.SetValue(copy, CopyValue(f.GetValue(v), map));
                return copy;
            }
            return v;
        }
    }
}
