/*
 * Declares the protobuf-net enum of NPC personality types. NONE at 0 is what a field of this type
 * holds by default, and the five personalities from Irritable to Arrogant take 1 to 5 with no
 * gaps.
 */
namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = "NpcPersonalityType")]
    public enum NpcPersonalityType
    {
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcPersonalityType_NONE", Value = 0)]
        NpcPersonalityType_NONE = 0,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcPersonalityType_Irritable", Value = 1)]
        NpcPersonalityType_Irritable = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcPersonalityType_Modest", Value = 2)]
        NpcPersonalityType_Modest = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcPersonalityType_Open", Value = 3)]
        NpcPersonalityType_Open = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcPersonalityType_Serious", Value = 4)]
        NpcPersonalityType_Serious = 4,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcPersonalityType_Arrogant", Value = 5)]
        NpcPersonalityType_Arrogant = 5,

    }
}
