/*
 * One recharge order as a protobuf-net message: the goods bought, a CustomizedField string, a
 * status code, a 64-bit instance id, and create, payment and deliver times as 64-bit values, each
 * 0 when unset.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProRechargeOrder
    {
        [ProtoMember(1)]
        public string CustomizedField { get; set; }

        [ProtoMember(2)]
        public int GoodsId { get; set; }

        [ProtoMember(3)]
        public int GoodsType { get; set; }

        [ProtoMember(4)]
        public long OrderCreateTime { get; set; }

        [ProtoMember(5)]
        public long OrderDeliverTime { get; set; }

        [ProtoMember(6)]
        public ulong OrderInstanceId { get; set; }

        [ProtoMember(7)]
        public long OrderPaymentTime { get; set; }

        [ProtoMember(8)]
        public int OrderStatus { get; set; }
    }
}
