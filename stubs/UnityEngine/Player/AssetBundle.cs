// Stand-in for the Unity engine: AssetBundle. A bundle of the run is a folder: LoadFromFile takes its
// path, and its assets are the files under it, named by their path in the folder (lower case, with or
// without extension) or by their file name. A manifest is the text file "AssetBundleManifest" in the
// manifest bundle, one line per bundle: "<bundle>: <dependency> <dependency> ...".
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        static readonly List<AssetBundle> s_loaded = new List<AssetBundle>();
        readonly string m_folder;
        readonly Dictionary<string, string> m_files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        AssetBundle(string folder)
        {
            m_folder = folder;
            name = Path.GetFileName(folder.TrimEnd('/', '\\'));
            foreach (var f in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                if (f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
                var rel = Path.GetRelativePath(folder, f).Replace('\\', '/').ToLowerInvariant();
                m_files[rel] = f;
                var noExt = Path.ChangeExtension(rel, null);
                if (!m_files.ContainsKey(noExt)) m_files[noExt] = f;
                var fileName = Path.GetFileName(f);
                if (!m_files.ContainsKey(fileName)) m_files[fileName] = f;
            }
        }

        public static AssetBundle LoadFromFile(string path)
        {
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            var full = Path.GetFullPath(path);
            foreach (var b in s_loaded)
            {
                if (b.m_folder == full)
                {
                    Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                    return null;
                }
            }
            var bundle = new AssetBundle(full);
            s_loaded.Add(bundle);
            return bundle;
        }

        /// <summary>
        /// The bundle is loaded inside this call, before the request is returned, whereas Unity
        /// loads the bundle in the background and fills the request later.
        /// </summary>
        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            var req = new AssetBundleCreateRequest();
            req.assetBundle = LoadFromFile(path);
            return req;
        }

        string FileOf(string assetName)
        {
            if (string.IsNullOrEmpty(assetName)) return null;
            var key = assetName.Replace('\\', '/').ToLowerInvariant();
            if (m_files.TryGetValue(key, out var f)) return f;
            if (m_files.TryGetValue(Path.GetFileName(key), out f)) return f;
            return null;
        }

        public bool Contains(string name) { return FileOf(name) != null; }

        public string[] GetAllAssetNames()
        {
            var res = new List<string>();
            foreach (var f in Directory.GetFiles(m_folder, "*", SearchOption.AllDirectories))
                if (!f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) res.Add(Path.GetRelativePath(m_folder, f).Replace('\\', '/').ToLowerInvariant());
            return res.ToArray();
        }

        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }

        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }

        public Object LoadAsset(string name, Type type)
        {
            var file = FileOf(name);
            if (file == null) return null;
            bool isManifest = Path.GetFileName(file) == "AssetBundleManifest";
            if (isManifest || type == typeof(AssetBundleManifest)) return isManifest && type.IsAssignableFrom(typeof(AssetBundleManifest)) ? AssetBundleManifest.Read(file) : null;
            var asset = AssetFiles.Load(file, type);
            return asset != null && type.IsInstanceOfType(asset) ? asset : null;
        }

        public AssetBundleRequest LoadAssetAsync(string name) { return LoadAssetAsync(name, typeof(Object)); }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            var req = new AssetBundleRequest();
            req.SetAsset(LoadAsset(name, type));
            return req;
        }

        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object { return LoadAssetAsync(name, typeof(T)); }

        public T[] LoadAllAssets<T>() where T : Object
        {
            var res = new List<T>();
            foreach (var n in GetAllAssetNames())
            {
                var a = LoadAsset(n, typeof(T)) as T;
                if (a != null) res.Add(a);
            }
            return res.ToArray();
        }

        /// <summary>
        /// The argument is ignored in this stub: objects already loaded from the bundle stay alive.
        /// In Unity, passing true also destroys those objects.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            s_loaded.Remove(this);
            m_destroyed = true;
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public class AssetBundleRequest : ResourceRequest
    {
        public Object[] allAssets { get { return asset == null ? new Object[0] : new[] { asset }; } }
    }

    public class AssetBundleManifest : Object
    {
        readonly Dictionary<string, string[]> m_deps = new Dictionary<string, string[]>();

        internal static AssetBundleManifest Read(string file)
        {
            var m = new AssetBundleManifest { name = "AssetBundleManifest" };
            foreach (var line in File.ReadAllLines(file))
            {
                int colon = line.IndexOf(':');
                if (colon <= 0) continue;
                var bundle = line.Substring(0, colon).Trim();
                m.m_deps[bundle] = line.Substring(colon + 1).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            }
            return m;
        }

        public string[] GetAllAssetBundles() { return new List<string>(m_deps.Keys).ToArray(); }

        public string[] GetDirectDependencies(string assetBundleName)
        {
            return m_deps.TryGetValue(assetBundleName, out var d) ? (string[])d.Clone() : new string[0];
        }

        public string[] GetAllDependencies(string assetBundleName)
        {
            var res = new List<string>();
            var todo = new Stack<string>(GetDirectDependencies(assetBundleName));
            while (todo.Count > 0)
            {
                var b = todo.Pop();
                if (res.Contains(b) || b == assetBundleName) continue;
                res.Add(b);
                foreach (var d in GetDirectDependencies(b)) todo.Push(d);
            }
            return res.ToArray();
        }
    }
}
