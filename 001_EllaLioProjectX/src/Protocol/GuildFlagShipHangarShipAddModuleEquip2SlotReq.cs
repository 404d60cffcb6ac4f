/*
 * Protobuf request for placing a module equip into a hangar ship slot, naming the ship by hangar
 * index and instance id and each item by store index plus item info.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFlagShipHangarShipAddModuleEquip2SlotReq
    {
        [ProtoMember(1)]
        public int CurrEquipItemIndex { get; set; }

        [ProtoMember(2)]
        public ProItemInfo CurrEquipItemInfo { get; set; }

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

        /// <summary>
        /// Each item travels as an index plus a ProItemInfo; a null info is left off the wire and
        /// reads back as null.
        /// </summary>
        [ProtoMember(8)]
        public int SrcEquipItemIndex { get; set; }

        [ProtoMember(9)]
        public ProItemInfo SrcEquipItemInfo { get; set; }
    }
}
