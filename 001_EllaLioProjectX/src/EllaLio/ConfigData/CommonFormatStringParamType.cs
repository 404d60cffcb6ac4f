/*
 * Enumerates the kinds of value that can fill a parameter in a common format string. These range
 * from names of the player, ships, items, quests, guild entries and scenes to plain integers,
 * floats and times. Each member is a protobuf-net enum value whose wire number equals its C#
 * value, running without gaps from 1 to 30. No member is 0 and there is no Max sentinel, so a
 * defaulted field names no parameter kind, and the highest real value, 30, is the only upper
 * bound.
 */
namespace EllaLio.ConfigData
{
    [global::ProtoBuf.ProtoContractAttribute(Name = @"CommonFormatStringParamType")]
    public enum CommonFormatStringParamType
    {
        /// <summary>
        /// Members prefixed Curr are at 1, 2 and 21. The plain-name and full-name forms of the
        /// current player are 2 and 21, so they are not adjacent.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_CurrSolarSystemName", Value = 1)]
        CommonFormatStringParamType_CurrSolarSystemName = 1,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_CurrPlayerName", Value = 2)]
        CommonFormatStringParamType_CurrPlayerName = 2,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_ShipName", Value = 3)]
        CommonFormatStringParamType_ShipName = 3,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_ItemName", Value = 4)]
        CommonFormatStringParamType_ItemName = 4,
        /// <summary>
        /// SolarSystemName at 5 is separate from CurrSolarSystemName at 1 and from the quest-linked
        /// solar system names at 14 and 15.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_SolarSystemName", Value = 5)]
        CommonFormatStringParamType_SolarSystemName = 5,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_EnvCustomString", Value = 6)]
        CommonFormatStringParamType_EnvCustomString = 6,
        /// <summary>
        /// The quest station names take 7 and 8, and the quest solar system names take 14 and 15.
        /// In both pairs the accept member is exactly one below the complete member.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_QuestAcceptStaionName", Value = 7)]
        CommonFormatStringParamType_QuestAcceptStaionName = 7,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_QuestCompleteStationName", Value = 8)]
        CommonFormatStringParamType_QuestCompleteStationName = 8,
        /// <summary>
        /// InterNum at 9 and FloatNum at 10 are the only members whose names mark a plain number
        /// rather than a name. They sit between the quest station names and the NPC names.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_InterNum", Value = 9)]
        CommonFormatStringParamType_InterNum = 9,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_FloatNum", Value = 10)]
        CommonFormatStringParamType_FloatNum = 10,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_GlobalNpcName", Value = 11)]
        CommonFormatStringParamType_GlobalNpcName = 11,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_StationNpcName", Value = 12)]
        CommonFormatStringParamType_StationNpcName = 12,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_ServerStringValue", Value = 13)]
        CommonFormatStringParamType_ServerStringValue = 13,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_QuestAcceptSolarSystemName", Value = 14)]
        CommonFormatStringParamType_QuestAcceptSolarSystemName = 14,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_QuestCompleteSolarSystemName", Value = 15)]
        CommonFormatStringParamType_QuestCompleteSolarSystemName = 15,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_QuestNameByConfigId", Value = 16)]
        CommonFormatStringParamType_QuestNameByConfigId = 16,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_HiredCaptainName", Value = 17)]
        CommonFormatStringParamType_HiredCaptainName = 17,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_SpaceStationName", Value = 18)]
        CommonFormatStringParamType_SpaceStationName = 18,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_SkillName", Value = 19)]
        CommonFormatStringParamType_SkillName = 19,
        /// <summary>
        /// Guild members are spread across 20 (GuildJobName), 24 (GuildActionName), 26
        /// (GuildBuildingName) and 29 (GuildLink), so no single numeric range picks out the guild
        /// kinds.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_GuildJobName", Value = 20)]
        CommonFormatStringParamType_GuildJobName = 20,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_CurrPlayerFullName", Value = 21)]
        CommonFormatStringParamType_CurrPlayerFullName = 21,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_TechName", Value = 22)]
        CommonFormatStringParamType_TechName = 22,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_SignalName", Value = 23)]
        CommonFormatStringParamType_SignalName = 23,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_GuildActionName", Value = 24)]
        CommonFormatStringParamType_GuildActionName = 24,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_Time", Value = 25)]
        CommonFormatStringParamType_Time = 25,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_GuildBuildingName", Value = 26)]
        CommonFormatStringParamType_GuildBuildingName = 26,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_SceneName", Value = 27)]
        CommonFormatStringParamType_SceneName = 27,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_GiftPackageName", Value = 28)]
        CommonFormatStringParamType_GiftPackageName = 28,
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_GuildLink", Value = 29)]
        CommonFormatStringParamType_GuildLink = 29,
        /// <summary>
        /// MonthlyCardName, 30, is the highest member. With no sentinel after it, a range check on
        /// this enum has to use 30 itself as the upper bound.
        /// </summary>
        [global::ProtoBuf.ProtoEnumAttribute(Name = @"CommonFormatStringParamType_MonthlyCardName", Value = 30)]
        CommonFormatStringParamType_MonthlyCardName = 30
    }
}
