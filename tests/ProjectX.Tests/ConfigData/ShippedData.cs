using System;
using System.IO;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.PropertiesCalculater;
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

        private static ClientConfigDataLoader s_loader;

        /// <summary>
        /// The shipped tables, loaded once and set as the common logic's loader, as the game's
        /// start sets ConfigDataHelper.ConfigDataLoader. Tests add the rows the shipped data
        /// lacks into its live tables (GetAllConfigData*).
        /// </summary>
        public static ClientConfigDataLoader CommonLoader()
        {
            if (s_loader == null)
            {
                InitResourceManager();
                var loader = new ClientConfigDataLoader();
                if (!Load(loader))
                {
                    throw new InvalidOperationException("the shipped config data did not load");
                }
                s_loader = loader;
                // The property tables, as the game manager sets them up when its config has loaded.
                PropertiesCalculater<ConfigDataPropertiesInfo>.StaticInitlize(new List<ConfigDataPropertiesInfo>(loader.GetAllConfigDataPropertiesInfo().Values), 5);
                PropertiesCalculater<ConfigDataGuildPropertiesInfo>.StaticInitlize(new List<ConfigDataGuildPropertiesInfo>(loader.GetAllConfigDataGuildPropertiesInfo().Values), 5);
            }
            EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader = s_loader;
            return s_loader;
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
