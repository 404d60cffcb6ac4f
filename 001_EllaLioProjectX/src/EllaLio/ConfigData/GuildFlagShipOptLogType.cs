/*
 * Numbers the kinds of flagship operation log entry from 1 to 10, tagged for protobuf-net so that
 * each wire number matches the C# value. Paired operations sit side by side: unpack and pack at 1
 * and 2, leave and return hangar at 7 and 8.
 */
namespace EllaLio.ConfigData
{
	[global::ProtoBuf.ProtoContractAttribute(Name = @"GuildFlagShipOptLogType")]
	public enum GuildFlagShipOptLogType
	{
		/// <summary>
		/// No member is 0, so an unset field of this type holds a value outside the list.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildFlagShipOptLogType_UnpackShip", Value = 1)]
		GuildFlagShipOptLogType_UnpackShip = 1,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildFlagShipOptLogType_PackShip", Value = 2)]
		GuildFlagShipOptLogType_PackShip = 2,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildFlagShipOptLogType_SupplementFuel", Value = 3)]
		GuildFlagShipOptLogType_SupplementFuel = 3,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildFlagShipOptLogType_CaptainRegister", Value = 4)]
		GuildFlagShipOptLogType_CaptainRegister = 4,

		/// <summary>
		/// Unregistering is split in two by its ForSelf and ForOther suffixes, at 5 and 6, right
		/// after registering at 4.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildFlagShipOptLogType_CaptainUnregisterForSelf", Value = 5)]
		GuildFlagShipOptLogType_CaptainUnregisterForSelf = 5,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildFlagShipOptLogType_CaptainUnregisterForOther", Value = 6)]
		GuildFlagShipOptLogType_CaptainUnregisterForOther = 6,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildFlagShipOptLogType_LeaveHangar", Value = 7)]
		GuildFlagShipOptLogType_LeaveHangar = 7,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildFlagShipOptLogType_ReturnHangar", Value = 8)]
		GuildFlagShipOptLogType_ReturnHangar = 8,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildFlagShipOptLogType_FlagShipDestroyed", Value = 9)]
		GuildFlagShipOptLogType_FlagShipDestroyed = 9,

		/// <summary>
		/// HangarDestroyed, at 10, is the highest value, and no Max member follows it.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildFlagShipOptLogType_HangarDestroyed", Value = 10)]
		GuildFlagShipOptLogType_HangarDestroyed = 10,
	}
}
