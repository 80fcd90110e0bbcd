// Stand-in for the Unity engine (not Unity's code): assets under <Application.dataPath>/Resources, one JSON file each:
// {"type": "<class name>", "<field>": value, ...}; a reference to another asset is its Resources path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static Dictionary<string, Type> types;

        static string Root => Path.Combine(Application.dataPath, "Resources");

        public static T Load<T>(string path) where T : Object => Load(path) as T;

        /// <summary>Every asset of type T in the folder and its sub-folders.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var folder = Path.Combine(Root, path);
            if (!Directory.Exists(folder)) return new T[0];
            return Directory.GetFiles(folder, "*.json", SearchOption.AllDirectories)
                .OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Load(Path.GetRelativePath(Root, f)[..^".json".Length]))
                .OfType<T>()
                .ToArray();
        }

        // Each asset is loaded once: later loads return the same instance.
        static Object Load(string path)
        {
            path = path.Replace('\\', '/').Trim('/');
            if (loaded.TryGetValue(path, out var asset)) return asset;
            var file = Path.Combine(Root, path + ".json");
            if (!File.Exists(file)) return null;

            var json = JObject.Parse(File.ReadAllText(file));
            var type = FindType((string)json["type"]);
            asset = (Object)Activator.CreateInstance(type, true);
            asset.name = Path.GetFileName(path);
            loaded[path] = asset;

            var fields = StandIn.SerializedFields(type).ToDictionary(f => f.Name);
            foreach (var property in json.Properties().Where(p => p.Name != "type"))
            {
                if (!fields.TryGetValue(property.Name, out var field)) throw new InvalidDataException($"{file}: {type.Name} has no field {property.Name}");
                field.SetValue(asset, Convert(property.Value, field.FieldType));
            }
            return asset;
        }

        static object Convert(JToken token, Type type)
        {
            if (token.Type == JTokenType.Null) return null;
            if (typeof(Object).IsAssignableFrom(type)) return Load((string)token);
            if (type.IsArray)
            {
                var items = (JArray)token;
                var array = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(Convert(items[i], type.GetElementType()), i);
                return array;
            }
            return token.ToObject(type); // Strings, numbers, enums by name, Color as {"r", "g", "b", "a"}.
        }

        static Type FindType(string name)
        {
            types ??= AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a == typeof(Object).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine"))
                .SelectMany(a => a.GetTypes())
                .Where(t => typeof(Object).IsAssignableFrom(t))
                .GroupBy(t => t.Name)
                .ToDictionary(g => g.Key, g => g.First());
            return types[name];
        }
    }
}
