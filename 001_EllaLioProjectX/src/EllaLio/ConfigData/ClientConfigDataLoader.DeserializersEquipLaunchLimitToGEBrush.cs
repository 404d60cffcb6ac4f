/*
 * Reads protobuf-encoded config tables out of byte assets and fills one ID-keyed map per record
 * type. Nineteen private methods each handle one record type in the same steps. Each wraps the
 * asset's bytes in a memory stream and, only in some cases, fetches an extension type-info object
 * for the record type. It then decodes the whole stream as a list of records and adds every record
 * to that type's map field under the record's ID. The maps are fields of the class, and none of
 * these methods clears its map first, so a second call adds the same IDs again on top of the first
 * set.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ZendaNex.Runtime.Resource;

namespace EllaLio.ConfigData {
    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader {
        /// <summary>
        /// Fills m_ConfigDataEquipLaunchLimitInfoData from one asset. The inThreading flag only
        /// decides whether an extension type-info lookup is made; decoding and insertion run the
        /// same way in either case.
        /// </summary>
        private void DeserializFunc4ConfigDataEquipLaunchLimitInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            // The using block ties the stream's lifetime to this method: it is disposed after the
            // log line, or as soon as any step inside throws. A new stream starts at position
            // zero, which is where the deserializer begins reading.
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                // Stays null unless both conditions below hold, and null is what the deserializer
                // then receives.
                ProtoBuf.IProtobufExtensionTypeInfo instanceGetter = null;
                // Because && short-circuits, Application.isPlaying is not read at all when
                // inThreading is true. Outside play mode in the Unity editor isPlaying is false,
                // so the getter also stays null there.
                if (!inThreading && Application.isPlaying)
                {
                    // The lookup key is the type's full name, namespace included, so renaming or
                    // moving ConfigDataEquipLaunchLimitInfo changes the key passed to the handler.
                    instanceGetter = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataEquipLaunchLimitInfo).FullName);
                }
                // The second argument is null, so no existing object is handed in, and the type
                // argument asks for the whole list of records in one pass. The as cast yields null
                // if the result is null or not that list type, and the foreach below would then
                // throw NullReferenceException before any record is added.
                var desializedList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataEquipLaunchLimitInfo>), instanceGetter) as List<ConfigDataEquipLaunchLimitInfo>;
                // An empty list adds nothing but still reaches the log line, so the success
                // message does not mean the table had rows.
                foreach (var item in desializedList)
                {
                    // Each record goes in under item.ID. Records already in the map from an
                    // earlier call are kept, since nothing in this method removes them.
                    m_ConfigDataEquipLaunchLimitInfoData.Add(item.ID, item);
                }
                // Reached only when decoding and every Add finished without throwing, so a table
                // whose line is missing from the log is the one whose load stopped.
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataEquipLaunchLimitInfo");
            }
        }


        /// <summary>
        /// Same steps as the launch-limit loader above, aimed at ConfigDataEquipLimitInfo and
        /// m_ConfigDataEquipLimitInfoData. These methods call no common helper, so a change to the
        /// pattern has to be repeated in each of them.
        /// </summary>
        private void DeserializFunc4ConfigDataEquipLimitInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                ProtoBuf.IProtobufExtensionTypeInfo instanceGetter = null;
                if (!inThreading && Application.isPlaying)
                {
                    instanceGetter = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataEquipLimitInfo).FullName);
                }
                var desializedList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataEquipLimitInfo>), instanceGetter) as List<ConfigDataEquipLimitInfo>;
                foreach (var item in desializedList)
                {
                    m_ConfigDataEquipLimitInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataEquipLimitInfo");
            }
        }


        /// <summary>
        /// Loads ConfigDataEquipShipLimitInfo records. If the asset holds three records with IDs 1,
        /// 2 and 5, the map gains exactly those three keys, and the log line prints once, after the
        /// third Add.
        /// </summary>
        private void DeserializFunc4ConfigDataEquipShipLimitInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                ProtoBuf.IProtobufExtensionTypeInfo instanceGetter = null;
                if (!inThreading && Application.isPlaying)
                {
                    instanceGetter = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataEquipShipLimitInfo).FullName);
                }
                var desializedList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataEquipShipLimitInfo>), instanceGetter) as List<ConfigDataEquipShipLimitInfo>;
                foreach (var item in desializedList)
                {
                    m_ConfigDataEquipShipLimitInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataEquipShipLimitInfo");
            }
        }


        /// <summary>
        /// Fills m_ConfigDataErrorCodeTipData. Because the map is keyed by item.ID, the ID values
        /// stored in the asset, not the order of rows, decide how each entry is found later.
        /// </summary>
        private void DeserializFunc4ConfigDataErrorCodeTip(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                ProtoBuf.IProtobufExtensionTypeInfo instanceGetter = null;
                if (!inThreading && Application.isPlaying)
                {
                    instanceGetter = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataErrorCodeTip).FullName);
                }
                // The list type passed here and the type used for the extension lookup above both
                // name ConfigDataErrorCodeTip. Copying this method for a new table means changing
                // the typeof arguments, the cast, the map field and the log text together.
                var desializedList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataErrorCodeTip>), instanceGetter) as List<ConfigDataErrorCodeTip>;
                foreach (var item in desializedList)
                {
                    m_ConfigDataErrorCodeTipData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataErrorCodeTip");
            }
        }


        /// <summary>
        /// With inThreading true the deserializer gets a null extension getter, exactly as it does
        /// outside play mode, so those two cases take the same decoding path here.
        /// </summary>
        private void DeserializFunc4ConfigDataExploreTicketInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                ProtoBuf.IProtobufExtensionTypeInfo instanceGetter = null;
                if (!inThreading && Application.isPlaying)
                {
                    instanceGetter = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataExploreTicketInfo).FullName);
                }
                var desializedList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataExploreTicketInfo>), instanceGetter) as List<ConfigDataExploreTicketInfo>;
                foreach (var item in desializedList)
                {
                    m_ConfigDataExploreTicketInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataExploreTicketInfo");
            }
        }


        /// <summary>
        /// Fills m_ConfigDataFactionCreditLevelInfoData. An exception from GetBytes, the lookup,
        /// the deserializer or an Add ends the method early. Rows added before a failing Add stay
        /// in the map, so a partial table can remain.
        /// </summary>
        private void DeserializFunc4ConfigDataFactionCreditLevelInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                ProtoBuf.IProtobufExtensionTypeInfo instanceGetter = null;
                if (!inThreading && Application.isPlaying)
                {
                    instanceGetter = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataFactionCreditLevelInfo).FullName);
                }
                var desializedList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataFactionCreditLevelInfo>), instanceGetter) as List<ConfigDataFactionCreditLevelInfo>;
                foreach (var item in desializedList)
                {
                    m_ConfigDataFactionCreditLevelInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataFactionCreditLevelInfo");
            }
        }


        /// <summary>
        /// Loads ConfigDataFactionCreditLevelRewardInfo into its own map. Nothing in this method
        /// reads the credit level map filled just above, and that method does not read this one.
        /// </summary>
        private void DeserializFunc4ConfigDataFactionCreditLevelRewardInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                ProtoBuf.IProtobufExtensionTypeInfo instanceGetter = null;
                if (!inThreading && Application.isPlaying)
                {
                    instanceGetter = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataFactionCreditLevelRewardInfo).FullName);
                }
                var desializedList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataFactionCreditLevelRewardInfo>), instanceGetter) as List<ConfigDataFactionCreditLevelRewardInfo>;
                foreach (var item in desializedList)
                {
                    m_ConfigDataFactionCreditLevelRewardInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataFactionCreditLevelRewardInfo");
            }
        }


        private void DeserializFunc4ConfigDataFactionCreditModifyRelativeInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                ProtoBuf.IProtobufExtensionTypeInfo instanceGetter = null;
                if (!inThreading && Application.isPlaying)
                {
                    instanceGetter = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataFactionCreditModifyRelativeInfo).FullName);
                }
                // RuntimeTypeModel.Default is protobuf-net's shared default model, so every loader
                // in this file decodes through the same model instance.
                var desializedList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataFactionCreditModifyRelativeInfo>), instanceGetter) as List<ConfigDataFactionCreditModifyRelativeInfo>;
                foreach (var item in desializedList)
                {
                    m_ConfigDataFactionCreditModifyRelativeInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataFactionCreditModifyRelativeInfo");
            }
        }


        /// <summary>
        /// Builds m_ConfigDataFactionCreditNpcInfoData from the asset bytes, one entry per decoded
        /// record.
        /// </summary>
        private void DeserializFunc4ConfigDataFactionCreditNpcInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                ProtoBuf.IProtobufExtensionTypeInfo instanceGetter = null;
                if (!inThreading && Application.isPlaying)
                {
                    instanceGetter = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataFactionCreditNpcInfo).FullName);
                }
                var desializedList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataFactionCreditNpcInfo>), instanceGetter) as List<ConfigDataFactionCreditNpcInfo>;
                // Runs once per decoded record in list order. With a one-record asset whose ID is
                // 7, the map gains a single entry under 7 before the log line runs.
                foreach (var item in desializedList)
                {
                    m_ConfigDataFactionCreditNpcInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataFactionCreditNpcInfo");
            }
        }


        /// <summary>
        /// Loads the weekly reward records. The record type and field here differ from the next
        /// loader's only by the Level part of their names, so each edit has to name the intended
        /// pair.
        /// </summary>
        private void DeserializFunc4ConfigDataFactionCreditQuestWeeklyRewardInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                ProtoBuf.IProtobufExtensionTypeInfo instanceGetter = null;
                if (!inThreading && Application.isPlaying)
                {
                    instanceGetter = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataFactionCreditQuestWeeklyRewardInfo).FullName);
                }
                var desializedList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataFactionCreditQuestWeeklyRewardInfo>), instanceGetter) as List<ConfigDataFactionCreditQuestWeeklyRewardInfo>;
                foreach (var item in desializedList)
                {
                    m_ConfigDataFactionCreditQuestWeeklyRewardInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataFactionCreditQuestWeeklyRewardInfo");
            }
        }


        /// <summary>
        /// Fills m_ConfigDataFactionCreditQuestWeeklyRewardLevelInfoData from its own asset,
        /// separate from the weekly reward table handled just above.
        /// </summary>
        private void DeserializFunc4ConfigDataFactionCreditQuestWeeklyRewardLevelInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                ProtoBuf.IProtobufExtensionTypeInfo instanceGetter = null;
                if (!inThreading && Application.isPlaying)
                {
                    instanceGetter = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataFactionCreditQuestWeeklyRewardLevelInfo).FullName);
                }
                var desializedList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataFactionCreditQuestWeeklyRewardLevelInfo>), instanceGetter) as List<ConfigDataFactionCreditQuestWeeklyRewardLevelInfo>;
                foreach (var item in desializedList)
                {
                    m_ConfigDataFactionCreditQuestWeeklyRewardLevelInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataFactionCreditQuestWeeklyRewardLevelInfo");
            }
        }


        /// <summary>
        /// Loads ConfigDataFactionInfo. The debug text names the record type as a literal string,
        /// so it won't follow a rename of the type the way typeof(...).FullName does.
        /// </summary>
        private void DeserializFunc4ConfigDataFactionInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                ProtoBuf.IProtobufExtensionTypeInfo instanceGetter = null;
                if (!inThreading && Application.isPlaying)
                {
                    instanceGetter = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataFactionInfo).FullName);
                }
                var desializedList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataFactionInfo>), instanceGetter) as List<ConfigDataFactionInfo>;
                foreach (var item in desializedList)
                {
                    m_ConfigDataFactionInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataFactionInfo");
            }
        }


        /// <summary>
        /// Fills m_ConfigDataFlagShipEquipRelativeInfoData, following the same stream, lookup,
        /// decode and insert order as every other loader here.
        /// </summary>
        private void DeserializFunc4ConfigDataFlagShipEquipRelativeInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                ProtoBuf.IProtobufExtensionTypeInfo instanceGetter = null;
                if (!inThreading && Application.isPlaying)
                {
                    instanceGetter = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataFlagShipEquipRelativeInfo).FullName);
                }
                var desializedList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataFlagShipEquipRelativeInfo>), instanceGetter) as List<ConfigDataFlagShipEquipRelativeInfo>;
                foreach (var item in desializedList)
                {
                    m_ConfigDataFlagShipEquipRelativeInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataFlagShipEquipRelativeInfo");
            }
        }


        /// <summary>
        /// Loads ConfigDataFlagShipRelativeData records into m_ConfigDataFlagShipRelativeDataData,
        /// keyed by each record's ID.
        /// </summary>
        private void DeserializFunc4ConfigDataFlagShipRelativeData(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                ProtoBuf.IProtobufExtensionTypeInfo instanceGetter = null;
                if (!inThreading && Application.isPlaying)
                {
                    instanceGetter = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataFlagShipRelativeData).FullName);
                }
                var desializedList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataFlagShipRelativeData>), instanceGetter) as List<ConfigDataFlagShipRelativeData>;
                foreach (var item in desializedList)
                {
                    m_ConfigDataFlagShipRelativeDataData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataFlagShipRelativeData");
            }
        }


        /// <summary>
        /// Fills the flagship weapon map. The extension lookup still runs on the non-threaded,
        /// playing path even when the asset turns out to hold no records.
        /// </summary>
        private void DeserializFunc4ConfigDataFlagShipWeaponRelativeInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                ProtoBuf.IProtobufExtensionTypeInfo instanceGetter = null;
                if (!inThreading && Application.isPlaying)
                {
                    instanceGetter = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataFlagShipWeaponRelativeInfo).FullName);
                }
                var desializedList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataFlagShipWeaponRelativeInfo>), instanceGetter) as List<ConfigDataFlagShipWeaponRelativeInfo>;
                foreach (var item in desializedList)
                {
                    m_ConfigDataFlagShipWeaponRelativeInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataFlagShipWeaponRelativeInfo");
            }
        }


        /// <summary>
        /// Loads fleet formation records. The list is decoded in full before any Add, so a decode
        /// failure partway through the bytes adds none of this asset's records.
        /// </summary>
        private void DeserializFunc4ConfigDataFleetFormationInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                ProtoBuf.IProtobufExtensionTypeInfo instanceGetter = null;
                if (!inThreading && Application.isPlaying)
                {
                    instanceGetter = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataFleetFormationInfo).FullName);
                }
                var desializedList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataFleetFormationInfo>), instanceGetter) as List<ConfigDataFleetFormationInfo>;
                foreach (var item in desializedList)
                {
                    m_ConfigDataFleetFormationInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataFleetFormationInfo");
            }
        }


        /// <summary>
        /// Fills m_ConfigDataFleetPositionInfoData. The stream is disposed whether this method
        /// returns normally or throws.
        /// </summary>
        private void DeserializFunc4ConfigDataFleetPositionInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                ProtoBuf.IProtobufExtensionTypeInfo instanceGetter = null;
                if (!inThreading && Application.isPlaying)
                {
                    instanceGetter = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataFleetPositionInfo).FullName);
                }
                var desializedList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataFleetPositionInfo>), instanceGetter) as List<ConfigDataFleetPositionInfo>;
                foreach (var item in desializedList)
                {
                    m_ConfigDataFleetPositionInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataFleetPositionInfo");
            }
        }


        /// <summary>
        /// Loads ConfigDataFreeSignalLevelLimit records. Like the others, it keys each record by
        /// its ID member.
        /// </summary>
        private void DeserializFunc4ConfigDataFreeSignalLevelLimit(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                ProtoBuf.IProtobufExtensionTypeInfo instanceGetter = null;
                if (!inThreading && Application.isPlaying)
                {
                    instanceGetter = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataFreeSignalLevelLimit).FullName);
                }
                var desializedList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataFreeSignalLevelLimit>), instanceGetter) as List<ConfigDataFreeSignalLevelLimit>;
                foreach (var item in desializedList)
                {
                    m_ConfigDataFreeSignalLevelLimitData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataFreeSignalLevelLimit");
            }
        }


        /// <summary>
        /// Fills m_ConfigDataGEBrushInfoData. Its log text has the same fixed prefix as every other
        /// loader here, followed by the type name, so a log can be searched for which tables
        /// finished.
        /// </summary>
        private void DeserializFunc4ConfigDataGEBrushInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (var ms = new System.IO.MemoryStream(asset.GetBytes()))
            {
                ProtoBuf.IProtobufExtensionTypeInfo instanceGetter = null;
                if (!inThreading && Application.isPlaying)
                {
                    instanceGetter = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGEBrushInfo).FullName);
                }
                var desializedList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGEBrushInfo>), instanceGetter) as List<ConfigDataGEBrushInfo>;
                foreach (var item in desializedList)
                {
                    // Two records with equal IDs both reach this Add, since the decoded list is
                    // not filtered first.
                    m_ConfigDataGEBrushInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGEBrushInfo");
            }
        }
    }
}
