/*
 * Turns binary config assets into in-memory lookup tables, one table per row type. Each method
 * reads one asset's bytes through a MemoryStream, has protobuf-net's RuntimeTypeModel.Default
 * deserialize them as a list of that row type, and adds every row to the matching m_...Data field
 * keyed by the row's ID. All the methods have the same shape and differ only in row type, target
 * field and log text. The inThreading flag, together with Unity's play state, decides whether an
 * extension type info is fetched and handed to the deserializer. Each method writes only to its
 * own field, logs one line once all rows are in, and disposes the stream whatever happens.
 */
using EllaLio.ZendaNex.Runtime;
using System.Collections.Generic;
using ProtoBuf.Meta;
using ProtoBuf;
using System;
using System.IO;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ZendaNex.Runtime.Resource;
using UnityEngine;

namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase,IConfigDataLoader
    {
        /// <summary>
        /// Fills m_ConfigDataBufInfoData from the asset and returns nothing, so callers see the
        /// result only through that field. The field is never cleared here, so rows from every call
        /// pile up, and a repeated ID meets whatever Add does with a key that already exists.
        /// </summary>
        private void DeserializFunc4ConfigDataBufInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            {
                // Declared before the try so the finally block can reach it. It stays null if
                // anything throws before the assignment below.
                MemoryStream memoryStream = null;
                try
                {
                    // The stream reads straight from the returned byte array. If that array is
                    // null, the MemoryStream constructor throws before assigning, and the finally
                    // block then sees null and skips Dispose.
                    memoryStream = new MemoryStream(asset.GetBytes());
                    // Null is what Deserialize gets on threaded calls and whenever Unity is not in
                    // play mode.
                    IProtobufExtensionTypeInfo tytInfo = null;
                    // Because && short-circuits, Application.isPlaying is read only when
                    // inThreading is false. For example, inThreading true skips the lookup; false
                    // in the editor outside play mode skips it because isPlaying is false; false
                    // during play fetches the info.
                    if (!inThreading && Application.isPlaying)
                    {
                        // The key is the namespace-qualified full name that typeof produces, not
                        // the short class name.
                        tytInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataBufInfo).FullName);
                    }
                    // Null for the existing value means no object is filled in place and a new
                    // list is produced. The as cast yields null instead of throwing when the
                    // result is not a List<ConfigDataBufInfo>.
                    var tmpConfDataList = (RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataBufInfo>), tytInfo) as List<ConfigDataBufInfo>);
                    // A null list makes this foreach throw a NullReferenceException, which reaches
                    // the caller after the finally block runs. An empty list adds nothing, but the
                    // log line below still prints.
                    foreach (var conf in tmpConfDataList)
                    {
                        // Nothing is rolled back. Rows added before a failing Add stay in the map.
                        m_ConfigDataBufInfoData.Add(conf.ID, conf);
                    }
                    // Reached only when deserializing and every Add have succeeded, so this line
                    // marks a fully loaded table.
                    Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataBufInfo");
                }
                finally
                {
                    // The null check covers the case where the constructor threw. Disposal runs
                    // after success and after any exception alike.
                    if (memoryStream != null) ((IDisposable)memoryStream).Dispose();
                }
            }

        }
        /// <summary>
        /// Builds the table for ConfigDataCameraShakeLevelConfig. If the asset's list holds rows
        /// with IDs 1 and 2, the map gains exactly keys 1 and 2, and then the log line names this
        /// type.
        /// </summary>
        private void DeserializFunc4ConfigDataCameraShakeLevelConfig(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            {
                MemoryStream memoryStream = null;
                try
                {
                    memoryStream = new MemoryStream(asset.GetBytes());
                    IProtobufExtensionTypeInfo tytInfo = null;
                    // When inThreading is true, tytInfo stays null even during play, so a
                    // background load deserializes without the extension info.
                    if (!inThreading && Application.isPlaying)
                    {
                        tytInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataCameraShakeLevelConfig).FullName);
                    }
                    var tmpConfDataList = (RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataCameraShakeLevelConfig>), tytInfo) as List<ConfigDataCameraShakeLevelConfig>);
                    foreach (var conf in tmpConfDataList)
                    {
                        m_ConfigDataCameraShakeLevelConfigData.Add(conf.ID, conf);
                    }
                    Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataCameraShakeLevelConfig");
                }
                finally
                {
                    if (memoryStream != null) ((IDisposable)memoryStream).Dispose();
                }
            }

        }
        /// <summary>
        /// Loads ConfigDataCameraShakeSourceTypeInfo rows the same way. No exception is caught
        /// here: a failure in GetBytes, Deserialize or Add goes to the caller, after the finally
        /// block disposes any stream that was opened.
        /// </summary>
        private void DeserializFunc4ConfigDataCameraShakeSourceTypeInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            {
                MemoryStream memoryStream = null;
                try
                {
                    memoryStream = new MemoryStream(asset.GetBytes());
                    IProtobufExtensionTypeInfo tytInfo = null;
                    if (!inThreading && Application.isPlaying)
                    {
                        tytInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataCameraShakeSourceTypeInfo).FullName);
                    }
                    var tmpConfDataList = (RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataCameraShakeSourceTypeInfo>), tytInfo) as List<ConfigDataCameraShakeSourceTypeInfo>);
                    foreach (var conf in tmpConfDataList)
                    {
                        m_ConfigDataCameraShakeSourceTypeInfoData.Add(conf.ID, conf);
                    }
                    Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataCameraShakeSourceTypeInfo");
                }
                finally
                {
                    if (memoryStream != null) ((IDisposable)memoryStream).Dispose();
                }
            }

        }
        /// <summary>
        /// Loads ConfigDataChapterBranchQuestInfo rows. The typeof in GetExtTypeInfo, the list type
        /// in Deserialize, the cast, the target field and the log text all name this one type. They
        /// must change together, because a list of another type turns into null at the as cast.
        /// </summary>
        private void DeserializFunc4ConfigDataChapterBranchQuestInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            {
                MemoryStream memoryStream = null;
                try
                {
                    memoryStream = new MemoryStream(asset.GetBytes());
                    IProtobufExtensionTypeInfo tytInfo = null;
                    if (!inThreading && Application.isPlaying)
                    {
                        tytInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataChapterBranchQuestInfo).FullName);
                    }
                    var tmpConfDataList = (RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataChapterBranchQuestInfo>), tytInfo) as List<ConfigDataChapterBranchQuestInfo>);
                    // Rows are added in list order. For a repeated ID, the first row is already in
                    // the map when the second one reaches Add.
                    foreach (var conf in tmpConfDataList)
                    {
                        m_ConfigDataChapterBranchQuestInfoData.Add(conf.ID, conf);
                    }
                    Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataChapterBranchQuestInfo");
                }
                finally
                {
                    if (memoryStream != null) ((IDisposable)memoryStream).Dispose();
                }
            }

        }
        /// <summary>
        /// Loads ConfigDataCharChipInfo rows. The stream lives only for this call: it is created
        /// from the asset bytes, read once by Deserialize and disposed in finally, so nothing here
        /// holds it after returning.
        /// </summary>
        private void DeserializFunc4ConfigDataCharChipInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            {
                MemoryStream memoryStream = null;
                try
                {
                    memoryStream = new MemoryStream(asset.GetBytes());
                    IProtobufExtensionTypeInfo tytInfo = null;
                    if (!inThreading && Application.isPlaying)
                    {
                        tytInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataCharChipInfo).FullName);
                    }
                    var tmpConfDataList = (RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataCharChipInfo>), tytInfo) as List<ConfigDataCharChipInfo>);
                    foreach (var conf in tmpConfDataList)
                    {
                        m_ConfigDataCharChipInfoData.Add(conf.ID, conf);
                    }
                    Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataCharChipInfo");
                }
                finally
                {
                    if (memoryStream != null) ((IDisposable)memoryStream).Dispose();
                }
            }

        }
        /// <summary>
        /// Loads ConfigDataCharChipRandomBufPoolInfo rows. The map is only ever added to, so
        /// loading the same asset twice without clearing it in between sends every ID through Add a
        /// second time.
        /// </summary>
        private void DeserializFunc4ConfigDataCharChipRandomBufPoolInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            {
                MemoryStream memoryStream = null;
                try
                {
                    memoryStream = new MemoryStream(asset.GetBytes());
                    IProtobufExtensionTypeInfo tytInfo = null;
                    if (!inThreading && Application.isPlaying)
                    {
                        // In the editor outside play mode, Application.isPlaying is false, so this
                        // lookup is skipped even on the main thread.
                        tytInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataCharChipRandomBufPoolInfo).FullName);
                    }
                    var tmpConfDataList = (RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataCharChipRandomBufPoolInfo>), tytInfo) as List<ConfigDataCharChipRandomBufPoolInfo>);
                    foreach (var conf in tmpConfDataList)
                    {
                        m_ConfigDataCharChipRandomBufPoolInfoData.Add(conf.ID, conf);
                    }
                    Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataCharChipRandomBufPoolInfo");
                }
                finally
                {
                    if (memoryStream != null) ((IDisposable)memoryStream).Dispose();
                }
            }

        }
        /// <summary>
        /// Loads ConfigDataCharChipSlotInfo rows. The success log comes only after the loop, so a
        /// missing log line for this type points to a throw somewhere inside the try.
        /// </summary>
        private void DeserializFunc4ConfigDataCharChipSlotInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            {
                MemoryStream memoryStream = null;
                try
                {
                    memoryStream = new MemoryStream(asset.GetBytes());
                    IProtobufExtensionTypeInfo tytInfo = null;
                    if (!inThreading && Application.isPlaying)
                    {
                        tytInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataCharChipSlotInfo).FullName);
                    }
                    var tmpConfDataList = (RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataCharChipSlotInfo>), tytInfo) as List<ConfigDataCharChipSlotInfo>);
                    foreach (var conf in tmpConfDataList)
                    {
                        m_ConfigDataCharChipSlotInfoData.Add(conf.ID, conf);
                    }
                    Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataCharChipSlotInfo");
                }
                finally
                {
                    if (memoryStream != null) ((IDisposable)memoryStream).Dispose();
                }
            }

        }
        /// <summary>
        /// Loads ConfigDataCharChipSuitInfo rows. If the deserialized list is empty, the method
        /// still reaches its log line and leaves m_ConfigDataCharChipSuitInfoData as it was.
        /// </summary>
        private void DeserializFunc4ConfigDataCharChipSuitInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            {
                MemoryStream memoryStream = null;
                try
                {
                    memoryStream = new MemoryStream(asset.GetBytes());
                    IProtobufExtensionTypeInfo tytInfo = null;
                    if (!inThreading && Application.isPlaying)
                    {
                        tytInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataCharChipSuitInfo).FullName);
                    }
                    var tmpConfDataList = (RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataCharChipSuitInfo>), tytInfo) as List<ConfigDataCharChipSuitInfo>);
                    foreach (var conf in tmpConfDataList)
                    {
                        m_ConfigDataCharChipSuitInfoData.Add(conf.ID, conf);
                    }
                    Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataCharChipSuitInfo");
                }
                finally
                {
                    if (memoryStream != null) ((IDisposable)memoryStream).Dispose();
                }
            }

        }
        /// <summary>
        /// Loads ConfigDataCharLevelInfo rows. Rows are reachable only by their ID key, since no
        /// other index is built from them here.
        /// </summary>
        private void DeserializFunc4ConfigDataCharLevelInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            {
                MemoryStream memoryStream = null;
                try
                {
                    memoryStream = new MemoryStream(asset.GetBytes());
                    IProtobufExtensionTypeInfo tytInfo = null;
                    if (!inThreading && Application.isPlaying)
                    {
                        tytInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataCharLevelInfo).FullName);
                    }
                    var tmpConfDataList = (RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataCharLevelInfo>), tytInfo) as List<ConfigDataCharLevelInfo>);
                    foreach (var conf in tmpConfDataList)
                    {
                        m_ConfigDataCharLevelInfoData.Add(conf.ID, conf);
                    }
                    Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataCharLevelInfo");
                }
                finally
                {
                    if (memoryStream != null) ((IDisposable)memoryStream).Dispose();
                }
            }

        }
        /// <summary>
        /// Loads ConfigDataCharProfessionInfo rows. If Add throws on the third of rows with IDs 4,
        /// 9 and 12, keys 4 and 9 remain in the map and 12 is never added.
        /// </summary>
        private void DeserializFunc4ConfigDataCharProfessionInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            {
                MemoryStream memoryStream = null;
                try
                {
                    memoryStream = new MemoryStream(asset.GetBytes());
                    IProtobufExtensionTypeInfo tytInfo = null;
                    if (!inThreading && Application.isPlaying)
                    {
                        tytInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataCharProfessionInfo).FullName);
                    }
                    var tmpConfDataList = (RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataCharProfessionInfo>), tytInfo) as List<ConfigDataCharProfessionInfo>);
                    foreach (var conf in tmpConfDataList)
                    {
                        m_ConfigDataCharProfessionInfoData.Add(conf.ID, conf);
                    }
                    Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataCharProfessionInfo");
                }
                finally
                {
                    if (memoryStream != null) ((IDisposable)memoryStream).Dispose();
                }
            }

        }
        /// <summary>
        /// Loads ConfigDataCharRangeInfo rows. The inner braces only scope memoryStream to this
        /// block, and removing them changes nothing at run time.
        /// </summary>
        private void DeserializFunc4ConfigDataCharRangeInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            {
                MemoryStream memoryStream = null;
                try
                {
                    memoryStream = new MemoryStream(asset.GetBytes());
                    IProtobufExtensionTypeInfo tytInfo = null;
                    if (!inThreading && Application.isPlaying)
                    {
                        tytInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataCharRangeInfo).FullName);
                    }
                    var tmpConfDataList = (RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataCharRangeInfo>), tytInfo) as List<ConfigDataCharRangeInfo>);
                    foreach (var conf in tmpConfDataList)
                    {
                        m_ConfigDataCharRangeInfoData.Add(conf.ID, conf);
                    }
                    Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataCharRangeInfo");
                }
                finally
                {
                    if (memoryStream != null) ((IDisposable)memoryStream).Dispose();
                }
            }

        }
        /// <summary>
        /// Loads ConfigDataCommonFuncNpcTalkerSelectInfo rows. The name passed to GetExtTypeInfo
        /// comes from typeof, so renaming or moving the row type changes the lookup key along with
        /// it.
        /// </summary>
        private void DeserializFunc4ConfigDataCommonFuncNpcTalkerSelectInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            {
                MemoryStream memoryStream = null;
                try
                {
                    memoryStream = new MemoryStream(asset.GetBytes());
                    IProtobufExtensionTypeInfo tytInfo = null;
                    if (!inThreading && Application.isPlaying)
                    {
                        tytInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataCommonFuncNpcTalkerSelectInfo).FullName);
                    }
                    var tmpConfDataList = (RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataCommonFuncNpcTalkerSelectInfo>), tytInfo) as List<ConfigDataCommonFuncNpcTalkerSelectInfo>);
                    foreach (var conf in tmpConfDataList)
                    {
                        m_ConfigDataCommonFuncNpcTalkerSelectInfoData.Add(conf.ID, conf);
                    }
                    Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataCommonFuncNpcTalkerSelectInfo");
                }
                finally
                {
                    if (memoryStream != null) ((IDisposable)memoryStream).Dispose();
                }
            }

        }
        /// <summary>
        /// Loads ConfigDataConfigableConst rows into their map by ID, with the same threading rule
        /// as the other loaders: the extension info is requested only on a non-threaded call during
        /// play.
        /// </summary>
        private void DeserializFunc4ConfigDataConfigableConst(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            {
                MemoryStream memoryStream = null;
                try
                {
                    memoryStream = new MemoryStream(asset.GetBytes());
                    IProtobufExtensionTypeInfo tytInfo = null;
                    if (!inThreading && Application.isPlaying)
                    {
                        tytInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataConfigableConst).FullName);
                    }
                    var tmpConfDataList = (RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataConfigableConst>), tytInfo) as List<ConfigDataConfigableConst>);
                    foreach (var conf in tmpConfDataList)
                    {
                        m_ConfigDataConfigableConstData.Add(conf.ID, conf);
                    }
                    Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataConfigableConst");
                }
                finally
                {
                    if (memoryStream != null) ((IDisposable)memoryStream).Dispose();
                }
            }

        }
        /// <summary>
        /// Loads ConfigDataConfigIDRangeInfo rows. Whatever the outcome, the stream is disposed
        /// before the method returns or the exception leaves it.
        /// </summary>
        private void DeserializFunc4ConfigDataConfigIDRangeInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            {
                MemoryStream memoryStream = null;
                try
                {
                    memoryStream = new MemoryStream(asset.GetBytes());
                    IProtobufExtensionTypeInfo tytInfo = null;
                    if (!inThreading && Application.isPlaying)
                    {
                        tytInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataConfigIDRangeInfo).FullName);
                    }
                    var tmpConfDataList = (RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataConfigIDRangeInfo>), tytInfo) as List<ConfigDataConfigIDRangeInfo>);
                    foreach (var conf in tmpConfDataList)
                    {
                        m_ConfigDataConfigIDRangeInfoData.Add(conf.ID, conf);
                    }
                    Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataConfigIDRangeInfo");
                }
                finally
                {
                    if (memoryStream != null) ((IDisposable)memoryStream).Dispose();
                }
            }

        }
        /// <summary>
        /// Loads ConfigDataConstellationFeatsPoolInfo rows. The deserialized list itself is not
        /// kept: once the loop has copied its rows into the map, the local reference is dropped.
        /// </summary>
        private void DeserializFunc4ConfigDataConstellationFeatsPoolInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            {
                MemoryStream memoryStream = null;
                try
                {
                    memoryStream = new MemoryStream(asset.GetBytes());
                    IProtobufExtensionTypeInfo tytInfo = null;
                    if (!inThreading && Application.isPlaying)
                    {
                        tytInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataConstellationFeatsPoolInfo).FullName);
                    }
                    var tmpConfDataList = (RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataConstellationFeatsPoolInfo>), tytInfo) as List<ConfigDataConstellationFeatsPoolInfo>);
                    foreach (var conf in tmpConfDataList)
                    {
                        m_ConfigDataConstellationFeatsPoolInfoData.Add(conf.ID, conf);
                    }
                    Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataConstellationFeatsPoolInfo");
                }
                finally
                {
                    if (memoryStream != null) ((IDisposable)memoryStream).Dispose();
                }
            }

        }
        /// <summary>
        /// Loads ConfigDataConstellationInfo rows. Each value stored is the deserialized row object
        /// itself, under that row's own ID, not anything derived from it.
        /// </summary>
        private void DeserializFunc4ConfigDataConstellationInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            {
                MemoryStream memoryStream = null;
                try
                {
                    memoryStream = new MemoryStream(asset.GetBytes());
                    IProtobufExtensionTypeInfo tytInfo = null;
                    if (!inThreading && Application.isPlaying)
                    {
                        tytInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataConstellationInfo).FullName);
                    }
                    var tmpConfDataList = (RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataConstellationInfo>), tytInfo) as List<ConfigDataConstellationInfo>);
                    foreach (var conf in tmpConfDataList)
                    {
                        m_ConfigDataConstellationInfoData.Add(conf.ID, conf);
                    }
                    Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataConstellationInfo");
                }
                finally
                {
                    if (memoryStream != null) ((IDisposable)memoryStream).Dispose();
                }
            }

        }
        /// <summary>
        /// Loads ConfigDataCrackBoxInfo rows. Nothing here checks IDs for range or sign, so any ID
        /// the asset holds, including 0 or a negative one, becomes a key.
        /// </summary>
        private void DeserializFunc4ConfigDataCrackBoxInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            {
                MemoryStream memoryStream = null;
                try
                {
                    memoryStream = new MemoryStream(asset.GetBytes());
                    IProtobufExtensionTypeInfo tytInfo = null;
                    if (!inThreading && Application.isPlaying)
                    {
                        tytInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataCrackBoxInfo).FullName);
                    }
                    var tmpConfDataList = (RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataCrackBoxInfo>), tytInfo) as List<ConfigDataCrackBoxInfo>);
                    foreach (var conf in tmpConfDataList)
                    {
                        m_ConfigDataCrackBoxInfoData.Add(conf.ID, conf);
                    }
                    Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataCrackBoxInfo");
                }
                finally
                {
                    if (memoryStream != null) ((IDisposable)memoryStream).Dispose();
                }
            }

        }
        /// <summary>
        /// Loads ConfigDataCriminalLevelInfo rows. Its log line names this type, so a load trace
        /// shows which tables finished.
        /// </summary>
        private void DeserializFunc4ConfigDataCriminalLevelInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            {
                MemoryStream memoryStream = null;
                try
                {
                    memoryStream = new MemoryStream(asset.GetBytes());
                    IProtobufExtensionTypeInfo tytInfo = null;
                    if (!inThreading && Application.isPlaying)
                    {
                        tytInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataCriminalLevelInfo).FullName);
                    }
                    var tmpConfDataList = (RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataCriminalLevelInfo>), tytInfo) as List<ConfigDataCriminalLevelInfo>);
                    foreach (var conf in tmpConfDataList)
                    {
                        m_ConfigDataCriminalLevelInfoData.Add(conf.ID, conf);
                    }
                    Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataCriminalLevelInfo");
                }
                finally
                {
                    if (memoryStream != null) ((IDisposable)memoryStream).Dispose();
                }
            }

        }
        /// <summary>
        /// Loads ConfigDataCurrencyInfo rows. To add another table, copy one of these methods and
        /// change the row type in both typeof expressions and the cast, then the target field and
        /// the log text.
        /// </summary>
        private void DeserializFunc4ConfigDataCurrencyInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            {
                MemoryStream memoryStream = null;
                try
                {
                    memoryStream = new MemoryStream(asset.GetBytes());
                    IProtobufExtensionTypeInfo tytInfo = null;
                    if (!inThreading && Application.isPlaying)
                    {
                        tytInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataCurrencyInfo).FullName);
                    }
                    var tmpConfDataList = (RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataCurrencyInfo>), tytInfo) as List<ConfigDataCurrencyInfo>);
                    foreach (var conf in tmpConfDataList)
                    {
                        // As in every loader here, the key is read from the row's ID, so each row
                        // type used this way must expose an ID member.
                        m_ConfigDataCurrencyInfoData.Add(conf.ID, conf);
                    }
                    Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataCurrencyInfo");
                }
                finally
                {
                    // This runs even when Add throws partway through, so a half-filled map never
                    // leaves the stream undisposed.
                    if (memoryStream != null) ((IDisposable)memoryStream).Dispose();
                }
            }

        }
        

    }
}
