/*
 * Names the kinds of feats book as protobuf-net enum values. NONE is 0, so an unset field or a
 * default value reads as no kind, and the four real kinds run 1 to 4.
 */
using UnityEngine;



using ProtoBuf;

namespace EllaLio
{
	namespace ConfigData
	{

		[ProtoBuf.ProtoContract(Name = "FeatsBookType")] 
		public enum FeatsBookType : int
		{
			[ProtoBuf.ProtoEnum(Name = "FeatsBookType_NONE", Value = 0)]
			FeatsBookType_NONE = 0, 
			[ProtoBuf.ProtoEnum(Name = "FeatsBookType_Fight", Value = 1)]
			FeatsBookType_Fight = 1, 
			[ProtoBuf.ProtoEnum(Name = "FeatsBookType_Produce", Value = 2)]
			FeatsBookType_Produce = 2, 
			[ProtoBuf.ProtoEnum(Name = "FeatsBookType_Tech", Value = 3)]
			FeatsBookType_Tech = 3, 
			[ProtoBuf.ProtoEnum(Name = "FeatsBookType_Delegate", Value = 4)]
			FeatsBookType_Delegate = 4, 
		}
	}
}
