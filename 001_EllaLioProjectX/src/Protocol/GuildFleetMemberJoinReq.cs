/*
 * Protobuf request carrying the fleet id to join under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetMemberJoinReq
    {
        [ProtoMember(1)]
        public ulong FleetId { get; set; }
    }
}
