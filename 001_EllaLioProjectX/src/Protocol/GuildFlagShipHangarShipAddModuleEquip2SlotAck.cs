/*
 * Protobuf reply for placing a module equip in a hangar ship slot: result code, added count, slot
 * and ship identifiers, and source, destination and removed store item indexes with instance ids.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFlagShipHangarShipAddModuleEquip2SlotAck
    {
        /// <summary>
        /// Tags follow the alphabetical order of the property names; new fields need new numbers,
        /// since renumbering breaks existing peers.
        /// </summary>
        [ProtoMember(1)]
        public int AddEquipCount { get; set; }

        [ProtoMember(2)]
        public int DestStoreItemIndex { get; set; }

        [ProtoMember(3)]
        public ulong DestStoreItemInstanceId { get; set; }

        [ProtoMember(4)]
        public int EquipSlotIndex { get; set; }

        [ProtoMember(5)]
        public int HangarShipIndex { get; set; }

        [ProtoMember(6)]
        public ulong InstanceId { get; set; }

        [ProtoMember(7)]
        public int RemoveEquipStoreItemIndex { get; set; }

        [ProtoMember(8)]
        public ulong RemoveEquipStoreItemInstanceId { get; set; }

        [ProtoMember(9)]
        public int Result { get; set; }

        [ProtoMember(10)]
        public int SrcStoreItemIndex { get; set; }
    }
}
