/*
 * Lists the brush kinds as protobuf-net enum values, 0 to 17 with no gaps, with each attribute
 * repeating its member's number.
 */
using UnityEngine;



using ProtoBuf;

namespace EllaLio
{
	namespace ConfigData
	{

		[ProtoBuf.ProtoContract(Name = "GEBrushType")] 
		public enum GEBrushType : int
		{
			[ProtoBuf.ProtoEnum(Name = "GEBrushType_Invalid", Value = 0)]
			GEBrushType_Invalid = 0, 
			/// <summary>
			/// Invalid (0) and None (1) are separate members. 0 is what an unset or default value
			/// holds, while None is a value that stored data can name on purpose, so code testing
			/// for "no brush" has to decide which of the two it means.
			/// </summary>
			[ProtoBuf.ProtoEnum(Name = "GEBrushType_None", Value = 1)]
			GEBrushType_None = 1, 
			[ProtoBuf.ProtoEnum(Name = "GEBrushType_SecurityLevel", Value = 2)]
			GEBrushType_SecurityLevel = 2, 
			[ProtoBuf.ProtoEnum(Name = "GEBrushType_MiningVitality", Value = 3)]
			GEBrushType_MiningVitality = 3, 
			[ProtoBuf.ProtoEnum(Name = "GEBrushType_PiratesVitality", Value = 4)]
			GEBrushType_PiratesVitality = 4, 
			[ProtoBuf.ProtoEnum(Name = "GEBrushType_CommercialVitality", Value = 5)]
			GEBrushType_CommercialVitality = 5, 
			[ProtoBuf.ProtoEnum(Name = "GEBrushType_ExplodedShipCount", Value = 6)]
			GEBrushType_ExplodedShipCount = 6, 
			[ProtoBuf.ProtoEnum(Name = "GEBrushType_PlayerSovereign", Value = 7)]
			GEBrushType_PlayerSovereign = 7, 
			[ProtoBuf.ProtoEnum(Name = "GEBrushType_NpcSovereign", Value = 8)]
			GEBrushType_NpcSovereign = 8, 
			[ProtoBuf.ProtoEnum(Name = "GEBrushType_Sovereign", Value = 9)]
			GEBrushType_Sovereign = 9, 
			[ProtoBuf.ProtoEnum(Name = "GEBrushType_WormHoleDistribution", Value = 10)]
			GEBrushType_WormHoleDistribution = 10, 
			[ProtoBuf.ProtoEnum(Name = "GEBrushType_RareWormHoleDistribution", Value = 11)]
			GEBrushType_RareWormHoleDistribution = 11, 
			[ProtoBuf.ProtoEnum(Name = "GEBrushType_InfectProgress", Value = 12)]
			GEBrushType_InfectProgress = 12, 
			[ProtoBuf.ProtoEnum(Name = "GEBrushType_MineralTypeDistribution", Value = 13)]
			GEBrushType_MineralTypeDistribution = 13, 
			[ProtoBuf.ProtoEnum(Name = "GEBrushType_SignalLevel", Value = 14)]
			GEBrushType_SignalLevel = 14, 
			[ProtoBuf.ProtoEnum(Name = "GEBrushType_QuestPoolCount", Value = 15)]
			GEBrushType_QuestPoolCount = 15, 
			[ProtoBuf.ProtoEnum(Name = "GEBrushType_GuildBattleState", Value = 16)]
			GEBrushType_GuildBattleState = 16, 
			/// <summary>
			/// AllianceSovereign is 17, at the end of the list, not next to PlayerSovereign (7),
			/// NpcSovereign (8) and Sovereign (9). Stored data keeps these numbers, so a new brush
			/// goes after 17 rather than between existing entries.
			/// </summary>
			[ProtoBuf.ProtoEnum(Name = "GEBrushType_AllianceSovereign", Value = 17)]
			GEBrushType_AllianceSovereign = 17, 
		}
	}
}
