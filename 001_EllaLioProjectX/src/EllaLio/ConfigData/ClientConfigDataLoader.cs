/*
 * Keeps client configuration in memory as private tables, one Dictionary per record type, each
 * mapping an int key to one record of that type. Every table is built empty by its own field
 * initializer, so each one exists with Count 0 as soon as the instance is created. The tables are
 * independent instance state: nothing in these declarations links a key in one table to a key in
 * another, or fixes an order in which they must be filled. Being private, they are reachable only
 * through members of ClientConfigDataLoader.
 */
using System.Collections.Generic;
using System.IO.Compression;

namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : EllaLio.ZendaNex.Runtime.ConfigData.ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// C# runs these instance field initializers before it calls the ClientConfigDataLoaderBase
        /// constructor. This table, and each one declared after it, is therefore a non-null, empty
        /// Dictionary even while that base constructor executes. Code reached from it, including an
        /// override called virtually, can use Count or TryGetValue here without a null check and
        /// simply finds no entries.
        /// </summary>
        private Dictionary<int, ConfigDataActivityInfo> m_ConfigDataActivityInfoData = new Dictionary<int, ConfigDataActivityInfo>();
        /// <summary>
        /// Keys are plain int with the default equality comparer, so 0 and negative ids are as
        /// valid as positive ones, and the table itself enforces no range. Example: entries under
        /// -1, 0 and 42 can sit side by side, and Count then reads 3.
        /// </summary>
        private Dictionary<int, ConfigDataAgeFeatsPoolInfo> m_ConfigDataAgeFeatsPoolInfoData = new Dictionary<int, ConfigDataAgeFeatsPoolInfo>();
        /// <summary>
        /// Reading an absent id through the indexer throws KeyNotFoundException. TryGetValue
        /// instead returns false and sets its out argument to the default of ConfigDataAgeInfo.
        /// Example: on this table while still empty, TryGetValue(3, out var info) returns false,
        /// and a caller that ignores that bool carries the default value onward.
        /// </summary>
        private Dictionary<int, ConfigDataAgeInfo> m_ConfigDataAgeInfoData = new Dictionary<int, ConfigDataAgeInfo>();
        /// <summary>
        /// The AllianceIcon tables here and the GuildIcon tables further down are separate
        /// dictionaries with separate key spaces. The same int can name unrelated records in each,
        /// and nothing in these declarations ties an id in one to an id in the other.
        /// </summary>
        private Dictionary<int, ConfigDataAllianceIconBGList> m_ConfigDataAllianceIconBGListData = new Dictionary<int, ConfigDataAllianceIconBGList>();
        private Dictionary<int, ConfigDataAllianceIconPaintingList> m_ConfigDataAllianceIconPaintingListData = new Dictionary<int, ConfigDataAllianceIconPaintingList>();
        /// <summary>
        /// No capacity or comparer is passed to any constructor here, so each Dictionary starts
        /// with no buckets and grows by resizing and rehashing as entries arrive. A table that
        /// never receives entries stays at that small starting size, while a table filled with many
        /// rows pays a few resizes during the fill.
        /// </summary>
        private Dictionary<int, ConfigDataAmmoInfo> m_ConfigDataAmmoInfoData = new Dictionary<int, ConfigDataAmmoInfo>();
        /// <summary>
        /// Enumerating a Dictionary does not promise key order or insertion order. Code that walks
        /// this table, or any other here, to build a list or pick a first entry has to sort the
        /// keys itself whenever the order matters. Otherwise the result can change once entries are
        /// removed and re-added.
        /// </summary>
        private Dictionary<int, ConfigDataAuctionItemInfo> m_ConfigDataAuctionItemInfoData = new Dictionary<int, ConfigDataAuctionItemInfo>();
        /// <summary>
        /// None of these fields is readonly, so a member of this class can assign a new Dictionary
        /// to one of them. A reference to the old table that a caller kept still points at the old
        /// instance and will not see entries placed in the replacement, so holders need to re-read
        /// the field rather than cache the table.
        /// </summary>
        private Dictionary<int, ConfigDataAutoSaleItemListInfo> m_ConfigDataAutoSaleItemListInfoData = new Dictionary<int, ConfigDataAutoSaleItemListInfo>();
        /// <summary>
        /// Each field name is the record type name with m_ before it and Data after it, the
        /// Challange spelling included. Keeping that pattern when a table is added or renamed keeps
        /// each field findable from its record type and avoids two fields for one type.
        /// </summary>
        private Dictionary<int, ConfigDataBattlePassChallangeQuestAccRewardInfo> m_ConfigDataBattlePassChallangeQuestAccRewardInfoData = new Dictionary<int, ConfigDataBattlePassChallangeQuestAccRewardInfo>();
        private Dictionary<int, ConfigDataBattlePassChallangeQuestGroupInfo> m_ConfigDataBattlePassChallangeQuestGroupInfoData = new Dictionary<int, ConfigDataBattlePassChallangeQuestGroupInfo>();
        /// <summary>
        /// Level and period records live in separate tables. Where a record in one carries an id
        /// meant for the other, resolving it takes a second lookup. An id absent from the second
        /// table surfaces only at that lookup, as a false TryGetValue or a KeyNotFoundException,
        /// not when either table is filled.
        /// </summary>
        private Dictionary<int, ConfigDataBattlePassLevelInfo> m_ConfigDataBattlePassLevelInfoData = new Dictionary<int, ConfigDataBattlePassLevelInfo>();
        private Dictionary<int, ConfigDataBattlePassPeriodInfo> m_ConfigDataBattlePassPeriodInfoData = new Dictionary<int, ConfigDataBattlePassPeriodInfo>();
        /// <summary>
        /// Writing through Add with a key already present throws ArgumentException and leaves the
        /// table unchanged, while writing through the indexer replaces the earlier record. Example:
        /// setting key 7 twice with the indexer leaves Count at 1, holding the second record; the
        /// same two writes with Add stop at the second one.
        /// </summary>
        private Dictionary<int, ConfigDataBlackMarketShopItemInfo> m_ConfigDataBlackMarketShopItemInfoData = new Dictionary<int, ConfigDataBlackMarketShopItemInfo>();
        private Dictionary<int, ConfigDataBlueprintCategoryInfo> m_ConfigDataBlueprintCategoryInfoData = new Dictionary<int, ConfigDataBlueprintCategoryInfo>();
        private Dictionary<int, ConfigDataBlueprintTypeInfo> m_ConfigDataBlueprintTypeInfoData = new Dictionary<int, ConfigDataBlueprintTypeInfo>();
        private Dictionary<int, ConfigDataBranchStoryCategoryInfo> m_ConfigDataBranchStoryCategoryInfoData = new Dictionary<int, ConfigDataBranchStoryCategoryInfo>();
        private Dictionary<int, ConfigDataBranchStoryQuestExInfo> m_ConfigDataBranchStoryQuestExInfoData = new Dictionary<int, ConfigDataBranchStoryQuestExInfo>();
        private Dictionary<int, ConfigDataBranchStoryQuestListInfo> m_ConfigDataBranchStoryQuestListInfoData = new Dictionary<int, ConfigDataBranchStoryQuestListInfo>();
        /// <summary>
        /// A Dictionary supports many concurrent readers only while nothing writes to it. A write
        /// to this table at the same time as reads, or as another write on a different thread, can
        /// throw or corrupt its internal state. A table must therefore be fully filled before other
        /// threads read it, or every access must take a shared lock.
        /// </summary>
        private Dictionary<int, ConfigDataBufEffectInfo> m_ConfigDataBufEffectInfoData = new Dictionary<int, ConfigDataBufEffectInfo>();
        private Dictionary<int, ConfigDataBufInfo> m_ConfigDataBufInfoData = new Dictionary<int, ConfigDataBufInfo>();
        /// <summary>
        /// Remove on an id that is not present returns false and does not throw, so code that drops
        /// entries from this table can treat a false result as already gone. Count falls by one
        /// only when Remove returns true.
        /// </summary>
        private Dictionary<int, ConfigDataCameraShakeLevelConfig> m_ConfigDataCameraShakeLevelConfigData = new Dictionary<int, ConfigDataCameraShakeLevelConfig>();
        private Dictionary<int, ConfigDataCameraShakeSourceTypeInfo> m_ConfigDataCameraShakeSourceTypeInfoData = new Dictionary<int, ConfigDataCameraShakeSourceTypeInfo>();
        private Dictionary<int, ConfigDataChapterBranchQuestInfo> m_ConfigDataChapterBranchQuestInfoData = new Dictionary<int, ConfigDataChapterBranchQuestInfo>();
        private Dictionary<int, ConfigDataCharChipInfo> m_ConfigDataCharChipInfoData = new Dictionary<int, ConfigDataCharChipInfo>();
        private Dictionary<int, ConfigDataCharChipRandomBufPoolInfo> m_ConfigDataCharChipRandomBufPoolInfoData = new Dictionary<int, ConfigDataCharChipRandomBufPoolInfo>();
        private Dictionary<int, ConfigDataCharChipSlotInfo> m_ConfigDataCharChipSlotInfoData = new Dictionary<int, ConfigDataCharChipSlotInfo>();
        private Dictionary<int, ConfigDataCharChipSuitInfo> m_ConfigDataCharChipSuitInfoData = new Dictionary<int, ConfigDataCharChipSuitInfo>();
        /// <summary>
        /// ContainsKey followed by the indexer hashes the key twice, while TryGetValue does the
        /// same check and fetch with one lookup. Example: for key 10 on this table, TryGetValue(10,
        /// out var level) answers both whether key 10 exists and what it holds.
        /// </summary>
        private Dictionary<int, ConfigDataCharLevelInfo> m_ConfigDataCharLevelInfoData = new Dictionary<int, ConfigDataCharLevelInfo>();
        private Dictionary<int, ConfigDataCharProfessionInfo> m_ConfigDataCharProfessionInfoData = new Dictionary<int, ConfigDataCharProfessionInfo>();
        private Dictionary<int, ConfigDataCharRangeInfo> m_ConfigDataCharRangeInfoData = new Dictionary<int, ConfigDataCharRangeInfo>();
        private Dictionary<int, ConfigDataCommonFuncNpcTalkerSelectInfo> m_ConfigDataCommonFuncNpcTalkerSelectInfoData = new Dictionary<int, ConfigDataCommonFuncNpcTalkerSelectInfo>();
        /// <summary>
        /// An empty table and a table whose entries were all removed look the same from outside:
        /// Count is 0 and every lookup misses. Code that must tell a never-filled table from a
        /// filled but empty one cannot read that from this Dictionary alone.
        /// </summary>
        private Dictionary<int, ConfigDataConfigableConst> m_ConfigDataConfigableConstData = new Dictionary<int, ConfigDataConfigableConst>();
        /// <summary>
        /// This table stores whatever int keys it is given. Nothing in the Dictionary compares
        /// those keys against any range, including ranges that records in this table might
        /// describe, so any such rule has to be checked by the code that reads these records.
        /// </summary>
        private Dictionary<int, ConfigDataConfigIDRangeInfo> m_ConfigDataConfigIDRangeInfoData = new Dictionary<int, ConfigDataConfigIDRangeInfo>();
        private Dictionary<int, ConfigDataConstellationFeatsPoolInfo> m_ConfigDataConstellationFeatsPoolInfoData = new Dictionary<int, ConfigDataConstellationFeatsPoolInfo>();
        private Dictionary<int, ConfigDataConstellationInfo> m_ConfigDataConstellationInfoData = new Dictionary<int, ConfigDataConstellationInfo>();
        private Dictionary<int, ConfigDataCrackBoxInfo> m_ConfigDataCrackBoxInfoData = new Dictionary<int, ConfigDataCrackBoxInfo>();
        private Dictionary<int, ConfigDataCriminalLevelInfo> m_ConfigDataCriminalLevelInfoData = new Dictionary<int, ConfigDataCriminalLevelInfo>();
        /// <summary>
        /// If ConfigDataCurrencyInfo is a reference type, the Dictionary accepts null as a stored
        /// value. A TryGetValue that returns true then does not by itself guarantee a usable
        /// record; the bool only says the key is present.
        /// </summary>
        private Dictionary<int, ConfigDataCurrencyInfo> m_ConfigDataCurrencyInfoData = new Dictionary<int, ConfigDataCurrencyInfo>();
        private Dictionary<int, ConfigDataCutInfo> m_ConfigDataCutInfoData = new Dictionary<int, ConfigDataCutInfo>();
        private Dictionary<int, ConfigDataCutTextInfo> m_ConfigDataCutTextInfoData = new Dictionary<int, ConfigDataCutTextInfo>();
        private Dictionary<int, ConfigDataDamageResistInfo> m_ConfigDataDamageResistInfoData = new Dictionary<int, ConfigDataDamageResistInfo>();
        private Dictionary<int, ConfigDataDelegateFightSignalPoolInfo> m_ConfigDataDelegateFightSignalPoolInfoData = new Dictionary<int, ConfigDataDelegateFightSignalPoolInfo>();
        private Dictionary<int, ConfigDataDelegateMineralSignalDifficultInfo> m_ConfigDataDelegateMineralSignalDifficultInfoData = new Dictionary<int, ConfigDataDelegateMineralSignalDifficultInfo>();
        private Dictionary<int, ConfigDataDelegateSignalLevelLimit> m_ConfigDataDelegateSignalLevelLimitData = new Dictionary<int, ConfigDataDelegateSignalLevelLimit>();
        private Dictionary<int, ConfigDataDelegateTransportSignalDifficultInfo> m_ConfigDataDelegateTransportSignalDifficultInfoData = new Dictionary<int, ConfigDataDelegateTransportSignalDifficultInfo>();
        /// <summary>
        /// Adding a new key to this table while its Keys, Values or entries are being enumerated
        /// makes the enumerator throw InvalidOperationException on its next step. Additions found
        /// while walking a table need to be collected first and applied after the loop ends.
        /// </summary>
        private Dictionary<int, ConfigDataDevelopmentFilterInfo> m_ConfigDataDevelopmentFilterInfoData = new Dictionary<int, ConfigDataDevelopmentFilterInfo>();
        private Dictionary<int, ConfigDataDevelopmentNodeDescInfo> m_ConfigDataDevelopmentNodeDescInfoData = new Dictionary<int, ConfigDataDevelopmentNodeDescInfo>();
        private Dictionary<int, ConfigDataDevelopmentProjectInfo> m_ConfigDataDevelopmentProjectInfoData = new Dictionary<int, ConfigDataDevelopmentProjectInfo>();
        /// <summary>
        /// Keys and Values are live views over the table rather than snapshots, so a key added
        /// after Keys was taken shows up the next time that collection is enumerated. Copying them
        /// into a list is the way to hold a fixed set.
        /// </summary>
        private Dictionary<int, ConfigDataDeviceSetting> m_ConfigDataDeviceSettingData = new Dictionary<int, ConfigDataDeviceSetting>();
        private Dictionary<int, ConfigDataDeviceSystemInfo> m_ConfigDataDeviceSystemInfoData = new Dictionary<int, ConfigDataDeviceSystemInfo>();
        private Dictionary<int, ConfigDataDialogInfo> m_ConfigDataDialogInfoData = new Dictionary<int, ConfigDataDialogInfo>();
        private Dictionary<int, ConfigDataDrivingLicenseInfo> m_ConfigDataDrivingLicenseInfoData = new Dictionary<int, ConfigDataDrivingLicenseInfo>();
        private Dictionary<int, ConfigDataDroneInfo> m_ConfigDataDroneInfoData = new Dictionary<int, ConfigDataDroneInfo>();
        private Dictionary<int, ConfigDataDynamicSceneLocationInfo> m_ConfigDataDynamicSceneLocationInfoData = new Dictionary<int, ConfigDataDynamicSceneLocationInfo>();
        private Dictionary<int, ConfigDataElecDamageResistInfo> m_ConfigDataElecDamageResistInfoData = new Dictionary<int, ConfigDataElecDamageResistInfo>();
        private Dictionary<int, ConfigDataEquipCategoryInfo> m_ConfigDataEquipCategoryInfoData = new Dictionary<int, ConfigDataEquipCategoryInfo>();
        private Dictionary<int, ConfigDataEquipEffectVirtualBufInfo> m_ConfigDataEquipEffectVirtualBufInfoData = new Dictionary<int, ConfigDataEquipEffectVirtualBufInfo>();
        private Dictionary<int, ConfigDataEquipLaunchLimitInfo> m_ConfigDataEquipLaunchLimitInfoData = new Dictionary<int, ConfigDataEquipLaunchLimitInfo>();
        private Dictionary<int, ConfigDataEquipLimitInfo> m_ConfigDataEquipLimitInfoData = new Dictionary<int, ConfigDataEquipLimitInfo>();
        private Dictionary<int, ConfigDataEquipShipLimitInfo> m_ConfigDataEquipShipLimitInfoData = new Dictionary<int, ConfigDataEquipShipLimitInfo>();
        /// <summary>
        /// Clear empties this table but keeps the buckets it had grown, so refilling it with about
        /// the same number of entries needs no further resizing. Assigning a new Dictionary instead
        /// lets the old storage be collected once nothing else refers to it.
        /// </summary>
        private Dictionary<int, ConfigDataErrorCodeTip> m_ConfigDataErrorCodeTipData = new Dictionary<int, ConfigDataErrorCodeTip>();
        private Dictionary<int, ConfigDataExploreTicketInfo> m_ConfigDataExploreTicketInfoData = new Dictionary<int, ConfigDataExploreTicketInfo>();
        private Dictionary<int, ConfigDataFactionCreditLevelInfo> m_ConfigDataFactionCreditLevelInfoData = new Dictionary<int, ConfigDataFactionCreditLevelInfo>();
        private Dictionary<int, ConfigDataFactionCreditLevelRewardInfo> m_ConfigDataFactionCreditLevelRewardInfoData = new Dictionary<int, ConfigDataFactionCreditLevelRewardInfo>();
        private Dictionary<int, ConfigDataFactionCreditModifyRelativeInfo> m_ConfigDataFactionCreditModifyRelativeInfoData = new Dictionary<int, ConfigDataFactionCreditModifyRelativeInfo>();
        private Dictionary<int, ConfigDataFactionCreditNpcInfo> m_ConfigDataFactionCreditNpcInfoData = new Dictionary<int, ConfigDataFactionCreditNpcInfo>();
        private Dictionary<int, ConfigDataFactionCreditQuestWeeklyRewardInfo> m_ConfigDataFactionCreditQuestWeeklyRewardInfoData = new Dictionary<int, ConfigDataFactionCreditQuestWeeklyRewardInfo>();
        private Dictionary<int, ConfigDataFactionCreditQuestWeeklyRewardLevelInfo> m_ConfigDataFactionCreditQuestWeeklyRewardLevelInfoData = new Dictionary<int, ConfigDataFactionCreditQuestWeeklyRewardLevelInfo>();
        /// <summary>
        /// FactionInfo and the FactionCredit tables above it are declared as unrelated
        /// dictionaries. Deleting or re-keying a record here leaves any id elsewhere that names it
        /// unchanged, so a lookup from one table into another can start missing without any error
        /// when the tables are filled.
        /// </summary>
        private Dictionary<int, ConfigDataFactionInfo> m_ConfigDataFactionInfoData = new Dictionary<int, ConfigDataFactionInfo>();
        private Dictionary<int, ConfigDataFlagShipEquipRelativeInfo> m_ConfigDataFlagShipEquipRelativeInfoData = new Dictionary<int, ConfigDataFlagShipEquipRelativeInfo>();
        /// <summary>
        /// The field name ends in DataData because its record type already ends in Data and the
        /// naming pattern adds Data again. It is one table like the others and differs in nothing
        /// else.
        /// </summary>
        private Dictionary<int, ConfigDataFlagShipRelativeData> m_ConfigDataFlagShipRelativeDataData = new Dictionary<int, ConfigDataFlagShipRelativeData>();
        private Dictionary<int, ConfigDataFlagShipWeaponRelativeInfo> m_ConfigDataFlagShipWeaponRelativeInfoData = new Dictionary<int, ConfigDataFlagShipWeaponRelativeInfo>();
        private Dictionary<int, ConfigDataFleetFormationInfo> m_ConfigDataFleetFormationInfoData = new Dictionary<int, ConfigDataFleetFormationInfo>();
        private Dictionary<int, ConfigDataFleetPositionInfo> m_ConfigDataFleetPositionInfoData = new Dictionary<int, ConfigDataFleetPositionInfo>();
        private Dictionary<int, ConfigDataFreeSignalLevelLimit> m_ConfigDataFreeSignalLevelLimitData = new Dictionary<int, ConfigDataFreeSignalLevelLimit>();
        /// <summary>
        /// The tables with GE at the start of their record type names sit here in name order, mixed
        /// with GenderFeatsPoolInfo. They are ordinary int-keyed dictionaries like the rest, and
        /// being declared together gives them no shared state and no lookup order.
        /// </summary>
        private Dictionary<int, ConfigDataGEBrushInfo> m_ConfigDataGEBrushInfoData = new Dictionary<int, ConfigDataGEBrushInfo>();
        private Dictionary<int, ConfigDataGEConfigableConst> m_ConfigDataGEConfigableConstData = new Dictionary<int, ConfigDataGEConfigableConst>();
        private Dictionary<int, ConfigDataGEFaction_StarGateTemplateMapInfo> m_ConfigDataGEFaction_StarGateTemplateMapInfoData = new Dictionary<int, ConfigDataGEFaction_StarGateTemplateMapInfo>();
        private Dictionary<int, ConfigDataGEFaction_StationTemplateMapInfo> m_ConfigDataGEFaction_StationTemplateMapInfoData = new Dictionary<int, ConfigDataGEFaction_StationTemplateMapInfo>();
        private Dictionary<int, ConfigDataGEGrayColorToSolarSystemTemplateMapInfo> m_ConfigDataGEGrayColorToSolarSystemTemplateMapInfoData = new Dictionary<int, ConfigDataGEGrayColorToSolarSystemTemplateMapInfo>();
        private Dictionary<int, ConfigDataGEMoonCountDataInfo> m_ConfigDataGEMoonCountDataInfoData = new Dictionary<int, ConfigDataGEMoonCountDataInfo>();
        private Dictionary<int, ConfigDataGEMoonResInfo> m_ConfigDataGEMoonResInfoData = new Dictionary<int, ConfigDataGEMoonResInfo>();
        private Dictionary<int, ConfigDataGenderFeatsPoolInfo> m_ConfigDataGenderFeatsPoolInfoData = new Dictionary<int, ConfigDataGenderFeatsPoolInfo>();
        private Dictionary<int, ConfigDataGEOtherResPathDataInfo> m_ConfigDataGEOtherResPathDataInfoData = new Dictionary<int, ConfigDataGEOtherResPathDataInfo>();
        private Dictionary<int, ConfigDataGEPlanetDataInfo> m_ConfigDataGEPlanetDataInfoData = new Dictionary<int, ConfigDataGEPlanetDataInfo>();
        private Dictionary<int, ConfigDataGEResPathDataInfo> m_ConfigDataGEResPathDataInfoData = new Dictionary<int, ConfigDataGEResPathDataInfo>();
        private Dictionary<int, ConfigDataGERockyPlanetTemperatureInfo> m_ConfigDataGERockyPlanetTemperatureInfoData = new Dictionary<int, ConfigDataGERockyPlanetTemperatureInfo>();
        private Dictionary<int, ConfigDataGESolarSystemBGMusicInfo> m_ConfigDataGESolarSystemBGMusicInfoData = new Dictionary<int, ConfigDataGESolarSystemBGMusicInfo>();
        private Dictionary<int, ConfigDataGESolarSystemNameInfo> m_ConfigDataGESolarSystemNameInfoData = new Dictionary<int, ConfigDataGESolarSystemNameInfo>();
        /// <summary>
        /// An int key hashes to its own value, so lookups in this table cost about the same whether
        /// ids are dense, like 1, 2, 3, or sparse, like 1000 and 50000. Only the number of entries,
        /// not the spread of the ids, sets the memory the table holds.
        /// </summary>
        private Dictionary<int, ConfigDataGESolarSystemStarGateCountWeight> m_ConfigDataGESolarSystemStarGateCountWeightData = new Dictionary<int, ConfigDataGESolarSystemStarGateCountWeight>();
        private Dictionary<int, ConfigDataGESolarSystemTemplateInfo> m_ConfigDataGESolarSystemTemplateInfoData = new Dictionary<int, ConfigDataGESolarSystemTemplateInfo>();
        private Dictionary<int, ConfigDataGESpectrumDataInfo> m_ConfigDataGESpectrumDataInfoData = new Dictionary<int, ConfigDataGESpectrumDataInfo>();
        private Dictionary<int, ConfigDataGEStarfieldColorBlockTemplateInfo> m_ConfigDataGEStarfieldColorBlockTemplateInfoData = new Dictionary<int, ConfigDataGEStarfieldColorBlockTemplateInfo>();
        private Dictionary<int, ConfigDataGEStarGroupNameInfo> m_ConfigDataGEStarGroupNameInfoData = new Dictionary<int, ConfigDataGEStarGroupNameInfo>();
        private Dictionary<int, ConfigDataGEStarResInfo> m_ConfigDataGEStarResInfoData = new Dictionary<int, ConfigDataGEStarResInfo>();
        /// <summary>
        /// GEStringTable and StringTable further down are two distinct dictionaries, so text looked
        /// up by id must go to the right one. The same int in each can hold different records, and
        /// a miss in one is not answered by the other.
        /// </summary>
        private Dictionary<int, ConfigDataGEStringTable> m_ConfigDataGEStringTableData = new Dictionary<int, ConfigDataGEStringTable>();
        private Dictionary<int, ConfigDataGESubSpectrumDataInfo> m_ConfigDataGESubSpectrumDataInfoData = new Dictionary<int, ConfigDataGESubSpectrumDataInfo>();
        private Dictionary<int, ConfigDataGiftCDKeyInfo> m_ConfigDataGiftCDKeyInfoData = new Dictionary<int, ConfigDataGiftCDKeyInfo>();
        private Dictionary<int, ConfigDataGiftPackageFeatureInfo> m_ConfigDataGiftPackageFeatureInfoData = new Dictionary<int, ConfigDataGiftPackageFeatureInfo>();
        private Dictionary<int, ConfigDataGiftPackageInfo> m_ConfigDataGiftPackageInfoData = new Dictionary<int, ConfigDataGiftPackageInfo>();
        private Dictionary<int, ConfigDataGiftPackageTriggerInfo> m_ConfigDataGiftPackageTriggerInfoData = new Dictionary<int, ConfigDataGiftPackageTriggerInfo>();
        /// <summary>
        /// Every table here has the same shape, Dictionary&lt;int, T&gt; with a single record type.
        /// A generic helper written over Dictionary&lt;int, T&gt; therefore works on any of them
        /// without a cast, provided its type argument matches the record type of the field passed
        /// in.
        /// </summary>
        private Dictionary<int, ConfigDataGMInfoList> m_ConfigDataGMInfoListData = new Dictionary<int, ConfigDataGMInfoList>();
        private Dictionary<int, ConfigDataGrandFactionFeatsPoolInfo> m_ConfigDataGrandFactionFeatsPoolInfoData = new Dictionary<int, ConfigDataGrandFactionFeatsPoolInfo>();
        private Dictionary<int, ConfigDataGrandFactionInfo> m_ConfigDataGrandFactionInfoData = new Dictionary<int, ConfigDataGrandFactionInfo>();
        private Dictionary<int, ConfigDataGuildActionAdditionRewardInfo> m_ConfigDataGuildActionAdditionRewardInfoData = new Dictionary<int, ConfigDataGuildActionAdditionRewardInfo>();
        private Dictionary<int, ConfigDataGuildActionAdditionRewardListInfo> m_ConfigDataGuildActionAdditionRewardListInfoData = new Dictionary<int, ConfigDataGuildActionAdditionRewardListInfo>();
        private Dictionary<int, ConfigDataGuildActionInfo> m_ConfigDataGuildActionInfoData = new Dictionary<int, ConfigDataGuildActionInfo>();
        private Dictionary<int, ConfigDataGuildAllianceLanguageTypeInfo> m_ConfigDataGuildAllianceLanguageTypeInfoData = new Dictionary<int, ConfigDataGuildAllianceLanguageTypeInfo>();
        private Dictionary<int, ConfigDataGuildBenefitsConfigInfo> m_ConfigDataGuildBenefitsConfigInfoData = new Dictionary<int, ConfigDataGuildBenefitsConfigInfo>();
        /// <summary>
        /// GuildBuildingInfo and GuildBuildingLevelDetailInfo keep their rows apart, each row under
        /// its own int key. Nothing in a key links a detail row to a building, so the association
        /// has to come from the record contents.
        /// </summary>
        private Dictionary<int, ConfigDataGuildBuildingInfo> m_ConfigDataGuildBuildingInfoData = new Dictionary<int, ConfigDataGuildBuildingInfo>();
        private Dictionary<int, ConfigDataGuildBuildingLevelDetailInfo> m_ConfigDataGuildBuildingLevelDetailInfoData = new Dictionary<int, ConfigDataGuildBuildingLevelDetailInfo>();
        private Dictionary<int, ConfigDataGuildCurrencyLogTypeInfo> m_ConfigDataGuildCurrencyLogTypeInfoData = new Dictionary<int, ConfigDataGuildCurrencyLogTypeInfo>();
        private Dictionary<int, ConfigDataGuildEvaluateScoreInfo> m_ConfigDataGuildEvaluateScoreInfoData = new Dictionary<int, ConfigDataGuildEvaluateScoreInfo>();
        private Dictionary<int, ConfigDataGuildFlagShipOptLogInfo> m_ConfigDataGuildFlagShipOptLogInfoData = new Dictionary<int, ConfigDataGuildFlagShipOptLogInfo>();
        private Dictionary<int, ConfigDataGuildIconBGColorList> m_ConfigDataGuildIconBGColorListData = new Dictionary<int, ConfigDataGuildIconBGColorList>();
        private Dictionary<int, ConfigDataGuildIconBGList> m_ConfigDataGuildIconBGListData = new Dictionary<int, ConfigDataGuildIconBGList>();
        private Dictionary<int, ConfigDataGuildIconPaintingColorList> m_ConfigDataGuildIconPaintingColorListData = new Dictionary<int, ConfigDataGuildIconPaintingColorList>();
        private Dictionary<int, ConfigDataGuildIconPaintingList> m_ConfigDataGuildIconPaintingListData = new Dictionary<int, ConfigDataGuildIconPaintingList>();
        private Dictionary<int, ConfigDataGuildJobInfo> m_ConfigDataGuildJobInfoData = new Dictionary<int, ConfigDataGuildJobInfo>();
        private Dictionary<int, ConfigDataGuildMineralExtraInfo> m_ConfigDataGuildMineralExtraInfoData = new Dictionary<int, ConfigDataGuildMineralExtraInfo>();
        private Dictionary<int, ConfigDataGuildMiningAreaLevelDetailInfo> m_ConfigDataGuildMiningAreaLevelDetailInfoData = new Dictionary<int, ConfigDataGuildMiningAreaLevelDetailInfo>();
        private Dictionary<int, ConfigDataGuildMomentsSubType> m_ConfigDataGuildMomentsSubTypeData = new Dictionary<int, ConfigDataGuildMomentsSubType>();
        private Dictionary<int, ConfigDataGuildMomentsTypeInfo> m_ConfigDataGuildMomentsTypeInfoData = new Dictionary<int, ConfigDataGuildMomentsTypeInfo>();
        private Dictionary<int, ConfigDataGuildPermissionInfo> m_ConfigDataGuildPermissionInfoData = new Dictionary<int, ConfigDataGuildPermissionInfo>();
        private Dictionary<int, ConfigDataGuildProduceCategoryInfo> m_ConfigDataGuildProduceCategoryInfoData = new Dictionary<int, ConfigDataGuildProduceCategoryInfo>();
        private Dictionary<int, ConfigDataGuildProduceTempleteInfo> m_ConfigDataGuildProduceTempleteInfoData = new Dictionary<int, ConfigDataGuildProduceTempleteInfo>();
        private Dictionary<int, ConfigDataGuildProduceTypeInfo> m_ConfigDataGuildProduceTypeInfoData = new Dictionary<int, ConfigDataGuildProduceTypeInfo>();
        private Dictionary<int, ConfigDataGuildPropertiesInfo> m_ConfigDataGuildPropertiesInfoData = new Dictionary<int, ConfigDataGuildPropertiesInfo>();
        /// <summary>
        /// Swapping in a different record type means changing both the field's declared type and
        /// the type in its initializer, since this declaration names the type twice. Any member
        /// that reads the field then has to expect the new record type.
        /// </summary>
        private Dictionary<int, ConfigDataGuildSentryTargetTrackingLevelInfo> m_ConfigDataGuildSentryTargetTrackingLevelInfoData = new Dictionary<int, ConfigDataGuildSentryTargetTrackingLevelInfo>();
        private Dictionary<int, ConfigDataGuildSentryTrackingSceneQuantity> m_ConfigDataGuildSentryTrackingSceneQuantityData = new Dictionary<int, ConfigDataGuildSentryTrackingSceneQuantity>();
        private Dictionary<int, ConfigDataGuildTradeItemInfo> m_ConfigDataGuildTradeItemInfoData = new Dictionary<int, ConfigDataGuildTradeItemInfo>();
        private Dictionary<int, ConfigDataGuildTradePortLevelDetailInfo> m_ConfigDataGuildTradePortLevelDetailInfoData = new Dictionary<int, ConfigDataGuildTradePortLevelDetailInfo>();
        private Dictionary<int, ConfigDataHangerUnlockInfo> m_ConfigDataHangerUnlockInfoData = new Dictionary<int, ConfigDataHangerUnlockInfo>();
        private Dictionary<int, ConfigDataHelloDailog4FuncNpc> m_ConfigDataHelloDailog4FuncNpcData = new Dictionary<int, ConfigDataHelloDailog4FuncNpc>();
        private Dictionary<int, ConfigDataHelloDailog4Npc> m_ConfigDataHelloDailog4NpcData = new Dictionary<int, ConfigDataHelloDailog4Npc>();
        private Dictionary<int, ConfigDataHireCaptainHelloDailog> m_ConfigDataHireCaptainHelloDailogData = new Dictionary<int, ConfigDataHireCaptainHelloDailog>();
        private Dictionary<int, ConfigDataHiredCaptainSubRankInfo> m_ConfigDataHiredCaptainSubRankInfoData = new Dictionary<int, ConfigDataHiredCaptainSubRankInfo>();
        private Dictionary<int, ConfigDataIncCriminalLevelInfo> m_ConfigDataIncCriminalLevelInfoData = new Dictionary<int, ConfigDataIncCriminalLevelInfo>();
        private Dictionary<int, ConfigDataInfectInfo> m_ConfigDataInfectInfoData = new Dictionary<int, ConfigDataInfectInfo>();
        private Dictionary<int, ConfigDataInputTypeInfo> m_ConfigDataInputTypeInfoData = new Dictionary<int, ConfigDataInputTypeInfo>();
        private Dictionary<int, ConfigDataIslandStarGroupInfo> m_ConfigDataIslandStarGroupInfoData = new Dictionary<int, ConfigDataIslandStarGroupInfo>();
        private Dictionary<int, ConfigDataIslandTypeInfo> m_ConfigDataIslandTypeInfoData = new Dictionary<int, ConfigDataIslandTypeInfo>();
        /// <summary>
        /// A table read by a key taken from another record shows a missing or mistyped id only at
        /// lookup time. The Dictionary cannot check such ids as entries are stored, because it
        /// never sees the records that point at them.
        /// </summary>
        private Dictionary<int, ConfigDataItemDropInfo> m_ConfigDataItemDropInfoData = new Dictionary<int, ConfigDataItemDropInfo>();
        private Dictionary<int, ConfigDataItemObtainSourceTypeInfo> m_ConfigDataItemObtainSourceTypeInfoData = new Dictionary<int, ConfigDataItemObtainSourceTypeInfo>();
        private Dictionary<int, ConfigDataLanguageInfo> m_ConfigDataLanguageInfoData = new Dictionary<int, ConfigDataLanguageInfo>();
        private Dictionary<int, ConfigDataLaserDamageInfo> m_ConfigDataLaserDamageInfoData = new Dictionary<int, ConfigDataLaserDamageInfo>();
        private Dictionary<int, ConfigDataLastNameFeatsPoolInfo> m_ConfigDataLastNameFeatsPoolInfoData = new Dictionary<int, ConfigDataLastNameFeatsPoolInfo>();
        private Dictionary<int, ConfigDataLogicalSoundResTable> m_ConfigDataLogicalSoundResTableData = new Dictionary<int, ConfigDataLogicalSoundResTable>();
        private Dictionary<int, ConfigDataMineralTypeInfo> m_ConfigDataMineralTypeInfoData = new Dictionary<int, ConfigDataMineralTypeInfo>();
        private Dictionary<int, ConfigDataMissileInfo> m_ConfigDataMissileInfoData = new Dictionary<int, ConfigDataMissileInfo>();
        private Dictionary<int, ConfigDataMonthlyCardInfo> m_ConfigDataMonthlyCardInfoData = new Dictionary<int, ConfigDataMonthlyCardInfo>();
        private Dictionary<int, ConfigDataMonthlyCardPriviledgeTypeInfo> m_ConfigDataMonthlyCardPriviledgeTypeInfoData = new Dictionary<int, ConfigDataMonthlyCardPriviledgeTypeInfo>();
        private Dictionary<int, ConfigDataNormalItemInfo> m_ConfigDataNormalItemInfoData = new Dictionary<int, ConfigDataNormalItemInfo>();
        private Dictionary<int, ConfigDataNpcCaptainFeatsBookInfo> m_ConfigDataNpcCaptainFeatsBookInfoData = new Dictionary<int, ConfigDataNpcCaptainFeatsBookInfo>();
        private Dictionary<int, ConfigDataNpcCaptainFeatsInfo> m_ConfigDataNpcCaptainFeatsInfoData = new Dictionary<int, ConfigDataNpcCaptainFeatsInfo>();
        private Dictionary<int, ConfigDataNpcCaptainFeatsLevelInfo> m_ConfigDataNpcCaptainFeatsLevelInfoData = new Dictionary<int, ConfigDataNpcCaptainFeatsLevelInfo>();
        private Dictionary<int, ConfigDataNpcCaptainGrowthInfo> m_ConfigDataNpcCaptainGrowthInfoData = new Dictionary<int, ConfigDataNpcCaptainGrowthInfo>();
        private Dictionary<int, ConfigDataNpcCaptainLevelInfo> m_ConfigDataNpcCaptainLevelInfoData = new Dictionary<int, ConfigDataNpcCaptainLevelInfo>();
        private Dictionary<int, ConfigDataNpcCaptainShipCompInfo> m_ConfigDataNpcCaptainShipCompInfoData = new Dictionary<int, ConfigDataNpcCaptainShipCompInfo>();
        private Dictionary<int, ConfigDataNpcCaptainShipGrowthInfo> m_ConfigDataNpcCaptainShipGrowthInfoData = new Dictionary<int, ConfigDataNpcCaptainShipGrowthInfo>();
        private Dictionary<int, ConfigDataNpcCaptainShipGrowthLineInfo> m_ConfigDataNpcCaptainShipGrowthLineInfoData = new Dictionary<int, ConfigDataNpcCaptainShipGrowthLineInfo>();
        private Dictionary<int, ConfigDataNpcCaptainShipInfo> m_ConfigDataNpcCaptainShipInfoData = new Dictionary<int, ConfigDataNpcCaptainShipInfo>();
        private Dictionary<int, ConfigDataNpcChatGroupInfo> m_ConfigDataNpcChatGroupInfoData = new Dictionary<int, ConfigDataNpcChatGroupInfo>();
        private Dictionary<int, ConfigDataNpcFirstNamePool> m_ConfigDataNpcFirstNamePoolData = new Dictionary<int, ConfigDataNpcFirstNamePool>();
        private Dictionary<int, ConfigDataNpcGuildInfo> m_ConfigDataNpcGuildInfoData = new Dictionary<int, ConfigDataNpcGuildInfo>();
        private Dictionary<int, ConfigDataNpcInteractionTemplate> m_ConfigDataNpcInteractionTemplateData = new Dictionary<int, ConfigDataNpcInteractionTemplate>();
        private Dictionary<int, ConfigDataNpcInvadeAllianceName> m_ConfigDataNpcInvadeAllianceNameData = new Dictionary<int, ConfigDataNpcInvadeAllianceName>();
        private Dictionary<int, ConfigDataNpcInvadeTemplateInfo> m_ConfigDataNpcInvadeTemplateInfoData = new Dictionary<int, ConfigDataNpcInvadeTemplateInfo>();
        private Dictionary<int, ConfigDataNpcLastNamePool> m_ConfigDataNpcLastNamePoolData = new Dictionary<int, ConfigDataNpcLastNamePool>();
        /// <summary>
        /// The seven NpcMonster tables from here to NpcMonsterTeamRandomPool are separate
        /// dictionaries. If a list record such as LevelBufListInfo names ids in LevelBufInfo,
        /// nothing here keeps those ids present in the second table.
        /// </summary>
        private Dictionary<int, ConfigDataNpcMonsterInfo> m_ConfigDataNpcMonsterInfoData = new Dictionary<int, ConfigDataNpcMonsterInfo>();
        private Dictionary<int, ConfigDataNpcMonsterLevelBufInfo> m_ConfigDataNpcMonsterLevelBufInfoData = new Dictionary<int, ConfigDataNpcMonsterLevelBufInfo>();
        private Dictionary<int, ConfigDataNpcMonsterLevelBufListInfo> m_ConfigDataNpcMonsterLevelBufListInfoData = new Dictionary<int, ConfigDataNpcMonsterLevelBufListInfo>();
        private Dictionary<int, ConfigDataNpcMonsterLevelDropInfo> m_ConfigDataNpcMonsterLevelDropInfoData = new Dictionary<int, ConfigDataNpcMonsterLevelDropInfo>();
        private Dictionary<int, ConfigDataNpcMonsterLevelDropListInfo> m_ConfigDataNpcMonsterLevelDropListInfoData = new Dictionary<int, ConfigDataNpcMonsterLevelDropListInfo>();
        private Dictionary<int, ConfigDataNpcMonsterTeamInfo> m_ConfigDataNpcMonsterTeamInfoData = new Dictionary<int, ConfigDataNpcMonsterTeamInfo>();
        private Dictionary<int, ConfigDataNpcMonsterTeamRandomPool> m_ConfigDataNpcMonsterTeamRandomPoolData = new Dictionary<int, ConfigDataNpcMonsterTeamRandomPool>();
        private Dictionary<int, ConfigDataNpcScriptDailogInfo> m_ConfigDataNpcScriptDailogInfoData = new Dictionary<int, ConfigDataNpcScriptDailogInfo>();
        private Dictionary<int, ConfigDataNpcScriptParamInfo> m_ConfigDataNpcScriptParamInfoData = new Dictionary<int, ConfigDataNpcScriptParamInfo>();
        private Dictionary<int, ConfigDataNpcShipAIInfo> m_ConfigDataNpcShipAIInfoData = new Dictionary<int, ConfigDataNpcShipAIInfo>();
        /// <summary>
        /// Each field holds its table by reference, so handing one of these dictionaries out of the
        /// class lets the receiver add, replace or remove entries in the loader's own table.
        /// Passing it out as IReadOnlyDictionary narrows the calls the receiver can make but does
        /// not copy the entries.
        /// </summary>
        private Dictionary<int, ConfigDataNpcShipInfo> m_ConfigDataNpcShipInfoData = new Dictionary<int, ConfigDataNpcShipInfo>();
        private Dictionary<int, ConfigDataNpcShipTemplateInfo> m_ConfigDataNpcShipTemplateInfoData = new Dictionary<int, ConfigDataNpcShipTemplateInfo>();
        private Dictionary<int, ConfigDataNpcShopItemCategoryInfo> m_ConfigDataNpcShopItemCategoryInfoData = new Dictionary<int, ConfigDataNpcShopItemCategoryInfo>();
        private Dictionary<int, ConfigDataNpcShopItemInfo> m_ConfigDataNpcShopItemInfoData = new Dictionary<int, ConfigDataNpcShopItemInfo>();
        private Dictionary<int, ConfigDataNpcShopItemListInfo> m_ConfigDataNpcShopItemListInfoData = new Dictionary<int, ConfigDataNpcShopItemListInfo>();
        private Dictionary<int, ConfigDataNpcShopItemSaleCountInfo> m_ConfigDataNpcShopItemSaleCountInfoData = new Dictionary<int, ConfigDataNpcShopItemSaleCountInfo>();
        private Dictionary<int, ConfigDataNpcShopItemTypeInfo> m_ConfigDataNpcShopItemTypeInfoData = new Dictionary<int, ConfigDataNpcShopItemTypeInfo>();
        private Dictionary<int, ConfigDataNpcTalkerInfo> m_ConfigDataNpcTalkerInfoData = new Dictionary<int, ConfigDataNpcTalkerInfo>();
        private Dictionary<int, ConfigDataNpcTalkerResInfo> m_ConfigDataNpcTalkerResInfoData = new Dictionary<int, ConfigDataNpcTalkerResInfo>();
        private Dictionary<int, ConfigDataNpcTalkerTemplateInfo> m_ConfigDataNpcTalkerTemplateInfoData = new Dictionary<int, ConfigDataNpcTalkerTemplateInfo>();
        /// <summary>
        /// Passive skill records, their levels and their types sit in three tables declared here
        /// together. A reader that walks from one to the next makes one lookup per table, and each
        /// lookup can miss independently.
        /// </summary>
        private Dictionary<int, ConfigDataPassiveSkillInfo> m_ConfigDataPassiveSkillInfoData = new Dictionary<int, ConfigDataPassiveSkillInfo>();
        private Dictionary<int, ConfigDataPassiveSkillLevelInfo> m_ConfigDataPassiveSkillLevelInfoData = new Dictionary<int, ConfigDataPassiveSkillLevelInfo>();
        private Dictionary<int, ConfigDataPassiveSkillTypeInfo> m_ConfigDataPassiveSkillTypeInfoData = new Dictionary<int, ConfigDataPassiveSkillTypeInfo>();
        private Dictionary<int, ConfigDataPersonalTradeItemTypeInfo> m_ConfigDataPersonalTradeItemTypeInfoData = new Dictionary<int, ConfigDataPersonalTradeItemTypeInfo>();
        private Dictionary<int, ConfigDataPlanetLikeBuildingInfo> m_ConfigDataPlanetLikeBuildingInfoData = new Dictionary<int, ConfigDataPlanetLikeBuildingInfo>();
        private Dictionary<int, ConfigDataPlayerRegionInfo> m_ConfigDataPlayerRegionInfoData = new Dictionary<int, ConfigDataPlayerRegionInfo>();
        private Dictionary<int, ConfigDataPlayerSpaceShipListInfo> m_ConfigDataPlayerSpaceShipListInfoData = new Dictionary<int, ConfigDataPlayerSpaceShipListInfo>();
        private Dictionary<int, ConfigDataPlayerStoreItemListInfo> m_ConfigDataPlayerStoreItemListInfoData = new Dictionary<int, ConfigDataPlayerStoreItemListInfo>();
        private Dictionary<int, ConfigDataPoliceMonterTeamInfo> m_ConfigDataPoliceMonterTeamInfoData = new Dictionary<int, ConfigDataPoliceMonterTeamInfo>();
        private Dictionary<int, ConfigDataPredefineGuildBenefitsInfo> m_ConfigDataPredefineGuildBenefitsInfoData = new Dictionary<int, ConfigDataPredefineGuildBenefitsInfo>();
        private Dictionary<int, ConfigDataPredefineGuildMomentsInfo> m_ConfigDataPredefineGuildMomentsInfoData = new Dictionary<int, ConfigDataPredefineGuildMomentsInfo>();
        /// <summary>
        /// The Predefine tables spell the prefix Predefine, while PreDefineNpcCaptainStaticInfo on
        /// the next line uses PreDefine. C# names are case-sensitive, so the two spellings are
        /// distinct identifiers and must be typed exactly as declared.
        /// </summary>
        private Dictionary<int, ConfigDataPredefineMailInfo> m_ConfigDataPredefineMailInfoData = new Dictionary<int, ConfigDataPredefineMailInfo>();
        private Dictionary<int, ConfigDataPreDefineNpcCaptainStaticInfo> m_ConfigDataPreDefineNpcCaptainStaticInfoData = new Dictionary<int, ConfigDataPreDefineNpcCaptainStaticInfo>();
        private Dictionary<int, ConfigDataProduceBlueprintInfo> m_ConfigDataProduceBlueprintInfoData = new Dictionary<int, ConfigDataProduceBlueprintInfo>();
        private Dictionary<int, ConfigDataProduceUnlockInfo> m_ConfigDataProduceUnlockInfoData = new Dictionary<int, ConfigDataProduceUnlockInfo>();
        private Dictionary<int, ConfigDataProfessionFeatsPoolInfo> m_ConfigDataProfessionFeatsPoolInfoData = new Dictionary<int, ConfigDataProfessionFeatsPoolInfo>();
        private Dictionary<int, ConfigDataPropertiesInfo> m_ConfigDataPropertiesInfoData = new Dictionary<int, ConfigDataPropertiesInfo>();
        private Dictionary<int, ConfigDataPVPSignalRatioInfo> m_ConfigDataPVPSignalRatioInfoData = new Dictionary<int, ConfigDataPVPSignalRatioInfo>();
        private Dictionary<int, ConfigDataQuestAdditionRewardInfo> m_ConfigDataQuestAdditionRewardInfoData = new Dictionary<int, ConfigDataQuestAdditionRewardInfo>();
        private Dictionary<int, ConfigDataQuestAdditionRewardListInfo> m_ConfigDataQuestAdditionRewardListInfoData = new Dictionary<int, ConfigDataQuestAdditionRewardListInfo>();
        private Dictionary<int, ConfigDataQuestCompleteCondParamEx> m_ConfigDataQuestCompleteCondParamExData = new Dictionary<int, ConfigDataQuestCompleteCondParamEx>();
        private Dictionary<int, ConfigDataQuestEnvirmentCustomString> m_ConfigDataQuestEnvirmentCustomStringData = new Dictionary<int, ConfigDataQuestEnvirmentCustomString>();
        private Dictionary<int, ConfigDataQuestEnvirmentInstanceInfo> m_ConfigDataQuestEnvirmentInstanceInfoData = new Dictionary<int, ConfigDataQuestEnvirmentInstanceInfo>();
        private Dictionary<int, ConfigDataQuestGrandFactionRewardInfo> m_ConfigDataQuestGrandFactionRewardInfoData = new Dictionary<int, ConfigDataQuestGrandFactionRewardInfo>();
        /// <summary>
        /// Quest records are kept in a sibling table to the QuestAdditionReward,
        /// QuestCompleteCondParamEx, QuestEnvirment and QuestLevel tables around them, rather than
        /// nested inside one record table. Changing the key of a row in one of them does not move
        /// the matching rows in the others.
        /// </summary>
        private Dictionary<int, ConfigDataQuestInfo> m_ConfigDataQuestInfoData = new Dictionary<int, ConfigDataQuestInfo>();
        private Dictionary<int, ConfigDataQuestItemInfo> m_ConfigDataQuestItemInfoData = new Dictionary<int, ConfigDataQuestItemInfo>();
        private Dictionary<int, ConfigDataQuestLevelInfo> m_ConfigDataQuestLevelInfoData = new Dictionary<int, ConfigDataQuestLevelInfo>();
        private Dictionary<int, ConfigDataRandomQuestPoolInfo> m_ConfigDataRandomQuestPoolInfoData = new Dictionary<int, ConfigDataRandomQuestPoolInfo>();
        private Dictionary<int, ConfigDataRankInfo> m_ConfigDataRankInfoData = new Dictionary<int, ConfigDataRankInfo>();
        private Dictionary<int, ConfigDataRareWormholeActiveInfo> m_ConfigDataRareWormholeActiveInfoData = new Dictionary<int, ConfigDataRareWormholeActiveInfo>();
        private Dictionary<int, ConfigDataRareWormholePoolInfo> m_ConfigDataRareWormholePoolInfoData = new Dictionary<int, ConfigDataRareWormholePoolInfo>();
        private Dictionary<int, ConfigDataRechargeItemInfo> m_ConfigDataRechargeItemInfoData = new Dictionary<int, ConfigDataRechargeItemInfo>();
        private Dictionary<int, ConfigDataRechargeRewardItemDesc> m_ConfigDataRechargeRewardItemDescData = new Dictionary<int, ConfigDataRechargeRewardItemDesc>();
        private Dictionary<int, ConfigDataResourceShopItemCategoryInfo> m_ConfigDataResourceShopItemCategoryInfoData = new Dictionary<int, ConfigDataResourceShopItemCategoryInfo>();
        private Dictionary<int, ConfigDataSailReportEventSetting> m_ConfigDataSailReportEventSettingData = new Dictionary<int, ConfigDataSailReportEventSetting>();
        private Dictionary<int, ConfigDataSceneCameraAnimationClipInfo> m_ConfigDataSceneCameraAnimationClipInfoData = new Dictionary<int, ConfigDataSceneCameraAnimationClipInfo>();
        private Dictionary<int, ConfigDataSceneDropGroupInfo> m_ConfigDataSceneDropGroupInfoData = new Dictionary<int, ConfigDataSceneDropGroupInfo>();
        /// <summary>
        /// SceneInfo, SceneResInfo and the other Scene tables around them share no storage and can
        /// hold different sets of ids. A scene present in one may be absent from another, so each
        /// lookup needs its own miss handling.
        /// </summary>
        private Dictionary<int, ConfigDataSceneInfo> m_ConfigDataSceneInfoData = new Dictionary<int, ConfigDataSceneInfo>();
        private Dictionary<int, ConfigDataSceneResInfo> m_ConfigDataSceneResInfoData = new Dictionary<int, ConfigDataSceneResInfo>();
        private Dictionary<int, ConfigDataSceneScreenEffectInfo> m_ConfigDataSceneScreenEffectInfoData = new Dictionary<int, ConfigDataSceneScreenEffectInfo>();
        private Dictionary<int, ConfigDataSceneScriptParamInfo> m_ConfigDataSceneScriptParamInfoData = new Dictionary<int, ConfigDataSceneScriptParamInfo>();
        private Dictionary<int, ConfigDataSceneTypeInfo> m_ConfigDataSceneTypeInfoData = new Dictionary<int, ConfigDataSceneTypeInfo>();
        private Dictionary<int, ConfigDataSceneWeaponAmmoReloadInfo> m_ConfigDataSceneWeaponAmmoReloadInfoData = new Dictionary<int, ConfigDataSceneWeaponAmmoReloadInfo>();
        private Dictionary<int, ConfigDataSecurityLevelInfo> m_ConfigDataSecurityLevelInfoData = new Dictionary<int, ConfigDataSecurityLevelInfo>();
        private Dictionary<int, ConfigDataSensitiveWords> m_ConfigDataSensitiveWordsData = new Dictionary<int, ConfigDataSensitiveWords>();
        /// <summary>
        /// Like every table here, this map is keyed by int even though its name speaks of sheets
        /// and paths. Whatever text its records carry is reached only through that int id, not by
        /// looking up a sheet or path string.
        /// </summary>
        private Dictionary<int, ConfigDataSheetToFilePathMapTable> m_ConfigDataSheetToFilePathMapTableData = new Dictionary<int, ConfigDataSheetToFilePathMapTable>();
        private Dictionary<int, ConfigDataShipAbilityLevelInfo> m_ConfigDataShipAbilityLevelInfoData = new Dictionary<int, ConfigDataShipAbilityLevelInfo>();
        private Dictionary<int, ConfigDataShipAssemblyOptimizingInfo> m_ConfigDataShipAssemblyOptimizingInfoData = new Dictionary<int, ConfigDataShipAssemblyOptimizingInfo>();
        private Dictionary<int, ConfigDataShipEnergyRecoveryInfo> m_ConfigDataShipEnergyRecoveryInfoData = new Dictionary<int, ConfigDataShipEnergyRecoveryInfo>();
        private Dictionary<int, ConfigDataShipEquipInfo> m_ConfigDataShipEquipInfoData = new Dictionary<int, ConfigDataShipEquipInfo>();
        private Dictionary<int, ConfigDataShipGrowthLineFeatsPoolInfo> m_ConfigDataShipGrowthLineFeatsPoolInfoData = new Dictionary<int, ConfigDataShipGrowthLineFeatsPoolInfo>();
        private Dictionary<int, ConfigDataShipNamedEffectTypeInfo> m_ConfigDataShipNamedEffectTypeInfoData = new Dictionary<int, ConfigDataShipNamedEffectTypeInfo>();
        private Dictionary<int, ConfigDataShipPreCustomTemplateInfo> m_ConfigDataShipPreCustomTemplateInfoData = new Dictionary<int, ConfigDataShipPreCustomTemplateInfo>();
        private Dictionary<int, ConfigDataShipSuperEquipInfo> m_ConfigDataShipSuperEquipInfoData = new Dictionary<int, ConfigDataShipSuperEquipInfo>();
        private Dictionary<int, ConfigDataShipSuperEquipRunningInfo> m_ConfigDataShipSuperEquipRunningInfoData = new Dictionary<int, ConfigDataShipSuperEquipRunningInfo>();
        private Dictionary<int, ConfigDataShipTacticalEquipInfo> m_ConfigDataShipTacticalEquipInfoData = new Dictionary<int, ConfigDataShipTacticalEquipInfo>();
        /// <summary>
        /// StringTable, UIText and the ST, SST and GDBST tables at the end are each their own
        /// Dictionary. A missing id in one makes TryGetValue on that table return false, and
        /// nothing falls back to another table by itself.
        /// </summary>
        private Dictionary<int, ConfigDataStringTable> m_ConfigDataStringTableData = new Dictionary<int, ConfigDataStringTable>();
        private Dictionary<int, ConfigDataSystemFunctionDescription> m_ConfigDataSystemFunctionDescriptionData = new Dictionary<int, ConfigDataSystemFunctionDescription>();
        private Dictionary<int, ConfigDataSystemFuncTypeInfo> m_ConfigDataSystemFuncTypeInfoData = new Dictionary<int, ConfigDataSystemFuncTypeInfo>();
        private Dictionary<int, ConfigDataSystemMessage> m_ConfigDataSystemMessageData = new Dictionary<int, ConfigDataSystemMessage>();
        private Dictionary<int, ConfigDataSystemPushInfo> m_ConfigDataSystemPushInfoData = new Dictionary<int, ConfigDataSystemPushInfo>();
        private Dictionary<int, ConfigDataTechInfo> m_ConfigDataTechInfoData = new Dictionary<int, ConfigDataTechInfo>();
        private Dictionary<int, ConfigDataTechLevelInfo> m_ConfigDataTechLevelInfoData = new Dictionary<int, ConfigDataTechLevelInfo>();
        private Dictionary<int, ConfigDataTechTypeInfo> m_ConfigDataTechTypeInfoData = new Dictionary<int, ConfigDataTechTypeInfo>();
        private Dictionary<int, ConfigDataTechUITypeInfo> m_ConfigDataTechUITypeInfoData = new Dictionary<int, ConfigDataTechUITypeInfo>();
        /// <summary>
        /// TestBook and TestNPCShipListInfo are declared and initialized exactly like the other
        /// tables. They take part in construction the same way and start empty with the rest.
        /// </summary>
        private Dictionary<int, ConfigDataTestBook> m_ConfigDataTestBookData = new Dictionary<int, ConfigDataTestBook>();
        private Dictionary<int, ConfigDataTestNPCShipListInfo> m_ConfigDataTestNPCShipListInfoData = new Dictionary<int, ConfigDataTestNPCShipListInfo>();
        private Dictionary<int, ConfigDataTradeBuyNpcShopInfo> m_ConfigDataTradeBuyNpcShopInfoData = new Dictionary<int, ConfigDataTradeBuyNpcShopInfo>();
        private Dictionary<int, ConfigDataTradeItemInfo> m_ConfigDataTradeItemInfoData = new Dictionary<int, ConfigDataTradeItemInfo>();
        private Dictionary<int, ConfigDataTradeSaleNpcShopInfo> m_ConfigDataTradeSaleNpcShopInfoData = new Dictionary<int, ConfigDataTradeSaleNpcShopInfo>();
        private Dictionary<int, ConfigDataUIText> m_ConfigDataUITextData = new Dictionary<int, ConfigDataUIText>();
        /// <summary>
        /// The UserGuide group, step and trigger point tables are listed in name order, not in any
        /// order of use. The declaration order of fields decides only the order their initializers
        /// run, which has no visible effect for empty dictionaries.
        /// </summary>
        private Dictionary<int, ConfigDataUserGuideGroupInfo> m_ConfigDataUserGuideGroupInfoData = new Dictionary<int, ConfigDataUserGuideGroupInfo>();
        private Dictionary<int, ConfigDataUserGuideStepInfo> m_ConfigDataUserGuideStepInfoData = new Dictionary<int, ConfigDataUserGuideStepInfo>();
        private Dictionary<int, ConfigDataUserGuideTriggerPointInfo> m_ConfigDataUserGuideTriggerPointInfoData = new Dictionary<int, ConfigDataUserGuideTriggerPointInfo>();
        /// <summary>
        /// A lookup from a video path string cannot use this table directly, since its keys are
        /// int. A caller holding a path has to know the int id first or search the Values, which
        /// costs a pass over every entry.
        /// </summary>
        private Dictionary<int, ConfigDataVideoSubPathToBundleTable> m_ConfigDataVideoSubPathToBundleTableData = new Dictionary<int, ConfigDataVideoSubPathToBundleTable>();
        private Dictionary<int, ConfigDataVitalityRewardInfo> m_ConfigDataVitalityRewardInfoData = new Dictionary<int, ConfigDataVitalityRewardInfo>();
        /// <summary>
        /// Weapon records are held apart from the ammo, missile and laser damage tables declared
        /// earlier, and combining them takes one lookup per table. Because each table can be filled
        /// or cleared on its own, a weapon can be present while a record looked up alongside it is
        /// not.
        /// </summary>
        private Dictionary<int, ConfigDataWeaponInfo> m_ConfigDataWeaponInfoData = new Dictionary<int, ConfigDataWeaponInfo>();
        private Dictionary<int, ConfigDataWormholePoolInfo> m_ConfigDataWormholePoolInfoData = new Dictionary<int, ConfigDataWormholePoolInfo>();
        private Dictionary<int, ConfigDataWormholeSepcailSceneInfo> m_ConfigDataWormholeSepcailSceneInfoData = new Dictionary<int, ConfigDataWormholeSepcailSceneInfo>();
        private Dictionary<int, ConfigDataWormholeSolarSystemInfo> m_ConfigDataWormholeSolarSystemInfoData = new Dictionary<int, ConfigDataWormholeSolarSystemInfo>();
        private Dictionary<int, ConfigDataWormholeStarGateSceneInfo> m_ConfigDataWormholeStarGateSceneInfoData = new Dictionary<int, ConfigDataWormholeStarGateSceneInfo>();
        private Dictionary<int, ConfigDataWormholeStarGroupInfo> m_ConfigDataWormholeStarGroupInfoData = new Dictionary<int, ConfigDataWormholeStarGroupInfo>();
        /// <summary>
        /// The five tables from here to SpaceStation3DInfo name their record types with the full
        /// EllaLio.ProjectX.Common namespace, which pins them to that namespace whatever same-named
        /// types are reachable from EllaLio.ConfigData. As tables they behave like every other
        /// field.
        /// </summary>
        private Dictionary<int, EllaLio.ProjectX.Common.ConfigDataScene3DInfo> m_ConfigDataScene3DInfoData = new Dictionary<int, EllaLio.ProjectX.Common.ConfigDataScene3DInfo>();
        private Dictionary<int, EllaLio.ProjectX.Common.ConfigDataSpaceSimpleObject3DInfo> m_ConfigDataSpaceSimpleObject3DInfoData = new Dictionary<int, EllaLio.ProjectX.Common.ConfigDataSpaceSimpleObject3DInfo>();
        private Dictionary<int, EllaLio.ProjectX.Common.ConfigDataSpaceShip3DInfo> m_ConfigDataSpaceShip3DInfoData = new Dictionary<int, EllaLio.ProjectX.Common.ConfigDataSpaceShip3DInfo>();
        private Dictionary<int, EllaLio.ProjectX.Common.ConfigDataStargate3DInfo> m_ConfigDataStargate3DInfoData = new Dictionary<int, EllaLio.ProjectX.Common.ConfigDataStargate3DInfo>();
        private Dictionary<int, EllaLio.ProjectX.Common.ConfigDataSpaceStation3DInfo> m_ConfigDataSpaceStation3DInfoData = new Dictionary<int, EllaLio.ProjectX.Common.ConfigDataSpaceStation3DInfo>();
        /// <summary>
        /// The nine tables from here to the end come in three families, ST, SST and GDBST, each
        /// with _CN, _EN and _TW variants. Every one is its own Dictionary, so an id stored in one
        /// variant does not appear in another, and nothing here keeps the variants of a family in
        /// step.
        /// </summary>
        private Dictionary<int, ConfigDataST_CN> m_ConfigDataST_CNData = new Dictionary<int, ConfigDataST_CN>();
        private Dictionary<int, ConfigDataST_EN> m_ConfigDataST_ENData = new Dictionary<int, ConfigDataST_EN>();
        private Dictionary<int, ConfigDataST_TW> m_ConfigDataST_TWData = new Dictionary<int, ConfigDataST_TW>();
        /// <summary>
        /// Example: if key 100 is present in the ST_EN table but not in SST_EN, TryGetValue(100,
        /// ...) on SST_EN still returns false. The families share no keys and have no fallback
        /// between them.
        /// </summary>
        private Dictionary<int, ConfigDataSST_CN> m_ConfigDataSST_CNData = new Dictionary<int, ConfigDataSST_CN>();
        private Dictionary<int, ConfigDataSST_EN> m_ConfigDataSST_ENData = new Dictionary<int, ConfigDataSST_EN>();
        private Dictionary<int, ConfigDataSST_TW> m_ConfigDataSST_TWData = new Dictionary<int, ConfigDataSST_TW>();
        /// <summary>
        /// GDBST_CN, _EN and _TW close the list of tables. A table added after them is created
        /// empty in the same way when the instance is constructed, after all the fields above it,
        /// since field initializers run in the order they are written.
        /// </summary>
        private Dictionary<int, ConfigDataGDBST_CN> m_ConfigDataGDBST_CNData = new Dictionary<int, ConfigDataGDBST_CN>();
        private Dictionary<int, ConfigDataGDBST_EN> m_ConfigDataGDBST_ENData = new Dictionary<int, ConfigDataGDBST_EN>();
        private Dictionary<int, ConfigDataGDBST_TW> m_ConfigDataGDBST_TWData = new Dictionary<int, ConfigDataGDBST_TW>();
    }

}
