/*
 * Declares the protobuf-net enum for the three kinds of NPC captain feats, numbered 1 to 3, so a
 * default value of 0 matches none of them.
 */
namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = "NpcCaptainFeatsType")]
    public enum NpcCaptainFeatsType
    {
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcCaptainFeatsType_PassiveSkill", Value = 1)]
        NpcCaptainFeatsType_PassiveSkill = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcCaptainFeatsType_Ship", Value = 2)]
        NpcCaptainFeatsType_Ship = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcCaptainFeatsType_BuffForPlayer", Value = 3)]
        NpcCaptainFeatsType_BuffForPlayer = 3,

    }
}
