/*
 * Turns serialized config assets into in-memory lookup tables. Each method reads one asset's bytes
 * as a protobuf-encoded list of one row type, then stores every row in that type's map, keyed by
 * the row's ID. All methods follow the same steps: wrap the bytes in a MemoryStream, fetch
 * extension type info only when on the main thread in play mode, deserialize the list through
 * RuntimeTypeModel.Default, add the rows, then log success. The maps are instance fields of the
 * partial ClientConfigDataLoader, so each method writes into state that other parts of the loader
 * share. No method clears its map before filling it, so loading the same asset twice feeds its IDs
 * into the map a second time.
 */
using System.Collections.Generic;
using System.IO;
using EllaLio.ZendaNex.Runtime.Resource;
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// Fills m_ConfigDataStarGateSceneInfoData from one asset. The inThreading flag, set by the
        /// caller, tells the method it is running off the main thread; the method never checks the
        /// thread itself. For example, an asset holding rows with IDs 3, 8 and 12 leaves those
        /// three keys added to whatever the map already held.
        /// </summary>
        void DeserializFunc4ConfigDataStarGateSceneInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            // The using block disposes the stream after the rows are stored. It also disposes it
            // if deserialization or an Add throws partway.
            using(MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                // The && short-circuits, so Application.isPlaying is read only when inThreading is
                // false; Unity engine APIs are generally limited to the main thread. Off the main
                // thread, or outside play mode, typeInfo stays null and is passed to Deserialize
                // as null.
                if(inThreading == false && Application.isPlaying)
                {
                    // The helper is queried with the row type's full, namespace-qualified name as
                    // the key.
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataStarGateSceneInfo).FullName);
                }
                // The `as` cast yields null if the decoded object is not a List of this row type.
                // In that case the foreach below throws a NullReferenceException before any row is
                // stored.
                List<ConfigDataStarGateSceneInfo> list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataStarGateSceneInfo>), typeInfo) as List<ConfigDataStarGateSceneInfo>;
                foreach(ConfigDataStarGateSceneInfo info in list)
                {
                    // Rows go into the map through Add, keyed by ID, in the order they appear in
                    // the asset. With an empty list the loop does nothing, and the log line below
                    // still runs.
                    m_ConfigDataStarGateSceneInfoData.Add(info.ID, info);
                }
                // This line is reached only after every row has been added, so its appearance in
                // the log marks a complete load of this table.
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataStarGateSceneInfo");
            }
        }

        /// <summary>
        /// Builds m_ConfigDataStringTableData the same way. A row whose ID is already in the map is
        /// handed to that map's Add, so what happens on a repeated ID depends on the type declared
        /// for the field.
        /// </summary>
        void DeserializFunc4ConfigDataStringTable(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using(MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                // When the caller passes inThreading true, this block is skipped and the string
                // table rows are decoded without extension type info.
                if(inThreading == false && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataStringTable).FullName);
                }
                List<ConfigDataStringTable> list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataStringTable>), typeInfo) as List<ConfigDataStringTable>;
                foreach(ConfigDataStringTable info in list)
                {
                    m_ConfigDataStringTableData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataStringTable");
            }
        }

        /// <summary>
        /// Loads ConfigDataSubRankInfo rows. Only the row type, the target field and the log text
        /// differ from the sibling methods, so all places naming the type must change together when
        /// one is copied for a new table.
        /// </summary>
        void DeserializFunc4ConfigDataSubRankInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using(MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if(inThreading == false && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSubRankInfo).FullName);
                }
                // The whole list is decoded before the loop starts. If Deserialize throws on bad
                // bytes, no row of this asset has been added to the map yet.
                List<ConfigDataSubRankInfo> list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataSubRankInfo>), typeInfo) as List<ConfigDataSubRankInfo>;
                foreach(ConfigDataSubRankInfo info in list)
                {
                    m_ConfigDataSubRankInfoData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSubRankInfo");
            }
        }

        /// <summary>
        /// Fills m_ConfigDataSuperWeaponInfoData. The caller chooses inThreading, and that choice
        /// only decides whether extension type info is looked up.
        /// </summary>
        void DeserializFunc4ConfigDataSuperWeaponInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using(MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if(inThreading == false && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSuperWeaponInfo).FullName);
                }
                List<ConfigDataSuperWeaponInfo> list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataSuperWeaponInfo>), typeInfo) as List<ConfigDataSuperWeaponInfo>;
                foreach(ConfigDataSuperWeaponInfo info in list)
                {
                    // The key is info.ID, taken from each decoded row; two rows sharing an ID both
                    // reach Add rather than the second replacing the first.
                    m_ConfigDataSuperWeaponInfoData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSuperWeaponInfo");
            }
        }

        /// <summary>
        /// Decodes ConfigDataSystemFunctionDescription rows. For example, a two-row asset with IDs
        /// 100 and 101 adds keys 100 and 101, then writes the ok line once.
        /// </summary>
        void DeserializFunc4ConfigDataSystemFunctionDescription(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using(MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if(inThreading == false && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSystemFunctionDescription).FullName);
                }
                List<ConfigDataSystemFunctionDescription> list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataSystemFunctionDescription>), typeInfo) as List<ConfigDataSystemFunctionDescription>;
                foreach(ConfigDataSystemFunctionDescription info in list)
                {
                    m_ConfigDataSystemFunctionDescriptionData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSystemFunctionDescription");
            }
        }

        /// <summary>
        /// Stores ConfigDataSystemFuncTypeInfo rows in their ID map. The asset's bytes are fetched
        /// once through GetBytes and wrapped by the stream, which Deserialize reads from position
        /// zero.
        /// </summary>
        void DeserializFunc4ConfigDataSystemFuncTypeInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using(MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if(inThreading == false && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSystemFuncTypeInfo).FullName);
                }
                List<ConfigDataSystemFuncTypeInfo> list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataSystemFuncTypeInfo>), typeInfo) as List<ConfigDataSystemFuncTypeInfo>;
                foreach(ConfigDataSystemFuncTypeInfo info in list)
                {
                    m_ConfigDataSystemFuncTypeInfoData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSystemFuncTypeInfo");
            }
        }

        /// <summary>
        /// Loads the ConfigDataSystemMessage table. The stream exists only inside the using block,
        /// so the rows held by the map are what outlive the call.
        /// </summary>
        void DeserializFunc4ConfigDataSystemMessage(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using(MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if(inThreading == false && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSystemMessage).FullName);
                }
                List<ConfigDataSystemMessage> list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataSystemMessage>), typeInfo) as List<ConfigDataSystemMessage>;
                foreach(ConfigDataSystemMessage info in list)
                {
                    m_ConfigDataSystemMessageData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSystemMessage");
            }
        }

        /// <summary>
        /// Fills m_ConfigDataSystemPushInfoData. Like its siblings it returns nothing and reports
        /// success only through the log line.
        /// </summary>
        void DeserializFunc4ConfigDataSystemPushInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using(MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if(inThreading == false && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSystemPushInfo).FullName);
                }
                List<ConfigDataSystemPushInfo> list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataSystemPushInfo>), typeInfo) as List<ConfigDataSystemPushInfo>;
                foreach(ConfigDataSystemPushInfo info in list)
                {
                    m_ConfigDataSystemPushInfoData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSystemPushInfo");
            }
        }

        /// <summary>
        /// Reads ConfigDataTechInfo rows into their ID map. No row is checked here; each decoded
        /// object is stored as the deserializer returned it.
        /// </summary>
        void DeserializFunc4ConfigDataTechInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using(MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if(inThreading == false && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataTechInfo).FullName);
                }
                List<ConfigDataTechInfo> list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataTechInfo>), typeInfo) as List<ConfigDataTechInfo>;
                foreach(ConfigDataTechInfo info in list)
                {
                    m_ConfigDataTechInfoData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataTechInfo");
            }
        }

        /// <summary>
        /// Runs the same steps for ConfigDataTechLevelInfo. The type lookup, the list type, the
        /// loop variable and the log text must all name the same type, or the extension info or the
        /// log would refer to another table.
        /// </summary>
        void DeserializFunc4ConfigDataTechLevelInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using(MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if(inThreading == false && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataTechLevelInfo).FullName);
                }
                List<ConfigDataTechLevelInfo> list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataTechLevelInfo>), typeInfo) as List<ConfigDataTechLevelInfo>;
                foreach(ConfigDataTechLevelInfo info in list)
                {
                    m_ConfigDataTechLevelInfoData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataTechLevelInfo");
            }
        }

        /// <summary>
        /// Loads ConfigDataTechTypeInfo. With inThreading false but outside play mode, such as in
        /// an editor tool, the extension info is skipped as well.
        /// </summary>
        void DeserializFunc4ConfigDataTechTypeInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using(MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if(inThreading == false && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataTechTypeInfo).FullName);
                }
                List<ConfigDataTechTypeInfo> list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataTechTypeInfo>), typeInfo) as List<ConfigDataTechTypeInfo>;
                foreach(ConfigDataTechTypeInfo info in list)
                {
                    m_ConfigDataTechTypeInfoData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataTechTypeInfo");
            }
        }

        /// <summary>
        /// Fills m_ConfigDataTechUITypeInfoData from one asset. An asset whose list is empty leaves
        /// the map unchanged but still logs ok.
        /// </summary>
        void DeserializFunc4ConfigDataTechUITypeInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using(MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if(inThreading == false && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataTechUITypeInfo).FullName);
                }
                List<ConfigDataTechUITypeInfo> list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataTechUITypeInfo>), typeInfo) as List<ConfigDataTechUITypeInfo>;
                foreach(ConfigDataTechUITypeInfo info in list)
                {
                    m_ConfigDataTechUITypeInfoData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataTechUITypeInfo");
            }
        }

        /// <summary>
        /// Loads ConfigDataTestBook rows along the same path as the other tables. It has no mode
        /// check of its own beyond the play-mode test for extension info.
        /// </summary>
        void DeserializFunc4ConfigDataTestBook(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using(MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if(inThreading == false && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataTestBook).FullName);
                }
                List<ConfigDataTestBook> list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataTestBook>), typeInfo) as List<ConfigDataTestBook>;
                foreach(ConfigDataTestBook info in list)
                {
                    m_ConfigDataTestBookData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataTestBook");
            }
        }

        /// <summary>
        /// Stores ConfigDataTestNPCShipListInfo rows by ID, walking the list in stored order. If an
        /// Add throws partway, the rows before the failing one stay in the map.
        /// </summary>
        void DeserializFunc4ConfigDataTestNPCShipListInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using(MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if(inThreading == false && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataTestNPCShipListInfo).FullName);
                }
                List<ConfigDataTestNPCShipListInfo> list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataTestNPCShipListInfo>), typeInfo) as List<ConfigDataTestNPCShipListInfo>;
                foreach(ConfigDataTestNPCShipListInfo info in list)
                {
                    m_ConfigDataTestNPCShipListInfoData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataTestNPCShipListInfo");
            }
        }

        /// <summary>
        /// Fills m_ConfigDataTradeBuyNpcShopInfoData. Rows are added one by one, so after a failed
        /// call the map may hold part of this asset's rows.
        /// </summary>
        void DeserializFunc4ConfigDataTradeBuyNpcShopInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using(MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if(inThreading == false && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataTradeBuyNpcShopInfo).FullName);
                }
                List<ConfigDataTradeBuyNpcShopInfo> list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataTradeBuyNpcShopInfo>), typeInfo) as List<ConfigDataTradeBuyNpcShopInfo>;
                foreach(ConfigDataTradeBuyNpcShopInfo info in list)
                {
                    m_ConfigDataTradeBuyNpcShopInfoData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataTradeBuyNpcShopInfo");
            }
        }

        /// <summary>
        /// Loads ConfigDataTradeItemInfo rows. Because the map is keyed by info.ID, a row can later
        /// be found only by that ID, not by its position in the asset.
        /// </summary>
        void DeserializFunc4ConfigDataTradeItemInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using(MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if(inThreading == false && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataTradeItemInfo).FullName);
                }
                List<ConfigDataTradeItemInfo> list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataTradeItemInfo>), typeInfo) as List<ConfigDataTradeItemInfo>;
                foreach(ConfigDataTradeItemInfo info in list)
                {
                    m_ConfigDataTradeItemInfoData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataTradeItemInfo");
            }
        }

        /// <summary>
        /// Builds m_ConfigDataTradeSaleNpcShopInfoData the same way as the buy-shop table above,
        /// with its own map and its own extension lookup.
        /// </summary>
        void DeserializFunc4ConfigDataTradeSaleNpcShopInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using(MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if(inThreading == false && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataTradeSaleNpcShopInfo).FullName);
                }
                List<ConfigDataTradeSaleNpcShopInfo> list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataTradeSaleNpcShopInfo>), typeInfo) as List<ConfigDataTradeSaleNpcShopInfo>;
                foreach(ConfigDataTradeSaleNpcShopInfo info in list)
                {
                    m_ConfigDataTradeSaleNpcShopInfoData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataTradeSaleNpcShopInfo");
            }
        }

        /// <summary>
        /// Loads ConfigDataUIText rows. The ok line names ConfigDataUIText, so a missing line in
        /// the log points to this asset when it failed.
        /// </summary>
        void DeserializFunc4ConfigDataUIText(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using(MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if(inThreading == false && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataUIText).FullName);
                }
                List<ConfigDataUIText> list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataUIText>), typeInfo) as List<ConfigDataUIText>;
                foreach(ConfigDataUIText info in list)
                {
                    m_ConfigDataUITextData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataUIText");
            }
        }

        /// <summary>
        /// Fills m_ConfigDataUserGuideGroupInfoData. It shares no state with the step table below
        /// except the loader instance that holds both maps.
        /// </summary>
        void DeserializFunc4ConfigDataUserGuideGroupInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using(MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if(inThreading == false && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataUserGuideGroupInfo).FullName);
                }
                List<ConfigDataUserGuideGroupInfo> list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataUserGuideGroupInfo>), typeInfo) as List<ConfigDataUserGuideGroupInfo>;
                foreach(ConfigDataUserGuideGroupInfo info in list)
                {
                    m_ConfigDataUserGuideGroupInfoData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataUserGuideGroupInfo");
            }
        }

        /// <summary>
        /// Loads ConfigDataUserGuideStepInfo rows into their ID map with the same decode, add and
        /// log steps. For example, three rows with IDs 1, 2 and 3 add three keys, and the ok line
        /// follows only after the third Add.
        /// </summary>
        void DeserializFunc4ConfigDataUserGuideStepInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using(MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo typeInfo = null;
                if(inThreading == false && Application.isPlaying)
                {
                    typeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataUserGuideStepInfo).FullName);
                }
                List<ConfigDataUserGuideStepInfo> list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataUserGuideStepInfo>), typeInfo) as List<ConfigDataUserGuideStepInfo>;
                foreach(ConfigDataUserGuideStepInfo info in list)
                {
                    m_ConfigDataUserGuideStepInfoData.Add(info.ID, info);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataUserGuideStepInfo");
            }
        }
    }
}
