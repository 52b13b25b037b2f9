// Stand-in for the Unity engine (not rebuilt here): the application, device, storage, JSON and
// resource services the game's scripts call, each doing its work on this machine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor,
        OSXPlayer,
        WindowsEditor,
        IPhonePlayer,
        Android
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        /// <summary>
        /// Unlike Unity, where platform is a read-only property set by the build, this is a
        /// writable field that starts at Android, so phoenixUtils.PlatformData picks the Android
        /// block unless the host changes it.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static bool isEditor = false;
        public static string identifier = "com.example.colorbynumber";
        public static string version = "1.0";
        /// <summary>
        /// Unity gives each app an operating-system folder here; this stub uses a PersistentData
        /// folder beside the assembly, which is also where PlayerPrefs keeps its file.
        /// </summary>
        public static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
        /// <summary>This machine has no internet; the host says when a local server stands in.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
        /// <summary>Set by Quit; the host stops when it sees it.</summary>
        public static bool quitRequested;

        public static string dataPath { get { return AppContext.BaseDirectory; } }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            quitRequested = true;
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
        public static int sleepTimeout;
    }

    public static class Input
    {
        public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static bool multiTouchEnabled = true;

        /// <summary>
        /// A key counts as held only while the host keeps it in heldKeys; no keyboard is read.
        /// </summary>
        public static bool GetKey(KeyCode key) { return heldKeys.Contains(key); }
    }

    public static class Debug
    {
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }

        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }

        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }

        public static float Max(float a, float b) { return a > b ? a : b; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>An int between min (included) and max (excluded).</summary>
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
    }

    /// <summary>Strings kept in one JSON file in Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(loadedFrom)
                        ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(loadedFrom))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value) { Values[key] = value; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteAll() { Values.Clear(); }

        /// <summary>
        /// Only this call writes the file. Unity also saves PlayerPrefs when the application quits,
        /// but here changes not passed to Save are lost when the process ends.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
        }
    }

    /// <summary>Public fields by their exact names, as Unity serializes them.</summary>
    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default(T);
            try
            {
                var token = JToken.Parse(json);
                if (!(token is JObject)) throw new ArgumentException("JSON must represent an object type.");
                return (T)Read(typeof(T), token);
            }
            catch (Exception e) when (!(e is ArgumentException))
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }

        public static string ToJson(object obj) { return Write(obj).ToString(Formatting.None); }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            // Only public fields are read and written here, while Unity's JsonUtility also handles
            // private fields marked SerializeField.
            return type.GetFields(BindingFlags.Instance | BindingFlags.Public)
                .Where(f => !f.IsDefined(typeof(NonSerializedAttribute)) && f.FieldType != typeof(object) && f.FieldType != typeof(DateTime));
        }

        static Type ElementType(Type type)
        {
            if (type.IsArray) return type.GetElementType();
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
        }

        static object Read(Type type, JToken token)
        {
            if (token.Type == JTokenType.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string) || type.IsPrimitive || type.IsEnum) return token.ToObject(type);
            Type element = ElementType(type);
            if (element != null)
            {
                var items = ((JArray)token).Select(t => Read(element, t)).ToList();
                if (type.IsArray)
                {
                    var array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                    return array;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in items) list.Add(item);
                return list;
            }
            var obj = Activator.CreateInstance(type);
            var jsonObject = (JObject)token;
            foreach (var field in Fields(type))
            {
                var property = jsonObject.Properties().FirstOrDefault(p => p.Name == field.Name);
                if (property != null) field.SetValue(obj, Read(field.FieldType, property.Value));
            }
            return obj;
        }

        static JToken Write(object obj)
        {
            // A null value becomes an empty string here, even for a class-typed field, where Unity
            // writes an object holding that type's default values.
            if (obj == null) return new JValue(string.Empty);
            Type type = obj.GetType();
            if (type == typeof(string) || type.IsPrimitive) return new JValue(obj);
            if (type.IsEnum) return new JValue(Convert.ToInt32(obj));
            if (obj is IList list) return new JArray(list.Cast<object>().Select(Write));
            var json = new JObject();
            foreach (var field in Fields(type))
            {
                var value = field.GetValue(obj);
                json[field.Name] = value == null && ElementType(field.FieldType) != null ? new JArray() : Write(value);
            }
            return json;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>
    /// Assets under the Resources folder beside the assembly, named without extension: text files
    /// are TextAssets, .prefab files empty GameObjects, PNGs Texture2Ds or Sprites, WAVs AudioClips.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string full = Path.Combine(Root, path);
            string folder = Path.GetDirectoryName(full);
            if (!Directory.Exists(folder)) return null;
            return Directory.GetFiles(folder, Path.GetFileName(full) + ".*").OrderBy(f => f)
                .Select(f => LoadFile(f, systemTypeInstance)).FirstOrDefault(o => systemTypeInstance.IsInstanceOfType(o));
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Root, path);
            if (!Directory.Exists(folder)) return new T[0];
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => f)
                .Select(f => LoadFile(f, typeof(T))).OfType<T>().ToArray();
        }

        static Object LoadFile(string file, Type wanted)
        {
            string extension = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(file);
            bool sprite = extension == ".png" && wanted == typeof(Sprite);
            string key = file + (sprite ? "#sprite" : string.Empty);
            Object asset;
            if (loaded.TryGetValue(key, out asset)) return asset;
            if (extension == ".png")
            {
                var texture = Texture2D.FromPng(File.ReadAllBytes(file));
                texture.name = name;
                asset = texture;
                if (sprite) asset = new Sprite { name = name, texture = texture };
            }
            else if (extension == ".prefab")
                asset = Engine.CreatePrefab(name);
            else if (extension == ".wav")
                asset = new AudioClip { name = name };
            else
                asset = new TextAsset { name = name, text = File.ReadAllText(file) };
            loaded[key] = asset;
            return asset;
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public abstract class PropertyAttribute : Attribute
    {
    }

    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last played.</summary>
        public string state { get; private set; }

        /// <summary>
        /// Unlike Unity, nothing is animated: Play only records the state name, which state then
        /// returns.
        /// </summary>
        public void Play(string stateName) { state = stateName; }
    }

    public class AudioClip : Object
    {
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
    }

    /// <summary>No speaker here: a clip that plays is reported on standard output.</summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            if (!AudioListener.pause) Console.WriteLine("[audio] PlayOneShot(" + clip.name + ")");
        }
    }
}

namespace UnityEngine.Serialization
{
    /// <summary>The field's name in older saved data (imported by RootMarketObject, which needs the namespace).</summary>
    public class FormerlySerializedAsAttribute : System.Attribute
    {
        public string oldName { get; private set; }

        public FormerlySerializedAsAttribute(string oldName)
        {
            this.oldName = oldName;
        }
    }
}
