/*
 * Protobuf request with the manual join flag as tag 1 and the fleet id as tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetSetAllowToJoinFleetManualReq
    {
        [ProtoMember(1)]
        public bool AllowToJoinFleetManual { get; set; }

        [ProtoMember(2)]
        public ulong FleetId { get; set; }
    }
}
