/*
 * Numbers the kinds of equipment as protobuf-net enum values, so config tables and messages carry
 * a kind as a plain int. Each ProtoEnum attribute repeats its member's own number, so the value on
 * the wire and the value in C# are the same, and renumbering a member changes how already stored
 * data reads. The kinds run without a gap from 1 to 47, with 0 and 48 as the two bounds around
 * them.
 */
using UnityEngine;



using ProtoBuf;

namespace EllaLio
{
	namespace ConfigData
	{

		/// <summary>
		/// The contract name is the type name itself, and the int base type matches protobuf enum
		/// fields, which are 32-bit integers.
		/// </summary>
		[ProtoBuf.ProtoContract(Name = "EquipType")] 
		public enum EquipType : int
		{
			/// <summary>
			/// Real kinds start at 1; 0 is the default(EquipType) a cleared launch process holds,
			/// and names no kind. (Value chosen: no data gives it, 0 is the one free below 1.)
			/// </summary>
			[ProtoBuf.ProtoEnum(Name = "EquipType_Invalid", Value = 0)]
			EquipType_Invalid = 0, 
			/// <summary>
			/// Booster is the lowest real kind, so a check for a valid kind is value &gt;= 1 and
			/// value &lt; 48, which rejects both 0 and Max. Example: 5 passes, while 0 and 48 fail.
			/// </summary>
			[ProtoBuf.ProtoEnum(Name = "EquipType_Booster", Value = 1)]
			EquipType_Booster = 1, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_BlinkExecutor", Value = 2)]
			EquipType_BlinkExecutor = 2, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_ShieldRepairer", Value = 3)]
			EquipType_ShieldRepairer = 3, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_ShieldDisturber", Value = 4)]
			EquipType_ShieldDisturber = 4, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_RangeDisturber", Value = 5)]
			EquipType_RangeDisturber = 5, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_WeaponDisturber", Value = 6)]
			EquipType_WeaponDisturber = 6, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_SpeedReducer", Value = 7)]
			EquipType_SpeedReducer = 7, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_EnergyDec", Value = 8)]
			EquipType_EnergyDec = 8, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_ExtraEnergyPackage", Value = 9)]
			EquipType_ExtraEnergyPackage = 9, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_RemoteShieldRepairer", Value = 10)]
			EquipType_RemoteShieldRepairer = 10, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_RemoteEnergyRepairer", Value = 11)]
			EquipType_RemoteEnergyRepairer = 11, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_TeamAtkAsst", Value = 12)]
			EquipType_TeamAtkAsst = 12, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_TeamDefAsst", Value = 13)]
			EquipType_TeamDefAsst = 13, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_TeamElecAsst", Value = 14)]
			EquipType_TeamElecAsst = 14, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_TeamMovAsst", Value = 15)]
			EquipType_TeamMovAsst = 15, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_Invisibility", Value = 16)]
			EquipType_Invisibility = 16, 
			/// <summary>
			/// From here the names carry the prefixes Self, Team, Remote and SpaceSignal, but the
			/// numbers are not grouped by prefix: Team entries sit at 12 to 15 and again at 34 to
			/// 44, Remote at 10, 11 and 27 to 33, and Self at 17 to 19 and 22 to 26. No numeric
			/// range selects one prefix, so such a group has to be listed member by member.
			/// </summary>
			[ProtoBuf.ProtoEnum(Name = "EquipType_SelfWeaponModule", Value = 17)]
			EquipType_SelfWeaponModule = 17, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_SelfRangeModule", Value = 18)]
			EquipType_SelfRangeModule = 18, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_SelfDefModule", Value = 19)]
			EquipType_SelfDefModule = 19, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_BlinkBlocker", Value = 20)]
			EquipType_BlinkBlocker = 20, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_ShieldCreator", Value = 21)]
			EquipType_ShieldCreator = 21, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_SelfAtkAsst", Value = 22)]
			EquipType_SelfAtkAsst = 22, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_SelfRangeAsst", Value = 23)]
			EquipType_SelfRangeAsst = 23, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_SelfCritAsst", Value = 24)]
			EquipType_SelfCritAsst = 24, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_SelfAccuracyAsst", Value = 25)]
			EquipType_SelfAccuracyAsst = 25, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_SelfDefAsst", Value = 26)]
			EquipType_SelfDefAsst = 26, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_RemoteDefAsst", Value = 27)]
			EquipType_RemoteDefAsst = 27, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_RemoteMovAsst", Value = 28)]
			EquipType_RemoteMovAsst = 28, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_RemoteAtkDisturber", Value = 29)]
			EquipType_RemoteAtkDisturber = 29, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_RemoteAccuracyDisturber", Value = 30)]
			EquipType_RemoteAccuracyDisturber = 30, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_RemoteSignalDisturber", Value = 31)]
			EquipType_RemoteSignalDisturber = 31, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_RemoteDefDisturber", Value = 32)]
			EquipType_RemoteDefDisturber = 32, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_RemoteMovDisturber", Value = 33)]
			EquipType_RemoteMovDisturber = 33, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_TeamRangeAsst", Value = 34)]
			EquipType_TeamRangeAsst = 34, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_TeamCritAsst", Value = 35)]
			EquipType_TeamCritAsst = 35, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_TeamAccuracyAsst", Value = 36)]
			EquipType_TeamAccuracyAsst = 36, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_TeamAtkDisturber", Value = 37)]
			EquipType_TeamAtkDisturber = 37, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_TeamRangeDisturber", Value = 38)]
			EquipType_TeamRangeDisturber = 38, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_TeamAccuracyDisturber", Value = 39)]
			EquipType_TeamAccuracyDisturber = 39, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_TeamSignalDisturber", Value = 40)]
			EquipType_TeamSignalDisturber = 40, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_TeamDefDisturber", Value = 41)]
			EquipType_TeamDefDisturber = 41, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_TeamMovDisturber", Value = 42)]
			EquipType_TeamMovDisturber = 42, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_TeamEnergyDec", Value = 43)]
			EquipType_TeamEnergyDec = 43, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_TeamBlinkBlocker", Value = 44)]
			EquipType_TeamBlinkBlocker = 44, 
			/// <summary>
			/// The three SpaceSignal scanners are the last real kinds, 45 to 47. A new kind would
			/// take 48, and Max would have to move past it to stay an upper bound.
			/// </summary>
			[ProtoBuf.ProtoEnum(Name = "EquipType_SpaceSignalGravityScanner", Value = 45)]
			EquipType_SpaceSignalGravityScanner = 45, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_SpaceSignalMicroWaveScanner", Value = 46)]
			EquipType_SpaceSignalMicroWaveScanner = 46, 
			[ProtoBuf.ProtoEnum(Name = "EquipType_SpaceSignalRadiationScanner", Value = 47)]
			EquipType_SpaceSignalRadiationScanner = 47, 
			/// <summary>
			/// Max equals the last real kind plus one (47 + 1 = 48). Because 0 is not a kind, it is
			/// both the exclusive upper bound and one more than the count of 47 kinds. An array
			/// indexed directly by kind needs length 48 to reach index 47.
			/// </summary>
			[ProtoBuf.ProtoEnum(Name = "EquipType_Max", Value = 48)]
			EquipType_Max = 48, 
		}
	}
}
