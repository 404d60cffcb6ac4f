/*
 * Ammo loaded in one high slot: the HighSlotIndex it belongs to, the ammo's config id and item
 * type, and its count.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProShipSlotAmmoInfo
    {
        [ProtoMember(1)]
        public int ConfigId { get; set; }

        [ProtoMember(2)]
        public int Count { get; set; }

        [ProtoMember(3)]
        public int HighSlotIndex { get; set; }

        [ProtoMember(4)]
        public int ItemType { get; set; }
    }
}
