/*
 * Protobuf request to remove a module equip from a hangar ship slot, naming the equip item by info
 * and store index and the ship by hangar index, ship item index, item info and instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFlagShipHangarShipRemoveModuleEquip2SlotReq
    {
        [ProtoMember(1)]
        public ProItemInfo EquipItemInfo { get; set; }

        [ProtoMember(2)]
        public int EquipItemStoreIndex { get; set; }

        [ProtoMember(3)]
        public int EquipSlotIndex { get; set; }

        [ProtoMember(4)]
        public int HangarShipIndex { get; set; }

        [ProtoMember(5)]
        public int HangarShipItemIndex { get; set; }

        [ProtoMember(6)]
        public ProItemInfo HangarShipItemInfo { get; set; }

        [ProtoMember(7)]
        public ulong InstanceId { get; set; }
    }
}
