/*
 * One node of a trade transport route: node type, solar system id, a conf id and a guild building
 * type.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class GuildTradeTransportNavigationNode
    {
        public GuildTradeTransportNavigationNodeType m_nodeType;
        public int m_solarSystemId;
        public int m_gdbConfId;
        public GuildBuildingType m_guildBuildingType;
    }
}
