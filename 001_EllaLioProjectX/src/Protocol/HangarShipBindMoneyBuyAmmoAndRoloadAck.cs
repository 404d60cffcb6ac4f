/*
 * Protobuf-net contract with an ammo count, slot and ship indexes and a result code, plus a nested
 * ProAmmoStoreItemInfo that stays null unless sent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarShipBindMoneyBuyAmmoAndRoloadAck
    {
        [ProtoMember(1)]
        public int AmmoCount { get; set; }

        [ProtoMember(2)]
        public int EquipSlotIndex { get; set; }

        [ProtoMember(3)]
        public int HangarShipIndex { get; set; }

        [ProtoMember(4)]
        public int Result { get; set; }

        [ProtoMember(5)]
        public ProAmmoStoreItemInfo RemoveAmmoInfo { get; set; }
    }
}
