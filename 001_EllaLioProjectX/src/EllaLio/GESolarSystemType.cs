/*
 * Tells a common solar system (1) from a wormhole one (2) as protobuf-net enum values, with 0 as
 * Invalid so an unset or default value names neither.
 */
using UnityEngine;



using ProtoBuf;

namespace EllaLio
{
	namespace ConfigData
	{

		[ProtoBuf.ProtoContract(Name = "GESolarSystemType")] 
		public enum GESolarSystemType : int
		{
			[ProtoBuf.ProtoEnum(Name = "GESolarSystemType_Invalid", Value = 0)]
			GESolarSystemType_Invalid = 0, 
			[ProtoBuf.ProtoEnum(Name = "GESolarSystemType_CommonSolarSytem", Value = 1)]
			GESolarSystemType_CommonSolarSytem = 1, 
			[ProtoBuf.ProtoEnum(Name = "GESolarSystemType_WormHoleSolarSystem", Value = 2)]
			GESolarSystemType_WormHoleSolarSystem = 2, 
		}
	}
}
