// Stand-in for the Unity engine (not the real product): Debug, Application, PlayerPrefs, Resources, Screen, Input, scenes, assertions, profiling.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
        public UnityException(string message, Exception inner) : base(message, inner) { }
    }

    public interface ILogger
    {
        bool logEnabled { get; set; }
        void Log(LogType logType, object message);
    }

    public static class Debug
    {
        sealed class ConsoleLogger : ILogger
        {
            public bool logEnabled { get; set; } = true;
            public void Log(LogType logType, object message) { Write(logType, message?.ToString() ?? "Null", null); }
        }

        public static ILogger unityLogger { get; } = new ConsoleLogger();
        public static bool isDebugBuild { get; set; } = true;

        static readonly object gate = new object();
        internal static void Write(LogType type, string message, string stackTrace)
        {
            if (!unityLogger.logEnabled) return;
            lock (gate)
            {
                TextWriter w = type == LogType.Log ? Console.Out : Console.Error;
                string prefix = type == LogType.Log ? "" : type + ": ";
                w.WriteLine(prefix + message);
                if (stackTrace != null) w.WriteLine(stackTrace);
            }
            Application.Report(message, stackTrace ?? "", type);
        }

        public static void Log(object message) { Write(LogType.Log, message?.ToString() ?? "Null", null); }
        /// <summary>
        /// The context argument is dropped here and in the other context overloads, whereas Unity
        /// attaches it to the console entry.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, message?.ToString() ?? "Null", null); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Write(LogType.Error, message?.ToString() ?? "Null", null); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception)
        {
            if (exception == null) { Write(LogType.Exception, "Null", null); return; }
            string full = exception.ToString();
            int nl = full.IndexOf('\n');
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, nl < 0 ? "" : full.Substring(nl + 1));
        }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
        public static void LogAssertion(object message) { Write(LogType.Assert, message?.ToString(), null); }
        public static void Assert(bool condition) { if (!condition) LogAssertion("Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) LogAssertion(message); }
        public static void Assert(bool condition, string message) { if (!condition) LogAssertion(message); }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German,
        Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian,
        SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
        Hungarian = 18
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        public static event Action quitting;
        public static event Func<bool> wantsToQuit;
        internal static bool hasQuit;

        /// <summary>
        /// Both events fire on whatever thread logged, whereas Unity raises logMessageReceived only
        /// on the main thread.
        /// </summary>
        internal static void Report(string message, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(message, stackTrace, type);
            logMessageReceivedThreaded?.Invoke(message, stackTrace, type);
        }

        static string _dataPath;
        /// <summary>A folder under the temp dir (or the UNITY_PERSISTENT_DATA_PATH environment variable), created on first use.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (_dataPath == null)
                {
                    _dataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                    if (string.IsNullOrEmpty(_dataPath)) _dataPath = Path.Combine(Path.GetTempPath(), "sh-client", "persistent");
                    Directory.CreateDirectory(_dataPath);
                }
                return _dataPath;
            }
            // Unity's persistentDataPath is read-only; this setter also creates the folder it is
            // given.
            set { _dataPath = value; Directory.CreateDirectory(value); }
        }
        /// <summary>
        /// Platform and version are settable here, unlike Unity's read-only ones, and the platform
        /// stays LinuxPlayer whatever the host system is.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string version { get; set; } = Environment.GetEnvironmentVariable("UNITY_APP_VERSION") ?? "1.0.0";
        public static bool isPlaying { get { return true; } }
        public static bool isFocused { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void Quit() { Quit(0); }
        /// <summary>
        /// Unlike a Unity player, the process does not exit. Quit runs the wantsToQuit vetoes, then
        /// OnApplicationQuit on each behaviour, then quitting, and it does this at most once per
        /// process.
        /// </summary>
        public static void Quit(int exitCode)
        {
            if (wantsToQuit != null && wantsToQuit.GetInvocationList().Any(f => !((Func<bool>)f)())) return;
            if (hasQuit) return;
            hasQuit = true;
            Debug.Log("Application.Quit(" + exitCode + ")");
            foreach (Behaviour b in PlayerLoop.behaviours.ToArray()) Lifecycle.Call(b, "OnApplicationQuit", null);
            quitting?.Invoke();
        }
    }

    /// <summary>Key/value settings kept in memory and saved as JSON to persistentDataPath/PlayerPrefs.json on Save().</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                try
                {
                    if (File.Exists(FilePath))
                        foreach (var p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)))
                            values[p.Key] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString()
                                : p.Value.TryGetInt32(out int i) ? (object)i : (float)p.Value.GetDouble();
                }
                catch (Exception ex) { Debug.LogWarning("PlayerPrefs: cannot read " + FilePath + ": " + ex.Message); }
                return values;
            }
        }

        public static void SetInt(string key, int value) { lock (typeof(PlayerPrefs)) Values[key] = value; }
        public static void SetFloat(string key, float value) { lock (typeof(PlayerPrefs)) Values[key] = value; }
        public static void SetString(string key, string value) { lock (typeof(PlayerPrefs)) Values[key] = value ?? ""; }
        public static int GetInt(string key, int defaultValue = 0) { lock (typeof(PlayerPrefs)) return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            lock (typeof(PlayerPrefs)) return Values.TryGetValue(key, out object v) ? v is float f ? f : v is int i ? i : defaultValue : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "") { lock (typeof(PlayerPrefs)) return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { lock (typeof(PlayerPrefs)) return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (typeof(PlayerPrefs)) Values.Remove(key); }
        public static void DeleteAll() { lock (typeof(PlayerPrefs)) Values.Clear(); }
        /// <summary>
        /// Only an explicit Save writes the file here. Unity also writes preferences when the
        /// application quits, and Quit in this stub does not.
        /// </summary>
        public static void Save()
        {
            lock (typeof(PlayerPrefs))
            {
                try { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
                catch (Exception ex) { Debug.LogWarning("PlayerPrefs: cannot save " + FilePath + ": " + ex.Message); }
            }
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object result;
        public Object asset { get { return result; } }
    }

    /// <summary>Engine assets are not part of this build: every load gives a blank placeholder of the asked type (the same one per path).</summary>
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        /// <summary>
        /// Unlike Unity's Resources.Load, which gives null for a path with no asset, every path
        /// yields an object here. Objects are cached per path and type, and an entry is rebuilt
        /// once its object has been destroyed. An untyped Load asks for a GameObject, where Unity
        /// returns the stored asset of whatever type it is.
        /// </summary>
        internal static Object Placeholder(string path, Type type)
        {
            if (type == null || type == typeof(Object)) type = typeof(GameObject);
            if (loaded.TryGetValue((path, type), out Object o) && o) return o;
            string name = path == null ? "" : Path.GetFileName(path);
            if (type == typeof(GameObject)) o = GameObject.CreateAsset(name);
            else if (typeof(Component).IsAssignableFrom(type)) o = type.IsAbstract ? null : GameObject.CreateAsset(name).GetComponent(type);
            else if (type == typeof(Sprite)) o = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
            else if (type == typeof(Texture) || type == typeof(Texture2D)) o = new Texture2D(4, 4);
            else if (type == typeof(TextAsset)) o = LoadText(path) ?? new TextAsset("");
            else if (type == typeof(Shader)) o = new Shader();
            else if (type == typeof(Material)) o = new Material((Shader)null);
            else if (type == typeof(Font)) o = new Font();
            else if (type == typeof(AudioClip)) o = AudioClip.Create(name, 0, 1, 44100, false);
            else if (!type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                o = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (Object)Activator.CreateInstance(type);
            else if (type == typeof(RenderTexture)) o = new RenderTexture(4, 4, 0);
            if (o != null) o.name = name;
            loaded[(path, type)] = o;
            return o;
        }

        /// <summary>Where text assets are read from: UNITY_RESOURCES_PATH, else a Resources folder beside the program.</summary>
        public static string root { get; set; } = Environment.GetEnvironmentVariable("UNITY_RESOURCES_PATH") ?? Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>A file shipped under the resources root as path.* (.txt, .bytes, .json, ...), as a TextAsset.</summary>
        static TextAsset LoadText(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string full = Path.Combine(root, path), dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir, Path.GetFileName(full) + ".*").Where(f => !f.EndsWith(".meta")).OrderBy(f => f).FirstOrDefault();
            return file == null ? null : new TextAsset(File.ReadAllBytes(file));
        }

        public static Object Load(string path) { return Placeholder(path, typeof(GameObject)); }
        public static Object Load(string path, Type systemTypeInstance) { return Placeholder(path, systemTypeInstance); }
        public static T Load<T>(string path) where T : Object { return (T)Placeholder(path, typeof(T)); }
        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(GameObject)); }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            // The request is complete before it is returned, so isDone and asset are set at once,
            // whereas Unity finishes such requests over later frames.
            var r = new ResourceRequest { result = Placeholder(path, type) };
            r.Complete();
            return r;
        }
        /// <summary>
        /// This does nothing here, whereas Unity frees the asset's memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        public static T[] FindObjectsOfTypeAll<T>() where T : Object { return FindObjectsOfTypeAll(typeof(T)).Cast<T>().ToArray(); }
        /// <summary>Every live object of the type, inactive ones and loaded assets included.</summary>
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            IEnumerable<Object> objects = GameObject.all.Where(g => g).SelectMany(g => new Object[] { g }.Concat(g.components));
            objects = objects.Concat(loaded.Values.Where(o => o)).Distinct();
            return objects.Where(type.IsInstanceOfType).ToArray();
        }
    }

    public class AssetBundleRequest : ResourceRequest
    {
        internal Object[] all = new Object[0];
        public Object[] allAssets { get { return all; } }
    }
    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundle bundle;
        public AssetBundle assetBundle { get { return bundle; } }
    }

    /// <summary>A bundle read from bytes: its contents are engine assets, so each asset asked of it is a blank placeholder.</summary>
    public class AssetBundle : Object
    {
        static readonly List<AssetBundle> loadedBundles = new List<AssetBundle>();
        public static AssetBundle LoadFromMemory(byte[] binary) { return LoadFromMemory(binary, 0); }
        /// <summary>
        /// The bytes and crc are ignored, so any data, even an empty array, gives a bundle, whereas
        /// Unity returns null for data it cannot read.
        /// </summary>
        public static AssetBundle LoadFromMemory(byte[] binary, uint crc) { var b = new AssetBundle(); loadedBundles.Add(b); return b; }
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return LoadFromMemoryAsync(binary, 0); }
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary, uint crc) { var r = new AssetBundleCreateRequest { bundle = LoadFromMemory(binary, crc) }; r.Complete(); return r; }
        /// <summary>
        /// Every name is reported present, yet GetAllAssetNames and LoadAllAssets list nothing.
        /// </summary>
        public bool Contains(string name) { return true; }
        public string[] GetAllAssetNames() { return new string[0]; }
        public Object LoadAsset(string name) { return Resources.Placeholder(name, typeof(GameObject)); }
        public Object LoadAsset(string name, Type type) { return Resources.Placeholder(name, type); }
        public T LoadAsset<T>(string name) where T : Object { return (T)Resources.Placeholder(name, typeof(T)); }
        public Object[] LoadAllAssets() { return new Object[0]; }
        public T[] LoadAllAssets<T>() where T : Object { return new T[0]; }
        public Object[] LoadAllAssets(Type type) { return (Object[])Array.CreateInstance(type, 0); }
        public AssetBundleRequest LoadAllAssetsAsync() { var r = new AssetBundleRequest(); r.Complete(); return r; }
        public AssetBundleRequest LoadAllAssetsAsync<T>() { var r = new AssetBundleRequest { all = new T[0].Cast<Object>().ToArray() }; r.Complete(); return r; }
        /// <summary>
        /// The flag is ignored, so assets already loaded from the bundle stay alive, whereas Unity
        /// destroys them when the flag is true.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { loadedBundles.Remove(this); }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = System.Text.Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
        public byte[] bytes { get { return data; } }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

    public static class Screen
    {
        /// <summary>
        /// The size is a fixed default and can be set, whereas Unity's width and height are
        /// read-only and follow the real window.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static float dpi { get; set; } = 326f;
        public static bool fullScreen { get; set; } = true;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum TouchType { Direct, Indirect, Stylus }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
        public TouchType type { get; set; }
    }

    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Vector3 rotationRateUnbiased { get { return Vector3.zero; } }
    }

    /// <summary>No device here: no keys, no touches, the mouse at the origin.</summary>
    public static class Input
    {
        public static Touch[] touches { get { return new Touch[0]; } }
        public static int touchCount { get { return 0; } }
        public static bool mousePresent { get { return false; } }
        public static Gyroscope gyro { get; } = new Gyroscope();
        public static bool GetButton(string name) { return false; }
        public static float GetAxis(string axisName) { return 0f; }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get; set; } = Environment.GetEnvironmentVariable("UNITY_DEVICE_ID") ?? Environment.MachineName;
        public static string deviceModel { get { return "PC"; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        /// <summary>
        /// This gives the megabytes the .NET garbage collector may use, which can be less than the
        /// physical memory Unity reports, for example under a process memory limit.
        /// </summary>
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
        public static bool supportsGyroscope { get { return false; } }
    }

    /// <summary>JSON of the engine's kind: public fields and [SerializeField] fields, no properties.</summary>
    public static class JsonUtility
    {
        static JsonSerializerOptions Options(bool indented)
        {
            var resolver = new System.Text.Json.Serialization.Metadata.DefaultJsonTypeInfoResolver();
            resolver.Modifiers.Add(info =>
            {
                if (info.Kind != System.Text.Json.Serialization.Metadata.JsonTypeInfoKind.Object) return;
                for (int i = info.Properties.Count - 1; i >= 0; i--)
                    if (!(info.Properties[i].AttributeProvider is System.Reflection.FieldInfo)) info.Properties.RemoveAt(i);
                // Only private fields declared on the type itself are found, so ToJson leaves out
                // an inherited private [SerializeField] field that Unity would write.
                // FromJsonOverwrite below does search the base types.
                foreach (var f in info.Type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
                {
                    if (!f.IsDefined(typeof(SerializeField), true)) continue;
                    var p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                    FieldInfoHolder h = new FieldInfoHolder(f);
                    p.Get = h.Get; p.Set = h.Set;
                    info.Properties.Add(p);
                }
            });
            // System.Text.Json does not honour [NonSerialized], so a public field marked with it
            // is still written and read here, unlike in Unity.
            return new JsonSerializerOptions { IncludeFields = true, WriteIndented = indented, TypeInfoResolver = resolver };
        }
        sealed class FieldInfoHolder
        {
            readonly System.Reflection.FieldInfo f;
            public FieldInfoHolder(System.Reflection.FieldInfo f) { this.f = f; }
            public object Get(object o) { return f.GetValue(o); }
            public void Set(object o, object v) { f.SetValue(o, v); }
        }
        /// <summary>Sets the object's public and [SerializeField] fields named in the JSON (as the engine fills a scene object's inspector values).</summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                {
                    System.Reflection.FieldInfo f = null;
                    for (Type t = objectToOverwrite.GetType(); t != null && f == null; t = t.BaseType)
                        f = t.GetField(p.Name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
                    if (f != null && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
                        f.SetValue(objectToOverwrite, JsonSerializer.Deserialize(p.Value.GetRawText(), f.FieldType, Options(false)));
                }
        }
        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint) { return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), Options(prettyPrint)); }
    }

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public void Call(string methodName, params object[] args) { }
        public T Get<T>(string fieldName) { return default(T); }
        public void Set<T>(string fieldName, T val) { }
        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
        public void CallStatic(string methodName, params object[] args) { }
        public void Dispose() { }
    }
    /// <summary>No Android runtime here: Java calls answer default values.</summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal string sceneName;
        public string name { get { return sceneName; } }
        public string path { get { return "Assets/Scenes/" + sceneName + ".unity"; } }
        public bool isLoaded { get { return sceneName != null && SceneManager.loaded.Contains(sceneName); } }
        public bool IsValid() { return sceneName != null; }
        public GameObject[] GetRootGameObjects() { string n = sceneName; return GameObject.all.Where(g => g && g.transform.parent == null && g.sceneName == n).ToArray(); }
        public static bool operator ==(Scene a, Scene b) { return a.sceneName == b.sceneName; }
        public static bool operator !=(Scene a, Scene b) { return a.sceneName != b.sceneName; }
        public override bool Equals(object o) { return o is Scene s && s == this; }
        public override int GetHashCode() { return sceneName?.GetHashCode() ?? 0; }
    }

    /// <summary>
    /// Scenes are engine assets: loading one gives a blank placeholder scene, whose one root object (a placeholder named after
    /// the scene) gets the components asked of it. Single mode first destroys the objects not kept by DontDestroyOnLoad.
    /// The first scene is the host's (UNITY_START_SCENE, else "Main"), holding what the host creates.
    /// </summary>
    public static class SceneManager
    {
        internal const string DontDestroyOnLoadScene = "DontDestroyOnLoad";
        static string active = Environment.GetEnvironmentVariable("UNITY_START_SCENE") ?? "Main";
        internal static readonly List<string> loaded = new List<string> { active };
        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityEngine.Events.UnityAction<Scene> sceneUnloaded;
        public static event UnityEngine.Events.UnityAction<Scene, Scene> activeSceneChanged;
        public static Scene GetActiveScene() { return new Scene { sceneName = active }; }
        internal static Scene SceneOf(GameObject root) { return new Scene { sceneName = root.sceneName }; }
        public static Scene GetSceneByName(string name) { return loaded.Contains(name) ? new Scene { sceneName = name } : new Scene(); }
        public static int sceneCount { get { return loaded.Count; } }
        public static Scene GetSceneAt(int index) { return new Scene { sceneName = loaded[index] }; }
        /// <summary>Only a root object moves; its children go with it.</summary>
        public static void MoveGameObjectToScene(GameObject go, Scene scene) { if (go.transform.parent == null) go.sceneName = scene.name; }
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        /// <summary>
        /// The load runs at once inside the call, so the new scene's root object exists and
        /// sceneLoaded has fired by the time it returns, whereas Unity applies LoadScene on the
        /// next frame.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            var scene = new Scene { sceneName = sceneName };
            if (mode == LoadSceneMode.Single)
            {
                Scene old = GetActiveScene();
                PlayerLoop.UnloadScene(null);
                foreach (string n in loaded.ToArray()) sceneUnloaded?.Invoke(new Scene { sceneName = n });
                loaded.Clear();
                loaded.Add(sceneName);
                active = sceneName;
                activeSceneChanged?.Invoke(old, scene);
            }
            else if (!loaded.Contains(sceneName)) loaded.Add(sceneName);
            new GameObject(sceneName, true, true) { sceneName = sceneName };
            sceneLoaded?.Invoke(scene, mode);
        }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            PlayerLoop.Post(() => { LoadScene(sceneName, mode); op.Complete(); });
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            PlayerLoop.Post(() =>
            {
                if (loaded.Remove(sceneName)) { PlayerLoop.UnloadScene(sceneName); sceneUnloaded?.Invoke(new Scene { sceneName = sceneName }); }
                op.Complete();
            });
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(Scene scene) { return UnloadSceneAsync(scene.name); }
    }
}

namespace UnityEngine.Assertions
{
    public class AssertionException : UnityException
    {
        public AssertionException(string message, string userMessage) : base(userMessage == null ? message : message + "\n" + userMessage) { }
    }

    /// <summary>Failed assertions throw, as in a development build.</summary>
    public static class Assert
    {
        public static bool raiseExceptions = true;
        static void Fail(string message, string userMessage)
        {
            if (raiseExceptions) throw new AssertionException(message, userMessage);
            Debug.LogAssertion(message + (userMessage == null ? "" : "\n" + userMessage));
        }
        public static void IsNotNull<T>(T value) where T : class { IsNotNull(value, null); }
        public static void IsNotNull<T>(T value, string message) where T : class { if (value is Object o ? o == null : value == null) Fail("Value was Null", message); }
    }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static bool enabled { get; set; }
        /// <summary>
        /// This is always 0, whereas Unity reports the object's memory size in the editor and in
        /// development builds.
        /// </summary>
        public static long GetRuntimeMemorySizeLong(Object o) { return 0; }
    }
}
