/*
 * Protobuf-net contract with eleven scalar fields and one nested ProAmmoStoreItemInfo, giving a
 * weapon-equip add on a hangar ship slot with its source, destination and removed store items.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarShipAddWeaponEquip2SlotAck
    {
        [ProtoMember(1)]
        public int AddWeaponEquipCount { get; set; }

        [ProtoMember(2)]
        public int DestStoreItemIndex { get; set; }

        [ProtoMember(3)]
        public ulong DestStoreItemInstanceId { get; set; }

        [ProtoMember(4)]
        public int EquipSlotIndex { get; set; }

        [ProtoMember(5)]
        public int EquipSlotType { get; set; }

        [ProtoMember(6)]
        public int ErrorCode { get; set; }

        [ProtoMember(7)]
        public int HangarShipIndex { get; set; }

        [ProtoMember(8)]
        public int RemoveWeaponEquipStoreItemIndex { get; set; }

        [ProtoMember(9)]
        public ulong RemoveWeaponEquipStoreItemInstanceId { get; set; }

        [ProtoMember(10)]
        public int Result { get; set; }

        [ProtoMember(11)]
        public int SrcStoreItemIndex { get; set; }

        /// <summary>
        /// Tags 1–11 follow the alphabetical order of the scalar properties, and the nested message
        /// takes 12. Tags, not names, identify values on the wire, so a new field needs an unused
        /// tag.
        /// </summary>
        [ProtoMember(12)]
        public ProAmmoStoreItemInfo RemoveAmmoInfo { get; set; }
    }
}
