/*
 * Pairs a Result code with the slot index at tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CharChipUnSetAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public int SlotIndex { get; set; }
    }
}
