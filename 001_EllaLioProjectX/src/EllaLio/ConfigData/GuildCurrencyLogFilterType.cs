/*
 * Numbers the filters for the guild wallet log and tags them for protobuf-net, with the wire value
 * equal to the C# value. Each currency's filters sit in one contiguous block, so a single range
 * check tells which currency a filter belongs to; the alias members at the end name those block
 * edges. The member names match GuildCurrencyLogType, but from 11 on the numbers differ, so a
 * value must be mapped between the two types by name, never cast.
 */
namespace EllaLio.ConfigData
{
	[global::ProtoBuf.ProtoContractAttribute(Name = @"GuildCurrencyLogFilterType")]
	public enum GuildCurrencyLogFilterType
	{
		/// <summary>
		/// Zero is what an unset field of this type holds, so a filter never chosen reads as
		/// Invalid and falls in no tab.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_Invalid", Value = 0)]
		GuildCurrencyLogFilterType_Invalid = 0,

		/// <summary>
		/// The trade money block opens here at 1. Every TradeMoney filter from here through
		/// ProduceOutcome at 19 is consecutive, with no other currency's filter between them.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_TradeMoneyGuildActionIncome", Value = 1)]
		GuildCurrencyLogFilterType_TradeMoneyGuildActionIncome = 1,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_TradeMoneyDonateIncome", Value = 2)]
		GuildCurrencyLogFilterType_TradeMoneyDonateIncome = 2,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_TradeMoneyGuildGiftBagIncome", Value = 3)]
		GuildCurrencyLogFilterType_TradeMoneyGuildGiftBagIncome = 3,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_TradeMoneyPurchaseOutcome", Value = 4)]
		GuildCurrencyLogFilterType_TradeMoneyPurchaseOutcome = 4,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_TradeMoneyGuildTradeOutcome", Value = 5)]
		GuildCurrencyLogFilterType_TradeMoneyGuildTradeOutcome = 5,

		/// <summary>
		/// This is SpeedUpOutcome here but GuildProduceSpeedUpOutcome in GuildCurrencyLogType,
		/// where it is also 6, so a lookup between the two types by name has to pair these two
		/// names explicitly.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_TradeMoneySpeedUpOutcome", Value = 6)]
		GuildCurrencyLogFilterType_TradeMoneySpeedUpOutcome = 6,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_TradeMoneyTacticalPointOutcome", Value = 7)]
		GuildCurrencyLogFilterType_TradeMoneyTacticalPointOutcome = 7,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_TradeMoneyGuildRedeployOutcome", Value = 8)]
		GuildCurrencyLogFilterType_TradeMoneyGuildRedeployOutcome = 8,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_TradeMoneyOccupyAintenanceOutcome", Value = 9)]
		GuildCurrencyLogFilterType_TradeMoneyOccupyAintenanceOutcome = 9,

		/// <summary>
		/// Values 1 to 10 mean the same in both currency log types. From 11 on they part:
		/// AllianceCreateOutcome is 11 here but 18 in GuildCurrencyLogType.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_TradeMoneyWarOnSovereignOutcome", Value = 10)]
		GuildCurrencyLogFilterType_TradeMoneyWarOnSovereignOutcome = 10,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_TradeMoneyAllianceCreateOutcome", Value = 11)]
		GuildCurrencyLogFilterType_TradeMoneyAllianceCreateOutcome = 11,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_TradeMoneyAllianceNameChangeOutcome", Value = 12)]
		GuildCurrencyLogFilterType_TradeMoneyAllianceNameChangeOutcome = 12,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_TradeMoneyAllianceLogoChangeOutcome", Value = 13)]
		GuildCurrencyLogFilterType_TradeMoneyAllianceLogoChangeOutcome = 13,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_TradeMoneyGuildCompensationOutcome", Value = 14)]
		GuildCurrencyLogFilterType_TradeMoneyGuildCompensationOutcome = 14,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_TradeMoneyGuildTradePurchaseOrderEditIncome", Value = 15)]
		GuildCurrencyLogFilterType_TradeMoneyGuildTradePurchaseOrderEditIncome = 15,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_TradeMoneyGuildTradePurchaseOrderEditOutcome", Value = 16)]
		GuildCurrencyLogFilterType_TradeMoneyGuildTradePurchaseOrderEditOutcome = 16,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_TradeMoneyGuildTradePurchaseTransportFailIncome", Value = 17)]
		GuildCurrencyLogFilterType_TradeMoneyGuildTradePurchaseTransportFailIncome = 17,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_TradeMoneyGuildTradeTransportSucceedIncome", Value = 18)]
		GuildCurrencyLogFilterType_TradeMoneyGuildTradeTransportSucceedIncome = 18,

		/// <summary>
		/// ProduceOutcome closes the trade money block at 19, whereas GuildCurrencyLogType puts it
		/// at 11, ahead of its tactical point members.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_TradeMoneyProduceOutcome", Value = 19)]
		GuildCurrencyLogFilterType_TradeMoneyProduceOutcome = 19,

		/// <summary>
		/// The tactical point block runs from 20 to 22, each value 8 above its GuildCurrencyLogType
		/// counterpart (12 to 14).
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_TacticalPointGuildActionIncome", Value = 20)]
		GuildCurrencyLogFilterType_TacticalPointGuildActionIncome = 20,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_TacticalPointDonateIncome", Value = 21)]
		GuildCurrencyLogFilterType_TacticalPointDonateIncome = 21,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_TacticalPointLearnOutcome", Value = 22)]
		GuildCurrencyLogFilterType_TacticalPointLearnOutcome = 22,

		/// <summary>
		/// The information point block runs from 23 to 25, each value 8 above its
		/// GuildCurrencyLogType counterpart (15 to 17).
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_InformationPointOccupyIncome", Value = 23)]
		GuildCurrencyLogFilterType_InformationPointOccupyIncome = 23,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_InformationPointDonateIncome", Value = 24)]
		GuildCurrencyLogFilterType_InformationPointDonateIncome = 24,

		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_InformationPointGuildActionOutcome", Value = 25)]
		GuildCurrencyLogFilterType_InformationPointGuildActionOutcome = 25,

		/// <summary>
		/// Max, 26, equals GuildCurrencyLogType_Max, because both types hold 25 members from 1 up.
		/// </summary>
		[global::ProtoBuf.ProtoEnumAttribute(Name = @"GuildCurrencyLogFilterType_Max", Value = 26)]
		GuildCurrencyLogFilterType_Max = 26,

		/// <summary>
		/// The wallet log screen's tab bounds, named as that screen names them. Each stands for the
		/// first or last filter of one block above (the same number, so they add no wire value):
		/// trade money 1 to 19, tactical points 20 to 22, information points 23 up to, not
		/// including, GuildSymbolGet (26, where Max stands).
		/// </summary>
		TradeMoneyAdd = GuildCurrencyLogFilterType_TradeMoneyGuildActionIncome,

		/// <summary>
		/// This is 19, an inclusive bound, so a value v is in the trade money tab when 1 &lt;= v
		/// &lt;= 19.
		/// </summary>
		GuildDonationBindMoney = GuildCurrencyLogFilterType_TradeMoneyProduceOutcome,

		/// <summary>
		/// This is 20; together with the bound below at 22, it makes the tactical tab three filters
		/// wide.
		/// </summary>
		ActivityTacticalPointAdd = GuildCurrencyLogFilterType_TacticalPointGuildActionIncome,

		/// <summary>
		/// This is 22, LearnOutcome, and it is taken inclusively, so 23 already falls in the next
		/// tab.
		/// </summary>
		ActivitDonationTacticalPoint = GuildCurrencyLogFilterType_TacticalPointLearnOutcome,

		/// <summary>
		/// This is 23; with an exclusive upper bound of 26, the information tab holds exactly 23,
		/// 24 and 25.
		/// </summary>
		ActivityCoinAdd = GuildCurrencyLogFilterType_InformationPointOccupyIncome,

		/// <summary>
		/// This equals Max, 26, so a test such as v &lt; GuildSymbolGet keeps Max itself out of the
		/// information tab.
		/// </summary>
		GuildSymbolGet = GuildCurrencyLogFilterType_Max,
	}
}
