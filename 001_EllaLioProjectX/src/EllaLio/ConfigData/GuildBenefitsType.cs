/*
 * Three guild benefit categories, numbered 1 to 3 for protobuf-net; none is 0, the value an unset
 * field of this type holds.
 */
namespace EllaLio.ConfigData
{
	[global::ProtoBuf.ProtoContractAttribute(Name = @"GuildBenefitsType")]
	public enum GuildBenefitsType
	{
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBenefitsType_Common", Value = 1)]
		GuildBenefitsType_Common = 1,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBenefitsType_Sovereignty", Value = 2)]
		GuildBenefitsType_Sovereignty = 2,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBenefitsType_InformationPoint", Value = 3)]
		GuildBenefitsType_InformationPoint = 3,
	}
}
