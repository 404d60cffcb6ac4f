/*
 * Numbers the kinds of guild building for protobuf-net, with the wire value equal to the C# value.
 * The real buildings run from 1 to 12, between None at 0 and Max at 13. An alias at the end gives
 * value 0 a second, shorter name.
 */
namespace EllaLio.ConfigData
{
	[global::ProtoBuf.ProtoContractAttribute(Name = @"GuildBuildingType")]
	public enum GuildBuildingType
	{
		/// <summary>
		/// GuildBuildingType_None and the None alias below share 0. Enum.ToString on a value with
		/// two names may return either one, so code should compare values, not the strings they
		/// print as.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBuildingType_None", Value = 0)]
		GuildBuildingType_None = 0,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBuildingType_GuildHQ", Value = 1)]
		GuildBuildingType_GuildHQ = 1,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBuildingType_GuildMiningStation", Value = 2)]
		GuildBuildingType_GuildMiningStation = 2,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBuildingType_GuildFactroy", Value = 3)]
		GuildBuildingType_GuildFactroy = 3,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBuildingType_GuildSentry", Value = 4)]
		GuildBuildingType_GuildSentry = 4,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBuildingType_BuildingShieldDestabiliser", Value = 5)]
		GuildBuildingType_BuildingShieldDestabiliser = 5,

		/// <summary>
		/// The three numbered stabiliser members take the consecutive values 6, 7 and 8, so each
		/// one's digit is its value minus 5, e.g. 8 minus 5 gives 3.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBuildingType_ControllShieldStabiliser1", Value = 6)]
		GuildBuildingType_ControllShieldStabiliser1 = 6,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBuildingType_ControllShieldStabiliser2", Value = 7)]
		GuildBuildingType_ControllShieldStabiliser2 = 7,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBuildingType_ControllShieldStabiliser3", Value = 8)]
		GuildBuildingType_ControllShieldStabiliser3 = 8,

		/// <summary>
		/// The hangar, at 9, comes after the three stabilisers, so values 6 to 8 form one unbroken
		/// run of stabiliser members.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBuildingType_GuildFlagShipHangar", Value = 9)]
		GuildBuildingType_GuildFlagShipHangar = 9,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBuildingType_GuildTradePort", Value = 10)]
		GuildBuildingType_GuildTradePort = 10,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBuildingType_GuildTeleportStation", Value = 11)]
		GuildBuildingType_GuildTeleportStation = 11,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBuildingType_GuildAntiTeleportStation", Value = 12)]
		GuildBuildingType_GuildAntiTeleportStation = 12,

		/// <summary>
		/// Max, 13, is one past GuildAntiTeleportStation at 12. It carries a wire name like the
		/// other members, so it can travel as a value even though it only marks the end of the
		/// list.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBuildingType_Max", Value = 13)]
		GuildBuildingType_Max = 13,

		// Other names callers use for the members above.
		None = GuildBuildingType_None,
	}
}
