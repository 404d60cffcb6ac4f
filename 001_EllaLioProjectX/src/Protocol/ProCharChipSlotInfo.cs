/*
 * Protobuf-net message of three ints tagged 1 to 3: ChipId, Index and RandomBuf. It is the element
 * type of ProCharChipSchemeInfo.ChipSlotList.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProCharChipSlotInfo
    {
        [ProtoMember(1)]
        public int ChipId { get; set; }

        [ProtoMember(2)]
        public int Index { get; set; }

        [ProtoMember(3)]
        public int RandomBuf { get; set; }
    }
}
