// Stand-in for Unity's services: Time, PlayerPrefs, Application, WWW, Input, Physics, Camera,
// Screen, Debug, Resources, SceneManager, Social (signs the local user in), GUI, and the Android
// Java bridge (a device with no apps installed). host/ and tests set what a device would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public enum HideFlags { None, DontSave = 52 }
    public enum KeyCode { None, Escape, R, T }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum TextAnchor { MiddleCenter }
    public enum ForceMode { Force }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
        internal static void Reset() { timeScale = 1; time = 0; deltaTime = 0; unscaledDeltaTime = 0; }
    }

    /// <summary>Kept in a file in persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static Dictionary<string, string> Values
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                if (loadedFrom != file)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(file))
                        foreach (var line in File.ReadAllLines(file))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                    loadedFrom = file;
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(loadedFrom, values.Select(p => p.Key + "\t" + p.Value));
        }
        static string Get(string key) { return Values.TryGetValue(key, out var v) ? v : null; }

        public static int GetInt(string key, int defaultValue = 0) { return int.TryParse(Get(key), out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static float GetFloat(string key, float defaultValue = 0)
        {
            return float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;
        }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }
        public static void SetString(string key, string value) { Set(key, value); }
    }

    public static class Application
    {
        /// <summary>Where the game writes its files; host/ and tests choose it.</summary>
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");
        /// <summary>The folder that holds the shipped assets/ (the build output).</summary>
        public static string dataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static readonly List<string> openedURLs = new List<string>();
        public static bool quitRequested;

        /// <summary>
        /// No browser opens; the address is only added to openedURLs.
        /// </summary>
        public static void OpenURL(string url) { openedURLs.Add(url); }
        /// <summary>
        /// The process keeps running; Quit only sets quitRequested.
        /// </summary>
        public static void Quit() { quitRequested = true; }
    }

    /// <summary>Reads file:// and Android's jar:file://path!/assets/name addresses from disk.</summary>
    public class WWW
    {
        public readonly byte[] bytes = new byte[0];
        public readonly string error;
        /// <summary>
        /// Only local files are read, and they are read at once in the constructor, so isDone is
        /// always true. Unity's WWW loads in the background and also fetches http addresses.
        /// </summary>
        public WWW(string url)
        {
            string path = url;
            if (path.StartsWith("jar:")) path = path.Substring(4).Replace("!/", "/");
            if (path.StartsWith("file://")) path = path.Substring(7);
            try { bytes = File.ReadAllBytes(path); }
            catch (IOException e) { error = e.Message; }
        }
        public bool isDone { get { return true; } }
    }

    /// <summary>host/ holds keys and taps for one frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
        static bool mouseDown;
        internal static GameObject tapped;
        public static Vector3 mousePosition { get; private set; }

        public static void HoldKey(KeyCode key) { keys.Add(key); }
        /// <summary>A tap on a world object: the next frame's ray hits it.</summary>
        public static void Tap(GameObject target)
        {
            tapped = target;
            mouseDown = true;
            mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }
        /// <summary>
        /// Only button 0 can report a press in this stub; any other button always gives false.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        internal static void EndFrame()
        {
            lastKeys.Clear();
            lastKeys.UnionWith(keys);
            keys.Clear();
            mouseDown = false;
            tapped = null;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }
    public struct RaycastHit { public Transform transform; }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>With no solver, the ray hits what the player tapped this frame.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            // The ray argument is ignored, unlike Unity, which casts it against colliders.
            hit = new RaycastHit { transform = Input.tapped != null && Input.tapped.activeInHierarchy ? Input.tapped.transform : null };
            return hit.transform != null;
        }

        /// <summary>Delivers a contact between two colliders as Unity's physics would: trigger
        /// messages when either is a trigger, collision messages otherwise, to both objects.</summary>
        public static void Contact(Collider a, Collider b)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Engine.SendToObject(a.gameObject, "OnTriggerEnter", b);
                Engine.SendToObject(b.gameObject, "OnTriggerEnter", a);
            }
            else
            {
                Engine.SendToObject(a.gameObject, "OnCollisionEnter", new Collision(b));
                Engine.SendToObject(b.gameObject, "OnCollisionEnter", new Collision(a));
            }
        }

        /// <summary>Colliders given a contactRadius meet when their centres come that close.</summary>
        internal static void Step()
        {
            var live = Engine.LiveComponents<Collider>()
                .Where(c => c.contactRadius > 0 && c.enabled && c.gameObject.activeInHierarchy)
                .Select(c => (collider: c, at: c.transform.position)).ToList();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    var (a, b) = (live[i].collider, live[j].collider);
                    if (Vector3.Distance(live[i].at, live[j].at) >= a.contactRadius + b.contactRadius) touching.Remove((a, b));
                    else if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy && touching.Add((a, b))) Contact(a, b);
                }
        }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("warning: " + message); }
        /// <summary>As in Unity, a script's exception is logged and the frame goes on; the list keeps them.</summary>
        public static readonly List<Exception> exceptions = new List<Exception>();
        public static void LogException(Exception e)
        {
            exceptions.Add(e);
            Console.Error.WriteLine(e);
        }
    }

    /// <summary>Prefabs that host/ registers under their Resources path.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static void Add(string path, Object asset) { assets[path] = asset; }
        public static Object Load(string path) { return assets.TryGetValue(path, out var a) ? a : null; }
        internal static void Clear() { assets.Clear(); }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Any Camera found is returned, unlike Unity, which returns the first enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
        /// <summary>
        /// The screen position is ignored: the ray always starts at the camera and points along
        /// world forward, while Unity aims it through the given pixel.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, Vector3.forward); }
        /// <summary>A plain perspective: a point as far ahead as it is off-centre sits at the edge.</summary>
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            float depth = d.z <= 0 ? 1 : d.z;
            return new Vector3(0.5f + d.x / (2 * depth), 0.5f + d.y / (2 * depth), d.z);
        }
    }

    public class GUIStyleState { public Color textColor; }
    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }
    public static class GUI
    {
        /// <summary>The labels drawn this frame.</summary>
        public static readonly List<string> labels = new List<string>();
        /// <summary>
        /// Nothing is drawn, and position and style are ignored; only the text is recorded.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
    }

    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();
        /// <summary>What the sign-in service's screens showed, newest last.</summary>
        public static readonly List<string> shownLists = new List<string>();
        public static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        public static void ShowAchievementsUI()
        {
            shownLists.Add("Achievements: " + string.Join(", ", progress.Select(p => p.Key + " " + p.Value + "%")));
        }
        public static void ShowLeaderboardUI() { shownLists.Add("Leaderboard: " + localUser.userName); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = localUser.authenticated;
            if (ok) Social.progress[achievementID] = progress;
            callback?.Invoke(ok);
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        public void Dispose() { }
        /// <summary>
        /// No Java method is called: asking for an AndroidJavaObject gives a new empty one, and any
        /// other type gives its default. GetStatic returns the same.
        /// </summary>
        public T Call<T>(string methodName, params object[] args)
        {
            object result = typeof(T) == typeof(AndroidJavaObject) ? new AndroidJavaObject() : (object)default(T);
            return (T)result;
        }
        public T Get<T>(string fieldName) { return default(T); }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) { return Call<T>(fieldName); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>The local player of the sign-in service: signs in whenever the device is online.</summary>
    public class LocalUser
    {
        public bool authenticated { get; private set; }
        public string userName { get; private set; }
        public Texture2D image { get; private set; }
        public void Authenticate(Action<bool> callback)
        {
            authenticated = Application.internetReachability != NetworkReachability.NotReachable;
            if (authenticated)
            {
                userName = Environment.UserName;
                image = new Texture2D(96, 96);
            }
            callback(authenticated);
        }
        public void SignOut() { authenticated = false; userName = null; image = null; }
    }
}

namespace UnityEngine.SceneManagement
{
    using System;
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        /// <summary>Raised after a new scene's objects have woken, before their Start.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded = delegate { };
        internal static void Loaded() { sceneLoaded(GetActiveScene(), LoadSceneMode.Single); }
        internal static void Reset() { sceneLoaded = delegate { }; }
        public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene, buildIndex = Engine.SceneIndex(Engine.ActiveScene) }; }
        /// <summary>The scene changes at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(Engine.SceneName(sceneBuildIndex)); }
    }
}
