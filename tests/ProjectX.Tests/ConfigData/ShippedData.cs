using System;
using System.IO;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ZendaNex.Runtime.Resource;

namespace ProjectX.Tests.ConfigData
{
    /// <summary>
    /// Points the resource manager at the data the client ships (001_EllaLioProjectX/StreamingAssets)
    /// and runs a loader's start-up read to its end.
    /// </summary>
    static class ShippedData
    {
        public static string Root()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "001_EllaLioProjectX", "StreamingAssets")))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, "001_EllaLioProjectX", "StreamingAssets");
        }

        public static void InitResourceManager()
        {
            var rm = ResourceManager.CreateResourceManager();
            rm.Initlize(new GameClientSetting.ResourcesSettingDesc { AssetFileRoot = Root() });
            var indexing = rm.StartAssetBundleManifestLoading(ok => { });
            while (indexing.MoveNext())
            {
            }
        }

        public static bool Load(ClientConfigDataLoaderBase loader)
        {
            bool? result = null;
            int count;
            if (!loader.StartInitializeFromAsset(ret => result = ret, out count))
            {
                return false;
            }
            for (int i = 0; result == null && i < 10000; i++)
            {
                ResourceManager.Instance.Tick();
            }
            return result == true;
        }
    }
}
