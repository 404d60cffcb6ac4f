/*
 * Protobuf-net contract selecting one equip slot on a hangar ship by slot index and slot type.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarShipRemoveWeaponEquip2SlotReq
    {
        [ProtoMember(1)]
        public int EquipSlotIndex { get; set; }

        [ProtoMember(2)]
        public int EquipSlotType { get; set; }

        [ProtoMember(3)]
        public int HangarShipIndex { get; set; }
    }
}
