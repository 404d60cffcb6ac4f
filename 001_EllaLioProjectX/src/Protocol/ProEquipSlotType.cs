/*
 * Lists two equip slot kinds. EquipSlot_Super is 0, so a message without this field decodes to
 * Super.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public enum ProEquipSlotType
    {
        EquipSlot_Super = 0,
        EquipSlot_Tactical = 1,
    }
}
