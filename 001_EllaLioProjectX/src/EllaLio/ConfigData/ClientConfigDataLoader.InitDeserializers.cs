/*
 * Builds the table that ties each config table name to the routine that unpacks it. One override
 * fills m_deserializFuncDict with one entry per table: the key is a string that always starts with
 * "ConfigData", and the value is the matching DeserializFunc4 method. The method only stores
 * delegates. Every right-hand side is a method group rather than a call, so no table bytes are
 * read and no reader runs while it executes. The entries go into a field rather than a local, so
 * they remain after the method returns. The override never calls the base version, so the base
 * version's work is not run by this method.
 */
using UnityEngine;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ZendaNex.Runtime.Resource;

namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// Fills the lookup that ties each table name to the routine that reads that table's packed
        /// bytes, so a table can later be loaded by its name alone. A table that is never
        /// registered here cannot be read by name.
        /// </summary>
        protected override void InitDeserializFunc4ConfigData()
        {
            // Each key is the table name exactly as it is requested. It differs from the method
            // name only by the "DeserializFunc4" prefix, and that pairing is the rule to follow
            // when adding a table.
            m_deserializFuncDict["ConfigDataActivityInfo"] = DeserializFunc4ConfigDataActivityInfo;
            // Lookup does not depend on the order of these lines. The alphabetical order here only
            // helps spot a table that is missing or registered twice.
            m_deserializFuncDict["ConfigDataAgeFeatsPoolInfo"] = DeserializFunc4ConfigDataAgeFeatsPoolInfo;
            // AgeFeatsPoolInfo comes before AgeInfo because, after the shared "Age", 'F' sorts
            // before 'I'. The same letter-by-letter comparison fixes every neighbour in this list,
            // so a new key belongs wherever that comparison places it.
            m_deserializFuncDict["ConfigDataAgeInfo"] = DeserializFunc4ConfigDataAgeInfo;
            // The Alliance icon keys and the Guild icon keys further on are separate entries.
            // Registering one does not make the other available.
            m_deserializFuncDict["ConfigDataAllianceIconBGList"] = DeserializFunc4ConfigDataAllianceIconBGList;
            m_deserializFuncDict["ConfigDataAllianceIconPaintingList"] = DeserializFunc4ConfigDataAllianceIconPaintingList;
            // The compiler checks that each reader's signature fits the dictionary's value type,
            // so a reader with the wrong parameters or return type stops the build. It does not
            // check that the key text and the method name refer to the same table.
            m_deserializFuncDict["ConfigDataAmmoInfo"] = DeserializFunc4ConfigDataAmmoInfo;
            // That pairing is checked only by eye. If a line is copied and the method is changed
            // but the string is left alone, one table's name ends up pointing at another table's
            // reader, and nothing in this method reports it.
            m_deserializFuncDict["ConfigDataAuctionItemInfo"] = DeserializFunc4ConfigDataAuctionItemInfo;
            // Registration uses the indexer, not an add call. If the field is a standard
            // Dictionary, assigning a key that is already present replaces the earlier reader
            // without raising an error, so with a duplicated line the later reader wins.
            m_deserializFuncDict["ConfigDataAutoSaleItemListInfo"] = DeserializFunc4ConfigDataAutoSaleItemListInfo;
            // Keys are plain string literals, so their spelling, including "Challange", has to
            // match the requested name character for character.
            m_deserializFuncDict["ConfigDataBattlePassChallangeQuestAccRewardInfo"] = DeserializFunc4ConfigDataBattlePassChallangeQuestAccRewardInfo;
            // This key shares its long prefix with the AccRewardInfo key just above, but the two
            // are distinct strings. Each leads only to its own reader.
            m_deserializFuncDict["ConfigDataBattlePassChallangeQuestGroupInfo"] = DeserializFunc4ConfigDataBattlePassChallangeQuestGroupInfo;
            // The battle pass LevelInfo and PeriodInfo keys follow the Challange keys because,
            // after "BattlePass", 'C' comes before 'L', which comes before 'P'.
            m_deserializFuncDict["ConfigDataBattlePassLevelInfo"] = DeserializFunc4ConfigDataBattlePassLevelInfo;
            m_deserializFuncDict["ConfigDataBattlePassPeriodInfo"] = DeserializFunc4ConfigDataBattlePassPeriodInfo;
            // Each shop-like table, such as this one, the NpcShop keys and the resource shop
            // category key, has its own entry. No shared shop reader stands behind them.
            m_deserializFuncDict["ConfigDataBlackMarketShopItemInfo"] = DeserializFunc4ConfigDataBlackMarketShopItemInfo;
            // BlueprintCategoryInfo and BlueprintTypeInfo are two tables with two readers, and
            // ProduceBlueprintInfo further down is a third. A request for one never returns
            // another's data.
            m_deserializFuncDict["ConfigDataBlueprintCategoryInfo"] = DeserializFunc4ConfigDataBlueprintCategoryInfo;
            m_deserializFuncDict["ConfigDataBlueprintTypeInfo"] = DeserializFunc4ConfigDataBlueprintTypeInfo;
            m_deserializFuncDict["ConfigDataBranchStoryCategoryInfo"] = DeserializFunc4ConfigDataBranchStoryCategoryInfo;
            // The three BranchStory keys follow the ordering rule: "CategoryInfo" comes before
            // "QuestExInfo", which comes before "QuestListInfo", because 'C' sorts before 'Q' and
            // then 'E' before 'L'.
            m_deserializFuncDict["ConfigDataBranchStoryQuestExInfo"] = DeserializFunc4ConfigDataBranchStoryQuestExInfo;
            m_deserializFuncDict["ConfigDataBranchStoryQuestListInfo"] = DeserializFunc4ConfigDataBranchStoryQuestListInfo;
            // BufEffectInfo comes before BufInfo because 'E' sorts before 'I'. A longer name can
            // come first when its first differing letter is earlier.
            m_deserializFuncDict["ConfigDataBufEffectInfo"] = DeserializFunc4ConfigDataBufEffectInfo;
            m_deserializFuncDict["ConfigDataBufInfo"] = DeserializFunc4ConfigDataBufInfo;
            // Not every key ends in "Info". This one ends in "Config", and others end in "List",
            // "Data", "Table", "Const" or another word. The ending is part of the key, so a
            // request has to carry it too.
            m_deserializFuncDict["ConfigDataCameraShakeLevelConfig"] = DeserializFunc4ConfigDataCameraShakeLevelConfig;
            m_deserializFuncDict["ConfigDataCameraShakeSourceTypeInfo"] = DeserializFunc4ConfigDataCameraShakeSourceTypeInfo;
            m_deserializFuncDict["ConfigDataChapterBranchQuestInfo"] = DeserializFunc4ConfigDataChapterBranchQuestInfo;
            // The four CharChip keys each have their own reader. The shared prefix only groups
            // them visually in this list.
            m_deserializFuncDict["ConfigDataCharChipInfo"] = DeserializFunc4ConfigDataCharChipInfo;
            m_deserializFuncDict["ConfigDataCharChipRandomBufPoolInfo"] = DeserializFunc4ConfigDataCharChipRandomBufPoolInfo;
            m_deserializFuncDict["ConfigDataCharChipSlotInfo"] = DeserializFunc4ConfigDataCharChipSlotInfo;
            m_deserializFuncDict["ConfigDataCharChipSuitInfo"] = DeserializFunc4ConfigDataCharChipSuitInfo;
            // CharLevelInfo, CharProfessionInfo and CharRangeInfo follow the CharChip run because
            // "CharC…" sorts before "CharL…", "CharP…" and "CharR…".
            m_deserializFuncDict["ConfigDataCharLevelInfo"] = DeserializFunc4ConfigDataCharLevelInfo;
            m_deserializFuncDict["ConfigDataCharProfessionInfo"] = DeserializFunc4ConfigDataCharProfessionInfo;
            m_deserializFuncDict["ConfigDataCharRangeInfo"] = DeserializFunc4ConfigDataCharRangeInfo;
            // This NpcTalker key is separate from the three NpcTalker keys later in the list. It
            // sits here because its name starts with "Common".
            m_deserializFuncDict["ConfigDataCommonFuncNpcTalkerSelectInfo"] = DeserializFunc4ConfigDataCommonFuncNpcTalkerSelectInfo;
            // ConfigDataConfigableConst and ConfigDataGEConfigableConst (further down) are
            // separate keys with separate readers, and one cannot stand in for the other.
            m_deserializFuncDict["ConfigDataConfigableConst"] = DeserializFunc4ConfigDataConfigableConst;
            // ConfigIDRangeInfo comes after ConfigableConst even though uppercase 'I' has a lower
            // character code than lowercase 'a'. The list is therefore sorted without regard to
            // case: compared as "configa…" and "configi…", 'a' comes first. This ordering says
            // nothing about how the dictionary itself compares keys.
            m_deserializFuncDict["ConfigDataConfigIDRangeInfo"] = DeserializFunc4ConfigDataConfigIDRangeInfo;
            m_deserializFuncDict["ConfigDataConstellationFeatsPoolInfo"] = DeserializFunc4ConfigDataConstellationFeatsPoolInfo;
            m_deserializFuncDict["ConfigDataConstellationInfo"] = DeserializFunc4ConfigDataConstellationInfo;
            m_deserializFuncDict["ConfigDataCrackBoxInfo"] = DeserializFunc4ConfigDataCrackBoxInfo;
            m_deserializFuncDict["ConfigDataCriminalLevelInfo"] = DeserializFunc4ConfigDataCriminalLevelInfo;
            m_deserializFuncDict["ConfigDataCurrencyInfo"] = DeserializFunc4ConfigDataCurrencyInfo;
            // CutInfo comes before CutTextInfo because, after "Cut", 'I' sorts before 'T'. Each of
            // the two has its own reader.
            m_deserializFuncDict["ConfigDataCutInfo"] = DeserializFunc4ConfigDataCutInfo;
            m_deserializFuncDict["ConfigDataCutTextInfo"] = DeserializFunc4ConfigDataCutTextInfo;
            // DamageResistInfo and ElecDamageResistInfo are two separate entries. They sit far
            // apart because sorting looks at their first letters.
            m_deserializFuncDict["ConfigDataDamageResistInfo"] = DeserializFunc4ConfigDataDamageResistInfo;
            m_deserializFuncDict["ConfigDataDelegateFightSignalPoolInfo"] = DeserializFunc4ConfigDataDelegateFightSignalPoolInfo;
            // The Mineral and Transport keys end in "Difficult", while SpaceSignalDifficultyInfo
            // later ends in "Difficulty". Each ending has to be requested exactly as registered.
            m_deserializFuncDict["ConfigDataDelegateMineralSignalDifficultInfo"] = DeserializFunc4ConfigDataDelegateMineralSignalDifficultInfo;
            // DelegateSignalLevelLimit and FreeSignalLevelLimit further on are separate keys with
            // separate readers, even though their endings match.
            m_deserializFuncDict["ConfigDataDelegateSignalLevelLimit"] = DeserializFunc4ConfigDataDelegateSignalLevelLimit;
            m_deserializFuncDict["ConfigDataDelegateTransportSignalDifficultInfo"] = DeserializFunc4ConfigDataDelegateTransportSignalDifficultInfo;
            m_deserializFuncDict["ConfigDataDevelopmentFilterInfo"] = DeserializFunc4ConfigDataDevelopmentFilterInfo;
            m_deserializFuncDict["ConfigDataDevelopmentNodeDescInfo"] = DeserializFunc4ConfigDataDevelopmentNodeDescInfo;
            m_deserializFuncDict["ConfigDataDevelopmentProjectInfo"] = DeserializFunc4ConfigDataDevelopmentProjectInfo;
            // DeviceSetting has no trailing "Info", unlike DeviceSystemInfo on the next line. Both
            // keys are kept exactly as written.
            m_deserializFuncDict["ConfigDataDeviceSetting"] = DeserializFunc4ConfigDataDeviceSetting;
            m_deserializFuncDict["ConfigDataDeviceSystemInfo"] = DeserializFunc4ConfigDataDeviceSystemInfo;
            m_deserializFuncDict["ConfigDataDialogInfo"] = DeserializFunc4ConfigDataDialogInfo;
            m_deserializFuncDict["ConfigDataDrivingLicenseInfo"] = DeserializFunc4ConfigDataDrivingLicenseInfo;
            m_deserializFuncDict["ConfigDataDroneInfo"] = DeserializFunc4ConfigDataDroneInfo;
            m_deserializFuncDict["ConfigDataDynamicSceneLocationInfo"] = DeserializFunc4ConfigDataDynamicSceneLocationInfo;
            m_deserializFuncDict["ConfigDataElecDamageResistInfo"] = DeserializFunc4ConfigDataElecDamageResistInfo;
            m_deserializFuncDict["ConfigDataEquipCategoryInfo"] = DeserializFunc4ConfigDataEquipCategoryInfo;
            m_deserializFuncDict["ConfigDataEquipEffectVirtualBufInfo"] = DeserializFunc4ConfigDataEquipEffectVirtualBufInfo;
            // The equip limit tables are three separate keys: LaunchLimitInfo, LimitInfo and
            // ShipLimitInfo. Each is reached only through its own name.
            m_deserializFuncDict["ConfigDataEquipLaunchLimitInfo"] = DeserializFunc4ConfigDataEquipLaunchLimitInfo;
            m_deserializFuncDict["ConfigDataEquipLimitInfo"] = DeserializFunc4ConfigDataEquipLimitInfo;
            m_deserializFuncDict["ConfigDataEquipShipLimitInfo"] = DeserializFunc4ConfigDataEquipShipLimitInfo;
            // ErrorCodeTip is an entry like any other, so it can be loaded by name only because it
            // is listed here.
            m_deserializFuncDict["ConfigDataErrorCodeTip"] = DeserializFunc4ConfigDataErrorCodeTip;
            m_deserializFuncDict["ConfigDataExploreTicketInfo"] = DeserializFunc4ConfigDataExploreTicketInfo;
            m_deserializFuncDict["ConfigDataFactionCreditLevelInfo"] = DeserializFunc4ConfigDataFactionCreditLevelInfo;
            m_deserializFuncDict["ConfigDataFactionCreditLevelRewardInfo"] = DeserializFunc4ConfigDataFactionCreditLevelRewardInfo;
            m_deserializFuncDict["ConfigDataFactionCreditModifyRelativeInfo"] = DeserializFunc4ConfigDataFactionCreditModifyRelativeInfo;
            m_deserializFuncDict["ConfigDataFactionCreditNpcInfo"] = DeserializFunc4ConfigDataFactionCreditNpcInfo;
            m_deserializFuncDict["ConfigDataFactionCreditQuestWeeklyRewardInfo"] = DeserializFunc4ConfigDataFactionCreditQuestWeeklyRewardInfo;
            m_deserializFuncDict["ConfigDataFactionCreditQuestWeeklyRewardLevelInfo"] = DeserializFunc4ConfigDataFactionCreditQuestWeeklyRewardLevelInfo;
            // FactionInfo comes after all six FactionCredit keys because, after "Faction", 'C'
            // sorts before 'I'.
            m_deserializFuncDict["ConfigDataFactionInfo"] = DeserializFunc4ConfigDataFactionInfo;
            m_deserializFuncDict["ConfigDataFlagShipEquipRelativeInfo"] = DeserializFunc4ConfigDataFlagShipEquipRelativeInfo;
            // This key ends in "RelativeData", while its Equip and Weapon neighbours end in
            // "RelativeInfo". The difference carries into the requested name.
            m_deserializFuncDict["ConfigDataFlagShipRelativeData"] = DeserializFunc4ConfigDataFlagShipRelativeData;
            m_deserializFuncDict["ConfigDataFlagShipWeaponRelativeInfo"] = DeserializFunc4ConfigDataFlagShipWeaponRelativeInfo;
            m_deserializFuncDict["ConfigDataFleetFormationInfo"] = DeserializFunc4ConfigDataFleetFormationInfo;
            m_deserializFuncDict["ConfigDataFleetPositionInfo"] = DeserializFunc4ConfigDataFleetPositionInfo;
            m_deserializFuncDict["ConfigDataFreeSignalLevelLimit"] = DeserializFunc4ConfigDataFreeSignalLevelLimit;
            // The GE keys, starting with GEBrushInfo, form one run here. They are registered like
            // every other key and need no separate step.
            m_deserializFuncDict["ConfigDataGEBrushInfo"] = DeserializFunc4ConfigDataGEBrushInfo;
            m_deserializFuncDict["ConfigDataGEConfigableConst"] = DeserializFunc4ConfigDataGEConfigableConst;
            // Underscores in names such as GEFaction_StarGateTemplateMapInfo are part of the key
            // and have to be kept.
            m_deserializFuncDict["ConfigDataGEFaction_StarGateTemplateMapInfo"] = DeserializFunc4ConfigDataGEFaction_StarGateTemplateMapInfo;
            // StationTemplateMapInfo follows StarGateTemplateMapInfo because, after "Sta", 'r'
            // sorts before 't'.
            m_deserializFuncDict["ConfigDataGEFaction_StationTemplateMapInfo"] = DeserializFunc4ConfigDataGEFaction_StationTemplateMapInfo;
            m_deserializFuncDict["ConfigDataGEGrayColorToSolarSystemTemplateMapInfo"] = DeserializFunc4ConfigDataGEGrayColorToSolarSystemTemplateMapInfo;
            m_deserializFuncDict["ConfigDataGEMoonCountDataInfo"] = DeserializFunc4ConfigDataGEMoonCountDataInfo;
            m_deserializFuncDict["ConfigDataGEMoonResInfo"] = DeserializFunc4ConfigDataGEMoonResInfo;
            // GenderFeatsPoolInfo lands inside the GE run only because of case-blind ordering:
            // "gem…" comes before "gen…", which comes before "geo…". Its position comes from
            // spelling alone.
            m_deserializFuncDict["ConfigDataGenderFeatsPoolInfo"] = DeserializFunc4ConfigDataGenderFeatsPoolInfo;
            m_deserializFuncDict["ConfigDataGEOtherResPathDataInfo"] = DeserializFunc4ConfigDataGEOtherResPathDataInfo;
            m_deserializFuncDict["ConfigDataGEPlanetDataInfo"] = DeserializFunc4ConfigDataGEPlanetDataInfo;
            // GEResPathDataInfo and GEOtherResPathDataInfo above are distinct keys with distinct
            // readers.
            m_deserializFuncDict["ConfigDataGEResPathDataInfo"] = DeserializFunc4ConfigDataGEResPathDataInfo;
            m_deserializFuncDict["ConfigDataGERockyPlanetTemperatureInfo"] = DeserializFunc4ConfigDataGERockyPlanetTemperatureInfo;
            m_deserializFuncDict["ConfigDataGESolarSystemBGMusicInfo"] = DeserializFunc4ConfigDataGESolarSystemBGMusicInfo;
            m_deserializFuncDict["ConfigDataGESolarSystemNameInfo"] = DeserializFunc4ConfigDataGESolarSystemNameInfo;
            // This key ends in "Weight" rather than "Info". The full text, ending included, is
            // what has to be requested.
            m_deserializFuncDict["ConfigDataGESolarSystemStarGateCountWeight"] = DeserializFunc4ConfigDataGESolarSystemStarGateCountWeight;
            m_deserializFuncDict["ConfigDataGESolarSystemTemplateInfo"] = DeserializFunc4ConfigDataGESolarSystemTemplateInfo;
            m_deserializFuncDict["ConfigDataGESpectrumDataInfo"] = DeserializFunc4ConfigDataGESpectrumDataInfo;
            m_deserializFuncDict["ConfigDataGEStarfieldColorBlockTemplateInfo"] = DeserializFunc4ConfigDataGEStarfieldColorBlockTemplateInfo;
            m_deserializFuncDict["ConfigDataGEStarGroupNameInfo"] = DeserializFunc4ConfigDataGEStarGroupNameInfo;
            m_deserializFuncDict["ConfigDataGEStarResInfo"] = DeserializFunc4ConfigDataGEStarResInfo;
            // ConfigDataGEStringTable is its own entry, apart from ConfigDataStringTable and the
            // per-language string tables at the end.
            m_deserializFuncDict["ConfigDataGEStringTable"] = DeserializFunc4ConfigDataGEStringTable;
            m_deserializFuncDict["ConfigDataGESubSpectrumDataInfo"] = DeserializFunc4ConfigDataGESubSpectrumDataInfo;
            // The four Gift keys are independent entries. Registering the package table does not
            // register its feature or trigger tables.
            m_deserializFuncDict["ConfigDataGiftCDKeyInfo"] = DeserializFunc4ConfigDataGiftCDKeyInfo;
            m_deserializFuncDict["ConfigDataGiftPackageFeatureInfo"] = DeserializFunc4ConfigDataGiftPackageFeatureInfo;
            m_deserializFuncDict["ConfigDataGiftPackageInfo"] = DeserializFunc4ConfigDataGiftPackageInfo;
            m_deserializFuncDict["ConfigDataGiftPackageTriggerInfo"] = DeserializFunc4ConfigDataGiftPackageTriggerInfo;
            // GMInfoList comes before GrandFaction… because, compared without case, "gm" sorts
            // before "gr".
            m_deserializFuncDict["ConfigDataGMInfoList"] = DeserializFunc4ConfigDataGMInfoList;
            m_deserializFuncDict["ConfigDataGrandFactionFeatsPoolInfo"] = DeserializFunc4ConfigDataGrandFactionFeatsPoolInfo;
            m_deserializFuncDict["ConfigDataGrandFactionInfo"] = DeserializFunc4ConfigDataGrandFactionInfo;
            // The Guild keys run on for many lines. Pairs such as ActionAdditionRewardInfo and
            // ActionAdditionRewardListInfo are two keys each, and a request for one never reaches
            // the other's reader.
            m_deserializFuncDict["ConfigDataGuildActionAdditionRewardInfo"] = DeserializFunc4ConfigDataGuildActionAdditionRewardInfo;
            m_deserializFuncDict["ConfigDataGuildActionAdditionRewardListInfo"] = DeserializFunc4ConfigDataGuildActionAdditionRewardListInfo;
            m_deserializFuncDict["ConfigDataGuildActionInfo"] = DeserializFunc4ConfigDataGuildActionInfo;
            m_deserializFuncDict["ConfigDataGuildAllianceLanguageTypeInfo"] = DeserializFunc4ConfigDataGuildAllianceLanguageTypeInfo;
            m_deserializFuncDict["ConfigDataGuildBenefitsConfigInfo"] = DeserializFunc4ConfigDataGuildBenefitsConfigInfo;
            m_deserializFuncDict["ConfigDataGuildBuildingInfo"] = DeserializFunc4ConfigDataGuildBuildingInfo;
            m_deserializFuncDict["ConfigDataGuildBuildingLevelDetailInfo"] = DeserializFunc4ConfigDataGuildBuildingLevelDetailInfo;
            m_deserializFuncDict["ConfigDataGuildCurrencyLogTypeInfo"] = DeserializFunc4ConfigDataGuildCurrencyLogTypeInfo;
            m_deserializFuncDict["ConfigDataGuildEvaluateScoreInfo"] = DeserializFunc4ConfigDataGuildEvaluateScoreInfo;
            m_deserializFuncDict["ConfigDataGuildFlagShipOptLogInfo"] = DeserializFunc4ConfigDataGuildFlagShipOptLogInfo;
            // GuildIconBGColorList comes before GuildIconBGList because, after "GuildIconBG", 'C'
            // sorts before 'L'. The painting lists below follow the same pattern.
            m_deserializFuncDict["ConfigDataGuildIconBGColorList"] = DeserializFunc4ConfigDataGuildIconBGColorList;
            m_deserializFuncDict["ConfigDataGuildIconBGList"] = DeserializFunc4ConfigDataGuildIconBGList;
            m_deserializFuncDict["ConfigDataGuildIconPaintingColorList"] = DeserializFunc4ConfigDataGuildIconPaintingColorList;
            m_deserializFuncDict["ConfigDataGuildIconPaintingList"] = DeserializFunc4ConfigDataGuildIconPaintingList;
            m_deserializFuncDict["ConfigDataGuildJobInfo"] = DeserializFunc4ConfigDataGuildJobInfo;
            m_deserializFuncDict["ConfigDataGuildMineralExtraInfo"] = DeserializFunc4ConfigDataGuildMineralExtraInfo;
            m_deserializFuncDict["ConfigDataGuildMiningAreaLevelDetailInfo"] = DeserializFunc4ConfigDataGuildMiningAreaLevelDetailInfo;
            m_deserializFuncDict["ConfigDataGuildMomentsSubType"] = DeserializFunc4ConfigDataGuildMomentsSubType;
            m_deserializFuncDict["ConfigDataGuildMomentsTypeInfo"] = DeserializFunc4ConfigDataGuildMomentsTypeInfo;
            m_deserializFuncDict["ConfigDataGuildPermissionInfo"] = DeserializFunc4ConfigDataGuildPermissionInfo;
            m_deserializFuncDict["ConfigDataGuildProduceCategoryInfo"] = DeserializFunc4ConfigDataGuildProduceCategoryInfo;
            // The key is "GuildProduceTempleteInfo" exactly as written, and a request has to use
            // that same text.
            m_deserializFuncDict["ConfigDataGuildProduceTempleteInfo"] = DeserializFunc4ConfigDataGuildProduceTempleteInfo;
            m_deserializFuncDict["ConfigDataGuildProduceTypeInfo"] = DeserializFunc4ConfigDataGuildProduceTypeInfo;
            m_deserializFuncDict["ConfigDataGuildPropertiesInfo"] = DeserializFunc4ConfigDataGuildPropertiesInfo;
            m_deserializFuncDict["ConfigDataGuildSentryTargetTrackingLevelInfo"] = DeserializFunc4ConfigDataGuildSentryTargetTrackingLevelInfo;
            // This key has no trailing "Info". It ends in "Quantity" and is matched in full.
            m_deserializFuncDict["ConfigDataGuildSentryTrackingSceneQuantity"] = DeserializFunc4ConfigDataGuildSentryTrackingSceneQuantity;
            m_deserializFuncDict["ConfigDataGuildTradeItemInfo"] = DeserializFunc4ConfigDataGuildTradeItemInfo;
            m_deserializFuncDict["ConfigDataGuildTradePortLevelDetailInfo"] = DeserializFunc4ConfigDataGuildTradePortLevelDetailInfo;
            m_deserializFuncDict["ConfigDataHangerUnlockInfo"] = DeserializFunc4ConfigDataHangerUnlockInfo;
            // The "Dailog" spelling appears in the key and in the method name alike. A key with a
            // different spelling would not find this reader.
            m_deserializFuncDict["ConfigDataHelloDailog4FuncNpc"] = DeserializFunc4ConfigDataHelloDailog4FuncNpc;
            m_deserializFuncDict["ConfigDataHelloDailog4Npc"] = DeserializFunc4ConfigDataHelloDailog4Npc;
            // HireCaptainHelloDailog comes before HiredCaptainSubRankInfo because, compared
            // without case, "hirec…" sorts before "hired…".
            m_deserializFuncDict["ConfigDataHireCaptainHelloDailog"] = DeserializFunc4ConfigDataHireCaptainHelloDailog;
            // HiredCaptainSubRankInfo and SubRankInfo further on are separate keys. Loading one
            // does not load the other.
            m_deserializFuncDict["ConfigDataHiredCaptainSubRankInfo"] = DeserializFunc4ConfigDataHiredCaptainSubRankInfo;
            // IncCriminalLevelInfo is its own entry, apart from CriminalLevelInfo earlier in the
            // list.
            m_deserializFuncDict["ConfigDataIncCriminalLevelInfo"] = DeserializFunc4ConfigDataIncCriminalLevelInfo;
            m_deserializFuncDict["ConfigDataInfectInfo"] = DeserializFunc4ConfigDataInfectInfo;
            m_deserializFuncDict["ConfigDataInputTypeInfo"] = DeserializFunc4ConfigDataInputTypeInfo;
            m_deserializFuncDict["ConfigDataIslandStarGroupInfo"] = DeserializFunc4ConfigDataIslandStarGroupInfo;
            m_deserializFuncDict["ConfigDataIslandTypeInfo"] = DeserializFunc4ConfigDataIslandTypeInfo;
            m_deserializFuncDict["ConfigDataItemDropInfo"] = DeserializFunc4ConfigDataItemDropInfo;
            m_deserializFuncDict["ConfigDataItemObtainSourceTypeInfo"] = DeserializFunc4ConfigDataItemObtainSourceTypeInfo;
            // LanguageInfo is one table. The language-suffixed string tables at the end of the
            // list are separate keys, each with its own reader.
            m_deserializFuncDict["ConfigDataLanguageInfo"] = DeserializFunc4ConfigDataLanguageInfo;
            m_deserializFuncDict["ConfigDataLaserDamageInfo"] = DeserializFunc4ConfigDataLaserDamageInfo;
            m_deserializFuncDict["ConfigDataLastNameFeatsPoolInfo"] = DeserializFunc4ConfigDataLastNameFeatsPoolInfo;
            // LogicalSoundResTable and SoundResTable further on are different keys. The "Logical"
            // prefix is part of this key's text.
            m_deserializFuncDict["ConfigDataLogicalSoundResTable"] = DeserializFunc4ConfigDataLogicalSoundResTable;
            m_deserializFuncDict["ConfigDataMineralTypeInfo"] = DeserializFunc4ConfigDataMineralTypeInfo;
            m_deserializFuncDict["ConfigDataMissileInfo"] = DeserializFunc4ConfigDataMissileInfo;
            m_deserializFuncDict["ConfigDataMonthlyCardInfo"] = DeserializFunc4ConfigDataMonthlyCardInfo;
            m_deserializFuncDict["ConfigDataMonthlyCardPriviledgeTypeInfo"] = DeserializFunc4ConfigDataMonthlyCardPriviledgeTypeInfo;
            m_deserializFuncDict["ConfigDataNormalItemInfo"] = DeserializFunc4ConfigDataNormalItemInfo;
            // The nine NpcCaptain keys start here, each with its own reader.
            m_deserializFuncDict["ConfigDataNpcCaptainFeatsBookInfo"] = DeserializFunc4ConfigDataNpcCaptainFeatsBookInfo;
            m_deserializFuncDict["ConfigDataNpcCaptainFeatsInfo"] = DeserializFunc4ConfigDataNpcCaptainFeatsInfo;
            m_deserializFuncDict["ConfigDataNpcCaptainFeatsLevelInfo"] = DeserializFunc4ConfigDataNpcCaptainFeatsLevelInfo;
            m_deserializFuncDict["ConfigDataNpcCaptainGrowthInfo"] = DeserializFunc4ConfigDataNpcCaptainGrowthInfo;
            m_deserializFuncDict["ConfigDataNpcCaptainLevelInfo"] = DeserializFunc4ConfigDataNpcCaptainLevelInfo;
            m_deserializFuncDict["ConfigDataNpcCaptainShipCompInfo"] = DeserializFunc4ConfigDataNpcCaptainShipCompInfo;
            m_deserializFuncDict["ConfigDataNpcCaptainShipGrowthInfo"] = DeserializFunc4ConfigDataNpcCaptainShipGrowthInfo;
            m_deserializFuncDict["ConfigDataNpcCaptainShipGrowthLineInfo"] = DeserializFunc4ConfigDataNpcCaptainShipGrowthLineInfo;
            // NpcCaptainShipInfo comes last of them: after "NpcCaptainShip", 'I' sorts after both
            // 'C' and 'G'.
            m_deserializFuncDict["ConfigDataNpcCaptainShipInfo"] = DeserializFunc4ConfigDataNpcCaptainShipInfo;
            m_deserializFuncDict["ConfigDataNpcChatGroupInfo"] = DeserializFunc4ConfigDataNpcChatGroupInfo;
            // NpcFirstNamePool and NpcLastNamePool are separate entries, and LastNameFeatsPoolInfo
            // earlier is a third, unrelated key.
            m_deserializFuncDict["ConfigDataNpcFirstNamePool"] = DeserializFunc4ConfigDataNpcFirstNamePool;
            m_deserializFuncDict["ConfigDataNpcGuildInfo"] = DeserializFunc4ConfigDataNpcGuildInfo;
            m_deserializFuncDict["ConfigDataNpcInteractionTemplate"] = DeserializFunc4ConfigDataNpcInteractionTemplate;
            m_deserializFuncDict["ConfigDataNpcInvadeAllianceName"] = DeserializFunc4ConfigDataNpcInvadeAllianceName;
            m_deserializFuncDict["ConfigDataNpcInvadeTemplateInfo"] = DeserializFunc4ConfigDataNpcInvadeTemplateInfo;
            m_deserializFuncDict["ConfigDataNpcLastNamePool"] = DeserializFunc4ConfigDataNpcLastNamePool;
            m_deserializFuncDict["ConfigDataNpcMonsterInfo"] = DeserializFunc4ConfigDataNpcMonsterInfo;
            m_deserializFuncDict["ConfigDataNpcMonsterLevelBufInfo"] = DeserializFunc4ConfigDataNpcMonsterLevelBufInfo;
            // Each NpcMonster item table and its "List" table, for the buf and drop keys alike,
            // take two separate lines.
            m_deserializFuncDict["ConfigDataNpcMonsterLevelBufListInfo"] = DeserializFunc4ConfigDataNpcMonsterLevelBufListInfo;
            m_deserializFuncDict["ConfigDataNpcMonsterLevelDropInfo"] = DeserializFunc4ConfigDataNpcMonsterLevelDropInfo;
            m_deserializFuncDict["ConfigDataNpcMonsterLevelDropListInfo"] = DeserializFunc4ConfigDataNpcMonsterLevelDropListInfo;
            m_deserializFuncDict["ConfigDataNpcMonsterTeamInfo"] = DeserializFunc4ConfigDataNpcMonsterTeamInfo;
            // This key ends in "RandomPool" with no "Info", and the request has to match that.
            m_deserializFuncDict["ConfigDataNpcMonsterTeamRandomPool"] = DeserializFunc4ConfigDataNpcMonsterTeamRandomPool;
            m_deserializFuncDict["ConfigDataNpcScriptDailogInfo"] = DeserializFunc4ConfigDataNpcScriptDailogInfo;
            m_deserializFuncDict["ConfigDataNpcScriptParamInfo"] = DeserializFunc4ConfigDataNpcScriptParamInfo;
            m_deserializFuncDict["ConfigDataNpcShipAIInfo"] = DeserializFunc4ConfigDataNpcShipAIInfo;
            m_deserializFuncDict["ConfigDataNpcShipInfo"] = DeserializFunc4ConfigDataNpcShipInfo;
            m_deserializFuncDict["ConfigDataNpcShipTemplateInfo"] = DeserializFunc4ConfigDataNpcShipTemplateInfo;
            // The five NpcShopItem keys are independent. Their shared prefix does not tie them
            // together in the lookup.
            m_deserializFuncDict["ConfigDataNpcShopItemCategoryInfo"] = DeserializFunc4ConfigDataNpcShopItemCategoryInfo;
            m_deserializFuncDict["ConfigDataNpcShopItemInfo"] = DeserializFunc4ConfigDataNpcShopItemInfo;
            m_deserializFuncDict["ConfigDataNpcShopItemListInfo"] = DeserializFunc4ConfigDataNpcShopItemListInfo;
            m_deserializFuncDict["ConfigDataNpcShopItemSaleCountInfo"] = DeserializFunc4ConfigDataNpcShopItemSaleCountInfo;
            m_deserializFuncDict["ConfigDataNpcShopItemTypeInfo"] = DeserializFunc4ConfigDataNpcShopItemTypeInfo;
            m_deserializFuncDict["ConfigDataNpcTalkerInfo"] = DeserializFunc4ConfigDataNpcTalkerInfo;
            m_deserializFuncDict["ConfigDataNpcTalkerResInfo"] = DeserializFunc4ConfigDataNpcTalkerResInfo;
            m_deserializFuncDict["ConfigDataNpcTalkerTemplateInfo"] = DeserializFunc4ConfigDataNpcTalkerTemplateInfo;
            // The three PassiveSkill keys, for skill, level and type, each need their own entry.
            m_deserializFuncDict["ConfigDataPassiveSkillInfo"] = DeserializFunc4ConfigDataPassiveSkillInfo;
            m_deserializFuncDict["ConfigDataPassiveSkillLevelInfo"] = DeserializFunc4ConfigDataPassiveSkillLevelInfo;
            m_deserializFuncDict["ConfigDataPassiveSkillTypeInfo"] = DeserializFunc4ConfigDataPassiveSkillTypeInfo;
            m_deserializFuncDict["ConfigDataPersonalTradeItemTypeInfo"] = DeserializFunc4ConfigDataPersonalTradeItemTypeInfo;
            m_deserializFuncDict["ConfigDataPlanetLikeBuildingInfo"] = DeserializFunc4ConfigDataPlanetLikeBuildingInfo;
            m_deserializFuncDict["ConfigDataPlayerRegionInfo"] = DeserializFunc4ConfigDataPlayerRegionInfo;
            m_deserializFuncDict["ConfigDataPlayerSpaceShipListInfo"] = DeserializFunc4ConfigDataPlayerSpaceShipListInfo;
            m_deserializFuncDict["ConfigDataPlayerStoreItemListInfo"] = DeserializFunc4ConfigDataPlayerStoreItemListInfo;
            // "PoliceMonterTeamInfo" is registered as spelled. Requests have to use this exact
            // text.
            m_deserializFuncDict["ConfigDataPoliceMonterTeamInfo"] = DeserializFunc4ConfigDataPoliceMonterTeamInfo;
            m_deserializFuncDict["ConfigDataPredefineGuildBenefitsInfo"] = DeserializFunc4ConfigDataPredefineGuildBenefitsInfo;
            m_deserializFuncDict["ConfigDataPredefineGuildMomentsInfo"] = DeserializFunc4ConfigDataPredefineGuildMomentsInfo;
            m_deserializFuncDict["ConfigDataPredefineMailInfo"] = DeserializFunc4ConfigDataPredefineMailInfo;
            // PreDefineNpcCaptainStaticInfo uses a capital D, unlike the Predefine keys above it.
            // Its place after PredefineMailInfo comes from case-blind ordering, "predefinem…"
            // before "predefinen…", and the capital letter stays in the key.
            m_deserializFuncDict["ConfigDataPreDefineNpcCaptainStaticInfo"] = DeserializFunc4ConfigDataPreDefineNpcCaptainStaticInfo;
            m_deserializFuncDict["ConfigDataProduceBlueprintInfo"] = DeserializFunc4ConfigDataProduceBlueprintInfo;
            m_deserializFuncDict["ConfigDataProduceUnlockInfo"] = DeserializFunc4ConfigDataProduceUnlockInfo;
            m_deserializFuncDict["ConfigDataProfessionFeatsPoolInfo"] = DeserializFunc4ConfigDataProfessionFeatsPoolInfo;
            m_deserializFuncDict["ConfigDataPropertiesInfo"] = DeserializFunc4ConfigDataPropertiesInfo;
            // PVPSignalRatioInfo follows PropertiesInfo because, compared without case, "pr" sorts
            // before "pv".
            m_deserializFuncDict["ConfigDataPVPSignalRatioInfo"] = DeserializFunc4ConfigDataPVPSignalRatioInfo;
            m_deserializFuncDict["ConfigDataQuestAdditionRewardInfo"] = DeserializFunc4ConfigDataQuestAdditionRewardInfo;
            m_deserializFuncDict["ConfigDataQuestAdditionRewardListInfo"] = DeserializFunc4ConfigDataQuestAdditionRewardListInfo;
            m_deserializFuncDict["ConfigDataQuestCompleteCondParamEx"] = DeserializFunc4ConfigDataQuestCompleteCondParamEx;
            // Both Envirment keys are kept with that spelling, and requests have to match it.
            m_deserializFuncDict["ConfigDataQuestEnvirmentCustomString"] = DeserializFunc4ConfigDataQuestEnvirmentCustomString;
            m_deserializFuncDict["ConfigDataQuestEnvirmentInstanceInfo"] = DeserializFunc4ConfigDataQuestEnvirmentInstanceInfo;
            m_deserializFuncDict["ConfigDataQuestGrandFactionRewardInfo"] = DeserializFunc4ConfigDataQuestGrandFactionRewardInfo;
            m_deserializFuncDict["ConfigDataQuestInfo"] = DeserializFunc4ConfigDataQuestInfo;
            m_deserializFuncDict["ConfigDataQuestItemInfo"] = DeserializFunc4ConfigDataQuestItemInfo;
            m_deserializFuncDict["ConfigDataQuestLevelInfo"] = DeserializFunc4ConfigDataQuestLevelInfo;
            m_deserializFuncDict["ConfigDataRandomQuestPoolInfo"] = DeserializFunc4ConfigDataRandomQuestPoolInfo;
            m_deserializFuncDict["ConfigDataRankInfo"] = DeserializFunc4ConfigDataRankInfo;
            // The RareWormhole keys are distinct from the Wormhole pool keys near the end. A pool
            // from one family is never read by the other's reader.
            m_deserializFuncDict["ConfigDataRareWormholeActiveInfo"] = DeserializFunc4ConfigDataRareWormholeActiveInfo;
            m_deserializFuncDict["ConfigDataRareWormholePoolInfo"] = DeserializFunc4ConfigDataRareWormholePoolInfo;
            m_deserializFuncDict["ConfigDataRechargeItemInfo"] = DeserializFunc4ConfigDataRechargeItemInfo;
            // RechargeRewardItemDesc ends in "Desc", and that ending is part of the key.
            m_deserializFuncDict["ConfigDataRechargeRewardItemDesc"] = DeserializFunc4ConfigDataRechargeRewardItemDesc;
            m_deserializFuncDict["ConfigDataResourceShopItemCategoryInfo"] = DeserializFunc4ConfigDataResourceShopItemCategoryInfo;
            m_deserializFuncDict["ConfigDataSailReportEventSetting"] = DeserializFunc4ConfigDataSailReportEventSetting;
            m_deserializFuncDict["ConfigDataSceneCameraAnimationClipInfo"] = DeserializFunc4ConfigDataSceneCameraAnimationClipInfo;
            m_deserializFuncDict["ConfigDataSceneDropGroupInfo"] = DeserializFunc4ConfigDataSceneDropGroupInfo;
            // SceneInfo and Scene3DInfo in the later 3D group are two keys with two readers.
            m_deserializFuncDict["ConfigDataSceneInfo"] = DeserializFunc4ConfigDataSceneInfo;
            m_deserializFuncDict["ConfigDataSceneResInfo"] = DeserializFunc4ConfigDataSceneResInfo;
            m_deserializFuncDict["ConfigDataSceneScreenEffectInfo"] = DeserializFunc4ConfigDataSceneScreenEffectInfo;
            m_deserializFuncDict["ConfigDataSceneScriptParamInfo"] = DeserializFunc4ConfigDataSceneScriptParamInfo;
            m_deserializFuncDict["ConfigDataSceneTypeInfo"] = DeserializFunc4ConfigDataSceneTypeInfo;
            m_deserializFuncDict["ConfigDataSceneWeaponAmmoReloadInfo"] = DeserializFunc4ConfigDataSceneWeaponAmmoReloadInfo;
            m_deserializFuncDict["ConfigDataSecurityLevelInfo"] = DeserializFunc4ConfigDataSecurityLevelInfo;
            m_deserializFuncDict["ConfigDataSensitiveWords"] = DeserializFunc4ConfigDataSensitiveWords;
            // SheetToFilePathMapTable is registered like any data table. Its name gives it no
            // special handling in this method.
            m_deserializFuncDict["ConfigDataSheetToFilePathMapTable"] = DeserializFunc4ConfigDataSheetToFilePathMapTable;
            m_deserializFuncDict["ConfigDataShipAbilityLevelInfo"] = DeserializFunc4ConfigDataShipAbilityLevelInfo;
            m_deserializFuncDict["ConfigDataShipAssemblyOptimizingInfo"] = DeserializFunc4ConfigDataShipAssemblyOptimizingInfo;
            m_deserializFuncDict["ConfigDataShipEnergyRecoveryInfo"] = DeserializFunc4ConfigDataShipEnergyRecoveryInfo;
            m_deserializFuncDict["ConfigDataShipEquipInfo"] = DeserializFunc4ConfigDataShipEquipInfo;
            m_deserializFuncDict["ConfigDataShipGrowthLineFeatsPoolInfo"] = DeserializFunc4ConfigDataShipGrowthLineFeatsPoolInfo;
            m_deserializFuncDict["ConfigDataShipNamedEffectTypeInfo"] = DeserializFunc4ConfigDataShipNamedEffectTypeInfo;
            m_deserializFuncDict["ConfigDataShipPreCustomTemplateInfo"] = DeserializFunc4ConfigDataShipPreCustomTemplateInfo;
            // The two SuperEquip keys and SuperWeaponInfo further on are three separate entries.
            m_deserializFuncDict["ConfigDataShipSuperEquipInfo"] = DeserializFunc4ConfigDataShipSuperEquipInfo;
            m_deserializFuncDict["ConfigDataShipSuperEquipRunningInfo"] = DeserializFunc4ConfigDataShipSuperEquipRunningInfo;
            m_deserializFuncDict["ConfigDataShipTacticalEquipInfo"] = DeserializFunc4ConfigDataShipTacticalEquipInfo;
            m_deserializFuncDict["ConfigDataShipTypeInfo"] = DeserializFunc4ConfigDataShipTypeInfo;
            m_deserializFuncDict["ConfigDataSignalInfo"] = DeserializFunc4ConfigDataSignalInfo;
            // SimpleObjectInfo is unrelated, as far as lookup goes, to SpaceSimpleObject3DInfo in
            // the 3D group.
            m_deserializFuncDict["ConfigDataSimpleObjectInfo"] = DeserializFunc4ConfigDataSimpleObjectInfo;
            m_deserializFuncDict["ConfigDataSimpleProgramCamera"] = DeserializFunc4ConfigDataSimpleProgramCamera;
            // The SolarSystem keys here are separate from the GESolarSystem keys earlier in the
            // list.
            m_deserializFuncDict["ConfigDataSolarSystemDelegateMissionPoolCountInfo"] = DeserializFunc4ConfigDataSolarSystemDelegateMissionPoolCountInfo;
            m_deserializFuncDict["ConfigDataSolarSystemFlourishLevelInfo"] = DeserializFunc4ConfigDataSolarSystemFlourishLevelInfo;
            // "Minreal" appears in this key as written, so a request has to use the same spelling.
            m_deserializFuncDict["ConfigDataSolarSystemGuildMinrealOutputInfo"] = DeserializFunc4ConfigDataSolarSystemGuildMinrealOutputInfo;
            m_deserializFuncDict["ConfigDataSolarSystemPoolCountInitInfo"] = DeserializFunc4ConfigDataSolarSystemPoolCountInitInfo;
            m_deserializFuncDict["ConfigDataSolarSystemQuestPoolCountInfo"] = DeserializFunc4ConfigDataSolarSystemQuestPoolCountInfo;
            m_deserializFuncDict["ConfigDataSoundResTable"] = DeserializFunc4ConfigDataSoundResTable;
            // SpaceShipInfo and SpaceShip3DInfo later in the list are separate entries.
            m_deserializFuncDict["ConfigDataSpaceShipInfo"] = DeserializFunc4ConfigDataSpaceShipInfo;
            m_deserializFuncDict["ConfigDataSpaceSignalDifficultyInfo"] = DeserializFunc4ConfigDataSpaceSignalDifficultyInfo;
            // The three SpaceSignal keys, for difficulty, signal and pool, each have their own
            // reader.
            m_deserializFuncDict["ConfigDataSpaceSignalInfo"] = DeserializFunc4ConfigDataSpaceSignalInfo;
            m_deserializFuncDict["ConfigDataSpaceSignalPoolInfo"] = DeserializFunc4ConfigDataSpaceSignalPoolInfo;
            m_deserializFuncDict["ConfigDataSpaceStationNpcShopInfo"] = DeserializFunc4ConfigDataSpaceStationNpcShopInfo;
            m_deserializFuncDict["ConfigDataSpaceStationResInfo"] = DeserializFunc4ConfigDataSpaceStationResInfo;
            m_deserializFuncDict["ConfigDataSpaceStationSceneInfo"] = DeserializFunc4ConfigDataSpaceStationSceneInfo;
            m_deserializFuncDict["ConfigDataSpaceStationTypeInfo"] = DeserializFunc4ConfigDataSpaceStationTypeInfo;
            // StarGateInfo uses a capital G, while the 3D key later is "Stargate3DInfo". The case
            // of each letter has to be kept exactly as registered.
            m_deserializFuncDict["ConfigDataStarGateInfo"] = DeserializFunc4ConfigDataStarGateInfo;
            m_deserializFuncDict["ConfigDataStarGateSceneInfo"] = DeserializFunc4ConfigDataStarGateSceneInfo;
            // ConfigDataStringTable sits beside the per-language tables below. Each is reached
            // only through its own key.
            m_deserializFuncDict["ConfigDataStringTable"] = DeserializFunc4ConfigDataStringTable;
            // SubRankInfo stands apart from HiredCaptainSubRankInfo. Each name leads only to its
            // own reader.
            m_deserializFuncDict["ConfigDataSubRankInfo"] = DeserializFunc4ConfigDataSubRankInfo;
            m_deserializFuncDict["ConfigDataSuperWeaponInfo"] = DeserializFunc4ConfigDataSuperWeaponInfo;
            m_deserializFuncDict["ConfigDataSystemFunctionDescription"] = DeserializFunc4ConfigDataSystemFunctionDescription;
            // SystemFunctionDescription comes before SystemFuncTypeInfo: both continue "Funct…",
            // and then 'i' sorts before 'y'.
            m_deserializFuncDict["ConfigDataSystemFuncTypeInfo"] = DeserializFunc4ConfigDataSystemFuncTypeInfo;
            m_deserializFuncDict["ConfigDataSystemMessage"] = DeserializFunc4ConfigDataSystemMessage;
            m_deserializFuncDict["ConfigDataSystemPushInfo"] = DeserializFunc4ConfigDataSystemPushInfo;
            m_deserializFuncDict["ConfigDataTechInfo"] = DeserializFunc4ConfigDataTechInfo;
            m_deserializFuncDict["ConfigDataTechLevelInfo"] = DeserializFunc4ConfigDataTechLevelInfo;
            m_deserializFuncDict["ConfigDataTechTypeInfo"] = DeserializFunc4ConfigDataTechTypeInfo;
            m_deserializFuncDict["ConfigDataTechUITypeInfo"] = DeserializFunc4ConfigDataTechUITypeInfo;
            // The two Test keys are registered like all the others, so they are readable by name
            // in the same way.
            m_deserializFuncDict["ConfigDataTestBook"] = DeserializFunc4ConfigDataTestBook;
            m_deserializFuncDict["ConfigDataTestNPCShipListInfo"] = DeserializFunc4ConfigDataTestNPCShipListInfo;
            m_deserializFuncDict["ConfigDataTradeBuyNpcShopInfo"] = DeserializFunc4ConfigDataTradeBuyNpcShopInfo;
            m_deserializFuncDict["ConfigDataTradeItemInfo"] = DeserializFunc4ConfigDataTradeItemInfo;
            m_deserializFuncDict["ConfigDataTradeSaleNpcShopInfo"] = DeserializFunc4ConfigDataTradeSaleNpcShopInfo;
            // UIText is a single key of its own, apart from every string table and language table
            // in the list.
            m_deserializFuncDict["ConfigDataUIText"] = DeserializFunc4ConfigDataUIText;
            m_deserializFuncDict["ConfigDataUserGuideGroupInfo"] = DeserializFunc4ConfigDataUserGuideGroupInfo;
            m_deserializFuncDict["ConfigDataUserGuideStepInfo"] = DeserializFunc4ConfigDataUserGuideStepInfo;
            m_deserializFuncDict["ConfigDataUserGuideTriggerPointInfo"] = DeserializFunc4ConfigDataUserGuideTriggerPointInfo;
            // VideoSubPathToBundleTable ends in "Table", and the full name has to be requested.
            m_deserializFuncDict["ConfigDataVideoSubPathToBundleTable"] = DeserializFunc4ConfigDataVideoSubPathToBundleTable;
            m_deserializFuncDict["ConfigDataVitalityRewardInfo"] = DeserializFunc4ConfigDataVitalityRewardInfo;
            m_deserializFuncDict["ConfigDataWeaponInfo"] = DeserializFunc4ConfigDataWeaponInfo;
            m_deserializFuncDict["ConfigDataWormholePoolInfo"] = DeserializFunc4ConfigDataWormholePoolInfo;
            // The key reads "WormholeSepcailSceneInfo", and only that exact text reaches this
            // reader.
            m_deserializFuncDict["ConfigDataWormholeSepcailSceneInfo"] = DeserializFunc4ConfigDataWormholeSepcailSceneInfo;
            m_deserializFuncDict["ConfigDataWormholeSolarSystemInfo"] = DeserializFunc4ConfigDataWormholeSolarSystemInfo;
            m_deserializFuncDict["ConfigDataWormholeStarGateSceneInfo"] = DeserializFunc4ConfigDataWormholeStarGateSceneInfo;
            // This is the last entry of the alphabetical block. The group entries that follow are
            // not sorted into it.
            m_deserializFuncDict["ConfigDataWormholeStarGroupInfo"] = DeserializFunc4ConfigDataWormholeStarGroupInfo;
            // The 3D entries come after the alphabetical block. They are placed by group rather
            // than by name, which is harmless because lookup ignores order.
            m_deserializFuncDict["ConfigDataScene3DInfo"] = DeserializFunc4ConfigDataScene3DInfo;
            // SpaceSimpleObject3DInfo joins the 3D group even though its name begins "Space".
            m_deserializFuncDict["ConfigDataSpaceSimpleObject3DInfo"] = DeserializFunc4ConfigDataSpaceSimpleObject3DInfo;
            m_deserializFuncDict["ConfigDataSpaceShip3DInfo"] = DeserializFunc4ConfigDataSpaceShip3DInfo;
            // Here the key is "Stargate3DInfo", with a lowercase g, which differs from
            // "StarGateInfo".
            m_deserializFuncDict["ConfigDataStargate3DInfo"] = DeserializFunc4ConfigDataStargate3DInfo;
            // SpaceStation3DInfo closes the 3D group. It is separate from the SpaceStation keys in
            // the main list.
            m_deserializFuncDict["ConfigDataSpaceStation3DInfo"] = DeserializFunc4ConfigDataSpaceStation3DInfo;
            // Each language suffix (_CN, _EN, _TW) has its own key and reader. Adding a language
            // means registering one entry each for the ST, SST and GDBST families, which is three
            // lines.
            m_deserializFuncDict["ConfigDataST_CN"] = DeserializFunc4ConfigDataST_CN;
            // "ConfigDataST_EN" differs from the CN entry only in its suffix. Each suffix leads to
            // a different reader.
            m_deserializFuncDict["ConfigDataST_EN"] = DeserializFunc4ConfigDataST_EN;
            // This is the third and last ST suffix. The SST and GDBST families below repeat the
            // same three.
            m_deserializFuncDict["ConfigDataST_TW"] = DeserializFunc4ConfigDataST_TW;
            // The SST family repeats the same three suffixes as ST. Any suffix added to one family
            // has to be added to the other two as well.
            m_deserializFuncDict["ConfigDataSST_CN"] = DeserializFunc4ConfigDataSST_CN;
            // The SST keys keep the same order as the ST keys, which makes a missing suffix easy
            // to see.
            m_deserializFuncDict["ConfigDataSST_EN"] = DeserializFunc4ConfigDataSST_EN;
            // With three suffixes in each of three families, the method ends with nine string
            // entries. A fourth suffix would bring the count to twelve.
            m_deserializFuncDict["ConfigDataSST_TW"] = DeserializFunc4ConfigDataSST_TW;
            // The GDBST entries close the list. Every language has one entry in each of the three
            // string families.
            m_deserializFuncDict["ConfigDataGDBST_CN"] = DeserializFunc4ConfigDataGDBST_CN;
            // GDBST_EN pairs with ST_EN and SST_EN. All three are needed for that suffix's string
            // data to be readable by name.
            m_deserializFuncDict["ConfigDataGDBST_EN"] = DeserializFunc4ConfigDataGDBST_EN;
            // This is the final registration. Once it runs, the dictionary holds every key listed
            // in this method.
            m_deserializFuncDict["ConfigDataGDBST_TW"] = DeserializFunc4ConfigDataGDBST_TW;
        }

    }
}
