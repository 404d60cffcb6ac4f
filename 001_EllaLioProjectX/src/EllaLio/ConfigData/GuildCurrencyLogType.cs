/*
 * Numbers each kind of guild currency log entry for protobuf-net, with the wire value equal to the
 * C# value. Unlike GuildCurrencyLogFilterType, a currency's members do not form one block. Trade
 * money runs from 1 to 11 and again from 18 to 25, tactical points from 12 to 14, and information
 * points from 15 to 17. A currency therefore cannot be found with one range check, and because the
 * two types share names but not numbers past 10, converting between them has to go by name.
 */
namespace EllaLio.ConfigData
{
	[global::ProtoBuf.ProtoContractAttribute(Name = @"GuildCurrencyLogType")]
	public enum GuildCurrencyLogType
	{
		/// <summary>
		/// Zero is what an unset field of this type holds, so an entry whose kind was never set
		/// reads as Invalid.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_Invalid", Value = 0)]
		GuildCurrencyLogType_Invalid = 0,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_TradeMoneyGuildActionIncome", Value = 1)]
		GuildCurrencyLogType_TradeMoneyGuildActionIncome = 1,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_TradeMoneyDonateIncome", Value = 2)]
		GuildCurrencyLogType_TradeMoneyDonateIncome = 2,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_TradeMoneyGuildGiftBagIncome", Value = 3)]
		GuildCurrencyLogType_TradeMoneyGuildGiftBagIncome = 3,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_TradeMoneyPurchaseOutcome", Value = 4)]
		GuildCurrencyLogType_TradeMoneyPurchaseOutcome = 4,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_TradeMoneyGuildTradeOutcome", Value = 5)]
		GuildCurrencyLogType_TradeMoneyGuildTradeOutcome = 5,

		/// <summary>
		/// This pairs with GuildCurrencyLogFilterType_TradeMoneySpeedUpOutcome, which is also 6
		/// even though the names differ.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_TradeMoneyGuildProduceSpeedUpOutcome", Value = 6)]
		GuildCurrencyLogType_TradeMoneyGuildProduceSpeedUpOutcome = 6,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_TradeMoneyTacticalPointOutcome", Value = 7)]
		GuildCurrencyLogType_TradeMoneyTacticalPointOutcome = 7,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_TradeMoneyGuildRedeployOutcome", Value = 8)]
		GuildCurrencyLogType_TradeMoneyGuildRedeployOutcome = 8,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_TradeMoneyOccupyAintenanceOutcome", Value = 9)]
		GuildCurrencyLogType_TradeMoneyOccupyAintenanceOutcome = 9,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_TradeMoneyWarOnSovereignOutcome", Value = 10)]
		GuildCurrencyLogType_TradeMoneyWarOnSovereignOutcome = 10,

		/// <summary>
		/// TradeMoneyProduceOutcome ends the first trade money run at 11; the filter type puts it
		/// at 19.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_TradeMoneyProduceOutcome", Value = 11)]
		GuildCurrencyLogType_TradeMoneyProduceOutcome = 11,

		/// <summary>
		/// Tactical points take 12 to 14, and the matching filters are 8 higher, at 20 to 22. For
		/// example, 13 (DonateIncome) maps to filter 21.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_TacticalPointGuildActionIncome", Value = 12)]
		GuildCurrencyLogType_TacticalPointGuildActionIncome = 12,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_TacticalPointDonateIncome", Value = 13)]
		GuildCurrencyLogType_TacticalPointDonateIncome = 13,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_TacticalPointLearnOutcome", Value = 14)]
		GuildCurrencyLogType_TacticalPointLearnOutcome = 14,

		/// <summary>
		/// Information points take 15 to 17, and the matching filters are 23 to 25.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_InformationPointOccupyIncome", Value = 15)]
		GuildCurrencyLogType_InformationPointOccupyIncome = 15,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_InformationPointDonateIncome", Value = 16)]
		GuildCurrencyLogType_InformationPointDonateIncome = 16,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_InformationPointGuildActionOutcome", Value = 17)]
		GuildCurrencyLogType_InformationPointGuildActionOutcome = 17,

		/// <summary>
		/// Trade money resumes here at 18 and runs through 25. Each of these maps to the filter 7
		/// lower, e.g. 18 maps to filter 11 and 25 maps to filter 18.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_TradeMoneyAllianceCreateOutcome", Value = 18)]
		GuildCurrencyLogType_TradeMoneyAllianceCreateOutcome = 18,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_TradeMoneyAllianceNameChangeOutcome", Value = 19)]
		GuildCurrencyLogType_TradeMoneyAllianceNameChangeOutcome = 19,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_TradeMoneyAllianceLogoChangeOutcome", Value = 20)]
		GuildCurrencyLogType_TradeMoneyAllianceLogoChangeOutcome = 20,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_TradeMoneyGuildCompensationOutcome", Value = 21)]
		GuildCurrencyLogType_TradeMoneyGuildCompensationOutcome = 21,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_TradeMoneyGuildTradePurchaseOrderEditIncome", Value = 22)]
		GuildCurrencyLogType_TradeMoneyGuildTradePurchaseOrderEditIncome = 22,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_TradeMoneyGuildTradePurchaseOrderEditOutcome", Value = 23)]
		GuildCurrencyLogType_TradeMoneyGuildTradePurchaseOrderEditOutcome = 23,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_TradeMoneyGuildTradePurchaseTransportFailIncome", Value = 24)]
		GuildCurrencyLogType_TradeMoneyGuildTradePurchaseTransportFailIncome = 24,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_TradeMoneyGuildTradeTransportSucceedIncome", Value = 25)]
		GuildCurrencyLogType_TradeMoneyGuildTradeTransportSucceedIncome = 25,

		/// <summary>
		/// Max, 26, is one past TransportSucceedIncome at 25, and it equals the filter type's Max,
		/// since both types hold 25 members from 1 up.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogType_Max", Value = 26)]
		GuildCurrencyLogType_Max = 26,
	}
}
