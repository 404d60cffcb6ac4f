/*
 * Enumerates the sources of money changes for operation logs, each with an explicit value from
 * None at 0 to Recharge at 33.
 */
namespace EllaLio.ProjectX.Common
{
	public enum OperatieLogMoneyChangeType : int
    {
		None = 0,
	
		GM = 1,
		Produce = 2,
		Tech = 3,
		Crack = 4,
		Quest = 5,
		Mail = 6,
		Activity = 7,
		NpcShop = 8,
		BindMoneyBuyAmmo = 9,
		CharacterSkill = 10,
		ShipCustomTemplateApply = 11,
		UserGuide = 12,
		UseItem = 13,
		BaseRedeploy = 14,
		WormHole = 15,
		Auction = 16,
		GuildChangeNameAndCode = 17,
		GuildCreate = 18,
		GuildLogoSet = 19,
		CharChipUnlock = 20,
		GuildDonate = 21,
		BlackMarket = 22,
		GuildPurchase = 23,
		/// <summary>
		/// GuildPurchaseTradeTax is 24, a separate value from GuildPurchase at 23, so a purchase
		/// and its trade tax carry different source values.
		/// </summary>
		GuildPurchaseTradeTax = 24,
		GuildBenefits = 25,
		TradeNpcShop = 26,
		FactionCreditWeeklyReward = 27,
		FactionCreditLevelReward = 28,
		Devlopment = 29,
		HangarShipSalvage = 30,
		BattlePass = 31,
		Compensation = 32,
		Recharge = 33,
	}
}
