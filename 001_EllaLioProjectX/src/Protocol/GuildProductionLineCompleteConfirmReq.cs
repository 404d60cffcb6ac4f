/*
 * Protobuf-net message whose only field, tag 1, is a ulong line id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildProductionLineCompleteConfirmReq
    {
        [ProtoMember(1)]
        public ulong LineId { get; set; }
    }
}
