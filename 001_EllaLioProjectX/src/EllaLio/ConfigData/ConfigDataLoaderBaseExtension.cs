using System;
using EllaLio.ZendaNex.Runtime.ConfigData;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// The game's tables read through the framework's loader type, as GameManager hands it out;
    /// the loader it holds is the game's ClientConfigDataLoader.
    /// </summary>
    public static class ConfigDataLoaderBaseExtension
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
    }
}
