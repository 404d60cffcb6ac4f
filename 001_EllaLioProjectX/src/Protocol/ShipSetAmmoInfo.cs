/*
 * Protobuf-net record pairing an ammo count with the equip slot index it applies to.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ShipSetAmmoInfo
    {
        [ProtoMember(1)]
        public int AmmoCount { get; set; }

        [ProtoMember(2)]
        public int EquipSlotIndex { get; set; }
    }
}
