/*
 * Protobuf request carrying a single fleet id under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetDismissReq
    {
        [ProtoMember(1)]
        public ulong FleetId { get; set; }
    }
}
