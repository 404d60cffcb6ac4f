/*
 * Returns a BoxItemIndex and a Result code, plus a resumed box's index and unsigned 64-bit
 * instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CrackQueueRemoveBoxAck
    {
        [ProtoMember(1)]
        public int BoxItemIndex { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }

        [ProtoMember(3)]
        public int ResumeBoxItemIndex { get; set; }

        [ProtoMember(4)]
        public ulong ResumeBoxItemInstanceId { get; set; }
    }
}
