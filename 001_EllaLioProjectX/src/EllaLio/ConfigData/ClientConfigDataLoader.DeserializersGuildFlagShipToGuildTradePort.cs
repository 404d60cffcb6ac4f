/*
 * Turns serialized config table bytes into in-memory lookup maps, with one table type per method
 * in this part of the ClientConfigDataLoader partial class. Each method wraps the asset's bytes in
 * a MemoryStream and asks protobuf-net's default RuntimeTypeModel for a List of that row type. It
 * then adds every row to its matching m_...Data field, keyed by the row's ID, and logs the table
 * name. Extension type info is looked up by the row type's full name only when the call is not
 * flagged as threaded and the Unity player is running; otherwise null is passed. The maps are
 * fields shared with the rest of the class, and these methods only add to them and never clear
 * them.
 */
#region Using Directives


using EllaLio.ZendaNex.Runtime.Resource;
using System.IO;
using UnityEngine;
using ProtoBuf.Meta;
using ProtoBuf;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.ConfigData;





#endregion


namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : EllaLio.ZendaNex.Runtime.ConfigData.ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// Loads the ConfigDataGuildFlagShipOptLogInfo table into
        /// m_ConfigDataGuildFlagShipOptLogInfoData. Every method below repeats the same four steps
        /// with only the row type and target field changed, so a change to one step normally has to
        /// be mirrored in all of them.
        /// </summary>
        private void DeserializFunc4ConfigDataGuildFlagShipOptLogInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            // The stream is disposed at the end of the using block, after the map is filled and
            // the log is written.
            using (MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                // This stays null unless the branch below fills it, and null is what Deserialize
                // receives on the threaded or non-playing path.
                IProtobufExtensionTypeInfo extInfo = null;
                // Because && short-circuits, Application.isPlaying is read only when inThreading
                // is false. If inThreading is true, extInfo stays null without touching
                // Application. If inThreading is false in edit mode, where isPlaying is false,
                // extInfo also stays null. Only false plus a running player does the lookup.
                if (!inThreading && Application.isPlaying)
                {
                    // The key passed is the namespace-qualified name that FullName returns, not
                    // the short class name.
                    extInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildFlagShipOptLogInfo).FullName);
                }
                // This passes null as the existing value, so a fresh list is built, with the
                // closed List type as the target. The as cast yields null if the result is not a
                // List of this row type, and the foreach would then throw NullReferenceException
                // before any row is added.
                var tmpList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildFlagShipOptLogInfo>), extInfo) as List<ConfigDataGuildFlagShipOptLogInfo>;
                // Rows are added in the order the list holds them. An empty list adds nothing but
                // still reaches the log line.
                foreach (var tmp in tmpList)
                {
                    // Each row is stored under its own ID, so later lookups go by ID, not by list
                    // position.
                    this.m_ConfigDataGuildFlagShipOptLogInfoData.Add(tmp.ID, tmp);
                }
                // This runs only after every row was added. An exception while deserializing or
                // adding skips it, so a missing line in the log points at the table that did not
                // load.
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildFlagShipOptLogInfo");
            } // end using
        }
    
        /// <summary>
        /// Loads ConfigDataGuildIconBGColorList rows into m_ConfigDataGuildIconBGColorListData. The
        /// extension info is looked up under this row type's own full name, so each table asks for
        /// its own entry rather than a shared one.
        /// </summary>
        private void DeserializFunc4ConfigDataGuildIconBGColorList(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildIconBGColorList).FullName);
                }
                var tmpList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildIconBGColorList>), extInfo) as List<ConfigDataGuildIconBGColorList>;
                foreach (var tmp in tmpList)
                {
                    // There is no try/catch here, so if the Add for row three throws, rows one and
                    // two are already in the map and stay there while the exception leaves the
                    // method.
                    this.m_ConfigDataGuildIconBGColorListData.Add(tmp.ID, tmp);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildIconBGColorList");
            } // end using
        }
    
        /// <summary>
        /// Fills m_ConfigDataGuildIconBGListData from ConfigDataGuildIconBGList rows. Nothing here
        /// clears the map first, so calling this twice offers the same IDs to the same map a second
        /// time.
        /// </summary>
        private void DeserializFunc4ConfigDataGuildIconBGList(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildIconBGList).FullName);
                }
                // Deserialize reads from the stream's current position, which is zero for a
                // freshly made MemoryStream, so the whole asset is parsed.
                var tmpList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildIconBGList>), extInfo) as List<ConfigDataGuildIconBGList>;
                foreach (var tmp in tmpList)
                {
                    this.m_ConfigDataGuildIconBGListData.Add(tmp.ID, tmp);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildIconBGList");
            } // end using
        }
    
        /// <summary>
        /// Loads ConfigDataGuildIconPaintingColorList rows into
        /// m_ConfigDataGuildIconPaintingColorListData. With inThreading true, the lookup in the
        /// branch below is skipped entirely and the rows are read with null extension info.
        /// </summary>
        private void DeserializFunc4ConfigDataGuildIconPaintingColorList(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildIconPaintingColorList).FullName);
                }
                var tmpList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildIconPaintingColorList>), extInfo) as List<ConfigDataGuildIconPaintingColorList>;
                foreach (var tmp in tmpList)
                {
                    this.m_ConfigDataGuildIconPaintingColorListData.Add(tmp.ID, tmp);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildIconPaintingColorList");
            } // end using
        }
    
        /// <summary>
        /// Loads ConfigDataGuildIconPaintingList rows into m_ConfigDataGuildIconPaintingListData.
        /// </summary>
        private void DeserializFunc4ConfigDataGuildIconPaintingList(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildIconPaintingList).FullName);
                }
                var tmpList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildIconPaintingList>), extInfo) as List<ConfigDataGuildIconPaintingList>;
                // A list holding rows with IDs 1, 2 and 5 ends as three entries under keys 1, 2
                // and 5. Gaps between IDs carry no meaning for the map.
                foreach (var tmp in tmpList)
                {
                    this.m_ConfigDataGuildIconPaintingListData.Add(tmp.ID, tmp);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildIconPaintingList");
            } // end using
        }
    
        /// <summary>
        /// Loads ConfigDataGuildJobInfo rows. The only state this touches is
        /// m_ConfigDataGuildJobInfoData, because extInfo and tmpList are locals that go out of
        /// scope on return.
        /// </summary>
        private void DeserializFunc4ConfigDataGuildJobInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildJobInfo).FullName);
                }
                var tmpList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildJobInfo>), extInfo) as List<ConfigDataGuildJobInfo>;
                foreach (var tmp in tmpList)
                {
                    this.m_ConfigDataGuildJobInfoData.Add(tmp.ID, tmp);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildJobInfo");
            } // end using
        }
    
        /// <summary>
        /// Loads ConfigDataGuildMineralExtraInfo rows. Whether extension info is used depends on
        /// two things: the inThreading flag from the caller and the Unity play state at the moment
        /// of the call.
        /// </summary>
        private void DeserializFunc4ConfigDataGuildMineralExtraInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildMineralExtraInfo).FullName);
                }
                var tmpList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildMineralExtraInfo>), extInfo) as List<ConfigDataGuildMineralExtraInfo>;
                foreach (var tmp in tmpList)
                {
                    this.m_ConfigDataGuildMineralExtraInfoData.Add(tmp.ID, tmp);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildMineralExtraInfo");
            } // end using
        }
    
        /// <summary>
        /// Loads ConfigDataGuildMiningAreaLevelDetailInfo rows into
        /// m_ConfigDataGuildMiningAreaLevelDetailInfoData, one entry per ID.
        /// </summary>
        private void DeserializFunc4ConfigDataGuildMiningAreaLevelDetailInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    // The type is given through typeof at runtime, so the row type name here, in
                    // the Deserialize call and in the log text must all be changed together.
                    extInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildMiningAreaLevelDetailInfo).FullName);
                }
                var tmpList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildMiningAreaLevelDetailInfo>), extInfo) as List<ConfigDataGuildMiningAreaLevelDetailInfo>;
                foreach (var tmp in tmpList)
                {
                    this.m_ConfigDataGuildMiningAreaLevelDetailInfoData.Add(tmp.ID, tmp);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildMiningAreaLevelDetailInfo");
            } // end using
        }
    
        /// <summary>
        /// Loads ConfigDataGuildMomentsSubType rows into m_ConfigDataGuildMomentsSubTypeData. The
        /// asset is used only for its bytes, and nothing else on it is read.
        /// </summary>
        private void DeserializFunc4ConfigDataGuildMomentsSubType(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildMomentsSubType).FullName);
                }
                var tmpList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildMomentsSubType>), extInfo) as List<ConfigDataGuildMomentsSubType>;
                foreach (var tmp in tmpList)
                {
                    this.m_ConfigDataGuildMomentsSubTypeData.Add(tmp.ID, tmp);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildMomentsSubType");
            } // end using
        }
    
        /// <summary>
        /// Loads ConfigDataGuildMomentsTypeInfo rows into m_ConfigDataGuildMomentsTypeInfoData.
        /// </summary>
        private void DeserializFunc4ConfigDataGuildMomentsTypeInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildMomentsTypeInfo).FullName);
                }
                var tmpList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildMomentsTypeInfo>), extInfo) as List<ConfigDataGuildMomentsTypeInfo>;
                foreach (var tmp in tmpList)
                {
                    this.m_ConfigDataGuildMomentsTypeInfoData.Add(tmp.ID, tmp);
                }
                // The log text names the row type, which makes it possible to tell which of these
                // near-identical loaders finished.
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildMomentsTypeInfo");
            } // end using
        }
    
        /// <summary>
        /// Loads ConfigDataGuildPermissionInfo rows into m_ConfigDataGuildPermissionInfoData, keyed
        /// by each row's ID.
        /// </summary>
        private void DeserializFunc4ConfigDataGuildPermissionInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildPermissionInfo).FullName);
                }
                var tmpList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildPermissionInfo>), extInfo) as List<ConfigDataGuildPermissionInfo>;
                foreach (var tmp in tmpList)
                {
                    this.m_ConfigDataGuildPermissionInfoData.Add(tmp.ID, tmp);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildPermissionInfo");
            } // end using
        }
    
        /// <summary>
        /// Loads ConfigDataGuildProduceCategoryInfo rows into
        /// m_ConfigDataGuildProduceCategoryInfoData.
        /// </summary>
        private void DeserializFunc4ConfigDataGuildProduceCategoryInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildProduceCategoryInfo).FullName);
                }
                var tmpList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildProduceCategoryInfo>), extInfo) as List<ConfigDataGuildProduceCategoryInfo>;
                foreach (var tmp in tmpList)
                {
                    this.m_ConfigDataGuildProduceCategoryInfoData.Add(tmp.ID, tmp);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildProduceCategoryInfo");
            } // end using
        }
    
        /// <summary>
        /// Loads ConfigDataGuildProduceTempleteInfo rows into
        /// m_ConfigDataGuildProduceTempleteInfoData. The type and field spelling must match the
        /// declarations exactly.
        /// </summary>
        private void DeserializFunc4ConfigDataGuildProduceTempleteInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildProduceTempleteInfo).FullName);
                }
                var tmpList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildProduceTempleteInfo>), extInfo) as List<ConfigDataGuildProduceTempleteInfo>;
                foreach (var tmp in tmpList)
                {
                    this.m_ConfigDataGuildProduceTempleteInfoData.Add(tmp.ID, tmp);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildProduceTempleteInfo");
            } // end using
        }
    
        /// <summary>
        /// Loads ConfigDataGuildProduceTypeInfo rows into m_ConfigDataGuildProduceTypeInfoData.
        /// </summary>
        private void DeserializFunc4ConfigDataGuildProduceTypeInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildProduceTypeInfo).FullName);
                }
                var tmpList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildProduceTypeInfo>), extInfo) as List<ConfigDataGuildProduceTypeInfo>;
                foreach (var tmp in tmpList)
                {
                    this.m_ConfigDataGuildProduceTypeInfoData.Add(tmp.ID, tmp);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildProduceTypeInfo");
            } // end using
        }
    
        /// <summary>
        /// Loads ConfigDataGuildPropertiesInfo rows into m_ConfigDataGuildPropertiesInfoData.
        /// </summary>
        private void DeserializFunc4ConfigDataGuildPropertiesInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildPropertiesInfo).FullName);
                }
                var tmpList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildPropertiesInfo>), extInfo) as List<ConfigDataGuildPropertiesInfo>;
                foreach (var tmp in tmpList)
                {
                    this.m_ConfigDataGuildPropertiesInfoData.Add(tmp.ID, tmp);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildPropertiesInfo");
            } // end using
        }
    
        /// <summary>
        /// Loads ConfigDataGuildSentryTargetTrackingLevelInfo rows into
        /// m_ConfigDataGuildSentryTargetTrackingLevelInfoData.
        /// </summary>
        private void DeserializFunc4ConfigDataGuildSentryTargetTrackingLevelInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildSentryTargetTrackingLevelInfo).FullName);
                }
                var tmpList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildSentryTargetTrackingLevelInfo>), extInfo) as List<ConfigDataGuildSentryTargetTrackingLevelInfo>;
                foreach (var tmp in tmpList)
                {
                    this.m_ConfigDataGuildSentryTargetTrackingLevelInfoData.Add(tmp.ID, tmp);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildSentryTargetTrackingLevelInfo");
            } // end using
        }
    
        /// <summary>
        /// Loads ConfigDataGuildSentryTrackingSceneQuantity rows into
        /// m_ConfigDataGuildSentryTrackingSceneQuantityData.
        /// </summary>
        private void DeserializFunc4ConfigDataGuildSentryTrackingSceneQuantity(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildSentryTrackingSceneQuantity).FullName);
                }
                var tmpList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildSentryTrackingSceneQuantity>), extInfo) as List<ConfigDataGuildSentryTrackingSceneQuantity>;
                foreach (var tmp in tmpList)
                {
                    this.m_ConfigDataGuildSentryTrackingSceneQuantityData.Add(tmp.ID, tmp);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildSentryTrackingSceneQuantity");
            } // end using
        }
    
        /// <summary>
        /// Loads ConfigDataGuildTradeItemInfo rows into m_ConfigDataGuildTradeItemInfoData.
        /// </summary>
        private void DeserializFunc4ConfigDataGuildTradeItemInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildTradeItemInfo).FullName);
                }
                var tmpList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildTradeItemInfo>), extInfo) as List<ConfigDataGuildTradeItemInfo>;
                foreach (var tmp in tmpList)
                {
                    this.m_ConfigDataGuildTradeItemInfoData.Add(tmp.ID, tmp);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildTradeItemInfo");
            } // end using
        }
    
        /// <summary>
        /// Loads ConfigDataGuildTradePortLevelDetailInfo rows into
        /// m_ConfigDataGuildTradePortLevelDetailInfoData. Like the other loaders it returns
        /// nothing, so a caller learns of success only because no exception is thrown.
        /// </summary>
        private void DeserializFunc4ConfigDataGuildTradePortLevelDetailInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream ms = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildTradePortLevelDetailInfo).FullName);
                }
                var tmpList = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildTradePortLevelDetailInfo>), extInfo) as List<ConfigDataGuildTradePortLevelDetailInfo>;
                foreach (var tmp in tmpList)
                {
                    this.m_ConfigDataGuildTradePortLevelDetailInfoData.Add(tmp.ID, tmp);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildTradePortLevelDetailInfo");
            } // end using
        }
    
    }
    
}
