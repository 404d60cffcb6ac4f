// Stand-in for the Unity engine: Resources, assets loaded by path from the Resources folder of the
// run (<Application.dataPath>/Resources/<path>.<ext>).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static string Root { get { return Path.Combine(Application.dataPath, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            var asset = AssetFiles.Load(AssetFiles.Find(Root, path), systemTypeInstance);
            return asset != null && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var req = new ResourceRequest();
            req.SetAsset(Load(path, type));
            return req;
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }

        /// <summary>Frees assets nothing refers to; the garbage collector does that for the stand-in.</summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            GC.Collect();
            return new AsyncOperation();
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        Object m_asset;
        internal void SetAsset(Object asset) { m_asset = asset; }
        public Object asset { get { return m_asset; } }
    }
}
