/*
 * Names planet kinds as protobuf-net enum values: 0 is Invalid, and the nine kinds run 1 to 9
 * without gaps. Each attribute repeats its member's number, so stored and C# values agree.
 */
using UnityEngine;



using ProtoBuf;

namespace EllaLio
{
	namespace ConfigData
	{

		[ProtoBuf.ProtoContract(Name = "GEPlanetType")] 
		public enum GEPlanetType : int
		{
			[ProtoBuf.ProtoEnum(Name = "GEPlanetType_Invalid", Value = 0)]
			GEPlanetType_Invalid = 0, 
			[ProtoBuf.ProtoEnum(Name = "GEPlanetType_LavaPlanet", Value = 1)]
			GEPlanetType_LavaPlanet = 1, 
			[ProtoBuf.ProtoEnum(Name = "GEPlanetType_StormPlanet", Value = 2)]
			GEPlanetType_StormPlanet = 2, 
			[ProtoBuf.ProtoEnum(Name = "GEPlanetType_EarthPlanet", Value = 3)]
			GEPlanetType_EarthPlanet = 3, 
			[ProtoBuf.ProtoEnum(Name = "GEPlanetType_DesertPlanet", Value = 4)]
			GEPlanetType_DesertPlanet = 4, 
			[ProtoBuf.ProtoEnum(Name = "GEPlanetType_OceanPlanet", Value = 5)]
			GEPlanetType_OceanPlanet = 5, 
			[ProtoBuf.ProtoEnum(Name = "GEPlanetType_GasPlanet", Value = 6)]
			GEPlanetType_GasPlanet = 6, 
			[ProtoBuf.ProtoEnum(Name = "GEPlanetType_FrozenPlanet", Value = 7)]
			GEPlanetType_FrozenPlanet = 7, 
			/// <summary>
			/// NearSunRockPlanet (8) and FarSunRockPlanet (9) are adjacent, so a check for either
			/// of the two is value 8 or value 9.
			/// </summary>
			[ProtoBuf.ProtoEnum(Name = "GEPlanetType_NearSunRockPlanet", Value = 8)]
			GEPlanetType_NearSunRockPlanet = 8, 
			[ProtoBuf.ProtoEnum(Name = "GEPlanetType_FarSunRockPlanet", Value = 9)]
			GEPlanetType_FarSunRockPlanet = 9, 
		}
	}
}
