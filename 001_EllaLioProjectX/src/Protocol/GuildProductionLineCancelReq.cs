/*
 * Protobuf-net message whose single field, tag 1, is a ulong line id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildProductionLineCancelReq
    {
        [ProtoMember(1)]
        public ulong LineId { get; set; }
    }
}
