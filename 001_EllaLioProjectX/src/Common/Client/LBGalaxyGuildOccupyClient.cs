/*
 * Holds two empty per-solar-system lookups, one of guild and one of alliance occupation summaries,
 * along with the static occupation info passed to the constructor.
 */
using System.Collections.Generic;
using EllaLio.ProjectX;
using UnityEngine;

namespace EllaLio.ProjectX.Common.Client
{
    public class LBGalaxyGuildOccupyClient
    {
        private Dictionary<int, GuildSimplestInfo> m_solarSystemGuildOccupyDic;
        private Dictionary<int, AllianceSimplestInfo> m_solarSystemAllianceOccupyDic;
        private StarMapGuildOccupyStaticInfo m_info;

        public LBGalaxyGuildOccupyClient(StarMapGuildOccupyStaticInfo info)
        {
            m_solarSystemGuildOccupyDic = new Dictionary<int, GuildSimplestInfo>();
            m_solarSystemAllianceOccupyDic = new Dictionary<int, AllianceSimplestInfo>();
            m_info = info;
        }
    }
}
