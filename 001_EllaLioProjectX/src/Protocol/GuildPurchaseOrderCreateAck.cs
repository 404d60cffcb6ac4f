/*
 * Protobuf-net message returning an int result and a ProGuildPurchaseOrderInfo, which stays null
 * when tag 2 is absent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildPurchaseOrderCreateAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ProGuildPurchaseOrderInfo OrderInfo { get; set; }
    }
}
