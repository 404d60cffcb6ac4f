using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildTradePurchaseOrderListInfoAck
    {
        [ProtoMember(1)]
        public int ConfigId { get; set; }

        [ProtoMember(2)]
        public int ItemType { get; set; }

        [ProtoMember(3)]
        public int Result { get; set; }
    }
}
