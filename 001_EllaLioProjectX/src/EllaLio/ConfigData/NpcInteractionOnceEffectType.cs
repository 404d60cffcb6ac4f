/*
 * Declares the protobuf-net enum for one-off NPC interaction effects on energy, shield or armor,
 * given either as an amount or as a percentage.
 */
namespace EllaLio.ConfigData
{
    /// <summary>
    /// Normal is 0, so a field of this type left at its default reads as Normal. Odd values hold
    /// the plain change and the next even value its percent form. A new member keeps this numbering
    /// in step with NpcInteractionContinuousEffectType so the two still map by cast.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = "NpcInteractionOnceEffectType")]
    public enum NpcInteractionOnceEffectType
    {
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcInteractionOnceEffectType_Normal", Value = 0)]
        NpcInteractionOnceEffectType_Normal = 0,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcInteractionOnceEffectType_EnergyChange", Value = 1)]
        NpcInteractionOnceEffectType_EnergyChange = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcInteractionOnceEffectType_EnergyChangePercent", Value = 2)]
        NpcInteractionOnceEffectType_EnergyChangePercent = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcInteractionOnceEffectType_ShieldChange", Value = 3)]
        NpcInteractionOnceEffectType_ShieldChange = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcInteractionOnceEffectType_ShieldChangePercent", Value = 4)]
        NpcInteractionOnceEffectType_ShieldChangePercent = 4,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcInteractionOnceEffectType_ArmorChange", Value = 5)]
        NpcInteractionOnceEffectType_ArmorChange = 5,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcInteractionOnceEffectType_ArmorChangePercent", Value = 6)]
        NpcInteractionOnceEffectType_ArmorChangePercent = 6,

    }
}
