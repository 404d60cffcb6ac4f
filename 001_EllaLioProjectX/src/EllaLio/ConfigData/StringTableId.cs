/*
 * Declares the integer keys of a string table as an enum that protobuf-net can serialize, so
 * config data and messages can name a message, label, unit or prompt by number. Each member
 * carries a ProtoEnumAttribute whose Name repeats the member name and whose Value repeats its
 * number. Only the number goes on the wire, so the numbers must stay fixed, not the names. Members
 * are listed in alphabetical order of name. Most numbers are assigned in a run that counts up from
 * 0 with the listing, and members valued 897 to 969 or 38400 to 38404 sit where the run skips
 * numbers. A closing alias reuses 186 under a second name, so a value read back from data cannot
 * show which of the two names was written.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// ProtoContractAttribute registers the enum with protobuf-net under the contract name
    /// StringTableId. Protobuf writes an enum field as a varint of its integer value, so serialized
    /// data holds the numbers below and never the member names. Renumbering a member changes the
    /// meaning of every stored or sent value that used its old number: that value then resolves to
    /// another member or to no name at all. Renaming a member while keeping its number leaves
    /// existing data readable.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = @"StringTableId")]
    public enum StringTableId
    {
        /// <summary>
        /// Value 0 makes this member default(StringTableId). A new field, array element or
        /// zero-filled struct of this type reads as this member without any assignment, so a value
        /// that was never set looks the same as a deliberate choice of it. As a varint, 0 encodes
        /// in the single byte 0x00.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AbandonSalvageDetoryedShipConfirm", Value = 0)]
        StringTableId_AbandonSalvageDetoryedShipConfirm = 0,
        /// <summary>
        /// From 0 up to 11, each member's number equals its zero-based position in the listing.
        /// That link holds wherever the run continues, so a member's place in the alphabetical list
        /// predicts its number until an out-of-run value appears.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AcceptQuestTip", Value = 1)]
        StringTableId_AcceptQuestTip = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AccountBan", Value = 2)]
        StringTableId_AccountBan = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AccountNameOrPasswordWrong", Value = 3)]
        StringTableId_AccountNameOrPasswordWrong = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ActiveEquip", Value = 4)]
        StringTableId_ActiveEquip = 4,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ActivityNotStart", Value = 5)]
        StringTableId_ActivityNotStart = 5,
        /// <summary>
        /// This add message is 6, while its counterpart RemoveItemFromBuyOrSaleList is 695, because
        /// numbers follow the alphabetical listing. An add/remove pair cannot be found from one
        /// member by adding a fixed offset.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AddItemToBuyOrSaleList", Value = 6)]
        StringTableId_AddItemToBuyOrSaleList = 6,
        /// <summary>
        /// AddShip... (7) and ConfirmBuyShipWithoutDrivingLicense (162) both concern a missing
        /// driving license but share no numeric relation. Code that needs both must name each
        /// member.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AddShipToBuyOrSaleListWithoutDrivingLicense", Value = 7)]
        StringTableId_AddShipToBuyOrSaleListWithoutDrivingLicense = 7,
        /// <summary>
        /// The four alliance results, AllianceCreated to AllianceQuited, hold 8 to 11, the last
        /// numbers of the opening stretch. The member listed after AllianceQuited jumps to 912.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AllianceCreated", Value = 8)]
        StringTableId_AllianceCreated = 8,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AllianceDoesntExist", Value = 9)]
        StringTableId_AllianceDoesntExist = 9,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AllianceJoined", Value = 10)]
        StringTableId_AllianceJoined = 10,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AllianceQuited", Value = 11)]
        StringTableId_AllianceQuited = 11,
        /// <summary>
        /// 912 breaks the opening run. This member and the five after it take 912 to 916 and then
        /// 899, and the run resumes at 18 with AmmoType. Values 12 through 17 name no member, so
        /// (StringTableId)12 is still a legal value of the type, but Enum.IsDefined reports false
        /// for it and ToString returns the digits 12 instead of a name.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AlreadyAbandonSalvageDetoryedShip", Value = 912)]
        StringTableId_AlreadyAbandonSalvageDetoryedShip = 912,
        /// <summary>
        /// AlreadyHasAlliance (913) and AlreadyInYourAlliance (914) are next to each other only
        /// because their names sort together. The alliance result messages at 8 to 11 are more than
        /// 900 numbers away.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AlreadyHasAlliance", Value = 913)]
        StringTableId_AlreadyHasAlliance = 913,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AlreadyInYourAlliance", Value = 914)]
        StringTableId_AlreadyInYourAlliance = 914,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AlreadyShowKillRecordDetoryedShipInHangar", Value = 915)]
        StringTableId_AlreadyShowKillRecordDetoryedShipInHangar = 915,
        /// <summary>
        /// 916, the last of the ascending 912 to 916 stretch. Like every value from 128 to 16383,
        /// it takes two varint bytes on the wire.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AmmoCannotBuyInNPCShop", Value = 916)]
        StringTableId_AmmoCannotBuyInNPCShop = 916,
        /// <summary>
        /// 899 is smaller than the 912 to 916 listed just above, so comparing two members with &lt;
        /// or &gt; does not follow the listing. Enum.GetValues, which sorts by numeric value,
        /// returns this member ahead of AlreadyAbandonSalvageDetoryedShip even though it is listed
        /// after it.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AmmoNotEnoughWhenApplyShipTemplate", Value = 899)]
        StringTableId_AmmoNotEnoughWhenApplyShipTemplate = 899,
        /// <summary>
        /// 18 resumes the run: this member's number again equals its zero-based position. The
        /// twelve run members 0 to 11 fill positions 0 to 11, and the six out-of-run members above
        /// fill positions 12 to 17.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AmmoType", Value = 18)]
        StringTableId_AmmoType = 18,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AntiTeleportActivateConfirm", Value = 19)]
        StringTableId_AntiTeleportActivateConfirm = 19,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AppointJobMsgBoxTip", Value = 20)]
        StringTableId_AppointJobMsgBoxTip = 20,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AtMostGuildJobTip", Value = 21)]
        StringTableId_AtMostGuildJobTip = 21,
        /// <summary>
        /// Drone members are scattered by the alphabetical listing: AttackerDrone 22, DefenderDrone
        /// 194, Drone 251, SniperDrone 767. No numeric range or offset collects the drone kinds.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AttackerDrone", Value = 22)]
        StringTableId_AttackerDrone = 22,
        /// <summary>
        /// The four property labels are AttackProperty 23, DefenceProperty 193, DriveProperty 248
        /// and ElectronProperty 253. Their numbers rise in alphabetical order of name, so the
        /// numeric order carries no other meaning and has gaps of unrelated members in between.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AttackProperty", Value = 23)]
        StringTableId_AttackProperty = 23,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AttemptAttackFriendTip", Value = 24)]
        StringTableId_AttemptAttackFriendTip = 24,
        /// <summary>
        /// Three checks on a purchase count take consecutive values 25, 26 and 27. They are ordered
        /// only by the alphabetical order of what each compares against (total item count, can-buy
        /// count, max buy count).
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AuctionBuyCountOverThanBuyTotalItemCount", Value = 25)]
        StringTableId_AuctionBuyCountOverThanBuyTotalItemCount = 25,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AuctionBuyCountOverThanCanBuyCount", Value = 26)]
        StringTableId_AuctionBuyCountOverThanCanBuyCount = 26,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AuctionBuyCountOverThanMaxBuyCount", Value = 27)]
        StringTableId_AuctionBuyCountOverThanMaxBuyCount = 27,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AuctionBuyItemListRefreshed", Value = 28)]
        StringTableId_AuctionBuyItemListRefreshed = 28,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AuctionBuyItemSuccess", Value = 29)]
        StringTableId_AuctionBuyItemSuccess = 29,
        /// <summary>
        /// AuctionHideZeroItem is 30, while its counterpart AuctionShowZeroItem is 917. The two
        /// toggle labels are not adjacent numbers, so neither can be derived from the other with
        /// arithmetic.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AuctionHideZeroItem", Value = 30)]
        StringTableId_AuctionHideZeroItem = 30,
        /// <summary>
        /// 31 is the last run value before another jump. The success message that follows for the
        /// same shelving action is 897, not 32.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AuctionItemOnShelveNotEnoughGoldCoins", Value = 31)]
        StringTableId_AuctionItemOnShelveNotEnoughGoldCoins = 31,
        /// <summary>
        /// AuctionItemOnShelveSuccess takes 897. This member and the five after it (897, 898, 917,
        /// 918, 919, 920) fill listing positions 32 to 37, and the numbers 32 to 37 themselves name
        /// no member.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AuctionItemOnShelveSuccess", Value = 897)]
        StringTableId_AuctionItemOnShelveSuccess = 897,
        /// <summary>
        /// AuctionNpcPrefix is one of several *NpcPrefix members spread across the table:
        /// FactionShopNpcPrefix 283, GuildBaseSolarSystemSetNpcPrefix 309, SystemShopNpcPrefix 815.
        /// They share only a naming pattern, not a range.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AuctionNpcPrefix", Value = 898)]
        StringTableId_AuctionNpcPrefix = 898,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AuctionShowZeroItem", Value = 917)]
        StringTableId_AuctionShowZeroItem = 917,
        /// <summary>
        /// Audio2StringFailed (918) and Audio2StringProcessing (919) have parallels in
        /// TranslateStringFailed (849) and TranslateStringProcessing (850). Within each pair the
        /// failed value is one lower than the processing value, but the two pairs are 69 apart.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Audio2StringFailed", Value = 918)]
        StringTableId_Audio2StringFailed = 918,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Audio2StringProcessing", Value = 919)]
        StringTableId_Audio2StringProcessing = 919,
        /// <summary>
        /// 920 closes this out-of-run stretch. Its value is larger than every value in the
        /// surrounding run, so a loop from 0 to any run value never reaches it.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_AutoAmmoReload", Value = 920)]
        StringTableId_AutoAmmoReload = 920,
        /// <summary>
        /// 38 again equals this member's zero-based position in the listing, because the six
        /// out-of-run members above fill positions 32 to 37. The run continues unbroken from here
        /// through 45.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BackToStationAfterLeaveWormhole", Value = 38)]
        StringTableId_BackToStationAfterLeaveWormhole = 38,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BackToStationBeforeIssueGuildAction", Value = 39)]
        StringTableId_BackToStationBeforeIssueGuildAction = 39,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Bar", Value = 40)]
        StringTableId_Bar = 40,
        /// <summary>
        /// BaseDecipheringTaskHasBeenCompleted (41) and BaseProductionTaskHasBeenCompleted (42) are
        /// adjacent because their names sort together. The redeploy members 43 and 44 follow
        /// directly.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BaseDecipheringTaskHasBeenCompleted", Value = 41)]
        StringTableId_BaseDecipheringTaskHasBeenCompleted = 41,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BaseProductionTaskHasBeenCompleted", Value = 42)]
        StringTableId_BaseProductionTaskHasBeenCompleted = 42,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BaseRedeploy_CompleteRedeploy", Value = 43)]
        StringTableId_BaseRedeploy_CompleteRedeploy = 43,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BaseRedeploy_SpeedUpRedeployWithItem", Value = 44)]
        StringTableId_BaseRedeploy_SpeedUpRedeployWithItem = 44,
        /// <summary>
        /// 45 is the last run value before BattleCruiser jumps to 921, so 46 names no member.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BaseShouldRedeployToSolarSytemCanArrived", Value = 45)]
        StringTableId_BaseShouldRedeployToSolarSytemCanArrived = 45,
        /// <summary>
        /// BattleCruiser takes 921 instead of 46. Ship-class members are scattered: BattleShip 68,
        /// Carrier 902, Cruiser 184, Destroyer 224, Flagship 286, Frigate 289. No range covers the
        /// classes, and their numbers carry no order of size.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BattleCruiser", Value = 921)]
        StringTableId_BattleCruiser = 921,
        /// <summary>
        /// BattlePassAwardNone starts an unbroken stretch that runs through
        /// BattlePassUpgradeRequire at 66. That is 20 members (66 − 47 + 1), so within this group
        /// value minus 47 gives the member's index in the listing.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BattlePassAwardNone", Value = 47)]
        StringTableId_BattlePassAwardNone = 47,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BattlePassBuyBindPacketTips", Value = 48)]
        StringTableId_BattlePassBuyBindPacketTips = 48,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BattlePassBuyPacketTips", Value = 49)]
        StringTableId_BattlePassBuyPacketTips = 49,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BattlePassChallengeAccRequireCount", Value = 50)]
        StringTableId_BattlePassChallengeAccRequireCount = 50,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BattlePassChallengeCurWeekIndex", Value = 51)]
        StringTableId_BattlePassChallengeCurWeekIndex = 51,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BattlePassChallengeItemLast", Value = 52)]
        StringTableId_BattlePassChallengeItemLast = 52,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BattlePassChallengeItemNone", Value = 53)]
        StringTableId_BattlePassChallengeItemNone = 53,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BattlePassChallengeTimeOut", Value = 54)]
        StringTableId_BattlePassChallengeTimeOut = 54,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BattlePassCurChallengeOutTime", Value = 55)]
        StringTableId_BattlePassCurChallengeOutTime = 55,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BattlePassCurChallengeUnlockTime", Value = 56)]
        StringTableId_BattlePassCurChallengeUnlockTime = 56,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BattlePassGetAccNormal", Value = 57)]
        StringTableId_BattlePassGetAccNormal = 57,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BattlePassGetAccUpgrade", Value = 58)]
        StringTableId_BattlePassGetAccUpgrade = 58,
        /// <summary>
        /// 59 sits inside the contiguous BattlePass stretch. Inserting a new BattlePass member here
        /// would need a number outside 47 to 66, because every number in that range is already
        /// taken.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BattlePassGetSuperAward", Value = 59)]
        StringTableId_BattlePassGetSuperAward = 59,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BattlePassLevelGetSuffix", Value = 60)]
        StringTableId_BattlePassLevelGetSuffix = 60,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BattlePassLevelMax", Value = 61)]
        StringTableId_BattlePassLevelMax = 61,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BattlePassLevelsRequireUpgrade", Value = 62)]
        StringTableId_BattlePassLevelsRequireUpgrade = 62,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BattlePassRewardCatNormal", Value = 63)]
        StringTableId_BattlePassRewardCatNormal = 63,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BattlePassRewardCatUpgrade", Value = 64)]
        StringTableId_BattlePassRewardCatUpgrade = 64,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BattlePassRewardGetTips", Value = 65)]
        StringTableId_BattlePassRewardGetTips = 65,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BattlePassUpgradeRequire", Value = 66)]
        StringTableId_BattlePassUpgradeRequire = 66,
        /// <summary>
        /// BattleReinforcementEndTimeSet (67) and MiningBalanceTimeSet (950) share a naming pattern
        /// but not a numeric relation. The latter falls in the out-of-run band.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BattleReinforcementEndTimeSet", Value = 67)]
        StringTableId_BattleReinforcementEndTimeSet = 67,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BattleShip", Value = 68)]
        StringTableId_BattleShip = 68,
        /// <summary>
        /// BattleWithNpcGuildHasNoDetailInfo (69) and GuildWarReportNpcGuildInfoCannotGet (440)
        /// both describe missing NPC guild details, yet the listing puts them 371 numbers apart.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BattleWithNpcGuildHasNoDetailInfo", Value = 69)]
        StringTableId_BattleWithNpcGuildHasNoDetailInfo = 69,
        /// <summary>
        /// Before (70) belongs with the relative-time words JustTime 495 and LongLongAgo 520.
        /// Because numbers follow names, their numeric order (70 &lt; 495 &lt; 520) happens to
        /// match nothing but the alphabet.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Before", Value = 70)]
        StringTableId_Before = 70,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Billboard", Value = 71)]
        StringTableId_Billboard = 71,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BlackMarket", Value = 72)]
        StringTableId_BlackMarket = 72,
        /// <summary>
        /// The daily sold-out message is 73 and the weekly one is 922. The member listed between
        /// them (BlackMarketHasNoVaildSpecialGiftPackage) is also out of run at 923, so the numbers
        /// 74 and 75 name no member.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BlackMarket_Daily_PackageSoldOut", Value = 73)]
        StringTableId_BlackMarket_Daily_PackageSoldOut = 73,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BlackMarket_Weekly_PackageSoldOut", Value = 922)]
        StringTableId_BlackMarket_Weekly_PackageSoldOut = 922,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BlackMarketHasNoVaildSpecialGiftPackage", Value = 923)]
        StringTableId_BlackMarketHasNoVaildSpecialGiftPackage = 923,
        /// <summary>
        /// The maximum-level description is 76 and the zero-level description is 78.
        /// BuildingShieldDisturber sorts between them at 77, so the two level descriptions are not
        /// adjacent numbers.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BuildingMaxLevelDesc", Value = 76)]
        StringTableId_BuildingMaxLevelDesc = 76,
        /// <summary>
        /// BuildingShieldDisturber (77) and StabilizerTowerDisturber (796) are the two disturber
        /// labels. They are far apart because their names begin with different words.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BuildingShieldDisturber", Value = 77)]
        StringTableId_BuildingShieldDisturber = 77,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BuildingZeroLevelDesc", Value = 78)]
        StringTableId_BuildingZeroLevelDesc = 78,
        /// <summary>
        /// BundleVersionMisMatch (79), GameVersion (294) and InvalidClientVersion (483) all mention
        /// versions but take unrelated numbers set by the alphabetical listing.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BundleVersionMisMatch", Value = 79)]
        StringTableId_BundleVersionMisMatch = 79,
        /// <summary>
        /// BuyItemSucceed (80) and SaleItemSucceed (702) report the two trade directions. The gap
        /// between them is set only by where their names sort.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_BuyItemSucceed", Value = 80)]
        StringTableId_BuyItemSucceed = 80,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CancellationOfAction", Value = 81)]
        StringTableId_CancellationOfAction = 81,
        /// <summary>
        /// Leader-transfer members are spread out: CancelTransferLeaderSucess 82,
        /// ConfirmLeaderTransfer 165, MustTransferLeaderToOther 569, StartTransferLeader 803,
        /// TransferLeaderingTip 844, TransferLeaderMsgBoxTip 845.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CancelTransferLeaderSucess", Value = 82)]
        StringTableId_CancelTransferLeaderSucess = 82,
        /// <summary>
        /// Weapon-name members are scattered: Cannon 83, Laser 499, Missile 544, Plasma 961,
        /// Railgun 964. Their ammo-store counterparts, by contrast, are contiguous at 805 to 810.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Cannon", Value = 83)]
        StringTableId_Cannon = 83,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CannotRegisterCaptainWhenGuildFlagShipIsUnpacking", Value = 84)]
        StringTableId_CannotRegisterCaptainWhenGuildFlagShipIsUnpacking = 84,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CannotViewMemberForNotInAMember", Value = 85)]
        StringTableId_CannotViewMemberForNotInAMember = 85,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CantDonatToSelf", Value = 86)]
        StringTableId_CantDonatToSelf = 86,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CantReissueCompensation", Value = 87)]
        StringTableId_CantReissueCompensation = 87,
        /// <summary>
        /// 88 is the last run value in this stretch; the member after the next one jumps to 924.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Captain_FullLevel", Value = 88)]
        StringTableId_Captain_FullLevel = 88,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CaptainPropertyQueryFailInCurrUI", Value = 89)]
        StringTableId_CaptainPropertyQueryFailInCurrUI = 89,
        /// <summary>
        /// CaptainRetireReserveFeatMaxRate takes 924, so 90 names no member. The run resumes at 91
        /// with the member after it.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CaptainRetireReserveFeatMaxRate", Value = 924)]
        StringTableId_CaptainRetireReserveFeatMaxRate = 924,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CaptainSetCurrShipWhenShipUnlocked", Value = 91)]
        StringTableId_CaptainSetCurrShipWhenShipUnlocked = 91,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CaptainShipIsDrivingTip", Value = 92)]
        StringTableId_CaptainShipIsDrivingTip = 92,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CaptainShipManage_CaptainLvNotEnoughToActivate", Value = 93)]
        StringTableId_CaptainShipManage_CaptainLvNotEnoughToActivate = 93,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CaptainShipManage_SetCurrentShip_CaptainInMission", Value = 94)]
        StringTableId_CaptainShipManage_SetCurrentShip_CaptainInMission = 94,
        /// <summary>
        /// The repair failure is 95, while both success messages after it are out of run at 925 and
        /// 926. The numbers 96 and 97 therefore name no member.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CaptainShipRepairFail_ModuleNotEnough", Value = 95)]
        StringTableId_CaptainShipRepairFail_ModuleNotEnough = 95,
        /// <summary>
        /// 925 fills listing position 96. The following member, 926, fills position 97, and 98
        /// resumes the run.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CaptainShipRepairSuccess", Value = 925)]
        StringTableId_CaptainShipRepairSuccess = 925,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CaptainShipSetCurrentShipSuccess", Value = 926)]
        StringTableId_CaptainShipSetCurrentShipSuccess = 926,
        /// <summary>
        /// The four unlock failures take 98 to 101 and the unlock success takes 102, a contiguous
        /// block of five. Here, unlike the repair messages just above, success and failure are
        /// adjacent numbers.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CaptainShipUnlockFail_CaptainLvNotEnough", Value = 98)]
        StringTableId_CaptainShipUnlockFail_CaptainLvNotEnough = 98,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CaptainShipUnlockFail_DependShipNotUnlock", Value = 99)]
        StringTableId_CaptainShipUnlockFail_DependShipNotUnlock = 99,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CaptainShipUnlockFail_ModuleNotEnough", Value = 100)]
        StringTableId_CaptainShipUnlockFail_ModuleNotEnough = 100,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CaptainShipUnlockFail_NeedUnLockFront", Value = 101)]
        StringTableId_CaptainShipUnlockFail_NeedUnLockFront = 101,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CaptainShipUnlockSuccess", Value = 102)]
        StringTableId_CaptainShipUnlockSuccess = 102,
        /// <summary>
        /// Cancel (103) and Replace (104) are in the run, but SetWingMan jumps to 901 and Carrier
        /// after it to 902, so 105 and 106 name no member. The three wingman actions cannot be
        /// reached from one another by a fixed offset.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CaptainWingMan_CancelWingMan", Value = 103)]
        StringTableId_CaptainWingMan_CancelWingMan = 103,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CaptainWingMan_ReplaceWingMan", Value = 104)]
        StringTableId_CaptainWingMan_ReplaceWingMan = 104,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CaptainWingMan_SetWingMan", Value = 901)]
        StringTableId_CaptainWingMan_SetWingMan = 901,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Carrier", Value = 902)]
        StringTableId_Carrier = 902,
        /// <summary>
        /// 107 resumes the run after the 901 and 902 pair.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CharacterChipSlotIsEmpty", Value = 107)]
        StringTableId_CharacterChipSlotIsEmpty = 107,
        /// <summary>
        /// GreaterThan is 108 and its partner LessThan is 900, so the two comparisons are not
        /// adjacent. The numbers 109 and 110 name no member, because 900 and the 927 after it fill
        /// those positions.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CharacterClearItemGreaterThan", Value = 108)]
        StringTableId_CharacterClearItemGreaterThan = 108,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CharacterClearItemLessThan", Value = 900)]
        StringTableId_CharacterClearItemLessThan = 900,
        /// <summary>
        /// Each of the four skill groups lists AboutBattle, AboutSkill and SimpleDesc in that
        /// order. Only WeaponControl keeps all three in the run (119 to 121). DefenseOperate has
        /// 927, 111, 112; ElectronicWar 928, 114, 115; ShipDrive 116, 929, 118. So the offset from
        /// a group's first member does not reliably give its second or third.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CharacterDefenseOperateSkillDescAboutBattle", Value = 927)]
        StringTableId_CharacterDefenseOperateSkillDescAboutBattle = 927,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CharacterDefenseOperateSkillDescAboutSkill", Value = 111)]
        StringTableId_CharacterDefenseOperateSkillDescAboutSkill = 111,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CharacterDefenseOperateSkillSimpleDesc", Value = 112)]
        StringTableId_CharacterDefenseOperateSkillSimpleDesc = 112,
        /// <summary>
        /// 928 fills listing position 113, so 113 names no member.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CharacterElectronicWarSkillDescAboutBattle", Value = 928)]
        StringTableId_CharacterElectronicWarSkillDescAboutBattle = 928,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CharacterElectronicWarSkillDescAboutSkill", Value = 114)]
        StringTableId_CharacterElectronicWarSkillDescAboutSkill = 114,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CharacterElectronicWarSkillSimpleDesc", Value = 115)]
        StringTableId_CharacterElectronicWarSkillSimpleDesc = 115,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CharacterShipDriveSkillDescAboutBattle", Value = 116)]
        StringTableId_CharacterShipDriveSkillDescAboutBattle = 116,
        /// <summary>
        /// 929 fills listing position 117, so 117 names no member, breaking the ShipDrive triplet
        /// that would otherwise run 116 to 118.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CharacterShipDriveSkillDescAboutSkill", Value = 929)]
        StringTableId_CharacterShipDriveSkillDescAboutSkill = 929,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CharacterShipDriveSkillSimpleDesc", Value = 118)]
        StringTableId_CharacterShipDriveSkillSimpleDesc = 118,
        /// <summary>
        /// WeaponControl is the only skill group whose three descriptions are consecutive: 119, 120
        /// and 121.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CharacterWeaponControlSkillDescAboutBattle", Value = 119)]
        StringTableId_CharacterWeaponControlSkillDescAboutBattle = 119,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CharacterWeaponControlSkillDescAboutSkill", Value = 120)]
        StringTableId_CharacterWeaponControlSkillDescAboutSkill = 120,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CharacterWeaponControlSkillSimpleDesc", Value = 121)]
        StringTableId_CharacterWeaponControlSkillSimpleDesc = 121,
        /// <summary>
        /// The four Charactor... descriptions are Attack 122, Defense 930, Drive 931 and Electronic
        /// 125, so 123 and 124 name no member. This group does not follow the same order as the
        /// Character...Skill groups above.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CharactorSkillDescForAttack", Value = 122)]
        StringTableId_CharactorSkillDescForAttack = 122,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CharactorSkillDescForDefense", Value = 930)]
        StringTableId_CharactorSkillDescForDefense = 930,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CharactorSkillDescForDrive", Value = 931)]
        StringTableId_CharactorSkillDescForDrive = 931,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CharactorSkillDescForElectronic", Value = 125)]
        StringTableId_CharactorSkillDescForElectronic = 125,
        /// <summary>
        /// The short channel labels are Alliance 126, Guild 128, Local 130, SolarSystem 135,
        /// StarField 136, System 137, Team 139 and Wisper 145. They are mixed in with other chat
        /// messages, so no constant step leads from one channel label to the next.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Chat_Alliance_Short", Value = 126)]
        StringTableId_Chat_Alliance_Short = 126,
        /// <summary>
        /// 127 is the largest value that fits in one varint byte (0x7F). Every member from 128 up
        /// needs at least two bytes on the wire.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Chat_DelegateMission", Value = 127)]
        StringTableId_Chat_DelegateMission = 127,
        /// <summary>
        /// 128 encodes as the two varint bytes 0x80 0x01: the low seven bits are 0 with the
        /// continuation bit set, followed by 1 for the remaining 128.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Chat_Guild_Short", Value = 128)]
        StringTableId_Chat_Guild_Short = 128,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Chat_KillRecord", Value = 129)]
        StringTableId_Chat_KillRecord = 129,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Chat_Local_Short", Value = 130)]
        StringTableId_Chat_Local_Short = 130,
        /// <summary>
        /// 131 sits among the chat prompts. In this listing an underscore sorts before any letter,
        /// which is why every Chat_ name (126 to 145) comes before ChatBannedTip at 146.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Chat_NotFindMicrophone", Value = 131)]
        StringTableId_Chat_NotFindMicrophone = 131,
        /// <summary>
        /// Chat_NotJoinAllianceTip (132) and ChatNotJoinAlliance (149) are separate members with
        /// different numbers. Treating them as the same key would look up a different string.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Chat_NotJoinAllianceTip", Value = 132)]
        StringTableId_Chat_NotJoinAllianceTip = 132,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Chat_PlayerInfomation", Value = 133)]
        StringTableId_Chat_PlayerInfomation = 133,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Chat_SendSuccess", Value = 134)]
        StringTableId_Chat_SendSuccess = 134,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Chat_SolarSystem_Short", Value = 135)]
        StringTableId_Chat_SolarSystem_Short = 135,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Chat_StarField_Short", Value = 136)]
        StringTableId_Chat_StarField_Short = 136,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Chat_System_Short", Value = 137)]
        StringTableId_Chat_System_Short = 137,
        /// <summary>
        /// Chat_Team (138) and Chat_Team_Short (139) differ by one only because "Chat_Team" sorts
        /// immediately before "Chat_Team_Short".
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Chat_Team", Value = 138)]
        StringTableId_Chat_Team = 138,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Chat_Team_Short", Value = 139)]
        StringTableId_Chat_Team_Short = 139,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Chat_TeamChannelJoinTeamTip", Value = 140)]
        StringTableId_Chat_TeamChannelJoinTeamTip = 140,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Chat_TeamChannelleaveTeamTip", Value = 141)]
        StringTableId_Chat_TeamChannelleaveTeamTip = 141,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Chat_TextInputTip_Normal", Value = 142)]
        StringTableId_Chat_TextInputTip_Normal = 142,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Chat_TextInputTip_Wisper", Value = 143)]
        StringTableId_Chat_TextInputTip_Wisper = 143,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Chat_VoiceOverdued", Value = 144)]
        StringTableId_Chat_VoiceOverdued = 144,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Chat_Wisper_Short", Value = 145)]
        StringTableId_Chat_Wisper_Short = 145,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ChatBannedTip", Value = 146)]
        StringTableId_ChatBannedTip = 146,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ChatLink_WarReport", Value = 147)]
        StringTableId_ChatLink_WarReport = 147,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ChatLinkColor", Value = 148)]
        StringTableId_ChatLinkColor = 148,
        /// <summary>
        /// ChatNotJoinAlliance (149) and ChatNotJoinGuild (150) are adjacent.
        /// PlayerNotBelongToAnyGuild at 647 and PleaseJoinAGuildFirst at 652 are unrelated numbers.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ChatNotJoinAlliance", Value = 149)]
        StringTableId_ChatNotJoinAlliance = 149,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ChatNotJoinGuild", Value = 150)]
        StringTableId_ChatNotJoinGuild = 150,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ChatTag_Ship", Value = 151)]
        StringTableId_ChatTag_Ship = 151,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CheckYourEMail", Value = 152)]
        StringTableId_CheckYourEMail = 152,
        /// <summary>
        /// ChipSchemeString1 and ChipSchemeString2 take 153 and 154. Here the digit in the name is
        /// one more than the last digit of the value only by coincidence of position; no formula
        /// links name and value.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ChipSchemeString1", Value = 153)]
        StringTableId_ChipSchemeString1 = 153,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ChipSchemeString2", Value = 154)]
        StringTableId_ChipSchemeString2 = 154,
        /// <summary>
        /// The four chip slot areas are Bottom 155, Left 156, Right 157 and Top 158. That is their
        /// alphabetical order, not a clockwise or any other spatial order, so stepping through 155
        /// to 158 does not walk around the slot.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ChipSlotAreaBottom", Value = 155)]
        StringTableId_ChipSlotAreaBottom = 155,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ChipSlotAreaLeft", Value = 156)]
        StringTableId_ChipSlotAreaLeft = 156,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ChipSlotAreaRight", Value = 157)]
        StringTableId_ChipSlotAreaRight = 157,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ChipSlotAreaTop", Value = 158)]
        StringTableId_ChipSlotAreaTop = 158,
        /// <summary>
        /// ChipType (159) is one of several *Type labels spread across the table, along with
        /// AmmoType 18, CrackBoxType 174, EquipType 257, FeatsBookType 284, ProduceBlueprintType
        /// 664, QuestItemType 671, ShipType 764, WeaponType 882 and MineralType 949.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ChipType", Value = 159)]
        StringTableId_ChipType = 159,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ChooseOrderFirst", Value = 160)]
        StringTableId_ChooseOrderFirst = 160,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CompensationGoodsNotEnough", Value = 161)]
        StringTableId_CompensationGoodsNotEnough = 161,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ConfirmBuyShipWithoutDrivingLicense", Value = 162)]
        StringTableId_ConfirmBuyShipWithoutDrivingLicense = 162,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ConfirmCancelItemReShelve", Value = 163)]
        StringTableId_ConfirmCancelItemReShelve = 163,
        /// <summary>
        /// ConfirmDropItem (164) and PleaseInputDropNumber (651) both belong to dropping an item,
        /// but nothing in their numbers connects them.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ConfirmDropItem", Value = 164)]
        StringTableId_ConfirmDropItem = 164,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ConfirmLeaderTransfer", Value = 165)]
        StringTableId_ConfirmLeaderTransfer = 165,
        /// <summary>
        /// These out-of-run values do not ascend among themselves: 932 is listed before 903 and
        /// 904. The three members fill positions 166 to 168, so those numbers name no member.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ConfirmQuitAlliance", Value = 932)]
        StringTableId_ConfirmQuitAlliance = 932,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ConfirmRemoveFromAlliance", Value = 903)]
        StringTableId_ConfirmRemoveFromAlliance = 903,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ConfirmUnShelveAuctionItem", Value = 904)]
        StringTableId_ConfirmUnShelveAuctionItem = 904,
        /// <summary>
        /// 169 resumes the run. The connection messages are ConnectServerFailed 169,
        /// ConnectToGameServerSuccess 170, LoginConnectServerError 512 and StartConnectGameServer
        /// 802.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ConnectServerFailed", Value = 169)]
        StringTableId_ConnectServerFailed = 169,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ConnectToGameServerSuccess", Value = 170)]
        StringTableId_ConnectToGameServerSuccess = 170,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ControllShieldStabiliser", Value = 171)]
        StringTableId_ControllShieldStabiliser = 171,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CouldGetTheMineralBySpecificGuildActivity", Value = 172)]
        StringTableId_CouldGetTheMineralBySpecificGuildActivity = 172,
        /// <summary>
        /// Crack_UseMoneyToUnlockCrackSlot (173) comes before CrackBoxType (174) because the
        /// underscore sorts ahead of the letter B.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Crack_UseMoneyToUnlockCrackSlot", Value = 173)]
        StringTableId_Crack_UseMoneyToUnlockCrackSlot = 173,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CrackBoxType", Value = 174)]
        StringTableId_CrackBoxType = 174,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CreateAlliance", Value = 175)]
        StringTableId_CreateAlliance = 175,
        /// <summary>
        /// Desc and Title pairs in this group do not keep one offset. CrimeHunter and Suspect
        /// titles are their descriptions plus one (177/178, 182/183). Crime has description 176 and
        /// title 905, and JustCrime has description 933 and title 181. So a title cannot be
        /// computed from its description.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CrimeState_CrimeDesc", Value = 176)]
        StringTableId_CrimeState_CrimeDesc = 176,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CrimeState_CrimeHunterDesc", Value = 177)]
        StringTableId_CrimeState_CrimeHunterDesc = 177,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CrimeState_CrimeHunterTitle", Value = 178)]
        StringTableId_CrimeState_CrimeHunterTitle = 178,
        /// <summary>
        /// 905 and the 933 after it fill positions 179 and 180, so those numbers name no member.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CrimeState_CrimeTitle", Value = 905)]
        StringTableId_CrimeState_CrimeTitle = 905,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CrimeState_JustCrimeDesc", Value = 933)]
        StringTableId_CrimeState_JustCrimeDesc = 933,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CrimeState_JustCrimeTitle", Value = 181)]
        StringTableId_CrimeState_JustCrimeTitle = 181,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CrimeState_SuspectDesc", Value = 182)]
        StringTableId_CrimeState_SuspectDesc = 182,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CrimeState_SuspectTitle", Value = 183)]
        StringTableId_CrimeState_SuspectTitle = 183,
        /// <summary>
        /// Cruiser takes 184, a run value. BattleCruiser is out of run at 921, so the two cruiser
        /// labels are not near each other.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Cruiser", Value = 184)]
        StringTableId_Cruiser = 184,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CurrencyNotEnough", Value = 185)]
        StringTableId_CurrencyNotEnough = 185,
        /// <summary>
        /// The number 186 is also given, at the end of the enum, to StringTableId_NoCptAddable.
        /// Either name produces 186. Turning 186 back into text with ToString may return either
        /// name, because .NET does not define which of several names for one value it picks, and
        /// Enum.GetNames lists both names.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CurrentlyNoHiredCaptain", Value = 186)]
        StringTableId_CurrentlyNoHiredCaptain = 186,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CurrItemNotSaleInAuction", Value = 187)]
        StringTableId_CurrItemNotSaleInAuction = 187,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_CurrShipCantStrike", Value = 188)]
        StringTableId_CurrShipCantStrike = 188,
        /// <summary>
        /// The daily quest description (906) and DamageMiss (934) are out of run, so 190 and 191
        /// name no member and the run resumes at 192.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DailyFreeQuestBurstReward", Value = 189)]
        StringTableId_DailyFreeQuestBurstReward = 189,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DailyFreeQuestDesc", Value = 906)]
        StringTableId_DailyFreeQuestDesc = 906,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DamageMiss", Value = 934)]
        StringTableId_DamageMiss = 934,
        /// <summary>
        /// 192 resumes the run.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DefaultGlobalStringID_MainTaskStart", Value = 192)]
        StringTableId_DefaultGlobalStringID_MainTaskStart = 192,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DefenceProperty", Value = 193)]
        StringTableId_DefenceProperty = 193,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DefenderDrone", Value = 194)]
        StringTableId_DefenderDrone = 194,
        /// <summary>
        /// The fight and mineral reward bonuses are 195 and 196, and the cancel message after them
        /// jumps to 907. So 197 names no member, and 198 resumes with the strike checks.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateFightMissionRewardBonus", Value = 195)]
        StringTableId_DelegateFightMissionRewardBonus = 195,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateMineralMissionRewardBonus", Value = 196)]
        StringTableId_DelegateMineralMissionRewardBonus = 196,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateMissionCancelByPlayerSuceess", Value = 907)]
        StringTableId_DelegateMissionCancelByPlayerSuceess = 907,
        /// <summary>
        /// The six strike checks take 198 to 203 contiguously: fleet maximum, then the four
        /// NeedMore... shortfalls, then no captain chosen. Within the NeedMore... members the
        /// alphabetical order is captain, collect, fight, transport.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateMissionStrike_DelegateMissionFleetMax", Value = 198)]
        StringTableId_DelegateMissionStrike_DelegateMissionFleetMax = 198,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateMissionStrike_NeedMoreCaptain", Value = 199)]
        StringTableId_DelegateMissionStrike_NeedMoreCaptain = 199,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateMissionStrike_NeedMoreCollectAbility", Value = 200)]
        StringTableId_DelegateMissionStrike_NeedMoreCollectAbility = 200,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateMissionStrike_NeedMoreFightAbility", Value = 201)]
        StringTableId_DelegateMissionStrike_NeedMoreFightAbility = 201,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateMissionStrike_NeedMoreTransportAbility", Value = 202)]
        StringTableId_DelegateMissionStrike_NeedMoreTransportAbility = 202,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateMissionStrike_NoCaptainIsChosen", Value = 203)]
        StringTableId_DelegateMissionStrike_NoCaptainIsChosen = 203,
        /// <summary>
        /// The three delegated-quest outcomes are Cancel 204, Fail 205 and Success 206. That order
        /// is alphabetical, so a larger number does not mean a better outcome.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateQuest_Cancel", Value = 204)]
        StringTableId_DelegateQuest_Cancel = 204,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateQuest_Fail", Value = 205)]
        StringTableId_DelegateQuest_Fail = 205,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateQuest_Success", Value = 206)]
        StringTableId_DelegateQuest_Success = 206,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateQuestSimpleInfoListAlreadyLastReport", Value = 207)]
        StringTableId_DelegateQuestSimpleInfoListAlreadyLastReport = 207,
        /// <summary>
        /// The four BeInvaded outcomes form a grid of result against ship count. Fail/More is 208,
        /// Fail/Single 209, Success/Single 210 and Sucess/More 211. The count order flips between
        /// the fail and success rows because "Success" sorts before "Sucess", so no formula on
        /// (result, count) yields the value.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateSimpleItem_BeInvadedFailWithMoreShip", Value = 208)]
        StringTableId_DelegateSimpleItem_BeInvadedFailWithMoreShip = 208,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateSimpleItem_BeInvadedFailWithSingleShip", Value = 209)]
        StringTableId_DelegateSimpleItem_BeInvadedFailWithSingleShip = 209,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateSimpleItem_BeInvadedSuccessWithSingleShip", Value = 210)]
        StringTableId_DelegateSimpleItem_BeInvadedSuccessWithSingleShip = 210,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateSimpleItem_BeInvadedSucessWithMoreShip", Value = 211)]
        StringTableId_DelegateSimpleItem_BeInvadedSucessWithMoreShip = 211,
        /// <summary>
        /// The invade outcomes are CompleteWithRewardAndLoss 212, CompleteWithRewardAndNoLoss 213,
        /// LossAndNoReward 214, RewardAndLoss 215 and RewardAndNoLoss 935. The last one is out of
        /// run, so 216 names no member.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateSimpleItem_Invade_CompleteWithRewardAndLoss", Value = 212)]
        StringTableId_DelegateSimpleItem_Invade_CompleteWithRewardAndLoss = 212,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateSimpleItem_Invade_CompleteWithRewardAndNoLoss", Value = 213)]
        StringTableId_DelegateSimpleItem_Invade_CompleteWithRewardAndNoLoss = 213,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateSimpleItem_Invade_LossAndNoReward", Value = 214)]
        StringTableId_DelegateSimpleItem_Invade_LossAndNoReward = 214,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateSimpleItem_Invade_RewardAndLoss", Value = 215)]
        StringTableId_DelegateSimpleItem_Invade_RewardAndLoss = 215,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateSimpleItem_Invade_RewardAndNoLoss", Value = 935)]
        StringTableId_DelegateSimpleItem_Invade_RewardAndNoLoss = 935,
        /// <summary>
        /// The NoInvade group is NoInvade 217, CompleteWithReward 218, NoReward 936 and
        /// NormalReward 220. So 219 names no member, and a loop from 217 to 220 meets one undefined
        /// value.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateSimpleItem_NoInvade", Value = 217)]
        StringTableId_DelegateSimpleItem_NoInvade = 217,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateSimpleItem_NoInvade_CompleteWithReward", Value = 218)]
        StringTableId_DelegateSimpleItem_NoInvade_CompleteWithReward = 218,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateSimpleItem_NoInvade_NoReward", Value = 936)]
        StringTableId_DelegateSimpleItem_NoInvade_NoReward = 936,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateSimpleItem_NoInvade_NormalReward", Value = 220)]
        StringTableId_DelegateSimpleItem_NoInvade_NormalReward = 220,
        /// <summary>
        /// 221 ends the delegate-related stretch. The next members move to guild messages and ship
        /// destruction.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DelegateSimplePanel_AtLeastOne", Value = 221)]
        StringTableId_DelegateSimplePanel_AtLeastOne = 221,
        /// <summary>
        /// DeletedGuildMessage (222) and GuildMessageCannotBeEmpty (375) both concern guild
        /// messages but have no numeric relation.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DeletedGuildMessage", Value = 222)]
        StringTableId_DeletedGuildMessage = 222,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DestoryShipDonnotHaveKillRecord", Value = 223)]
        StringTableId_DestoryShipDonnotHaveKillRecord = 223,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Destroyer", Value = 224)]
        StringTableId_Destroyer = 224,
        /// <summary>
        /// DisconnectedBySameAccountLogin (225) and DisconnectedByServer (226) are adjacent. The
        /// related SameAccountLogin (703) and LoginErrorAccountAlreadyOnline (514) are elsewhere.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DisconnectedBySameAccountLogin", Value = 225)]
        StringTableId_DisconnectedBySameAccountLogin = 225,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DisconnectedByServer", Value = 226)]
        StringTableId_DisconnectedByServer = 226,
        /// <summary>
        /// Distance (227) is followed by the four unit labels AU 228, Jump 229, Kmeter 230 and
        /// Meter 231. Their numeric order is alphabetical, not by size of unit, so comparing values
        /// does not compare magnitudes.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Distance", Value = 227)]
        StringTableId_Distance = 227,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DistanceUnitAU", Value = 228)]
        StringTableId_DistanceUnitAU = 228,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DistanceUnitJump", Value = 229)]
        StringTableId_DistanceUnitJump = 229,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DistanceUnitKmeter", Value = 230)]
        StringTableId_DistanceUnitKmeter = 230,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DistanceUnitMeter", Value = 231)]
        StringTableId_DistanceUnitMeter = 231,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DoExplorerFreeQuestToGetExploreTicket", Value = 232)]
        StringTableId_DoExplorerFreeQuestToGetExploreTicket = 232,
        /// <summary>
        /// The six share messages are Cancel 233, Content 234, Failed 235, Succeed 236, Tile 237
        /// and Url 238. They are contiguous, but their order is alphabetical, not the order a share
        /// goes through.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DoShareCancel", Value = 233)]
        StringTableId_DoShareCancel = 233,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DoShareContent", Value = 234)]
        StringTableId_DoShareContent = 234,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DoShareFailed", Value = 235)]
        StringTableId_DoShareFailed = 235,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DoShareSucceed", Value = 236)]
        StringTableId_DoShareSucceed = 236,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DoShareTile", Value = 237)]
        StringTableId_DoShareTile = 237,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DoShareUrl", Value = 238)]
        StringTableId_DoShareUrl = 238,
        /// <summary>
        /// 239 is the last member before the SDK error-code block.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DownloadAnnouncementFailed", Value = 239)]
        StringTableId_DownloadAnnouncementFailed = 239,
        /// <summary>
        /// The number in each SDK error name is not the member's value. 1001 maps to 240, 1002 to
        /// 241, 1099 to 242, 1101 to 243, up to 1105 at 247. An offset of 761 fits 1001 and 1002,
        /// but 1099 − 761 = 338, not 242, so no subtraction turns an SDK code into a member.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DralelinSDKErrorCode1001", Value = 240)]
        StringTableId_DralelinSDKErrorCode1001 = 240,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DralelinSDKErrorCode1002", Value = 241)]
        StringTableId_DralelinSDKErrorCode1002 = 241,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DralelinSDKErrorCode1099", Value = 242)]
        StringTableId_DralelinSDKErrorCode1099 = 242,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DralelinSDKErrorCode1101", Value = 243)]
        StringTableId_DralelinSDKErrorCode1101 = 243,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DralelinSDKErrorCode1102", Value = 244)]
        StringTableId_DralelinSDKErrorCode1102 = 244,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DralelinSDKErrorCode1103", Value = 245)]
        StringTableId_DralelinSDKErrorCode1103 = 245,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DralelinSDKErrorCode1104", Value = 246)]
        StringTableId_DralelinSDKErrorCode1104 = 246,
        /// <summary>
        /// 247 (code 1105) ends the SDK block, a contiguous eight members from 240.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DralelinSDKErrorCode1105", Value = 247)]
        StringTableId_DralelinSDKErrorCode1105 = 247,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DriveProperty", Value = 248)]
        StringTableId_DriveProperty = 248,
        /// <summary>
        /// DrivingCheckCompelet (249) and DrivingLicenseUpgrade (250) are adjacent.
        /// UnLockDrivingLicense (864) and UnLockDrivingLicenseTip (865) form another adjacent pair
        /// far away.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DrivingCheckCompelet", Value = 249)]
        StringTableId_DrivingCheckCompelet = 249,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_DrivingLicenseUpgrade", Value = 250)]
        StringTableId_DrivingLicenseUpgrade = 250,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Drone", Value = 251)]
        StringTableId_Drone = 251,
        /// <summary>
        /// EffectiveTimeLeft (252), LeftTime (503) and TimeLimit (835) are all time texts but
        /// scattered. Choosing among them requires naming each one.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_EffectiveTimeLeft", Value = 252)]
        StringTableId_EffectiveTimeLeft = 252,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ElectronProperty", Value = 253)]
        StringTableId_ElectronProperty = 253,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_EnemyEnterSceneTip", Value = 254)]
        StringTableId_EnemyEnterSceneTip = 254,
        /// <summary>
        /// EnterWorld (255) and EnterWorldErrorSolarSystemFull (256) are adjacent.
        /// LoginEnterWorldError at 513 is separate.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_EnterWorld", Value = 255)]
        StringTableId_EnterWorld = 255,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_EnterWorldErrorSolarSystemFull", Value = 256)]
        StringTableId_EnterWorldErrorSolarSystemFull = 256,
        /// <summary>
        /// EquipType is 257 and ExitButton after it is out of run at 908, so 258 names no member.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_EquipType", Value = 257)]
        StringTableId_EquipType = 257,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ExitButton", Value = 908)]
        StringTableId_ExitButton = 908,
        /// <summary>
        /// ExitGameTip (259) and ExitTitle (260) resume the run. LogoutTitle at 519 is the matching
        /// title on the logout side.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ExitGameTip", Value = 259)]
        StringTableId_ExitGameTip = 259,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ExitTitle", Value = 260)]
        StringTableId_ExitTitle = 260,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ExpelGuild", Value = 261)]
        StringTableId_ExpelGuild = 261,
        /// <summary>
        /// ExperienceValue takes 937, so 262 names no member.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ExperienceValue", Value = 937)]
        StringTableId_ExperienceValue = 937,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_FactioinCreditRewardTip", Value = 263)]
        StringTableId_FactioinCreditRewardTip = 263,
        /// <summary>
        /// FactionCreditGetDealTip takes 938, so 264 names no member, and 265 resumes the run.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_FactionCreditGetDealTip", Value = 938)]
        StringTableId_FactionCreditGetDealTip = 938,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_FactionCreditLevelCurTip", Value = 265)]
        StringTableId_FactionCreditLevelCurTip = 265,
        /// <summary>
        /// The plain text is 266 and its ...WithValue variant is 267. Here the variant is exactly
        /// the base plus one, a relation that comes from the alphabetical listing rather than any
        /// rule in the type.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_FactionCreditLevelForTradePurchase", Value = 266)]
        StringTableId_FactionCreditLevelForTradePurchase = 266,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_FactionCreditLevelForTradePurchaseWithValue", Value = 267)]
        StringTableId_FactionCreditLevelForTradePurchaseWithValue = 267,
        /// <summary>
        /// The faction credit award texts are Currency 268, Hornor 269 and InfoTip 270, contiguous
        /// in alphabetical order.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_FactionCreditLevelGetAwardCurrency", Value = 268)]
        StringTableId_FactionCreditLevelGetAwardCurrency = 268,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_FactionCreditLevelGetAwardHornor", Value = 269)]
        StringTableId_FactionCreditLevelGetAwardHornor = 269,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_FactionCreditLevelGetAwardInfoTip", Value = 270)]
        StringTableId_FactionCreditLevelGetAwardInfoTip = 270,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_FactionCreditLevelRequireTip", Value = 271)]
        StringTableId_FactionCreditLevelRequireTip = 271,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_FactionCreditQuestrCooldownHourTips", Value = 272)]
        StringTableId_FactionCreditQuestrCooldownHourTips = 272,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_FactionCreditTracDataInSpace", Value = 273)]
        StringTableId_FactionCreditTracDataInSpace = 273,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_FactionCreditTraceQuestPlanetIsInfectedText", Value = 274)]
        StringTableId_FactionCreditTraceQuestPlanetIsInfectedText = 274,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_FactionCreditWeeklyGetSucess", Value = 275)]
        StringTableId_FactionCreditWeeklyGetSucess = 275,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_FactionQuestScanIsInfectedDesc", Value = 276)]
        StringTableId_FactionQuestScanIsInfectedDesc = 276,
        /// <summary>
        /// 939 and 909 are listed in descending order and fill positions 277 and 278, so those two
        /// numbers name no member. The planet-scan texts 909 (gravity), 279 (mass) and 280 (type)
        /// are therefore not a contiguous block.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_FactionQuestScanPlanetCountDesc", Value = 939)]
        StringTableId_FactionQuestScanPlanetCountDesc = 939,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_FactionQuestScanPlanetGravity", Value = 909)]
        StringTableId_FactionQuestScanPlanetGravity = 909,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_FactionQuestScanPlanetMass", Value = 279)]
        StringTableId_FactionQuestScanPlanetMass = 279,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_FactionQuestScanPlanetTypeDesc", Value = 280)]
        StringTableId_FactionQuestScanPlanetTypeDesc = 280,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_FactionQuestStarRadiusDesc", Value = 281)]
        StringTableId_FactionQuestStarRadiusDesc = 281,
        /// <summary>
        /// The star-age text takes 940, so 282 names no member. The star-radius text just above is
        /// 281.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_FactionQuestStarScanStarAgeDesc", Value = 940)]
        StringTableId_FactionQuestStarScanStarAgeDesc = 940,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_FactionShopNpcPrefix", Value = 283)]
        StringTableId_FactionShopNpcPrefix = 283,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_FeatsBookType", Value = 284)]
        StringTableId_FeatsBookType = 284,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_FinishAllChapterGoalQuest", Value = 285)]
        StringTableId_FinishAllChapterGoalQuest = 285,
        /// <summary>
        /// Flagship is 286 and Frigate is 289, with two unrelated members between them, in line
        /// with the scattered ship-class numbers noted at BattleCruiser.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Flagship", Value = 286)]
        StringTableId_Flagship = 286,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ForgetAction", Value = 287)]
        StringTableId_ForgetAction = 287,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_FreeQuestLocked", Value = 288)]
        StringTableId_FreeQuestLocked = 288,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Frigate", Value = 289)]
        StringTableId_Frigate = 289,
        /// <summary>
        /// FunctionNotOpen (290), TechUpgrade_FuncNotOpen (824) and ThisFeatureIsNotYetOpen (834)
        /// are three separate keys with no numeric link.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_FunctionNotOpen", Value = 290)]
        StringTableId_FunctionNotOpen = 290,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GalaxyAnnoPrefix", Value = 291)]
        StringTableId_GalaxyAnnoPrefix = 291,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GalaxyFactory", Value = 292)]
        StringTableId_GalaxyFactory = 292,
        /// <summary>
        /// The shutdown-for-ban reason is 293 and AccountBan is 2, so ban-related keys span almost
        /// the whole run.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GameServerShutdownContextReasonBan", Value = 293)]
        StringTableId_GameServerShutdownContextReasonBan = 293,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GameVersion", Value = 294)]
        StringTableId_GameVersion = 294,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GetCharacterExpTip", Value = 295)]
        StringTableId_GetCharacterExpTip = 295,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GetFactionCreditRewardTips", Value = 296)]
        StringTableId_GetFactionCreditRewardTips = 296,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GetNeededDataFailed", Value = 297)]
        StringTableId_GetNeededDataFailed = 297,
        /// <summary>
        /// GlobalSystemMsgTitle (298) and LocalSystemMsgTitle (507) are the two system-message
        /// titles, and they are not adjacent.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GlobalSystemMsgTitle", Value = 298)]
        StringTableId_GlobalSystemMsgTitle = 298,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GoNow", Value = 299)]
        StringTableId_GoNow = 299,
        /// <summary>
        /// Real money (300) and trade money (301) are adjacent. LackOfBindMoney at 498 covers the
        /// third currency but is not next to them.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GotoBlackMarket_LackOfRealMoney", Value = 300)]
        StringTableId_GotoBlackMarket_LackOfRealMoney = 300,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GotoBlackMarket_LackOfTradeMoney", Value = 301)]
        StringTableId_GotoBlackMarket_LackOfTradeMoney = 301,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GrandFactionError", Value = 302)]
        StringTableId_GrandFactionError = 302,
        /// <summary>
        /// The guild action results are Complete 303, Failed 304, ForgetSucess 305 and IssueWarning
        /// 306, contiguous and alphabetical.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildActionCompleteTip", Value = 303)]
        StringTableId_GuildActionCompleteTip = 303,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildActionFailedTip", Value = 304)]
        StringTableId_GuildActionFailedTip = 304,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildActionForgetSucess", Value = 305)]
        StringTableId_GuildActionForgetSucess = 305,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildActionIssueWarning", Value = 306)]
        StringTableId_GuildActionIssueWarning = 306,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildAllianceIsNull", Value = 307)]
        StringTableId_GuildAllianceIsNull = 307,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildAutoCompensation", Value = 308)]
        StringTableId_GuildAutoCompensation = 308,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildBaseSolarSystemSetNpcPrefix", Value = 309)]
        StringTableId_GuildBaseSolarSystemSetNpcPrefix = 309,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildBaseSolarSystemSetSucceed", Value = 310)]
        StringTableId_GuildBaseSolarSystemSetSucceed = 310,
        /// <summary>
        /// The two guild-benefit limits take 311 and 312.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildBenefits_NotReachingRequirementOnObtainingRewards", Value = 311)]
        StringTableId_GuildBenefits_NotReachingRequirementOnObtainingRewards = 311,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildBenefits_RewardsOnlyObtainingOncePerDay", Value = 312)]
        StringTableId_GuildBenefits_RewardsOnlyObtainingOncePerDay = 312,
        /// <summary>
        /// Deploy (313) and ReDeploy (315) are separated by GuildBuildingFlourishRequest at 314.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildBuildingDeployUpdateRequired", Value = 313)]
        StringTableId_GuildBuildingDeployUpdateRequired = 313,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildBuildingFlourishRequest", Value = 314)]
        StringTableId_GuildBuildingFlourishRequest = 314,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildBuildingReDeployUpdateRequired", Value = 315)]
        StringTableId_GuildBuildingReDeployUpdateRequired = 315,
        /// <summary>
        /// The seventeen building states run contiguously from 316 to 332. Their numeric order is
        /// alphabetical (BeAttacked, BeDisturb, CoolingDown, ... Working), so comparing two state
        /// values says nothing about which state comes first in any process.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildBuildingStatsBeAttacked", Value = 316)]
        StringTableId_GuildBuildingStatsBeAttacked = 316,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildBuildingStatsBeDisturb", Value = 317)]
        StringTableId_GuildBuildingStatsBeDisturb = 317,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildBuildingStatsCoolingDown", Value = 318)]
        StringTableId_GuildBuildingStatsCoolingDown = 318,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildBuildingStatsDeploy", Value = 319)]
        StringTableId_GuildBuildingStatsDeploy = 319,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildBuildingStatsDeploying", Value = 320)]
        StringTableId_GuildBuildingStatsDeploying = 320,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildBuildingStatsGain", Value = 321)]
        StringTableId_GuildBuildingStatsGain = 321,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildBuildingStatsOffline", Value = 322)]
        StringTableId_GuildBuildingStatsOffline = 322,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildBuildingStatsProduct", Value = 323)]
        StringTableId_GuildBuildingStatsProduct = 323,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildBuildingStatsRecycl", Value = 324)]
        StringTableId_GuildBuildingStatsRecycl = 324,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildBuildingStatsRecycling", Value = 325)]
        StringTableId_GuildBuildingStatsRecycling = 325,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildBuildingStatsReinforcement", Value = 326)]
        StringTableId_GuildBuildingStatsReinforcement = 326,
        /// <summary>
        /// Unactivated (327) sorts ahead of UnDetected (328). That shows the listing compares names
        /// without regard to letter case, since by character code 'D' would come before 'a'.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildBuildingStatsUnactivated", Value = 327)]
        StringTableId_GuildBuildingStatsUnactivated = 327,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildBuildingStatsUnDetected", Value = 328)]
        StringTableId_GuildBuildingStatsUnDetected = 328,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildBuildingStatsUpgrade", Value = 329)]
        StringTableId_GuildBuildingStatsUpgrade = 329,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildBuildingStatsUpgradeing", Value = 330)]
        StringTableId_GuildBuildingStatsUpgradeing = 330,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildBuildingStatsUpload", Value = 331)]
        StringTableId_GuildBuildingStatsUpload = 331,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildBuildingStatsWorking", Value = 332)]
        StringTableId_GuildBuildingStatsWorking = 332,
        /// <summary>
        /// GuildComepsationSucess (333), GuildCompensation (334) and GuildCompensationIssueSucess
        /// (335) are three separate keys. Their spellings are part of the member names and of the
        /// contract Names, so they must be written exactly as shown.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildComepsationSucess", Value = 333)]
        StringTableId_GuildComepsationSucess = 333,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildCompensation", Value = 334)]
        StringTableId_GuildCompensation = 334,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildCompensationIssueSucess", Value = 335)]
        StringTableId_GuildCompensationIssueSucess = 335,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildCurrencyIsInsufficient", Value = 336)]
        StringTableId_GuildCurrencyIsInsufficient = 336,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildDismissTip", Value = 337)]
        StringTableId_GuildDismissTip = 337,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildDonateSucceed", Value = 338)]
        StringTableId_GuildDonateSucceed = 338,
        /// <summary>
        /// The flagship hangar members run contiguously from 339 to 348, with the T1 and T2 slot
        /// labels at 343 and 344.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFlagShipHangarFuelStoreValueFormatString", Value = 339)]
        StringTableId_GuildFlagShipHangarFuelStoreValueFormatString = 339,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFlagShipHangarListIsEmpty", Value = 340)]
        StringTableId_GuildFlagShipHangarListIsEmpty = 340,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFlagShipHangarLockConfirm", Value = 341)]
        StringTableId_GuildFlagShipHangarLockConfirm = 341,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFlagShipHangarSlotUnlockCondition", Value = 342)]
        StringTableId_GuildFlagShipHangarSlotUnlockCondition = 342,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFlagShipHangarT1Slot", Value = 343)]
        StringTableId_GuildFlagShipHangarT1Slot = 343,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFlagShipHangarT2Slot", Value = 344)]
        StringTableId_GuildFlagShipHangarT2Slot = 344,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFlagShipHangarTitle", Value = 345)]
        StringTableId_GuildFlagShipHangarTitle = 345,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFlagShipHangarUnLockConfirm", Value = 346)]
        StringTableId_GuildFlagShipHangarUnLockConfirm = 346,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFlagShipIsNotAllowedInScene", Value = 347)]
        StringTableId_GuildFlagShipIsNotAllowedInScene = 347,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFlagShipNeedLockFrist", Value = 348)]
        StringTableId_GuildFlagShipNeedLockFrist = 348,
        /// <summary>
        /// GuildFleet_ members (349 to 357) come before GuildFleetDefaultName because the
        /// underscore sorts ahead of letters. They keep consecutive run values in that order.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFleet_BeAppointed", Value = 349)]
        StringTableId_GuildFleet_BeAppointed = 349,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFleet_BeKickedOut", Value = 350)]
        StringTableId_GuildFleet_BeKickedOut = 350,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFleet_BeRetired", Value = 351)]
        StringTableId_GuildFleet_BeRetired = 351,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFleet_Join", Value = 352)]
        StringTableId_GuildFleet_Join = 352,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFleet_Leave", Value = 353)]
        StringTableId_GuildFleet_Leave = 353,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFleet_LossSycnFormation", Value = 354)]
        StringTableId_GuildFleet_LossSycnFormation = 354,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFleet_NoNeededPosition", Value = 355)]
        StringTableId_GuildFleet_NoNeededPosition = 355,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFleet_SelfFleetDismissed", Value = 356)]
        StringTableId_GuildFleet_SelfFleetDismissed = 356,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFleet_StartFollowFormation", Value = 357)]
        StringTableId_GuildFleet_StartFollowFormation = 357,
        /// <summary>
        /// 941 and 942 start an out-of-run stretch of four members (941, 942, 968, 969) that fills
        /// positions 358 to 361, so those numbers name no member.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFleetDefaultName", Value = 941)]
        StringTableId_GuildFleetDefaultName = 941,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFleetDissolveContent", Value = 942)]
        StringTableId_GuildFleetDissolveContent = 942,
        /// <summary>
        /// The dissolve title is 968 while the dissolve content is 942, so title and content are
        /// not adjacent here, unlike the SovereignBattle content/title pairs where the title is
        /// always the content plus one.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFleetDissolveTitle", Value = 968)]
        StringTableId_GuildFleetDissolveTitle = 968,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFleetLeaveContent_Normal", Value = 969)]
        StringTableId_GuildFleetLeaveContent_Normal = 969,
        /// <summary>
        /// 362 resumes the run. The leave texts are Normal 969, TeamLeader 362 and LeaveTitle 363,
        /// so the two leave contents are far apart.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFleetLeaveContent_TeamLeader", Value = 362)]
        StringTableId_GuildFleetLeaveContent_TeamLeader = 362,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFleetLeaveTitle", Value = 363)]
        StringTableId_GuildFleetLeaveTitle = 363,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFleetMemberJoinContent", Value = 364)]
        StringTableId_GuildFleetMemberJoinContent = 364,
        /// <summary>
        /// MemberJoinContent is 364 and MemberJoinTitle is 943. This member and the five after it
        /// (943 to 948) fill positions 365 to 370, so those numbers name no member.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFleetMemberJoinTitle", Value = 943)]
        StringTableId_GuildFleetMemberJoinTitle = 943,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFleetMemberPositionDesc", Value = 944)]
        StringTableId_GuildFleetMemberPositionDesc = 944,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildFleetMemberPositionDescOnlyForSelf", Value = 945)]
        StringTableId_GuildFleetMemberPositionDescOnlyForSelf = 945,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildGalaGetTips", Value = 946)]
        StringTableId_GuildGalaGetTips = 946,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildIconEditorContinueToExit", Value = 947)]
        StringTableId_GuildIconEditorContinueToExit = 947,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildInfoRecentMessageTip_NoneGuildMember", Value = 948)]
        StringTableId_GuildInfoRecentMessageTip_NoneGuildMember = 948,
        /// <summary>
        /// The two join policies are AutoJoin 371 and NeedConfirm 372.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildJoinPolicy_AutoJoin", Value = 371)]
        StringTableId_GuildJoinPolicy_AutoJoin = 371,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildJoinPolicy_NeedConfirm", Value = 372)]
        StringTableId_GuildJoinPolicy_NeedConfirm = 372,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildJointSecurityServiceDepartment", Value = 373)]
        StringTableId_GuildJointSecurityServiceDepartment = 373,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildLeave", Value = 374)]
        StringTableId_GuildLeave = 374,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildMessageCannotBeEmpty", Value = 375)]
        StringTableId_GuildMessageCannotBeEmpty = 375,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildMineral", Value = 376)]
        StringTableId_GuildMineral = 376,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildMoneyLessThanToPay", Value = 377)]
        StringTableId_GuildMoneyLessThanToPay = 377,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildNewProduceLine", Value = 378)]
        StringTableId_GuildNewProduceLine = 378,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildOfficeIsNull", Value = 379)]
        StringTableId_GuildOfficeIsNull = 379,
        /// <summary>
        /// GuildNewProduceLine (378), GuildProduceLineUnLock (380) and UnLock_ProduceLineSlot (862)
        /// all refer to production lines but only the first two are close in number.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildProduceLineUnLock", Value = 380)]
        StringTableId_GuildProduceLineUnLock = 380,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildProduceSpeedUpSuccess", Value = 381)]
        StringTableId_GuildProduceSpeedUpSuccess = 381,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildProduceSpeedUpTime", Value = 382)]
        StringTableId_GuildProduceSpeedUpTime = 382,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildProductionDestoryed", Value = 383)]
        StringTableId_GuildProductionDestoryed = 383,
        /// <summary>
        /// The three speed-up descriptions are High 384, Low 386 and Mid 387, with
        /// GuildProductionLineNameSuffix at 385 between them. Their numbers follow the alphabet, so
        /// they do not rank the speed-up levels.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildProductionHighSpeedUpDesc", Value = 384)]
        StringTableId_GuildProductionHighSpeedUpDesc = 384,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildProductionLineNameSuffix", Value = 385)]
        StringTableId_GuildProductionLineNameSuffix = 385,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildProductionLowSpeedUpDesc", Value = 386)]
        StringTableId_GuildProductionLowSpeedUpDesc = 386,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildProductionMidSpeedUpDesc", Value = 387)]
        StringTableId_GuildProductionMidSpeedUpDesc = 387,
        /// <summary>
        /// 388 is the remaining-time-too-short message, separate from the three speed-up level
        /// texts.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildProductionRestTimeLessThanSpeedUpTimeDesc", Value = 388)]
        StringTableId_GuildProductionRestTimeLessThanSpeedUpTimeDesc = 388,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildProudctionLineListNotIdle", Value = 389)]
        StringTableId_GuildProudctionLineListNotIdle = 389,
        /// <summary>
        /// The purchase states and log texts run 390 to 396: Canceled, Confirmed, three log texts,
        /// Modified, WillCancel.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildPurchaseCanceled", Value = 390)]
        StringTableId_GuildPurchaseCanceled = 390,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildPurchaseConfirmed", Value = 391)]
        StringTableId_GuildPurchaseConfirmed = 391,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildPurchaseLogTextCreate", Value = 392)]
        StringTableId_GuildPurchaseLogTextCreate = 392,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildPurchaseLogTextMatch", Value = 393)]
        StringTableId_GuildPurchaseLogTextMatch = 393,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildPurchaseLogTextModify", Value = 394)]
        StringTableId_GuildPurchaseLogTextModify = 394,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildPurchaseModified", Value = 395)]
        StringTableId_GuildPurchaseModified = 395,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildPurchaseWillCancel", Value = 396)]
        StringTableId_GuildPurchaseWillCancel = 396,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildResourceShopInvalid", Value = 397)]
        StringTableId_GuildResourceShopInvalid = 397,
        /// <summary>
        /// GuildCode (398) and GuildName (399) label the search types. The matching search prompts
        /// SearchForGuildByCode (713) and SearchForGuildByName (714) keep the same code-then-name
        /// order.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildSearchType_GuildCode", Value = 398)]
        StringTableId_GuildSearchType_GuildCode = 398,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildSearchType_GuildName", Value = 399)]
        StringTableId_GuildSearchType_GuildName = 399,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildSentrySignalInSpace", Value = 400)]
        StringTableId_GuildSentrySignalInSpace = 400,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildSovereignBattleStartTips", Value = 401)]
        StringTableId_GuildSovereignBattleStartTips = 401,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildSovereignSolarSystemCount", Value = 402)]
        StringTableId_GuildSovereignSolarSystemCount = 402,
        /// <summary>
        /// The building category label is 403 and its eight building entries follow at 404 to 411.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildStoreItemListUI_Building", Value = 403)]
        StringTableId_GuildStoreItemListUI_Building = 403,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildStoreItemListUI_Building_AntiTeleportStation", Value = 404)]
        StringTableId_GuildStoreItemListUI_Building_AntiTeleportStation = 404,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildStoreItemListUI_Building_EnergyCenter", Value = 405)]
        StringTableId_GuildStoreItemListUI_Building_EnergyCenter = 405,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildStoreItemListUI_Building_GalaxyAlertTower", Value = 406)]
        StringTableId_GuildStoreItemListUI_Building_GalaxyAlertTower = 406,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildStoreItemListUI_Building_MiningBuilding", Value = 407)]
        StringTableId_GuildStoreItemListUI_Building_MiningBuilding = 407,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildStoreItemListUI_Building_ProductionFactory", Value = 408)]
        StringTableId_GuildStoreItemListUI_Building_ProductionFactory = 408,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildStoreItemListUI_Building_ShipDock", Value = 409)]
        StringTableId_GuildStoreItemListUI_Building_ShipDock = 409,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildStoreItemListUI_Building_TeleportStation", Value = 410)]
        StringTableId_GuildStoreItemListUI_Building_TeleportStation = 410,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildStoreItemListUI_Building_TradePort", Value = 411)]
        StringTableId_GuildStoreItemListUI_Building_TradePort = 411,
        /// <summary>
        /// The flagship category label is 412 and its entries follow at 413 to 417, except OE,
        /// which is 38400. A range check 412 &lt;= v &lt;= 417 therefore misses OE.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildStoreItemListUI_Flagship", Value = 412)]
        StringTableId_GuildStoreItemListUI_Flagship = 412,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildStoreItemListUI_Flagship_Component", Value = 413)]
        StringTableId_GuildStoreItemListUI_Flagship_Component = 413,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildStoreItemListUI_Flagship_ECD", Value = 414)]
        StringTableId_GuildStoreItemListUI_Flagship_ECD = 414,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildStoreItemListUI_Flagship_NEF", Value = 415)]
        StringTableId_GuildStoreItemListUI_Flagship_NEF = 415,
        /// <summary>
        /// 38400 is the first value above 16383, so it needs three varint bytes: 38400 = 300 × 128
        /// + 0 gives 0x80, then 300 = 2 × 128 + 44 gives 0xAC, then 0x02. It fills position 416, so
        /// 416 names no member.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildStoreItemListUI_Flagship_OE", Value = 38400)]
        StringTableId_GuildStoreItemListUI_Flagship_OE = 38400,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildStoreItemListUI_Flagship_RS", Value = 417)]
        StringTableId_GuildStoreItemListUI_Flagship_RS = 417,
        /// <summary>
        /// Fuel (418) and GuildMineral (419) follow the flagship entries in the run. GuildMineral
        /// (376) is a separate, unrelated key.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildStoreItemListUI_Other_Fuel", Value = 418)]
        StringTableId_GuildStoreItemListUI_Other_Fuel = 418,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildStoreItemListUI_Other_GuildMineral", Value = 419)]
        StringTableId_GuildStoreItemListUI_Other_GuildMineral = 419,
        /// <summary>
        /// CreateOrderInvalidAmount (420) and EditOrderInvalidPrice (421) are the order-form
        /// checks. The next four members leave the run for 38401 to 38404.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildTradeCreateOrderInvalidAmount", Value = 420)]
        StringTableId_GuildTradeCreateOrderInvalidAmount = 420,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildTradeEditOrderInvalidPrice", Value = 421)]
        StringTableId_GuildTradeEditOrderInvalidPrice = 421,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildTradeMoney", Value = 422)]
        StringTableId_GuildTradeMoney = 422,
        /// <summary>
        /// 38401 encodes as 0x81 0xAC 0x02, one above 38400 in the low seven bits only. This member
        /// and the next three fill positions 423 to 426, so those numbers name no member.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildTradeNoGuildTradePortOffline", Value = 38401)]
        StringTableId_GuildTradeNoGuildTradePortOffline = 38401,
        /// <summary>
        /// The amount bounds take 38402 (lower than minimum) and 38403 (over maximum). They are
        /// contiguous with the other 384xx values, even though OE at 38400 belongs to a different
        /// group.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildTradeOrderAmountLowerThanMin", Value = 38402)]
        StringTableId_GuildTradeOrderAmountLowerThanMin = 38402,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildTradeOrderAmountOverThanMax", Value = 38403)]
        StringTableId_GuildTradeOrderAmountOverThanMax = 38403,
        /// <summary>
        /// 38404 is the largest value in the enum. Code that sizes a lookup array by the highest
        /// member would need 38405 slots, most of them for numbers that name no member.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildTradeOrderAmountOverThanOwnMoney", Value = 38404)]
        StringTableId_GuildTradeOrderAmountOverThanOwnMoney = 38404,
        /// <summary>
        /// 427 resumes the run. The price checks (427, 428) stay in the run while the amount checks
        /// sit at 38402 to 38404, so amount and price checks are not neighbors.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildTradeOrderPriceLowerThanMin", Value = 427)]
        StringTableId_GuildTradeOrderPriceLowerThanMin = 427,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildTradeOrderPriceWrongRange", Value = 428)]
        StringTableId_GuildTradeOrderPriceWrongRange = 428,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildTradePortName", Value = 429)]
        StringTableId_GuildTradePortName = 429,
        /// <summary>
        /// The three transport log texts are Fail 430, Start 431 and Succeed 432. That order is
        /// alphabetical, not the order of a transport.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildTradePurchaseOrderTransportFailLog", Value = 430)]
        StringTableId_GuildTradePurchaseOrderTransportFailLog = 430,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildTradePurchaseOrderTransportStartLog", Value = 431)]
        StringTableId_GuildTradePurchaseOrderTransportStartLog = 431,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildTradePurchaseOrderTransportSucceedLog", Value = 432)]
        StringTableId_GuildTradePurchaseOrderTransportSucceedLog = 432,
        /// <summary>
        /// The transport checks run from 433 to 439. The entity label at 437 sits among the amount
        /// checks because of the alphabetical listing.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildTradeTransportAmountLowerThanMin", Value = 433)]
        StringTableId_GuildTradeTransportAmountLowerThanMin = 433,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildTradeTransportAmountOverThanOrder", Value = 434)]
        StringTableId_GuildTradeTransportAmountOverThanOrder = 434,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildTradeTransportAmountOverThanOwn", Value = 435)]
        StringTableId_GuildTradeTransportAmountOverThanOwn = 435,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildTradeTransportAmounyOverThanSpace", Value = 436)]
        StringTableId_GuildTradeTransportAmounyOverThanSpace = 436,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildTradeTransportEntity", Value = 437)]
        StringTableId_GuildTradeTransportEntity = 437,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildTradeTransportInvalidAmount", Value = 438)]
        StringTableId_GuildTradeTransportInvalidAmount = 438,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildTradeTransportNoValid", Value = 439)]
        StringTableId_GuildTradeTransportNoValid = 439,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_GuildWarReportNpcGuildInfoCannotGet", Value = 440)]
        StringTableId_GuildWarReportNpcGuildInfoCannotGet = 440,
        /// <summary>
        /// HangarShipItemStoreName (441) and MotherShipItemStoreName (554) are the two store-name
        /// keys, and they are far apart.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_HangarShipItemStoreName", Value = 441)]
        StringTableId_HangarShipItemStoreName = 441,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_HangarShipNotSuitableToStrike", Value = 442)]
        StringTableId_HangarShipNotSuitableToStrike = 442,
        /// <summary>
        /// HangarShipSalvageSucceed (443) and ShipSalvageBuyMothCard (756) both mention salvage but
        /// are unrelated numbers.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_HangarShipSalvageSucceed", Value = 443)]
        StringTableId_HangarShipSalvageSucceed = 443,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_HasNotLoadTradeItemTip", Value = 444)]
        StringTableId_HasNotLoadTradeItemTip = 444,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_HaveNoGuildBuildingInSolarSystem", Value = 445)]
        StringTableId_HaveNoGuildBuildingInSolarSystem = 445,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_HeadQuarter", Value = 446)]
        StringTableId_HeadQuarter = 446,
        /// <summary>
        /// The three slot labels are HighSlot 447, LowSlot 521 and MiddleSlot 540. Their numbers
        /// follow the alphabet, so LowSlot comes between High and Middle numerically and they are
        /// not contiguous.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_HighSlot", Value = 447)]
        StringTableId_HighSlot = 447,
        /// <summary>
        /// The retire messages run 448 to 455: two feat warnings, then six RetireFail reasons.
        /// Underscore sorting puts "Retire_" ahead of "RetireFail".
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_HiredCaptainRetire_ShipFeatCanNotRemain", Value = 448)]
        StringTableId_HiredCaptainRetire_ShipFeatCanNotRemain = 448,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_HiredCaptainRetire_StaticFeatCanNotRemain", Value = 449)]
        StringTableId_HiredCaptainRetire_StaticFeatCanNotRemain = 449,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_HiredCaptainRetireFail_InStationWorking", Value = 450)]
        StringTableId_HiredCaptainRetireFail_InStationWorking = 450,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_HiredCaptainRetireFail_NoEmptyFeatBook", Value = 451)]
        StringTableId_HiredCaptainRetireFail_NoEmptyFeatBook = 451,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_HiredCaptainRetireFail_WingManRetire", Value = 452)]
        StringTableId_HiredCaptainRetireFail_WingManRetire = 452,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_HiredCaptainRetireFail_Working", Value = 453)]
        StringTableId_HiredCaptainRetireFail_Working = 453,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_HiredCaptainRetireFail_WorkingOnProduction", Value = 454)]
        StringTableId_HiredCaptainRetireFail_WorkingOnProduction = 454,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_HiredCaptainRetireFail_WorkingOnTech", Value = 455)]
        StringTableId_HiredCaptainRetireFail_WorkingOnTech = 455,
        /// <summary>
        /// The two training failures take 456 and 457.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_HiredCaptainTrainFail_CaptainMaxLevel", Value = 456)]
        StringTableId_HiredCaptainTrainFail_CaptainMaxLevel = 456,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_HiredCaptainTrainFail_LevelExceedCharacter", Value = 457)]
        StringTableId_HiredCaptainTrainFail_LevelExceedCharacter = 457,
        /// <summary>
        /// HornorGetTips (458), PanGalaGetTips (637) and GuildGalaGetTips (946) are three similar
        /// tips spread across the run and the out-of-run band.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_HornorGetTips", Value = 458)]
        StringTableId_HornorGetTips = 458,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_IllegalAllianceName", Value = 459)]
        StringTableId_IllegalAllianceName = 459,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_InfectTimeCountDown", Value = 460)]
        StringTableId_InfectTimeCountDown = 460,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_InGuildBattle", Value = 461)]
        StringTableId_InGuildBattle = 461,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_InitializingPlayerInfo", Value = 462)]
        StringTableId_InitializingPlayerInfo = 462,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_InputGiftCDKey", Value = 463)]
        StringTableId_InputGiftCDKey = 463,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_InputStringValidError", Value = 464)]
        StringTableId_InputStringValidError = 464,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_InStation", Value = 465)]
        StringTableId_InStation = 465,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_InsufficientSheetMetal", Value = 466)]
        StringTableId_InsufficientSheetMetal = 466,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_InterruptJumping", Value = 467)]
        StringTableId_InterruptJumping = 467,
        /// <summary>
        /// InvadeAlreadyEnd is 468 and the invade events that follow run 469 to 482, a contiguous
        /// fourteen-member block.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_InvadeAlreadyEnd", Value = 468)]
        StringTableId_InvadeAlreadyEnd = 468,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_InvadeEvent_BeInvading", Value = 469)]
        StringTableId_InvadeEvent_BeInvading = 469,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_InvadeEvent_DefenseCaptainDead", Value = 470)]
        StringTableId_InvadeEvent_DefenseCaptainDead = 470,
        /// <summary>
        /// The defense-side death texts are KillByCaptain 471, KillByOther 472 and KillByPlayer
        /// 473. The invade side has KillByCaptain 477, KillByPlayer 478 and Other 479, so the two
        /// sides do not share one offset per cause.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_InvadeEvent_DefensePlayerDead_KillByCaptain", Value = 471)]
        StringTableId_InvadeEvent_DefensePlayerDead_KillByCaptain = 471,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_InvadeEvent_DefensePlayerDead_KillByOther", Value = 472)]
        StringTableId_InvadeEvent_DefensePlayerDead_KillByOther = 472,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_InvadeEvent_DefensePlayerDead_KillByPlayer", Value = 473)]
        StringTableId_InvadeEvent_DefensePlayerDead_KillByPlayer = 473,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_InvadeEvent_DefensePlayerEnter", Value = 474)]
        StringTableId_InvadeEvent_DefensePlayerEnter = 474,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_InvadeEvent_DefensePlayerLeave", Value = 475)]
        StringTableId_InvadeEvent_DefensePlayerLeave = 475,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_InvadeEvent_InvadeCaptainDead", Value = 476)]
        StringTableId_InvadeEvent_InvadeCaptainDead = 476,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_InvadeEvent_InvadePlayerDead_KillByCaptain", Value = 477)]
        StringTableId_InvadeEvent_InvadePlayerDead_KillByCaptain = 477,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_InvadeEvent_InvadePlayerDead_KillByPlayer", Value = 478)]
        StringTableId_InvadeEvent_InvadePlayerDead_KillByPlayer = 478,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_InvadeEvent_InvadePlayerDead_Other", Value = 479)]
        StringTableId_InvadeEvent_InvadePlayerDead_Other = 479,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_InvadeEvent_InvadePlayerEnter", Value = 480)]
        StringTableId_InvadeEvent_InvadePlayerEnter = 480,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_InvadeEvent_InvadePlayerLeave", Value = 481)]
        StringTableId_InvadeEvent_InvadePlayerLeave = 481,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_InvadeEvent_LossInfo", Value = 482)]
        StringTableId_InvadeEvent_LossInfo = 482,
        /// <summary>
        /// InvalidClientVersion (483) stands alone among the invitation and jump texts that follow.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_InvalidClientVersion", Value = 483)]
        StringTableId_InvalidClientVersion = 483,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_InvitationHasSent", Value = 484)]
        StringTableId_InvitationHasSent = 484,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_IsJumpValidForDistanceTip", Value = 485)]
        StringTableId_IsJumpValidForDistanceTip = 485,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_IssueCompensationMsg", Value = 486)]
        StringTableId_IssueCompensationMsg = 486,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ItemObtainSource_SpaceSignalTip", Value = 487)]
        StringTableId_ItemObtainSource_SpaceSignalTip = 487,
        /// <summary>
        /// ItemStore_All is 488 and the three error texts follow at 489 to 491.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ItemStore_All", Value = 488)]
        StringTableId_ItemStore_All = 488,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ItemStoreError_CantAccess", Value = 489)]
        StringTableId_ItemStoreError_CantAccess = 489,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ItemStoreError_Empty", Value = 490)]
        StringTableId_ItemStoreError_Empty = 490,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ItemStoreError_ShipStoreEmpty", Value = 491)]
        StringTableId_ItemStoreError_ShipStoreEmpty = 491,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_JoinAlliance", Value = 492)]
        StringTableId_JoinAlliance = 492,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_JumpingCantDoThis", Value = 493)]
        StringTableId_JumpingCantDoThis = 493,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_JumpNotValidForSameSolarSystem", Value = 494)]
        StringTableId_JumpNotValidForSameSolarSystem = 494,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_JustTime", Value = 495)]
        StringTableId_JustTime = 495,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_KeepFormationWithGuildFleet", Value = 496)]
        StringTableId_KeepFormationWithGuildFleet = 496,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_KillRecordDetailCantLookSelfCharacterInfo", Value = 497)]
        StringTableId_KillRecordDetailCantLookSelfCharacterInfo = 497,
        /// <summary>
        /// LackOfBindMoney (498) completes the currency-shortage keys with the two GotoBlackMarket
        /// members at 300 and 301.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_LackOfBindMoney", Value = 498)]
        StringTableId_LackOfBindMoney = 498,
        /// <summary>
        /// Laser (499) is a weapon label. StoreItemListUI_Ammo_Laser (807) and
        /// WeaponType_LaserBunding/LaserPulse (887, 888) are separate keys.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Laser", Value = 499)]
        StringTableId_Laser = 499,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_LastFilterShouldRemain", Value = 500)]
        StringTableId_LastFilterShouldRemain = 500,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_LeaveFromGuildFleetDesc", Value = 501)]
        StringTableId_LeaveFromGuildFleetDesc = 501,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_LeaveFromGuildFleetTitle", Value = 502)]
        StringTableId_LeaveFromGuildFleetTitle = 502,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_LeftTime", Value = 503)]
        StringTableId_LeftTime = 503,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_LessAllianceOperationPermission", Value = 504)]
        StringTableId_LessAllianceOperationPermission = 504,
        /// <summary>
        /// Level (505) and LightYear (506) are adjacent only by the alphabet.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Level", Value = 505)]
        StringTableId_Level = 505,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_LightYear", Value = 506)]
        StringTableId_LightYear = 506,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_LocalSystemMsgTitle", Value = 507)]
        StringTableId_LocalSystemMsgTitle = 507,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_LocationIsHere", Value = 508)]
        StringTableId_LocationIsHere = 508,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Login", Value = 509)]
        StringTableId_Login = 509,
        /// <summary>
        /// The login failures run 510 to 514. The "11" in LoginAuthTokenFail_ErrorCode_11 is part
        /// of the name and is not derived from its value, 511.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_LoginAgentLoginDataError", Value = 510)]
        StringTableId_LoginAgentLoginDataError = 510,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_LoginAuthTokenFail_ErrorCode_11", Value = 511)]
        StringTableId_LoginAuthTokenFail_ErrorCode_11 = 511,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_LoginConnectServerError", Value = 512)]
        StringTableId_LoginConnectServerError = 512,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_LoginEnterWorldError", Value = 513)]
        StringTableId_LoginEnterWorldError = 513,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_LoginErrorAccountAlreadyOnline", Value = 514)]
        StringTableId_LoginErrorAccountAlreadyOnline = 514,
        /// <summary>
        /// The logout texts run 515 to 519 (LogoutButton, LogOutInSpaceTip,
        /// LogOutInSpaceTip4FlagShip, LogOutNormalTip, LogoutTitle). Mixed "Logout"/"LogOut" casing
        /// sorts together because the listing ignores letter case.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_LogoutButton", Value = 515)]
        StringTableId_LogoutButton = 515,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_LogOutInSpaceTip", Value = 516)]
        StringTableId_LogOutInSpaceTip = 516,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_LogOutInSpaceTip4FlagShip", Value = 517)]
        StringTableId_LogOutInSpaceTip4FlagShip = 517,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_LogOutNormalTip", Value = 518)]
        StringTableId_LogOutNormalTip = 518,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_LogoutTitle", Value = 519)]
        StringTableId_LogoutTitle = 519,
        /// <summary>
        /// LongLongAgo (520), JustTime (495) and Before (70) are the relative-time words. Their
        /// numeric order does not follow elapsed time.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_LongLongAgo", Value = 520)]
        StringTableId_LongLongAgo = 520,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_LowSlot", Value = 521)]
        StringTableId_LowSlot = 521,
        /// <summary>
        /// Mail_ members run 522 to 534 and come before MailDetailCharacterLimit (535) because the
        /// underscore sorts first.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Mail_AttachementStillInMailCannotRemoveTip", Value = 522)]
        StringTableId_Mail_AttachementStillInMailCannotRemoveTip = 522,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Mail_DeleteMailSuccess", Value = 523)]
        StringTableId_Mail_DeleteMailSuccess = 523,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Mail_IsEditoringMail_IsOrNotLeave", Value = 524)]
        StringTableId_Mail_IsEditoringMail_IsOrNotLeave = 524,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Mail_PleaseChooseItems", Value = 525)]
        StringTableId_Mail_PleaseChooseItems = 525,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Mail_PleaseGetAttachementFirst", Value = 526)]
        StringTableId_Mail_PleaseGetAttachementFirst = 526,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Mail_SendSuccess", Value = 527)]
        StringTableId_Mail_SendSuccess = 527,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Mail_SendTo", Value = 528)]
        StringTableId_Mail_SendTo = 528,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Mail_ShowOriginal", Value = 529)]
        StringTableId_Mail_ShowOriginal = 529,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Mail_System", Value = 530)]
        StringTableId_Mail_System = 530,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Mail_TitleOrContentCantNull", Value = 531)]
        StringTableId_Mail_TitleOrContentCantNull = 531,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Mail_UnableToDeleteMessageManually", Value = 532)]
        StringTableId_Mail_UnableToDeleteMessageManually = 532,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Mail_UseGoogleTranslate", Value = 533)]
        StringTableId_Mail_UseGoogleTranslate = 533,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Mail_WhetherToDeleteMail", Value = 534)]
        StringTableId_Mail_WhetherToDeleteMail = 534,
        /// <summary>
        /// The detail and name character limits are 535 and 537, with MailGetAttachItemSuccess
        /// between them at 536.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MailDetailCharacterLimit", Value = 535)]
        StringTableId_MailDetailCharacterLimit = 535,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MailGetAttachItemSuccess", Value = 536)]
        StringTableId_MailGetAttachItemSuccess = 536,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MailNameCharacterLimit", Value = 537)]
        StringTableId_MailNameCharacterLimit = 537,
        /// <summary>
        /// The gender labels are Man 538, UnknownGender 859 and Woman 892.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Man", Value = 538)]
        StringTableId_Man = 538,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MessageSendTooOften", Value = 539)]
        StringTableId_MessageSendTooOften = 539,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MiddleSlot", Value = 540)]
        StringTableId_MiddleSlot = 540,
        /// <summary>
        /// MineralType, MiningBalanceTimeSet and MinuteString take 949 to 951 and fill positions
        /// 541 to 543, so those numbers name no member. The run resumes at 544 with Missile.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MineralType", Value = 949)]
        StringTableId_MineralType = 949,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MiningBalanceTimeSet", Value = 950)]
        StringTableId_MiningBalanceTimeSet = 950,
        /// <summary>
        /// MinuteString (951) and TimeUnitMinute (839) are two different minute keys.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MinuteString", Value = 951)]
        StringTableId_MinuteString = 951,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Missile", Value = 544)]
        StringTableId_Missile = 544,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ModifiedTooOftenTryAgainLater", Value = 545)]
        StringTableId_ModifiedTooOftenTryAgainLater = 545,
        /// <summary>
        /// The month card members run 546 to 553. The buy failure (546) comes before the buy
        /// success (547).
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MonthCardBuyFailedNotifyText", Value = 546)]
        StringTableId_MonthCardBuyFailedNotifyText = 546,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MonthCardBuySuccessNotifyText", Value = 547)]
        StringTableId_MonthCardBuySuccessNotifyText = 547,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MonthCardDailyRewardAlreadyReceive", Value = 548)]
        StringTableId_MonthCardDailyRewardAlreadyReceive = 548,
        /// <summary>
        /// LeftDay (549) and LeftHour (550) are adjacent. Code that chooses between them by
        /// remaining time must name both, because nothing links the value to the unit.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MonthCardLeftDay", Value = 549)]
        StringTableId_MonthCardLeftDay = 549,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MonthCardLeftHour", Value = 550)]
        StringTableId_MonthCardLeftHour = 550,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MonthCardSubscriptionDesc", Value = 551)]
        StringTableId_MonthCardSubscriptionDesc = 551,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MonthCardUnlockTipForAuction", Value = 552)]
        StringTableId_MonthCardUnlockTipForAuction = 552,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MonthCardUnLockTipForTech", Value = 553)]
        StringTableId_MonthCardUnLockTipForTech = 553,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MotherShipItemStoreName", Value = 554)]
        StringTableId_MotherShipItemStoreName = 554,
        /// <summary>
        /// The announcement members run 555 to 561. The three Team_ texts are contiguous at 558 to
        /// 561.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MsgAnnouncement_Dead", Value = 555)]
        StringTableId_MsgAnnouncement_Dead = 555,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MsgAnnouncement_DropItemGet", Value = 556)]
        StringTableId_MsgAnnouncement_DropItemGet = 556,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MsgAnnouncement_ExpressReceive", Value = 557)]
        StringTableId_MsgAnnouncement_ExpressReceive = 557,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MsgAnnouncement_Team_Create", Value = 558)]
        StringTableId_MsgAnnouncement_Team_Create = 558,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MsgAnnouncement_Team_Invate", Value = 559)]
        StringTableId_MsgAnnouncement_Team_Invate = 559,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MsgAnnouncement_Team_LeaveOther", Value = 560)]
        StringTableId_MsgAnnouncement_Team_LeaveOther = 560,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MsgAnnouncement_Team_LeaveSelf", Value = 561)]
        StringTableId_MsgAnnouncement_Team_LeaveSelf = 561,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MsgBoxTipsTitle", Value = 562)]
        StringTableId_MsgBoxTipsTitle = 562,
        /// <summary>
        /// The concatenation patterns are FourNouns 563, ThreeNouns 564, TitleAndName 952 and
        /// TwoNouns 953. The numbers do not follow the noun count, and the last two are out of run.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MultiLanguage_FourNounsConcatenation", Value = 563)]
        StringTableId_MultiLanguage_FourNounsConcatenation = 563,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MultiLanguage_ThreeNounsConcatenation", Value = 564)]
        StringTableId_MultiLanguage_ThreeNounsConcatenation = 564,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MultiLanguage_TitleAndNameConcatenation", Value = 952)]
        StringTableId_MultiLanguage_TitleAndNameConcatenation = 952,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MultiLanguage_TwoNounsConcatenation", Value = 953)]
        StringTableId_MultiLanguage_TwoNounsConcatenation = 953,
        /// <summary>
        /// 954 and 955 finish the out-of-run stretch that fills positions 565 to 568, so those
        /// numbers name no member.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MustBeInTheSpaceStationToCreateGuild", Value = 954)]
        StringTableId_MustBeInTheSpaceStationToCreateGuild = 954,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MustJoinGuildBeforeIssueCompensation", Value = 955)]
        StringTableId_MustJoinGuildBeforeIssueCompensation = 955,
        /// <summary>
        /// 569 resumes the run after four out-of-run members.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_MustTransferLeaderToOther", Value = 569)]
        StringTableId_MustTransferLeaderToOther = 569,
        /// <summary>
        /// The navigation texts run 570 to 574: DestChanged, JumpCountInfo, SolarSystemInfo, Start,
        /// Stop.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NavigationDestChanged", Value = 570)]
        StringTableId_NavigationDestChanged = 570,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NavigationJumpCountInfo", Value = 571)]
        StringTableId_NavigationJumpCountInfo = 571,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NavigationSolarSystemInfo", Value = 572)]
        StringTableId_NavigationSolarSystemInfo = 572,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NavigationStart", Value = 573)]
        StringTableId_NavigationStart = 573,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NavigationStop", Value = 574)]
        StringTableId_NavigationStop = 574,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NearBy", Value = 575)]
        StringTableId_NearBy = 575,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NeedCommanderLevel", Value = 576)]
        StringTableId_NeedCommanderLevel = 576,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NoAccessPermission", Value = 577)]
        StringTableId_NoAccessPermission = 577,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NoAlliance", Value = 578)]
        StringTableId_NoAlliance = 578,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NoCaptainSetUpIsStillAttacked", Value = 579)]
        StringTableId_NoCaptainSetUpIsStillAttacked = 579,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NoCaptainTip", Value = 580)]
        StringTableId_NoCaptainTip = 580,
        /// <summary>
        /// NoJoinTeamTip (956), NoPermission (910), NoPermissionIssueGuildAction (911) and the
        /// property-point warning (957) fill positions 581 to 584, so those numbers name no member.
        /// The out-of-run values here are not ascending.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NoJoinTeamTip", Value = 956)]
        StringTableId_NoJoinTeamTip = 956,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NoPermission", Value = 910)]
        StringTableId_NoPermission = 910,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NoPermissionIssueGuildAction", Value = 911)]
        StringTableId_NoPermissionIssueGuildAction = 911,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NoPropertyPointWillReturnAfterClearProperties", Value = 957)]
        StringTableId_NoPropertyPointWillReturnAfterClearProperties = 957,
        /// <summary>
        /// 585 resumes the run.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NoRecord", Value = 585)]
        StringTableId_NoRecord = 585,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NoReportRecently", Value = 586)]
        StringTableId_NoReportRecently = 586,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NormalAttackTipForUnattackableTarget", Value = 587)]
        StringTableId_NormalAttackTipForUnattackableTarget = 587,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NormalItem", Value = 588)]
        StringTableId_NormalItem = 588,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NormalWeaponDesc", Value = 589)]
        StringTableId_NormalWeaponDesc = 589,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NormalWeaponOffline", Value = 590)]
        StringTableId_NormalWeaponOffline = 590,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NotBelongTo", Value = 591)]
        StringTableId_NotBelongTo = 591,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NotExistSpaceStationInSolarSystem", Value = 592)]
        StringTableId_NotExistSpaceStationInSolarSystem = 592,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NotExistWormhole", Value = 593)]
        StringTableId_NotExistWormhole = 593,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NotSelectAnyChannelWhenSendLink", Value = 594)]
        StringTableId_NotSelectAnyChannelWhenSendLink = 594,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NoUnderwayGuildAaction", Value = 595)]
        StringTableId_NoUnderwayGuildAaction = 595,
        /// <summary>
        /// The NPC captain states are Intervene 596, OnDuty 597 and Standby 598, in alphabetical
        /// order.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcCaptainState_Intervene", Value = 596)]
        StringTableId_NpcCaptainState_Intervene = 596,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcCaptainState_OnDuty", Value = 597)]
        StringTableId_NpcCaptainState_OnDuty = 597,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcCaptainState_Standby", Value = 598)]
        StringTableId_NpcCaptainState_Standby = 598,
        /// <summary>
        /// The NPC dialog options run contiguously from 599 to 613. The shop-opening options sit at
        /// 604 to 608.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcDialogOptionClose", Value = 599)]
        StringTableId_NpcDialogOptionClose = 599,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcDialogOptionConfirm", Value = 600)]
        StringTableId_NpcDialogOptionConfirm = 600,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcDialogOptionGuildBaseSolarSystemSet", Value = 601)]
        StringTableId_NpcDialogOptionGuildBaseSolarSystemSet = 601,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcDialogOptionOpenAuction", Value = 602)]
        StringTableId_NpcDialogOptionOpenAuction = 602,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcDialogOptionOpenBlackMarket", Value = 603)]
        StringTableId_NpcDialogOptionOpenBlackMarket = 603,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcDialogOptionOpenShop", Value = 604)]
        StringTableId_NpcDialogOptionOpenShop = 604,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcDialogOptionOpenShop_Faction", Value = 605)]
        StringTableId_NpcDialogOptionOpenShop_Faction = 605,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcDialogOptionOpenShop_GuildGala", Value = 606)]
        StringTableId_NpcDialogOptionOpenShop_GuildGala = 606,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcDialogOptionOpenShop_PanGala", Value = 607)]
        StringTableId_NpcDialogOptionOpenShop_PanGala = 607,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcDialogOptionOpenShop_TradeBuy", Value = 608)]
        StringTableId_NpcDialogOptionOpenShop_TradeBuy = 608,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcDialogOptionOpenTradeIllegalNpcShop", Value = 609)]
        StringTableId_NpcDialogOptionOpenTradeIllegalNpcShop = 609,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcDialogOptionOpenTradeNpcShop", Value = 610)]
        StringTableId_NpcDialogOptionOpenTradeNpcShop = 610,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcDialogOptionQuestAccept", Value = 611)]
        StringTableId_NpcDialogOptionQuestAccept = 611,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcDialogOptionQuestFactionAccept", Value = 612)]
        StringTableId_NpcDialogOptionQuestFactionAccept = 612,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcDialogOptionQuestRefuse", Value = 613)]
        StringTableId_NpcDialogOptionQuestRefuse = 613,
        /// <summary>
        /// BuyOrSaleListNull is 614 and the seven shop titles follow at 615 to 621.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcShop_BuyOrSaleListNull", Value = 614)]
        StringTableId_NpcShop_BuyOrSaleListNull = 614,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcShop_Title", Value = 615)]
        StringTableId_NpcShop_Title = 615,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcShop_Title_Faction", Value = 616)]
        StringTableId_NpcShop_Title_Faction = 616,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcShop_Title_GuildGala_Exchange", Value = 617)]
        StringTableId_NpcShop_Title_GuildGala_Exchange = 617,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcShop_Title_Trade_Buy", Value = 618)]
        StringTableId_NpcShop_Title_Trade_Buy = 618,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcShop_Title_Trade_Exchange", Value = 619)]
        StringTableId_NpcShop_Title_Trade_Exchange = 619,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcShop_Title_Trade_Sell", Value = 620)]
        StringTableId_NpcShop_Title_Trade_Sell = 620,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcShop_Title_Trade_Sell_Illegal", Value = 621)]
        StringTableId_NpcShop_Title_Trade_Sell_Illegal = 621,
        /// <summary>
        /// The sort-type labels are All 622, Price 623, Size 624 and SubRank 625.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcShopSortTypeStr_All", Value = 622)]
        StringTableId_NpcShopSortTypeStr_All = 622,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcShopSortTypeStr_Price", Value = 623)]
        StringTableId_NpcShopSortTypeStr_Price = 623,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcShopSortTypeStr_Size", Value = 624)]
        StringTableId_NpcShopSortTypeStr_Size = 624,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcShopSortTypeStr_SubRank", Value = 625)]
        StringTableId_NpcShopSortTypeStr_SubRank = 625,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_NpcTalkerDialogCountdownString", Value = 626)]
        StringTableId_NpcTalkerDialogCountdownString = 626,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Number", Value = 627)]
        StringTableId_Number = 627,
        /// <summary>
        /// OffLine is 628 and Online is 629, so the offline label has the lower number.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_OffLine", Value = 628)]
        StringTableId_OffLine = 628,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Online", Value = 629)]
        StringTableId_Online = 629,
        /// <summary>
        /// OnlyGuildLeaderCanCreateAlliance (630) and OnlyInStationCanCreateAlliance (632) are the
        /// two alliance-creation requirements, with OnlyHasOneFlagShipHangarInGuild between them at
        /// 631.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_OnlyGuildLeaderCanCreateAlliance", Value = 630)]
        StringTableId_OnlyGuildLeaderCanCreateAlliance = 630,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_OnlyHasOneFlagShipHangarInGuild", Value = 631)]
        StringTableId_OnlyHasOneFlagShipHangarInGuild = 631,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_OnlyInStationCanCreateAlliance", Value = 632)]
        StringTableId_OnlyInStationCanCreateAlliance = 632,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_OnlyInStationCanOperate", Value = 633)]
        StringTableId_OnlyInStationCanOperate = 633,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_OnlyOperateInMotherShip", Value = 634)]
        StringTableId_OnlyOperateInMotherShip = 634,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_OperationNeedPermission", Value = 635)]
        StringTableId_OperationNeedPermission = 635,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_OutOfDate", Value = 636)]
        StringTableId_OutOfDate = 636,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_PanGalaGetTips", Value = 637)]
        StringTableId_PanGalaGetTips = 637,
        /// <summary>
        /// PassiveEquip (638) and ActiveEquip (4) are the two equipment kinds, at opposite ends of
        /// the early run.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_PassiveEquip", Value = 638)]
        StringTableId_PassiveEquip = 638,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Person", Value = 639)]
        StringTableId_Person = 639,
        /// <summary>
        /// PersonalTradeGuildFlagShipNotAllow, PickDropBoxItemFail, PickDropBoxItemSuccess and
        /// Plasma take 958 to 961. They fill positions 640 to 643, so those numbers name no member.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_PersonalTradeGuildFlagShipNotAllow", Value = 958)]
        StringTableId_PersonalTradeGuildFlagShipNotAllow = 958,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_PickDropBoxItemFail", Value = 959)]
        StringTableId_PickDropBoxItemFail = 959,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_PickDropBoxItemSuccess", Value = 960)]
        StringTableId_PickDropBoxItemSuccess = 960,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Plasma", Value = 961)]
        StringTableId_Plasma = 961,
        /// <summary>
        /// 644 resumes the run.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_PlayerCompensationSucess", Value = 644)]
        StringTableId_PlayerCompensationSucess = 644,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_PlayerDoseNotHaveGuildWarPermission", Value = 645)]
        StringTableId_PlayerDoseNotHaveGuildWarPermission = 645,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_PlayerIDHasBeenCopy", Value = 646)]
        StringTableId_PlayerIDHasBeenCopy = 646,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_PlayerNotBelongToAnyGuild", Value = 647)]
        StringTableId_PlayerNotBelongToAnyGuild = 647,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_PlayerRebirthTips", Value = 648)]
        StringTableId_PlayerRebirthTips = 648,
        /// <summary>
        /// The sovereignty reward is 649 and its description is 650. SpecialQuestReward (791) and
        /// SpecialQuestRewardDesc (792) keep the same plus-one relation.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_PlayerSovereigntyReward", Value = 649)]
        StringTableId_PlayerSovereigntyReward = 649,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_PlayerSovereigntyRewardDesc", Value = 650)]
        StringTableId_PlayerSovereigntyRewardDesc = 650,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_PleaseInputDropNumber", Value = 651)]
        StringTableId_PleaseInputDropNumber = 651,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_PleaseJoinAGuildFirst", Value = 652)]
        StringTableId_PleaseJoinAGuildFirst = 652,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_PreModificationNounJointString", Value = 653)]
        StringTableId_PreModificationNounJointString = 653,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Price", Value = 654)]
        StringTableId_Price = 654,
        /// <summary>
        /// Produce_ members run 655 to 663, before ProduceBlueprintType at 664, because the
        /// underscore sorts first.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Produce_CannotChooseSupCaptain", Value = 655)]
        StringTableId_Produce_CannotChooseSupCaptain = 655,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Produce_HasNoCaptain", Value = 656)]
        StringTableId_Produce_HasNoCaptain = 656,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Produce_ItemStore", Value = 657)]
        StringTableId_Produce_ItemStore = 657,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Produce_NoMoreBlueprint", Value = 658)]
        StringTableId_Produce_NoMoreBlueprint = 658,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Produce_PleaseChooseBlueprintFirst", Value = 659)]
        StringTableId_Produce_PleaseChooseBlueprintFirst = 659,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Produce_ProducationLineLocked", Value = 660)]
        StringTableId_Produce_ProducationLineLocked = 660,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Produce_ProduceLineFull", Value = 661)]
        StringTableId_Produce_ProduceLineFull = 661,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Produce_ProduceStart", Value = 662)]
        StringTableId_Produce_ProduceStart = 662,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Produce_Stop", Value = 663)]
        StringTableId_Produce_Stop = 663,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ProduceBlueprintType", Value = 664)]
        StringTableId_ProduceBlueprintType = 664,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Quest_AcceptDialogDelayFinish", Value = 665)]
        StringTableId_Quest_AcceptDialogDelayFinish = 665,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Quest_LeaveSceneWillCancelQuest", Value = 666)]
        StringTableId_Quest_LeaveSceneWillCancelQuest = 666,
        /// <summary>
        /// The reward-bonus texts are spread out: DelegateFightMissionRewardBonus 195,
        /// DelegateMineralMissionRewardBonus 196, QuestBindMoneyRewardBonus 667,
        /// QuestExpRewardBonus 669, QuestItemRewardBonus 670, QuestRewardBonus 676 and RewardBonus
        /// 699.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_QuestBindMoneyRewardBonus", Value = 667)]
        StringTableId_QuestBindMoneyRewardBonus = 667,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_QuestCompleteCond_KillMonster", Value = 668)]
        StringTableId_QuestCompleteCond_KillMonster = 668,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_QuestExpRewardBonus", Value = 669)]
        StringTableId_QuestExpRewardBonus = 669,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_QuestItemRewardBonus", Value = 670)]
        StringTableId_QuestItemRewardBonus = 670,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_QuestItemType", Value = 671)]
        StringTableId_QuestItemType = 671,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_QuestListCancelQuestFail", Value = 672)]
        StringTableId_QuestListCancelQuestFail = 672,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_QuestListDialog_CommitItem", Value = 673)]
        StringTableId_QuestListDialog_CommitItem = 673,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_QuestListDialog_TalkToNpc", Value = 674)]
        StringTableId_QuestListDialog_TalkToNpc = 674,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_QuestRewardAlreadyGet", Value = 675)]
        StringTableId_QuestRewardAlreadyGet = 675,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_QuestRewardBonus", Value = 676)]
        StringTableId_QuestRewardBonus = 676,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_QuestRewardCannotGet_QuestNotComplete", Value = 677)]
        StringTableId_QuestRewardCannotGet_QuestNotComplete = 677,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_QuestStrikeTip_AlreayInQuestScene", Value = 678)]
        StringTableId_QuestStrikeTip_AlreayInQuestScene = 678,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_QuestStrikeTip_CurrentShipNotSuitableForQuest", Value = 679)]
        StringTableId_QuestStrikeTip_CurrentShipNotSuitableForQuest = 679,
        /// <summary>
        /// The four free-quest type names are Engineer 680, Explorer 681, Scientist 962 and Soldier
        /// 963. A loop from 680 over four values would reach 682 and 683, which name no member.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_QuestTypeName_FreeSingalEngineer", Value = 680)]
        StringTableId_QuestTypeName_FreeSingalEngineer = 680,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_QuestTypeName_FreeSingalExplorer", Value = 681)]
        StringTableId_QuestTypeName_FreeSingalExplorer = 681,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_QuestTypeName_FreeSingalScientist", Value = 962)]
        StringTableId_QuestTypeName_FreeSingalScientist = 962,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_QuestTypeName_FreeSingalSoldier", Value = 963)]
        StringTableId_QuestTypeName_FreeSingalSoldier = 963,
        /// <summary>
        /// Railgun, RandomTransport, Ranking and RankingCharacterLevelLimit take 964 to 967. With
        /// the two quest types above, these six out-of-run members fill positions 682 to 687.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Railgun", Value = 964)]
        StringTableId_Railgun = 964,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_RandomTransport", Value = 965)]
        StringTableId_RandomTransport = 965,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Ranking", Value = 966)]
        StringTableId_Ranking = 966,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_RankingCharacterLevelLimit", Value = 967)]
        StringTableId_RankingCharacterLevelLimit = 967,
        /// <summary>
        /// 688 resumes the run.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_RechargeIteBuyFailedNotifyText", Value = 688)]
        StringTableId_RechargeIteBuyFailedNotifyText = 688,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_RechargeItemBuySuccessNotifyText", Value = 689)]
        StringTableId_RechargeItemBuySuccessNotifyText = 689,
        /// <summary>
        /// FirstBonusDesc is 690 and NormalBonusDesc is 691.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_RechargeItemFirstBonusDesc", Value = 690)]
        StringTableId_RechargeItemFirstBonusDesc = 690,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_RechargeItemNormalBonusDesc", Value = 691)]
        StringTableId_RechargeItemNormalBonusDesc = 691,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_RechargeOrderTitleText", Value = 692)]
        StringTableId_RechargeOrderTitleText = 692,
        /// <summary>
        /// RefreshTooFrequently (693), MessageSendTooOften (539) and ModifiedTooOftenTryAgainLater
        /// (545) are three rate-limit texts with unrelated numbers.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_RefreshTooFrequently", Value = 693)]
        StringTableId_RefreshTooFrequently = 693,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_RefuseGuildCompensationTip", Value = 694)]
        StringTableId_RefuseGuildCompensationTip = 694,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_RemoveItemFromBuyOrSaleList", Value = 695)]
        StringTableId_RemoveItemFromBuyOrSaleList = 695,
        /// <summary>
        /// RemoveMemberFromGuildFleet's description and title are 696 and 697.
        /// LeaveFromGuildFleet's are 501 and 502. In both pairs the description comes first, but
        /// only because "Desc" sorts before "Title".
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_RemoveMemberFromGuildFleetDesc", Value = 696)]
        StringTableId_RemoveMemberFromGuildFleetDesc = 696,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_RemoveMemberFromGuildFleetTitle", Value = 697)]
        StringTableId_RemoveMemberFromGuildFleetTitle = 697,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_RemoveOfficeMsgBoxTip", Value = 698)]
        StringTableId_RemoveOfficeMsgBoxTip = 698,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_RewardBonus", Value = 699)]
        StringTableId_RewardBonus = 699,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SailReportBySomeone", Value = 700)]
        StringTableId_SailReportBySomeone = 700,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SaleCountTooMany", Value = 701)]
        StringTableId_SaleCountTooMany = 701,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SaleItemSucceed", Value = 702)]
        StringTableId_SaleItemSucceed = 702,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SameAccountLogin", Value = 703)]
        StringTableId_SameAccountLogin = 703,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SameSolarSystem", Value = 704)]
        StringTableId_SameSolarSystem = 704,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SceneDoNotAllowHireCaptain", Value = 705)]
        StringTableId_SceneDoNotAllowHireCaptain = 705,
        /// <summary>
        /// The jump-forbidden reasons are 706 and 707, and the scene-leave reasons that follow are
        /// 708 and 709.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SceneJumpForbiddenType_Nature", Value = 706)]
        StringTableId_SceneJumpForbiddenType_Nature = 706,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SceneJumpForbiddenType_Quest", Value = 707)]
        StringTableId_SceneJumpForbiddenType_Quest = 707,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SceneLeaveReason_QuestFail", Value = 708)]
        StringTableId_SceneLeaveReason_QuestFail = 708,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SceneLeaveReason_SceneShutDown", Value = 709)]
        StringTableId_SceneLeaveReason_SceneShutDown = 709,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ScenSpaceSignalNeedSpaceSignalScanner", Value = 710)]
        StringTableId_ScenSpaceSignalNeedSpaceSignalScanner = 710,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ScienceExplore_PuzzleGameCompleteCondDesc", Value = 711)]
        StringTableId_ScienceExplore_PuzzleGameCompleteCondDesc = 711,
        /// <summary>
        /// The search prompts run 712 to 715: alliance, guild by code, guild by name, player.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SearchForAlliance", Value = 712)]
        StringTableId_SearchForAlliance = 712,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SearchForGuildByCode", Value = 713)]
        StringTableId_SearchForGuildByCode = 713,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SearchForGuildByName", Value = 714)]
        StringTableId_SearchForGuildByName = 714,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SearchForPlayer", Value = 715)]
        StringTableId_SearchForPlayer = 715,
        /// <summary>
        /// The map-search null results are 716 (context) and 717 (result).
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SearchMapContextIsNull", Value = 716)]
        StringTableId_SearchMapContextIsNull = 716,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SearchMapResultIsNull", Value = 717)]
        StringTableId_SearchMapResultIsNull = 717,
        /// <summary>
        /// SelectedShipIsDetoryed (718) and SelectedStrikeShipIsDetoryed (719) are separate keys.
        /// Their names must be used as spelled.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SelectedShipIsDetoryed", Value = 718)]
        StringTableId_SelectedShipIsDetoryed = 718,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SelectedStrikeShipIsDetoryed", Value = 719)]
        StringTableId_SelectedStrikeShipIsDetoryed = 719,
        /// <summary>
        /// ServerIsFull (720) and ServerMaintenance (721) are adjacent.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ServerIsFull", Value = 720)]
        StringTableId_ServerIsFull = 720,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ServerMaintenance", Value = 721)]
        StringTableId_ServerMaintenance = 721,
        /// <summary>
        /// Each diplomacy setting has a "Repetitively" variant at its value plus one: Enemy
        /// 722/723, Friend 724/725, Neutral 726/727. This plus-one relation holds only within these
        /// six members.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SetDiplomacyEnemy", Value = 722)]
        StringTableId_SetDiplomacyEnemy = 722,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SetDiplomacyEnemyRepetitively", Value = 723)]
        StringTableId_SetDiplomacyEnemyRepetitively = 723,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SetDiplomacyFriend", Value = 724)]
        StringTableId_SetDiplomacyFriend = 724,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SetDiplomacyFriendRepetitively", Value = 725)]
        StringTableId_SetDiplomacyFriendRepetitively = 725,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SetDiplomacyNeutral", Value = 726)]
        StringTableId_SetDiplomacyNeutral = 726,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SetDiplomacyNeutralRepetitively", Value = 727)]
        StringTableId_SetDiplomacyNeutralRepetitively = 727,
        /// <summary>
        /// The personal diplomacy settings are Enemy 728, Friend 729 and Neutral 730. Unlike the
        /// guild-level ones just above, they have no Repetitively variants.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SetPersonalDiplomacyEnemy", Value = 728)]
        StringTableId_SetPersonalDiplomacyEnemy = 728,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SetPersonalDiplomacyFriend", Value = 729)]
        StringTableId_SetPersonalDiplomacyFriend = 729,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SetPersonalDiplomacyNeutral", Value = 730)]
        StringTableId_SetPersonalDiplomacyNeutral = 730,
        /// <summary>
        /// The status labels are Arroundig 731, Chasing 732, Holding 733, Keeping 734 and Stopping
        /// 735, in alphabetical order of the names as spelled.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShiGeStatus_Arroundig", Value = 731)]
        StringTableId_ShiGeStatus_Arroundig = 731,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShiGeStatus_Chasing", Value = 732)]
        StringTableId_ShiGeStatus_Chasing = 732,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShiGeStatus_Holding", Value = 733)]
        StringTableId_ShiGeStatus_Holding = 733,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShiGeStatus_Keeping", Value = 734)]
        StringTableId_ShiGeStatus_Keeping = 734,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShiGeStatus_Stopping", Value = 735)]
        StringTableId_ShiGeStatus_Stopping = 735,
        /// <summary>
        /// The three optimization hints take 736 to 738 and the three titles take 739 to 741. Hints
        /// and titles form two separate blocks rather than interleaved pairs.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipAssemblyOptimization_EmptyNoneWeaponSlot", Value = 736)]
        StringTableId_ShipAssemblyOptimization_EmptyNoneWeaponSlot = 736,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipAssemblyOptimization_EmptyWeaponSlot", Value = 737)]
        StringTableId_ShipAssemblyOptimization_EmptyWeaponSlot = 737,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipAssemblyOptimization_LowPowerUtilizationRate", Value = 738)]
        StringTableId_ShipAssemblyOptimization_LowPowerUtilizationRate = 738,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipAssemblyOptimizationTitle_InsufficientAssembly", Value = 739)]
        StringTableId_ShipAssemblyOptimizationTitle_InsufficientAssembly = 739,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipAssemblyOptimizationTitle_UnreasonableEquipSize", Value = 740)]
        StringTableId_ShipAssemblyOptimizationTitle_UnreasonableEquipSize = 740,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipAssemblyOptimizationTitle_UnreasonableWeaponSize", Value = 741)]
        StringTableId_ShipAssemblyOptimizationTitle_UnreasonableWeaponSize = 741,
        /// <summary>
        /// The guild and self custom configurations are 742 and 743. The template texts follow at
        /// 744 to 746.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipCustomConfigGuild", Value = 742)]
        StringTableId_ShipCustomConfigGuild = 742,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipCustomConfigSelf", Value = 743)]
        StringTableId_ShipCustomConfigSelf = 743,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipCustomTemplateBuyItemFromMall", Value = 744)]
        StringTableId_ShipCustomTemplateBuyItemFromMall = 744,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipCustomTemplateInfoApplySuccess", Value = 745)]
        StringTableId_ShipCustomTemplateInfoApplySuccess = 745,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipCustomTemplateInfoTemporaryName", Value = 746)]
        StringTableId_ShipCustomTemplateInfoTemporaryName = 746,
        /// <summary>
        /// ShipEquipHighSlot (747) and ShipEquipHighSlotAmmo (748) are separate from HighSlot
        /// (447).
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipEquipHighSlot", Value = 747)]
        StringTableId_ShipEquipHighSlot = 747,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipEquipHighSlotAmmo", Value = 748)]
        StringTableId_ShipEquipHighSlotAmmo = 748,
        /// <summary>
        /// The hangar texts run 749 to 754.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipHangarAssign_TradingPlaceNotOpen", Value = 749)]
        StringTableId_ShipHangarAssign_TradingPlaceNotOpen = 749,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipHangarErrorInfo_CostNotEnough", Value = 750)]
        StringTableId_ShipHangarErrorInfo_CostNotEnough = 750,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipHangarErrorInfo_LicenseError", Value = 751)]
        StringTableId_ShipHangarErrorInfo_LicenseError = 751,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipHangarErrorInfo_SlotLicenseError", Value = 752)]
        StringTableId_ShipHangarErrorInfo_SlotLicenseError = 752,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipHangarNextUnLockLevel", Value = 753)]
        StringTableId_ShipHangarNextUnLockLevel = 753,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipHangarSetFilterName", Value = 754)]
        StringTableId_ShipHangarSetFilterName = 754,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipLevelDesc", Value = 755)]
        StringTableId_ShipLevelDesc = 755,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipSalvageBuyMothCard", Value = 756)]
        StringTableId_ShipSalvageBuyMothCard = 756,
        /// <summary>
        /// ShipStrike_ members take 757 to 760 and ShipStrikeFail_ members take 761 to 763. Again
        /// the underscore puts the plain prefix group first.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipStrike_CaptainAlternate", Value = 757)]
        StringTableId_ShipStrike_CaptainAlternate = 757,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipStrike_CaptainCantStrike", Value = 758)]
        StringTableId_ShipStrike_CaptainCantStrike = 758,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipStrike_CaptainCantStrikeForShipType", Value = 759)]
        StringTableId_ShipStrike_CaptainCantStrikeForShipType = 759,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipStrike_CaptainFirst", Value = 760)]
        StringTableId_ShipStrike_CaptainFirst = 760,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipStrikeFail_CostNotEnough", Value = 761)]
        StringTableId_ShipStrikeFail_CostNotEnough = 761,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipStrikeFail_LicenseError", Value = 762)]
        StringTableId_ShipStrikeFail_LicenseError = 762,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipStrikeFail_ShipTypeError", Value = 763)]
        StringTableId_ShipStrikeFail_ShipTypeError = 763,
        /// <summary>
        /// ShipType (764) and Shop (765) are adjacent only by the alphabet.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ShipType", Value = 764)]
        StringTableId_ShipType = 764,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Shop", Value = 765)]
        StringTableId_Shop = 765,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SlightPauseSign", Value = 766)]
        StringTableId_SlightPauseSign = 766,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SniperDrone", Value = 767)]
        StringTableId_SniperDrone = 767,
        /// <summary>
        /// SolarSystem_QuestCompleteNotify (768) and SolarSystem_QuestFailedNotify (769) come
        /// before the guild battle status members.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SolarSystem_QuestCompleteNotify", Value = 768)]
        StringTableId_SolarSystem_QuestCompleteNotify = 768,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SolarSystem_QuestFailedNotify", Value = 769)]
        StringTableId_SolarSystem_QuestFailedNotify = 769,
        /// <summary>
        /// The four battle status labels are DisablePlayerSovereignty 770, EnablePlayerSovereignty
        /// 771, InBattleStatus 772 and WaitForBattle 773. Their numeric order is alphabetical and
        /// carries no other sequence.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SolarSystemGuildBattleStatus_DisablePlayerSovereignty", Value = 770)]
        StringTableId_SolarSystemGuildBattleStatus_DisablePlayerSovereignty = 770,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SolarSystemGuildBattleStatus_EnablePlayerSovereignty", Value = 771)]
        StringTableId_SolarSystemGuildBattleStatus_EnablePlayerSovereignty = 771,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SolarSystemGuildBattleStatus_InBattleStatus", Value = 772)]
        StringTableId_SolarSystemGuildBattleStatus_InBattleStatus = 772,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SolarSystemGuildBattleStatus_WaitForBattle", Value = 773)]
        StringTableId_SolarSystemGuildBattleStatus_WaitForBattle = 773,
        /// <summary>
        /// SolarSystemStationNameFormat (774) is the only member between the battle status labels
        /// and the SovereignBattle pairs.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SolarSystemStationNameFormat", Value = 774)]
        StringTableId_SolarSystemStationNameFormat = 774,
        /// <summary>
        /// Each SovereignBattle stage has content at an odd value and title at the next even value:
        /// AvoigWar 775/776, DecisiveBattle 777/778, Declare 779/780, Fight 781/782, Prepare
        /// 783/784, Summarize 785/786, Truce 787/788. Here, and only here among the shown
        /// content/title pairs, title = content + 1 holds throughout.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SovereignBattle_AvoigWar_content", Value = 775)]
        StringTableId_SovereignBattle_AvoigWar_content = 775,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SovereignBattle_AvoigWar_title", Value = 776)]
        StringTableId_SovereignBattle_AvoigWar_title = 776,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SovereignBattle_DecisiveBattle_content", Value = 777)]
        StringTableId_SovereignBattle_DecisiveBattle_content = 777,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SovereignBattle_DecisiveBattle_title", Value = 778)]
        StringTableId_SovereignBattle_DecisiveBattle_title = 778,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SovereignBattle_Declare_content", Value = 779)]
        StringTableId_SovereignBattle_Declare_content = 779,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SovereignBattle_Declare_title", Value = 780)]
        StringTableId_SovereignBattle_Declare_title = 780,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SovereignBattle_Fight_content", Value = 781)]
        StringTableId_SovereignBattle_Fight_content = 781,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SovereignBattle_Fight_title", Value = 782)]
        StringTableId_SovereignBattle_Fight_title = 782,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SovereignBattle_Prepare_content", Value = 783)]
        StringTableId_SovereignBattle_Prepare_content = 783,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SovereignBattle_Prepare_title", Value = 784)]
        StringTableId_SovereignBattle_Prepare_title = 784,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SovereignBattle_Summarize_content", Value = 785)]
        StringTableId_SovereignBattle_Summarize_content = 785,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SovereignBattle_Summarize_title", Value = 786)]
        StringTableId_SovereignBattle_Summarize_title = 786,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SovereignBattle_Truce_content", Value = 787)]
        StringTableId_SovereignBattle_Truce_content = 787,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SovereignBattle_Truce_title", Value = 788)]
        StringTableId_SovereignBattle_Truce_title = 788,
        /// <summary>
        /// SovereignSolarSystem (789) and GuildSovereignSolarSystemCount (402) are unrelated
        /// numbers.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SovereignSolarSystem", Value = 789)]
        StringTableId_SovereignSolarSystem = 789,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SpaceSignalLowPrecisenessDesc", Value = 790)]
        StringTableId_SpaceSignalLowPrecisenessDesc = 790,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SpecialQuestReward", Value = 791)]
        StringTableId_SpecialQuestReward = 791,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SpecialQuestRewardDesc", Value = 792)]
        StringTableId_SpecialQuestRewardDesc = 792,
        /// <summary>
        /// The speed units are AUPerSecond 793, KMeterPerSecond 794 and MeterPerSecond 795. That
        /// happens to be descending unit size, whereas the distance units at 228 to 231 are not
        /// ordered by size, so no shared formula maps a distance unit to its speed unit.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SpeedUnitAUPerSecond", Value = 793)]
        StringTableId_SpeedUnitAUPerSecond = 793,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SpeedUnitKMeterPerSecond", Value = 794)]
        StringTableId_SpeedUnitKMeterPerSecond = 794,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SpeedUnitMeterPerSecond", Value = 795)]
        StringTableId_SpeedUnitMeterPerSecond = 795,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_StabilizerTowerDisturber", Value = 796)]
        StringTableId_StabilizerTowerDisturber = 796,
        /// <summary>
        /// The staffing log texts are JobAppoint 797, JobFire 798, Join 799 and Leave 800.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_StaffingLog_JobAppoint", Value = 797)]
        StringTableId_StaffingLog_JobAppoint = 797,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_StaffingLog_JobFire", Value = 798)]
        StringTableId_StaffingLog_JobFire = 798,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_StaffingLog_Join", Value = 799)]
        StringTableId_StaffingLog_Join = 799,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_StaffingLog_Leave", Value = 800)]
        StringTableId_StaffingLog_Leave = 800,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_StarMapCanNotJumpTo", Value = 801)]
        StringTableId_StarMapCanNotJumpTo = 801,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_StartConnectGameServer", Value = 802)]
        StringTableId_StartConnectGameServer = 802,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_StartTransferLeader", Value = 803)]
        StringTableId_StartTransferLeader = 803,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_StayInSameStationWithTeammate", Value = 804)]
        StringTableId_StayInSameStationWithTeammate = 804,
        /// <summary>
        /// The ammo-store labels run contiguously from 805 to 810: Cannon, Drone, Laser, Missle,
        /// Plasma, Railgun. By contrast, the plain weapon-name members are scattered from 83 to
        /// 964.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_StoreItemListUI_Ammo_Cannon", Value = 805)]
        StringTableId_StoreItemListUI_Ammo_Cannon = 805,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_StoreItemListUI_Ammo_Drone", Value = 806)]
        StringTableId_StoreItemListUI_Ammo_Drone = 806,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_StoreItemListUI_Ammo_Laser", Value = 807)]
        StringTableId_StoreItemListUI_Ammo_Laser = 807,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_StoreItemListUI_Ammo_Missle", Value = 808)]
        StringTableId_StoreItemListUI_Ammo_Missle = 808,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_StoreItemListUI_Ammo_Plasma", Value = 809)]
        StringTableId_StoreItemListUI_Ammo_Plasma = 809,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_StoreItemListUI_Ammo_Railgun", Value = 810)]
        StringTableId_StoreItemListUI_Ammo_Railgun = 810,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Substitute", Value = 811)]
        StringTableId_Substitute = 811,
        /// <summary>
        /// The intrusion declaration is 812 and the war declaration is 813.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SuccessfullyLaunchedADeclarationOfIntrusion", Value = 812)]
        StringTableId_SuccessfullyLaunchedADeclarationOfIntrusion = 812,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SuccessfullyLaunchedADeclarationOfWar", Value = 813)]
        StringTableId_SuccessfullyLaunchedADeclarationOfWar = 813,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SwitchGuildSolarSystemError_NoOccpiedSystem", Value = 814)]
        StringTableId_SwitchGuildSolarSystemError_NoOccpiedSystem = 814,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_SystemShopNpcPrefix", Value = 815)]
        StringTableId_SystemShopNpcPrefix = 815,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TargetGalaxiesCannotBeReached", Value = 816)]
        StringTableId_TargetGalaxiesCannotBeReached = 816,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TaskLevelIsTooHigh", Value = 817)]
        StringTableId_TaskLevelIsTooHigh = 817,
        /// <summary>
        /// The team texts are InviteSendFinish 818, MemberAdd 819 and MemberLeave 820.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TeamInfo_TeamInviteSendFinish", Value = 818)]
        StringTableId_TeamInfo_TeamInviteSendFinish = 818,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TeamInfo_TeamMemberAdd", Value = 819)]
        StringTableId_TeamInfo_TeamMemberAdd = 819,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TeamInfo_TeamMemberLeave", Value = 820)]
        StringTableId_TeamInfo_TeamMemberLeave = 820,
        /// <summary>
        /// TechUpgrade_ members run 821 to 828, and TechUpgradeItemSpeedUpTimeDesc follows at 829
        /// because the underscore sorts first.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TechUpgrade_CancelReturnResShow", Value = 821)]
        StringTableId_TechUpgrade_CancelReturnResShow = 821,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TechUpgrade_CancelUpgradeSuccess", Value = 822)]
        StringTableId_TechUpgrade_CancelUpgradeSuccess = 822,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TechUpgrade_CannotSelectCaptain", Value = 823)]
        StringTableId_TechUpgrade_CannotSelectCaptain = 823,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TechUpgrade_FuncNotOpen", Value = 824)]
        StringTableId_TechUpgrade_FuncNotOpen = 824,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TechUpgrade_NoCaptain", Value = 825)]
        StringTableId_TechUpgrade_NoCaptain = 825,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TechUpgrade_StartUpgrade", Value = 826)]
        StringTableId_TechUpgrade_StartUpgrade = 826,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TechUpgrade_Success", Value = 827)]
        StringTableId_TechUpgrade_Success = 827,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TechUpgrade_UpgradeSuccessNtfToQuitCurrWindow", Value = 828)]
        StringTableId_TechUpgrade_UpgradeSuccessNtfToQuitCurrWindow = 828,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TechUpgradeItemSpeedUpTimeDesc", Value = 829)]
        StringTableId_TechUpgradeItemSpeedUpTimeDesc = 829,
        /// <summary>
        /// The dispatch fleet outcomes are DevastatedWithdrawn 830 and HasReturnedToTheBase 831.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TheDispatchFleetDevastatedWithdrawn", Value = 830)]
        StringTableId_TheDispatchFleetDevastatedWithdrawn = 830,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TheDispatchFleetHasReturnedToTheBase", Value = 831)]
        StringTableId_TheDispatchFleetHasReturnedToTheBase = 831,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TheGalaxyIsNotAllowedToOccupy", Value = 832)]
        StringTableId_TheGalaxyIsNotAllowedToOccupy = 832,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TheTypeOfCaptainShipNotMeetTheRequirements", Value = 833)]
        StringTableId_TheTypeOfCaptainShipNotMeetTheRequirements = 833,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_ThisFeatureIsNotYetOpen", Value = 834)]
        StringTableId_ThisFeatureIsNotYetOpen = 834,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TimeLimit", Value = 835)]
        StringTableId_TimeLimit = 835,
        /// <summary>
        /// The time units are Aeon 836, Day 837, Hour 838, Minute 839 and Second 840. Their numeric
        /// order is alphabetical, so a larger value does not mean a larger or smaller unit of time.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TimeUnitAeon", Value = 836)]
        StringTableId_TimeUnitAeon = 836,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TimeUnitDay", Value = 837)]
        StringTableId_TimeUnitDay = 837,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TimeUnitHour", Value = 838)]
        StringTableId_TimeUnitHour = 838,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TimeUnitMinute", Value = 839)]
        StringTableId_TimeUnitMinute = 839,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TimeUnitSecond", Value = 840)]
        StringTableId_TimeUnitSecond = 840,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TradeItemLoadNumIsZero", Value = 841)]
        StringTableId_TradeItemLoadNumIsZero = 841,
        /// <summary>
        /// TradePurchaseFactionCreditLevelNotEnough (842) and FactionCreditLevelForTradePurchase
        /// (266) share a topic but not a numeric relation.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TradePurchaseFactionCreditLevelNotEnough", Value = 842)]
        StringTableId_TradePurchaseFactionCreditLevelNotEnough = 842,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TradingCenter", Value = 843)]
        StringTableId_TradingCenter = 843,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TransferLeaderingTip", Value = 844)]
        StringTableId_TransferLeaderingTip = 844,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TransferLeaderMsgBoxTip", Value = 845)]
        StringTableId_TransferLeaderMsgBoxTip = 845,
        /// <summary>
        /// The position-transfer descriptions for normal and offline players are 846 and 847.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TransferPositionToNormalPlayerInGuildFleetDesc", Value = 846)]
        StringTableId_TransferPositionToNormalPlayerInGuildFleetDesc = 846,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TransferPositionToOffLinePlayerInGuildFleetDesc", Value = 847)]
        StringTableId_TransferPositionToOffLinePlayerInGuildFleetDesc = 847,
        /// <summary>
        /// The translation texts run 848 to 851: TranslateColseText, failed, processing,
        /// TranslateText.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TranslateColseText", Value = 848)]
        StringTableId_TranslateColseText = 848,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TranslateStringFailed", Value = 849)]
        StringTableId_TranslateStringFailed = 849,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TranslateStringProcessing", Value = 850)]
        StringTableId_TranslateStringProcessing = 850,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_TranslateText", Value = 851)]
        StringTableId_TranslateText = 851,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_UnableToCalcDistance", Value = 852)]
        StringTableId_UnableToCalcDistance = 852,
        /// <summary>
        /// The physical unit labels are UnitGravity 853, UnitKilogram 854, UnitMonthString 855,
        /// UnitShipString 856 and UnitTemperature 857. VounumeUnitStere at 870 is separate.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_UnitGravity", Value = 853)]
        StringTableId_UnitGravity = 853,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_UnitKilogram", Value = 854)]
        StringTableId_UnitKilogram = 854,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_UnitMonthString", Value = 855)]
        StringTableId_UnitMonthString = 855,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_UnitShipString", Value = 856)]
        StringTableId_UnitShipString = 856,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_UnitTemperature", Value = 857)]
        StringTableId_UnitTemperature = 857,
        /// <summary>
        /// Unknown (858) and UnknownGender (859) are distinct keys.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Unknown", Value = 858)]
        StringTableId_Unknown = 858,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_UnknownGender", Value = 859)]
        StringTableId_UnknownGender = 859,
        /// <summary>
        /// UnLoadSucceed 860, Unlock_CharacterSlot 861, UnLock_ProduceLineSlot 862,
        /// Unlock_ShipHangarSlot 863 and UnLockDrivingLicense 864 keep their mixed casing in both
        /// member and contract Names. The listing ignores case when ordering them.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_UnLoadSucceed", Value = 860)]
        StringTableId_UnLoadSucceed = 860,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Unlock_CharacterSlot", Value = 861)]
        StringTableId_Unlock_CharacterSlot = 861,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_UnLock_ProduceLineSlot", Value = 862)]
        StringTableId_UnLock_ProduceLineSlot = 862,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Unlock_ShipHangarSlot", Value = 863)]
        StringTableId_Unlock_ShipHangarSlot = 863,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_UnLockDrivingLicense", Value = 864)]
        StringTableId_UnLockDrivingLicense = 864,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_UnLockDrivingLicenseTip", Value = 865)]
        StringTableId_UnLockDrivingLicenseTip = 865,
        /// <summary>
        /// UnLockPreChipSchemeFrist (866) is separate from the ChipSchemeString members at 153 and
        /// 154.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_UnLockPreChipSchemeFrist", Value = 866)]
        StringTableId_UnLockPreChipSchemeFrist = 866,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_UpgradeOneLevel", Value = 867)]
        StringTableId_UpgradeOneLevel = 867,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_UpLoadClientLogSuccess", Value = 868)]
        StringTableId_UpLoadClientLogSuccess = 868,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_UseLeaveGuildFuncWhenYouWantKickoutYourself", Value = 869)]
        StringTableId_UseLeaveGuildFuncWhenYouWantKickoutYourself = 869,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_VounumeUnitStere", Value = 870)]
        StringTableId_VounumeUnitStere = 870,
        /// <summary>
        /// WaitingLoginMsgAckOutTime (871) is the last login-related key and is unrelated to the
        /// login block at 509 to 514.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_WaitingLoginMsgAckOutTime", Value = 871)]
        StringTableId_WaitingLoginMsgAckOutTime = 871,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_WeaponAttackRangeDependsOnAmmo", Value = 872)]
        StringTableId_WeaponAttackRangeDependsOnAmmo = 872,
        /// <summary>
        /// The filter names are HighSlot 873, HighSlotAmmo 874, LowSlot 875 and MiddleSlot 876. The
        /// titles 877 to 880 repeat that slot order, so each title is its filter name plus 4 within
        /// these eight members.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_WeaponEquipSetFilterName_HighSlot", Value = 873)]
        StringTableId_WeaponEquipSetFilterName_HighSlot = 873,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_WeaponEquipSetFilterName_HighSlotAmmo", Value = 874)]
        StringTableId_WeaponEquipSetFilterName_HighSlotAmmo = 874,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_WeaponEquipSetFilterName_LowSlot", Value = 875)]
        StringTableId_WeaponEquipSetFilterName_LowSlot = 875,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_WeaponEquipSetFilterName_MiddleSlot", Value = 876)]
        StringTableId_WeaponEquipSetFilterName_MiddleSlot = 876,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_WeaponEquipSetTitle_HighSlot", Value = 877)]
        StringTableId_WeaponEquipSetTitle_HighSlot = 877,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_WeaponEquipSetTitle_HighSlotAmmo", Value = 878)]
        StringTableId_WeaponEquipSetTitle_HighSlotAmmo = 878,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_WeaponEquipSetTitle_LowSlot", Value = 879)]
        StringTableId_WeaponEquipSetTitle_LowSlot = 879,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_WeaponEquipSetTitle_MiddleSlot", Value = 880)]
        StringTableId_WeaponEquipSetTitle_MiddleSlot = 880,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_WeaponGroupIsEmpty", Value = 881)]
        StringTableId_WeaponGroupIsEmpty = 881,
        /// <summary>
        /// WeaponType is 882 and the eight weapon subtypes follow at 883 to 890, contiguous and
        /// alphabetical (BurstRailgun to SniperRailgun).
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_WeaponType", Value = 882)]
        StringTableId_WeaponType = 882,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_WeaponType_BurstRailgun", Value = 883)]
        StringTableId_WeaponType_BurstRailgun = 883,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_WeaponType_DroneCabin", Value = 884)]
        StringTableId_WeaponType_DroneCabin = 884,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_WeaponType_FreePlasma", Value = 885)]
        StringTableId_WeaponType_FreePlasma = 885,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_WeaponType_HiNRGPlasma", Value = 886)]
        StringTableId_WeaponType_HiNRGPlasma = 886,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_WeaponType_LaserBunding", Value = 887)]
        StringTableId_WeaponType_LaserBunding = 887,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_WeaponType_LaserPulse", Value = 888)]
        StringTableId_WeaponType_LaserPulse = 888,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_WeaponType_MissileLauncher", Value = 889)]
        StringTableId_WeaponType_MissileLauncher = 889,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_WeaponType_SniperRailgun", Value = 890)]
        StringTableId_WeaponType_SniperRailgun = 890,
        /// <summary>
        /// WillClose (891) sits between the weapon subtypes and Woman (892).
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_WillClose", Value = 891)]
        StringTableId_WillClose = 891,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_Woman", Value = 892)]
        StringTableId_Woman = 892,
        /// <summary>
        /// WormholeRecommendEnterLevel (893), NotExistWormhole (593) and
        /// BackToStationAfterLeaveWormhole (38) are the wormhole texts, with no numeric link.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_WormholeRecommendEnterLevel", Value = 893)]
        StringTableId_WormholeRecommendEnterLevel = 893,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_YouAlreadyHaveTheCurrentGalaxySovereignty", Value = 894)]
        StringTableId_YouAlreadyHaveTheCurrentGalaxySovereignty = 894,
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_YouAreNotInCurrGuild", Value = 895)]
        StringTableId_YouAreNotInCurrGuild = 895,
        /// <summary>
        /// 896 is the last member in the listing and the highest value of the main run; it encodes
        /// in two varint bytes as 0x80 0x07. The alias declared after it,
        /// StringTableId_NoCptAddable, has no ProtoEnumAttribute of its own and takes its number,
        /// 186, from CurrentlyNoHiredCaptain. Reading 186 back from data cannot tell the two names
        /// apart.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"StringTableId_YouMustBeAtTheBaseStationForScientificResearchOperations", Value = 896)]
        StringTableId_YouMustBeAtTheBaseStationForScientificResearchOperations = 896,

        // Other names callers use for the rows above.
        StringTableId_NoCptAddable = StringTableId_CurrentlyNoHiredCaptain,
    }
}
