// Stand-in for Unity's engine (UnityEngine): value types, plain components, attributes, Debug, PlayerPrefs and
// JsonUtility (through Newtonsoft.Json, with Unity's rule of what is saved).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    [Serializable]
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public static Vector3 up => new Vector3(0, 1);
        public static Vector3 down => new Vector3(0, -1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    [Serializable]
    public struct Vector2Int
    {
        public int x, y;
        public Vector2Int(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }

    [Serializable]
    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
        public static Color clear => new Color(0, 0, 0, 0);
        public static Color white => new Color(1, 1, 1, 1);
    }

    public class Sprite : Object { }

    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1;
        /// <summary>The state last played.</summary>
        public string state { get; private set; }
        /// <summary>
        /// Only records the name: unlike Unity, nothing animates and speed has no effect.
        /// </summary>
        public void Play(string stateName) => state = stateName;
    }

    /// <summary>A box of the given size around the object's position.</summary>
    public class Collider2D : Behaviour
    {
        /// <summary>
        /// Unity's Collider2D has no size field; a box size belongs to BoxCollider2D, and there it
        /// is a Vector2.
        /// </summary>
        public Vector3 size = new Vector3(1, 1);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Writes to standard output just like Log; unlike Unity's, the message is not marked as an
        /// error.
        /// </summary>
        public static void LogError(object message) => Console.WriteLine(message);
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class PropertyAttribute : Attribute { }
    public class ContextMenu : Attribute
    {
        public readonly string menuItem;
        public ContextMenu(string itemName) => menuItem = itemName;
    }

    /// <summary>String keys, kept in PlayerPrefs.json in the working folder on Save.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.json";
        static Dictionary<string, string> prefs = new Dictionary<string, string>();
        /// <summary>
        /// Unity has no Load: its prefs are always available and are also written on quit. Here
        /// they exist only after this internal Load and reach the file only on Save.
        /// </summary>
        internal static void Load() => prefs = File.Exists(FileName)
            ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FileName)) : new Dictionary<string, string>();
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static string GetString(string key) => prefs.TryGetValue(key, out var v) ? v : "";
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
        public static void Save() => File.WriteAllText(FileName, JsonConvert.SerializeObject(prefs));
    }

    /// <summary>Saves what Unity saves: public or [SerializeField] fields of primitive, enum, string, list, array
    /// and [Serializable] class types; lists are replaced on overwrite.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldResolver() };
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, settings);
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (!string.IsNullOrEmpty(json))
            {
                JsonConvert.PopulateObject(json, objectToOverwrite, settings);
            }
        }

        static IEnumerable<FieldInfo> Fields(Type type) => type == null ? Enumerable.Empty<FieldInfo>() : Fields(type.BaseType).Concat(
            type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Saved(f.FieldType)));
        static bool Saved(Type t) => t.IsArray ? Saved(t.GetElementType())
            : IsList(t) ? Saved(t.GetGenericArguments()[0])
            : t.IsPrimitive || t.IsEnum || t == typeof(string) || (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Object).IsAssignableFrom(t);
        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        /// <summary>Fills null saved fields (lists, arrays, [Serializable] classes) as Unity's serializer does.</summary>
        internal static void Fill(object obj)
        {
            foreach (var f in Fields(obj.GetType()).Where(f => f.FieldType.IsClass && f.FieldType != typeof(string) && f.GetValue(obj) == null))
            {
                var value = f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType);
                f.SetValue(obj, value);
                Fill(value);
            }
        }

        class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) => Fields(objectType).Cast<MemberInfo>().ToList();
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                if (p.PropertyType.IsArray || IsList(p.PropertyType))
                {
                    p.ObjectCreationHandling = ObjectCreationHandling.Replace;
                }
                return p;
            }
        }
    }
}
