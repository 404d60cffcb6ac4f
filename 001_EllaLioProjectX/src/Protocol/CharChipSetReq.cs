/*
 * Names a store item index and the slot index to set it into.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CharChipSetReq
    {
        [ProtoMember(1)]
        public int ItemStoreIndex { get; set; }

        [ProtoMember(2)]
        public int SlotIndex { get; set; }
    }
}
