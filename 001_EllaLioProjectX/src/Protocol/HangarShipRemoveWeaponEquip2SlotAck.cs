/*
 * Protobuf-net contract identifying a ship slot by index and type, the store item removed from it
 * by index and ulong instance id, a result code and a nested ammo info.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarShipRemoveWeaponEquip2SlotAck
    {
        [ProtoMember(1)]
        public int EquipSlotIndex { get; set; }

        [ProtoMember(2)]
        public int EquipSlotType { get; set; }

        [ProtoMember(3)]
        public int HangarShipIndex { get; set; }

        [ProtoMember(4)]
        public int RemoveWeaponEquipStoreItemIndex { get; set; }

        [ProtoMember(5)]
        public ulong RemoveWeaponEquipStoreItemInstanceId { get; set; }

        [ProtoMember(6)]
        public int Result { get; set; }

        [ProtoMember(7)]
        public ProAmmoStoreItemInfo RemoveAmmoInfo { get; set; }
    }
}
