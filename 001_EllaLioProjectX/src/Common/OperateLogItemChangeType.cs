/*
 * Enumerates the sources of item changes recorded in operation logs, such as GM actions, mail,
 * shops, quests, production, ammo loading, auctions, compensation and recharge. Every member has
 * an explicit value from 0 to 62, so members can be reordered without renumbering, and a new
 * member needs an unused number.
 */
namespace EllaLio.ProjectX.Common
{
	public enum OperateLogItemChangeType : int
    {
		None = 0,

		GM = 1,
		Mail = 2,
		UserGuide = 3,
		AddShipTemplate2Hangar = 4,
		NpcShop = 5,
		ActivityReward = 6,
		QuestReward = 7,
		PickDropBox = 8,
		DelegateMissionBalance = 9,
		DrivingLicenseGetReward = 10,
		DevelopmentProduct = 11,
		TechUpgradeCancel = 12,
		Produce = 13,
		ProduceCancel = 14,
		CaptainRetireExpBook = 15,
		CaptainRetireFeatsItem = 16,
		CrackedBoxGetReward = 17,
		UseItem = 18,
		ShipItemStoreAddItem = 19,
		AmmoReloadInScript = 20,
		ShipHangarShipConfig = 21,
		UnloadAmmo = 22,
		LoadAmmo = 23,
		SuspendItem = 24,
		ResumeItem = 25,
		CrackedBox = 26,
		DestroyShip = 27,
		EmptyShipItemStore = 28,
		RemoveQuestItem = 29,
		ItemDrop = 30,
		ChipSet = 31,
		ChipUnset = 32,
		LearnFeatsBook = 33,
		ClearBasicProperties = 34,
		TechUpgrade = 35,
		CaptainRepairShip = 36,
		CaptainUnlockShip = 37,
		CaptainRetire = 38,
		CaptainAddExp = 39,
		TechUpgradeSpeedUp = 40,
		ChatInStarField = 41,
		ProduceSpeedUp = 42,
		QuestCommitItem = 43,
		MotherShipRedeploySpeedUp = 44,
		ScriptRemoveItem = 45,
		AmmoReduceInFight = 46,
		AuctionItemOnShevle = 47,
		AuctionItemCallBack = 48,
		AuctionItemBuy = 49,
		GuildItemAutoDonate = 50,
		BlackMarket = 51,
		Compensation = 52,
		GuildPurchaseCost = 53,
		TradeNpcShop = 54,
		FactionCreditWeeklyRewardItem = 55,
		FactionCreditLevelRewardItem = 56,
		HangarShipSalvage = 57,
		BattlePassLevelReward = 58,
		BattlePassLevelRewardUpgraded = 59,
		BattlePassChallangeQuestAccReward = 60,
		Recharge = 61,
		/// <summary>
		/// GuildBenefits is 62, the highest value here. The money log enum has a member with the
		/// same name at 25, so the two enums cannot be converted by number.
		/// </summary>
		GuildBenefits = 62,
	}
}
