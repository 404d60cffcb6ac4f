/*
 * Decodes protobuf-encoded config tables, one per method, from byte assets into maps held by the
 * loader; the tables covered here run from scene data to ship equipment. Every method follows the
 * same path: wrap the asset's bytes in a memory stream, fetch extension type info only on the
 * non-threaded path while the player runs, decode the whole table as one list, add each record to
 * that table's own member map under its ID, then log. Each method writes to a single map and reads
 * no other map, so within this code their call order does not matter. A method returns nothing,
 * and its result is the filled map.
 */
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ZendaNex.Runtime.Resource;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// Fills the scene-info map from one asset. The bytes are read once, decoded as a list of
        /// ConfigDataSceneInfo, and each record is added under its ID.
        /// </summary>
        private void DeserializFunc4ConfigDataSceneInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            // The using block disposes the stream even if decoding or an Add throws. Records added
            // before such a throw stay in the map.
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                // The lookup runs only when the call is on the non-threaded path and the player is
                // running. Because && short-circuits, Application.isPlaying is never read when
                // inThreading is true. In every other case extTypeInfo stays null and is passed on
                // as null.
                if (!inThreading && Application.isPlaying)
                {
                    // The lookup key is the namespace-qualified name from FullName, so moving or
                    // renaming the record type changes the key that is looked up.
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSceneInfo).FullName);
                }
                // The whole table is decoded in one call, with null passed as the existing
                // instance. If the decoded object is not a List of this record type, the as cast
                // yields null and the foreach below throws a NullReferenceException.
                List<ConfigDataSceneInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataSceneInfo>), extTypeInfo) as List<ConfigDataSceneInfo>;
                foreach (ConfigDataSceneInfo info in list)
                {
                    // Records go in under their ID field in stream order. For example, a decoded
                    // list with IDs 3, 7 and 9 adds three entries, 3 first and 9 last.
                    this.m_ConfigDataSceneInfoData.Add(info.ID, info);
                }
                // This line is reached only after every record has been added, so the message
                // means the whole table loaded. An empty list also reaches it, with nothing added.
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSceneInfo");
            }
        }

        /// <summary>
        /// Fills the scene resource map with the same steps as the scene-info loader. Only the
        /// record type, the member map and the log text differ.
        /// </summary>
        private void DeserializFunc4ConfigDataSceneResInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                // For example, when the call is made with inThreading true, the first operand is
                // false, so Deserialize receives a null extTypeInfo.
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSceneResInfo).FullName);
                }
                List<ConfigDataSceneResInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataSceneResInfo>), extTypeInfo) as List<ConfigDataSceneResInfo>;
                foreach (ConfigDataSceneResInfo info in list)
                {
                    // Add is used rather than indexer assignment, so no existing entry is
                    // overwritten by assignment. What a repeated ID does depends on the map's own
                    // Add.
                    this.m_ConfigDataSceneResInfoData.Add(info.ID, info);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSceneResInfo");
            }
        }

        /// <summary>
        /// Decodes the scene screen-effect table into its map. The inThreading flag affects only
        /// whether extension info is fetched; the decode itself runs on both paths.
        /// </summary>
        private void DeserializFunc4ConfigDataSceneScreenEffectInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSceneScreenEffectInfo).FullName);
                }
                List<ConfigDataSceneScreenEffectInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataSceneScreenEffectInfo>), extTypeInfo) as List<ConfigDataSceneScreenEffectInfo>;
                foreach (ConfigDataSceneScreenEffectInfo info in list)
                {
                    this.m_ConfigDataSceneScreenEffectInfoData.Add(info.ID, info);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSceneScreenEffectInfo");
            }
        }

        /// <summary>
        /// Decodes the scene script-parameter table into its own map.
        /// </summary>
        private void DeserializFunc4ConfigDataSceneScriptParamInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSceneScriptParamInfo).FullName);
                }
                List<ConfigDataSceneScriptParamInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataSceneScriptParamInfo>), extTypeInfo) as List<ConfigDataSceneScriptParamInfo>;
                foreach (ConfigDataSceneScriptParamInfo info in list)
                {
                    // Nothing here clears the map first, so calling this method twice with the
                    // same asset adds every record a second time.
                    this.m_ConfigDataSceneScriptParamInfoData.Add(info.ID, info);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSceneScriptParamInfo");
            }
        }

        /// <summary>
        /// Decodes the scene-type table into its map, with the same stream, decode and add sequence
        /// as the methods above.
        /// </summary>
        private void DeserializFunc4ConfigDataSceneTypeInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                // In the editor outside play mode, Application.isPlaying is false, so even a call
                // on the non-threaded path decodes with null extension info.
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSceneTypeInfo).FullName);
                }
                List<ConfigDataSceneTypeInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataSceneTypeInfo>), extTypeInfo) as List<ConfigDataSceneTypeInfo>;
                foreach (ConfigDataSceneTypeInfo info in list)
                {
                    this.m_ConfigDataSceneTypeInfoData.Add(info.ID, info);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSceneTypeInfo");
            }
        }

        /// <summary>
        /// Decodes the scene weapon ammo reload table into its map.
        /// </summary>
        private void DeserializFunc4ConfigDataSceneWeaponAmmoReloadInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSceneWeaponAmmoReloadInfo).FullName);
                }
                // The list's type argument and the typeof argument must name the same record type.
                // Otherwise the as cast returns null and the loop fails.
                List<ConfigDataSceneWeaponAmmoReloadInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataSceneWeaponAmmoReloadInfo>), extTypeInfo) as List<ConfigDataSceneWeaponAmmoReloadInfo>;
                foreach (ConfigDataSceneWeaponAmmoReloadInfo info in list)
                {
                    this.m_ConfigDataSceneWeaponAmmoReloadInfoData.Add(info.ID, info);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSceneWeaponAmmoReloadInfo");
            }
        }

        /// <summary>
        /// Decodes the security-level table into its map.
        /// </summary>
        private void DeserializFunc4ConfigDataSecurityLevelInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSecurityLevelInfo).FullName);
                }
                List<ConfigDataSecurityLevelInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataSecurityLevelInfo>), extTypeInfo) as List<ConfigDataSecurityLevelInfo>;
                foreach (ConfigDataSecurityLevelInfo info in list)
                {
                    // Each record supplies its own key through ID. The map therefore holds exactly
                    // the records in the asset, not positions in the list.
                    this.m_ConfigDataSecurityLevelInfoData.Add(info.ID, info);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSecurityLevelInfo");
            }
        }

        /// <summary>
        /// Decodes the sensitive-words table into its map.
        /// </summary>
        private void DeserializFunc4ConfigDataSensitiveWords(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSensitiveWords).FullName);
                }
                List<ConfigDataSensitiveWords> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataSensitiveWords>), extTypeInfo) as List<ConfigDataSensitiveWords>;
                // Here words is one ConfigDataSensitiveWords record, keyed by ID like the records
                // in every other table.
                foreach (ConfigDataSensitiveWords words in list)
                {
                    this.m_ConfigDataSensitiveWordsData.Add(words.ID, words);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSensitiveWords");
            }
        }

        /// <summary>
        /// Decodes the sheet-to-file-path table into its map, using the same sequence as the other
        /// loaders.
        /// </summary>
        private void DeserializFunc4ConfigDataSheetToFilePathMapTable(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSheetToFilePathMapTable).FullName);
                }
                List<ConfigDataSheetToFilePathMapTable> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataSheetToFilePathMapTable>), extTypeInfo) as List<ConfigDataSheetToFilePathMapTable>;
                // Here table is one record of that table, and the list holds all of them. Each
                // record is stored under its own ID.
                foreach (ConfigDataSheetToFilePathMapTable table in list)
                {
                    this.m_ConfigDataSheetToFilePathMapTableData.Add(table.ID, table);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSheetToFilePathMapTable");
            }
        }

        /// <summary>
        /// Decodes the ship ability-level table into its map.
        /// </summary>
        private void DeserializFunc4ConfigDataShipAbilityLevelInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataShipAbilityLevelInfo).FullName);
                }
                List<ConfigDataShipAbilityLevelInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataShipAbilityLevelInfo>), extTypeInfo) as List<ConfigDataShipAbilityLevelInfo>;
                foreach (ConfigDataShipAbilityLevelInfo info in list)
                {
                    // Adding happens after the whole list has been decoded. A decode failure
                    // therefore leaves this map with no entries from this asset.
                    this.m_ConfigDataShipAbilityLevelInfoData.Add(info.ID, info);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataShipAbilityLevelInfo");
            }
        }

        /// <summary>
        /// Decodes the ship assembly optimizing table into its map.
        /// </summary>
        private void DeserializFunc4ConfigDataShipAssemblyOptimizingInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataShipAssemblyOptimizingInfo).FullName);
                }
                List<ConfigDataShipAssemblyOptimizingInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataShipAssemblyOptimizingInfo>), extTypeInfo) as List<ConfigDataShipAssemblyOptimizingInfo>;
                foreach (ConfigDataShipAssemblyOptimizingInfo info in list)
                {
                    this.m_ConfigDataShipAssemblyOptimizingInfoData.Add(info.ID, info);
                }
                // The log text names the record type, so a log that stops before this entry shows
                // which table failed.
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataShipAssemblyOptimizingInfo");
            }
        }

        /// <summary>
        /// Decodes the ship energy-recovery table into its map.
        /// </summary>
        private void DeserializFunc4ConfigDataShipEnergyRecoveryInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    // The type name given to the lookup must match the list type decoded below, or
                    // the extension info would belong to another record type.
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataShipEnergyRecoveryInfo).FullName);
                }
                List<ConfigDataShipEnergyRecoveryInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataShipEnergyRecoveryInfo>), extTypeInfo) as List<ConfigDataShipEnergyRecoveryInfo>;
                foreach (ConfigDataShipEnergyRecoveryInfo info in list)
                {
                    this.m_ConfigDataShipEnergyRecoveryInfoData.Add(info.ID, info);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataShipEnergyRecoveryInfo");
            }
        }

        /// <summary>
        /// Decodes the ship equipment table into its map.
        /// </summary>
        private void DeserializFunc4ConfigDataShipEquipInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataShipEquipInfo).FullName);
                }
                List<ConfigDataShipEquipInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataShipEquipInfo>), extTypeInfo) as List<ConfigDataShipEquipInfo>;
                foreach (ConfigDataShipEquipInfo info in list)
                {
                    // After this call, the map's entry count grows by the number of decoded
                    // records. For example, a list of 12 records adds 12 entries.
                    this.m_ConfigDataShipEquipInfoData.Add(info.ID, info);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataShipEquipInfo");
            }
        }

        /// <summary>
        /// Decodes the ship growth-line feats pool table into its map.
        /// </summary>
        private void DeserializFunc4ConfigDataShipGrowthLineFeatsPoolInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataShipGrowthLineFeatsPoolInfo).FullName);
                }
                List<ConfigDataShipGrowthLineFeatsPoolInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataShipGrowthLineFeatsPoolInfo>), extTypeInfo) as List<ConfigDataShipGrowthLineFeatsPoolInfo>;
                foreach (ConfigDataShipGrowthLineFeatsPoolInfo info in list)
                {
                    this.m_ConfigDataShipGrowthLineFeatsPoolInfoData.Add(info.ID, info);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataShipGrowthLineFeatsPoolInfo");
            }
        }

        /// <summary>
        /// Decodes the ship named-effect-type table into its map.
        /// </summary>
        private void DeserializFunc4ConfigDataShipNamedEffectTypeInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataShipNamedEffectTypeInfo).FullName);
                }
                List<ConfigDataShipNamedEffectTypeInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataShipNamedEffectTypeInfo>), extTypeInfo) as List<ConfigDataShipNamedEffectTypeInfo>;
                foreach (ConfigDataShipNamedEffectTypeInfo info in list)
                {
                    // Keys come only from each record's ID, never from its position in the list,
                    // so the order of entries in the asset does not change which key a record
                    // gets.
                    this.m_ConfigDataShipNamedEffectTypeInfoData.Add(info.ID, info);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataShipNamedEffectTypeInfo");
            }
        }

        /// <summary>
        /// Decodes the ship pre-custom template table into its map.
        /// </summary>
        private void DeserializFunc4ConfigDataShipPreCustomTemplateInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataShipPreCustomTemplateInfo).FullName);
                }
                List<ConfigDataShipPreCustomTemplateInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataShipPreCustomTemplateInfo>), extTypeInfo) as List<ConfigDataShipPreCustomTemplateInfo>;
                foreach (ConfigDataShipPreCustomTemplateInfo info in list)
                {
                    this.m_ConfigDataShipPreCustomTemplateInfoData.Add(info.ID, info);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataShipPreCustomTemplateInfo");
            }
        }

        /// <summary>
        /// Decodes the ship super-equipment table into its map.
        /// </summary>
        private void DeserializFunc4ConfigDataShipSuperEquipInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataShipSuperEquipInfo).FullName);
                }
                List<ConfigDataShipSuperEquipInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataShipSuperEquipInfo>), extTypeInfo) as List<ConfigDataShipSuperEquipInfo>;
                foreach (ConfigDataShipSuperEquipInfo info in list)
                {
                    this.m_ConfigDataShipSuperEquipInfoData.Add(info.ID, info);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataShipSuperEquipInfo");
            }
        }

        /// <summary>
        /// Decodes the ship super-equipment running table into its map. It is kept apart from the
        /// super-equipment map, and each has its own asset.
        /// </summary>
        private void DeserializFunc4ConfigDataShipSuperEquipRunningInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataShipSuperEquipRunningInfo).FullName);
                }
                List<ConfigDataShipSuperEquipRunningInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataShipSuperEquipRunningInfo>), extTypeInfo) as List<ConfigDataShipSuperEquipRunningInfo>;
                foreach (ConfigDataShipSuperEquipRunningInfo info in list)
                {
                    // This method adds only to the running-info map, so the super-equipment map
                    // filled by the method above is left unchanged.
                    this.m_ConfigDataShipSuperEquipRunningInfoData.Add(info.ID, info);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataShipSuperEquipRunningInfo");
            }
        }

        /// <summary>
        /// Decodes the ship tactical-equipment table into its map, following the same steps as
        /// every method above.
        /// </summary>
        private void DeserializFunc4ConfigDataShipTacticalEquipInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    // The lookup runs here only under the same condition as elsewhere: not
                    // threaded and the player running.
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataShipTacticalEquipInfo).FullName);
                }
                List<ConfigDataShipTacticalEquipInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataShipTacticalEquipInfo>), extTypeInfo) as List<ConfigDataShipTacticalEquipInfo>;
                foreach (ConfigDataShipTacticalEquipInfo info in list)
                {
                    // Records are stored under their ID, ready for lookup once this method
                    // returns.
                    this.m_ConfigDataShipTacticalEquipInfoData.Add(info.ID, info);
                }
                // Logged last, after the stream work and every Add have finished without throwing.
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataShipTacticalEquipInfo");
            }
        }
    }
}
