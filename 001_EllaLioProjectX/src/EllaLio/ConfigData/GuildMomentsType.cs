/*
 * Numbers the seven kinds of guild moment, Admin through Battle, from 1 to 7, and tags them for
 * protobuf-net with the wire value equal to the C# value.
 */
namespace EllaLio.ConfigData
{
	[global::ProtoBuf.ProtoContractAttribute(Name = @"GuildMomentsType")]
	public enum GuildMomentsType
	{
		/// <summary>
		/// The list starts at 1. An unset field of this type holds 0, which names no moment kind,
		/// and no Max member follows Battle at 7.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildMomentsType_Admin", Value = 1)]
		GuildMomentsType_Admin = 1,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildMomentsType_Donate", Value = 2)]
		GuildMomentsType_Donate = 2,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildMomentsType_Action", Value = 3)]
		GuildMomentsType_Action = 3,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildMomentsType_Trade", Value = 4)]
		GuildMomentsType_Trade = 4,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildMomentsType_Produce", Value = 5)]
		GuildMomentsType_Produce = 5,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildMomentsType_Development", Value = 6)]
		GuildMomentsType_Development = 6,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildMomentsType_Battle", Value = 7)]
		GuildMomentsType_Battle = 7,
	}
}
