/*
 * Protobuf message with DataVersion, IsLegal and TradeItemId; TradeListInfoAck has the same three
 * fields.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TradeListInfoReq
    {
        [ProtoMember(1)]
        public uint DataVersion { get; set; }

        [ProtoMember(2)]
        public bool IsLegal { get; set; }

        [ProtoMember(3)]
        public int TradeItemId { get; set; }
    }
}
