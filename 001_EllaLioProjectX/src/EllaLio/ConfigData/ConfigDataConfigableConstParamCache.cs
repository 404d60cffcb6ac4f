namespace EllaLio.ConfigData
{
    /// <summary>
    /// The configurable constants screens look up by the role they play for them.
    /// </summary>
    public static class ConfigDataConfigableConstParamCache
    {
        public static class CacheId
        {
            /// <summary>
            /// The item a salvaged ship is packed into (its icon shows in the salvage list).
            /// </summary>
            public const ConfigableConstId ShipPackageSuitId = ConfigableConstId.ConfigableConstId_HangarShipSalvageItemId;
        }
    }
}
