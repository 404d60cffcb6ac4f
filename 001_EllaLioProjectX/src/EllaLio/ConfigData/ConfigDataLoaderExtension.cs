using System;
using EllaLio.ZendaNex.Runtime.ConfigData;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// Table lookups under the key types callers hold: the string table through the framework's
    /// loader type, as GameManager hands it out (the loader it holds is the game's
    /// ClientConfigDataLoader), and the configurable constants by their ConfigableConstId.
    /// </summary>
    public static class ConfigDataLoaderExtension
    {
        /// <summary>
        /// The string table row under key; null when there is none or the loader is not the
        /// game's.
        /// </summary>
        public static ConfigDataStringTable GetConfigDataStringTable(this ClientConfigDataLoaderBase loader, Int32 key)
        {
            var gameLoader = loader as IConfigDataLoader;
            return gameLoader != null ? gameLoader.GetConfigDataStringTable(key) : null;
        }

        /// <summary>
        /// The string table row of id; null when there is none.
        /// </summary>
        public static ConfigDataStringTable GetConfigDataStringTable(this IConfigDataLoader loader, StringTableId id)
        {
            return loader.GetConfigDataStringTable((int)id);
        }

        /// <summary>
        /// The constant's row; null when the table has none.
        /// </summary>
        public static ConfigDataConfigableConst GetConfigDataConfigableConst(this IConfigDataLoader loader, ConfigableConstId id)
        {
            return loader.GetConfigDataConfigableConst((int)id);
        }

        public static ConfigDataConfigableConst GetConfigDataConfigableConst(this IConfigDataLoader loader, ConfigDataConfigableConstInfo.ID id)
        {
            return loader.GetConfigDataConfigableConst((int)id);
        }
    }
}
