/*
 * Numbers the three fleet posts from 0, which makes Commander the default value. Max = 3 equals
 * the count of posts, so a table indexed by position needs length 3 and a loop over posts runs
 * while i < Max.
 */
using UnityEngine;



using ProtoBuf;

namespace EllaLio
{
	namespace ConfigData
	{

		[ProtoBuf.ProtoContract(Name = "FleetPosition")] 
		public enum FleetPosition : int
		{
			[ProtoBuf.ProtoEnum(Name = "FleetPosition_Commander", Value = 0)]
			FleetPosition_Commander = 0, 
			[ProtoBuf.ProtoEnum(Name = "FleetPosition_Navigator", Value = 1)]
			FleetPosition_Navigator = 1, 
			[ProtoBuf.ProtoEnum(Name = "FleetPosition_FireController", Value = 2)]
			FleetPosition_FireController = 2, 
			[ProtoBuf.ProtoEnum(Name = "FleetPosition_Max", Value = 3)]
			FleetPosition_Max = 3, 
		}
	}
}
