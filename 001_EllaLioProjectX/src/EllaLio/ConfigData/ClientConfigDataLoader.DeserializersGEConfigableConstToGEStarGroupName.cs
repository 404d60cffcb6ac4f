/*
 * Turns binary config assets into in-memory lookup tables for the client config loader. Every
 * method here reads the bytes of a BytesScriptableObjectMD5 and decodes them with protobuf-net's
 * default RuntimeTypeModel as a list of one ConfigData record type. It then adds each record to
 * that type's m_...Data map, keyed by the record's ID, and finishes with a log line. The
 * inThreading flag controls a single branch: extension type info is fetched from
 * ProtobufExensionHelper.Handler only when the caller is not threaded and the player is running;
 * otherwise decoding proceeds with none. The maps are instance state of the loader, filled here
 * and read elsewhere.
 */
using UnityEngine;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.ConfigData;
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Collections.Generic;using System.Reflection;
namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
    {
		/// <summary>
		/// Fills m_ConfigDataGEConfigableConstData from one protobuf asset. The caller passes
		/// inThreading = true when it runs off the main thread, which keeps the Unity-dependent
		/// lookup below from running.
		/// </summary>
		void DeserializFunc4ConfigDataGEConfigableConst(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            // GetBytes supplies the whole asset at once. The using block disposes the stream when
            // the method leaves, including when decoding throws partway.
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                // Traced case by case: inThreading true gives null at once without reading
                // Application.isPlaying, because && stops early. inThreading false in the editor
                // outside play mode also gives null. Only inThreading false while playing performs
                // the lookup.
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGEConfigableConst).FullName);
                }
                // Decodes the whole stream as one list, and the null second argument asks for a
                // new object rather than merging into an existing one. If the result is not this
                // list type, the as cast yields null and the foreach below throws
                // NullReferenceException.
                List<ConfigDataGEConfigableConst> list = RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataGEConfigableConst>), extTypeInfo) as List<ConfigDataGEConfigableConst>;
                foreach (ConfigDataGEConfigableConst item in list)
                {
                    // Records go in in stream order, keyed by ID. For a list holding IDs 3 and 7,
                    // the map gains keys 3 and 7 pointing at those same objects.
                    m_ConfigDataGEConfigableConstData.Add(item.ID, item);
                }
                // Reached only after every record was added. An exception from decoding or Add
                // skips this line, so its absence in the log marks the table that failed.
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGEConfigableConst");
            }
        }

		/// <summary>
		/// Loads ConfigDataGEFaction_StarGateTemplateMapInfo records into
		/// m_ConfigDataGEFaction_StarGateTemplateMapInfoData by the same read, decode and insert
		/// steps as the method above.
		/// </summary>
		void DeserializFunc4ConfigDataGEFaction_StarGateTemplateMapInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    // The handler is queried by the record type's FullName, namespace included,
                    // not by the Type object, so the key string follows any move or rename of the
                    // type.
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGEFaction_StarGateTemplateMapInfo).FullName);
                }
                List<ConfigDataGEFaction_StarGateTemplateMapInfo> list = RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataGEFaction_StarGateTemplateMapInfo>), extTypeInfo) as List<ConfigDataGEFaction_StarGateTemplateMapInfo>;
                foreach (ConfigDataGEFaction_StarGateTemplateMapInfo item in list)
                {
                    m_ConfigDataGEFaction_StarGateTemplateMapInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGEFaction_StarGateTemplateMapInfo");
            }
        }

		/// <summary>
		/// Loads ConfigDataGEFaction_StationTemplateMapInfo records into their map. The asset has
		/// to hold a serialized list of this type, because the decoder is told exactly which type
		/// to build.
		/// </summary>
		void DeserializFunc4ConfigDataGEFaction_StationTemplateMapInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGEFaction_StationTemplateMapInfo).FullName);
                }
                List<ConfigDataGEFaction_StationTemplateMapInfo> list = RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataGEFaction_StationTemplateMapInfo>), extTypeInfo) as List<ConfigDataGEFaction_StationTemplateMapInfo>;
                // An asset whose list holds no records skips this loop, leaves the map as it was
                // and still reaches the success log.
                foreach (ConfigDataGEFaction_StationTemplateMapInfo item in list)
                {
                    m_ConfigDataGEFaction_StationTemplateMapInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGEFaction_StationTemplateMapInfo");
            }
        }

		/// <summary>
		/// Loads ConfigDataGEGrayColorToSolarSystemTemplateMapInfo records into
		/// m_ConfigDataGEGrayColorToSolarSystemTemplateMapInfoData, keyed by each record's ID.
		/// </summary>
		void DeserializFunc4ConfigDataGEGrayColorToSolarSystemTemplateMapInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGEGrayColorToSolarSystemTemplateMapInfo).FullName);
                }
                // When the lookup was skipped, extTypeInfo is still null here, and the list is
                // decoded without extension type info.
                List<ConfigDataGEGrayColorToSolarSystemTemplateMapInfo> list = RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataGEGrayColorToSolarSystemTemplateMapInfo>), extTypeInfo) as List<ConfigDataGEGrayColorToSolarSystemTemplateMapInfo>;
                foreach (ConfigDataGEGrayColorToSolarSystemTemplateMapInfo item in list)
                {
                    m_ConfigDataGEGrayColorToSolarSystemTemplateMapInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGEGrayColorToSolarSystemTemplateMapInfo");
            }
        }

		/// <summary>
		/// Loads ConfigDataGEMoonCountDataInfo records into m_ConfigDataGEMoonCountDataInfoData in
		/// the same order of steps: read bytes, optional extension lookup, decode, insert, log.
		/// </summary>
		void DeserializFunc4ConfigDataGEMoonCountDataInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGEMoonCountDataInfo).FullName);
                }
                List<ConfigDataGEMoonCountDataInfo> list = RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataGEMoonCountDataInfo>), extTypeInfo) as List<ConfigDataGEMoonCountDataInfo>;
                foreach (ConfigDataGEMoonCountDataInfo item in list)
                {
                    // The map keeps references to the decoded objects themselves. The temporary
                    // list goes out of scope when the method returns.
                    m_ConfigDataGEMoonCountDataInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGEMoonCountDataInfo");
            }
        }

		/// <summary>
		/// Loads ConfigDataGEMoonResInfo records into m_ConfigDataGEMoonResInfoData.
		/// </summary>
		void DeserializFunc4ConfigDataGEMoonResInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                // Declared per call and never cached, so every non-threaded call while playing
                // queries the handler again.
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGEMoonResInfo).FullName);
                }
                List<ConfigDataGEMoonResInfo> list = RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataGEMoonResInfo>), extTypeInfo) as List<ConfigDataGEMoonResInfo>;
                foreach (ConfigDataGEMoonResInfo item in list)
                {
                    m_ConfigDataGEMoonResInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGEMoonResInfo");
            }
        }

		/// <summary>
		/// Loads ConfigDataGenderFeatsPoolInfo records into m_ConfigDataGenderFeatsPoolInfoData,
		/// keyed by each record's ID.
		/// </summary>
		void DeserializFunc4ConfigDataGenderFeatsPoolInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                // Application.isPlaying is read only when inThreading is false, so a call made
                // with inThreading true never touches this Unity property.
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGenderFeatsPoolInfo).FullName);
                }
                List<ConfigDataGenderFeatsPoolInfo> list = RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataGenderFeatsPoolInfo>), extTypeInfo) as List<ConfigDataGenderFeatsPoolInfo>;
                foreach (ConfigDataGenderFeatsPoolInfo item in list)
                {
                    m_ConfigDataGenderFeatsPoolInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGenderFeatsPoolInfo");
            }
        }

		/// <summary>
		/// Loads ConfigDataGEOtherResPathDataInfo records into
		/// m_ConfigDataGEOtherResPathDataInfoData.
		/// </summary>
		void DeserializFunc4ConfigDataGEOtherResPathDataInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGEOtherResPathDataInfo).FullName);
                }
                List<ConfigDataGEOtherResPathDataInfo> list = RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataGEOtherResPathDataInfo>), extTypeInfo) as List<ConfigDataGEOtherResPathDataInfo>;
                // Insertion follows the order in which the records were decoded from the stream.
                foreach (ConfigDataGEOtherResPathDataInfo item in list)
                {
                    m_ConfigDataGEOtherResPathDataInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGEOtherResPathDataInfo");
            }
        }

		/// <summary>
		/// Loads ConfigDataGEPlanetDataInfo records into m_ConfigDataGEPlanetDataInfoData.
		/// </summary>
		void DeserializFunc4ConfigDataGEPlanetDataInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGEPlanetDataInfo).FullName);
                }
                // The as cast turns a result of any other type into null instead of throwing here,
                // so that failure surfaces in the foreach on the next line.
                List<ConfigDataGEPlanetDataInfo> list = RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataGEPlanetDataInfo>), extTypeInfo) as List<ConfigDataGEPlanetDataInfo>;
                foreach (ConfigDataGEPlanetDataInfo item in list)
                {
                    m_ConfigDataGEPlanetDataInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGEPlanetDataInfo");
            }
        }

		/// <summary>
		/// Loads ConfigDataGEResPathDataInfo records into m_ConfigDataGEResPathDataInfoData.
		/// </summary>
		void DeserializFunc4ConfigDataGEResPathDataInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            // The stream wraps the byte array returned by GetBytes and is disposed at the end of
            // the using block, whether or not decoding succeeds.
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGEResPathDataInfo).FullName);
                }
                List<ConfigDataGEResPathDataInfo> list = RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataGEResPathDataInfo>), extTypeInfo) as List<ConfigDataGEResPathDataInfo>;
                foreach (ConfigDataGEResPathDataInfo item in list)
                {
                    m_ConfigDataGEResPathDataInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGEResPathDataInfo");
            }
        }

		/// <summary>
		/// Loads ConfigDataGERockyPlanetTemperatureInfo records into
		/// m_ConfigDataGERockyPlanetTemperatureInfoData.
		/// </summary>
		void DeserializFunc4ConfigDataGERockyPlanetTemperatureInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGERockyPlanetTemperatureInfo).FullName);
                }
                List<ConfigDataGERockyPlanetTemperatureInfo> list = RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataGERockyPlanetTemperatureInfo>), extTypeInfo) as List<ConfigDataGERockyPlanetTemperatureInfo>;
                foreach (ConfigDataGERockyPlanetTemperatureInfo item in list)
                {
                    // Example: records with IDs 10, 11 and 12 produce three entries, each found by
                    // its own ID.
                    m_ConfigDataGERockyPlanetTemperatureInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGERockyPlanetTemperatureInfo");
            }
        }

		/// <summary>
		/// Loads ConfigDataGESolarSystemBGMusicInfo records into
		/// m_ConfigDataGESolarSystemBGMusicInfoData.
		/// </summary>
		void DeserializFunc4ConfigDataGESolarSystemBGMusicInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGESolarSystemBGMusicInfo).FullName);
                }
                List<ConfigDataGESolarSystemBGMusicInfo> list = RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataGESolarSystemBGMusicInfo>), extTypeInfo) as List<ConfigDataGESolarSystemBGMusicInfo>;
                foreach (ConfigDataGESolarSystemBGMusicInfo item in list)
                {
                    m_ConfigDataGESolarSystemBGMusicInfoData.Add(item.ID, item);
                }
                // Written to Unity's log only after the loop completes for every record.
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGESolarSystemBGMusicInfo");
            }
        }

		/// <summary>
		/// Loads ConfigDataGESolarSystemNameInfo records into
		/// m_ConfigDataGESolarSystemNameInfoData.
		/// </summary>
		void DeserializFunc4ConfigDataGESolarSystemNameInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                // Outside play mode, such as a call from editor code, this condition is false even
                // with inThreading false, so decoding runs without extension info.
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGESolarSystemNameInfo).FullName);
                }
                List<ConfigDataGESolarSystemNameInfo> list = RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataGESolarSystemNameInfo>), extTypeInfo) as List<ConfigDataGESolarSystemNameInfo>;
                foreach (ConfigDataGESolarSystemNameInfo item in list)
                {
                    m_ConfigDataGESolarSystemNameInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGESolarSystemNameInfo");
            }
        }

		/// <summary>
		/// Loads ConfigDataGESolarSystemStarGateCountWeight records into
		/// m_ConfigDataGESolarSystemStarGateCountWeightData.
		/// </summary>
		void DeserializFunc4ConfigDataGESolarSystemStarGateCountWeight(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGESolarSystemStarGateCountWeight).FullName);
                }
                List<ConfigDataGESolarSystemStarGateCountWeight> list = RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataGESolarSystemStarGateCountWeight>), extTypeInfo) as List<ConfigDataGESolarSystemStarGateCountWeight>;
                foreach (ConfigDataGESolarSystemStarGateCountWeight item in list)
                {
                    // Nothing in this method clears the map first, so what a second call does with
                    // IDs already present depends on that map's Add.
                    m_ConfigDataGESolarSystemStarGateCountWeightData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGESolarSystemStarGateCountWeight");
            }
        }

		/// <summary>
		/// Loads ConfigDataGESolarSystemTemplateInfo records into
		/// m_ConfigDataGESolarSystemTemplateInfoData.
		/// </summary>
		void DeserializFunc4ConfigDataGESolarSystemTemplateInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGESolarSystemTemplateInfo).FullName);
                }
                // RuntimeTypeModel.Default is protobuf-net's shared process-wide model, so any
                // type configuration registered on it applies to this decode as well.
                List<ConfigDataGESolarSystemTemplateInfo> list = RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataGESolarSystemTemplateInfo>), extTypeInfo) as List<ConfigDataGESolarSystemTemplateInfo>;
                foreach (ConfigDataGESolarSystemTemplateInfo item in list)
                {
                    m_ConfigDataGESolarSystemTemplateInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGESolarSystemTemplateInfo");
            }
        }

		/// <summary>
		/// Loads ConfigDataGESpectrumDataInfo records into m_ConfigDataGESpectrumDataInfoData.
		/// </summary>
		void DeserializFunc4ConfigDataGESpectrumDataInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGESpectrumDataInfo).FullName);
                }
                List<ConfigDataGESpectrumDataInfo> list = RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataGESpectrumDataInfo>), extTypeInfo) as List<ConfigDataGESpectrumDataInfo>;
                foreach (ConfigDataGESpectrumDataInfo item in list)
                {
                    m_ConfigDataGESpectrumDataInfoData.Add(item.ID, item);
                }
                // The logged type name is a literal string, so it stays as written if the record
                // type is renamed.
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGESpectrumDataInfo");
            }
        }

		/// <summary>
		/// Loads ConfigDataGEStarfieldColorBlockTemplateInfo records into
		/// m_ConfigDataGEStarfieldColorBlockTemplateInfoData.
		/// </summary>
		void DeserializFunc4ConfigDataGEStarfieldColorBlockTemplateInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    // This is the method's only use of the handler, and with inThreading true it
                    // is never consulted.
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGEStarfieldColorBlockTemplateInfo).FullName);
                }
                List<ConfigDataGEStarfieldColorBlockTemplateInfo> list = RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataGEStarfieldColorBlockTemplateInfo>), extTypeInfo) as List<ConfigDataGEStarfieldColorBlockTemplateInfo>;
                foreach (ConfigDataGEStarfieldColorBlockTemplateInfo item in list)
                {
                    m_ConfigDataGEStarfieldColorBlockTemplateInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGEStarfieldColorBlockTemplateInfo");
            }
        }

		/// <summary>
		/// Loads ConfigDataGEStarGroupNameInfo records into m_ConfigDataGEStarGroupNameInfoData
		/// with the same decode and insert steps as the other loaders here.
		/// </summary>
		void DeserializFunc4ConfigDataGEStarGroupNameInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGEStarGroupNameInfo).FullName);
                }
                List<ConfigDataGEStarGroupNameInfo> list = RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<ConfigDataGEStarGroupNameInfo>), extTypeInfo) as List<ConfigDataGEStarGroupNameInfo>;
                foreach (ConfigDataGEStarGroupNameInfo item in list)
                {
                    // An exception thrown partway through this loop leaves the map holding the
                    // records inserted before it, because earlier inserts are not rolled back.
                    m_ConfigDataGEStarGroupNameInfoData.Add(item.ID, item);
                }
                Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGEStarGroupNameInfo");
            }
        }

    }
}
