/*
 * Reply to a completion confirm: an int Result, the LineIndex, and the produced item as a
 * ProItemInfo.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProductionLineCompleteConfirmAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public int LineIndex { get; set; }

        [ProtoMember(3)]
        public ProItemInfo ProduceItem { get; set; }
    }
}
