/*
 * Turns protobuf-encoded config tables into per-type dictionaries keyed by row ID, and gives read
 * access to other tables that are held the same way. Each deserializer wraps the asset's bytes in
 * a MemoryStream. It asks the protobuf extension handler for type info only when it is not on the
 * threaded path and the player is running. It then reads a List of rows and adds every row to its
 * table's dictionary under the row's ID. The getters only read those dictionary fields, so they
 * return whatever has been added by the time they are called.
 */
namespace EllaLio.ConfigData
{
    using EllaLio.ZendaNex.Runtime.ConfigData;
    using EllaLio.ZendaNex.Runtime.Resource;
    using ProtoBuf;
    using ProtoBuf.Meta;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using UnityEngine;

    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// Loads the ConfigDataSST_TW table into m_ConfigDataSST_TWData. The three methods after it
        /// repeat the same steps and differ only in the row type and the target dictionary. Rows
        /// are added on top of whatever the dictionary already holds. Calling this twice on the
        /// same asset without clearing the dictionary therefore throws at the first repeated ID.
        /// </summary>
        private void DeserializFunc4ConfigDataSST_TW(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            // The stream is backed by the asset's full byte array. The using block disposes it
            // whether deserialization succeeds or throws partway.
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                // Stays null unless the condition below holds, and in that case Deserialize is
                // given no extension info for this type.
                IProtobufExtensionTypeInfo info = null;
                // Both parts must be true. A call with inThreading set skips the lookup even in
                // play mode, and a call outside play mode skips it even when inThreading is false.
                if (!inThreading && Application.isPlaying)
                {
                    // The handler is keyed by the row type's full name, namespace included, not by
                    // the short class name.
                    info = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSST_TW).FullName);
                }
                // Reads the whole stream as a list of rows. The as-cast gives null instead of
                // throwing if the result is not this exact list type, and the loop below would
                // then fail on the null.
                List<ConfigDataSST_TW> list = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataSST_TW>), info) as List<ConfigDataSST_TW>;
                foreach (ConfigDataSST_TW xtw in list)
                {
                    // Dictionary.Add throws ArgumentException on an ID that is already present.
                    // For example, rows with IDs 3, 7, 3 store 3 and 7, then stop at the second 3.
                    // Any rows after it are not added, and the log line below is skipped.
                    this.m_ConfigDataSST_TWData.Add(xtw.ID, xtw);
                }
                // Reached only after every row has been added. Seeing this message for a table
                // means its load finished without an exception.
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSST_TW");
            }
        }

        /// <summary>
        /// Same steps as the loader above, reading ConfigDataGDBST_CN rows into
        /// m_ConfigDataGDBST_CNData.
        /// </summary>
        private void DeserializFunc4ConfigDataGDBST_CN(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo info = null;
                if (!inThreading && Application.isPlaying)
                {
                    info = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGDBST_CN).FullName);
                }
                List<ConfigDataGDBST_CN> list = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataGDBST_CN>), info) as List<ConfigDataGDBST_CN>;
                foreach (ConfigDataGDBST_CN sn in list)
                {
                    // The row's ID becomes its key, so GDBST_CN rows can later be found by that
                    // ID. IDs must be unique within this one asset.
                    this.m_ConfigDataGDBST_CNData.Add(sn.ID, sn);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGDBST_CN");
            }
        }

        /// <summary>
        /// Same steps for ConfigDataGDBST_EN rows, stored in m_ConfigDataGDBST_ENData. This
        /// dictionary is separate from the CN and TW ones, so the same ID may appear in each.
        /// </summary>
        private void DeserializFunc4ConfigDataGDBST_EN(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo info = null;
                if (!inThreading && Application.isPlaying)
                {
                    info = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGDBST_EN).FullName);
                }
                List<ConfigDataGDBST_EN> list = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataGDBST_EN>), info) as List<ConfigDataGDBST_EN>;
                foreach (ConfigDataGDBST_EN sn in list)
                {
                    this.m_ConfigDataGDBST_ENData.Add(sn.ID, sn);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGDBST_EN");
            }
        }

        /// <summary>
        /// Same steps for ConfigDataGDBST_TW rows into m_ConfigDataGDBST_TWData. It is independent
        /// of the SST_TW loader even though both carry the TW suffix.
        /// </summary>
        private void DeserializFunc4ConfigDataGDBST_TW(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo info = null;
                if (!inThreading && Application.isPlaying)
                {
                    info = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGDBST_TW).FullName);
                }
                List<ConfigDataGDBST_TW> list = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataGDBST_TW>), info) as List<ConfigDataGDBST_TW>;
                foreach (ConfigDataGDBST_TW sn in list)
                {
                    this.m_ConfigDataGDBST_TWData.Add(sn.ID, sn);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGDBST_TW");
            }
        }

        /// <summary>
        /// Looks up one row by ID. TryGetValue avoids the KeyNotFoundException that the indexer
        /// would throw, so a miss returns null. For example, after rows 3 and 7 are stored, key 3
        /// returns that row and key 5 returns null, so callers must check for null. Every getter of
        /// this form below behaves the same way.
        /// </summary>
        public ConfigDataActivityInfo GetConfigDataActivityInfo(int key)
        {
            ConfigDataActivityInfo info;
            if (this.m_ConfigDataActivityInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// Hands out the loader's own dictionary, not a copy. Any Add or Remove by a caller changes
        /// what every later lookup sees.
        /// </summary>
        public Dictionary<int, ConfigDataActivityInfo> GetAllConfigDataActivityInfo()
        {
            return this.m_ConfigDataActivityInfoData;
        }

        /// <summary>
        /// An iterator, so nothing runs until the result is enumerated, and each step reads the
        /// live dictionary. Changing the dictionary during enumeration makes the enumerator throw
        /// InvalidOperationException. Items come out as object through the non-generic IEnumerable
        /// and must be cast back to ConfigDataActivityInfo.
        /// </summary>
        public IEnumerable GetAllConfigDataActivityInfoEx()
        {
            foreach (KeyValuePair<int, ConfigDataActivityInfo> pair in this.m_ConfigDataActivityInfoData)
            {
                yield return pair.Value;
            }
        }

        /// <summary>
        /// Any int is a valid key, including zero and negatives. A key that no row carries simply
        /// returns null.
        /// </summary>
        public ConfigDataAgeFeatsPoolInfo GetConfigDataAgeFeatsPoolInfo(int key)
        {
            ConfigDataAgeFeatsPoolInfo info;
            if (this.m_ConfigDataAgeFeatsPoolInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// Callers that only need to read should prefer the lookup above. Writing through this
        /// reference alters the shared table.
        /// </summary>
        public Dictionary<int, ConfigDataAgeFeatsPoolInfo> GetAllConfigDataAgeFeatsPoolInfo()
        {
            return this.m_ConfigDataAgeFeatsPoolInfoData;
        }

        /// <summary>
        /// Yields values only, with no IDs. Their order follows the dictionary's enumeration and is
        /// not guaranteed to follow ID order.
        /// </summary>
        public IEnumerable GetAllConfigDataAgeFeatsPoolInfoEx()
        {
            foreach (KeyValuePair<int, ConfigDataAgeFeatsPoolInfo> pair in this.m_ConfigDataAgeFeatsPoolInfoData)
            {
                yield return pair.Value;
            }
        }

        public ConfigDataAgeInfo GetConfigDataAgeInfo(int key)
        {
            ConfigDataAgeInfo info;
            if (this.m_ConfigDataAgeInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// Returns the same reference on every call. Two callers holding it see each other's
        /// changes immediately.
        /// </summary>
        public Dictionary<int, ConfigDataAgeInfo> GetAllConfigDataAgeInfo()
        {
            return this.m_ConfigDataAgeInfoData;
        }

        /// <summary>
        /// Enumerating the result twice runs the loop twice over the current contents. Rows added
        /// between the two passes therefore show up in the second one.
        /// </summary>
        public IEnumerable GetAllConfigDataAgeInfoEx()
        {
            foreach (KeyValuePair<int, ConfigDataAgeInfo> pair in this.m_ConfigDataAgeInfoData)
            {
                yield return pair.Value;
            }
        }

        /// <summary>
        /// Returns null both when the ID is absent and when the stored value itself is null, so a
        /// null result cannot tell the two apart.
        /// </summary>
        public ConfigDataAllianceIconBGList GetConfigDataAllianceIconBGList(int key)
        {
            ConfigDataAllianceIconBGList list;
            if (this.m_ConfigDataAllianceIconBGListData.TryGetValue(key, out list))
            {
                return list;
            }
            return null;
        }

        public Dictionary<int, ConfigDataAllianceIconBGList> GetAllConfigDataAllianceIconBGList()
        {
            return this.m_ConfigDataAllianceIconBGListData;
        }

        /// <summary>
        /// Each item must be cast to ConfigDataAllianceIconBGList, since the sequence is untyped.
        /// </summary>
        public IEnumerable GetAllConfigDataAllianceIconBGListEx()
        {
            foreach (KeyValuePair<int, ConfigDataAllianceIconBGList> pair in this.m_ConfigDataAllianceIconBGListData)
            {
                yield return pair.Value;
            }
        }

        public ConfigDataAllianceIconPaintingList GetConfigDataAllianceIconPaintingList(int key)
        {
            ConfigDataAllianceIconPaintingList list;
            if (this.m_ConfigDataAllianceIconPaintingListData.TryGetValue(key, out list))
            {
                return list;
            }
            return null;
        }

        public Dictionary<int, ConfigDataAllianceIconPaintingList> GetAllConfigDataAllianceIconPaintingList()
        {
            return this.m_ConfigDataAllianceIconPaintingListData;
        }

        public IEnumerable GetAllConfigDataAllianceIconPaintingListEx()
        {
            foreach (KeyValuePair<int, ConfigDataAllianceIconPaintingList> pair in this.m_ConfigDataAllianceIconPaintingListData)
            {
                yield return pair.Value;
            }
        }

        /// <summary>
        /// Same null-on-miss rule as the other single-row getters, applied to ammo rows.
        /// </summary>
        public ConfigDataAmmoInfo GetConfigDataAmmoInfo(int key)
        {
            ConfigDataAmmoInfo info;
            if (this.m_ConfigDataAmmoInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// The dictionary returned is empty, not null, if no ammo rows were added, provided the
        /// field was created beforehand.
        /// </summary>
        public Dictionary<int, ConfigDataAmmoInfo> GetAllConfigDataAmmoInfo()
        {
            return this.m_ConfigDataAmmoInfoData;
        }

        public IEnumerable GetAllConfigDataAmmoInfoEx()
        {
            foreach (KeyValuePair<int, ConfigDataAmmoInfo> pair in this.m_ConfigDataAmmoInfoData)
            {
                yield return pair.Value;
            }
        }

        /// <summary>
        /// A miss costs one hash lookup and no exception, so it is cheap to probe IDs that may not
        /// exist.
        /// </summary>
        public ConfigDataAuctionItemInfo GetConfigDataAuctionItemInfo(int key)
        {
            ConfigDataAuctionItemInfo info;
            if (this.m_ConfigDataAuctionItemInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        public Dictionary<int, ConfigDataAuctionItemInfo> GetAllConfigDataAuctionItemInfo()
        {
            return this.m_ConfigDataAuctionItemInfoData;
        }

        public IEnumerable GetAllConfigDataAuctionItemInfoEx()
        {
            foreach (KeyValuePair<int, ConfigDataAuctionItemInfo> pair in this.m_ConfigDataAuctionItemInfoData)
            {
                yield return pair.Value;
            }
        }

        /// <summary>
        /// Returns the stored instance itself. Changing its members changes the row for every other
        /// reader.
        /// </summary>
        public ConfigDataAutoSaleItemListInfo GetConfigDataAutoSaleItemListInfo(int key)
        {
            ConfigDataAutoSaleItemListInfo info;
            if (this.m_ConfigDataAutoSaleItemListInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        public Dictionary<int, ConfigDataAutoSaleItemListInfo> GetAllConfigDataAutoSaleItemListInfo()
        {
            return this.m_ConfigDataAutoSaleItemListInfoData;
        }

        public IEnumerable GetAllConfigDataAutoSaleItemListInfoEx()
        {
            foreach (KeyValuePair<int, ConfigDataAutoSaleItemListInfo> pair in this.m_ConfigDataAutoSaleItemListInfoData)
            {
                yield return pair.Value;
            }
        }

        /// <summary>
        /// The lookup is an exact match on the int ID, with no fallback to a nearby or default row.
        /// </summary>
        public ConfigDataBattlePassChallangeQuestAccRewardInfo GetConfigDataBattlePassChallangeQuestAccRewardInfo(int key)
        {
            ConfigDataBattlePassChallangeQuestAccRewardInfo info;
            if (this.m_ConfigDataBattlePassChallangeQuestAccRewardInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        public Dictionary<int, ConfigDataBattlePassChallangeQuestAccRewardInfo> GetAllConfigDataBattlePassChallangeQuestAccRewardInfo()
        {
            return this.m_ConfigDataBattlePassChallangeQuestAccRewardInfoData;
        }

        /// <summary>
        /// The sequence is lazy, so calling this method alone does not touch the dictionary until
        /// iteration begins.
        /// </summary>
        public IEnumerable GetAllConfigDataBattlePassChallangeQuestAccRewardInfoEx()
        {
            foreach (KeyValuePair<int, ConfigDataBattlePassChallangeQuestAccRewardInfo> pair in this.m_ConfigDataBattlePassChallangeQuestAccRewardInfoData)
            {
                yield return pair.Value;
            }
        }

        public ConfigDataBattlePassChallangeQuestGroupInfo GetConfigDataBattlePassChallangeQuestGroupInfo(int key)
        {
            ConfigDataBattlePassChallangeQuestGroupInfo info;
            if (this.m_ConfigDataBattlePassChallangeQuestGroupInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        public Dictionary<int, ConfigDataBattlePassChallangeQuestGroupInfo> GetAllConfigDataBattlePassChallangeQuestGroupInfo()
        {
            return this.m_ConfigDataBattlePassChallangeQuestGroupInfoData;
        }

        public IEnumerable GetAllConfigDataBattlePassChallangeQuestGroupInfoEx()
        {
            foreach (KeyValuePair<int, ConfigDataBattlePassChallangeQuestGroupInfo> pair in this.m_ConfigDataBattlePassChallangeQuestGroupInfoData)
            {
                yield return pair.Value;
            }
        }

        /// <summary>
        /// Level rows are fetched only by their own ID. There is no ordering or range search here.
        /// </summary>
        public ConfigDataBattlePassLevelInfo GetConfigDataBattlePassLevelInfo(int key)
        {
            ConfigDataBattlePassLevelInfo info;
            if (this.m_ConfigDataBattlePassLevelInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        public Dictionary<int, ConfigDataBattlePassLevelInfo> GetAllConfigDataBattlePassLevelInfo()
        {
            return this.m_ConfigDataBattlePassLevelInfoData;
        }

        public IEnumerable GetAllConfigDataBattlePassLevelInfoEx()
        {
            foreach (KeyValuePair<int, ConfigDataBattlePassLevelInfo> pair in this.m_ConfigDataBattlePassLevelInfoData)
            {
                yield return pair.Value;
            }
        }

        /// <summary>
        /// Returns null for a period ID that was never loaded, the same as for any other miss.
        /// </summary>
        public ConfigDataBattlePassPeriodInfo GetConfigDataBattlePassPeriodInfo(int key)
        {
            ConfigDataBattlePassPeriodInfo info;
            if (this.m_ConfigDataBattlePassPeriodInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        public Dictionary<int, ConfigDataBattlePassPeriodInfo> GetAllConfigDataBattlePassPeriodInfo()
        {
            return this.m_ConfigDataBattlePassPeriodInfoData;
        }

        public IEnumerable GetAllConfigDataBattlePassPeriodInfoEx()
        {
            foreach (KeyValuePair<int, ConfigDataBattlePassPeriodInfo> pair in this.m_ConfigDataBattlePassPeriodInfoData)
            {
                yield return pair.Value;
            }
        }

        /// <summary>
        /// Black-market rows follow the same rule: the stored object on a hit, null on a miss.
        /// </summary>
        public ConfigDataBlackMarketShopItemInfo GetConfigDataBlackMarketShopItemInfo(int key)
        {
            ConfigDataBlackMarketShopItemInfo info;
            if (this.m_ConfigDataBlackMarketShopItemInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        public Dictionary<int, ConfigDataBlackMarketShopItemInfo> GetAllConfigDataBlackMarketShopItemInfo()
        {
            return this.m_ConfigDataBlackMarketShopItemInfoData;
        }

        public IEnumerable GetAllConfigDataBlackMarketShopItemInfoEx()
        {
            foreach (KeyValuePair<int, ConfigDataBlackMarketShopItemInfo> pair in this.m_ConfigDataBlackMarketShopItemInfoData)
            {
                yield return pair.Value;
            }
        }

        /// <summary>
        /// Category and type rows, here and below, sit in separate dictionaries, so the same ID can
        /// name different rows in each.
        /// </summary>
        public ConfigDataBlueprintCategoryInfo GetConfigDataBlueprintCategoryInfo(int key)
        {
            ConfigDataBlueprintCategoryInfo info;
            if (this.m_ConfigDataBlueprintCategoryInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        public Dictionary<int, ConfigDataBlueprintCategoryInfo> GetAllConfigDataBlueprintCategoryInfo()
        {
            return this.m_ConfigDataBlueprintCategoryInfoData;
        }

        public IEnumerable GetAllConfigDataBlueprintCategoryInfoEx()
        {
            foreach (KeyValuePair<int, ConfigDataBlueprintCategoryInfo> pair in this.m_ConfigDataBlueprintCategoryInfoData)
            {
                yield return pair.Value;
            }
        }

        public ConfigDataBlueprintTypeInfo GetConfigDataBlueprintTypeInfo(int key)
        {
            ConfigDataBlueprintTypeInfo info;
            if (this.m_ConfigDataBlueprintTypeInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        public Dictionary<int, ConfigDataBlueprintTypeInfo> GetAllConfigDataBlueprintTypeInfo()
        {
            return this.m_ConfigDataBlueprintTypeInfoData;
        }

        public IEnumerable GetAllConfigDataBlueprintTypeInfoEx()
        {
            foreach (KeyValuePair<int, ConfigDataBlueprintTypeInfo> pair in this.m_ConfigDataBlueprintTypeInfoData)
            {
                yield return pair.Value;
            }
        }

        /// <summary>
        /// Branch-story category rows are looked up independently of the quest rows that follow.
        /// </summary>
        public ConfigDataBranchStoryCategoryInfo GetConfigDataBranchStoryCategoryInfo(int key)
        {
            ConfigDataBranchStoryCategoryInfo info;
            if (this.m_ConfigDataBranchStoryCategoryInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        public Dictionary<int, ConfigDataBranchStoryCategoryInfo> GetAllConfigDataBranchStoryCategoryInfo()
        {
            return this.m_ConfigDataBranchStoryCategoryInfoData;
        }

        public IEnumerable GetAllConfigDataBranchStoryCategoryInfoEx()
        {
            foreach (KeyValuePair<int, ConfigDataBranchStoryCategoryInfo> pair in this.m_ConfigDataBranchStoryCategoryInfoData)
            {
                yield return pair.Value;
            }
        }

        /// <summary>
        /// Holds one row per ID. Duplicates could not have been added, because Add rejects them
        /// while loading.
        /// </summary>
        public ConfigDataBranchStoryQuestExInfo GetConfigDataBranchStoryQuestExInfo(int key)
        {
            ConfigDataBranchStoryQuestExInfo info;
            if (this.m_ConfigDataBranchStoryQuestExInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        public Dictionary<int, ConfigDataBranchStoryQuestExInfo> GetAllConfigDataBranchStoryQuestExInfo()
        {
            return this.m_ConfigDataBranchStoryQuestExInfoData;
        }

        public IEnumerable GetAllConfigDataBranchStoryQuestExInfoEx()
        {
            foreach (KeyValuePair<int, ConfigDataBranchStoryQuestExInfo> pair in this.m_ConfigDataBranchStoryQuestExInfoData)
            {
                yield return pair.Value;
            }
        }

        /// <summary>
        /// Returns null for an unknown list ID, and callers must check before using the result.
        /// </summary>
        public ConfigDataBranchStoryQuestListInfo GetConfigDataBranchStoryQuestListInfo(int key)
        {
            ConfigDataBranchStoryQuestListInfo info;
            if (this.m_ConfigDataBranchStoryQuestListInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        public Dictionary<int, ConfigDataBranchStoryQuestListInfo> GetAllConfigDataBranchStoryQuestListInfo()
        {
            return this.m_ConfigDataBranchStoryQuestListInfoData;
        }

        public IEnumerable GetAllConfigDataBranchStoryQuestListInfoEx()
        {
            foreach (KeyValuePair<int, ConfigDataBranchStoryQuestListInfo> pair in this.m_ConfigDataBranchStoryQuestListInfoData)
            {
                yield return pair.Value;
            }
        }

        /// <summary>
        /// Buff-effect rows are fetched by ID with the same TryGetValue pattern: the row if
        /// present, otherwise null.
        /// </summary>
        public ConfigDataBufEffectInfo GetConfigDataBufEffectInfo(int key)
        {
            ConfigDataBufEffectInfo info;
            if (this.m_ConfigDataBufEffectInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }
    }
}
