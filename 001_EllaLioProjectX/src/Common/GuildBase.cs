using System.Text.RegularExpressions;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Rules every guild shares on client and server: what a guild or alliance name and a guild
    /// code may hold, and the config row of a building level.
    /// </summary>
    public static class GuildBase
    {
        /// <summary>
        /// A guild or alliance name: letters of any script, digits, spaces and underscores.
        /// </summary>
        public static readonly Regex NameRegex = new Regex(@"^[\p{L}\p{N}_ ]+$");

        /// <summary>
        /// A guild code: Latin letters and digits only.
        /// </summary>
        public static readonly Regex CodeNameRegex = new Regex(@"^[A-Za-z0-9]+$");

        /// <summary>
        /// The config row of a building type at a level (null for a level below 1 or past the
        /// configured ones).
        /// </summary>
        public static ConfigDataGuildBuildingLevelDetailInfo GetGuildBuildingLevelDetailConf(GuildBuildingType buildingType, int level)
        {
            return CommonLogicUtil.GetGuildBuildingLevelDetailConf(buildingType, level);
        }
    }
}
