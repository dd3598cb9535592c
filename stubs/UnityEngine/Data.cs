// Stand-in for the Unity engine: JsonUtility, Resources, PlayerPrefs and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Reads and writes public fields, as System.Text.Json does with fields included.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);

        public static object FromJson(string json, Type type) => JsonSerializer.Deserialize(json, type, options);

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object { }

    /// <summary>
    /// Reads the files of the Resources folder beside the program; a path names a file without its
    /// extension.
    /// </summary>
    public static class Resources
    {
        static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            var file = Directory.GetFiles(Path.Combine(Folder, Path.GetDirectoryName(path)), Path.GetFileName(path) + ".*").FirstOrDefault();
            return file == null ? null : Make<T>(file);
        }

        /// <summary>The files of a folder, in name order.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var folder = Path.Combine(Folder, path);
            return Directory.Exists(folder) ? Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal).Select(Make<T>).ToArray() : new T[0];
        }

        static T Make<T>(string file) where T : Object
        {
            Object asset = typeof(T) == typeof(TextAsset) ? new TextAsset { text = File.ReadAllText(file) } : new Sprite();
            asset.name = Path.GetFileNameWithoutExtension(file);
            return (T)asset;
        }
    }

    /// <summary>Keeps its keys in a file in the working folder, so they survive a restart.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.json";

        static Dictionary<string, string> Read() => File.Exists(FileName) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FileName)) : new Dictionary<string, string>();

        public static bool HasKey(string key) => Read().ContainsKey(key);

        public static string GetString(string key) => Read().TryGetValue(key, out var value) ? value : "";

        public static void SetString(string key, string value)
        {
            var keys = Read();
            keys[key] = value;
            File.WriteAllText(FileName, JsonSerializer.Serialize(keys));
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SerializeField : Attribute { }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }
}
