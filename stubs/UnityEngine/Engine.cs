// Stand-in for the rest of UnityEngine the scripts call: Time, Debug, PlayerPrefs, Resources, scene
// loading, 2D physics components, Animator, sprites, audio (the sound device: a line naming what plays).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    /// <summary>Kept in memory and in PlayerPrefs.json in the working folder, so progress survives a restart.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath { get { return Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                return values;
            }
        }

        static void Set(string key, string typed)
        {
            Values[key] = typed;
            // Every set writes the whole file at once, where Unity keeps changes in memory until
            // Save is called or the application quits.
            Save();
        }

        static string Get(string key, char type)
        {
            return Values.TryGetValue(key, out string v) && v[0] == type ? v.Substring(2) : null;
        }

        public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s:" + value); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = Get(key, 'i');
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string v = Get(key, 'f');
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, 's') ?? defaultValue;
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
    }

    /// <summary>
    /// One cached instance per path: what the host registered, else Resources/&lt;path&gt;.json beside the
    /// program, a ScriptableObject of the class its m_Script names, its fields filled from the JSON.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        public static Object Load(string path)
        {
            if (Host.prefabs.TryGetValue(path, out Object prefab))
                return prefab;
            if (cache.TryGetValue(path, out Object cached))
                return cached;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file))
                return null;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                string script = doc.RootElement.GetProperty("m_Script").GetString();
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(script)).FirstOrDefault(t => t != null);
                ScriptableObject asset = ScriptableObject.CreateInstance(type);
                asset.name = Path.GetFileName(path);
                cache[path] = asset;
                foreach (JsonProperty member in doc.RootElement.EnumerateObject())
                {
                    if (member.Name == "m_Script")
                        continue;
                    FieldInfo field = type.GetField(member.Name, BindingFlags.Instance | BindingFlags.Public);
                    if (field == null)
                        Debug.LogWarning(path + ": " + type.Name + " has no field " + member.Name);
                    else
                        field.SetValue(asset, Read(member.Value, field.FieldType));
                }
                return asset;
            }
        }

        static object Read(JsonElement json, Type type)
        {
            if (json.ValueKind == JsonValueKind.Null)
                return null;
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                JsonElement[] items = json.EnumerateArray().ToArray();
                Array array = Array.CreateInstance(element, items.Length);
                for (int i = 0; i < items.Length; i++)
                    array.SetValue(Read(items[i], element), i);
                return array;
            }
            if (type.IsEnum)
                return json.ValueKind == JsonValueKind.String ? Enum.Parse(type, json.GetString()) : Enum.ToObject(type, json.GetInt32());
            if (type == typeof(bool)) return json.GetBoolean();
            if (type == typeof(int)) return json.GetInt32();
            if (type == typeof(float)) return json.GetSingle();
            if (type == typeof(string)) return json.GetString();
            if (typeof(Object).IsAssignableFrom(type))
            {
                string path = json.GetString();
                Object o = Load(path);
                if (o == null && type == typeof(Sprite))
                    o = new Sprite { name = Path.GetFileName(path) };
                return type.IsInstanceOfType(o) ? o : null;
            }
            return JsonSerializer.Deserialize(json.GetRawText(), type);
        }
    }

    public static class LayerMask
    {
        /// <summary>The scripts ask only for "UI", layer 5.</summary>
        public static int NameToLayer(string layerName) { return layerName == "UI" ? 5 : -1; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed value here, where Unity gives the real window height in pixels.
        /// </summary>
        public static int height { get { return 1080; } }
    }

    public class Sprite : Object { }
    public class Shader : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public string sortingLayerName = "Default";
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
        /// <summary>A force over one physics step of 0.02 s.</summary>
        public void AddForce(Vector2 force) { velocity += force * 0.02f; }
    }

    public class Collider2D : Behaviour
    {
        static int nextId;
        internal readonly int id = ++nextId;
        public bool isTrigger;
        internal virtual Vector2 Size { get { return Vector2.zero; } }

        /// <summary>
        /// An axis-aligned box test on position and scaled size only, unlike Unity, which also
        /// takes rotation, offset and layers into account; edges that only touch do not count, as
        /// both comparisons are strict.
        /// </summary>
        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            Vector3 sa = transform.lossyScale, sb = other.transform.lossyScale;
            float halfW = (Math.Abs(Size.x * sa.x) + Math.Abs(other.Size.x * sb.x)) / 2f;
            float halfH = (Math.Abs(Size.y * sa.y) + Math.Abs(other.Size.y * sb.y)) / 2f;
            return Math.Abs(a.x - b.x) < halfW && Math.Abs(a.y - b.y) < halfH;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size { get { return size; } }
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        public float length { get; internal set; }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        /// <summary>The last trigger set, for the host to read.</summary>
        public string LastTrigger;

        /// <summary>
        /// Only records the name here: no transition happens, unlike Unity's animator.
        /// </summary>
        public void SetTrigger(string triggerName) { LastTrigger = triggerName; }
        /// <summary>
        /// Ignored here, while Unity sets the animator's float parameter.
        /// </summary>
        public void SetFloat(string floatName, float value) { }

        /// <summary>The last triggered clip's length when the controller holds a clip of that name, else 1.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // layerIndex is ignored here; Unity answers for the state the controller has reached
            // on that layer, which this stub only guesses from the last trigger's name.
            AnimationClip clip = runtimeAnimatorController == null ? null
                : runtimeAnimatorController.animationClips.FirstOrDefault(c => c != null && c.name == LastTrigger);
            return new AnimatorStateInfo { length = clip != null ? clip.length : 1f };
        }
    }

    public class AudioClip : Object { }

    /// <summary>The sound device: writes a line naming what plays, nothing while muted.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Play is called again with no clip, while in Unity it
            // turns false once a non-looping clip ends.
            isPlaying = clip != null;
            if (isPlaying && !mute)
                Console.WriteLine("[звук] " + clip.name + (loop ? " (по кругу)" : string.Empty));
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot != null && !mute)
                Console.WriteLine("[звук] " + oneShot.name);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public class AsyncOperation { }

    /// <summary>A load takes effect at the end of the frame: the scene's objects go, the registered scene is built.</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Host.SceneName }; }
        public static void LoadScene(int sceneBuildIndex) { Host.RequestScene(sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { Host.RequestScene(sceneBuildIndex); return new AsyncOperation(); }
    }
}
