/*
 * Declares three protobuf-net enums: ItemObtainSourceType for where an item came from, InputType
 * for which kind of name or code an input holds, and LanguageType for a language. Every member has
 * a ProtoEnum attribute whose Name equals the C# member name and whose Value equals its C# value,
 * so the serialized form and the code agree. Each enum numbers its members from 1 upward without
 * gaps. ItemObtainSourceType and LanguageType end with a _Max member, while InputType ends with
 * InputType_Invalid.
 */
using ProtoBuf;

namespace EllaLio.ConfigData
{
        /// <summary>
        /// The contract Name is set explicitly so generated schemas keep this name. On the wire
        /// protobuf writes only the numeric value, so stored and transmitted data depends on the
        /// Value numbers below, not on the names.
        /// </summary>
        [ProtoContract(Name = @"ItemObtainSourceType")]
        public enum ItemObtainSourceType
        {

            /// <summary>
            /// Values start at 1 and no member is 0, the default of any C# enum variable, so a
            /// field left unassigned holds 0 and matches no named source.
            /// </summary>
            [ProtoEnum(Name = @"ItemObtainSourceType_Production", Value = 1)]
            ItemObtainSourceType_Production = 1,

            [ProtoEnum(Name = @"ItemObtainSourceType_Auction", Value = 2)]
            ItemObtainSourceType_Auction = 2,

            [ProtoEnum(Name = @"ItemObtainSourceType_NPCShop", Value = 3)]
            ItemObtainSourceType_NPCShop = 3,

            [ProtoEnum(Name = @"ItemObtainSourceType_Recharge", Value = 4)]
            ItemObtainSourceType_Recharge = 4,

            [ProtoEnum(Name = @"ItemObtainSourceType_Mall", Value = 5)]
            ItemObtainSourceType_Mall = 5,

            [ProtoEnum(Name = @"ItemObtainSourceType_Special1", Value = 6)]
            ItemObtainSourceType_Special1 = 6,

            [ProtoEnum(Name = @"ItemObtainSourceType_Special2", Value = 7)]
            ItemObtainSourceType_Special2 = 7,

            [ProtoEnum(Name = @"ItemObtainSourceType_Special3", Value = 8)]
            ItemObtainSourceType_Special3 = 8,

            [ProtoEnum(Name = @"ItemObtainSourceType_Crack", Value = 9)]
            ItemObtainSourceType_Crack = 9,

            [ProtoEnum(Name = @"ItemObtainSourceType_InfectMisson", Value = 10)]
            ItemObtainSourceType_InfectMisson = 10,

            [ProtoEnum(Name = @"ItemObtainSourceType_FreeQuest", Value = 11)]
            ItemObtainSourceType_FreeQuest = 11,

            [ProtoEnum(Name = @"ItemObtainSourceType_DelegateMisson", Value = 12)]
            ItemObtainSourceType_DelegateMisson = 12,

            [ProtoEnum(Name = @"ItemObtainSourceType_DelegateMisson_Fight", Value = 13)]
            ItemObtainSourceType_DelegateMisson_Fight = 13,

            [ProtoEnum(Name = @"ItemObtainSourceType_FreeSignal_Engineer", Value = 14)]
            ItemObtainSourceType_FreeSignal_Engineer = 14,

            [ProtoEnum(Name = @"ItemObtainSourceType_FreeSignal_Scientist", Value = 15)]
            ItemObtainSourceType_FreeSignal_Scientist = 15,

            [ProtoEnum(Name = @"ItemObtainSourceType_FreeSignal_Soldier", Value = 16)]
            ItemObtainSourceType_FreeSignal_Soldier = 16,

            [ProtoEnum(Name = @"ItemObtainSourceType_FreeSignal_Explorer", Value = 17)]
            ItemObtainSourceType_FreeSignal_Explorer = 17,

            [ProtoEnum(Name = @"ItemObtainSourceType_GuildProduction", Value = 18)]
            ItemObtainSourceType_GuildProduction = 18,

            [ProtoEnum(Name = @"ItemObtainSourceType_GuildAction", Value = 19)]
            ItemObtainSourceType_GuildAction = 19,

            [ProtoEnum(Name = @"ItemObtainSourceType_BlackMarket_Personal", Value = 20)]
            ItemObtainSourceType_BlackMarket_Personal = 20,

            [ProtoEnum(Name = @"ItemObtainSourceType_BlackMarket_Guild", Value = 21)]
            ItemObtainSourceType_BlackMarket_Guild = 21,

            [ProtoEnum(Name = @"ItemObtainSourceType_ScienceExplore", Value = 22)]
            ItemObtainSourceType_ScienceExplore = 22,

            [ProtoEnum(Name = @"ItemObtainSourceType_SpaceSignal", Value = 23)]
            ItemObtainSourceType_SpaceSignal = 23,

            [ProtoEnum(Name = @"ItemObtainSourceType_GuildGalaNpcShop", Value = 24)]
            ItemObtainSourceType_GuildGalaNpcShop = 24,

            [ProtoEnum(Name = @"ItemObtainSourceType_PanGalaNpcShop", Value = 25)]
            ItemObtainSourceType_PanGalaNpcShop = 25,

            [ProtoEnum(Name = @"ItemObtainSourceType_FactionNpcShop", Value = 26)]
            ItemObtainSourceType_FactionNpcShop = 26,

            [ProtoEnum(Name = @"ItemObtainSourceType_GuildMiningStation", Value = 27)]
            ItemObtainSourceType_GuildMiningStation = 27,

            [ProtoEnum(Name = @"ItemObtainSourceType_GuildTradePort", Value = 28)]
            ItemObtainSourceType_GuildTradePort = 28,

            /// <summary>
            /// Max is 29, one above the last real source (GuildTradePort = 28), so a loop from 1
            /// while value &lt; Max visits all 28 sources. A new source needs a value below Max,
            /// which means moving Max up and changing its wire value.
            /// </summary>
            [ProtoEnum(Name = @"ItemObtainSourceType_Max", Value = 29)]
            ItemObtainSourceType_Max = 29,
        }

        /// <summary>
        /// Unlike the other two enums, this one has no _Max member; its last entry is
        /// InputType_Invalid = 8.
        /// </summary>
        [ProtoContract(Name = @"InputType")]
        public enum InputType
        {

            [ProtoEnum(Name = @"InputType_CharacterName", Value = 1)]
            InputType_CharacterName = 1,

            [ProtoEnum(Name = @"InputType_ShipTempleteName", Value = 2)]
            InputType_ShipTempleteName = 2,

            [ProtoEnum(Name = @"InputType_ShipName", Value = 3)]
            InputType_ShipName = 3,

            [ProtoEnum(Name = @"InputType_GuildFleetName", Value = 4)]
            InputType_GuildFleetName = 4,

            [ProtoEnum(Name = @"InputType_GuildName", Value = 5)]
            InputType_GuildName = 5,

            [ProtoEnum(Name = @"InputType_GuildCode", Value = 6)]
            InputType_GuildCode = 6,

            [ProtoEnum(Name = @"InputType_AllianceName", Value = 7)]
            InputType_AllianceName = 7,

            /// <summary>
            /// Invalid is 8 rather than 0, so an unassigned InputType (0) is neither a valid kind
            /// nor Invalid, and a check for Invalid alone will not catch it.
            /// </summary>
            [ProtoEnum(Name = @"InputType_Invalid", Value = 8)]
            InputType_Invalid = 8,
        }

        [ProtoContract(Name = @"LanguageType")]
        public enum LanguageType
        {

            [ProtoEnum(Name = @"LanguageType_Base", Value = 1)]
            LanguageType_Base = 1,

            [ProtoEnum(Name = @"LanguageType_English", Value = 2)]
            LanguageType_English = 2,

            [ProtoEnum(Name = @"LanguageType_Chinese", Value = 3)]
            LanguageType_Chinese = 3,

            [ProtoEnum(Name = @"LanguageType_Russian", Value = 4)]
            LanguageType_Russian = 4,

            [ProtoEnum(Name = @"LanguageType_Janpanese", Value = 5)]
            LanguageType_Janpanese = 5,

            [ProtoEnum(Name = @"LanguageType_French", Value = 6)]
            LanguageType_French = 6,

            [ProtoEnum(Name = @"LanguageType_German", Value = 7)]
            LanguageType_German = 7,

            [ProtoEnum(Name = @"LanguageType_Portuguese", Value = 8)]
            LanguageType_Portuguese = 8,

            [ProtoEnum(Name = @"LanguageType_Spanish", Value = 9)]
            LanguageType_Spanish = 9,

            [ProtoEnum(Name = @"LanguageType_TaiWan", Value = 10)]
            LanguageType_TaiWan = 10,

            /// <summary>
            /// Max is 11, one above LanguageType_TaiWan = 10, so the ten real languages are exactly
            /// the values a range check of 1 &lt;= value &lt; Max accepts.
            /// </summary>
            [ProtoEnum(Name = @"LanguageType_Max", Value = 11)]
            LanguageType_Max = 11,
        }

}
