/*
 * Protobuf-net contract naming the equip slot, hangar ship and store index for an ammo reload, all
 * as int fields.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarShipReloadAmmoReq
    {
        [ProtoMember(1)]
        public int EquipSlotIndex { get; set; }

        [ProtoMember(2)]
        public int HangarShipIndex { get; set; }

        [ProtoMember(3)]
        public int StoreIndex { get; set; }
    }
}
