using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Keys of the configurable constants that the guild checks read through
    /// GetConfigDataConfigableConst, named as those checks name them.
    /// </summary>
    public static class ConfigableConst
    {
        /// <summary>Lowest player level that may found a guild.</summary>
        public const int ID_GUILD_CONSTRUCTION_LV = (int)ConfigableConstId.ConfigableConstId_CreateGuildPlayerLevel;

        /// <summary>Trade money that founding a guild costs.</summary>
        public const int ID_GUILD_CONSTRUCTION_COST = (int)ConfigableConstId.ConfigableConstId_CreateGuildTradeMoneyCost;

        /// <summary>Real money that renaming a guild (name and code) costs.</summary>
        public const int ID_GUILD_RENAME_COST = (int)ConfigableConstId.ConfigableConstId_ChangeGuildNameAndCodeRealMoneyCost;

        /// <summary>Real money that changing the guild logo costs.</summary>
        public const int ID_GUILD_LOGO_SET_COST = (int)ConfigableConstId.ConfigableConstId_ChangeGuildLogoRealMoneyCost;
    }
}
