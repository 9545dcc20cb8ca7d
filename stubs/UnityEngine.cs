// Stand-in of the Unity engine (not rebuilt): only the members the game's scripts and their host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;
using LitJson;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        public static void DontDestroyOnLoad(Object target) { }
        /// <summary>
        /// Does nothing here, unlike Unity, which removes the object.
        /// </summary>
        public static void Destroy(Object obj) { }
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class MonoBehaviour : Component
    {
        // Runs the coroutine to its end; what it throws is logged, as the engine does.
        public void StartCoroutine(IEnumerator routine) => Run(() => { while (routine.MoveNext()) { } });

        internal static void Run(Action action)
        {
            try { action(); }
            catch (Exception e) { e = e.GetBaseException(); Debug.LogWarning(e.GetType().Name + ": " + e.Message); }
        }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public GameObject(string name) { this.name = name; }
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Send(component, "Awake");
            return component;
        }

        public void SendMessage(string methodName)
        {
            foreach (var component in components.ToArray()) Send(component, methodName);
        }

        static void Send(Component component, string methodName)
        {
            var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) MonoBehaviour.Run(() => method.Invoke(component, null));
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string FilePath => Path.Combine(Application.persistentDataPath, "prefs.json");
        static Dictionary<string, string> All => prefs ??= File.Exists(FilePath)
            ? JsonMapper.ToObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();

        public static bool HasKey(string key) => All.ContainsKey(key);
        public static int GetInt(string key) => All.TryGetValue(key, out var value) && int.TryParse(value, out var number) ? number : 0;
        public static void SetInt(string key, int value) => All[key] = value.ToString();
        public static string GetString(string key) => All.TryGetValue(key, out var value) ? value : "";
        public static void SetString(string key, string value) => All[key] = value;
        public static void DeleteAll() => All.Clear();

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonMapper.ToJson(All));
        }
    }

    public static class Application
    {
        // The game's player settings.
        public const string identifier = "com.example.game", version = "1.0", productName = "Game", companyName = "Example";
        public static string persistentDataPath => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", companyName, productName);
        // Stand-in for the phone's browser and store.
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public static class SystemInfo
    {
        public static string deviceModel => Environment.MachineName;
        public static string operatingSystem => RuntimeInformation.OSDescription;
        public static string deviceUniqueIdentifier => File.ReadAllText("/etc/machine-id").Trim();
    }

    public class WWW
    {
        static HttpClient client = new HttpClient();
        public string text, error;
        public byte[] bytes;

        public WWW(string url)
        {
            try
            {
                var response = client.GetAsync(url).Result;
                bytes = response.Content.ReadAsByteArrayAsync().Result;
                text = System.Text.Encoding.UTF8.GetString(bytes);
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.GetBaseException().Message; }
        }

        public static string EscapeURL(string s) => Uri.EscapeDataString(s);
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public bool LoadImage(byte[] data)
        {
            var image = StbImageSharp.ImageResult.FromMemory(data);
            width = image.Width;
            height = image.Height;
            // Always returns true here. Unity returns false for data it cannot read, but this
            // stub's decoder throws instead.
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        /// <summary>
        /// The pivot is ignored here, unlike Unity.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Vector2 { public float x, y; }

    public struct Vector3
    {
        public float x, y, z;
        public static Vector3 zero => new Vector3();
        public static implicit operator Vector2(Vector3 v) => new Vector2 { x = v.x, y = v.y };
    }

    // Stand-in of the JNI bridge: Java classes are looked up among the loaded .NET classes.
    public class AndroidJavaObject : IDisposable
    {
        protected object target;
        protected Type type;
        internal AndroidJavaObject(object target) { this.target = target; type = target?.GetType(); }
        public void Call(string methodName) => type.GetMethod(methodName).Invoke(target, null);
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(null)
        {
            type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null)
                ?? throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject => (T)new AndroidJavaObject(type.GetField(fieldName).GetValue(null));
    }

    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
    public class Image : Component { public Sprite sprite; }
}
