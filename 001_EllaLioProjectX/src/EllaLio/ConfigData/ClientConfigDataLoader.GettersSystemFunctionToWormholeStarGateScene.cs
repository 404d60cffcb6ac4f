#pragma warning disable 1591

namespace EllaLio.ConfigData
{
    using System.Collections;
    using System.Collections.Generic;
    using EllaLio.ZendaNex.Runtime.ConfigData;
    using System.Diagnostics.CodeAnalysis;

    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase , IConfigDataLoader
    {
        /// <summary>
        /// Looks up one system function description by id. TryGetValue does a single hash lookup
        /// instead of a ContainsKey check followed by the indexer. For example, if the table holds
        /// ids 10 and 11, a call with 12 returns null instead of throwing KeyNotFoundException as
        /// the indexer would.
        /// </summary>
        public ConfigDataSystemFunctionDescription GetConfigDataSystemFunctionDescription(int key){
            ConfigDataSystemFunctionDescription value;
            // On a miss, TryGetValue leaves value at its default (null), so the explicit return
            // null below gives the same result; callers must check for null before using the
            // record.
            if (m_ConfigDataSystemFunctionDescriptionData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
        /// <summary>
        /// Returns the dictionary field itself, not a copy, so anything a caller adds, removes or
        /// replaces in it is seen by every later lookup and enumeration of this table.
        /// </summary>
        public Dictionary<int, ConfigDataSystemFunctionDescription> GetAllConfigDataSystemFunctionDescription(){
            return m_ConfigDataSystemFunctionDescriptionData;
        }
        /// <summary>
        /// The body runs only when the result is enumerated, not when this method is called, and it
        /// runs again from the start on each new enumeration. The non-generic IEnumerable yields
        /// plain objects, so callers must cast each one to the record type.
        /// </summary>
        public IEnumerable GetAllConfigDataSystemFunctionDescriptionEx(){
            // The GetAll method is called when enumeration starts, so the sequence reflects the
            // dictionary as it is then. If the dictionary is changed while the loop is still
            // running, the next step of the enumeration throws InvalidOperationException.
            foreach (var item in GetAllConfigDataSystemFunctionDescription())
            {
            // Only the record is yielded and its id key is dropped. Records come out in the
            // dictionary's own enumeration order, which is not promised to be sorted by id.
            yield return item.Value;
            }
        }
        /// <summary>
        /// Same lookup as above for system function type records. Id 0 and negative ids are
        /// ordinary keys: they give a record only if one was stored under that exact id, and null
        /// otherwise.
        /// </summary>
        public ConfigDataSystemFuncTypeInfo GetConfigDataSystemFuncTypeInfo(int key){
            ConfigDataSystemFuncTypeInfo value;
            if (m_ConfigDataSystemFuncTypeInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
        /// <summary>
        /// Hands out the live system function type table, so an entry removed through it makes the
        /// matching lookup above return null afterwards.
        /// </summary>
        public Dictionary<int, ConfigDataSystemFuncTypeInfo> GetAllConfigDataSystemFuncTypeInfo(){
            return m_ConfigDataSystemFuncTypeInfoData;
        }
        public IEnumerable GetAllConfigDataSystemFuncTypeInfoEx(){
            foreach (var item in GetAllConfigDataSystemFuncTypeInfo())
            {
            yield return item.Value;
            }
        }
        /// <summary>
        /// System message lookup. A null result means "no record with this id", not an empty
        /// message, so callers need their own fallback when it is missing.
        /// </summary>
        public ConfigDataSystemMessage GetConfigDataSystemMessage(int key){
            ConfigDataSystemMessage value;
            if (m_ConfigDataSystemMessageData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
        public Dictionary<int, ConfigDataSystemMessage> GetAllConfigDataSystemMessage(){
            return m_ConfigDataSystemMessageData;
        }
        /// <summary>
        /// Yields system message records lazily. Calling this method and never enumerating the
        /// result does not touch the dictionary.
        /// </summary>
        public IEnumerable GetAllConfigDataSystemMessageEx(){
            foreach (var item in GetAllConfigDataSystemMessage())
            {
            yield return item.Value;
            }
        }
        /// <summary>
        /// Push info lookup, following the same miss-returns-null rule as the lookups above.
        /// </summary>
        public ConfigDataSystemPushInfo GetConfigDataSystemPushInfo(int key){
            ConfigDataSystemPushInfo value;
            if (m_ConfigDataSystemPushInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
        public Dictionary<int, ConfigDataSystemPushInfo> GetAllConfigDataSystemPushInfo(){
            return m_ConfigDataSystemPushInfoData;
        }
        public IEnumerable GetAllConfigDataSystemPushInfoEx(){
            foreach (var item in GetAllConfigDataSystemPushInfo())
            {
            yield return item.Value;
            }
        }
        /// <summary>
        /// Tech record lookup by id. Duplicate ids cannot exist in the table, because a Dictionary
        /// holds at most one value per key.
        /// </summary>
        public ConfigDataTechInfo GetConfigDataTechInfo(int key){
            ConfigDataTechInfo value;
            if (m_ConfigDataTechInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
        public Dictionary<int, ConfigDataTechInfo> GetAllConfigDataTechInfo(){
            return m_ConfigDataTechInfoData;
        }
        public IEnumerable GetAllConfigDataTechInfoEx(){
            foreach (var item in GetAllConfigDataTechInfo())
            {
            yield return item.Value;
            }
        }
        /// <summary>
        /// Tech level lookup. The level table is keyed by its own int ids, and this method does not
        /// derive a key from a tech id and a level number.
        /// </summary>
        public ConfigDataTechLevelInfo GetConfigDataTechLevelInfo(int key){
            ConfigDataTechLevelInfo value;
            if (m_ConfigDataTechLevelInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
        public Dictionary<int, ConfigDataTechLevelInfo> GetAllConfigDataTechLevelInfo(){
            return m_ConfigDataTechLevelInfoData;
        }
        public IEnumerable GetAllConfigDataTechLevelInfoEx(){
            foreach (var item in GetAllConfigDataTechLevelInfo())
            {
            yield return item.Value;
            }
        }
        /// <summary>
        /// Tech type lookup. It returns null instead of throwing when the id is missing.
        /// </summary>
        public ConfigDataTechTypeInfo GetConfigDataTechTypeInfo(int key){
            ConfigDataTechTypeInfo value;
            if (m_ConfigDataTechTypeInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
        public Dictionary<int, ConfigDataTechTypeInfo> GetAllConfigDataTechTypeInfo(){
            return m_ConfigDataTechTypeInfoData;
        }
        public IEnumerable GetAllConfigDataTechTypeInfoEx(){
            foreach (var item in GetAllConfigDataTechTypeInfo())
            {
            yield return item.Value;
            }
        }
        /// <summary>
        /// Tech UI type lookup. It behaves the same as the other tech lookups.
        /// </summary>
        public ConfigDataTechUITypeInfo GetConfigDataTechUITypeInfo(int key){
            ConfigDataTechUITypeInfo value;
            if (m_ConfigDataTechUITypeInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
        public Dictionary<int, ConfigDataTechUITypeInfo> GetAllConfigDataTechUITypeInfo(){
            return m_ConfigDataTechUITypeInfoData;
        }
        public IEnumerable GetAllConfigDataTechUITypeInfoEx(){
            foreach (var item in GetAllConfigDataTechUITypeInfo())
            {
            yield return item.Value;
            }
        }
        /// <summary>
        /// Test book lookup. It returns the stored record, or null when the id is absent.
        /// </summary>
        public ConfigDataTestBook GetConfigDataTestBook(int key){
            ConfigDataTestBook value;
            if (m_ConfigDataTestBookData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
        public Dictionary<int, ConfigDataTestBook> GetAllConfigDataTestBook(){
            return m_ConfigDataTestBookData;
        }
        public IEnumerable GetAllConfigDataTestBookEx(){
            foreach (var item in GetAllConfigDataTestBook())
            {
            yield return item.Value;
            }
        }
        /// <summary>
        /// Test NPC ship list lookup. It uses the same single-probe TryGetValue pattern as the
        /// other lookups.
        /// </summary>
        public ConfigDataTestNPCShipListInfo GetConfigDataTestNPCShipListInfo(int key){
            ConfigDataTestNPCShipListInfo value;
            if (m_ConfigDataTestNPCShipListInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
        public Dictionary<int, ConfigDataTestNPCShipListInfo> GetAllConfigDataTestNPCShipListInfo(){
            return m_ConfigDataTestNPCShipListInfoData;
        }
        public IEnumerable GetAllConfigDataTestNPCShipListInfoEx(){
            foreach (var item in GetAllConfigDataTestNPCShipListInfo())
            {
            yield return item.Value;
            }
        }
        /// <summary>
        /// Buy-side NPC shop lookup. This uses a different table from the sale-side NPC shop lookup
        /// further down, even when both are passed the same id.
        /// </summary>
        public ConfigDataTradeBuyNpcShopInfo GetConfigDataTradeBuyNpcShopInfo(int key){
            ConfigDataTradeBuyNpcShopInfo value;
            if (m_ConfigDataTradeBuyNpcShopInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
        public Dictionary<int, ConfigDataTradeBuyNpcShopInfo> GetAllConfigDataTradeBuyNpcShopInfo(){
            return m_ConfigDataTradeBuyNpcShopInfoData;
        }
        public IEnumerable GetAllConfigDataTradeBuyNpcShopInfoEx(){
            foreach (var item in GetAllConfigDataTradeBuyNpcShopInfo())
            {
            yield return item.Value;
            }
        }
        /// <summary>
        /// Trade item lookup. A miss returns null, so price or stock code that reads fields from
        /// the result must check it first.
        /// </summary>
        public ConfigDataTradeItemInfo GetConfigDataTradeItemInfo(int key){
            ConfigDataTradeItemInfo value;
            if (m_ConfigDataTradeItemInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
        public Dictionary<int, ConfigDataTradeItemInfo> GetAllConfigDataTradeItemInfo(){
            return m_ConfigDataTradeItemInfoData;
        }
        public IEnumerable GetAllConfigDataTradeItemInfoEx(){
            foreach (var item in GetAllConfigDataTradeItemInfo())
            {
            yield return item.Value;
            }
        }
        /// <summary>
        /// Sale-side NPC shop lookup. It is kept in its own dictionary apart from the buy-side
        /// shops.
        /// </summary>
        public ConfigDataTradeSaleNpcShopInfo GetConfigDataTradeSaleNpcShopInfo(int key){
            ConfigDataTradeSaleNpcShopInfo value;
            if (m_ConfigDataTradeSaleNpcShopInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
        public Dictionary<int, ConfigDataTradeSaleNpcShopInfo> GetAllConfigDataTradeSaleNpcShopInfo(){
            return m_ConfigDataTradeSaleNpcShopInfoData;
        }
        public IEnumerable GetAllConfigDataTradeSaleNpcShopInfoEx(){
            foreach (var item in GetAllConfigDataTradeSaleNpcShopInfo())
            {
            yield return item.Value;
            }
        }
        /// <summary>
        /// UI text lookup by int id. A missing id gives null, not an empty string, so UI code must
        /// choose what to show in that case.
        /// </summary>
        public ConfigDataUIText GetConfigDataUIText(int key){
            ConfigDataUIText value;
            if (m_ConfigDataUITextData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
        /// <summary>
        /// Returns the live UI text table, and callers see any entries added to it later.
        /// </summary>
        public Dictionary<int, ConfigDataUIText> GetAllConfigDataUIText(){
            return m_ConfigDataUITextData;
        }
        public IEnumerable GetAllConfigDataUITextEx(){
            foreach (var item in GetAllConfigDataUIText())
            {
            yield return item.Value;
            }
        }
        /// <summary>
        /// User guide group lookup. It returns null for an unknown group id.
        /// </summary>
        public ConfigDataUserGuideGroupInfo GetConfigDataUserGuideGroupInfo(int key){
            ConfigDataUserGuideGroupInfo value;
            if (m_ConfigDataUserGuideGroupInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
        public Dictionary<int, ConfigDataUserGuideGroupInfo> GetAllConfigDataUserGuideGroupInfo(){
            return m_ConfigDataUserGuideGroupInfoData;
        }
        public IEnumerable GetAllConfigDataUserGuideGroupInfoEx(){
            foreach (var item in GetAllConfigDataUserGuideGroupInfo())
            {
            yield return item.Value;
            }
        }
        /// <summary>
        /// User guide step lookup. Step records come from their own table, separate from the
        /// groups.
        /// </summary>
        public ConfigDataUserGuideStepInfo GetConfigDataUserGuideStepInfo(int key){
            ConfigDataUserGuideStepInfo value;
            if (m_ConfigDataUserGuideStepInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
        public Dictionary<int, ConfigDataUserGuideStepInfo> GetAllConfigDataUserGuideStepInfo(){
            return m_ConfigDataUserGuideStepInfoData;
        }
        public IEnumerable GetAllConfigDataUserGuideStepInfoEx(){
            foreach (var item in GetAllConfigDataUserGuideStepInfo())
            {
            yield return item.Value;
            }
        }
        /// <summary>
        /// User guide trigger point lookup. It follows the same null-on-miss rule.
        /// </summary>
        public ConfigDataUserGuideTriggerPointInfo GetConfigDataUserGuideTriggerPointInfo(int key){
            ConfigDataUserGuideTriggerPointInfo value;
            if (m_ConfigDataUserGuideTriggerPointInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
        public Dictionary<int, ConfigDataUserGuideTriggerPointInfo> GetAllConfigDataUserGuideTriggerPointInfo(){
            return m_ConfigDataUserGuideTriggerPointInfoData;
        }
        public IEnumerable GetAllConfigDataUserGuideTriggerPointInfoEx(){
            foreach (var item in GetAllConfigDataUserGuideTriggerPointInfo())
            {
            yield return item.Value;
            }
        }
        /// <summary>
        /// Video sub-path-to-bundle lookup. Despite the name, the key here is an int id, not a path
        /// string.
        /// </summary>
        public ConfigDataVideoSubPathToBundleTable GetConfigDataVideoSubPathToBundleTable(int key){
            ConfigDataVideoSubPathToBundleTable value;
            if (m_ConfigDataVideoSubPathToBundleTableData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
        public Dictionary<int, ConfigDataVideoSubPathToBundleTable> GetAllConfigDataVideoSubPathToBundleTable(){
            return m_ConfigDataVideoSubPathToBundleTableData;
        }
        public IEnumerable GetAllConfigDataVideoSubPathToBundleTableEx(){
            foreach (var item in GetAllConfigDataVideoSubPathToBundleTable())
            {
            yield return item.Value;
            }
        }
        /// <summary>
        /// Vitality reward lookup. It returns the reward record or null.
        /// </summary>
        public ConfigDataVitalityRewardInfo GetConfigDataVitalityRewardInfo(int key){
            ConfigDataVitalityRewardInfo value;
            if (m_ConfigDataVitalityRewardInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
        public Dictionary<int, ConfigDataVitalityRewardInfo> GetAllConfigDataVitalityRewardInfo(){
            return m_ConfigDataVitalityRewardInfoData;
        }
        public IEnumerable GetAllConfigDataVitalityRewardInfoEx(){
            foreach (var item in GetAllConfigDataVitalityRewardInfo())
            {
            yield return item.Value;
            }
        }
        /// <summary>
        /// Weapon lookup. It returns the stored record for that id, or null if no weapon has that
        /// id.
        /// </summary>
        public ConfigDataWeaponInfo GetConfigDataWeaponInfo(int key){
            ConfigDataWeaponInfo value;
            if (m_ConfigDataWeaponInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
        public Dictionary<int, ConfigDataWeaponInfo> GetAllConfigDataWeaponInfo(){
            return m_ConfigDataWeaponInfoData;
        }
        /// <summary>
        /// Enumerates weapon records lazily. The caller casts each yielded object to the weapon
        /// record type.
        /// </summary>
        public IEnumerable GetAllConfigDataWeaponInfoEx(){
            foreach (var item in GetAllConfigDataWeaponInfo())
            {
            yield return item.Value;
            }
        }
        /// <summary>
        /// Wormhole pool lookup. It follows the same miss-returns-null rule.
        /// </summary>
        public ConfigDataWormholePoolInfo GetConfigDataWormholePoolInfo(int key){
            ConfigDataWormholePoolInfo value;
            if (m_ConfigDataWormholePoolInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
        public Dictionary<int, ConfigDataWormholePoolInfo> GetAllConfigDataWormholePoolInfo(){
            return m_ConfigDataWormholePoolInfoData;
        }
        public IEnumerable GetAllConfigDataWormholePoolInfoEx(){
            foreach (var item in GetAllConfigDataWormholePoolInfo())
            {
            yield return item.Value;
            }
        }
        /// <summary>
        /// Lookup for the record type whose name is spelled "Sepcail", used as it stands. The field
        /// and accessor names use the same spelling.
        /// </summary>
        public ConfigDataWormholeSepcailSceneInfo GetConfigDataWormholeSepcailSceneInfo(int key){
            ConfigDataWormholeSepcailSceneInfo value;
            if (m_ConfigDataWormholeSepcailSceneInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
        public Dictionary<int, ConfigDataWormholeSepcailSceneInfo> GetAllConfigDataWormholeSepcailSceneInfo(){
            return m_ConfigDataWormholeSepcailSceneInfoData;
        }
        public IEnumerable GetAllConfigDataWormholeSepcailSceneInfoEx(){
            foreach (var item in GetAllConfigDataWormholeSepcailSceneInfo())
            {
            yield return item.Value;
            }
        }
        /// <summary>
        /// Wormhole solar system lookup by int id.
        /// </summary>
        public ConfigDataWormholeSolarSystemInfo GetConfigDataWormholeSolarSystemInfo(int key){
            ConfigDataWormholeSolarSystemInfo value;
            if (m_ConfigDataWormholeSolarSystemInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
        public Dictionary<int, ConfigDataWormholeSolarSystemInfo> GetAllConfigDataWormholeSolarSystemInfo(){
            return m_ConfigDataWormholeSolarSystemInfoData;
        }
        public IEnumerable GetAllConfigDataWormholeSolarSystemInfoEx(){
            foreach (var item in GetAllConfigDataWormholeSolarSystemInfo())
            {
            yield return item.Value;
            }
        }
        /// <summary>
        /// Star gate scene lookup. It returns null when the id is absent, like every other lookup
        /// here.
        /// </summary>
        public ConfigDataWormholeStarGateSceneInfo GetConfigDataWormholeStarGateSceneInfo(int key){
            ConfigDataWormholeStarGateSceneInfo value;
            if (m_ConfigDataWormholeStarGateSceneInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
        /// <summary>
        /// Returns the live star gate scene dictionary. To get only the records, enumerate its
        /// Values property.
        /// </summary>
        public Dictionary<int, ConfigDataWormholeStarGateSceneInfo> GetAllConfigDataWormholeStarGateSceneInfo(){
            return m_ConfigDataWormholeStarGateSceneInfoData;
        }
    }
}
#pragma warning restore 1591
