/*
 * Returns a chip slot info record, the store and slot indexes also sent in the request, and a
 * Result code.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CharChipSetAck
    {
        [ProtoMember(1)]
        public ProCharChipSlotInfo ChipSlotInfo { get; set; }

        [ProtoMember(2)]
        public int ItemStoreIndex { get; set; }

        [ProtoMember(3)]
        public int Result { get; set; }

        [ProtoMember(4)]
        public int SlotIndex { get; set; }
    }
}
