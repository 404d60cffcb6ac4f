/*
 * Numbers guild jobs for protobuf-net, from Leader at 1 to Default at 8, with None at 0 and Max at
 * 9; each wire number equals the C# value.
 */
namespace EllaLio.ConfigData
{
	[global::ProtoBuf.ProtoContractAttribute(Name = @"GuildJobType")]
	public enum GuildJobType
	{
		/// <summary>
		/// None, at 0, is what an unset field of this type holds.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildJobType_None", Value = 0)]
		GuildJobType_None = 0,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildJobType_Leader", Value = 1)]
		GuildJobType_Leader = 1,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildJobType_Manager", Value = 2)]
		GuildJobType_Manager = 2,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildJobType_HROfficer", Value = 3)]
		GuildJobType_HROfficer = 3,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildJobType_SupportOfficer", Value = 4)]
		GuildJobType_SupportOfficer = 4,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildJobType_DiplomatOfficer", Value = 5)]
		GuildJobType_DiplomatOfficer = 5,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildJobType_FleetOfficer", Value = 6)]
		GuildJobType_FleetOfficer = 6,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildJobType_FlagShipDriver", Value = 7)]
		GuildJobType_FlagShipDriver = 7,

		/// <summary>
		/// Default is a job value in its own right, 8, and is distinct from None at 0.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildJobType_Default", Value = 8)]
		GuildJobType_Default = 8,

		/// <summary>
		/// Max, 9, is one past Default, so real jobs run from 1 to 8.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildJobType_Max", Value = 9)]
		GuildJobType_Max = 9,
	}
}
