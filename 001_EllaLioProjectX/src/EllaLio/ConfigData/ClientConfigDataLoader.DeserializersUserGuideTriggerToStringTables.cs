/*
 * Turns serialized config tables into in-memory lookups. Each method reads the bytes of one
 * BytesScriptableObjectMD5 asset, deserializes them with protobuf-net's default RuntimeTypeModel
 * into a List of one row type, and adds every row to that type's map field on this loader under
 * the row's ID. The methods share no state except those map fields, and each method writes only to
 * its own. An extension type info, fetched by the row type's full name, is passed to the
 * deserializer only when the call is not threaded and the player is running; otherwise null is
 * passed. Each method ends with a Debug.Log line naming its table, written once all rows are
 * stored.
 */
namespace EllaLio.ConfigData
{
    using EllaLio.ZendaNex.Runtime.ConfigData;
    using EllaLio.ZendaNex.Runtime.Resource;
    using ProtoBuf;
    using ProtoBuf.Meta;
    using System.Collections.Generic;
    using System.IO;
    using UnityEngine;

    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// Loads the ConfigDataUserGuideTriggerPointInfo rows into
        /// m_ConfigDataUserGuideTriggerPointInfoData. inThreading only decides whether the
        /// extension info is looked up; the reading and storing steps are the same either way.
        /// </summary>
        private void DeserializFunc4ConfigDataUserGuideTriggerPointInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            // The MemoryStream wraps the array from asset.GetBytes() so the deserializer can read
            // it as a stream. The using block disposes the stream when the method leaves,
            // including when deserialization or insertion throws.
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                List<ConfigDataUserGuideTriggerPointInfo> list;
                // Stays null unless the lookup below runs, and in that case the deserializer
                // receives null.
                IProtobufExtensionTypeInfo extTypeInfo = null;
                // Because && short-circuits, Application.isPlaying is not read at all when
                // inThreading is true. In the editor outside play mode the lookup is also skipped.
                if (!inThreading && Application.isPlaying)
                {
                    // The key is the type's full name including its namespace, so moving the row
                    // type to another namespace changes the key used here.
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataUserGuideTriggerPointInfo).FullName);
                }
                // The result is cast with as, so anything other than a List of this row type
                // becomes null. The foreach below would then throw NullReferenceException before
                // any row is stored.
                list = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataUserGuideTriggerPointInfo>), extTypeInfo) as List<ConfigDataUserGuideTriggerPointInfo>;
                // Rows are stored in the order the list holds them. An empty list stores nothing
                // and still reaches the log line.
                foreach (ConfigDataUserGuideTriggerPointInfo info in list)
                {
                    // Add is called with no check for an existing key, so a repeated ID is handled
                    // by the map's own Add. For a Dictionary that is an ArgumentException, which
                    // leaves the earlier rows of this table stored and skips the rest.
                    this.m_ConfigDataUserGuideTriggerPointInfoData.Add(info.ID, info);
                }
                // Logged only after every row is stored, so if this line is absent for a table,
                // its method threw before it finished.
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataUserGuideTriggerPointInfo");
            }
        }

        /// <summary>
        /// Runs the same steps for ConfigDataVideoSubPathToBundleTable rows, storing them in
        /// m_ConfigDataVideoSubPathToBundleTableData. The map is only added to, so a second call
        /// with the same asset inserts every ID again.
        /// </summary>
        private void DeserializFunc4ConfigDataVideoSubPathToBundleTable(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                List<ConfigDataVideoSubPathToBundleTable> list;
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataVideoSubPathToBundleTable).FullName);
                }
                list = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataVideoSubPathToBundleTable>), extTypeInfo) as List<ConfigDataVideoSubPathToBundleTable>;
                // For example, a list holding rows with IDs 3, 7 and 9 adds those three keys, each
                // pointing at its deserialized row object.
                foreach (ConfigDataVideoSubPathToBundleTable table in list)
                {
                    this.m_ConfigDataVideoSubPathToBundleTableData.Add(table.ID, table);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataVideoSubPathToBundleTable");
            }
        }

        /// <summary>
        /// Stores ConfigDataVitalityRewardInfo rows in m_ConfigDataVitalityRewardInfoData. Nothing
        /// here clears the map first, so any rows already in it stay alongside the new ones.
        /// </summary>
        private void DeserializFunc4ConfigDataVitalityRewardInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                List<ConfigDataVitalityRewardInfo> list;
                IProtobufExtensionTypeInfo extTypeInfo = null;
                // The lookup result depends only on the row type and these two conditions, never
                // on the asset's bytes.
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataVitalityRewardInfo).FullName);
                }
                list = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataVitalityRewardInfo>), extTypeInfo) as List<ConfigDataVitalityRewardInfo>;
                foreach (ConfigDataVitalityRewardInfo info in list)
                {
                    this.m_ConfigDataVitalityRewardInfoData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataVitalityRewardInfo");
            }
        }

        /// <summary>
        /// Reads the ConfigDataWeaponInfo table into m_ConfigDataWeaponInfoData. The stream spans
        /// the whole array from GetBytes, and the list is read from its start.
        /// </summary>
        private void DeserializFunc4ConfigDataWeaponInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                List<ConfigDataWeaponInfo> list;
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataWeaponInfo).FullName);
                }
                // The requested type is List<ConfigDataWeaponInfo>, not a single row, so the asset
                // is expected to hold the entire table as one list.
                list = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataWeaponInfo>), extTypeInfo) as List<ConfigDataWeaponInfo>;
                foreach (ConfigDataWeaponInfo info in list)
                {
                    this.m_ConfigDataWeaponInfoData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataWeaponInfo");
            }
        }

        /// <summary>
        /// Stores ConfigDataWormholePoolInfo rows in m_ConfigDataWormholePoolInfoData, keyed by ID,
        /// following the same null-extension rule when inThreading is true.
        /// </summary>
        private void DeserializFunc4ConfigDataWormholePoolInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                List<ConfigDataWormholePoolInfo> list;
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataWormholePoolInfo).FullName);
                }
                list = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataWormholePoolInfo>), extTypeInfo) as List<ConfigDataWormholePoolInfo>;
                foreach (ConfigDataWormholePoolInfo info in list)
                {
                    // Each row object from the list is stored as it is, so the map and the list
                    // refer to the same instances.
                    this.m_ConfigDataWormholePoolInfoData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataWormholePoolInfo");
            }
        }

        /// <summary>
        /// Loads ConfigDataWormholeSepcailSceneInfo rows, with the type name spelled as declared,
        /// into m_ConfigDataWormholeSepcailSceneInfoData.
        /// </summary>
        private void DeserializFunc4ConfigDataWormholeSepcailSceneInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                List<ConfigDataWormholeSepcailSceneInfo> list;
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    // The FullName string passed here comes from the type itself, so it follows
                    // that type's spelling automatically.
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataWormholeSepcailSceneInfo).FullName);
                }
                list = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataWormholeSepcailSceneInfo>), extTypeInfo) as List<ConfigDataWormholeSepcailSceneInfo>;
                foreach (ConfigDataWormholeSepcailSceneInfo info in list)
                {
                    this.m_ConfigDataWormholeSepcailSceneInfoData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataWormholeSepcailSceneInfo");
            }
        }

        /// <summary>
        /// Fills m_ConfigDataWormholeSolarSystemInfoData from the ConfigDataWormholeSolarSystemInfo
        /// asset. A failure anywhere before the log line propagates to the caller, and that caller
        /// sees a partly filled map.
        /// </summary>
        private void DeserializFunc4ConfigDataWormholeSolarSystemInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                List<ConfigDataWormholeSolarSystemInfo> list;
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataWormholeSolarSystemInfo).FullName);
                }
                list = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataWormholeSolarSystemInfo>), extTypeInfo) as List<ConfigDataWormholeSolarSystemInfo>;
                // The loop writes to this map only, so a failure here leaves the other tables'
                // maps as they were.
                foreach (ConfigDataWormholeSolarSystemInfo info in list)
                {
                    this.m_ConfigDataWormholeSolarSystemInfoData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataWormholeSolarSystemInfo");
            }
        }

        /// <summary>
        /// Loads ConfigDataWormholeStarGateSceneInfo rows into
        /// m_ConfigDataWormholeStarGateSceneInfoData using the same read, cast, insert and log
        /// order.
        /// </summary>
        private void DeserializFunc4ConfigDataWormholeStarGateSceneInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                List<ConfigDataWormholeStarGateSceneInfo> list;
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataWormholeStarGateSceneInfo).FullName);
                }
                // Passing null as the second argument means the deserializer builds a new list
                // rather than filling an existing one.
                list = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataWormholeStarGateSceneInfo>), extTypeInfo) as List<ConfigDataWormholeStarGateSceneInfo>;
                foreach (ConfigDataWormholeStarGateSceneInfo info in list)
                {
                    this.m_ConfigDataWormholeStarGateSceneInfoData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataWormholeStarGateSceneInfo");
            }
        }

        /// <summary>
        /// Stores ConfigDataWormholeStarGroupInfo rows in m_ConfigDataWormholeStarGroupInfoData,
        /// one entry per row ID.
        /// </summary>
        private void DeserializFunc4ConfigDataWormholeStarGroupInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                List<ConfigDataWormholeStarGroupInfo> list;
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataWormholeStarGroupInfo).FullName);
                }
                list = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataWormholeStarGroupInfo>), extTypeInfo) as List<ConfigDataWormholeStarGroupInfo>;
                foreach (ConfigDataWormholeStarGroupInfo info in list)
                {
                    this.m_ConfigDataWormholeStarGroupInfoData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataWormholeStarGroupInfo");
            }
        }

        /// <summary>
        /// Reads ConfigDataScene3DInfo rows from the EllaLio.ProjectX.Common namespace into
        /// m_ConfigDataScene3DInfoData. Because the type is named in full, the extension lookup key
        /// carries that namespace, while the log message uses only the short name.
        /// </summary>
        private void DeserializFunc4ConfigDataScene3DInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                List<EllaLio.ProjectX.Common.ConfigDataScene3DInfo> list;
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(EllaLio.ProjectX.Common.ConfigDataScene3DInfo).FullName);
                }
                // The same fully qualified type is used for the requested type and for the cast,
                // so the cast succeeds when the deserializer returns that list type.
                list = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<EllaLio.ProjectX.Common.ConfigDataScene3DInfo>), extTypeInfo) as List<EllaLio.ProjectX.Common.ConfigDataScene3DInfo>;
                foreach (EllaLio.ProjectX.Common.ConfigDataScene3DInfo info in list)
                {
                    this.m_ConfigDataScene3DInfoData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataScene3DInfo");
            }
        }

        /// <summary>
        /// Loads EllaLio.ProjectX.Common.ConfigDataSpaceSimpleObject3DInfo rows into
        /// m_ConfigDataSpaceSimpleObject3DInfoData, keyed by ID.
        /// </summary>
        private void DeserializFunc4ConfigDataSpaceSimpleObject3DInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                List<EllaLio.ProjectX.Common.ConfigDataSpaceSimpleObject3DInfo> list;
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(EllaLio.ProjectX.Common.ConfigDataSpaceSimpleObject3DInfo).FullName);
                }
                list = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<EllaLio.ProjectX.Common.ConfigDataSpaceSimpleObject3DInfo>), extTypeInfo) as List<EllaLio.ProjectX.Common.ConfigDataSpaceSimpleObject3DInfo>;
                foreach (EllaLio.ProjectX.Common.ConfigDataSpaceSimpleObject3DInfo info in list)
                {
                    this.m_ConfigDataSpaceSimpleObject3DInfoData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSpaceSimpleObject3DInfo");
            }
        }

        /// <summary>
        /// Loads EllaLio.ProjectX.Common.ConfigDataSpaceShip3DInfo rows into
        /// m_ConfigDataSpaceShip3DInfoData. A threaded call always passes a null extension info
        /// here.
        /// </summary>
        private void DeserializFunc4ConfigDataSpaceShip3DInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                List<EllaLio.ProjectX.Common.ConfigDataSpaceShip3DInfo> list;
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(EllaLio.ProjectX.Common.ConfigDataSpaceShip3DInfo).FullName);
                }
                list = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<EllaLio.ProjectX.Common.ConfigDataSpaceShip3DInfo>), extTypeInfo) as List<EllaLio.ProjectX.Common.ConfigDataSpaceShip3DInfo>;
                foreach (EllaLio.ProjectX.Common.ConfigDataSpaceShip3DInfo info in list)
                {
                    this.m_ConfigDataSpaceShip3DInfoData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSpaceShip3DInfo");
            }
        }

        /// <summary>
        /// Stores EllaLio.ProjectX.Common.ConfigDataStargate3DInfo rows in
        /// m_ConfigDataStargate3DInfoData. If the asset holds zero rows, the map gains nothing and
        /// the log line still prints.
        /// </summary>
        private void DeserializFunc4ConfigDataStargate3DInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                List<EllaLio.ProjectX.Common.ConfigDataStargate3DInfo> list;
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(EllaLio.ProjectX.Common.ConfigDataStargate3DInfo).FullName);
                }
                list = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<EllaLio.ProjectX.Common.ConfigDataStargate3DInfo>), extTypeInfo) as List<EllaLio.ProjectX.Common.ConfigDataStargate3DInfo>;
                foreach (EllaLio.ProjectX.Common.ConfigDataStargate3DInfo info in list)
                {
                    this.m_ConfigDataStargate3DInfoData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataStargate3DInfo");
            }
        }

        /// <summary>
        /// Fills m_ConfigDataSpaceStation3DInfoData from the
        /// EllaLio.ProjectX.Common.ConfigDataSpaceStation3DInfo asset, using the same steps as the
        /// other 3D info loaders above.
        /// </summary>
        private void DeserializFunc4ConfigDataSpaceStation3DInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                List<EllaLio.ProjectX.Common.ConfigDataSpaceStation3DInfo> list;
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(EllaLio.ProjectX.Common.ConfigDataSpaceStation3DInfo).FullName);
                }
                list = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<EllaLio.ProjectX.Common.ConfigDataSpaceStation3DInfo>), extTypeInfo) as List<EllaLio.ProjectX.Common.ConfigDataSpaceStation3DInfo>;
                foreach (EllaLio.ProjectX.Common.ConfigDataSpaceStation3DInfo info in list)
                {
                    this.m_ConfigDataSpaceStation3DInfoData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSpaceStation3DInfo");
            }
        }

        /// <summary>
        /// Loads ConfigDataST_CN entries into m_ConfigDataST_CNData. This table and its ST_EN and
        /// ST_TW siblings each have a separate method and map, so a table is present only if its
        /// own method was called.
        /// </summary>
        private void DeserializFunc4ConfigDataST_CN(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                List<ConfigDataST_CN> list;
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataST_CN).FullName);
                }
                list = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataST_CN>), extTypeInfo) as List<ConfigDataST_CN>;
                foreach (ConfigDataST_CN entry in list)
                {
                    // The entry's ID becomes the lookup key. Entries in the sibling tables are
                    // stored in their own maps, so the same ID may appear in several of them
                    // without conflict.
                    this.m_ConfigDataST_CNData.Add(entry.ID, entry);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataST_CN");
            }
        }

        /// <summary>
        /// Same steps for ConfigDataST_EN into m_ConfigDataST_ENData. Its map is independent of the
        /// ST_CN one, so loading one does not fill the other.
        /// </summary>
        private void DeserializFunc4ConfigDataST_EN(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                List<ConfigDataST_EN> list;
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataST_EN).FullName);
                }
                list = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataST_EN>), extTypeInfo) as List<ConfigDataST_EN>;
                foreach (ConfigDataST_EN entry in list)
                {
                    this.m_ConfigDataST_ENData.Add(entry.ID, entry);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataST_EN");
            }
        }

        /// <summary>
        /// Same steps for ConfigDataST_TW into m_ConfigDataST_TWData. Rows come only from the asset
        /// given to this call.
        /// </summary>
        private void DeserializFunc4ConfigDataST_TW(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                List<ConfigDataST_TW> list;
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataST_TW).FullName);
                }
                list = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataST_TW>), extTypeInfo) as List<ConfigDataST_TW>;
                foreach (ConfigDataST_TW entry in list)
                {
                    this.m_ConfigDataST_TWData.Add(entry.ID, entry);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataST_TW");
            }
        }

        /// <summary>
        /// Loads ConfigDataSST_CN entries into m_ConfigDataSST_CNData. The SST tables use their own
        /// row types and maps, separate from the ST ones above.
        /// </summary>
        private void DeserializFunc4ConfigDataSST_CN(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                List<ConfigDataSST_CN> list;
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSST_CN).FullName);
                }
                list = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataSST_CN>), extTypeInfo) as List<ConfigDataSST_CN>;
                foreach (ConfigDataSST_CN entry in list)
                {
                    this.m_ConfigDataSST_CNData.Add(entry.ID, entry);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSST_CN");
            }
        }

        /// <summary>
        /// Stores ConfigDataSST_EN entries in m_ConfigDataSST_ENData, keyed by ID, and then writes
        /// the completion log line as the last step.
        /// </summary>
        private void DeserializFunc4ConfigDataSST_EN(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream stream = new MemoryStream(asset.GetBytes()))
            {
                List<ConfigDataSST_EN> list;
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSST_EN).FullName);
                }
                list = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataSST_EN>), extTypeInfo) as List<ConfigDataSST_EN>;
                foreach (ConfigDataSST_EN entry in list)
                {
                    this.m_ConfigDataSST_ENData.Add(entry.ID, entry);
                }
                // This line is reached only after every entry of the list has been added without
                // an exception.
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSST_EN");
            }
        }
    }
}
