/*
 * Protobuf reply for removing a module equip from a hangar ship slot: slot, hangar index and
 * instance id, result code, and the removed equip's store index and instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFlagShipHangarShipRemoveModuleEquip2SlotAck
    {
        [ProtoMember(1)]
        public int EquipSlotIndex { get; set; }

        [ProtoMember(2)]
        public int HangarShipIndex { get; set; }

        [ProtoMember(3)]
        public ulong InstanceId { get; set; }

        [ProtoMember(4)]
        public int RemoveEquipStoreItemIndex { get; set; }

        [ProtoMember(5)]
        public ulong RemoveEquipStoreItemInstanceId { get; set; }

        [ProtoMember(6)]
        public int Result { get; set; }
    }
}
