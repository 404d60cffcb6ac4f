/*
 * Reply to a speed-up carrying the Result, the LineIndex, an ItemId and ItemCount, and the line's
 * NewEndTime as a long.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProductionLineSpeedUpAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public int LineIndex { get; set; }

        [ProtoMember(3)]
        public int ItemId { get; set; }

        [ProtoMember(4)]
        public int ItemCount { get; set; }

        [ProtoMember(5)]
        public long NewEndTime { get; set; }
    }
}
