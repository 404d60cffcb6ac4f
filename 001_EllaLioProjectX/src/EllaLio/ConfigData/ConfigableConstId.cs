/*
 * Assigns a fixed integer id to each configurable constant, in an enum that protobuf-net can
 * serialize. Every attributed member carries a ProtoEnum attribute whose Value equals the member's
 * own C# number and whose Name is the spelling used for it in the contract, so one number
 * identifies the same setting in code and in serialized data. After the attributed run, the
 * remaining members add no new numbers. Each is set equal to an existing member, giving that id a
 * second or third name, and the last borrows its number from GEConfigableConstId.
 */
namespace EllaLio.ConfigData
{
	/// <summary>
	/// The contract name is spelled out rather than taken from the type, so renaming the C# enum
	/// would leave the protobuf-net contract name as ConfigableConstId. No base type is declared,
	/// so the underlying type is int. The largest explicit number here, 321, fits easily, and a
	/// cast from any int compiles whether or not a member has that value.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"ConfigableConstId")]
	public enum ConfigableConstId
	{

		            
		/// <summary>
		/// Numbering starts at 1 and no explicitly numbered member is 0. So
		/// default(ConfigableConstId), an unassigned field of this type, or a zero read back from
		/// data names none of the listed settings. Enum.IsDefined reports 0 as undefined unless the
		/// number DistanceStandardAU takes from GEConfigableConstId is itself 0, and ToString on it
		/// gives just the digit 0.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ShieldRecoverPeriod", Value = 1)]
		ConfigableConstId_ShieldRecoverPeriod = 1,
		            
		/// <summary>
		/// Each ProtoEnum Value repeats the number assigned to its member, here 2 and 2, and this
		/// holds for every attributed member from 1 through 321. A new member should keep the two
		/// equal, so that the number code compares against and the number the attribute declares
		/// cannot drift apart.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_EnergyRecoverPeriod", Value = 2)]
		ConfigableConstId_EnergyRecoverPeriod = 2,
		            
		/// <summary>
		/// Only the key lives in this enum. The setting's value, and whether it is a period, a
		/// percent or a count, is held wherever the id is looked up, so suffixes such as Percent or
		/// Period are naming habits the compiler does not check. Changing a number after data has
		/// been written with it makes the stored id resolve to a different member, or to none.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ShieldRecoverPercent", Value = 3)]
		ConfigableConstId_ShieldRecoverPercent = 3,
		            
		/// <summary>
		/// Shield and energy form two parallel pairs: period ids 1 and 2, and percent ids 3 and 4,
		/// so each shield id plus 1 gives the matching energy id. They remain separate keys, and
		/// nothing in the enum makes the shield and energy values agree.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_EnergyRecoverPercent", Value = 4)]
		ConfigableConstId_EnergyRecoverPercent = 4,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ShieldFailurePeriod", Value = 5)]
		ConfigableConstId_ShieldFailurePeriod = 5,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_FightStateCheckDistance", Value = 6)]
		ConfigableConstId_FightStateCheckDistance = 6,
		            
		/// <summary>
		/// Enum members are compile-time constants, so code in another assembly that names
		/// ConfigableConstId_BulletLifeTime has the number 7 built into its compiled form.
		/// Renumbering a member therefore takes effect there only after that assembly is rebuilt;
		/// until then it keeps using 7.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_BulletLifeTime", Value = 7)]
		ConfigableConstId_BulletLifeTime = 7,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DroneBulletFlyTime", Value = 8)]
		ConfigableConstId_DroneBulletFlyTime = 8,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DistanceToBuildingAfterJumping", Value = 9)]
		ConfigableConstId_DistanceToBuildingAfterJumping = 9,
		            
		/// <summary>
		/// The numbering jumps from 9 straight to 12, so no member has 10 or 11. Casting either
		/// number to this type compiles, Enum.IsDefined returns false for it, and ToString yields
		/// the bare digits. Giving a later member 10 or 11 would make any number already stored
		/// under it resolve to that member.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_CelestialJumpingStopDistanceMult", Value = 12)]
		ConfigableConstId_CelestialJumpingStopDistanceMult = 12,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_BurstDamagePercentForBadCombo", Value = 13)]
		ConfigableConstId_BurstDamagePercentForBadCombo = 13,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DefenceDroneFormupTime", Value = 14)]
		ConfigableConstId_DefenceDroneFormupTime = 14,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_AttackDroneFormupTime", Value = 15)]
		ConfigableConstId_AttackDroneFormupTime = 15,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_WeaponFireCtrlAccuracyBaseValue", Value = 16)]
		ConfigableConstId_WeaponFireCtrlAccuracyBaseValue = 16,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_CD4NextDroneAttack", Value = 17)]
		ConfigableConstId_CD4NextDroneAttack = 17,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_BurstCD4NextDroneAttack", Value = 18)]
		ConfigableConstId_BurstCD4NextDroneAttack = 18,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ShipDamageCapabilityMulit", Value = 19)]
		ConfigableConstId_ShipDamageCapabilityMulit = 19,
		            
		/// <summary>
		/// The start and end ratio ids, 20 and 21, are independent keys. The enum cannot require
		/// the start value to lie below the end value, so any such ordering rests on the data
		/// stored under them.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_BurstGoodTimeStartRatioPercent", Value = 20)]
		ConfigableConstId_BurstGoodTimeStartRatioPercent = 20,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_BurstGoodTimeEndRatioPercent", Value = 21)]
		ConfigableConstId_BurstGoodTimeEndRatioPercent = 21,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_CanJumpDistanceMin", Value = 22)]
		ConfigableConstId_CanJumpDistanceMin = 22,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ShipKinematicsInertiaModifyMulti", Value = 23)]
		ConfigableConstId_ShipKinematicsInertiaModifyMulti = 23,
		            
		/// <summary>
		/// The default camera offset multipliers for frigate, destroyer, cruiser, battle cruiser,
		/// battle ship and building run 24 to 29 without gaps, but the flag-ship multiplier is 313,
		/// declared far below. Arithmetic such as 24 plus an index therefore reaches only the first
		/// six: with index 5 it gives 29, the building id, and no index in that run reaches 313.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DefaultCameraOffsetMultiForFrigate", Value = 24)]
		ConfigableConstId_DefaultCameraOffsetMultiForFrigate = 24,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DefaultCameraOffsetMultiForDestroyer", Value = 25)]
		ConfigableConstId_DefaultCameraOffsetMultiForDestroyer = 25,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DefaultCameraOffsetMultiForCruiser", Value = 26)]
		ConfigableConstId_DefaultCameraOffsetMultiForCruiser = 26,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DefaultCameraOffsetMultiForBattleCruiser", Value = 27)]
		ConfigableConstId_DefaultCameraOffsetMultiForBattleCruiser = 27,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DefaultCameraOffsetMultiForBattleShip", Value = 28)]
		ConfigableConstId_DefaultCameraOffsetMultiForBattleShip = 28,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DefaultCameraOffsetMultiForBuilding", Value = 29)]
		ConfigableConstId_DefaultCameraOffsetMultiForBuilding = 29,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ShipSpeedMaxModifyMulti", Value = 30)]
		ConfigableConstId_ShipSpeedMaxModifyMulti = 30,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DamageThreshholdForCameraShake", Value = 31)]
		ConfigableConstId_DamageThreshholdForCameraShake = 31,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ArmorPercentForLowArmorWarning", Value = 32)]
		ConfigableConstId_ArmorPercentForLowArmorWarning = 32,
		            
		/// <summary>
		/// The player start ids are not a clean run. PlayerInitSolarSystemId,
		/// PlayerInitStaticSceneId and PlayerInitQuestId are 33, 34 and 35, PlayerInitShipConfigId
		/// is 38, and 36 and 37 hold PlayerResetFirstStoryQuestId and
		/// UserGuildGroupId4ResetCharacterStaticInfo. Treating 33 to 38 as one range would pull in
		/// those two ids as well.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_PlayerInitSolarSystemId", Value = 33)]
		ConfigableConstId_PlayerInitSolarSystemId = 33,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_PlayerInitStaticSceneId", Value = 34)]
		ConfigableConstId_PlayerInitStaticSceneId = 34,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_PlayerInitQuestId", Value = 35)]
		ConfigableConstId_PlayerInitQuestId = 35,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_PlayerResetFirstStoryQuestId", Value = 36)]
		ConfigableConstId_PlayerResetFirstStoryQuestId = 36,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_UserGuildGroupId4ResetCharacterStaticInfo", Value = 37)]
		ConfigableConstId_UserGuildGroupId4ResetCharacterStaticInfo = 37,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_PlayerInitShipConfigId", Value = 38)]
		ConfigableConstId_PlayerInitShipConfigId = 38,
		            
		/// <summary>
		/// ShipDPSMax through ShipCollectionAbilityMax occupy 39 to 44 with no gaps, so a loop from
		/// 39 to 44 visits exactly these six ids. ShipSpeedMax here, 42, is a different key from
		/// ShipSpeedMaxModifyMulti at 30, and each reads its own value.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ShipDPSMax", Value = 39)]
		ConfigableConstId_ShipDPSMax = 39,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ShipFireRangeMax", Value = 40)]
		ConfigableConstId_ShipFireRangeMax = 40,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ShipDefenseMax", Value = 41)]
		ConfigableConstId_ShipDefenseMax = 41,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ShipSpeedMax", Value = 42)]
		ConfigableConstId_ShipSpeedMax = 42,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ShipStorageMax", Value = 43)]
		ConfigableConstId_ShipStorageMax = 43,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ShipCollectionAbilityMax", Value = 44)]
		ConfigableConstId_ShipCollectionAbilityMax = 44,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_NpcCaptainFeatsLevelUpRate", Value = 45)]
		ConfigableConstId_NpcCaptainFeatsLevelUpRate = 45,
		            
		/// <summary>
		/// DelegateFightTimeMulti, DelegateFightShipRepairMulti and DelegateMineralCircleTime take
		/// 46, 47 and 48. The other Delegate-prefixed ids are spread through the list (75, 78, 81,
		/// 84 to 88, 125, 141, 182 to 186), so the prefix alone does not mark a numeric range.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DelegateFightTimeMulti", Value = 46)]
		ConfigableConstId_DelegateFightTimeMulti = 46,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DelegateFightShipRepairMulti", Value = 47)]
		ConfigableConstId_DelegateFightShipRepairMulti = 47,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DelegateMineralCircleTime", Value = 48)]
		ConfigableConstId_DelegateMineralCircleTime = 48,
		            
		/// <summary>
		/// Id 49 also answers to FreePublicStarFieldChatItemId, declared near the end. Both names
		/// are the same constant, so comparing one against the other is always true.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_StarFieldChatPropId", Value = 49)]
		ConfigableConstId_StarFieldChatPropId = 49,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_NPCTalkerChatDurationTime", Value = 50)]
		ConfigableConstId_NPCTalkerChatDurationTime = 50,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_SceneNoticeDurationTime", Value = 51)]
		ConfigableConstId_SceneNoticeDurationTime = 51,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_HiredCaptainRetireReserveFeatRate", Value = 52)]
		ConfigableConstId_HiredCaptainRetireReserveFeatRate = 52,
		            
		/// <summary>
		/// The retire reserve feat rate and item are 52 and 53. Both also have upper-case aliases
		/// in the block near the end of the enum.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_HiredCaptainRetireReserveFeatItemId", Value = 53)]
		ConfigableConstId_HiredCaptainRetireReserveFeatItemId = 53,
		            
		/// <summary>
		/// The three FeatsReplaceRateCount ids are consecutive at 54, 55 and 56, so CountN is 53 +
		/// N; Count2, for example, gives 53 + 2 = 55. A fourth count would need a number outside
		/// this run, because 57 already belongs to TechUpgradeCancelCostReturnPercent.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_HiredCaptainFeatsReplaceRateCount1", Value = 54)]
		ConfigableConstId_HiredCaptainFeatsReplaceRateCount1 = 54,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_HiredCaptainFeatsReplaceRateCount2", Value = 55)]
		ConfigableConstId_HiredCaptainFeatsReplaceRateCount2 = 55,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_HiredCaptainFeatsReplaceRateCount3", Value = 56)]
		ConfigableConstId_HiredCaptainFeatsReplaceRateCount3 = 56,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_TechUpgradeCancelCostReturnPercent", Value = 57)]
		ConfigableConstId_TechUpgradeCancelCostReturnPercent = 57,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_TechUpgradeTimeExchangeRate2RealMoney", Value = 58)]
		ConfigableConstId_TechUpgradeTimeExchangeRate2RealMoney = 58,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_TechUpgradeCaptainMainPropertiesCostMulti", Value = 59)]
		ConfigableConstId_TechUpgradeCaptainMainPropertiesCostMulti = 59,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_MotherShipSingleSolarSystemSpainTime", Value = 60)]
		ConfigableConstId_MotherShipSingleSolarSystemSpainTime = 60,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_MotherShipPerRealMonyCostTime", Value = 61)]
		ConfigableConstId_MotherShipPerRealMonyCostTime = 61,
		            
		/// <summary>
		/// Tech upgrade and production line settings look parallel but are not evenly spaced.
		/// Cancel return percent goes from 57 to 62 and the time exchange rate from 58 to 63, both
		/// a step of 5, while the captain main-properties multiplier goes from 59 to 67, a step of
		/// 8. Guild production cancel return percent is separate again at 198, so mapping one
		/// family onto another needs an explicit table rather than an offset.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ProductionLineCancelCostReturnPercent", Value = 62)]
		ConfigableConstId_ProductionLineCancelCostReturnPercent = 62,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ProductionLineTimeExchangeRate2RealMoney", Value = 63)]
		ConfigableConstId_ProductionLineTimeExchangeRate2RealMoney = 63,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ProductionLineMaxProduceTime", Value = 64)]
		ConfigableConstId_ProductionLineMaxProduceTime = 64,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ProductionLineInitCount", Value = 65)]
		ConfigableConstId_ProductionLineInitCount = 65,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ProductionLineMaxCount", Value = 66)]
		ConfigableConstId_ProductionLineMaxCount = 66,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ProductionCaptainMainPropertiesCostMulti", Value = 67)]
		ConfigableConstId_ProductionCaptainMainPropertiesCostMulti = 67,
		            
		/// <summary>
		/// The low, medium and high captain experience items are 68, 69 and 70. The aliases
		/// NpcCaptainTrainingSetting_MemoirsBookBlueItemId, PurpleItemId and OrangeItemId near the
		/// end resolve to these same three numbers, in that order.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_CaptainExpAddItemLowId", Value = 68)]
		ConfigableConstId_CaptainExpAddItemLowId = 68,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_CaptainExpAddItemMediumId", Value = 69)]
		ConfigableConstId_CaptainExpAddItemMediumId = 69,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_CaptainExpAddItemHighId", Value = 70)]
		ConfigableConstId_CaptainExpAddItemHighId = 70,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_KillRecordAvailableKillerTime", Value = 71)]
		ConfigableConstId_KillRecordAvailableKillerTime = 71,
		            
		/// <summary>
		/// The three base redeploy speed-up items are 72, 73 and 74, and each gets further names
		/// near the end. 72 is also REDEPLOY_ACCEL_ITEM_3_ID and ID_Base_Redeploy_Durable_Item_1,
		/// 73 is REDEPLOY_ACCEL_ITEM_2_ID and ID_Base_Redeploy_Production_Item_2, and 74 is
		/// REDEPLOY_ACCEL_ITEM_1_ID and ID_Base_Redeploy_Tech_Item_3.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_BaseRedeploySpeedUpItem1", Value = 72)]
		ConfigableConstId_BaseRedeploySpeedUpItem1 = 72,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_BaseRedeploySpeedUpItem2", Value = 73)]
		ConfigableConstId_BaseRedeploySpeedUpItem2 = 73,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_BaseRedeploySpeedUpItem3", Value = 74)]
		ConfigableConstId_BaseRedeploySpeedUpItem3 = 74,
		            
		/// <summary>
		/// The nine ids from 75 to 83 form a grid of three quantities (signal scan count max, scan
		/// probe count max, scan probe recharge CD), each for three modes (Delegate, Manual, PVP),
		/// in that order. The id for quantity k and mode m, both counted from 0, is 75 + 3k + m.
		/// PVP probe recharge is 75 + 3*2 + 2 = 83, and Manual probe count is 75 + 3 + 1 = 79.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DelegateSignalScanCountMax", Value = 75)]
		ConfigableConstId_DelegateSignalScanCountMax = 75,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ManualQuestSignalScanCountMax", Value = 76)]
		ConfigableConstId_ManualQuestSignalScanCountMax = 76,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_PVPSignalScanCountMax", Value = 77)]
		ConfigableConstId_PVPSignalScanCountMax = 77,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DelegateScanProbeCountMax", Value = 78)]
		ConfigableConstId_DelegateScanProbeCountMax = 78,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ManualScanProbeCountMax", Value = 79)]
		ConfigableConstId_ManualScanProbeCountMax = 79,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_PVPScanProbeCountMax", Value = 80)]
		ConfigableConstId_PVPScanProbeCountMax = 80,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DelegateScanProbeRechargeCD", Value = 81)]
		ConfigableConstId_DelegateScanProbeRechargeCD = 81,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ManualScanProbeRechargeCD", Value = 82)]
		ConfigableConstId_ManualScanProbeRechargeCD = 82,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_PVPScanProbeRechargeCD", Value = 83)]
		ConfigableConstId_PVPScanProbeRechargeCD = 83,
		            
		/// <summary>
		/// Minimum and maximum bounds are separate keys throughout the enum: 84 and 85 here, then
		/// 113 and 114, 115 and 116, 126 and 127, 144 and 145, 146 and 147, and 164 and 165. No
		/// member relates a pair, so a minimum stored above its maximum is not caught by anything
		/// declared here.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DelegateMissionCompleteTimeMin", Value = 84)]
		ConfigableConstId_DelegateMissionCompleteTimeMin = 84,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DelegateMissionCompleteTimeMax", Value = 85)]
		ConfigableConstId_DelegateMissionCompleteTimeMax = 85,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DelegateTransportOneJumpTime", Value = 86)]
		ConfigableConstId_DelegateTransportOneJumpTime = 86,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DelegateMissionCountInit", Value = 87)]
		ConfigableConstId_DelegateMissionCountInit = 87,
		            
		/// <summary>
		/// Initial and maximum counts come in adjacent pairs: delegate missions at 87 and 88, fleet
		/// ships at 89 and 90, and production lines at 65 and 66. The delegate mission ship count
		/// has only an initial id, 125, with no neighbouring maximum.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DelegateMissionCountMax", Value = 88)]
		ConfigableConstId_DelegateMissionCountMax = 88,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_FleetShipCountInit", Value = 89)]
		ConfigableConstId_FleetShipCountInit = 89,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_FleetShipCountMax", Value = 90)]
		ConfigableConstId_FleetShipCountMax = 90,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_PVPSignalScanJumpStep", Value = 91)]
		ConfigableConstId_PVPSignalScanJumpStep = 91,
		            
		/// <summary>
		/// TechUpgradeSpeedUpItemId1 to 3 are 92, 93 and 94, in the same order as their suffixes.
		/// This differs from the REDEPLOY_ACCEL aliases, whose slot numbers run opposite to the
		/// item numbers.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_TechUpgradeSpeedUpItemId1", Value = 92)]
		ConfigableConstId_TechUpgradeSpeedUpItemId1 = 92,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_TechUpgradeSpeedUpItemId2", Value = 93)]
		ConfigableConstId_TechUpgradeSpeedUpItemId2 = 93,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_TechUpgradeSpeedUpItemId3", Value = 94)]
		ConfigableConstId_TechUpgradeSpeedUpItemId3 = 94,
		            
		/// <summary>
		/// The crack time exchange rate and the two extra-slot costs are 95, 96 and 97. Each has
		/// one upper-case alias in the block near the end.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_CrackTimeExchangeRate2RealMoney", Value = 95)]
		ConfigableConstId_CrackTimeExchangeRate2RealMoney = 95,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_CrackExternSlotOneRealMoneyCost", Value = 96)]
		ConfigableConstId_CrackExternSlotOneRealMoneyCost = 96,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_CrackExternSlotTwoRealMoneyCost", Value = 97)]
		ConfigableConstId_CrackExternSlotTwoRealMoneyCost = 97,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ActivityPointInit", Value = 98)]
		ConfigableConstId_ActivityPointInit = 98,
		            
		/// <summary>
		/// Three countdown ids sit together at 99, 100 and 101. A further one,
		/// PlayerHostileBehaviorCountDownForLeaveSolarSystem, is 190, so the hostile-behaviour
		/// countdown has two keys, 101 and 190, each with its own value.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_JustCrimeCountDown", Value = 99)]
		ConfigableConstId_JustCrimeCountDown = 99,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_CriminalHunterCountDown", Value = 100)]
		ConfigableConstId_CriminalHunterCountDown = 100,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_PlayerHostileBehaviorCountDown", Value = 101)]
		ConfigableConstId_PlayerHostileBehaviorCountDown = 101,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_PVPTargetPlayerLevelMin", Value = 102)]
		ConfigableConstId_PVPTargetPlayerLevelMin = 102,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_UseStarGateBetweenStarFieldPlayerLevelLimit", Value = 103)]
		ConfigableConstId_UseStarGateBetweenStarFieldPlayerLevelLimit = 103,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DailyFreeQuestBurstRewardCompleteCount", Value = 104)]
		ConfigableConstId_DailyFreeQuestBurstRewardCompleteCount = 104,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DailyFreeQuestBurstRewardForItem", Value = 105)]
		ConfigableConstId_DailyFreeQuestBurstRewardForItem = 105,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DailyFreeQuestBurstRewardForExp", Value = 106)]
		ConfigableConstId_DailyFreeQuestBurstRewardForExp = 106,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DailyFreeQuestBurstRewardForCurrency", Value = 107)]
		ConfigableConstId_DailyFreeQuestBurstRewardForCurrency = 107,
		            
		/// <summary>
		/// The Infect settings occupy 108 to 116 without gaps. They run as three time ids (108 to
		/// 110), a security-level maximum (111), a jump distance (112), and then two min/max pairs
		/// for star group (113, 114) and initial progress (115, 116).
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_InfectCycleTime", Value = 108)]
		ConfigableConstId_InfectCycleTime = 108,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_InfectSelfHealingTime", Value = 109)]
		ConfigableConstId_InfectSelfHealingTime = 109,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_InfectSelfHealingAlertTime", Value = 110)]
		ConfigableConstId_InfectSelfHealingAlertTime = 110,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_InfectSolarSystemSecurityLevelMax", Value = 111)]
		ConfigableConstId_InfectSolarSystemSecurityLevelMax = 111,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_InfectFinalBattleOpenMultiCastJumpDistance", Value = 112)]
		ConfigableConstId_InfectFinalBattleOpenMultiCastJumpDistance = 112,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_InfectStarGroupMin", Value = 113)]
		ConfigableConstId_InfectStarGroupMin = 113,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_InfectStarGroupMax", Value = 114)]
		ConfigableConstId_InfectStarGroupMax = 114,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_InfectInitProgressMin", Value = 115)]
		ConfigableConstId_InfectInitProgressMin = 115,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_InfectInitProgressMax", Value = 116)]
		ConfigableConstId_InfectInitProgressMax = 116,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_BlueDevoderConfigId", Value = 117)]
		ConfigableConstId_BlueDevoderConfigId = 117,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_PropertiesAutoAddPlayerLevel", Value = 118)]
		ConfigableConstId_PropertiesAutoAddPlayerLevel = 118,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_PropertiesClearItemConfigId", Value = 119)]
		ConfigableConstId_PropertiesClearItemConfigId = 119,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_CharactorAttackPropertyGainMultiValue", Value = 120)]
		ConfigableConstId_CharactorAttackPropertyGainMultiValue = 120,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_CharactorDefencePropertyGainMultiValue", Value = 121)]
		ConfigableConstId_CharactorDefencePropertyGainMultiValue = 121,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_CharactorElectronPropertyGainMultiValue", Value = 122)]
		ConfigableConstId_CharactorElectronPropertyGainMultiValue = 122,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_CharactorDrivePropertyGainMultiValue", Value = 123)]
		ConfigableConstId_CharactorDrivePropertyGainMultiValue = 123,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_UserGuideIdForMotherShipRedploy", Value = 124)]
		ConfigableConstId_UserGuideIdForMotherShipRedploy = 124,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DelegateMissionShipCountInit", Value = 125)]
		ConfigableConstId_DelegateMissionShipCountInit = 125,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_WormholeSceneLifeTimeMin", Value = 126)]
		ConfigableConstId_WormholeSceneLifeTimeMin = 126,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_WormholeSceneLifeTimeMax", Value = 127)]
		ConfigableConstId_WormholeSceneLifeTimeMax = 127,
		            
		/// <summary>
		/// Protobuf writes enum numbers as varints of seven bits per byte, so ids 1 to 127 take one
		/// byte and this one, 128, is the first to need two: 128 becomes 0x80 0x01, and 148 becomes
		/// 0x94 0x01. Every id up to 16383 fits in two bytes, which covers the whole enum, whose
		/// largest explicit number is 321 (0xC1 0x02).
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DifficultGuideEmergencySignalReqRate", Value = 128)]
		ConfigableConstId_DifficultGuideEmergencySignalReqRate = 128,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DifficultGuideEmergencySignalBonusMulti", Value = 129)]
		ConfigableConstId_DifficultGuideEmergencySignalBonusMulti = 129,
		            
		/// <summary>
		/// Length limits are separate keys: ship name 130, player name 131 and ship template name
		/// 132. Production line name and tech name follow at 138 and 139, and the guild
		/// announcement, manifesto and store announcement limits sit at 250 to 252. The ship name
		/// limit also answers to MaxShipNameLength.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ShipNameMaxLength", Value = 130)]
		ConfigableConstId_ShipNameMaxLength = 130,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_PlayerNameMaxLength", Value = 131)]
		ConfigableConstId_PlayerNameMaxLength = 131,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ShipTemplateNameMaxLength", Value = 132)]
		ConfigableConstId_ShipTemplateNameMaxLength = 132,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_KillRecordLostBindMoneyCalcMulti", Value = 133)]
		ConfigableConstId_KillRecordLostBindMoneyCalcMulti = 133,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ItemStoreSpaceMax", Value = 134)]
		ConfigableConstId_ItemStoreSpaceMax = 134,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_WormholeDebuffEmegencyWarningBufPower", Value = 135)]
		ConfigableConstId_WormholeDebuffEmegencyWarningBufPower = 135,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_UseTechSpeedUpItemNoTipTimeLimit", Value = 136)]
		ConfigableConstId_UseTechSpeedUpItemNoTipTimeLimit = 136,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ShipSensitivityCalcValue", Value = 137)]
		ConfigableConstId_ShipSensitivityCalcValue = 137,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ProduceLineNameLengthInMotherShipPanel", Value = 138)]
		ConfigableConstId_ProduceLineNameLengthInMotherShipPanel = 138,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_TechNameLengthInMotherShipPanel", Value = 139)]
		ConfigableConstId_TechNameLengthInMotherShipPanel = 139,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_QuestPoolCountReduceInSolarSystemDifficultLevelMin", Value = 140)]
		ConfigableConstId_QuestPoolCountReduceInSolarSystemDifficultLevelMin = 140,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DelegateMissionPoolCountReduceInSolarSystemDifficultLevelMin", Value = 141)]
		ConfigableConstId_DelegateMissionPoolCountReduceInSolarSystemDifficultLevelMin = 141,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_PoolCountUpdateValue", Value = 142)]
		ConfigableConstId_PoolCountUpdateValue = 142,
		            
		/// <summary>
		/// Market price settings take 143 to 145 and auction settings 146 to 153. One more auction
		/// id, AuctionMaxBuyCount, is 174, outside that run, so a range check of 146 to 153 would
		/// not include it.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_MarketPriceUpdateTradeOrderCount", Value = 143)]
		ConfigableConstId_MarketPriceUpdateTradeOrderCount = 143,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_MarketPriceDailyUpdateMin", Value = 144)]
		ConfigableConstId_MarketPriceDailyUpdateMin = 144,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_MarketPriceDailyUpdateMax", Value = 145)]
		ConfigableConstId_MarketPriceDailyUpdateMax = 145,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_AuctionPriceLimitMin", Value = 146)]
		ConfigableConstId_AuctionPriceLimitMin = 146,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_AuctionPriceLimitMax", Value = 147)]
		ConfigableConstId_AuctionPriceLimitMax = 147,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_AuctionTradeTax", Value = 148)]
		ConfigableConstId_AuctionTradeTax = 148,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_AuctionItemOrderBriefListMaxCount", Value = 149)]
		ConfigableConstId_AuctionItemOrderBriefListMaxCount = 149,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_PlayerAuctionItemOrderCountMax", Value = 150)]
		ConfigableConstId_PlayerAuctionItemOrderCountMax = 150,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_AuctionOnShelvePeriodShort", Value = 151)]
		ConfigableConstId_AuctionOnShelvePeriodShort = 151,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_AuctionOnShelvePeriodLong", Value = 152)]
		ConfigableConstId_AuctionOnShelvePeriodLong = 152,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_AuctionItemFreezingTime", Value = 153)]
		ConfigableConstId_AuctionItemFreezingTime = 153,
		            
		/// <summary>
		/// The four camera shake scales, for shield broken, death, speed up and super gear trigger,
		/// are 154 to 157. They are keys distinct from DamageThreshholdForCameraShake at 31.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_CameraShakeScaleOnShieldBroken", Value = 154)]
		ConfigableConstId_CameraShakeScaleOnShieldBroken = 154,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_CameraShakeScaleOnDeath", Value = 155)]
		ConfigableConstId_CameraShakeScaleOnDeath = 155,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_CameraShakeScaleOnSpeedUp", Value = 156)]
		ConfigableConstId_CameraShakeScaleOnSpeedUp = 156,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_CameraShakeScaleOnSuperGearTrigger", Value = 157)]
		ConfigableConstId_CameraShakeScaleOnSuperGearTrigger = 157,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_PuzzleGameFristAssistCost", Value = 158)]
		ConfigableConstId_PuzzleGameFristAssistCost = 158,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_PuzzleGameSecondAssistCost", Value = 159)]
		ConfigableConstId_PuzzleGameSecondAssistCost = 159,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_PuzzleGamLastAssistCost", Value = 160)]
		ConfigableConstId_PuzzleGamLastAssistCost = 160,
		            
		/// <summary>
		/// The guild ids from 161 to 173 follow one another, but guild-prefixed ids continue from
		/// 192 onward and in scattered places up to 321, so the prefix does not bound a numeric
		/// range. GuildMemberCountMax here, 162, also answers to GuildInitialMemberLimit.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildSerachListMax", Value = 161)]
		ConfigableConstId_GuildSerachListMax = 161,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildMemberCountMax", Value = 162)]
		ConfigableConstId_GuildMemberCountMax = 162,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildJoinReqCountMax", Value = 163)]
		ConfigableConstId_GuildJoinReqCountMax = 163,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildRecommendMemberMin", Value = 164)]
		ConfigableConstId_GuildRecommendMemberMin = 164,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildRecommendMemberMax", Value = 165)]
		ConfigableConstId_GuildRecommendMemberMax = 165,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildRandomRegionSearchGuildCount", Value = 166)]
		ConfigableConstId_GuildRandomRegionSearchGuildCount = 166,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_CreateGuildPlayerLevel", Value = 167)]
		ConfigableConstId_CreateGuildPlayerLevel = 167,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_CreateGuildTradeMoneyCost", Value = 168)]
		ConfigableConstId_CreateGuildTradeMoneyCost = 168,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ChangeGuildNameAndCodeRealMoneyCost", Value = 169)]
		ConfigableConstId_ChangeGuildNameAndCodeRealMoneyCost = 169,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildDismissWaitingTime", Value = 170)]
		ConfigableConstId_GuildDismissWaitingTime = 170,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildJoinPlayerLevel", Value = 171)]
		ConfigableConstId_GuildJoinPlayerLevel = 171,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildJoinApplyTimeout", Value = 172)]
		ConfigableConstId_GuildJoinApplyTimeout = 172,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildLeaveRejoinCD", Value = 173)]
		ConfigableConstId_GuildLeaveRejoinCD = 173,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_AuctionMaxBuyCount", Value = 174)]
		ConfigableConstId_AuctionMaxBuyCount = 174,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_SolarSystemUIAutoHideTime", Value = 175)]
		ConfigableConstId_SolarSystemUIAutoHideTime = 175,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_SolarSystemUICameraOffsetWhenAutoHide", Value = 176)]
		ConfigableConstId_SolarSystemUICameraOffsetWhenAutoHide = 176,
		            
		/// <summary>
		/// The manual and delegate signal settings share one suffix order (LevelMultiMin,
		/// SpanFactor, SpanMax, ShiftFactor, ShiftMax), so each delegate id is the manual id plus
		/// 5. For example, ManualSignalSpanMax 179 + 5 = 184, which is DelegateSignalSpanMax.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ManualSignalLevelMultiMin", Value = 177)]
		ConfigableConstId_ManualSignalLevelMultiMin = 177,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ManualSignalSpanFactor", Value = 178)]
		ConfigableConstId_ManualSignalSpanFactor = 178,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ManualSignalSpanMax", Value = 179)]
		ConfigableConstId_ManualSignalSpanMax = 179,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ManualSignalShiftFactor", Value = 180)]
		ConfigableConstId_ManualSignalShiftFactor = 180,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ManualSignalShiftMax", Value = 181)]
		ConfigableConstId_ManualSignalShiftMax = 181,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DelegateSignalLevelMultiMin", Value = 182)]
		ConfigableConstId_DelegateSignalLevelMultiMin = 182,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DelegateSignalSpanFactor", Value = 183)]
		ConfigableConstId_DelegateSignalSpanFactor = 183,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DelegateSignalSpanMax", Value = 184)]
		ConfigableConstId_DelegateSignalSpanMax = 184,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DelegateSignalShiftFactor", Value = 185)]
		ConfigableConstId_DelegateSignalShiftFactor = 185,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DelegateSignalShiftMax", Value = 186)]
		ConfigableConstId_DelegateSignalShiftMax = 186,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_Navagation2PlayerRoundRaduis", Value = 187)]
		ConfigableConstId_Navagation2PlayerRoundRaduis = 187,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_InvestigateUnlockPlayerLevel", Value = 188)]
		ConfigableConstId_InvestigateUnlockPlayerLevel = 188,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_WeaponEquipFireRangeCheckRatio", Value = 189)]
		ConfigableConstId_WeaponEquipFireRangeCheckRatio = 189,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_PlayerHostileBehaviorCountDownForLeaveSolarSystem", Value = 190)]
		ConfigableConstId_PlayerHostileBehaviorCountDownForLeaveSolarSystem = 190,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ChangeGuildLogoRealMoneyCost", Value = 191)]
		ConfigableConstId_ChangeGuildLogoRealMoneyCost = 191,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildLeaderTransferWaitingTime", Value = 192)]
		ConfigableConstId_GuildLeaderTransferWaitingTime = 192,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildLeaderAutoTransferDay", Value = 193)]
		ConfigableConstId_GuildLeaderAutoTransferDay = 193,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildStaffingLogExpireDay", Value = 194)]
		ConfigableConstId_GuildStaffingLogExpireDay = 194,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ChipSchemeUnlockTradeMoneyCost2", Value = 195)]
		ConfigableConstId_ChipSchemeUnlockTradeMoneyCost2 = 195,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_ChipSchemeUnlockTradeMoneyCost3", Value = 196)]
		ConfigableConstId_ChipSchemeUnlockTradeMoneyCost3 = 196,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_MaxGuildActionJumpDistance", Value = 197)]
		ConfigableConstId_MaxGuildActionJumpDistance = 197,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildProductionCancelCostReturnPercent", Value = 198)]
		ConfigableConstId_GuildProductionCancelCostReturnPercent = 198,
		            
		/// <summary>
		/// Guild production speed-up costs for low, mid and high level are 199, 200 and 201, and
		/// the matching reduce times are 202, 203 and 204. Each reduce-time id is therefore its
		/// cost id plus 3; for mid level, 200 + 3 = 203.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildProductionLowLevelSpeedUpCost", Value = 199)]
		ConfigableConstId_GuildProductionLowLevelSpeedUpCost = 199,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildProductionMidLevelSpeedUpCost", Value = 200)]
		ConfigableConstId_GuildProductionMidLevelSpeedUpCost = 200,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildProductionHighLevelSpeedUpCost", Value = 201)]
		ConfigableConstId_GuildProductionHighLevelSpeedUpCost = 201,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildProductionLowLevelSpeedUpReduceTime", Value = 202)]
		ConfigableConstId_GuildProductionLowLevelSpeedUpReduceTime = 202,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildProductionMidLevelSpeedUpReduceTime", Value = 203)]
		ConfigableConstId_GuildProductionMidLevelSpeedUpReduceTime = 203,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildProductionHighLevelSpeedUpReduceTime", Value = 204)]
		ConfigableConstId_GuildProductionHighLevelSpeedUpReduceTime = 204,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildDonateTradeMoneySumLimitOneDay", Value = 205)]
		ConfigableConstId_GuildDonateTradeMoneySumLimitOneDay = 205,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildEditorAnnouncementCountdownTime", Value = 206)]
		ConfigableConstId_GuildEditorAnnouncementCountdownTime = 206,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildPurchaseItemCountLimit", Value = 207)]
		ConfigableConstId_GuildPurchaseItemCountLimit = 207,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildActionSolarSystemGuildMineralOutputRateMin", Value = 208)]
		ConfigableConstId_GuildActionSolarSystemGuildMineralOutputRateMin = 208,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildActionValidTime", Value = 209)]
		ConfigableConstId_GuildActionValidTime = 209,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildCompensationExpireDays", Value = 210)]
		ConfigableConstId_GuildCompensationExpireDays = 210,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildCompensationTimeoutHours", Value = 211)]
		ConfigableConstId_GuildCompensationTimeoutHours = 211,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildCompensationDailyDonateCountLimit", Value = 212)]
		ConfigableConstId_GuildCompensationDailyDonateCountLimit = 212,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildCompensationDefaultAutomaticCompensation", Value = 213)]
		ConfigableConstId_GuildCompensationDefaultAutomaticCompensation = 213,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildSentryProbeUseCoolingDownTime", Value = 214)]
		ConfigableConstId_GuildSentryProbeUseCoolingDownTime = 214,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildSentryTargetKeepingTimeAfterLeaveSolarSystem", Value = 215)]
		ConfigableConstId_GuildSentryTargetKeepingTimeAfterLeaveSolarSystem = 215,
		            
		/// <summary>
		/// The six guild sentry threat values are 216 to 221, in this order: entering a solar
		/// system, jump end, entering a quest scene, entering an invade scene, PVP attack and PVP
		/// kill. They come after the probe cooldown (214) and target keeping time (215), while the
		/// probe duration sits at 321, at the far end.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildSentryThreatValueEnterSolarSystem", Value = 216)]
		ConfigableConstId_GuildSentryThreatValueEnterSolarSystem = 216,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildSentryThreatValueJumpEnd", Value = 217)]
		ConfigableConstId_GuildSentryThreatValueJumpEnd = 217,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildSentryThreatValueEnterQuestScene", Value = 218)]
		ConfigableConstId_GuildSentryThreatValueEnterQuestScene = 218,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildSentryThreatValueEnterInvadeScene", Value = 219)]
		ConfigableConstId_GuildSentryThreatValueEnterInvadeScene = 219,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildSentryThreatValuePVPAttack", Value = 220)]
		ConfigableConstId_GuildSentryThreatValuePVPAttack = 220,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildSentryThreatValuePVPKill", Value = 221)]
		ConfigableConstId_GuildSentryThreatValuePVPKill = 221,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_SolarSystemFlourishValueDowngradingParam", Value = 222)]
		ConfigableConstId_SolarSystemFlourishValueDowngradingParam = 222,
		            
		/// <summary>
		/// Building and sovereign battles each get a prepare time and a reinforcement end random
		/// time, at 223/224 and 225/226. The sovereign id of either kind is therefore the building
		/// id plus 2 (223 + 2 = 225, 224 + 2 = 226). The sovereign declaration and next-start ids,
		/// 227 and 228, have no building counterpart.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildBuildingBattlePrepareTime", Value = 223)]
		ConfigableConstId_GuildBuildingBattlePrepareTime = 223,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildBuildingBattleReinforcementEndRandTime", Value = 224)]
		ConfigableConstId_GuildBuildingBattleReinforcementEndRandTime = 224,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildSovereignBattlePrepareTime", Value = 225)]
		ConfigableConstId_GuildSovereignBattlePrepareTime = 225,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildSovereignBattleReinforcementEndRandTime", Value = 226)]
		ConfigableConstId_GuildSovereignBattleReinforcementEndRandTime = 226,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildSovereignBattleDeclarationDuringTime", Value = 227)]
		ConfigableConstId_GuildSovereignBattleDeclarationDuringTime = 227,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildSovereignBattleNextStartMinTime", Value = 228)]
		ConfigableConstId_GuildSovereignBattleNextStartMinTime = 228,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildBuildingDeployUpgradeMaxCount", Value = 229)]
		ConfigableConstId_GuildBuildingDeployUpgradeMaxCount = 229,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildProductionDefaultCount", Value = 230)]
		ConfigableConstId_GuildProductionDefaultCount = 230,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildDonateTradeMoneyJoinTimeLimit", Value = 231)]
		ConfigableConstId_GuildDonateTradeMoneyJoinTimeLimit = 231,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_BattleSceneTotalPlayerCountLimit", Value = 232)]
		ConfigableConstId_BattleSceneTotalPlayerCountLimit = 232,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_BattleSceneTriggerKickPlayerCountThreshold", Value = 233)]
		ConfigableConstId_BattleSceneTriggerKickPlayerCountThreshold = 233,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_BattleSceneKickPlayerCountdownSeconds", Value = 234)]
		ConfigableConstId_BattleSceneKickPlayerCountdownSeconds = 234,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildCurrencyLogListPerPage", Value = 235)]
		ConfigableConstId_GuildCurrencyLogListPerPage = 235,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_HiredCaptainArrivedAudioDelayTime", Value = 236)]
		ConfigableConstId_HiredCaptainArrivedAudioDelayTime = 236,
		            
		/// <summary>
		/// Guild mining balance ids are 237 to 242, plus GuildMiningBalanceShipStayTime at 246,
		/// past three unrelated ids (243 to 245). A walk over the mining ids by range would have to
		/// add 246 separately.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildMiningBalancingOverTime", Value = 237)]
		ConfigableConstId_GuildMiningBalancingOverTime = 237,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildMiningBalanceTimeTimeSpan", Value = 238)]
		ConfigableConstId_GuildMiningBalanceTimeTimeSpan = 238,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildMiningBalanceTimeRandomValue", Value = 239)]
		ConfigableConstId_GuildMiningBalanceTimeRandomValue = 239,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildMiningBalancingTimeForOneRound", Value = 240)]
		ConfigableConstId_GuildMiningBalancingTimeForOneRound = 240,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildMiningBalancingRoundTimeSpan", Value = 241)]
		ConfigableConstId_GuildMiningBalancingRoundTimeSpan = 241,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildMiningBalanceShipDropRatio", Value = 242)]
		ConfigableConstId_GuildMiningBalanceShipDropRatio = 242,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildDonateWeekRankingRefreshFrequency", Value = 243)]
		ConfigableConstId_GuildDonateWeekRankingRefreshFrequency = 243,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildActionCompletedCloseTime", Value = 244)]
		ConfigableConstId_GuildActionCompletedCloseTime = 244,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildBattleReinforcementEndTimeSetCD", Value = 245)]
		ConfigableConstId_GuildBattleReinforcementEndTimeSetCD = 245,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildMiningBalanceShipStayTime", Value = 246)]
		ConfigableConstId_GuildMiningBalanceShipStayTime = 246,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_BattleManipulationGuideCondition_MaxLevel", Value = 247)]
		ConfigableConstId_BattleManipulationGuideCondition_MaxLevel = 247,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_BattleManipulationGuideCondition_CompleteQuest", Value = 248)]
		ConfigableConstId_BattleManipulationGuideCondition_CompleteQuest = 248,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildMessageExpireDay", Value = 249)]
		ConfigableConstId_GuildMessageExpireDay = 249,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildAnnoucementLengthLimit", Value = 250)]
		ConfigableConstId_GuildAnnoucementLengthLimit = 250,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildManifestoLengthLimit", Value = 251)]
		ConfigableConstId_GuildManifestoLengthLimit = 251,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildStoreAnnoucementLengthLimit", Value = 252)]
		ConfigableConstId_GuildStoreAnnoucementLengthLimit = 252,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_OperationCDTimeInSpace", Value = 253)]
		ConfigableConstId_OperationCDTimeInSpace = 253,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_SearchMapSubstringMaxChar", Value = 254)]
		ConfigableConstId_SearchMapSubstringMaxChar = 254,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_AFKExpFactor", Value = 255)]
		ConfigableConstId_AFKExpFactor = 255,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_AllianceCreateGuildTradeMoneyCost", Value = 256)]
		ConfigableConstId_AllianceCreateGuildTradeMoneyCost = 256,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_AllianceNameChangeGuildTradeMoneyCost", Value = 257)]
		ConfigableConstId_AllianceNameChangeGuildTradeMoneyCost = 257,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_AllianceLogoChangeGuildTradeMoneyCost", Value = 258)]
		ConfigableConstId_AllianceLogoChangeGuildTradeMoneyCost = 258,
		            
		/// <summary>
		/// Some names carry a unit, such as AllianceRejoinCDHours and AllianceRegionChangeCDMinutes
		/// here, AllianceMailSendCDSeconds at 309 and GuildCompensationExpireDays at 210, while
		/// many other time ids carry none. The enum itself fixes no unit, so a value read under one
		/// id cannot be assumed to share the unit of another.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_AllianceRejoinCDHours", Value = 259)]
		ConfigableConstId_AllianceRejoinCDHours = 259,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_AllianceRegionChangeCDMinutes", Value = 260)]
		ConfigableConstId_AllianceRegionChangeCDMinutes = 260,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_AllianceAnnouncementChangeCDMinutes", Value = 261)]
		ConfigableConstId_AllianceAnnouncementChangeCDMinutes = 261,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_PanGalaNpcShopSaleItemListID", Value = 262)]
		ConfigableConstId_PanGalaNpcShopSaleItemListID = 262,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_TradeLegalRefreshTimeSpanMinutes", Value = 263)]
		ConfigableConstId_TradeLegalRefreshTimeSpanMinutes = 263,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_TradeIllegalRefreshTimeSpanMinutes", Value = 264)]
		ConfigableConstId_TradeIllegalRefreshTimeSpanMinutes = 264,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_AllianceInviteExpireTimeHours", Value = 265)]
		ConfigableConstId_AllianceInviteExpireTimeHours = 265,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_LimitDamageBufResetPeriod", Value = 266)]
		ConfigableConstId_LimitDamageBufResetPeriod = 266,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_HangarShipSalvageRealmMoneyCost", Value = 267)]
		ConfigableConstId_HangarShipSalvageRealmMoneyCost = 267,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_HangarShipSalvageItemId", Value = 268)]
		ConfigableConstId_HangarShipSalvageItemId = 268,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_SolarSystemTransferTimeOut", Value = 269)]
		ConfigableConstId_SolarSystemTransferTimeOut = 269,
		            
		/// <summary>
		/// This is SpaceSignalCoolDownTime, 270; a member spelled SpaceSignalCooldownTime,
		/// differing only in the case of one letter, is 302. They are separate keys with separate
		/// values, so picking the wrong spelling compiles and reads the other one.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_SpaceSignalCoolDownTime", Value = 270)]
		ConfigableConstId_SpaceSignalCoolDownTime = 270,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildTradeTransportShipLeaveSceneStayTime", Value = 271)]
		ConfigableConstId_GuildTradeTransportShipLeaveSceneStayTime = 271,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildTradeTransportShipEnterSceneStayTime", Value = 272)]
		ConfigableConstId_GuildTradeTransportShipEnterSceneStayTime = 272,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildTradeTransportShipJumpingTimeWithinSolarSystem", Value = 273)]
		ConfigableConstId_GuildTradeTransportShipJumpingTimeWithinSolarSystem = 273,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildTradeTransportShipJumpingTimeBetweenSolarSystem", Value = 274)]
		ConfigableConstId_GuildTradeTransportShipJumpingTimeBetweenSolarSystem = 274,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildTradeTransportShipDropRatio", Value = 275)]
		ConfigableConstId_GuildTradeTransportShipDropRatio = 275,
		            
		/// <summary>
		/// Battle pass settings take 276 to 285, except 283, which is GuildCurrencyLogListMaxCount.
		/// Most of them gain aliases at the end, and 276, 277 and 281 each answer to three names in
		/// all.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_BattlePassLevelExp", Value = 276)]
		ConfigableConstId_BattlePassLevelExp = 276,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_BattlePassLevelPrice", Value = 277)]
		ConfigableConstId_BattlePassLevelPrice = 277,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_BattlePassUpgradePrice", Value = 278)]
		ConfigableConstId_BattlePassUpgradePrice = 278,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_BattlePassUpgradePackagePrice", Value = 279)]
		ConfigableConstId_BattlePassUpgradePackagePrice = 279,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_BattlePassUpgradeExpBonus", Value = 280)]
		ConfigableConstId_BattlePassUpgradeExpBonus = 280,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_BattlePassPeriodDuration", Value = 281)]
		ConfigableConstId_BattlePassPeriodDuration = 281,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_BattlePassChallageGroupDuration", Value = 282)]
		ConfigableConstId_BattlePassChallageGroupDuration = 282,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildCurrencyLogListMaxCount", Value = 283)]
		ConfigableConstId_GuildCurrencyLogListMaxCount = 283,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_BattlePassUpgradePackageAddLevel", Value = 284)]
		ConfigableConstId_BattlePassUpgradePackageAddLevel = 284,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_BattlePassRefreshHour", Value = 285)]
		ConfigableConstId_BattlePassRefreshHour = 285,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildTradeTax", Value = 286)]
		ConfigableConstId_GuildTradeTax = 286,
		            
		/// <summary>
		/// FactionCreditMax takes the lower number, 287, and FactionCreditMin the higher, 288. The
		/// order of these ids is therefore the reverse of the min-then-max order used elsewhere in
		/// the enum, so pick them by name rather than by position.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_FactionCreditMax", Value = 287)]
		ConfigableConstId_FactionCreditMax = 287,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_FactionCreditMin", Value = 288)]
		ConfigableConstId_FactionCreditMin = 288,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildInformationPointDonateGuildGalaFactor", Value = 289)]
		ConfigableConstId_GuildInformationPointDonateGuildGalaFactor = 289,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildTradeMoneyDonateGuildGalaFactor", Value = 290)]
		ConfigableConstId_GuildTradeMoneyDonateGuildGalaFactor = 290,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildCompensationDonateGuildGalaFactor", Value = 291)]
		ConfigableConstId_GuildCompensationDonateGuildGalaFactor = 291,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_RechargeRMBRealMoneyExchangeFactor", Value = 292)]
		ConfigableConstId_RechargeRMBRealMoneyExchangeFactor = 292,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildFalgShipFuelItemId", Value = 293)]
		ConfigableConstId_GuildFalgShipFuelItemId = 293,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_RechargeOrderTimeoutSeconds", Value = 294)]
		ConfigableConstId_RechargeOrderTimeoutSeconds = 294,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildEvaluateScoreMinValue", Value = 295)]
		ConfigableConstId_GuildEvaluateScoreMinValue = 295,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_AllianceEvaluateScoreMinValue", Value = 296)]
		ConfigableConstId_AllianceEvaluateScoreMinValue = 296,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_SpaceSignalNavigationFailedSignalConfigId", Value = 297)]
		ConfigableConstId_SpaceSignalNavigationFailedSignalConfigId = 297,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_MovementStateStartReturn2RequiredPositionBufId", Value = 298)]
		ConfigableConstId_MovementStateStartReturn2RequiredPositionBufId = 298,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_CheckFreeQuestLowRewardMaxLevel", Value = 299)]
		ConfigableConstId_CheckFreeQuestLowRewardMaxLevel = 299,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_RechargeMonthlyCardNearExpireNotificationHours", Value = 300)]
		ConfigableConstId_RechargeMonthlyCardNearExpireNotificationHours = 300,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildFlagShipOptLogListMaxCount", Value = 301)]
		ConfigableConstId_GuildFlagShipOptLogListMaxCount = 301,
		            
		/// <summary>
		/// This is 302, a different key from SpaceSignalCoolDownTime at 270, even though the two
		/// names differ only in the case of one letter.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_SpaceSignalCooldownTime", Value = 302)]
		ConfigableConstId_SpaceSignalCooldownTime = 302,
		            
		/// <summary>
		/// The flag-ship super weapon original energy percent has two separate keys: 303 for the
		/// initial value and 304 for jumping end.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_FlagShipInitSuperWeaponEquipOrignalEnergyPercent", Value = 303)]
		ConfigableConstId_FlagShipInitSuperWeaponEquipOrignalEnergyPercent = 303,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_FlagShipJumpingEndSuperWeaponEquipOrignalEnergyPercent", Value = 304)]
		ConfigableConstId_FlagShipJumpingEndSuperWeaponEquipOrignalEnergyPercent = 304,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_FactionCreditQuestrCooldownHour", Value = 305)]
		ConfigableConstId_FactionCreditQuestrCooldownHour = 305,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_FactionCreditRefreshCooldownHour", Value = 306)]
		ConfigableConstId_FactionCreditRefreshCooldownHour = 306,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_AppScoreFirstCheckQuestId", Value = 307)]
		ConfigableConstId_AppScoreFirstCheckQuestId = 307,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_AppScoreSecondCheckQuestId", Value = 308)]
		ConfigableConstId_AppScoreSecondCheckQuestId = 308,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_AllianceMailSendCDSeconds", Value = 309)]
		ConfigableConstId_AllianceMailSendCDSeconds = 309,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildFlagShipOffLineAutoPackTime", Value = 310)]
		ConfigableConstId_GuildFlagShipOffLineAutoPackTime = 310,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_CheckFreeQuestLowRewardIntervalLevel", Value = 311)]
		ConfigableConstId_CheckFreeQuestLowRewardIntervalLevel = 311,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildBenefitsAfterJoinHours", Value = 312)]
		ConfigableConstId_GuildBenefitsAfterJoinHours = 312,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_DefaultCameraOffsetMultiForFlagShip", Value = 313)]
		ConfigableConstId_DefaultCameraOffsetMultiForFlagShip = 313,
		            
		/// <summary>
		/// From here to NoteSignalItemAdd the C# names drop the ConfigableConstId_ prefix, while
		/// the ProtoEnum Name keeps it. Code must write ConfigableConstId.NoteSignalExpAdd, and
		/// Enum.Parse, which matches C# member names, throws for the prefixed spelling. The
		/// protobuf name and the number 315 are unaffected by the shorter C# name.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_NoteSignalExpirationDuration", Value = 314)]
		NoteSignalExpirationDuration = 314,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_NoteSignalExpAdd", Value = 315)]
		NoteSignalExpAdd = 315,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_NoteSignalMoneyAdd", Value = 316)]
		NoteSignalMoneyAdd = 316,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_NoteSignalItemAdd", Value = 317)]
		NoteSignalItemAdd = 317,
		            
		/// <summary>
		/// The MemoirBook item ids are 318, 319 and 320. The NpcCaptainTrainingSetting_MemoirsBook
		/// aliases near the end resolve to 68, 69 and 70, the captain experience items, not to
		/// these three.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_MemoirBookRecoverItemId", Value = 318)]
		ConfigableConstId_MemoirBookRecoverItemId = 318,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_MemoirBookCollectItemId", Value = 319)]
		ConfigableConstId_MemoirBookCollectItemId = 319,
		            
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_MemoirBookGrowUpItemId", Value = 320)]
		ConfigableConstId_MemoirBookGrowUpItemId = 320,
		            
		/// <summary>
		/// How long a guild sentry probe keeps watching, in seconds.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ConfigableConstId_GuildSentryProbeDuration", Value = 321)]
		ConfigableConstId_GuildSentryProbeDuration = 321,

		// The names below are the ones some callers use for settings listed above; each has the
		// value of the setting it names, so both spellings read the same table row.
		ConfigableConstId_GuildLossCompensationLimitTimeSpan = ConfigableConstId_GuildCompensationTimeoutHours,
		/// <summary>
		/// This alias and the one just above share 212 and 211 with the guild compensation
		/// donate-count and timeout ids. When two names share a number, ToString and Enum.GetName
		/// return one of them with no guaranteed choice, so text built from such a value may show
		/// either spelling.
		/// </summary>
		ConfigableConstId_MaxGuildLossCompensationDonateTimesPerDay = ConfigableConstId_GuildCompensationDailyDonateCountLimit,
		/// <summary>
		/// An alias and the member it names are the same constant, here 49, so a switch cannot use
		/// both as case labels; the compiler rejects the duplicate. Likewise, a dictionary keyed by
		/// this enum holds one entry for both names, and a second Add with the other spelling
		/// throws.
		/// </summary>
		FreePublicStarFieldChatItemId = ConfigableConstId_StarFieldChatPropId,
		/// <summary>
		/// Aliases carry no ProtoEnum attribute. A value set through ItemStore_TotalCapacity is
		/// just 134, and protobuf's binary form writes that number, so it comes back as 134 under
		/// whichever name is then chosen for it.
		/// </summary>
		ItemStore_TotalCapacity = ConfigableConstId_ItemStoreSpaceMax,
		/// <summary>
		/// Enum.Parse accepts either spelling, so parsing MaxShipNameLength and parsing
		/// ConfigableConstId_ShipNameMaxLength both give 130.
		/// </summary>
		MaxShipNameLength = ConfigableConstId_ShipNameMaxLength,
		/// <summary>
		/// GuildInitialMemberLimit is 162, the same key as GuildMemberCountMax, so any lookup by id
		/// returns one value for both names; the two cannot be configured apart.
		/// </summary>
		GuildInitialMemberLimit = ConfigableConstId_GuildMemberCountMax,
		/// <summary>
		/// ID_SOLAR_SYSTEM_TRANSFER_TIME_OUT_LIMIT is 269, the solar system transfer timeout id.
		/// </summary>
		ID_SOLAR_SYSTEM_TRANSFER_TIME_OUT_LIMIT = ConfigableConstId_SolarSystemTransferTimeOut,
		/// <summary>
		/// Id 267 has three names: the hangar salvage cost member, this alias and
		/// ConfigableConstId_BuyShipSalvageSalePriceInIRbyMoney further down. All three read one
		/// value.
		/// </summary>
		CONFIGABLE_CONST_PVE_UNPACK_DESTROYED_SHIP_COST_RMB_COUNT = ConfigableConstId_HangarShipSalvageRealmMoneyCost,
		/// <summary>
		/// The item-id alias (53) is declared before the rate alias (52), but each number follows
		/// the member it names, not the order of declaration here.
		/// </summary>
		COMMON_INFO_STAR_NPCSHIP_RETIREITEMID = ConfigableConstId_HiredCaptainRetireReserveFeatItemId,
		COMMON_INFO_STAR_RETIREEXPRITEM_RATE_PERITEM = ConfigableConstId_HiredCaptainRetireReserveFeatRate,
		/// <summary>
		/// CRACK_1MINUTEDIAMOND is 95, the crack time exchange rate id.
		/// </summary>
		CRACK_1MINUTEDIAMOND = ConfigableConstId_CrackTimeExchangeRate2RealMoney,
		/// <summary>
		/// The alias ending UNLOCK4DIAMOND is 96, the ExternSlotOne cost, and the next one, ending
		/// UNLOCK5DIAMOND, is 97, the ExternSlotTwo cost.
		/// </summary>
		CRACKSLOT_UNLOCK4DIAMOND = ConfigableConstId_CrackExternSlotOneRealMoneyCost,
		CRACKSLOT_UNLOCK5DIAMOND = ConfigableConstId_CrackExternSlotTwoRealMoneyCost,
		// The redeploy screen's slots 1-3, the same settings as the task's tech, production and
		// durable items below (ID_Base_Redeploy_*): a slot's tap uses the item it shows.
		REDEPLOY_ACCEL_ITEM_1_ID = ConfigableConstId_BaseRedeploySpeedUpItem3,
		/// <summary>
		/// Slot 2 is the one slot whose number matches its item: REDEPLOY_ACCEL_ITEM_2_ID is 73,
		/// BaseRedeploySpeedUpItem2.
		/// </summary>
		REDEPLOY_ACCEL_ITEM_2_ID = ConfigableConstId_BaseRedeploySpeedUpItem2,
		/// <summary>
		/// Slot 3 resolves to 72, BaseRedeploySpeedUpItem1, mirroring slot 1, which resolves to 74.
		/// </summary>
		REDEPLOY_ACCEL_ITEM_3_ID = ConfigableConstId_BaseRedeploySpeedUpItem1,
		/// <summary>
		/// ID_Base_Redeploy_Durable_Item_1 is 72 too, so it and REDEPLOY_ACCEL_ITEM_3_ID are one
		/// constant and compare equal.
		/// </summary>
		ID_Base_Redeploy_Durable_Item_1 = ConfigableConstId_BaseRedeploySpeedUpItem1,
		/// <summary>
		/// The salvage store item alias is 268, the hangar salvage item id.
		/// </summary>
		ConfigableConstId_ShipSalvageStoreItemId = ConfigableConstId_HangarShipSalvageItemId,
		/// <summary>
		/// This third name for 267 is the same constant as
		/// CONFIGABLE_CONST_PVE_UNPACK_DESTROYED_SHIP_COST_RMB_COUNT and the hangar salvage cost
		/// member.
		/// </summary>
		ConfigableConstId_BuyShipSalvageSalePriceInIRbyMoney = ConfigableConstId_HangarShipSalvageRealmMoneyCost,
		/// <summary>
		/// This is 73, one constant with REDEPLOY_ACCEL_ITEM_2_ID.
		/// </summary>
		ID_Base_Redeploy_Production_Item_2 = ConfigableConstId_BaseRedeploySpeedUpItem2,
		/// <summary>
		/// This is 74, one constant with REDEPLOY_ACCEL_ITEM_1_ID, so the tech item 3 alias and the
		/// slot 1 alias compare equal.
		/// </summary>
		ID_Base_Redeploy_Tech_Item_3 = ConfigableConstId_BaseRedeploySpeedUpItem3,
		/// <summary>
		/// Blue, purple and orange map in order to 68, 69 and 70, the low, medium and high captain
		/// experience items.
		/// </summary>
		NpcCaptainTrainingSetting_MemoirsBookBlueItemId = ConfigableConstId_CaptainExpAddItemLowId,
		NpcCaptainTrainingSetting_MemoirsBookPurpleItemId = ConfigableConstId_CaptainExpAddItemMediumId,
		NpcCaptainTrainingSetting_MemoirsBookOrangeItemId = ConfigableConstId_CaptainExpAddItemHighId,
		/// <summary>
		/// The BattlePass_ aliases map in order onto 276 to 282 and then 284. BattlePass_Price is
		/// 278, the upgrade price, not 277, which BattlePass_PriceExpOfLevel holds.
		/// </summary>
		BattlePass_ExpPerLevel = ConfigableConstId_BattlePassLevelExp,
		BattlePass_PriceExpOfLevel = ConfigableConstId_BattlePassLevelPrice,
		BattlePass_Price = ConfigableConstId_BattlePassUpgradePrice,
		BattlePass_PackagePrice = ConfigableConstId_BattlePassUpgradePackagePrice,
		BattlePass_ExpBonus = ConfigableConstId_BattlePassUpgradeExpBonus,
		BattlePass_PeriodDuration = ConfigableConstId_BattlePassPeriodDuration,
		BattlePass_ChallengeQuestGroupDuration = ConfigableConstId_BattlePassChallageGroupDuration,
		BattlePass_PackageExtraAddLevel = ConfigableConstId_BattlePassUpgradePackageAddLevel,
		/// <summary>
		/// This second set of battle pass aliases gives level exp modulo as 276, level purchase
		/// consume price as 277 and period days as 281, each already named by a BattlePass_ alias
		/// above.
		/// </summary>
		ConfigableConstId_BattlePassLevelExpModulo = ConfigableConstId_BattlePassLevelExp,
		ConfigableConstId_BattlePassLevelPurchaseConsumePrice = ConfigableConstId_BattlePassLevelPrice,
		ConfigableConstId_BattlePassPeriodDays = ConfigableConstId_BattlePassPeriodDuration,
		/// <summary>
		/// MaxAuctionSellCount is 150, the player auction item order count max.
		/// </summary>
		ConfigableConstId_MaxAuctionSellCount = ConfigableConstId_PlayerAuctionItemOrderCountMax,
		/// <summary>
		/// MaxAuctionPurchaseCount is 174, the same as AuctionMaxBuyCount. DistanceStandardAU,
		/// declared after it, is the one member whose number is set from outside this enum.
		/// </summary>
		ConfigableConstId_MaxAuctionPurchaseCount = ConfigableConstId_AuctionMaxBuyCount,

		/// <summary>
		/// Not a row of this table: the key of the astronomical unit in the galaxy-generation
		/// constants (GEConfigableConstId_AU), read through GetConfigDataGEConfigableConst.
		/// </summary>
		DistanceStandardAU = GEConfigableConstId.GEConfigableConstId_AU,
	}
	
}
