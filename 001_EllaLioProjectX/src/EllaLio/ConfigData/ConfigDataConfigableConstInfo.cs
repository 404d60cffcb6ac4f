namespace EllaLio.ConfigData
{
    /// <summary>
    /// The configurable constant ids as some callers name them: ID is the id type, a row key
    /// numbered as ConfigableConstId, and the named ids are the ConfigableConstId rows they read.
    /// </summary>
    public static class ConfigDataConfigableConstInfo
    {
        /// <summary>
        /// A ConfigableConstId row key; callers cast the number they read to it.
        /// </summary>
        public enum ID
        {
        }

        /// <summary>
        /// How many delegate missions a player may run before the tech bonus.
        /// </summary>
        public const ID ID_DEF_DELEGATEMISSION_COUNT_MAX = (ID)ConfigableConstId.ConfigableConstId_DelegateMissionCountInit;

        /// <summary>
        /// The most delegate missions a player may run with every bonus.
        /// </summary>
        public const ID ID_DELEGATEMISSIONN_COUNT_MAX = (ID)ConfigableConstId.ConfigableConstId_DelegateMissionCountMax;
    }
}
