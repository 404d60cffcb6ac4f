using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TradeNpcShopInfoReq
    {
        [ProtoMember(1)]
        public int DataVersion { get; set; }

        [ProtoMember(2)]
        public ProNpcDNId TradeNpcDNId { get; set; }
    }
}
