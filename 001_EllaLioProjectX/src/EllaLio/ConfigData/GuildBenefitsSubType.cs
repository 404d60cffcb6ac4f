/*
 * Numbers the kinds of guild benefit from 1 to 10 and tags each for protobuf-net, with the wire
 * value equal to the C# value.
 */
namespace EllaLio.ConfigData
{
	[global::ProtoBuf.ProtoContractAttribute(Name = @"GuildBenefitsSubType")]
	public enum GuildBenefitsSubType
	{
		/// <summary>
		/// The list starts at 1 with no zero member, yet an unset field of this type still holds 0,
		/// so that default maps to no named subtype.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBenefitsSubType_GuildGiftPackage", Value = 1)]
		GuildBenefitsSubType_GuildGiftPackage = 1,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBenefitsSubType_SovereigntyBattle", Value = 2)]
		GuildBenefitsSubType_SovereigntyBattle = 2,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBenefitsSubType_BuildingBattle", Value = 3)]
		GuildBenefitsSubType_BuildingBattle = 3,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBenefitsSubType_Action", Value = 4)]
		GuildBenefitsSubType_Action = 4,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBenefitsSubType_Trade", Value = 5)]
		GuildBenefitsSubType_Trade = 5,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBenefitsSubType_BuildingProduce", Value = 6)]
		GuildBenefitsSubType_BuildingProduce = 6,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBenefitsSubType_FlagshipProduce", Value = 7)]
		GuildBenefitsSubType_FlagshipProduce = 7,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBenefitsSubType_InfectFinalBattle", Value = 8)]
		GuildBenefitsSubType_InfectFinalBattle = 8,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBenefitsSubType_SovereigntyBattleExtra", Value = 9)]
		GuildBenefitsSubType_SovereigntyBattleExtra = 9,

		/// <summary>
		/// NotAvailable takes the highest number, 10, and no Max member follows it, so the type
		/// declares no bound past the last subtype.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildBenefitsSubType_NotAvailable", Value = 10)]
		GuildBenefitsSubType_NotAvailable = 10,
	}
}
