/*
 * Decodes protobuf-encoded config tables into the loader's per-table lookup maps, with one method
 * per record type and the same steps in each. A method wraps the asset's bytes in a memory stream
 * and may fetch an extension type descriptor for its record type. It then deserializes the whole
 * stream as a list of records and adds each record to its own m_...Data map, keyed by the record's
 * ID. When inThreading is true, or the player is not running, no descriptor is requested and null
 * is passed instead. Each method writes only its own map, so the methods do not depend on each
 * other's call order.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ZendaNex.Runtime.Resource;
using ProtoBuf;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// Fills m_ConfigDataNpcTalkerTemplateInfoData from one asset. The caller supplies
        /// inThreading, which decides whether the extension handler is consulted. Nothing is
        /// returned: the only effects are the entries added to the map and the log line.
        /// </summary>
        void DeserializFunc4ConfigDataNpcTalkerTemplateInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            // The using block ties the stream's lifetime to this method, so the stream is disposed
            // whether deserialization succeeds or throws. A null asset fails here, before any map
            // is touched.
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                // Stays null unless the branch below replaces it, and null is what Deserialize
                // receives for threaded or non-playing loads.
                IProtobufExtensionTypeInfo typeInfo = null;
                // The inThreading test comes first, so when it is true the && short-circuits and
                // Application.isPlaying is never read. The descriptor is fetched only for a
                // non-threaded load while the player is running.
                if (!inThreading && Application.isPlaying)
                {
                    // The key is the namespace-qualified type name from reflection, so renaming
                    // the record class or moving it to another namespace changes the string sent
                    // to the handler.
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataNpcTalkerTemplateInfo).FullName);
                }

                // The whole stream is read as one list of records, and the null second argument
                // supplies no existing object to fill. If the result is some other type, the as
                // cast yields null rather than throwing, and the loop below then throws a
                // NullReferenceException.
                List<ConfigDataNpcTalkerTemplateInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataNpcTalkerTemplateInfo>), typeInfo) as List<ConfigDataNpcTalkerTemplateInfo>;
                // An empty list adds nothing but still reaches the log line, so a success message
                // does not mean the table had rows.
                foreach (ConfigDataNpcTalkerTemplateInfo configInfo in list)
                {
                    // Entries go in list order, keyed by ID. The map is not cleared first, so a
                    // second call for the same asset adds onto the existing entries. If Add
                    // rejects a repeated ID, the records added before it stay in the map.
                    m_ConfigDataNpcTalkerTemplateInfoData.Add(configInfo.ID, configInfo);
                }
                
                // Reached only after every record has been added, so a missing message for a table
                // marks a load that stopped part way.
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcTalkerTemplateInfo");
            }
        }

        /// <summary>
        /// Same steps as the NPC talker template loader, applied to passive skill records. Only the
        /// record type, the lookup key and the destination map differ, so any change to the shared
        /// steps has to be repeated in every method here.
        /// </summary>
        void DeserializFunc4ConfigDataPassiveSkillInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                // Worked cases: with inThreading false and the player running, a descriptor is
                // fetched. With inThreading true, or an editor session not in play mode, typeInfo
                // stays null.
                if (!inThreading && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataPassiveSkillInfo).FullName);
                }

                List<ConfigDataPassiveSkillInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataPassiveSkillInfo>), typeInfo) as List<ConfigDataPassiveSkillInfo>;
                foreach (ConfigDataPassiveSkillInfo configInfo in list)
                {
                    // For a decoded list with IDs 3 and 7, the map ends up with key 3 holding the
                    // first record and key 7 the second. The ID field is the only key used.
                    m_ConfigDataPassiveSkillInfoData.Add(configInfo.ID, configInfo);
                }
                
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataPassiveSkillInfo");
            }
        }

        /// <summary>
        /// Loads passive skill level records into their own map. It shares no state with the
        /// passive skill loader above, so the two can run in either order.
        /// </summary>
        void DeserializFunc4ConfigDataPassiveSkillLevelInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataPassiveSkillLevelInfo).FullName);
                }

                // The requested type is a List of the record type, so the asset's bytes are read
                // as a sequence of these records rather than as a single object.
                List<ConfigDataPassiveSkillLevelInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataPassiveSkillLevelInfo>), typeInfo) as List<ConfigDataPassiveSkillLevelInfo>;
                foreach (ConfigDataPassiveSkillLevelInfo configInfo in list)
                {
                    m_ConfigDataPassiveSkillLevelInfoData.Add(configInfo.ID, configInfo);
                }
                
                // The record type name in the message is how this particular table can be picked
                // out in the log.
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataPassiveSkillLevelInfo");
            }
        }

        /// <summary>
        /// Decodes passive skill type records. Like the others, it reports a bad asset only by
        /// throwing out of the method, never through a return value, so failures reach the caller
        /// as exceptions.
        /// </summary>
        void DeserializFunc4ConfigDataPassiveSkillTypeInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    // The type named in this typeof must be the same record type as in the list
                    // below, or the descriptor would be looked up under another type's name.
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataPassiveSkillTypeInfo).FullName);
                }

                List<ConfigDataPassiveSkillTypeInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataPassiveSkillTypeInfo>), typeInfo) as List<ConfigDataPassiveSkillTypeInfo>;
                foreach (ConfigDataPassiveSkillTypeInfo configInfo in list)
                {
                    m_ConfigDataPassiveSkillTypeInfoData.Add(configInfo.ID, configInfo);
                }
                
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataPassiveSkillTypeInfo");
            }
        }

        /// <summary>
        /// Handles personal trade item type records with the same byte-to-map pipeline. Its only
        /// output is m_ConfigDataPersonalTradeItemTypeInfoData.
        /// </summary>
        void DeserializFunc4ConfigDataPersonalTradeItemTypeInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataPersonalTradeItemTypeInfo).FullName);
                }

                List<ConfigDataPersonalTradeItemTypeInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataPersonalTradeItemTypeInfo>), typeInfo) as List<ConfigDataPersonalTradeItemTypeInfo>;
                foreach (ConfigDataPersonalTradeItemTypeInfo configInfo in list)
                {
                    m_ConfigDataPersonalTradeItemTypeInfoData.Add(configInfo.ID, configInfo);
                }
                
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataPersonalTradeItemTypeInfo");
            }
        }

        /// <summary>
        /// Planet-like building records follow the shared pattern. inThreading only changes whether
        /// a descriptor is requested; it does not change how records are decoded or stored.
        /// </summary>
        void DeserializFunc4ConfigDataPlanetLikeBuildingInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataPlanetLikeBuildingInfo).FullName);
                }

                // When typeInfo is null, this call runs with no descriptor at all, which is the
                // only path a threaded load can take.
                List<ConfigDataPlanetLikeBuildingInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataPlanetLikeBuildingInfo>), typeInfo) as List<ConfigDataPlanetLikeBuildingInfo>;
                foreach (ConfigDataPlanetLikeBuildingInfo configInfo in list)
                {
                    m_ConfigDataPlanetLikeBuildingInfoData.Add(configInfo.ID, configInfo);
                }
                
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataPlanetLikeBuildingInfo");
            }
        }

        /// <summary>
        /// Player region records go through the same pipeline into
        /// m_ConfigDataPlayerRegionInfoData. The asset must be non-null and its bytes must decode
        /// as a list of these records.
        /// </summary>
        void DeserializFunc4ConfigDataPlayerRegionInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataPlayerRegionInfo).FullName);
                }

                List<ConfigDataPlayerRegionInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataPlayerRegionInfo>), typeInfo) as List<ConfigDataPlayerRegionInfo>;
                foreach (ConfigDataPlayerRegionInfo configInfo in list)
                {
                    m_ConfigDataPlayerRegionInfoData.Add(configInfo.ID, configInfo);
                }
                
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataPlayerRegionInfo");
            }
        }

        /// <summary>
        /// Player spaceship list records. A caller that runs several of these methods on worker
        /// threads passes inThreading true to each, and every one then deserializes with a null
        /// descriptor.
        /// </summary>
        void DeserializFunc4ConfigDataPlayerSpaceShipListInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataPlayerSpaceShipListInfo).FullName);
                }

                List<ConfigDataPlayerSpaceShipListInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataPlayerSpaceShipListInfo>), typeInfo) as List<ConfigDataPlayerSpaceShipListInfo>;
                foreach (ConfigDataPlayerSpaceShipListInfo configInfo in list)
                {
                    m_ConfigDataPlayerSpaceShipListInfoData.Add(configInfo.ID, configInfo);
                }
                
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataPlayerSpaceShipListInfo");
            }
        }

        /// <summary>
        /// Player store item list records, stored by ID in m_ConfigDataPlayerStoreItemListInfoData.
        /// </summary>
        void DeserializFunc4ConfigDataPlayerStoreItemListInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataPlayerStoreItemListInfo).FullName);
                }

                List<ConfigDataPlayerStoreItemListInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataPlayerStoreItemListInfo>), typeInfo) as List<ConfigDataPlayerStoreItemListInfo>;
                foreach (ConfigDataPlayerStoreItemListInfo configInfo in list)
                {
                    // Worked case: a list of three records with IDs 10, 11 and 12 produces three
                    // Add calls in that order, followed by one log line.
                    m_ConfigDataPlayerStoreItemListInfoData.Add(configInfo.ID, configInfo);
                }
                
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataPlayerStoreItemListInfo");
            }
        }

        /// <summary>
        /// The type name is spelled ConfigDataPoliceMonterTeamInfo in typeof, in the list type and
        /// in the log text. These stay consistent only if all of them are edited together.
        /// </summary>
        void DeserializFunc4ConfigDataPoliceMonterTeamInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataPoliceMonterTeamInfo).FullName);
                }

                List<ConfigDataPoliceMonterTeamInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataPoliceMonterTeamInfo>), typeInfo) as List<ConfigDataPoliceMonterTeamInfo>;
                foreach (ConfigDataPoliceMonterTeamInfo configInfo in list)
                {
                    m_ConfigDataPoliceMonterTeamInfoData.Add(configInfo.ID, configInfo);
                }
                
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataPoliceMonterTeamInfo");
            }
        }

        /// <summary>
        /// Predefined guild benefit records. The map is filled in place, so anything reading it
        /// before this method returns may see only some of the records.
        /// </summary>
        void DeserializFunc4ConfigDataPredefineGuildBenefitsInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataPredefineGuildBenefitsInfo).FullName);
                }

                List<ConfigDataPredefineGuildBenefitsInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataPredefineGuildBenefitsInfo>), typeInfo) as List<ConfigDataPredefineGuildBenefitsInfo>;
                foreach (ConfigDataPredefineGuildBenefitsInfo configInfo in list)
                {
                    m_ConfigDataPredefineGuildBenefitsInfoData.Add(configInfo.ID, configInfo);
                }
                
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataPredefineGuildBenefitsInfo");
            }
        }

        /// <summary>
        /// Predefined guild moment records, same pattern. The stream is disposed only after the log
        /// call, since both sit inside the using block.
        /// </summary>
        void DeserializFunc4ConfigDataPredefineGuildMomentsInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataPredefineGuildMomentsInfo).FullName);
                }

                List<ConfigDataPredefineGuildMomentsInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataPredefineGuildMomentsInfo>), typeInfo) as List<ConfigDataPredefineGuildMomentsInfo>;
                foreach (ConfigDataPredefineGuildMomentsInfo configInfo in list)
                {
                    m_ConfigDataPredefineGuildMomentsInfoData.Add(configInfo.ID, configInfo);
                }
                
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataPredefineGuildMomentsInfo");
            }
        }

        /// <summary>
        /// Predefined mail records, decoded and stored by ID. Nothing here validates record fields;
        /// every decoded record is added as it is.
        /// </summary>
        void DeserializFunc4ConfigDataPredefineMailInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataPredefineMailInfo).FullName);
                }

                List<ConfigDataPredefineMailInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataPredefineMailInfo>), typeInfo) as List<ConfigDataPredefineMailInfo>;
                foreach (ConfigDataPredefineMailInfo configInfo in list)
                {
                    m_ConfigDataPredefineMailInfoData.Add(configInfo.ID, configInfo);
                }
                
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataPredefineMailInfo");
            }
        }

        /// <summary>
        /// NPC captain static records, spelled ConfigDataPreDefineNpcCaptainStaticInfo with a
        /// capital D, unlike the Predefine names around it. That spelling must match the class
        /// exactly for typeof to compile.
        /// </summary>
        void DeserializFunc4ConfigDataPreDefineNpcCaptainStaticInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataPreDefineNpcCaptainStaticInfo).FullName);
                }

                List<ConfigDataPreDefineNpcCaptainStaticInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataPreDefineNpcCaptainStaticInfo>), typeInfo) as List<ConfigDataPreDefineNpcCaptainStaticInfo>;
                foreach (ConfigDataPreDefineNpcCaptainStaticInfo configInfo in list)
                {
                    m_ConfigDataPreDefineNpcCaptainStaticInfoData.Add(configInfo.ID, configInfo);
                }
                
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataPreDefineNpcCaptainStaticInfo");
            }
        }

        /// <summary>
        /// Produce blueprint records. Same steps, and m_ConfigDataProduceBlueprintInfoData is the
        /// only map written.
        /// </summary>
        void DeserializFunc4ConfigDataProduceBlueprintInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                // Application.isPlaying is false in the editor outside play mode, so editor-time
                // loads get a null descriptor even when inThreading is false.
                if (!inThreading && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataProduceBlueprintInfo).FullName);
                }

                List<ConfigDataProduceBlueprintInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataProduceBlueprintInfo>), typeInfo) as List<ConfigDataProduceBlueprintInfo>;
                foreach (ConfigDataProduceBlueprintInfo configInfo in list)
                {
                    m_ConfigDataProduceBlueprintInfoData.Add(configInfo.ID, configInfo);
                }
                
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataProduceBlueprintInfo");
            }
        }

        /// <summary>
        /// Produce unlock records, decoded into m_ConfigDataProduceUnlockInfoData under each
        /// record's ID.
        /// </summary>
        void DeserializFunc4ConfigDataProduceUnlockInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataProduceUnlockInfo).FullName);
                }

                List<ConfigDataProduceUnlockInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataProduceUnlockInfo>), typeInfo) as List<ConfigDataProduceUnlockInfo>;
                foreach (ConfigDataProduceUnlockInfo configInfo in list)
                {
                    m_ConfigDataProduceUnlockInfoData.Add(configInfo.ID, configInfo);
                }
                
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataProduceUnlockInfo");
            }
        }

        /// <summary>
        /// Profession feats pool records. If this throws, only this table's map is affected,
        /// because no other map is written here.
        /// </summary>
        void DeserializFunc4ConfigDataProfessionFeatsPoolInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataProfessionFeatsPoolInfo).FullName);
                }

                List<ConfigDataProfessionFeatsPoolInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataProfessionFeatsPoolInfo>), typeInfo) as List<ConfigDataProfessionFeatsPoolInfo>;
                foreach (ConfigDataProfessionFeatsPoolInfo configInfo in list)
                {
                    m_ConfigDataProfessionFeatsPoolInfoData.Add(configInfo.ID, configInfo);
                }
                
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataProfessionFeatsPoolInfo");
            }
        }

        /// <summary>
        /// Property records, loaded into m_ConfigDataPropertiesInfoData with the same
        /// null-descriptor rule for threaded loads.
        /// </summary>
        void DeserializFunc4ConfigDataPropertiesInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataPropertiesInfo).FullName);
                }

                List<ConfigDataPropertiesInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataPropertiesInfo>), typeInfo) as List<ConfigDataPropertiesInfo>;
                foreach (ConfigDataPropertiesInfo configInfo in list)
                {
                    m_ConfigDataPropertiesInfoData.Add(configInfo.ID, configInfo);
                }
                
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataPropertiesInfo");
            }
        }

        /// <summary>
        /// PVP signal ratio records, the last table handled here, and identical in shape to the
        /// methods above.
        /// </summary>
        void DeserializFunc4ConfigDataPVPSignalRatioInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataPVPSignalRatioInfo).FullName);
                }

                List<ConfigDataPVPSignalRatioInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataPVPSignalRatioInfo>), typeInfo) as List<ConfigDataPVPSignalRatioInfo>;
                foreach (ConfigDataPVPSignalRatioInfo configInfo in list)
                {
                    m_ConfigDataPVPSignalRatioInfoData.Add(configInfo.ID, configInfo);
                }
                
                // Confirms that every PVP signal ratio record was added. It does not confirm the
                // count or the record contents.
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataPVPSignalRatioInfo");
            }
        }

    }
}
