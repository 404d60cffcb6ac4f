/*
 * Editor description of a starfield. It holds the ids and dummy objects of its star groups,
 * counters of changed star groups, and StargroupsLinkInfo records for links between star groups.
 * Each link names, for both ends, the star group, solar system, stargate and island index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.GalaxyEditor
{
    public class StarfieldDesc : GalaxyObjectDescBase
    {    
        public string m_OwnerGalaxyID;

        public Color m_color;

        public uint m_changedStargroupCnt;
        public uint m_changedSignalDiffcultStargroupCnt;
        public uint m_changedSecurityLevelStargroupCnt;

        public bool m_isHide = false;
        public bool m_isBackToMotherShip = false;
        public List<string> m_stargroupIDList = new List<string>();


        public List<GameObject> m_stargroupDummys = new List<GameObject>();
        public List<StargroupsLinkInfo> m_linkInfoForStargroups = new List<StargroupsLinkInfo>();


        public int m_solarsystemType = 1;
    }

    [System.Serializable]
    public class StargroupsLinkInfo
    {
        public string m_firstStargroupGuid;
        public string m_firstSolarSystemGuid;
        public string m_firstStarGateGuid;
        public int m_fristIslandIndex;
        public string m_secondStargroupGuid;
        public string m_secondSolarSystemGuid;
        public string m_secondStarGateGuid;
        public int m_secondIslandIndex;

        /// <summary>
        /// Copies the eight arguments into the fields unchanged. The two ends keep their argument
        /// order, so a link from A to B is stored differently from a link from B to A.
        /// </summary>
        public StargroupsLinkInfo(string firstStargroupGuid, string firstSolarSystemGuid, string firstStarGateGuid, int fristIslandIndex,
            string secondStargroupGuid, string secondSolarSystemGuid, string secondStarGateGuid, int secondIslandIndex)
        {
            m_firstStargroupGuid = firstStargroupGuid;
            m_firstSolarSystemGuid = firstSolarSystemGuid;
            m_firstStarGateGuid = firstStarGateGuid;
            m_fristIslandIndex = fristIslandIndex;
            m_secondStargroupGuid = secondStargroupGuid;
            m_secondSolarSystemGuid = secondSolarSystemGuid;
            m_secondStarGateGuid = secondStarGateGuid;
            m_secondIslandIndex = secondIslandIndex;
        }
    }
}
