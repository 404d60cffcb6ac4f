using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The loaders and the string table that game code reads config data through. The game
    /// manager sets them once the config data has loaded (ProjectXGameManager.OnLoadConfigDataEnd);
    /// until then they are null.
    /// </summary>
    public static class ConfigDataHelper
    {
        public static IConfigDataLoader ConfigDataLoader { get; set; }

        public static IGDBDataLoader GDBDataLoader { get; set; }

        public static IStringTableProvider StringTableProvider { get; set; }
    }
}
