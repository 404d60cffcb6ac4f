/*
 * Declares the protobuf-net enum of NPC monster collection kinds.
 */
namespace EllaLio.ConfigData
{
    /// <summary>
    /// Values are not contiguous: monster1 to monster5 take 1 to 5, InfectMonster jumps to 1000,
    /// and invalid sits at 10001. A table indexed by value would need 10002 slots, and 0, the
    /// default of a field of this type, matches no member.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = "NpcMonsterCollectionType")]
    public enum NpcMonsterCollectionType
    {
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcMonsterCollectionType_monster1", Value = 1)]
        NpcMonsterCollectionType_monster1 = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcMonsterCollectionType_monster2", Value = 2)]
        NpcMonsterCollectionType_monster2 = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcMonsterCollectionType_monster3", Value = 3)]
        NpcMonsterCollectionType_monster3 = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcMonsterCollectionType_monster4", Value = 4)]
        NpcMonsterCollectionType_monster4 = 4,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcMonsterCollectionType_monster5", Value = 5)]
        NpcMonsterCollectionType_monster5 = 5,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcMonsterCollectionType_InfectMonster", Value = 1000)]
        NpcMonsterCollectionType_InfectMonster = 1000,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcMonsterCollectionType_invalid", Value = 10001)]
        NpcMonsterCollectionType_invalid = 10001,

    }
}
