/*
 * Fixed occupation data for one star field: the alliances and guilds involved and which solar
 * systems each occupies. The four lists start empty and are sent as separate tagged fields.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProStarMapGuildOccupyStaticInfo
    {
        [ProtoMember(1)]
        public List<ProStarMapAllianceSimpleInfo> AllianceInfoList { get; set; } = new List<ProStarMapAllianceSimpleInfo>();

        [ProtoMember(2)]
        public List<ProStarMapGuildSimpleInfo> GuildInfoList { get; set; } = new List<ProStarMapGuildSimpleInfo>();

        [ProtoMember(3)]
        public int StarFieldId { get; set; }

        /// <summary>
        /// Version is a ushort, so it holds 0 to 65535.
        /// </summary>
        [ProtoMember(4)]
        public ushort Version { get; set; }

        [ProtoMember(5)]
        public List<ProAllianceOccupySolarSystemInfo> AllianceOccupyInfoList { get; set; } = new List<ProAllianceOccupySolarSystemInfo>();

        [ProtoMember(6)]
        public List<ProGuildOccupySolarSystemInfo> GuildOccupyInfoList { get; set; } = new List<ProGuildOccupySolarSystemInfo>();
    }
}
