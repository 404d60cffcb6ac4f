/*
 * Protobuf-net message that bundles three lists of other messages in this document,
 * GuildSolarSystemBasicInfoAck, GuildSolarSystemBattleInfoAck and GuildSolarSystemBuildingInfoAck,
 * under tags 1 to 3, plus an int result at tag 4.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildOccupiedSolarSystemInfoAck
    {
        /// <summary>
        /// Each list starts empty, so an absent tag decodes as an empty list and never as null.
        /// </summary>
        [ProtoMember(1)]
        public List<GuildSolarSystemBasicInfoAck> BasicInfoAckList { get; set; } = new List<GuildSolarSystemBasicInfoAck>();

        [ProtoMember(2)]
        public List<GuildSolarSystemBattleInfoAck> BattleInfoAckList { get; set; } = new List<GuildSolarSystemBattleInfoAck>();

        [ProtoMember(3)]
        public List<GuildSolarSystemBuildingInfoAck> BuildingInfoAckList { get; set; } = new List<GuildSolarSystemBuildingInfoAck>();

        [ProtoMember(4)]
        public int Result { get; set; }
    }
}
