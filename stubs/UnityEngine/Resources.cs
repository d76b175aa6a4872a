// Stand-in for Unity's engine (UnityEngine): Resources, loading prefabs from views or type names, text assets, and blank art.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        /// <summary>The folder that plays the part of Unity's Resources folder.</summary>
        static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        /// <summary>
        /// A prefab (the view Resources/path.json, else the component type named like the path's last part), a text
        /// asset (path.json, .txt or .bytes), or a blank placeholder of the asked art type named after the path.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            var type = systemTypeInstance;
            string key = type.FullName + ":" + path;
            if (s_cache.TryGetValue(key, out var cached) && cached) return cached;

            string name = Path.GetFileName(path);
            string file = null;
            foreach (var ext in new[] { ".json", ".txt", ".bytes" })
                if (File.Exists(Path.Combine(root, path + ext))) { file = Path.Combine(root, path + ext); break; }

            Object result = null;
            bool wantsPrefab = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            if (wantsPrefab)
            {
                JObject view = null;
                if (file != null && file.EndsWith(".json"))
                {
                    var token = JToken.Parse(File.ReadAllText(file));
                    if (token is JObject jo && jo["type"] != null) view = jo;
                }
                var compType = view != null ? Prefab.findType((string)view["type"]) : Prefab.findType(name);
                if (compType == null && type != typeof(Object) && type != typeof(GameObject)) compType = type;
                if (view != null || compType != null || type == typeof(GameObject))
                {
                    var go = Prefab.build(compType, view, name, new List<Type>());
                    result = type == typeof(GameObject) || type == typeof(Object) ? go : go.GetComponent(type);
                }
            }
            if (result == null && file != null && type.IsAssignableFrom(typeof(TextAsset)))
                result = new TextAsset(File.ReadAllBytes(file));
            if (result == null && !wantsPrefab && !type.IsAbstract && type != typeof(TextAsset))
                result = (Object)Activator.CreateInstance(type);
            if (result == null) return null;
            if (!(result is Component)) result.name = name;
            s_cache[key] = result;
            return result;
        }
    }
}
