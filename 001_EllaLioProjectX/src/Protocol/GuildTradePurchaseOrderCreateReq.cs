/*
 * Protobuf-net message sending an int config id, an int count, an int item type, a long price and
 * an int solar system id at tags 1 to 5.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildTradePurchaseOrderCreateReq
    {
        [ProtoMember(1)]
        public int ConfigId { get; set; }

        [ProtoMember(2)]
        public int Count { get; set; }

        [ProtoMember(3)]
        public int ItemType { get; set; }

        [ProtoMember(4)]
        public long Price { get; set; }

        [ProtoMember(5)]
        public int SolarSystemId { get; set; }
    }
}
