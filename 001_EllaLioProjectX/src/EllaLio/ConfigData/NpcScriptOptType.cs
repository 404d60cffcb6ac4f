/*
 * Declares the protobuf-net enum of options in an NPC dialog script, numbered 1 to 7 from
 * NexDialog to PlayerChoiceC, with no member at 0.
 */
namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = "NpcScriptOptType")]
    public enum NpcScriptOptType
    {
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcScriptOptType_NexDialog", Value = 1)]
        NpcScriptOptType_NexDialog = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcScriptOptType_Close", Value = 2)]
        NpcScriptOptType_Close = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcScriptOptType_Confirm2Server", Value = 3)]
        NpcScriptOptType_Confirm2Server = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcScriptOptType_StartDialog", Value = 4)]
        NpcScriptOptType_StartDialog = 4,
        /// <summary>
        /// PlayerChoiceA, B and C take the consecutive values 5, 6 and 7, so a choice's offset from
        /// PlayerChoiceA (0 to 2) is its value minus 5.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcScriptOptType_PlayerChoiceA", Value = 5)]
        NpcScriptOptType_PlayerChoiceA = 5,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcScriptOptType_PlayerChoiceB", Value = 6)]
        NpcScriptOptType_PlayerChoiceB = 6,
        [ProtoBuf.ProtoEnumAttribute(Name = "NpcScriptOptType_PlayerChoiceC", Value = 7)]
        NpcScriptOptType_PlayerChoiceC = 7,

    }
}
