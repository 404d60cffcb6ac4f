/*
 * Protobuf-net contract naming a hangar ship and an equip slot index as two int fields.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarShipBindMoneyBuyAmmoAndRoloadReq
    {
        [ProtoMember(1)]
        public int EquipSlotIndex { get; set; }

        [ProtoMember(2)]
        public int HangarShipIndex { get; set; }
    }
}
