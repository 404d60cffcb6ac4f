/*
 * Protobuf-net message batching GuildSolarSystemBasicInfoReq, GuildSolarSystemBattleInfoReq and
 * GuildSolarSystemBuildingInfoReq entries in three lists at tags 1 to 3. These match the three
 * lists of GuildOccupiedSolarSystemInfoAck.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildOccupiedSolarSystemInfoReq
    {
        /// <summary>
        /// The lists start empty, so callers can call Add without creating them first.
        /// </summary>
        [ProtoMember(1)]
        public List<GuildSolarSystemBasicInfoReq> BasicInfoReqList { get; set; } = new List<GuildSolarSystemBasicInfoReq>();

        [ProtoMember(2)]
        public List<GuildSolarSystemBattleInfoReq> BattleInfoReqList { get; set; } = new List<GuildSolarSystemBattleInfoReq>();

        [ProtoMember(3)]
        public List<GuildSolarSystemBuildingInfoReq> BuildingInfoReqList { get; set; } = new List<GuildSolarSystemBuildingInfoReq>();
    }
}
