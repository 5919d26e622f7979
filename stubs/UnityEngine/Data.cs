// Stand-in for Unity's data services: PlayerPrefs (a file beside the program), Resources (the
// output's Resources/ folder), TextAsset, JsonUtility (handed on to Newtonsoft.Json), Debug, and
// audio that writes a line instead of playing. Not Unity's code.
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static Store store;
        static string File { get { return Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"); } }
        static Store Data { get { return store ??= System.IO.File.Exists(File) ? JsonConvert.DeserializeObject<Store>(System.IO.File.ReadAllText(File)) : new Store(); } }

        public static int GetInt(string key, int defaultValue) { return Data.ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Data.ints[key] = value; }
        public static string GetString(string key, string defaultValue) { return Data.strings.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Data.strings[key] = value; }
        /// <summary>
        /// Only Save writes the file. Unity also writes PlayerPrefs when the application quits,
        /// which this stub does not.
        /// </summary>
        public static void Save() { System.IO.File.WriteAllText(File, JsonConvert.SerializeObject(Data)); }

        public static void DeleteAll()
        {
            store = new Store();
            System.IO.File.Delete(File);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        // <output>/Resources/<path>.<any extension>, the path's case ignored as in Unity.
        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            string[] parts = path.Split('/');
            for (int i = 0; i < parts.Length - 1 && dir != null; i++)
                dir = Directory.Exists(dir) ? Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase)) : null;
            string file = dir == null || !Directory.Exists(dir) ? null : Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), parts[parts.Length - 1], StringComparison.OrdinalIgnoreCase));
            // Any type but TextAsset gives null in this stub, unlike Unity, which also loads
            // sprites, audio and other assets.
            if (file == null || typeof(T) != typeof(TextAsset)) return null;
            return new TextAsset(System.IO.File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) } as T;
        }
    }

    public static class JsonUtility
    {
        // Like Unity's: public fields only, and no multidimensional arrays.
        class Fields : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                return type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => !(f.FieldType.IsArray && f.FieldType.GetArrayRank() > 1)).Cast<MemberInfo>().ToList();
            }
        }

        static JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new Fields() };

        public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj, settings); }
        public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json, settings); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
    }

    // A placeholder clip: a name and a length, no samples.
    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip, float volumeScale) { Console.WriteLine("sound: " + clip.name + " " + volumeScale); }
    }
}
