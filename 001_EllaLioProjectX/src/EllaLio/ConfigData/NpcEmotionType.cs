/*
 * Declares the protobuf-net enum of NPC emotions. Default sits at 0, so a field of this type left
 * at its default reads as Default, while Calm, Smile, Excite and Melancholy take 1 to 4.
 */
namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = "NpcEmotionType")]
    public enum NpcEmotionType
    {
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcEmotionType_Default", Value = 0)]
        NpcEmotionType_Default = 0,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcEmotionType_Calm", Value = 1)]
        NpcEmotionType_Calm = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcEmotionType_Smile", Value = 2)]
        NpcEmotionType_Smile = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcEmotionType_Excite", Value = 3)]
        NpcEmotionType_Excite = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcEmotionType_Melancholy", Value = 4)]
        NpcEmotionType_Melancholy = 4,

    }
}
