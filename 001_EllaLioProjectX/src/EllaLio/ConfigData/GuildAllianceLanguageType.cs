/*
 * Names the languages a guild alliance can be tagged with, and fixes each member's wire name and
 * number for protobuf-net. Every Value in a ProtoEnum attribute equals the member's C# value, so a
 * number read off the wire is the same number the code compares against.
 */
namespace EllaLio.ConfigData
{
	[global::ProtoBuf.ProtoContractAttribute(Name = @"GuildAllianceLanguageType")]
	public enum GuildAllianceLanguageType
	{
		/// <summary>
		/// Zero is what an unset field of this type holds, so a language never chosen reads as
		/// Invalid, not as English.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildAllianceLanguageType_Invalid", Value = 0)]
		GuildAllianceLanguageType_Invalid = 0,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildAllianceLanguageType_English", Value = 1)]
		GuildAllianceLanguageType_English = 1,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildAllianceLanguageType_Chinese", Value = 2)]
		GuildAllianceLanguageType_Chinese = 2,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildAllianceLanguageType_Russian", Value = 3)]
		GuildAllianceLanguageType_Russian = 3,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildAllianceLanguageType_Janpanese", Value = 4)]
		GuildAllianceLanguageType_Janpanese = 4,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildAllianceLanguageType_French", Value = 5)]
		GuildAllianceLanguageType_French = 5,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildAllianceLanguageType_German", Value = 6)]
		GuildAllianceLanguageType_German = 6,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildAllianceLanguageType_Portuguese", Value = 7)]
		GuildAllianceLanguageType_Portuguese = 7,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildAllianceLanguageType_Spanish", Value = 8)]
		GuildAllianceLanguageType_Spanish = 8,

		/// <summary>
		/// Max, 9, sits one past Spanish at 8, so the real languages run from 1 to 8.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildAllianceLanguageType_Max", Value = 9)]
		GuildAllianceLanguageType_Max = 9,
	}
}
