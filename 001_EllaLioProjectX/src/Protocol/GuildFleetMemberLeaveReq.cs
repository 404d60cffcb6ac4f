/*
 * Protobuf request carrying the fleet id to leave under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetMemberLeaveReq
    {
        [ProtoMember(1)]
        public ulong FleetId { get; set; }
    }
}
