using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public static partial class CommonLogicUtil
    {
        /// <summary>
        /// The name shown for a solar system: its galaxy string table entry when the galaxy data
        /// asks for localization, else the name written in the galaxy data.
        /// </summary>
        public static string GetSolarSystemName(GDBSolarSystemInfo solarSystemInfo)
        {
            if (solarSystemInfo == null)
            {
                return string.Empty;
            }
            if (solarSystemInfo.IsNeedLocalization)
            {
                return ConfigDataHelper.StringTableProvider.GetStringInGDBStringTable(solarSystemInfo.LocalizationKey);
            }
            return solarSystemInfo.Name;
        }

        public static string GetSolarSystemName(GDBSolarSystemSimpleInfo solarSystemInfo)
        {
            if (solarSystemInfo == null)
            {
                return string.Empty;
            }
            if (solarSystemInfo.IsNeedLocalization)
            {
                return ConfigDataHelper.StringTableProvider.GetStringInGDBStringTable(solarSystemInfo.LocalizationKey);
            }
            return solarSystemInfo.Name;
        }

        /// <summary>
        /// Empty for an id the galaxy data does not know.
        /// </summary>
        public static string GetSolarSystemName(int solarSystemId)
        {
            return GetSolarSystemName(ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(solarSystemId));
        }

        /// <summary>
        /// A planet is named after its solar system followed by its place in the galaxy data's
        /// planet list as a Roman numeral: the second planet of Alpha is "Alpha II". Empty when the
        /// solar system does not hold the planet.
        /// </summary>
        public static string GetPlanetName(GDBSolarSystemInfo solarSystemInfo, int planetId)
        {
            if (solarSystemInfo == null || solarSystemInfo.Planets == null)
            {
                return string.Empty;
            }
            int index = solarSystemInfo.Planets.FindIndex(planet => planet.Id == planetId);
            if (index < 0)
            {
                return string.Empty;
            }
            return string.Format("{0} {1}", GetSolarSystemName(solarSystemInfo), ToRomanNumeral(index + 1));
        }

        /// <summary>
        /// A space station is named like a planet: its solar system followed by its place in the
        /// station list as a Roman numeral. Empty when the solar system does not hold the station.
        /// </summary>
        public static string GetSpaceStationName(GDBSolarSystemInfo solarSystemInfo, int spaceStationId)
        {
            if (solarSystemInfo == null || solarSystemInfo.SpaceStations == null)
            {
                return string.Empty;
            }
            int index = solarSystemInfo.SpaceStations.FindIndex(station => station.Id == spaceStationId);
            if (index < 0)
            {
                return string.Empty;
            }
            return string.Format("{0} {1}", GetSolarSystemName(solarSystemInfo), ToRomanNumeral(index + 1));
        }

        /// <summary>
        /// Roman numeral of a positive number, e.g. 4 gives "IV" and 14 gives "XIV".
        /// </summary>
        private static string ToRomanNumeral(int number)
        {
            int[] values = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
            string[] symbols = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            for (int i = 0; i < values.Length && number > 0; i++)
            {
                while (number >= values[i])
                {
                    builder.Append(symbols[i]);
                    number -= values[i];
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Police ships are the star gate turrets and the SWAT ships sent after criminals.
        /// </summary>
        public static bool IsPoliceNpcShipType(ConfigDataNpcMonsterInfo npcMonsterConfInfo)
        {
            if (npcMonsterConfInfo == null)
            {
                return false;
            }
            return npcMonsterConfInfo.NpcShipFunctionType == NpcShipFunctionType.NpcShipFunctionType_StargatePoliceTurret
                || npcMonsterConfInfo.NpcShipFunctionType == NpcShipFunctionType.NpcShipFunctionType_Swat;
        }

        /// <summary>
        /// A star gate is named after the solar system it leads to.
        /// </summary>
        public static string GetStargateName(int destSolarSystemId)
        {
            return GetSolarSystemName(destSolarSystemId);
        }

        /// <summary>
        /// The security level the galaxy editor set for the solar system; 0 when it has none.
        /// solarSystemInfo may be null, then it is looked up by id.
        /// </summary>
        public static float GetSolarSystemSecurityLevel(int solarSystemId, GDBSolarSystemInfo solarSystemInfo = null)
        {
            GDBSolarSystemEditorChannelInfo channelInfo = GetSolarSystemEditorChannelInfo(solarSystemId, solarSystemInfo);
            return channelInfo == null ? 0f : channelInfo.SecurityLevel;
        }

        /// <summary>
        /// The signal difficulty the galaxy editor set for the solar system, as a whole level; 0
        /// when it has none. solarSystemInfo may be null, then it is looked up by id.
        /// </summary>
        public static int GetSolarSystemDifficultLevel(int solarSystemId, GDBSolarSystemInfo solarSystemInfo = null)
        {
            GDBSolarSystemEditorChannelInfo channelInfo = GetSolarSystemEditorChannelInfo(solarSystemId, solarSystemInfo);
            return channelInfo == null ? 0 : (int)channelInfo.SignalDifficult;
        }

        /// <summary>
        /// Whether players may hold sovereignty over the solar system.
        /// </summary>
        public static bool CheckSolarSystemEnablePlayerSovereignty(int solarSystemId)
        {
            GDBSolarSystemEditorChannelInfo channelInfo = GetSolarSystemEditorChannelInfo(solarSystemId, null);
            return channelInfo != null && channelInfo.EnablePlayerSovereignty;
        }

        private static GDBSolarSystemEditorChannelInfo GetSolarSystemEditorChannelInfo(int solarSystemId, GDBSolarSystemInfo solarSystemInfo)
        {
            if (solarSystemInfo != null)
            {
                return solarSystemInfo.EditorChannelInfo;
            }
            GDBSolarSystemSimpleInfo simpleInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(solarSystemId);
            return simpleInfo == null ? null : simpleInfo.EditorChannelInfo;
        }
    }
}
