/*
 * Decodes protobuf-encoded config tables into in-memory maps keyed by each row's ID, with one
 * table per method. Every method takes the same path. It wraps the asset's bytes in a
 * MemoryStream, has RuntimeTypeModel.Default decode them as a List of that table's row type, adds
 * each row to the loader's matching m_...Data field, and logs a success line. Extension type info
 * for the row type is fetched only on a non-threaded call made while the application is playing;
 * otherwise decoding runs without it. Each method writes only its own map and never clears it, so
 * it expects that map not to hold the IDs it adds yet.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ZendaNex.Runtime.Resource;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ProtoBuf;
using ProtoBuf.Meta;

namespace EllaLio.ConfigData
{
    // Generate Code Begin

    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// Loads ConfigDataHangerUnlockInfo rows into m_ConfigDataHangerUnlockInfoData. The
        /// inThreading flag decides whether extension info is looked up, and rows already in the
        /// map are left in place.
        /// </summary>
        void DeserializFunc4ConfigDataHangerUnlockInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            // The stream is created before the try, so the finally can only see a constructed
            // stream. If GetBytes throws, nothing needs disposing and the map is untouched.
            MemoryStream stream = new MemoryStream(asset.GetBytes());

            try
            {
                System.Object obj;

                IProtobufExtensionTypeInfo extObject = null;

                // The && short-circuits. When inThreading is true, Application.isPlaying is never
                // read and extObject stays null. A main-thread call in play mode instead fetches
                // info keyed by the row type's full name.
                if (!inThreading && Application.isPlaying)
                {
                    extObject = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataHangerUnlockInfo).FullName);
                }

                // The fourth argument receives null whenever the lookup above was skipped, and
                // decoding then relies on the default model alone.
                obj = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataHangerUnlockInfo>), extObject);
                List<ConfigDataHangerUnlockInfo> objList = obj as List<ConfigDataHangerUnlockInfo>;

                foreach (var objValue in objList)
                {
                    m_ConfigDataHangerUnlockInfoData.Add(objValue.ID, objValue);
                }

                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok " + "ConfigDataHangerUnlockInfo");
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }
        /// <summary>
        /// Loads ConfigDataHelloDailog4FuncNpc rows into m_ConfigDataHelloDailog4FuncNpcData. The
        /// row type is named in the lookup, the Deserialize type and the cast, and all three must
        /// agree or the cast yields null.
        /// </summary>
        void DeserializFunc4ConfigDataHelloDailog4FuncNpc(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            MemoryStream stream = new MemoryStream(asset.GetBytes());

            try
            {
                System.Object obj;

                IProtobufExtensionTypeInfo extObject = null;

                if (!inThreading && Application.isPlaying)
                {
                    extObject = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataHelloDailog4FuncNpc).FullName);
                }

                obj = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataHelloDailog4FuncNpc>), extObject);
                // The as operator returns null instead of throwing when obj is not a List of this
                // row type. The foreach below then throws NullReferenceException, which still
                // passes through the finally.
                List<ConfigDataHelloDailog4FuncNpc> objList = obj as List<ConfigDataHelloDailog4FuncNpc>;

                foreach (var objValue in objList)
                {
                    // Rows are added in list order. If one Add throws, earlier rows stay in the
                    // map and later ones are never added.
                    m_ConfigDataHelloDailog4FuncNpcData.Add(objValue.ID, objValue);
                }

                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok " + "ConfigDataHelloDailog4FuncNpc");
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }
        /// <summary>
        /// Loads ConfigDataHelloDailog4Npc rows into m_ConfigDataHelloDailog4NpcData, following the
        /// same steps as the other table loaders.
        /// </summary>
        void DeserializFunc4ConfigDataHelloDailog4Npc(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            MemoryStream stream = new MemoryStream(asset.GetBytes());

            try
            {
                System.Object obj;

                IProtobufExtensionTypeInfo extObject = null;

                if (!inThreading && Application.isPlaying)
                {
                    extObject = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataHelloDailog4Npc).FullName);
                }

                obj = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataHelloDailog4Npc>), extObject);
                List<ConfigDataHelloDailog4Npc> objList = obj as List<ConfigDataHelloDailog4Npc>;

                foreach (var objValue in objList)
                {
                    // The key is objValue.ID. With IDs 1, 1, 2 the second row reaches Add with key
                    // 1 already present, which a Dictionary-style map rejects by throwing.
                    m_ConfigDataHelloDailog4NpcData.Add(objValue.ID, objValue);
                }

                // Logged only after every row was added. An exception anywhere earlier skips it,
                // so a missing line points to the table that failed.
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok " + "ConfigDataHelloDailog4Npc");
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }
        /// <summary>
        /// Loads ConfigDataHireCaptainHelloDailog rows into m_ConfigDataHireCaptainHelloDailogData.
        /// There is no catch, so decoding or insertion errors propagate to the caller once the
        /// finally has closed the stream.
        /// </summary>
        void DeserializFunc4ConfigDataHireCaptainHelloDailog(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            MemoryStream stream = new MemoryStream(asset.GetBytes());

            try
            {
                System.Object obj;

                IProtobufExtensionTypeInfo extObject = null;

                if (!inThreading && Application.isPlaying)
                {
                    extObject = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataHireCaptainHelloDailog).FullName);
                }

                obj = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataHireCaptainHelloDailog>), extObject);
                List<ConfigDataHireCaptainHelloDailog> objList = obj as List<ConfigDataHireCaptainHelloDailog>;

                foreach (var objValue in objList)
                {
                    m_ConfigDataHireCaptainHelloDailogData.Add(objValue.ID, objValue);
                }

                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok " + "ConfigDataHireCaptainHelloDailog");
            }
            finally
            {
                // Runs on success and on every exception, so the stream is released even when a
                // bad table aborts the load.
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }
        /// <summary>
        /// Loads ConfigDataHiredCaptainSubRankInfo rows into
        /// m_ConfigDataHiredCaptainSubRankInfoData. A second call on the same map offers every ID
        /// to Add again, so each table is loaded once per fresh map.
        /// </summary>
        void DeserializFunc4ConfigDataHiredCaptainSubRankInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            MemoryStream stream = new MemoryStream(asset.GetBytes());

            try
            {
                System.Object obj;

                IProtobufExtensionTypeInfo extObject = null;

                if (!inThreading && Application.isPlaying)
                {
                    extObject = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataHiredCaptainSubRankInfo).FullName);
                }

                // The whole table is decoded into a list before any row reaches the map. A
                // decoding failure therefore leaves m_ConfigDataHiredCaptainSubRankInfoData
                // exactly as it was.
                obj = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataHiredCaptainSubRankInfo>), extObject);
                List<ConfigDataHiredCaptainSubRankInfo> objList = obj as List<ConfigDataHiredCaptainSubRankInfo>;

                foreach (var objValue in objList)
                {
                    m_ConfigDataHiredCaptainSubRankInfoData.Add(objValue.ID, objValue);
                }

                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok " + "ConfigDataHiredCaptainSubRankInfo");
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }
        /// <summary>
        /// Loads ConfigDataIncCriminalLevelInfo rows into m_ConfigDataIncCriminalLevelInfoData.
        /// </summary>
        void DeserializFunc4ConfigDataIncCriminalLevelInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            MemoryStream stream = new MemoryStream(asset.GetBytes());

            try
            {
                System.Object obj;

                IProtobufExtensionTypeInfo extObject = null;

                // In the Unity editor outside play mode, isPlaying is false, so the lookup is
                // skipped even when inThreading is false.
                if (!inThreading && Application.isPlaying)
                {
                    extObject = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataIncCriminalLevelInfo).FullName);
                }

                obj = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataIncCriminalLevelInfo>), extObject);
                List<ConfigDataIncCriminalLevelInfo> objList = obj as List<ConfigDataIncCriminalLevelInfo>;

                // An empty decoded list adds nothing yet still reaches the success log below.
                foreach (var objValue in objList)
                {
                    m_ConfigDataIncCriminalLevelInfoData.Add(objValue.ID, objValue);
                }

                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok " + "ConfigDataIncCriminalLevelInfo");
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }
        /// <summary>
        /// Loads ConfigDataInfectInfo rows into m_ConfigDataInfectInfoData.
        /// </summary>
        void DeserializFunc4ConfigDataInfectInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            MemoryStream stream = new MemoryStream(asset.GetBytes());

            try
            {
                System.Object obj;

                IProtobufExtensionTypeInfo extObject = null;

                if (!inThreading && Application.isPlaying)
                {
                    // The lookup key is the namespace-qualified FullName, not the short type name.
                    // Renaming the row type or moving it to another namespace changes the key the
                    // handler is asked for.
                    extObject = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataInfectInfo).FullName);
                }

                obj = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataInfectInfo>), extObject);
                List<ConfigDataInfectInfo> objList = obj as List<ConfigDataInfectInfo>;

                foreach (var objValue in objList)
                {
                    m_ConfigDataInfectInfoData.Add(objValue.ID, objValue);
                }

                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok " + "ConfigDataInfectInfo");
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }
        /// <summary>
        /// Loads ConfigDataInputTypeInfo rows into m_ConfigDataInputTypeInfoData.
        /// </summary>
        void DeserializFunc4ConfigDataInputTypeInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            MemoryStream stream = new MemoryStream(asset.GetBytes());

            try
            {
                System.Object obj;

                IProtobufExtensionTypeInfo extObject = null;

                if (!inThreading && Application.isPlaying)
                {
                    extObject = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataInputTypeInfo).FullName);
                }

                // The null second argument gives Deserialize no existing instance to merge into,
                // so the result is a newly built list.
                obj = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataInputTypeInfo>), extObject);
                List<ConfigDataInputTypeInfo> objList = obj as List<ConfigDataInputTypeInfo>;

                foreach (var objValue in objList)
                {
                    m_ConfigDataInputTypeInfoData.Add(objValue.ID, objValue);
                }

                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok " + "ConfigDataInputTypeInfo");
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }
        /// <summary>
        /// Loads ConfigDataIslandStarGroupInfo rows into m_ConfigDataIslandStarGroupInfoData.
        /// </summary>
        void DeserializFunc4ConfigDataIslandStarGroupInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            MemoryStream stream = new MemoryStream(asset.GetBytes());

            try
            {
                System.Object obj;

                IProtobufExtensionTypeInfo extObject = null;

                if (!inThreading && Application.isPlaying)
                {
                    extObject = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataIslandStarGroupInfo).FullName);
                }

                obj = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataIslandStarGroupInfo>), extObject);
                List<ConfigDataIslandStarGroupInfo> objList = obj as List<ConfigDataIslandStarGroupInfo>;

                foreach (var objValue in objList)
                {
                    // Each stored value is the decoded row object itself, so later lookups by ID
                    // return that same instance.
                    m_ConfigDataIslandStarGroupInfoData.Add(objValue.ID, objValue);
                }

                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok " + "ConfigDataIslandStarGroupInfo");
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }
        /// <summary>
        /// Loads ConfigDataIslandTypeInfo rows into m_ConfigDataIslandTypeInfoData.
        /// </summary>
        void DeserializFunc4ConfigDataIslandTypeInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            MemoryStream stream = new MemoryStream(asset.GetBytes());

            try
            {
                System.Object obj;

                IProtobufExtensionTypeInfo extObject = null;

                if (!inThreading && Application.isPlaying)
                {
                    extObject = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataIslandTypeInfo).FullName);
                }

                // The List type passed here must match the cast on the next line; a different List
                // type would make the cast yield null.
                obj = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataIslandTypeInfo>), extObject);
                List<ConfigDataIslandTypeInfo> objList = obj as List<ConfigDataIslandTypeInfo>;

                foreach (var objValue in objList)
                {
                    m_ConfigDataIslandTypeInfoData.Add(objValue.ID, objValue);
                }

                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok " + "ConfigDataIslandTypeInfo");
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }
        /// <summary>
        /// Loads ConfigDataItemDropInfo rows into m_ConfigDataItemDropInfoData.
        /// </summary>
        void DeserializFunc4ConfigDataItemDropInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            MemoryStream stream = new MemoryStream(asset.GetBytes());

            try
            {
                System.Object obj;

                IProtobufExtensionTypeInfo extObject = null;

                if (!inThreading && Application.isPlaying)
                {
                    extObject = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataItemDropInfo).FullName);
                }

                obj = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataItemDropInfo>), extObject);
                List<ConfigDataItemDropInfo> objList = obj as List<ConfigDataItemDropInfo>;

                foreach (var objValue in objList)
                {
                    // With a three-row list holding IDs 10, 20 and 30, the map gains three entries
                    // under those keys.
                    m_ConfigDataItemDropInfoData.Add(objValue.ID, objValue);
                }

                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok " + "ConfigDataItemDropInfo");
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }
        /// <summary>
        /// Loads ConfigDataItemObtainSourceTypeInfo rows into
        /// m_ConfigDataItemObtainSourceTypeInfoData.
        /// </summary>
        void DeserializFunc4ConfigDataItemObtainSourceTypeInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            MemoryStream stream = new MemoryStream(asset.GetBytes());

            try
            {
                System.Object obj;

                IProtobufExtensionTypeInfo extObject = null;

                if (!inThreading && Application.isPlaying)
                {
                    // The extension info is looked up for the row type, not for the List wrapper
                    // that Deserialize is asked to produce.
                    extObject = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataItemObtainSourceTypeInfo).FullName);
                }

                obj = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataItemObtainSourceTypeInfo>), extObject);
                List<ConfigDataItemObtainSourceTypeInfo> objList = obj as List<ConfigDataItemObtainSourceTypeInfo>;

                foreach (var objValue in objList)
                {
                    m_ConfigDataItemObtainSourceTypeInfoData.Add(objValue.ID, objValue);
                }

                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok " + "ConfigDataItemObtainSourceTypeInfo");
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }
        /// <summary>
        /// Loads ConfigDataLanguageInfo rows into m_ConfigDataLanguageInfoData.
        /// </summary>
        void DeserializFunc4ConfigDataLanguageInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            MemoryStream stream = new MemoryStream(asset.GetBytes());

            try
            {
                System.Object obj;

                IProtobufExtensionTypeInfo extObject = null;

                if (!inThreading && Application.isPlaying)
                {
                    extObject = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataLanguageInfo).FullName);
                }

                obj = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataLanguageInfo>), extObject);
                List<ConfigDataLanguageInfo> objList = obj as List<ConfigDataLanguageInfo>;

                foreach (var objValue in objList)
                {
                    // Rows whose decoding left ID at its default value all share that one key, so
                    // only the first of them can be added.
                    m_ConfigDataLanguageInfoData.Add(objValue.ID, objValue);
                }

                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok " + "ConfigDataLanguageInfo");
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }
        /// <summary>
        /// Loads ConfigDataLaserDamageInfo rows into m_ConfigDataLaserDamageInfoData.
        /// </summary>
        void DeserializFunc4ConfigDataLaserDamageInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            MemoryStream stream = new MemoryStream(asset.GetBytes());

            try
            {
                System.Object obj;

                IProtobufExtensionTypeInfo extObject = null;

                if (!inThreading && Application.isPlaying)
                {
                    extObject = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataLaserDamageInfo).FullName);
                }

                obj = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataLaserDamageInfo>), extObject);
                List<ConfigDataLaserDamageInfo> objList = obj as List<ConfigDataLaserDamageInfo>;

                foreach (var objValue in objList)
                {
                    m_ConfigDataLaserDamageInfoData.Add(objValue.ID, objValue);
                }

                // The table name in the message is a literal. It has to be updated by hand if the
                // row type is renamed, since nothing ties it to typeof.
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok " + "ConfigDataLaserDamageInfo");
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }
        /// <summary>
        /// Loads ConfigDataLastNameFeatsPoolInfo rows into m_ConfigDataLastNameFeatsPoolInfoData.
        /// </summary>
        void DeserializFunc4ConfigDataLastNameFeatsPoolInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            MemoryStream stream = new MemoryStream(asset.GetBytes());

            try
            {
                System.Object obj;

                IProtobufExtensionTypeInfo extObject = null;

                if (!inThreading && Application.isPlaying)
                {
                    extObject = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataLastNameFeatsPoolInfo).FullName);
                }

                // A threaded call arrives here with extObject null, so the rows it decodes can
                // differ from those of a main-thread call in play mode whenever the extension info
                // would change decoding.
                obj = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataLastNameFeatsPoolInfo>), extObject);
                List<ConfigDataLastNameFeatsPoolInfo> objList = obj as List<ConfigDataLastNameFeatsPoolInfo>;

                foreach (var objValue in objList)
                {
                    m_ConfigDataLastNameFeatsPoolInfoData.Add(objValue.ID, objValue);
                }

                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok " + "ConfigDataLastNameFeatsPoolInfo");
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }
        /// <summary>
        /// Loads ConfigDataLogicalSoundResTable rows into m_ConfigDataLogicalSoundResTableData.
        /// </summary>
        void DeserializFunc4ConfigDataLogicalSoundResTable(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            MemoryStream stream = new MemoryStream(asset.GetBytes());

            try
            {
                System.Object obj;

                IProtobufExtensionTypeInfo extObject = null;

                if (!inThreading && Application.isPlaying)
                {
                    extObject = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataLogicalSoundResTable).FullName);
                }

                obj = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataLogicalSoundResTable>), extObject);
                List<ConfigDataLogicalSoundResTable> objList = obj as List<ConfigDataLogicalSoundResTable>;

                foreach (var objValue in objList)
                {
                    // The map receives rows only after the whole list is decoded, so a reader
                    // never sees this table half-decoded. It can still see it half-inserted if an
                    // Add throws partway.
                    m_ConfigDataLogicalSoundResTableData.Add(objValue.ID, objValue);
                }

                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok " + "ConfigDataLogicalSoundResTable");
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }
        /// <summary>
        /// Loads ConfigDataMineralTypeInfo rows into m_ConfigDataMineralTypeInfoData.
        /// </summary>
        void DeserializFunc4ConfigDataMineralTypeInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            MemoryStream stream = new MemoryStream(asset.GetBytes());

            try
            {
                System.Object obj;

                IProtobufExtensionTypeInfo extObject = null;

                if (!inThreading && Application.isPlaying)
                {
                    extObject = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataMineralTypeInfo).FullName);
                }

                // Decoding reads the stream from its start, position zero, because the stream is
                // freshly built over the asset's bytes.
                obj = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataMineralTypeInfo>), extObject);
                List<ConfigDataMineralTypeInfo> objList = obj as List<ConfigDataMineralTypeInfo>;

                foreach (var objValue in objList)
                {
                    m_ConfigDataMineralTypeInfoData.Add(objValue.ID, objValue);
                }

                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok " + "ConfigDataMineralTypeInfo");
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }
        /// <summary>
        /// Loads ConfigDataMissileInfo rows into m_ConfigDataMissileInfoData.
        /// </summary>
        void DeserializFunc4ConfigDataMissileInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            MemoryStream stream = new MemoryStream(asset.GetBytes());

            try
            {
                System.Object obj;

                IProtobufExtensionTypeInfo extObject = null;

                if (!inThreading && Application.isPlaying)
                {
                    extObject = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataMissileInfo).FullName);
                }

                obj = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataMissileInfo>), extObject);
                List<ConfigDataMissileInfo> objList = obj as List<ConfigDataMissileInfo>;

                foreach (var objValue in objList)
                {
                    // A failure here leaves missile rows partially loaded. The exception then
                    // leaves this method after the finally runs, without the success log.
                    m_ConfigDataMissileInfoData.Add(objValue.ID, objValue);
                }

                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok " + "ConfigDataMissileInfo");
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }
        /// <summary>
        /// Loads ConfigDataMonthlyCardInfo rows into m_ConfigDataMonthlyCardInfoData, following the
        /// same stream, decode, insert and log sequence as every other loader here.
        /// </summary>
        void DeserializFunc4ConfigDataMonthlyCardInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            MemoryStream stream = new MemoryStream(asset.GetBytes());

            try
            {
                System.Object obj;

                IProtobufExtensionTypeInfo extObject = null;

                if (!inThreading && Application.isPlaying)
                {
                    // The lookup result depends only on the row type's name, so the same info is
                    // requested each time this table loads on the main thread in play mode.
                    extObject = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataMonthlyCardInfo).FullName);
                }

                obj = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataMonthlyCardInfo>), extObject);
                List<ConfigDataMonthlyCardInfo> objList = obj as List<ConfigDataMonthlyCardInfo>;

                foreach (var objValue in objList)
                {
                    // Only rows from this one asset are added. Rows from other tables go to their
                    // own maps through their own loaders.
                    m_ConfigDataMonthlyCardInfoData.Add(objValue.ID, objValue);
                }

                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok " + "ConfigDataMonthlyCardInfo");
            }
            finally
            {
                if (stream != null)
                {
                    // Disposing releases the stream's hold on the byte array; the decoded rows
                    // stay valid afterwards because they were already built from it.
                    stream.Dispose();
                }
            }
        }
    }

    // Generate Code End
}
