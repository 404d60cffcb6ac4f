/*
 * Editor description of a star group whose solar systems are split into islands, each a
 * StarGroupIslandInfo holding an id list and a dummy list. SolarSystemsLinkInfo records link two
 * solar systems through stargates and island indices, optionally as a wormhole link.
 * ContainsSolarSystem and FindIndexForSolarSystem scan the islands in order to locate a solar
 * system id. The group also keeps change counters, a list of changed solar system ids and 2D
 * vertices for a limiting shape.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.GalaxyEditor
{
    public class StargroupDesc : GalaxyObjectDescBase
    {
        public int m_starGroupType;

        public string m_OwnerStarfieldID;

        public uint m_changedSolarSystemCnt;
        public uint m_changedSignalDiffcultCnt;
        public uint m_changedSecurityLevelCnt;

        public List<SolarSystemsLinkInfo> m_linkInfoForSolarSystems = new List<SolarSystemsLinkInfo>();

        public List<StarGroupIslandInfo> m_islandInfoInStarGroup = new List<StarGroupIslandInfo>();
        public bool m_isHide = false;
        public bool m_isBackToMotherShip = false;
        public int m_solarsystemType = 1;

        public int m_islandStarGroupId = -1;
        public List<string> m_changedSolarSystemIdList = new List<string>();

        [HideInInspector]
        public int m_nameId = -1;
        
        public List<Vector2> m_limitShapeVertexes = new List<Vector2>();
        
        /// <summary>
        /// Linear scan of every island's id list using string equality. It returns true on the
        /// first match and false when no island holds the id, including when there are no islands.
        /// </summary>
        public bool ContainsSolarSystem(string solarSystemId)
        {
            foreach (var island in m_islandInfoInStarGroup)
            {
                foreach (var solarSystemID in island.m_solarSystemIDList)
                {
                    if (solarSystemId == solarSystemID)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the id's position within its island and sets islandIndex to that island. For
        /// example, an id in the second slot of island 1 returns 1 with islandIndex 1. When the id
        /// is not found, it returns -1 and islandIndex ends equal to the island count, not 0.
        /// </summary>
        public int FindIndexForSolarSystem(string solarSystemId, out int islandIndex)
        {
            islandIndex = 0;

            for (islandIndex = 0; islandIndex < m_islandInfoInStarGroup.Count; islandIndex++)
            {
                StarGroupIslandInfo islandInfo = m_islandInfoInStarGroup[islandIndex];
                for (int solarSystemIndex = 0; solarSystemIndex < islandInfo.m_solarSystemIDList.Count; solarSystemIndex++)
                {
                    if (islandInfo.m_solarSystemIDList[solarSystemIndex] == solarSystemId)
                    {
                        return solarSystemIndex;
                    }
                }
            }

            return -1;
        }
    }

    [System.Serializable]
    public class SolarSystemsLinkInfo
    {
        public string m_firstSolarSystemGuid;
        public string m_firstStarGateGuid;
        public int m_fristIslandIndex;
        public string m_secondSolarSystemGuid;
        public string m_secondStarGateGuid;
        public int m_sencondIslandIndex;

        public bool m_isWormLink;
        /// <summary>
        /// isWormLink defaults to false, so callers creating ordinary stargate links can omit it.
        /// </summary>
        public SolarSystemsLinkInfo(string firstSolarSystemGuid, string firstStarGateGuid, int fristIslandIndex,
            string secondSolarSystemGuid, string secondStarGateGuid, int sencondIslandIndex, bool isWormLink = false)
        {
            m_firstSolarSystemGuid = firstSolarSystemGuid;
            m_firstStarGateGuid = firstStarGateGuid;
            m_fristIslandIndex = fristIslandIndex;
            m_secondSolarSystemGuid = secondSolarSystemGuid;
            m_secondStarGateGuid = secondStarGateGuid;
            m_sencondIslandIndex = sencondIslandIndex;
            m_isWormLink = isWormLink;
        }
    }

    [System.Serializable]
    public class StarGroupIslandInfo
    {
        public List<string> m_solarSystemIDList;
        public List<GameObject> m_solarSystemDummys;

        public int m_islandTypeId;
        /// <summary>
        /// Both lists start empty and m_islandTypeId starts at -1, so a new island holds no solar
        /// systems.
        /// </summary>
        public StarGroupIslandInfo()
        {
            m_solarSystemIDList = new List<string>();
            m_solarSystemDummys = new List<GameObject>();
            m_islandTypeId = -1;
        }

        public bool m_setGuildMinrealOutputManual;
        [Header("显示用,不允许修改")]
        public string m_guildMinrealOutputIdStr;
        [Header("显示用,不允许修改")]
        public string m_guildMinrealOutputValueStr;
    }
}
