/*
 * Grades atmosphere density as protobuf-net enum values: 0 is Invalid, and 1 to 4 rise from
 * ZeroDensity to HighDensity in the order of their names. A higher number is a denser grade, so
 * grades compare as ints.
 */
using UnityEngine;



using ProtoBuf;

namespace EllaLio
{
	namespace ConfigData
	{

		[ProtoBuf.ProtoContract(Name = "GEAtmosphereDensity")] 
		public enum GEAtmosphereDensity : int
		{
			[ProtoBuf.ProtoEnum(Name = "GEAtmosphereDensity_Invalid", Value = 0)]
			GEAtmosphereDensity_Invalid = 0, 
			[ProtoBuf.ProtoEnum(Name = "GEAtmosphereDensity_ZeroDensity", Value = 1)]
			GEAtmosphereDensity_ZeroDensity = 1, 
			[ProtoBuf.ProtoEnum(Name = "GEAtmosphereDensity_LowDensity", Value = 2)]
			GEAtmosphereDensity_LowDensity = 2, 
			[ProtoBuf.ProtoEnum(Name = "GEAtmosphereDensity_NormalDensity", Value = 3)]
			GEAtmosphereDensity_NormalDensity = 3, 
			[ProtoBuf.ProtoEnum(Name = "GEAtmosphereDensity_HighDensity", Value = 4)]
			GEAtmosphereDensity_HighDensity = 4, 
		}
	}
}
