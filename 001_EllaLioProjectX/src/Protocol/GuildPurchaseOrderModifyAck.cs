/*
 * Protobuf-net message returning an int result, an IsCancel flag, a ulong order instance id, and a
 * ProGuildPurchaseOrderInfo that is null unless tag 4 is sent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildPurchaseOrderModifyAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public bool IsCancel { get; set; }

        [ProtoMember(3)]
        public ulong OrderInstanceId { get; set; }

        [ProtoMember(4)]
        public ProGuildPurchaseOrderInfo OrderInfo { get; set; }
    }
}
