/*
 * Protobuf-net request pairing a guild member user id string with the ship's 64-bit instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SpaceStationLeaveForGuildMemberReq
    {
        [ProtoMember(1)]
        public string GuildMemberGameUserId { get; set; }

        [ProtoMember(2)]
        public ulong ShipInstanceId { get; set; }
    }
}
