/*
 * Protobuf-net message returning a ushort building data version, ProGuildBuildingExInfo and
 * ProGuildBuildingInfo lists, a solar system id and an int result.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildSolarSystemBuildingInfoAck
    {
        [ProtoMember(1)]
        public ushort BuildingDataVersion { get; set; }

        /// <summary>
        /// Both lists start empty, so an omitted tag reads back as zero items rather than null.
        /// </summary>
        [ProtoMember(2)]
        public List<ProGuildBuildingExInfo> BuildingExInfo { get; set; } = new List<ProGuildBuildingExInfo>();

        [ProtoMember(3)]
        public List<ProGuildBuildingInfo> BuildingList { get; set; } = new List<ProGuildBuildingInfo>();

        [ProtoMember(4)]
        public int SolarSystemId { get; set; }

        [ProtoMember(5)]
        public int Result { get; set; }
    }
}
