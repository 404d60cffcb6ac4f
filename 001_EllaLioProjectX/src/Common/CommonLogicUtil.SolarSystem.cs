using System;
using System.Collections.Generic;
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
        /// The same from the solar system's simple galaxy data; looked up by id when it is null.
        /// </summary>
        public static float GetSolarSystemSecurityLevel(int solarSystemId, GDBSolarSystemSimpleInfo solarSystemInfo)
        {
            GDBSolarSystemEditorChannelInfo channelInfo = solarSystemInfo != null
                ? solarSystemInfo.EditorChannelInfo
                : GetSolarSystemEditorChannelInfo(solarSystemId, null);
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

        /// <summary>
        /// Whether the galaxy data marks the solar system as a wormhole system; false for an
        /// unknown id.
        /// </summary>
        public static bool IsWormholeSolarSystem(int solarSystemId)
        {
            GDBSolarSystemSimpleInfo simpleInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(solarSystemId);
            return simpleInfo != null && simpleInfo.SolarsystemType == SolarSystemType.Wormhole;
        }

        /// <summary>
        /// The quest level that a signal difficulty gives, read from the quest level table keyed by
        /// the difficulty; 0 when the table has no row for it.
        /// </summary>
        public static int GetQuestLevelBySignalDifficult(int difficultLevel)
        {
            ConfigDataQuestLevelInfo confInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestLevelInfo(difficultLevel);
            return confInfo == null ? 0 : confInfo.Level;
        }

        /// <summary>
        /// Scene animation assets are configured with their full path, so it is used unchanged.
        /// </summary>
        public static string GetSceneAnimationResFullPath(string resPath)
        {
            return resPath;
        }

        /// <summary>
        /// The quest pool row for a solar system whose quest pool holds poolCount: the row with the
        /// highest id not above the percentage of the pool already used (see
        /// GetSolarSystemPoolUsedPercent); null when no row applies.
        /// </summary>
        public static ConfigDataSolarSystemQuestPoolCountInfo GetSolarSystemQuestPoolInfoByPoolCount(int poolCount, int solarSystemId)
        {
            return GetPoolInfoByUsedPercent(ConfigDataHelper.ConfigDataLoader.GetAllConfigDataSolarSystemQuestPoolCountInfo(),
                GetSolarSystemPoolUsedPercent(poolCount, solarSystemId));
        }

        /// <summary>
        /// The delegate mission pool row for a solar system, chosen as for the quest pool.
        /// </summary>
        public static ConfigDataSolarSystemDelegateMissionPoolCountInfo GetSolarSystemDelegateMissionPoolInfoByPoolCount(int poolCount, int solarSystemId)
        {
            return GetPoolInfoByUsedPercent(ConfigDataHelper.ConfigDataLoader.GetAllConfigDataSolarSystemDelegateMissionPoolCountInfo(),
                GetSolarSystemPoolUsedPercent(poolCount, solarSystemId));
        }

        /// <summary>
        /// How much of the solar system's pool is used, in whole percent: the pool starts at the
        /// init value of the system's difficulty (row difficulty + 1) and falls as quests are
        /// taken. For example, an init value of 20 with 5 left gives 75. -1 when the system has no
        /// init value.
        /// </summary>
        private static int GetSolarSystemPoolUsedPercent(int poolCount, int solarSystemId)
        {
            ConfigDataSolarSystemPoolCountInitInfo initInfo =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataSolarSystemPoolCountInitInfo(GetSolarSystemDifficultLevel(solarSystemId) + 1);
            if (initInfo == null || initInfo.QuestPoolCountInitValue <= 0)
            {
                return -1;
            }
            int left = Math.Max(0, Math.Min(poolCount, initInfo.QuestPoolCountInitValue));
            return (int)((1.0f - (float)left / initInfo.QuestPoolCountInitValue) * 100f);
        }

        private static T GetPoolInfoByUsedPercent<T>(Dictionary<int, T> rows, int usedPercent) where T : class
        {
            if (rows == null || usedPercent < 0)
            {
                return null;
            }
            T result = null;
            int resultId = int.MinValue;
            foreach (KeyValuePair<int, T> row in rows)
            {
                if (row.Key <= usedPercent && row.Key > resultId)
                {
                    resultId = row.Key;
                    result = row.Value;
                }
            }
            return result;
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
