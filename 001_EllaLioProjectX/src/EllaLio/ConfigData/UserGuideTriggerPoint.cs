/*
 * Enumerates the points at which a user guide can be triggered, as a protobuf-net contract enum
 * numbered 1 to 85 with no gaps. Each ProtoEnum Name repeats its member name exactly, and each
 * Value equals the member's C# number, so the integers in serialized data are the member numbers
 * themselves. Related points are spread across the range rather than grouped. Order therefore
 * carries no meaning, and a new point can take the next free number, 86, without renumbering any
 * existing one.
 */
using ProtoBuf;

namespace EllaLio.ConfigData
{
	/// <summary>
	/// There is no member at 0, so default(UserGuideTriggerPoint) matches no trigger point.
	/// </summary>
	[ProtoContract(Name = @"UserGuideTriggerPoint")]
	public enum UserGuideTriggerPoint
	{
		
		/// <summary>
		/// SolarSystem at 1 and SolarSystemTick at 50 are separate values, so a check against one
		/// never matches the other.
		/// </summary>
		[ProtoEnum(Name = @"UserGuideTriggerPoint_SolarSystem", Value = 1)]
		UserGuideTriggerPoint_SolarSystem = 1,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterScene", Value = 2)]
		UserGuideTriggerPoint_EnterScene = 2,
		/// <summary>
		/// Three dialog-end points carry distinct numbers: NpcChatEnd 3, SimpleDialogEnd 20 and
		/// OnNpcDialogEnd 45. Each needs its own match.
		/// </summary>
		[ProtoEnum(Name = @"UserGuideTriggerPoint_NpcChatEnd", Value = 3)]
		UserGuideTriggerPoint_NpcChatEnd = 3,
		/// <summary>
		/// Quest points are scattered: AcceptQuest 4, OpenQuestList 8, QuestWaitForAccept 15,
		/// OpenQuestAcceptDialog 16, QuestFinished 21, QuestAcceptDialogLastDialog 43,
		/// FreeQuestFinished 46 and QuestWaitForComplete 47. A range check on numbers would not
		/// capture them all.
		/// </summary>
		[ProtoEnum(Name = @"UserGuideTriggerPoint_AcceptQuest", Value = 4)]
		UserGuideTriggerPoint_AcceptQuest = 4,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_TextNotice", Value = 5)]
		UserGuideTriggerPoint_TextNotice = 5,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_CreateCharacterEnd", Value = 6)]
		UserGuideTriggerPoint_CreateCharacterEnd = 6,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterStation", Value = 7)]
		UserGuideTriggerPoint_EnterStation = 7,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_OpenQuestList", Value = 8)]
		UserGuideTriggerPoint_OpenQuestList = 8,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterCharacterInfoUI", Value = 9)]
		UserGuideTriggerPoint_EnterCharacterInfoUI = 9,
		/// <summary>
		/// The Driving points are 10, 11, 12, 23 and 39, not a contiguous block.
		/// </summary>
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterDrivingLicenseUI", Value = 10)]
		UserGuideTriggerPoint_EnterDrivingLicenseUI = 10,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterDrivingUpgradeUI", Value = 11)]
		UserGuideTriggerPoint_EnterDrivingUpgradeUI = 11,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterDrivingLVFullUI", Value = 12)]
		UserGuideTriggerPoint_EnterDrivingLVFullUI = 12,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterCrackUI", Value = 13)]
		UserGuideTriggerPoint_EnterCrackUI = 13,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterCharacterSkillUI", Value = 14)]
		UserGuideTriggerPoint_EnterCharacterSkillUI = 14,
		/// <summary>
		/// QuestWaitForAccept at 15 and QuestWaitForComplete at 47 differ only in their last word
		/// but are unrelated numbers.
		/// </summary>
		[ProtoEnum(Name = @"UserGuideTriggerPoint_QuestWaitForAccept", Value = 15)]
		UserGuideTriggerPoint_QuestWaitForAccept = 15,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_OpenQuestAcceptDialog", Value = 16)]
		UserGuideTriggerPoint_OpenQuestAcceptDialog = 16,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterShipHangarUI", Value = 17)]
		UserGuideTriggerPoint_EnterShipHangarUI = 17,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterShipHangarConfigUI", Value = 18)]
		UserGuideTriggerPoint_EnterShipHangarConfigUI = 18,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterSkillDetailInfoUI", Value = 19)]
		UserGuideTriggerPoint_EnterSkillDetailInfoUI = 19,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_SimpleDialogEnd", Value = 20)]
		UserGuideTriggerPoint_SimpleDialogEnd = 20,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_QuestFinished", Value = 21)]
		UserGuideTriggerPoint_QuestFinished = 21,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_MotherShipUIIsOpen", Value = 22)]
		UserGuideTriggerPoint_MotherShipUIIsOpen = 22,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterDrivingCanNotLearnUI", Value = 23)]
		UserGuideTriggerPoint_EnterDrivingCanNotLearnUI = 23,
		/// <summary>
		/// The Captain points are 24 to 27 here, then CaptainRetireUI 57, CaptainLearningUI 58,
		/// CaptainSetWingManUI 61 and EnterStrikeUI_Captain 73.
		/// </summary>
		[ProtoEnum(Name = @"UserGuideTriggerPoint_CaptainTrainingUI", Value = 24)]
		UserGuideTriggerPoint_CaptainTrainingUI = 24,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_CaptainListUI", Value = 25)]
		UserGuideTriggerPoint_CaptainListUI = 25,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_CaptainUI", Value = 26)]
		UserGuideTriggerPoint_CaptainUI = 26,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_CaptainShipUI", Value = 27)]
		UserGuideTriggerPoint_CaptainShipUI = 27,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterProduceUI", Value = 28)]
		UserGuideTriggerPoint_EnterProduceUI = 28,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterProduceBlueprintItemStore", Value = 29)]
		UserGuideTriggerPoint_EnterProduceBlueprintItemStore = 29,
		/// <summary>
		/// The three star map points, 30, 31 and 32, are contiguous, with the plain EnterStarMapUI
		/// last.
		/// </summary>
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterStarMapForSolarSytemUI", Value = 30)]
		UserGuideTriggerPoint_EnterStarMapForSolarSytemUI = 30,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterStarMapForStarFieldUI", Value = 31)]
		UserGuideTriggerPoint_EnterStarMapForStarFieldUI = 31,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterStarMapUI", Value = 32)]
		UserGuideTriggerPoint_EnterStarMapUI = 32,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterActivityUI", Value = 33)]
		UserGuideTriggerPoint_EnterActivityUI = 33,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterSignalStrikeUI", Value = 34)]
		UserGuideTriggerPoint_EnterSignalStrikeUI = 34,
		/// <summary>
		/// The Tech points are 35 and 36 here and EnterTechUISelected at 69, far from the other
		/// two.
		/// </summary>
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterTechUI", Value = 35)]
		UserGuideTriggerPoint_EnterTechUI = 35,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterTechUpgradeUI", Value = 36)]
		UserGuideTriggerPoint_EnterTechUpgradeUI = 36,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_ChapterQuestCutsceneEnd", Value = 37)]
		UserGuideTriggerPoint_ChapterQuestCutsceneEnd = 37,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterWeaponEquipSetUI", Value = 38)]
		UserGuideTriggerPoint_EnterWeaponEquipSetUI = 38,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterDrivingLicenseCheckUI", Value = 39)]
		UserGuideTriggerPoint_EnterDrivingLicenseCheckUI = 39,
		/// <summary>
		/// EnterStrikeUI at 40 and EnterStrikeUI_Captain at 73 are distinct members despite the
		/// shared prefix.
		/// </summary>
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterStrikeUI", Value = 40)]
		UserGuideTriggerPoint_EnterStrikeUI = 40,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterShipAssignUI", Value = 41)]
		UserGuideTriggerPoint_EnterShipAssignUI = 41,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterActivityInfoUI", Value = 42)]
		UserGuideTriggerPoint_EnterActivityInfoUI = 42,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_QuestAcceptDialogLastDialog", Value = 43)]
		UserGuideTriggerPoint_QuestAcceptDialogLastDialog = 43,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterNpcListDialogUI", Value = 44)]
		UserGuideTriggerPoint_EnterNpcListDialogUI = 44,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_OnNpcDialogEnd", Value = 45)]
		UserGuideTriggerPoint_OnNpcDialogEnd = 45,
		/// <summary>
		/// FreeQuestFinished at 46 is separate from QuestFinished at 21, so the two finish events
		/// are told apart by value.
		/// </summary>
		[ProtoEnum(Name = @"UserGuideTriggerPoint_FreeQuestFinished", Value = 46)]
		UserGuideTriggerPoint_FreeQuestFinished = 46,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_QuestWaitForComplete", Value = 47)]
		UserGuideTriggerPoint_QuestWaitForComplete = 47,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_OnEmergencySingalAdd", Value = 48)]
		UserGuideTriggerPoint_OnEmergencySingalAdd = 48,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_OnFuntionOpenAnimationEnd", Value = 49)]
		UserGuideTriggerPoint_OnFuntionOpenAnimationEnd = 49,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_SolarSystemTick", Value = 50)]
		UserGuideTriggerPoint_SolarSystemTick = 50,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_OnTargetDeath", Value = 51)]
		UserGuideTriggerPoint_OnTargetDeath = 51,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterItemStore", Value = 52)]
		UserGuideTriggerPoint_EnterItemStore = 52,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterWormholeTeleportConfirmInfoUI", Value = 53)]
		UserGuideTriggerPoint_EnterWormholeTeleportConfirmInfoUI = 53,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_OnPuzzleMatchComplete", Value = 54)]
		UserGuideTriggerPoint_OnPuzzleMatchComplete = 54,
		/// <summary>
		/// The Auction points are EnterAuction 55, then AuctionBuyUI 59 and AuctionSaleUI 60 after
		/// the captain entries at 57 and 58.
		/// </summary>
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterAuction", Value = 55)]
		UserGuideTriggerPoint_EnterAuction = 55,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_UseHighSlotWeapon", Value = 56)]
		UserGuideTriggerPoint_UseHighSlotWeapon = 56,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_CaptainRetireUI", Value = 57)]
		UserGuideTriggerPoint_CaptainRetireUI = 57,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_CaptainLearningUI", Value = 58)]
		UserGuideTriggerPoint_CaptainLearningUI = 58,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_AuctionBuyUI", Value = 59)]
		UserGuideTriggerPoint_AuctionBuyUI = 59,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_AuctionSaleUI", Value = 60)]
		UserGuideTriggerPoint_AuctionSaleUI = 60,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_CaptainSetWingManUI", Value = 61)]
		UserGuideTriggerPoint_CaptainSetWingManUI = 61,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterShipAmmoSetUI", Value = 62)]
		UserGuideTriggerPoint_EnterShipAmmoSetUI = 62,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterCharacterAddPointUI", Value = 63)]
		UserGuideTriggerPoint_EnterCharacterAddPointUI = 63,
		/// <summary>
		/// The Guild points are 64, 65, 66, 68, 70, 71, 72 and finally EnterGuildBenefitsUI at 85;
		/// EnterNPCShopUI at 67 and EnterTechUISelected at 69 sit between them.
		/// </summary>
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterGuildPurchaseUI", Value = 64)]
		UserGuideTriggerPoint_EnterGuildPurchaseUI = 64,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterGuildSolarSystemUI", Value = 65)]
		UserGuideTriggerPoint_EnterGuildSolarSystemUI = 65,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterGuildProductionUI", Value = 66)]
		UserGuideTriggerPoint_EnterGuildProductionUI = 66,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterNPCShopUI", Value = 67)]
		UserGuideTriggerPoint_EnterNPCShopUI = 67,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterGuildInfoUI", Value = 68)]
		UserGuideTriggerPoint_EnterGuildInfoUI = 68,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterTechUISelected", Value = 69)]
		UserGuideTriggerPoint_EnterTechUISelected = 69,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterGuildFlagShipHangarUI", Value = 70)]
		UserGuideTriggerPoint_EnterGuildFlagShipHangarUI = 70,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterGuildFleetManagerUI", Value = 71)]
		UserGuideTriggerPoint_EnterGuildFleetManagerUI = 71,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterGuildFleetDetailUI", Value = 72)]
		UserGuideTriggerPoint_EnterGuildFleetDetailUI = 72,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterStrikeUI_Captain", Value = 73)]
		UserGuideTriggerPoint_EnterStrikeUI_Captain = 73,
		/// <summary>
		/// The four trade points, 74 to 77, are contiguous and differ only by the suffix after
		/// EnterTradeUI.
		/// </summary>
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterTradeUI_PersonalBuy", Value = 74)]
		UserGuideTriggerPoint_EnterTradeUI_PersonalBuy = 74,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterTradeUI_PersonalSell", Value = 75)]
		UserGuideTriggerPoint_EnterTradeUI_PersonalSell = 75,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterTradeUI_GuildSell", Value = 76)]
		UserGuideTriggerPoint_EnterTradeUI_GuildSell = 76,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterTradeUI_GuildPort", Value = 77)]
		UserGuideTriggerPoint_EnterTradeUI_GuildPort = 77,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterFactionUI", Value = 78)]
		UserGuideTriggerPoint_EnterFactionUI = 78,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterFactionNpcUI", Value = 79)]
		UserGuideTriggerPoint_EnterFactionNpcUI = 79,
		/// <summary>
		/// BranchStoryPuzzle takes 80 to 82 in sequence, followed by the two Development points at
		/// 83 and 84.
		/// </summary>
		[ProtoEnum(Name = @"UserGuideTriggerPoint_BranchStoryPuzzleOpen", Value = 80)]
		UserGuideTriggerPoint_BranchStoryPuzzleOpen = 80,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_BranchStoryPuzzleProcessing", Value = 81)]
		UserGuideTriggerPoint_BranchStoryPuzzleProcessing = 81,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_BranchStoryPuzzleRealProcessing", Value = 82)]
		UserGuideTriggerPoint_BranchStoryPuzzleRealProcessing = 82,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_DevelopmentOpen", Value = 83)]
		UserGuideTriggerPoint_DevelopmentOpen = 83,
		[ProtoEnum(Name = @"UserGuideTriggerPoint_DevelopmentTransformationPanel", Value = 84)]
		UserGuideTriggerPoint_DevelopmentTransformationPanel = 84,
		/// <summary>
		/// EnterGuildBenefitsUI at 85 is the highest value. The trailing comma after it lets the
		/// next member go on its own line without editing this one.
		/// </summary>
		[ProtoEnum(Name = @"UserGuideTriggerPoint_EnterGuildBenefitsUI", Value = 85)]
		UserGuideTriggerPoint_EnterGuildBenefitsUI = 85,
	}
}
