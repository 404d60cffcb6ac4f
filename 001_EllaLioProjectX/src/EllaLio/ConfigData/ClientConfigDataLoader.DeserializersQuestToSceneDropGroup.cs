/*
 * Turns serialized configuration tables into in-memory lookup maps, with one private method per
 * record type and the same steps in each. A method wraps the asset's bytes in a MemoryStream and
 * deserializes the whole payload as a List of its record type through protobuf-net's default
 * RuntimeTypeModel. It then adds every record to that type's own m_...Data map, keyed by the
 * record's ID. Extension type info is fetched for the record type only when inThreading is false
 * and the application is playing; otherwise null is passed. The methods share no state except
 * through their separate maps, and none of them depends on another having run first.
 */
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using System.IO;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ZendaNex.Runtime.Resource;

namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// Loads the quest addition reward table into m_ConfigDataQuestAdditionRewardInfoData. The
        /// other methods in this file repeat these steps with only the record type and the target
        /// map changed, so a change to the pattern here usually has to be copied into each of them.
        /// </summary>
        private void DeserializFunc4ConfigDataQuestAdditionRewardInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            // The using block disposes the stream however the method exits, whether it finishes or
            // an exception comes from deserialization or from Add.
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                // Null is the default, and it is what reaches the deserializer on background
                // threads and outside play mode.
                var extObj = (IProtobufExtensionTypeInfo)null;

                // inThreading is tested before Application.isPlaying, so when the caller reports a
                // background thread, neither the Unity property nor the extension handler is
                // touched.
                if (!inThreading)
                {
                    if (UnityEngine.Application.isPlaying)
                    {
                        extObj = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataQuestAdditionRewardInfo).FullName);
                    }
                }
                // The payload holds one serialized List of records; passing null as the existing
                // value makes protobuf-net build a new list instead of merging into one. If the
                // result is not that list type, the as-cast yields null and the foreach below
                // throws NullReferenceException before anything is added.
                var configDataArray = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataQuestAdditionRewardInfo>), extObj) as List<ConfigDataQuestAdditionRewardInfo>;

                foreach (var configData in configDataArray)
                {
                    // Records are added in payload order, keyed by ID. The map is not cleared
                    // first, so if it is a Dictionary, a repeated ID throws ArgumentException.
                    // Earlier records then stay in the map and the log line is skipped.
                    m_ConfigDataQuestAdditionRewardInfoData.Add(configData.ID, configData);
                }
                // This line is reached only after every record has been added, so its log entry
                // marks a complete load of this table.
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataQuestAdditionRewardInfo");
            }
        }
        private void DeserializFunc4ConfigDataQuestAdditionRewardListInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                var extObj = (IProtobufExtensionTypeInfo)null;

                if (!inThreading)
                {
                    if (UnityEngine.Application.isPlaying)
                    {
                        // The lookup key for extension info is the record type's
                        // namespace-qualified FullName, not the short class name.
                        extObj = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataQuestAdditionRewardListInfo).FullName);
                    }
                }
                var configDataArray = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataQuestAdditionRewardListInfo>), extObj) as List<ConfigDataQuestAdditionRewardListInfo>;

                foreach (var configData in configDataArray)
                {
                    // Example: a payload with records whose IDs are 1, 2 and 5 leaves three
                    // entries, found as [1], [2] and [5]. The deserialized list itself is
                    // discarded after the loop.
                    m_ConfigDataQuestAdditionRewardListInfoData.Add(configData.ID, configData);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataQuestAdditionRewardListInfo");
            }
        }
        /// <summary>
        /// Same steps for ConfigDataQuestCompleteCondParamEx; only the element type of the
        /// deserialized list and the destination map differ.
        /// </summary>
        private void DeserializFunc4ConfigDataQuestCompleteCondParamEx(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                var extObj = (IProtobufExtensionTypeInfo)null;

                if (!inThreading)
                {
                    // In the Unity Editor outside play mode, isPlaying is false, so a table loaded
                    // there is deserialized without extension info even on the main thread.
                    if (UnityEngine.Application.isPlaying)
                    {
                        extObj = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataQuestCompleteCondParamEx).FullName);
                    }
                }
                var configDataArray = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataQuestCompleteCondParamEx>), extObj) as List<ConfigDataQuestCompleteCondParamEx>;

                foreach (var configData in configDataArray)
                {
                    m_ConfigDataQuestCompleteCondParamExData.Add(configData.ID, configData);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataQuestCompleteCondParamEx");
            }
        }
        private void DeserializFunc4ConfigDataQuestEnvirmentCustomString(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                var extObj = (IProtobufExtensionTypeInfo)null;

                if (!inThreading)
                {
                    if (UnityEngine.Application.isPlaying)
                    {
                        extObj = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataQuestEnvirmentCustomString).FullName);
                    }
                }
                // The type handed to Deserialize and the type in the as-cast have to name the same
                // List; if they did not, the cast would give null and the loop would fail.
                var configDataArray = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataQuestEnvirmentCustomString>), extObj) as List<ConfigDataQuestEnvirmentCustomString>;

                foreach (var configData in configDataArray)
                {
                    m_ConfigDataQuestEnvirmentCustomStringData.Add(configData.ID, configData);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataQuestEnvirmentCustomString");
            }
        }
        private void DeserializFunc4ConfigDataQuestEnvirmentInstanceInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                var extObj = (IProtobufExtensionTypeInfo)null;

                if (!inThreading)
                {
                    if (UnityEngine.Application.isPlaying)
                    {
                        extObj = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataQuestEnvirmentInstanceInfo).FullName);
                    }
                }
                var configDataArray = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataQuestEnvirmentInstanceInfo>), extObj) as List<ConfigDataQuestEnvirmentInstanceInfo>;

                foreach (var configData in configDataArray)
                {
                    // Each record's ID becomes its key, so IDs inside this table must be distinct
                    // for the load to reach the log call.
                    m_ConfigDataQuestEnvirmentInstanceInfoData.Add(configData.ID, configData);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataQuestEnvirmentInstanceInfo");
            }
        }
        private void DeserializFunc4ConfigDataQuestGrandFactionRewardInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                var extObj = (IProtobufExtensionTypeInfo)null;

                if (!inThreading)
                {
                    if (UnityEngine.Application.isPlaying)
                    {
                        // Extension info is fetched fresh on each call and is not cached in a
                        // field here, so repeated loads on the main thread repeat the lookup.
                        extObj = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataQuestGrandFactionRewardInfo).FullName);
                    }
                }
                var configDataArray = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataQuestGrandFactionRewardInfo>), extObj) as List<ConfigDataQuestGrandFactionRewardInfo>;

                foreach (var configData in configDataArray)
                {
                    m_ConfigDataQuestGrandFactionRewardInfoData.Add(configData.ID, configData);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataQuestGrandFactionRewardInfo");
            }
        }
        /// <summary>
        /// Fills m_ConfigDataQuestInfoData. An exception inside Deserialize leaves this map
        /// untouched, while one raised during Add leaves it partly filled.
        /// </summary>
        private void DeserializFunc4ConfigDataQuestInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                var extObj = (IProtobufExtensionTypeInfo)null;

                if (!inThreading)
                {
                    if (UnityEngine.Application.isPlaying)
                    {
                        extObj = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataQuestInfo).FullName);
                    }
                }
                var configDataArray = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataQuestInfo>), extObj) as List<ConfigDataQuestInfo>;

                foreach (var configData in configDataArray)
                {
                    m_ConfigDataQuestInfoData.Add(configData.ID, configData);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataQuestInfo");
            }
        }
        private void DeserializFunc4ConfigDataQuestItemInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            // GetBytes supplies the whole serialized table, and the new stream starts reading it
            // at position zero.
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                var extObj = (IProtobufExtensionTypeInfo)null;

                if (!inThreading)
                {
                    if (UnityEngine.Application.isPlaying)
                    {
                        extObj = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataQuestItemInfo).FullName);
                    }
                }
                var configDataArray = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataQuestItemInfo>), extObj) as List<ConfigDataQuestItemInfo>;

                foreach (var configData in configDataArray)
                {
                    m_ConfigDataQuestItemInfoData.Add(configData.ID, configData);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataQuestItemInfo");
            }
        }
        private void DeserializFunc4ConfigDataQuestLevelInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                var extObj = (IProtobufExtensionTypeInfo)null;

                if (!inThreading)
                {
                    if (UnityEngine.Application.isPlaying)
                    {
                        extObj = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataQuestLevelInfo).FullName);
                    }
                }
                // Deserialize consumes the stream from its current position; nothing reads from ms
                // before this call, so the whole buffer is parsed.
                var configDataArray = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataQuestLevelInfo>), extObj) as List<ConfigDataQuestLevelInfo>;

                foreach (var configData in configDataArray)
                {
                    m_ConfigDataQuestLevelInfoData.Add(configData.ID, configData);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataQuestLevelInfo");
            }
        }
        private void DeserializFunc4ConfigDataRandomQuestPoolInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                var extObj = (IProtobufExtensionTypeInfo)null;

                if (!inThreading)
                {
                    if (UnityEngine.Application.isPlaying)
                    {
                        extObj = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataRandomQuestPoolInfo).FullName);
                    }
                }
                var configDataArray = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataRandomQuestPoolInfo>), extObj) as List<ConfigDataRandomQuestPoolInfo>;

                foreach (var configData in configDataArray)
                {
                    // Example: with records whose IDs are 10, 11 and 10, the first two are stored
                    // before the third Add meets the existing key 10.
                    m_ConfigDataRandomQuestPoolInfoData.Add(configData.ID, configData);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataRandomQuestPoolInfo");
            }
        }
        private void DeserializFunc4ConfigDataRankInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                var extObj = (IProtobufExtensionTypeInfo)null;

                if (!inThreading)
                {
                    // The two nested ifs act as a single condition: extension info is fetched only
                    // when both hold, i.e. not threaded and playing.
                    if (UnityEngine.Application.isPlaying)
                    {
                        extObj = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataRankInfo).FullName);
                    }
                }
                var configDataArray = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataRankInfo>), extObj) as List<ConfigDataRankInfo>;

                foreach (var configData in configDataArray)
                {
                    m_ConfigDataRankInfoData.Add(configData.ID, configData);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataRankInfo");
            }
        }
        private void DeserializFunc4ConfigDataRareWormholeActiveInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                var extObj = (IProtobufExtensionTypeInfo)null;

                if (!inThreading)
                {
                    if (UnityEngine.Application.isPlaying)
                    {
                        extObj = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataRareWormholeActiveInfo).FullName);
                    }
                }
                var configDataArray = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataRareWormholeActiveInfo>), extObj) as List<ConfigDataRareWormholeActiveInfo>;

                foreach (var configData in configDataArray)
                {
                    m_ConfigDataRareWormholeActiveInfoData.Add(configData.ID, configData);
                }
                // A successful load always ends in this log entry, even when the list held no
                // records and the map gained nothing.
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataRareWormholeActiveInfo");
            }
        }
        private void DeserializFunc4ConfigDataRareWormholePoolInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                var extObj = (IProtobufExtensionTypeInfo)null;

                if (!inThreading)
                {
                    if (UnityEngine.Application.isPlaying)
                    {
                        // The handler is reached through the static ProtobufExensionHelper.Handler
                        // property, so this method does not hold the handler itself.
                        extObj = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataRareWormholePoolInfo).FullName);
                    }
                }
                var configDataArray = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataRareWormholePoolInfo>), extObj) as List<ConfigDataRareWormholePoolInfo>;

                foreach (var configData in configDataArray)
                {
                    // Records go into m_ConfigDataRareWormholePoolInfoData, which only this method
                    // in the file writes.
                    m_ConfigDataRareWormholePoolInfoData.Add(configData.ID, configData);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataRareWormholePoolInfo");
            }
        }
        private void DeserializFunc4ConfigDataRechargeItemInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                var extObj = (IProtobufExtensionTypeInfo)null;

                if (!inThreading)
                {
                    if (UnityEngine.Application.isPlaying)
                    {
                        // When this call runs, its result replaces the null default and is passed
                        // straight to Deserialize below.
                        extObj = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataRechargeItemInfo).FullName);
                    }
                }
                var configDataArray = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataRechargeItemInfo>), extObj) as List<ConfigDataRechargeItemInfo>;

                foreach (var configData in configDataArray)
                {
                    // foreach walks the list in the order protobuf-net produced it, which follows
                    // the serialized order of the items.
                    m_ConfigDataRechargeItemInfoData.Add(configData.ID, configData);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataRechargeItemInfo");
            }
        }
        /// <summary>
        /// Reads the recharge reward description table; asset must be non-null, because GetBytes is
        /// called on it without a check.
        /// </summary>
        private void DeserializFunc4ConfigDataRechargeRewardItemDesc(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                var extObj = (IProtobufExtensionTypeInfo)null;

                if (!inThreading)
                {
                    if (UnityEngine.Application.isPlaying)
                    {
                        extObj = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataRechargeRewardItemDesc).FullName);
                    }
                }
                var configDataArray = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataRechargeRewardItemDesc>), extObj) as List<ConfigDataRechargeRewardItemDesc>;

                foreach (var configData in configDataArray)
                {
                    // Keys come only from configData.ID, so two records with different contents
                    // but the same ID cannot both be kept.
                    m_ConfigDataRechargeRewardItemDescData.Add(configData.ID, configData);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataRechargeRewardItemDesc");
            }
        }
        private void DeserializFunc4ConfigDataResourceShopItemCategoryInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                var extObj = (IProtobufExtensionTypeInfo)null;

                if (!inThreading)
                {
                    if (UnityEngine.Application.isPlaying)
                    {
                        // Outside play mode or when threaded, this lookup is skipped and the
                        // deserializer receives null for ConfigDataResourceShopItemCategoryInfo as
                        // well.
                        extObj = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataResourceShopItemCategoryInfo).FullName);
                    }
                }
                var configDataArray = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataResourceShopItemCategoryInfo>), extObj) as List<ConfigDataResourceShopItemCategoryInfo>;

                foreach (var configData in configDataArray)
                {
                    m_ConfigDataResourceShopItemCategoryInfoData.Add(configData.ID, configData);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataResourceShopItemCategoryInfo");
            }
        }
        /// <summary>
        /// Loads the sail report event settings; the inThreading flag only decides whether
        /// extension info is requested and changes nothing else in these steps.
        /// </summary>
        private void DeserializFunc4ConfigDataSailReportEventSetting(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                var extObj = (IProtobufExtensionTypeInfo)null;

                if (!inThreading)
                {
                    if (UnityEngine.Application.isPlaying)
                    {
                        extObj = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSailReportEventSetting).FullName);
                    }
                }
                // A record type with no protobuf mapping known to RuntimeTypeModel.Default fails
                // here, before the map is touched.
                var configDataArray = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataSailReportEventSetting>), extObj) as List<ConfigDataSailReportEventSetting>;

                foreach (var configData in configDataArray)
                {
                    m_ConfigDataSailReportEventSettingData.Add(configData.ID, configData);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSailReportEventSetting");
            }
        }
        /// <summary>
        /// Fills the scene camera animation clip table using the same sequence: stream, optional
        /// extension info, list deserialization, keyed insert, log.
        /// </summary>
        private void DeserializFunc4ConfigDataSceneCameraAnimationClipInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                var extObj = (IProtobufExtensionTypeInfo)null;

                if (!inThreading)
                {
                    if (UnityEngine.Application.isPlaying)
                    {
                        extObj = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSceneCameraAnimationClipInfo).FullName);
                    }
                }
                var configDataArray = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataSceneCameraAnimationClipInfo>), extObj) as List<ConfigDataSceneCameraAnimationClipInfo>;

                foreach (var configData in configDataArray)
                {
                    // After this loop, a lookup by a clip record's ID returns the same object
                    // instance that the deserializer created.
                    m_ConfigDataSceneCameraAnimationClipInfoData.Add(configData.ID, configData);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSceneCameraAnimationClipInfo");
            }
        }
        /// <summary>
        /// Loads the scene drop group table into m_ConfigDataSceneDropGroupInfoData, using the same
        /// asset-plus-flag signature as every other method here.
        /// </summary>
        private void DeserializFunc4ConfigDataSceneDropGroupInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                var extObj = (IProtobufExtensionTypeInfo)null;

                if (!inThreading)
                {
                    if (UnityEngine.Application.isPlaying)
                    {
                        extObj = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSceneDropGroupInfo).FullName);
                    }
                }
                var configDataArray = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataSceneDropGroupInfo>), extObj) as List<ConfigDataSceneDropGroupInfo>;

                foreach (var configData in configDataArray)
                {
                    // Insertion is the only write to this map in this file; the map must not
                    // already hold any ID from the payload if it rejects duplicate keys.
                    m_ConfigDataSceneDropGroupInfoData.Add(configData.ID, configData);
                }
                // Each table logs under its own type name, so the log shows which tables finished
                // loading and which stopped before this point.
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSceneDropGroupInfo");
            }
        }
    }
}
