/*
 * Reply to a production line cancel, echoing LineIndex with an int Result code.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProductionLineCancelAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public int LineIndex { get; set; }
    }
}
