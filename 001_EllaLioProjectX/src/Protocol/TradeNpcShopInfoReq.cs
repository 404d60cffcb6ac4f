/*
 * Protobuf message with a uint DataVersion and the ProNpcDNId TradeNpcDNId, at tags 1 and 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TradeNpcShopInfoReq
    {
        [ProtoMember(1)]
        public uint DataVersion { get; set; }

        [ProtoMember(2)]
        public ProNpcDNId TradeNpcDNId { get; set; }
    }
}
