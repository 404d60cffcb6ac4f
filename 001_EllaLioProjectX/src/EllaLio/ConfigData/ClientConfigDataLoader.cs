using System.Collections.Generic;
using System.IO.Compression;

namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : EllaLio.ZendaNex.Runtime.ConfigData.ClientConfigDataLoaderBase, IConfigDataLoader
    {
        private Dictionary<int, ConfigDataActivityInfo> m_ConfigDataActivityInfoData;
        private Dictionary<int, ConfigDataAgeFeatsPoolInfo> m_ConfigDataAgeFeatsPoolInfoData;
        private Dictionary<int, ConfigDataAgeInfo> m_ConfigDataAgeInfoData;
        private Dictionary<int, ConfigDataAllianceIconBGList> m_ConfigDataAllianceIconBGListData;
        private Dictionary<int, ConfigDataAllianceIconPaintingList> m_ConfigDataAllianceIconPaintingListData;
        private Dictionary<int, ConfigDataAmmoInfo> m_ConfigDataAmmoInfoData;
        private Dictionary<int, ConfigDataAuctionItemInfo> m_ConfigDataAuctionItemInfoData;
        private Dictionary<int, ConfigDataAutoSaleItemListInfo> m_ConfigDataAutoSaleItemListInfoData;
        private Dictionary<int, ConfigDataBattlePassChallangeQuestAccRewardInfo> m_ConfigDataBattlePassChallangeQuestAccRewardInfoData;
        private Dictionary<int, ConfigDataBattlePassChallangeQuestGroupInfo> m_ConfigDataBattlePassChallangeQuestGroupInfoData;
        private Dictionary<int, ConfigDataBattlePassLevelInfo> m_ConfigDataBattlePassLevelInfoData;
        private Dictionary<int, ConfigDataBattlePassPeriodInfo> m_ConfigDataBattlePassPeriodInfoData;
        private Dictionary<int, ConfigDataBlackMarketShopItemInfo> m_ConfigDataBlackMarketShopItemInfoData;
        private Dictionary<int, ConfigDataBlueprintCategoryInfo> m_ConfigDataBlueprintCategoryInfoData;
        private Dictionary<int, ConfigDataBlueprintTypeInfo> m_ConfigDataBlueprintTypeInfoData;
        private Dictionary<int, ConfigDataBranchStoryCategoryInfo> m_ConfigDataBranchStoryCategoryInfoData;
        private Dictionary<int, ConfigDataBranchStoryQuestExInfo> m_ConfigDataBranchStoryQuestExInfoData;
        private Dictionary<int, ConfigDataBranchStoryQuestListInfo> m_ConfigDataBranchStoryQuestListInfoData;
        private Dictionary<int, ConfigDataBufEffectInfo> m_ConfigDataBufEffectInfoData;
        private Dictionary<int, ConfigDataBufInfo> m_ConfigDataBufInfoData;
        private Dictionary<int, ConfigDataCameraShakeLevelConfig> m_ConfigDataCameraShakeLevelConfigData;
        private Dictionary<int, ConfigDataCameraShakeSourceTypeInfo> m_ConfigDataCameraShakeSourceTypeInfoData;
        private Dictionary<int, ConfigDataChapterBranchQuestInfo> m_ConfigDataChapterBranchQuestInfoData;
        private Dictionary<int, ConfigDataCharChipInfo> m_ConfigDataCharChipInfoData;
        private Dictionary<int, ConfigDataCharChipRandomBufPoolInfo> m_ConfigDataCharChipRandomBufPoolInfoData;
        private Dictionary<int, ConfigDataCharChipSlotInfo> m_ConfigDataCharChipSlotInfoData;
        private Dictionary<int, ConfigDataCharChipSuitInfo> m_ConfigDataCharChipSuitInfoData;
        private Dictionary<int, ConfigDataCharLevelInfo> m_ConfigDataCharLevelInfoData;
        private Dictionary<int, ConfigDataCharProfessionInfo> m_ConfigDataCharProfessionInfoData;
        private Dictionary<int, ConfigDataCharRangeInfo> m_ConfigDataCharRangeInfoData;
        private Dictionary<int, ConfigDataCommonFuncNpcTalkerSelectInfo> m_ConfigDataCommonFuncNpcTalkerSelectInfoData;
        private Dictionary<int, ConfigDataConfigableConst> m_ConfigDataConfigableConstData;
        private Dictionary<int, ConfigDataConfigIDRangeInfo> m_ConfigDataConfigIDRangeInfoData;
        private Dictionary<int, ConfigDataConstellationFeatsPoolInfo> m_ConfigDataConstellationFeatsPoolInfoData;
        private Dictionary<int, ConfigDataConstellationInfo> m_ConfigDataConstellationInfoData;
        private Dictionary<int, ConfigDataCrackBoxInfo> m_ConfigDataCrackBoxInfoData;
        private Dictionary<int, ConfigDataCriminalLevelInfo> m_ConfigDataCriminalLevelInfoData;
        private Dictionary<int, ConfigDataCurrencyInfo> m_ConfigDataCurrencyInfoData;
        private Dictionary<int, ConfigDataCutInfo> m_ConfigDataCutInfoData;
        private Dictionary<int, ConfigDataCutTextInfo> m_ConfigDataCutTextInfoData;
        private Dictionary<int, ConfigDataDamageResistInfo> m_ConfigDataDamageResistInfoData;
        private Dictionary<int, ConfigDataDelegateFightSignalPoolInfo> m_ConfigDataDelegateFightSignalPoolInfoData;
        private Dictionary<int, ConfigDataDelegateMineralSignalDifficultInfo> m_ConfigDataDelegateMineralSignalDifficultInfoData;
        private Dictionary<int, ConfigDataDelegateSignalLevelLimit> m_ConfigDataDelegateSignalLevelLimitData;
        private Dictionary<int, ConfigDataDelegateTransportSignalDifficultInfo> m_ConfigDataDelegateTransportSignalDifficultInfoData;
        private Dictionary<int, ConfigDataDevelopmentFilterInfo> m_ConfigDataDevelopmentFilterInfoData;
        private Dictionary<int, ConfigDataDevelopmentNodeDescInfo> m_ConfigDataDevelopmentNodeDescInfoData;
        private Dictionary<int, ConfigDataDevelopmentProjectInfo> m_ConfigDataDevelopmentProjectInfoData;
        private Dictionary<int, ConfigDataDeviceSetting> m_ConfigDataDeviceSettingData;
        private Dictionary<int, ConfigDataDeviceSystemInfo> m_ConfigDataDeviceSystemInfoData;
        private Dictionary<int, ConfigDataDialogInfo> m_ConfigDataDialogInfoData;
        private Dictionary<int, ConfigDataDrivingLicenseInfo> m_ConfigDataDrivingLicenseInfoData;
        private Dictionary<int, ConfigDataDroneInfo> m_ConfigDataDroneInfoData;
        private Dictionary<int, ConfigDataDynamicSceneLocationInfo> m_ConfigDataDynamicSceneLocationInfoData;
        private Dictionary<int, ConfigDataElecDamageResistInfo> m_ConfigDataElecDamageResistInfoData;
        private Dictionary<int, ConfigDataEquipCategoryInfo> m_ConfigDataEquipCategoryInfoData;
        private Dictionary<int, ConfigDataEquipEffectVirtualBufInfo> m_ConfigDataEquipEffectVirtualBufInfoData;
        private Dictionary<int, ConfigDataEquipLaunchLimitInfo> m_ConfigDataEquipLaunchLimitInfoData;
        private Dictionary<int, ConfigDataEquipLimitInfo> m_ConfigDataEquipLimitInfoData;
        private Dictionary<int, ConfigDataEquipShipLimitInfo> m_ConfigDataEquipShipLimitInfoData;
        private Dictionary<int, ConfigDataErrorCodeTip> m_ConfigDataErrorCodeTipData;
        private Dictionary<int, ConfigDataExploreTicketInfo> m_ConfigDataExploreTicketInfoData;
        private Dictionary<int, ConfigDataFactionCreditLevelInfo> m_ConfigDataFactionCreditLevelInfoData;
        private Dictionary<int, ConfigDataFactionCreditLevelRewardInfo> m_ConfigDataFactionCreditLevelRewardInfoData;
        private Dictionary<int, ConfigDataFactionCreditModifyRelativeInfo> m_ConfigDataFactionCreditModifyRelativeInfoData;
        private Dictionary<int, ConfigDataFactionCreditNpcInfo> m_ConfigDataFactionCreditNpcInfoData;
        private Dictionary<int, ConfigDataFactionCreditQuestWeeklyRewardInfo> m_ConfigDataFactionCreditQuestWeeklyRewardInfoData;
        private Dictionary<int, ConfigDataFactionCreditQuestWeeklyRewardLevelInfo> m_ConfigDataFactionCreditQuestWeeklyRewardLevelInfoData;
        private Dictionary<int, ConfigDataFactionInfo> m_ConfigDataFactionInfoData;
        private Dictionary<int, ConfigDataFlagShipEquipRelativeInfo> m_ConfigDataFlagShipEquipRelativeInfoData;
        private Dictionary<int, ConfigDataFlagShipRelativeData> m_ConfigDataFlagShipRelativeDataData;
        private Dictionary<int, ConfigDataFlagShipWeaponRelativeInfo> m_ConfigDataFlagShipWeaponRelativeInfoData;
        private Dictionary<int, ConfigDataFleetFormationInfo> m_ConfigDataFleetFormationInfoData;
        private Dictionary<int, ConfigDataFleetPositionInfo> m_ConfigDataFleetPositionInfoData;
        private Dictionary<int, ConfigDataFreeSignalLevelLimit> m_ConfigDataFreeSignalLevelLimitData;
        private Dictionary<int, ConfigDataGEBrushInfo> m_ConfigDataGEBrushInfoData;
        private Dictionary<int, ConfigDataGEConfigableConst> m_ConfigDataGEConfigableConstData;
        private Dictionary<int, ConfigDataGEFaction_StarGateTemplateMapInfo> m_ConfigDataGEFaction_StarGateTemplateMapInfoData;
        private Dictionary<int, ConfigDataGEFaction_StationTemplateMapInfo> m_ConfigDataGEFaction_StationTemplateMapInfoData;
        private Dictionary<int, ConfigDataGEGrayColorToSolarSystemTemplateMapInfo> m_ConfigDataGEGrayColorToSolarSystemTemplateMapInfoData;
        private Dictionary<int, ConfigDataGEMoonCountDataInfo> m_ConfigDataGEMoonCountDataInfoData;
        private Dictionary<int, ConfigDataGEMoonResInfo> m_ConfigDataGEMoonResInfoData;
        private Dictionary<int, ConfigDataGenderFeatsPoolInfo> m_ConfigDataGenderFeatsPoolInfoData;
        private Dictionary<int, ConfigDataGEOtherResPathDataInfo> m_ConfigDataGEOtherResPathDataInfoData;
        private Dictionary<int, ConfigDataGEPlanetDataInfo> m_ConfigDataGEPlanetDataInfoData;
        private Dictionary<int, ConfigDataGEResPathDataInfo> m_ConfigDataGEResPathDataInfoData;
        private Dictionary<int, ConfigDataGERockyPlanetTemperatureInfo> m_ConfigDataGERockyPlanetTemperatureInfoData;
        private Dictionary<int, ConfigDataGESolarSystemBGMusicInfo> m_ConfigDataGESolarSystemBGMusicInfoData;
        private Dictionary<int, ConfigDataGESolarSystemNameInfo> m_ConfigDataGESolarSystemNameInfoData;
        private Dictionary<int, ConfigDataGESolarSystemStarGateCountWeight> m_ConfigDataGESolarSystemStarGateCountWeightData;
        private Dictionary<int, ConfigDataGESolarSystemTemplateInfo> m_ConfigDataGESolarSystemTemplateInfoData;
        private Dictionary<int, ConfigDataGESpectrumDataInfo> m_ConfigDataGESpectrumDataInfoData;
        private Dictionary<int, ConfigDataGEStarfieldColorBlockTemplateInfo> m_ConfigDataGEStarfieldColorBlockTemplateInfoData;
        private Dictionary<int, ConfigDataGEStarGroupNameInfo> m_ConfigDataGEStarGroupNameInfoData;
        private Dictionary<int, ConfigDataGEStarResInfo> m_ConfigDataGEStarResInfoData;
        /// <summary>
        /// This string table is a separate dictionary from the other string and text tables below,
        /// so a text id resolves only in the table it is looked up in. The same number can hold
        /// unrelated text in each.
        /// </summary>
        private Dictionary<int, ConfigDataGEStringTable> m_ConfigDataGEStringTableData;
        private Dictionary<int, ConfigDataGESubSpectrumDataInfo> m_ConfigDataGESubSpectrumDataInfoData;
        private Dictionary<int, ConfigDataGiftCDKeyInfo> m_ConfigDataGiftCDKeyInfoData;
        private Dictionary<int, ConfigDataGiftPackageFeatureInfo> m_ConfigDataGiftPackageFeatureInfoData;
        private Dictionary<int, ConfigDataGiftPackageInfo> m_ConfigDataGiftPackageInfoData;
        private Dictionary<int, ConfigDataGiftPackageTriggerInfo> m_ConfigDataGiftPackageTriggerInfoData;
        private Dictionary<int, ConfigDataGMInfoList> m_ConfigDataGMInfoListData;
        private Dictionary<int, ConfigDataGrandFactionFeatsPoolInfo> m_ConfigDataGrandFactionFeatsPoolInfoData;
        private Dictionary<int, ConfigDataGrandFactionInfo> m_ConfigDataGrandFactionInfoData;
        private Dictionary<int, ConfigDataGuildActionAdditionRewardInfo> m_ConfigDataGuildActionAdditionRewardInfoData;
        private Dictionary<int, ConfigDataGuildActionAdditionRewardListInfo> m_ConfigDataGuildActionAdditionRewardListInfoData;
        private Dictionary<int, ConfigDataGuildActionInfo> m_ConfigDataGuildActionInfoData;
        private Dictionary<int, ConfigDataGuildAllianceLanguageTypeInfo> m_ConfigDataGuildAllianceLanguageTypeInfoData;
        private Dictionary<int, ConfigDataGuildBenefitsConfigInfo> m_ConfigDataGuildBenefitsConfigInfoData;
        private Dictionary<int, ConfigDataGuildBuildingInfo> m_ConfigDataGuildBuildingInfoData;
        private Dictionary<int, ConfigDataGuildBuildingLevelDetailInfo> m_ConfigDataGuildBuildingLevelDetailInfoData;
        private Dictionary<int, ConfigDataGuildCurrencyLogTypeInfo> m_ConfigDataGuildCurrencyLogTypeInfoData;
        private Dictionary<int, ConfigDataGuildEvaluateScoreInfo> m_ConfigDataGuildEvaluateScoreInfoData;
        private Dictionary<int, ConfigDataGuildFlagShipOptLogInfo> m_ConfigDataGuildFlagShipOptLogInfoData;
        private Dictionary<int, ConfigDataGuildIconBGColorList> m_ConfigDataGuildIconBGColorListData;
        private Dictionary<int, ConfigDataGuildIconBGList> m_ConfigDataGuildIconBGListData;
        private Dictionary<int, ConfigDataGuildIconPaintingColorList> m_ConfigDataGuildIconPaintingColorListData;
        private Dictionary<int, ConfigDataGuildIconPaintingList> m_ConfigDataGuildIconPaintingListData;
        private Dictionary<int, ConfigDataGuildJobInfo> m_ConfigDataGuildJobInfoData;
        private Dictionary<int, ConfigDataGuildMineralExtraInfo> m_ConfigDataGuildMineralExtraInfoData;
        private Dictionary<int, ConfigDataGuildMiningAreaLevelDetailInfo> m_ConfigDataGuildMiningAreaLevelDetailInfoData;
        private Dictionary<int, ConfigDataGuildMomentsSubType> m_ConfigDataGuildMomentsSubTypeData;
        private Dictionary<int, ConfigDataGuildMomentsTypeInfo> m_ConfigDataGuildMomentsTypeInfoData;
        private Dictionary<int, ConfigDataGuildPermissionInfo> m_ConfigDataGuildPermissionInfoData;
        private Dictionary<int, ConfigDataGuildProduceCategoryInfo> m_ConfigDataGuildProduceCategoryInfoData;
        private Dictionary<int, ConfigDataGuildProduceTempleteInfo> m_ConfigDataGuildProduceTempleteInfoData;
        private Dictionary<int, ConfigDataGuildProduceTypeInfo> m_ConfigDataGuildProduceTypeInfoData;
        private Dictionary<int, ConfigDataGuildPropertiesInfo> m_ConfigDataGuildPropertiesInfoData;
        private Dictionary<int, ConfigDataGuildSentryTargetTrackingLevelInfo> m_ConfigDataGuildSentryTargetTrackingLevelInfoData;
        private Dictionary<int, ConfigDataGuildSentryTrackingSceneQuantity> m_ConfigDataGuildSentryTrackingSceneQuantityData;
        private Dictionary<int, ConfigDataGuildTradeItemInfo> m_ConfigDataGuildTradeItemInfoData;
        private Dictionary<int, ConfigDataGuildTradePortLevelDetailInfo> m_ConfigDataGuildTradePortLevelDetailInfoData;
        private Dictionary<int, ConfigDataHangerUnlockInfo> m_ConfigDataHangerUnlockInfoData;
        private Dictionary<int, ConfigDataHelloDailog4FuncNpc> m_ConfigDataHelloDailog4FuncNpcData;
        private Dictionary<int, ConfigDataHelloDailog4Npc> m_ConfigDataHelloDailog4NpcData;
        private Dictionary<int, ConfigDataHireCaptainHelloDailog> m_ConfigDataHireCaptainHelloDailogData;
        private Dictionary<int, ConfigDataHiredCaptainSubRankInfo> m_ConfigDataHiredCaptainSubRankInfoData;
        private Dictionary<int, ConfigDataIncCriminalLevelInfo> m_ConfigDataIncCriminalLevelInfoData;
        private Dictionary<int, ConfigDataInfectInfo> m_ConfigDataInfectInfoData;
        private Dictionary<int, ConfigDataInputTypeInfo> m_ConfigDataInputTypeInfoData;
        private Dictionary<int, ConfigDataIslandStarGroupInfo> m_ConfigDataIslandStarGroupInfoData;
        private Dictionary<int, ConfigDataIslandTypeInfo> m_ConfigDataIslandTypeInfoData;
        private Dictionary<int, ConfigDataItemDropInfo> m_ConfigDataItemDropInfoData;
        private Dictionary<int, ConfigDataItemObtainSourceTypeInfo> m_ConfigDataItemObtainSourceTypeInfoData;
        private Dictionary<int, ConfigDataLanguageInfo> m_ConfigDataLanguageInfoData;
        private Dictionary<int, ConfigDataLaserDamageInfo> m_ConfigDataLaserDamageInfoData;
        private Dictionary<int, ConfigDataLastNameFeatsPoolInfo> m_ConfigDataLastNameFeatsPoolInfoData;
        private Dictionary<int, ConfigDataLogicalSoundResTable> m_ConfigDataLogicalSoundResTableData;
        private Dictionary<int, ConfigDataMineralTypeInfo> m_ConfigDataMineralTypeInfoData;
        private Dictionary<int, ConfigDataMissileInfo> m_ConfigDataMissileInfoData;
        private Dictionary<int, ConfigDataMonthlyCardInfo> m_ConfigDataMonthlyCardInfoData;
        private Dictionary<int, ConfigDataMonthlyCardPriviledgeTypeInfo> m_ConfigDataMonthlyCardPriviledgeTypeInfoData;
        private Dictionary<int, ConfigDataNormalItemInfo> m_ConfigDataNormalItemInfoData;
        private Dictionary<int, ConfigDataNpcCaptainFeatsBookInfo> m_ConfigDataNpcCaptainFeatsBookInfoData;
        private Dictionary<int, ConfigDataNpcCaptainFeatsInfo> m_ConfigDataNpcCaptainFeatsInfoData;
        private Dictionary<int, ConfigDataNpcCaptainFeatsLevelInfo> m_ConfigDataNpcCaptainFeatsLevelInfoData;
        private Dictionary<int, ConfigDataNpcCaptainGrowthInfo> m_ConfigDataNpcCaptainGrowthInfoData;
        private Dictionary<int, ConfigDataNpcCaptainLevelInfo> m_ConfigDataNpcCaptainLevelInfoData;
        private Dictionary<int, ConfigDataNpcCaptainShipCompInfo> m_ConfigDataNpcCaptainShipCompInfoData;
        private Dictionary<int, ConfigDataNpcCaptainShipGrowthInfo> m_ConfigDataNpcCaptainShipGrowthInfoData;
        private Dictionary<int, ConfigDataNpcCaptainShipGrowthLineInfo> m_ConfigDataNpcCaptainShipGrowthLineInfoData;
        private Dictionary<int, ConfigDataNpcCaptainShipInfo> m_ConfigDataNpcCaptainShipInfoData;
        private Dictionary<int, ConfigDataNpcChatGroupInfo> m_ConfigDataNpcChatGroupInfoData;
        private Dictionary<int, ConfigDataNpcFirstNamePool> m_ConfigDataNpcFirstNamePoolData;
        private Dictionary<int, ConfigDataNpcGuildInfo> m_ConfigDataNpcGuildInfoData;
        private Dictionary<int, ConfigDataNpcInteractionTemplate> m_ConfigDataNpcInteractionTemplateData;
        private Dictionary<int, ConfigDataNpcInvadeAllianceName> m_ConfigDataNpcInvadeAllianceNameData;
        private Dictionary<int, ConfigDataNpcInvadeTemplateInfo> m_ConfigDataNpcInvadeTemplateInfoData;
        private Dictionary<int, ConfigDataNpcLastNamePool> m_ConfigDataNpcLastNamePoolData;
        private Dictionary<int, ConfigDataNpcMonsterInfo> m_ConfigDataNpcMonsterInfoData;
        private Dictionary<int, ConfigDataNpcMonsterLevelBufInfo> m_ConfigDataNpcMonsterLevelBufInfoData;
        private Dictionary<int, ConfigDataNpcMonsterLevelBufListInfo> m_ConfigDataNpcMonsterLevelBufListInfoData;
        private Dictionary<int, ConfigDataNpcMonsterLevelDropInfo> m_ConfigDataNpcMonsterLevelDropInfoData;
        private Dictionary<int, ConfigDataNpcMonsterLevelDropListInfo> m_ConfigDataNpcMonsterLevelDropListInfoData;
        private Dictionary<int, ConfigDataNpcMonsterTeamInfo> m_ConfigDataNpcMonsterTeamInfoData;
        private Dictionary<int, ConfigDataNpcMonsterTeamRandomPool> m_ConfigDataNpcMonsterTeamRandomPoolData;
        private Dictionary<int, ConfigDataNpcScriptDailogInfo> m_ConfigDataNpcScriptDailogInfoData;
        private Dictionary<int, ConfigDataNpcScriptParamInfo> m_ConfigDataNpcScriptParamInfoData;
        private Dictionary<int, ConfigDataNpcShipAIInfo> m_ConfigDataNpcShipAIInfoData;
        private Dictionary<int, ConfigDataNpcShipInfo> m_ConfigDataNpcShipInfoData;
        private Dictionary<int, ConfigDataNpcShipTemplateInfo> m_ConfigDataNpcShipTemplateInfoData;
        private Dictionary<int, ConfigDataNpcShopItemCategoryInfo> m_ConfigDataNpcShopItemCategoryInfoData;
        private Dictionary<int, ConfigDataNpcShopItemInfo> m_ConfigDataNpcShopItemInfoData;
        private Dictionary<int, ConfigDataNpcShopItemListInfo> m_ConfigDataNpcShopItemListInfoData;
        private Dictionary<int, ConfigDataNpcShopItemSaleCountInfo> m_ConfigDataNpcShopItemSaleCountInfoData;
        private Dictionary<int, ConfigDataNpcShopItemTypeInfo> m_ConfigDataNpcShopItemTypeInfoData;
        private Dictionary<int, ConfigDataNpcTalkerInfo> m_ConfigDataNpcTalkerInfoData;
        private Dictionary<int, ConfigDataNpcTalkerResInfo> m_ConfigDataNpcTalkerResInfoData;
        private Dictionary<int, ConfigDataNpcTalkerTemplateInfo> m_ConfigDataNpcTalkerTemplateInfoData;
        private Dictionary<int, ConfigDataPassiveSkillInfo> m_ConfigDataPassiveSkillInfoData;
        private Dictionary<int, ConfigDataPassiveSkillLevelInfo> m_ConfigDataPassiveSkillLevelInfoData;
        private Dictionary<int, ConfigDataPassiveSkillTypeInfo> m_ConfigDataPassiveSkillTypeInfoData;
        private Dictionary<int, ConfigDataPersonalTradeItemTypeInfo> m_ConfigDataPersonalTradeItemTypeInfoData;
        private Dictionary<int, ConfigDataPlanetLikeBuildingInfo> m_ConfigDataPlanetLikeBuildingInfoData;
        private Dictionary<int, ConfigDataPlayerRegionInfo> m_ConfigDataPlayerRegionInfoData;
        private Dictionary<int, ConfigDataPlayerSpaceShipListInfo> m_ConfigDataPlayerSpaceShipListInfoData;
        private Dictionary<int, ConfigDataPlayerStoreItemListInfo> m_ConfigDataPlayerStoreItemListInfoData;
        private Dictionary<int, ConfigDataPoliceMonterTeamInfo> m_ConfigDataPoliceMonterTeamInfoData;
        private Dictionary<int, ConfigDataPredefineGuildBenefitsInfo> m_ConfigDataPredefineGuildBenefitsInfoData;
        private Dictionary<int, ConfigDataPredefineGuildMomentsInfo> m_ConfigDataPredefineGuildMomentsInfoData;
        private Dictionary<int, ConfigDataPredefineMailInfo> m_ConfigDataPredefineMailInfoData;
        private Dictionary<int, ConfigDataPreDefineNpcCaptainStaticInfo> m_ConfigDataPreDefineNpcCaptainStaticInfoData;
        private Dictionary<int, ConfigDataProduceBlueprintInfo> m_ConfigDataProduceBlueprintInfoData;
        private Dictionary<int, ConfigDataProduceUnlockInfo> m_ConfigDataProduceUnlockInfoData;
        private Dictionary<int, ConfigDataProfessionFeatsPoolInfo> m_ConfigDataProfessionFeatsPoolInfoData;
        private Dictionary<int, ConfigDataPropertiesInfo> m_ConfigDataPropertiesInfoData;
        private Dictionary<int, ConfigDataPVPSignalRatioInfo> m_ConfigDataPVPSignalRatioInfoData;
        private Dictionary<int, ConfigDataQuestAdditionRewardInfo> m_ConfigDataQuestAdditionRewardInfoData;
        private Dictionary<int, ConfigDataQuestAdditionRewardListInfo> m_ConfigDataQuestAdditionRewardListInfoData;
        private Dictionary<int, ConfigDataQuestCompleteCondParamEx> m_ConfigDataQuestCompleteCondParamExData;
        private Dictionary<int, ConfigDataQuestEnvirmentCustomString> m_ConfigDataQuestEnvirmentCustomStringData;
        private Dictionary<int, ConfigDataQuestEnvirmentInstanceInfo> m_ConfigDataQuestEnvirmentInstanceInfoData;
        private Dictionary<int, ConfigDataQuestGrandFactionRewardInfo> m_ConfigDataQuestGrandFactionRewardInfoData;
        private Dictionary<int, ConfigDataQuestInfo> m_ConfigDataQuestInfoData;
        private Dictionary<int, ConfigDataQuestItemInfo> m_ConfigDataQuestItemInfoData;
        private Dictionary<int, ConfigDataQuestLevelInfo> m_ConfigDataQuestLevelInfoData;
        private Dictionary<int, ConfigDataRandomQuestPoolInfo> m_ConfigDataRandomQuestPoolInfoData;
        private Dictionary<int, ConfigDataRankInfo> m_ConfigDataRankInfoData;
        private Dictionary<int, ConfigDataRareWormholeActiveInfo> m_ConfigDataRareWormholeActiveInfoData;
        private Dictionary<int, ConfigDataRareWormholePoolInfo> m_ConfigDataRareWormholePoolInfoData;
        private Dictionary<int, ConfigDataRechargeItemInfo> m_ConfigDataRechargeItemInfoData;
        private Dictionary<int, ConfigDataRechargeRewardItemDesc> m_ConfigDataRechargeRewardItemDescData;
        private Dictionary<int, ConfigDataResourceShopItemCategoryInfo> m_ConfigDataResourceShopItemCategoryInfoData;
        private Dictionary<int, ConfigDataSailReportEventSetting> m_ConfigDataSailReportEventSettingData;
        private Dictionary<int, ConfigDataSceneCameraAnimationClipInfo> m_ConfigDataSceneCameraAnimationClipInfoData;
        private Dictionary<int, ConfigDataSceneDropGroupInfo> m_ConfigDataSceneDropGroupInfoData;
        private Dictionary<int, ConfigDataSceneInfo> m_ConfigDataSceneInfoData;
        private Dictionary<int, ConfigDataSceneResInfo> m_ConfigDataSceneResInfoData;
        private Dictionary<int, ConfigDataSceneScreenEffectInfo> m_ConfigDataSceneScreenEffectInfoData;
        private Dictionary<int, ConfigDataSceneScriptParamInfo> m_ConfigDataSceneScriptParamInfoData;
        private Dictionary<int, ConfigDataSceneTypeInfo> m_ConfigDataSceneTypeInfoData;
        private Dictionary<int, ConfigDataSceneWeaponAmmoReloadInfo> m_ConfigDataSceneWeaponAmmoReloadInfoData;
        private Dictionary<int, ConfigDataSecurityLevelInfo> m_ConfigDataSecurityLevelInfoData;
        /// <summary>
        /// The table is keyed by int like the rest. Finding a particular word means going through
        /// the rows, because the key is not the word.
        /// </summary>
        private Dictionary<int, ConfigDataSensitiveWords> m_ConfigDataSensitiveWordsData;
        /// <summary>
        /// Rows here are reached by int id like every other table, not by sheet or file name. Code
        /// that starts from a name has to search the values itself.
        /// </summary>
        private Dictionary<int, ConfigDataSheetToFilePathMapTable> m_ConfigDataSheetToFilePathMapTableData;
        private Dictionary<int, ConfigDataShipAbilityLevelInfo> m_ConfigDataShipAbilityLevelInfoData;
        private Dictionary<int, ConfigDataShipAssemblyOptimizingInfo> m_ConfigDataShipAssemblyOptimizingInfoData;
        private Dictionary<int, ConfigDataShipEnergyRecoveryInfo> m_ConfigDataShipEnergyRecoveryInfoData;
        private Dictionary<int, ConfigDataShipEquipInfo> m_ConfigDataShipEquipInfoData;
        private Dictionary<int, ConfigDataShipGrowthLineFeatsPoolInfo> m_ConfigDataShipGrowthLineFeatsPoolInfoData;
        private Dictionary<int, ConfigDataShipNamedEffectTypeInfo> m_ConfigDataShipNamedEffectTypeInfoData;
        private Dictionary<int, ConfigDataShipPreCustomTemplateInfo> m_ConfigDataShipPreCustomTemplateInfoData;
        private Dictionary<int, ConfigDataShipSuperEquipInfo> m_ConfigDataShipSuperEquipInfoData;
        private Dictionary<int, ConfigDataShipSuperEquipRunningInfo> m_ConfigDataShipSuperEquipRunningInfoData;
        private Dictionary<int, ConfigDataShipTacticalEquipInfo> m_ConfigDataShipTacticalEquipInfoData;
        /// <summary>
        /// This table, the user interface text table and the suffixed string tables further down
        /// are all separate dictionaries. Nothing here falls back from one to another when an id is
        /// missing.
        /// </summary>
        private Dictionary<int, ConfigDataStringTable> m_ConfigDataStringTableData;
        private Dictionary<int, ConfigDataSystemFunctionDescription> m_ConfigDataSystemFunctionDescriptionData;
        private Dictionary<int, ConfigDataSystemFuncTypeInfo> m_ConfigDataSystemFuncTypeInfoData;
        private Dictionary<int, ConfigDataSystemMessage> m_ConfigDataSystemMessageData;
        private Dictionary<int, ConfigDataSystemPushInfo> m_ConfigDataSystemPushInfoData;
        private Dictionary<int, ConfigDataTechInfo> m_ConfigDataTechInfoData;
        private Dictionary<int, ConfigDataTechLevelInfo> m_ConfigDataTechLevelInfoData;
        private Dictionary<int, ConfigDataTechTypeInfo> m_ConfigDataTechTypeInfoData;
        private Dictionary<int, ConfigDataTechUITypeInfo> m_ConfigDataTechUITypeInfoData;
        private Dictionary<int, ConfigDataTestBook> m_ConfigDataTestBookData;
        private Dictionary<int, ConfigDataTestNPCShipListInfo> m_ConfigDataTestNPCShipListInfoData;
        private Dictionary<int, ConfigDataTradeBuyNpcShopInfo> m_ConfigDataTradeBuyNpcShopInfoData;
        private Dictionary<int, ConfigDataTradeItemInfo> m_ConfigDataTradeItemInfoData;
        private Dictionary<int, ConfigDataTradeSaleNpcShopInfo> m_ConfigDataTradeSaleNpcShopInfoData;
        /// <summary>
        /// Interface text is looked up only by int id, and an absent id throws through the indexer.
        /// Text that may be missing from data should be read with TryGetValue so that a gap shows
        /// up as a missing string rather than an exception.
        /// </summary>
        private Dictionary<int, ConfigDataUIText> m_ConfigDataUITextData;
        private Dictionary<int, ConfigDataUserGuideGroupInfo> m_ConfigDataUserGuideGroupInfoData;
        private Dictionary<int, ConfigDataUserGuideStepInfo> m_ConfigDataUserGuideStepInfoData;
        private Dictionary<int, ConfigDataUserGuideTriggerPointInfo> m_ConfigDataUserGuideTriggerPointInfoData;
        private Dictionary<int, ConfigDataVideoSubPathToBundleTable> m_ConfigDataVideoSubPathToBundleTableData;
        private Dictionary<int, ConfigDataVitalityRewardInfo> m_ConfigDataVitalityRewardInfoData;
        private Dictionary<int, ConfigDataWeaponInfo> m_ConfigDataWeaponInfoData;
        private Dictionary<int, ConfigDataWormholePoolInfo> m_ConfigDataWormholePoolInfoData;
        private Dictionary<int, ConfigDataWormholeSepcailSceneInfo> m_ConfigDataWormholeSepcailSceneInfoData;
        private Dictionary<int, ConfigDataWormholeSolarSystemInfo> m_ConfigDataWormholeSolarSystemInfoData;
        private Dictionary<int, ConfigDataWormholeStarGateSceneInfo> m_ConfigDataWormholeStarGateSceneInfoData;
        private Dictionary<int, ConfigDataWormholeStarGroupInfo> m_ConfigDataWormholeStarGroupInfoData;
        /// <summary>
        /// These five row types are written with their full namespace because this file has no
        /// using directive for it. Apart from that they are stored and keyed the same way as the
        /// tables above, and their ids are just as independent of those tables.
        /// </summary>
        private Dictionary<int, EllaLio.ProjectX.Common.ConfigDataScene3DInfo> m_ConfigDataScene3DInfoData;
        private Dictionary<int, EllaLio.ProjectX.Common.ConfigDataSpaceSimpleObject3DInfo> m_ConfigDataSpaceSimpleObject3DInfoData;
        private Dictionary<int, EllaLio.ProjectX.Common.ConfigDataSpaceShip3DInfo> m_ConfigDataSpaceShip3DInfoData;
        private Dictionary<int, EllaLio.ProjectX.Common.ConfigDataStargate3DInfo> m_ConfigDataStargate3DInfoData;
        private Dictionary<int, EllaLio.ProjectX.Common.ConfigDataSpaceStation3DInfo> m_ConfigDataSpaceStation3DInfoData;
        /// <summary>
        /// Three sets of tables follow, each split into _CN, _EN and _TW variants held in three
        /// separate dictionaries. A lookup in one variant never reaches another, so an id present
        /// in only one variant is absent from the other two. Nothing in these fields picks a
        /// variant: whoever reads them chooses which of the three to use.
        /// </summary>
        private Dictionary<int, ConfigDataST_CN> m_ConfigDataST_CNData;
        private Dictionary<int, ConfigDataST_EN> m_ConfigDataST_ENData;
        private Dictionary<int, ConfigDataST_TW> m_ConfigDataST_TWData;
        /// <summary>
        /// This set uses the same three-variant split as the set above and is independent of it. An
        /// id in one set says nothing about whether that id exists in another set.
        /// </summary>
        private Dictionary<int, ConfigDataSST_CN> m_ConfigDataSST_CNData;
        private Dictionary<int, ConfigDataSST_EN> m_ConfigDataSST_ENData;
        private Dictionary<int, ConfigDataSST_TW> m_ConfigDataSST_TWData;
        /// <summary>
        /// This is the third set with the same _CN, _EN and _TW split. If an id is added to only
        /// one of these three dictionaries, the other two still lack it.
        /// </summary>
        private Dictionary<int, ConfigDataGDBST_CN> m_ConfigDataGDBST_CNData;
        private Dictionary<int, ConfigDataGDBST_EN> m_ConfigDataGDBST_ENData;
        private Dictionary<int, ConfigDataGDBST_TW> m_ConfigDataGDBST_TWData;
    }

}
