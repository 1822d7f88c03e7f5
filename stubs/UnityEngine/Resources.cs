// Stand-in for the Unity engine: Resources (registered prefab templates and assets, TextAssets from files) and
// PlayerPrefs (kept in a JSON file so a save survives a restart).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly List<string> order = new List<string>();

        // Folder that holds the files behind TextAssets: <Root>/<path>.<any extension>.
        static readonly string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static void RegisterPrefab(string path, GameObject template) => Register(path, template);
        public static void Register(string path, Object asset)
        {
            path = Norm(path);
            if (!assets.ContainsKey(path)) order.Add(path);
            assets[path] = asset;
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            path = Norm(path);
            if (assets.TryGetValue(path, out var a) && !Object.IsNull(a))
            {
                var r = Pick(a, type);
                if (r != null) return r;
            }
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                var t = LoadText(path);
                if (t != null) return t;
            }
            return Fallback(path, type);
        }

        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path, Type type)
        {
            string prefix = Norm(path);
            prefix = prefix.Length == 0 ? "" : prefix + "/";
            var list = new List<Object>();
            var seen = new HashSet<string>();
            foreach (var p in order)
            {
                if (!p.StartsWith(prefix, StringComparison.Ordinal) || Object.IsNull(assets[p])) continue;
                var r = Pick(assets[p], type);
                if (r != null) { list.Add(r); seen.Add(p); }
            }
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                string dir = Path.Combine(Root, prefix);
                if (Directory.Exists(dir))
                    foreach (var f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
                    {
                        if (f.EndsWith(".meta")) continue;
                        string rel = Path.GetRelativePath(Root, f).Replace('\\', '/');
                        rel = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
                        if (seen.Add(rel)) list.Add(new TextAsset(File.ReadAllBytes(f), Path.GetFileName(rel)));
                    }
            }
            return list.ToArray();
        }

        static Object Pick(Object a, Type type)
        {
            if (type.IsInstanceOfType(a)) return a;
            if (a is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return null;
        }

        static string Norm(string path) => (path ?? "").Replace('\\', '/').Trim('/');

        static TextAsset LoadText(string path)
        {
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            string file = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            var files = Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal).ToList();
            string hit = files.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == file)
                ?? files.FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), file, StringComparison.OrdinalIgnoreCase));
            return hit == null ? null : new TextAsset(File.ReadAllBytes(hit), file);
        }

        // When nothing is registered or on disk under a path: blank sounds and pictures.
        static Object Fallback(string path, Type type)
        {
            string name = Path.GetFileName(path);
            string top = path.Split('/')[0].ToLowerInvariant();
            bool soundFolder = top.Contains("sound") || top.Contains("audio") || top.Contains("bgm") || top == "se" || top.Contains("voice");
            // Unity's Resources.Load gives null for a path with no asset. This stub instead
            // returns a new AudioClip, or a 1 by 1 Texture2D, named after the path's last part, so
            // missing sounds and pictures still load.
            if (type == typeof(AudioClip) || (type == typeof(Object) && soundFolder)) return new AudioClip(name);
            if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(1, 1) { name = name };
            return null;
        }

        internal static void Clear() { assets.Clear(); order.Clear(); }
    }

    public static class PlayerPrefs
    {
        static string path, loadedPath;
        static Dictionary<string, string> data;

        // The file behind PlayerPrefs: set it, or GAME_PREFS, or game.prefs in the current directory.
        public static string FilePath
        {
            get
            {
                if (!string.IsNullOrEmpty(path)) return path;
                var env = Environment.GetEnvironmentVariable("GAME_PREFS");
                return !string.IsNullOrEmpty(env) ? env : Path.Combine(Directory.GetCurrentDirectory(), "game.prefs");
            }
            set => path = value;
        }

        static Dictionary<string, string> Data
        {
            get
            {
                string p = FilePath;
                if (data == null || loadedPath != p)
                {
                    loadedPath = p;
                    data = new Dictionary<string, string>();
                    try
                    {
                        if (File.Exists(p)) data = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(p)) ?? data;
                    }
                    catch (Exception e) { Debug.LogError("PlayerPrefs: cannot read " + p + ": " + e.Message); }
                }
                return data;
            }
        }

        static void Write()
        {
            var p = FilePath;
            var dir = Path.GetDirectoryName(Path.GetFullPath(p));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            var opts = new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            File.WriteAllText(p, JsonSerializer.Serialize(Data, opts));
        }

        static string Get(string key, string kind) => Data.TryGetValue(key, out var v) && v.StartsWith(kind) ? v.Substring(2) : null;
        /// <summary>
        /// Every set rewrites the whole file at once. Unity's PlayerPrefs keeps changes in memory
        /// until PlayerPrefs.Save is called or the application quits.
        /// </summary>
        static void Set(string key, string kind, string value) { Data[key] = kind + value; Write(); }

        public static void SetString(string key, string value) => Set(key, "s:", value ?? "");
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, "s:") ?? defaultValue;
        public static bool HasKey(string key) => Data.ContainsKey(key);

        internal static void ResetCache() { data = null; loadedPath = null; }
    }
}
