/*
 * Declares the protobuf-net enum for NPC interaction effects applied continually to energy, shield
 * or armor.
 */
namespace EllaLio.ConfigData
{
    /// <summary>
    /// Normal is 0, and each resource takes a pair: the plain change on an odd value and the
    /// percent change on the next even value. Energy uses 1 and 2, shield 3 and 4, and armor 5 and
    /// 6. The numbers match NpcInteractionOnceEffectType member for member, so a cast maps
    /// ShieldChange (3) to ShieldChangeContinually (3).
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = "NpcInteractionContinuousEffectType")]
    public enum NpcInteractionContinuousEffectType
    {
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcInteractionContinuousEffectType_Normal", Value = 0)]
        NpcInteractionContinuousEffectType_Normal = 0,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcInteractionContinuousEffectType_EnergyChangeContinually", Value = 1)]
        NpcInteractionContinuousEffectType_EnergyChangeContinually = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcInteractionContinuousEffectType_EnergyChangePercentContinually", Value = 2)]
        NpcInteractionContinuousEffectType_EnergyChangePercentContinually = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcInteractionContinuousEffectType_ShieldChangeContinually", Value = 3)]
        NpcInteractionContinuousEffectType_ShieldChangeContinually = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcInteractionContinuousEffectType_ShieldChangePercentContinually", Value = 4)]
        NpcInteractionContinuousEffectType_ShieldChangePercentContinually = 4,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcInteractionContinuousEffectType_ArmorChangeContinually", Value = 5)]
        NpcInteractionContinuousEffectType_ArmorChangeContinually = 5,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcInteractionContinuousEffectType_ArmorChangePercentContinually", Value = 6)]
        NpcInteractionContinuousEffectType_ArmorChangePercentContinually = 6,

    }
}
