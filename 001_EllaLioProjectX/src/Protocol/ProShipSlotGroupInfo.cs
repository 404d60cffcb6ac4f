/*
 * One fitted slot: the item's config id, ItemIndex and item type, and whether it is bound or
 * freezing, both flags false by default.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProShipSlotGroupInfo
    {
        [ProtoMember(1)]
        public int ConfigId { get; set; }

        [ProtoMember(2)]
        public int ItemIndex { get; set; }

        [ProtoMember(3)]
        public int ItemType { get; set; }

        [ProtoMember(4)]
        public bool ItemIsBind { get; set; }

        [ProtoMember(5)]
        public bool ItemIsFreezing { get; set; }
    }
}
