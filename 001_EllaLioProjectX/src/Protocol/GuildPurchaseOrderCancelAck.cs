/*
 * Protobuf-net message with an int result and a single ulong order instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildPurchaseOrderCancelAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ulong OrderInstanceId { get; set; }
    }
}
