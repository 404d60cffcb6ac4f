/*
 * Protobuf-net request naming a ship by 64-bit id and a target user by string id and solar system
 * id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SpaceStationLeaveForTeamMemberReq
    {
        [ProtoMember(1)]
        public ulong ShipInstanceId { get; set; }

        [ProtoMember(2)]
        public string TargetGameUserId { get; set; }

        [ProtoMember(3)]
        public int TargetSolarSystemId { get; set; }
    }
}
