/*
 * Protobuf-net message returning an int result and a ProGuildTradePurchaseInfo that is null unless
 * tag 2 is sent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildTradePurchaseOrderCreateAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ProGuildTradePurchaseInfo GuildTradePurchaseInfo { get; set; }
    }
}
