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
        /// A space station is named after the faction that runs it and its place among the
        /// solar system's stations (counted from 1), since the galaxy data gives it no name of its
        /// own. Empty when the solar system has no station with that id.
        /// </summary>
        public static string GetSpaceStationName(GDBSolarSystemInfo solarSystemInfo, int spaceStationId)
        {
            if (solarSystemInfo == null || solarSystemInfo.SpaceStations == null)
            {
                return string.Empty;
            }
            for (int i = 0; i < solarSystemInfo.SpaceStations.Count; i++)
            {
                GDBSpaceStationInfo stationInfo = solarSystemInfo.SpaceStations[i];
                if (stationInfo.Id != spaceStationId)
                {
                    continue;
                }
                ConfigDataFactionInfo factionInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataFactionInfo(stationInfo.FactionId);
                string factionName = factionInfo == null
                    ? string.Empty
                    : ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(factionInfo.NameStrKey);
                return string.IsNullOrEmpty(factionName) ? (i + 1).ToString() : string.Format("{0} {1}", factionName, i + 1);
            }
            return string.Empty;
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
