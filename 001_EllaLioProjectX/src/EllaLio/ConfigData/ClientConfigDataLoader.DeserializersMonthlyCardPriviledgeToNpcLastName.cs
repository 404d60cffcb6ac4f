/*
 * Turns serialized config tables into in-memory lookup maps, with one private method per record
 * type, as part of the ClientConfigDataLoader partial class. Each method wraps the asset's bytes
 * in a MemoryStream. It fetches protobuf extension type info for the record type only when the
 * caller says it is not on a loading thread and Unity is in play mode. It then asks the default
 * protobuf-net RuntimeTypeModel for a List of records and adds each record to the matching
 * m_...Data field, keyed by its ID. The stream is disposed in a finally block on success or
 * failure, and a success line is logged only after the last record is added.
 */
namespace EllaLio.ConfigData;

using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ZendaNex.Runtime.Resource;
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
{
    /// <summary>
    /// Fills m_ConfigDataMonthlyCardPriviledgeTypeInfoData from one serialized asset. The map is a
    /// shared field, so records are appended to whatever it already holds; nothing in this method
    /// clears it first.
    /// </summary>
    private void DeserializFunc4ConfigDataMonthlyCardPriviledgeTypeInfo(BytesScriptableObjectMD5 asset, bool inThreading)
    {
        // Declared outside the try so the finally block can reach it. If asset.GetBytes() or the
        // MemoryStream constructor throws, the variable is still null and the finally skips
        // Dispose.
        MemoryStream fileInMemory = null;
        try
        {
            fileInMemory = new MemoryStream(asset.GetBytes());
            IProtobufExtensionTypeInfo extTypeInfo = null;
            // The && short-circuits, so Application.isPlaying is read only when inThreading is
            // false. On a loading thread or outside play mode, extTypeInfo stays null and is
            // passed to Deserialize as null.
            if (!inThreading && Application.isPlaying)
            {
                extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(global::EllaLio.ConfigData.ConfigDataMonthlyCardPriviledgeTypeInfo).FullName);
            }
            // The requested type is the List of records rather than a single record, so the whole
            // asset is read as one sequence, and the as cast hands back the typed list the loop
            // walks.
            List<global::EllaLio.ConfigData.ConfigDataMonthlyCardPriviledgeTypeInfo> deserialized = RuntimeTypeModel.Default.Deserialize(fileInMemory, null, typeof(List<global::EllaLio.ConfigData.ConfigDataMonthlyCardPriviledgeTypeInfo>), extTypeInfo) as List<global::EllaLio.ConfigData.ConfigDataMonthlyCardPriviledgeTypeInfo>;
            foreach (global::EllaLio.ConfigData.ConfigDataMonthlyCardPriviledgeTypeInfo obj in deserialized)
            {
                // Worked case: a list holding records with IDs 1, 2 and 3 leaves three new entries
                // keyed 1, 2 and 3, added in list order.
                m_ConfigDataMonthlyCardPriviledgeTypeInfoData.Add(obj.ID, obj);
            }
            // Reached only after every Add has returned, so a missing log line for this type means
            // the steps above stopped early.
            Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataMonthlyCardPriviledgeTypeInfo");
        }
        finally
        {
            // Runs on both success and exception. The explicit IDisposable cast calls the same
            // Dispose that a using block would.
            if (fileInMemory != null)
            {
                ((IDisposable)fileInMemory).Dispose();
            }
        }
    }

    /// <summary>
    /// Same sequence as the method above, but it reads ConfigDataNormalItemInfo records and fills
    /// m_ConfigDataNormalItemInfoData.
    /// </summary>
    private void DeserializFunc4ConfigDataNormalItemInfo(BytesScriptableObjectMD5 asset, bool inThreading)
    {
        MemoryStream fileInMemory = null;
        try
        {
            // The new stream starts at position zero, so Deserialize reads the table from the
            // asset's first byte.
            fileInMemory = new MemoryStream(asset.GetBytes());
            IProtobufExtensionTypeInfo extTypeInfo = null;
            if (!inThreading && Application.isPlaying)
            {
                // The lookup key is the record type's full name as produced by
                // typeof(...).FullName, namespace included, not the short class name.
                extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(global::EllaLio.ConfigData.ConfigDataNormalItemInfo).FullName);
            }
            List<global::EllaLio.ConfigData.ConfigDataNormalItemInfo> deserialized = RuntimeTypeModel.Default.Deserialize(fileInMemory, null, typeof(List<global::EllaLio.ConfigData.ConfigDataNormalItemInfo>), extTypeInfo) as List<global::EllaLio.ConfigData.ConfigDataNormalItemInfo>;
            foreach (global::EllaLio.ConfigData.ConfigDataNormalItemInfo obj in deserialized)
            {
                // The method has no catch block. If an Add throws, the records already added stay
                // in the map, the finally disposes the stream, and the exception reaches the
                // caller.
                m_ConfigDataNormalItemInfoData.Add(obj.ID, obj);
            }
            Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNormalItemInfo");
        }
        finally
        {
            if (fileInMemory != null)
            {
                ((IDisposable)fileInMemory).Dispose();
            }
        }
    }

    /// <summary>
    /// Reads ConfigDataNpcCaptainFeatsBookInfo records into
    /// m_ConfigDataNpcCaptainFeatsBookInfoData, keyed by each record's ID.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcCaptainFeatsBookInfo(BytesScriptableObjectMD5 asset, bool inThreading)
    {
        MemoryStream fileInMemory = null;
        try
        {
            fileInMemory = new MemoryStream(asset.GetBytes());
            IProtobufExtensionTypeInfo extTypeInfo = null;
            // When Unity is not in play mode, as in an editor-time load, the extension lookup is
            // skipped even on the main thread.
            if (!inThreading && Application.isPlaying)
            {
                extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(global::EllaLio.ConfigData.ConfigDataNpcCaptainFeatsBookInfo).FullName);
            }
            // The global:: prefix resolves the type from the root namespace, so a nested namespace
            // or type with the same name cannot capture the reference.
            List<global::EllaLio.ConfigData.ConfigDataNpcCaptainFeatsBookInfo> deserialized = RuntimeTypeModel.Default.Deserialize(fileInMemory, null, typeof(List<global::EllaLio.ConfigData.ConfigDataNpcCaptainFeatsBookInfo>), extTypeInfo) as List<global::EllaLio.ConfigData.ConfigDataNpcCaptainFeatsBookInfo>;
            foreach (global::EllaLio.ConfigData.ConfigDataNpcCaptainFeatsBookInfo obj in deserialized)
            {
                // Storing each record under its ID lets later reads fetch a record directly
                // instead of scanning the deserialized list.
                m_ConfigDataNpcCaptainFeatsBookInfoData.Add(obj.ID, obj);
            }
            Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcCaptainFeatsBookInfo");
        }
        finally
        {
            if (fileInMemory != null)
            {
                ((IDisposable)fileInMemory).Dispose();
            }
        }
    }

    /// <summary>
    /// Reads ConfigDataNpcCaptainFeatsInfo records into m_ConfigDataNpcCaptainFeatsInfoData using
    /// the same stream, lookup, deserialize and fill steps.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcCaptainFeatsInfo(BytesScriptableObjectMD5 asset, bool inThreading)
    {
        MemoryStream fileInMemory = null;
        try
        {
            // The whole asset is held in memory for the duration of the call, because the stream
            // wraps the array that GetBytes returns.
            fileInMemory = new MemoryStream(asset.GetBytes());
            IProtobufExtensionTypeInfo extTypeInfo = null;
            if (!inThreading && Application.isPlaying)
            {
                extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(global::EllaLio.ConfigData.ConfigDataNpcCaptainFeatsInfo).FullName);
            }
            List<global::EllaLio.ConfigData.ConfigDataNpcCaptainFeatsInfo> deserialized = RuntimeTypeModel.Default.Deserialize(fileInMemory, null, typeof(List<global::EllaLio.ConfigData.ConfigDataNpcCaptainFeatsInfo>), extTypeInfo) as List<global::EllaLio.ConfigData.ConfigDataNpcCaptainFeatsInfo>;
            // Records are visited in the order Deserialize produced them. If one fails midway, the
            // entries before it remain in the map.
            foreach (global::EllaLio.ConfigData.ConfigDataNpcCaptainFeatsInfo obj in deserialized)
            {
                m_ConfigDataNpcCaptainFeatsInfoData.Add(obj.ID, obj);
            }
            Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcCaptainFeatsInfo");
        }
        finally
        {
            if (fileInMemory != null)
            {
                ((IDisposable)fileInMemory).Dispose();
            }
        }
    }

    /// <summary>
    /// Reads ConfigDataNpcCaptainFeatsLevelInfo records into
    /// m_ConfigDataNpcCaptainFeatsLevelInfoData.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcCaptainFeatsLevelInfo(BytesScriptableObjectMD5 asset, bool inThreading)
    {
        MemoryStream fileInMemory = null;
        try
        {
            fileInMemory = new MemoryStream(asset.GetBytes());
            IProtobufExtensionTypeInfo extTypeInfo = null;
            // The flag check decides only whether extension info is fetched; deserialization and
            // the map fill run on every call either way.
            if (!inThreading && Application.isPlaying)
            {
                extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(global::EllaLio.ConfigData.ConfigDataNpcCaptainFeatsLevelInfo).FullName);
            }
            List<global::EllaLio.ConfigData.ConfigDataNpcCaptainFeatsLevelInfo> deserialized = RuntimeTypeModel.Default.Deserialize(fileInMemory, null, typeof(List<global::EllaLio.ConfigData.ConfigDataNpcCaptainFeatsLevelInfo>), extTypeInfo) as List<global::EllaLio.ConfigData.ConfigDataNpcCaptainFeatsLevelInfo>;
            foreach (global::EllaLio.ConfigData.ConfigDataNpcCaptainFeatsLevelInfo obj in deserialized)
            {
                // The key comes from the record's own ID field, so the map's contents depend
                // entirely on the IDs stored in the asset.
                m_ConfigDataNpcCaptainFeatsLevelInfoData.Add(obj.ID, obj);
            }
            Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcCaptainFeatsLevelInfo");
        }
        finally
        {
            if (fileInMemory != null)
            {
                ((IDisposable)fileInMemory).Dispose();
            }
        }
    }

    /// <summary>
    /// Reads ConfigDataNpcCaptainGrowthInfo records into m_ConfigDataNpcCaptainGrowthInfoData.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcCaptainGrowthInfo(BytesScriptableObjectMD5 asset, bool inThreading)
    {
        MemoryStream fileInMemory = null;
        try
        {
            fileInMemory = new MemoryStream(asset.GetBytes());
            IProtobufExtensionTypeInfo extTypeInfo = null;
            if (!inThreading && Application.isPlaying)
            {
                // Passing the type's full name ties the extension info to this record type alone;
                // each loader here asks for its own type's entry.
                extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(global::EllaLio.ConfigData.ConfigDataNpcCaptainGrowthInfo).FullName);
            }
            List<global::EllaLio.ConfigData.ConfigDataNpcCaptainGrowthInfo> deserialized = RuntimeTypeModel.Default.Deserialize(fileInMemory, null, typeof(List<global::EllaLio.ConfigData.ConfigDataNpcCaptainGrowthInfo>), extTypeInfo) as List<global::EllaLio.ConfigData.ConfigDataNpcCaptainGrowthInfo>;
            foreach (global::EllaLio.ConfigData.ConfigDataNpcCaptainGrowthInfo obj in deserialized)
            {
                m_ConfigDataNpcCaptainGrowthInfoData.Add(obj.ID, obj);
            }
            // The message joins a fixed prefix with the record type name, so each table produces
            // its own distinct success line.
            Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcCaptainGrowthInfo");
        }
        finally
        {
            if (fileInMemory != null)
            {
                ((IDisposable)fileInMemory).Dispose();
            }
        }
    }

    /// <summary>
    /// Reads ConfigDataNpcCaptainLevelInfo records into m_ConfigDataNpcCaptainLevelInfoData.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcCaptainLevelInfo(BytesScriptableObjectMD5 asset, bool inThreading)
    {
        MemoryStream fileInMemory = null;
        try
        {
            fileInMemory = new MemoryStream(asset.GetBytes());
            IProtobufExtensionTypeInfo extTypeInfo = null;
            // Example: with inThreading true, the branch is skipped regardless of play mode and
            // Deserialize receives null for extTypeInfo.
            if (!inThreading && Application.isPlaying)
            {
                extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(global::EllaLio.ConfigData.ConfigDataNpcCaptainLevelInfo).FullName);
            }
            List<global::EllaLio.ConfigData.ConfigDataNpcCaptainLevelInfo> deserialized = RuntimeTypeModel.Default.Deserialize(fileInMemory, null, typeof(List<global::EllaLio.ConfigData.ConfigDataNpcCaptainLevelInfo>), extTypeInfo) as List<global::EllaLio.ConfigData.ConfigDataNpcCaptainLevelInfo>;
            foreach (global::EllaLio.ConfigData.ConfigDataNpcCaptainLevelInfo obj in deserialized)
            {
                m_ConfigDataNpcCaptainLevelInfoData.Add(obj.ID, obj);
            }
            Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcCaptainLevelInfo");
        }
        finally
        {
            // When the try body throws, this block still runs before the exception leaves the
            // method, so the stream is disposed on both paths.
            if (fileInMemory != null)
            {
                ((IDisposable)fileInMemory).Dispose();
            }
        }
    }

    /// <summary>
    /// Reads ConfigDataNpcCaptainShipCompInfo records into m_ConfigDataNpcCaptainShipCompInfoData.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcCaptainShipCompInfo(BytesScriptableObjectMD5 asset, bool inThreading)
    {
        MemoryStream fileInMemory = null;
        try
        {
            fileInMemory = new MemoryStream(asset.GetBytes());
            IProtobufExtensionTypeInfo extTypeInfo = null;
            if (!inThreading && Application.isPlaying)
            {
                extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(global::EllaLio.ConfigData.ConfigDataNpcCaptainShipCompInfo).FullName);
            }
            // The same RuntimeTypeModel.Default instance is used by every loader in this class.
            // Only the requested list type and the extension info differ between calls.
            List<global::EllaLio.ConfigData.ConfigDataNpcCaptainShipCompInfo> deserialized = RuntimeTypeModel.Default.Deserialize(fileInMemory, null, typeof(List<global::EllaLio.ConfigData.ConfigDataNpcCaptainShipCompInfo>), extTypeInfo) as List<global::EllaLio.ConfigData.ConfigDataNpcCaptainShipCompInfo>;
            foreach (global::EllaLio.ConfigData.ConfigDataNpcCaptainShipCompInfo obj in deserialized)
            {
                // An asset holding an empty list adds nothing, but the success line below is still
                // logged.
                m_ConfigDataNpcCaptainShipCompInfoData.Add(obj.ID, obj);
            }
            Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcCaptainShipCompInfo");
        }
        finally
        {
            if (fileInMemory != null)
            {
                ((IDisposable)fileInMemory).Dispose();
            }
        }
    }

    /// <summary>
    /// Reads ConfigDataNpcCaptainShipGrowthInfo records into
    /// m_ConfigDataNpcCaptainShipGrowthInfoData.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcCaptainShipGrowthInfo(BytesScriptableObjectMD5 asset, bool inThreading)
    {
        MemoryStream fileInMemory = null;
        try
        {
            fileInMemory = new MemoryStream(asset.GetBytes());
            IProtobufExtensionTypeInfo extTypeInfo = null;
            if (!inThreading && Application.isPlaying)
            {
                extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(global::EllaLio.ConfigData.ConfigDataNpcCaptainShipGrowthInfo).FullName);
            }
            List<global::EllaLio.ConfigData.ConfigDataNpcCaptainShipGrowthInfo> deserialized = RuntimeTypeModel.Default.Deserialize(fileInMemory, null, typeof(List<global::EllaLio.ConfigData.ConfigDataNpcCaptainShipGrowthInfo>), extTypeInfo) as List<global::EllaLio.ConfigData.ConfigDataNpcCaptainShipGrowthInfo>;
            foreach (global::EllaLio.ConfigData.ConfigDataNpcCaptainShipGrowthInfo obj in deserialized)
            {
                // Calling this method twice with the same asset sends the same IDs to Add a second
                // time, because the map is not emptied between calls.
                m_ConfigDataNpcCaptainShipGrowthInfoData.Add(obj.ID, obj);
            }
            Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcCaptainShipGrowthInfo");
        }
        finally
        {
            if (fileInMemory != null)
            {
                ((IDisposable)fileInMemory).Dispose();
            }
        }
    }

    /// <summary>
    /// Reads ConfigDataNpcCaptainShipGrowthLineInfo records into
    /// m_ConfigDataNpcCaptainShipGrowthLineInfoData.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcCaptainShipGrowthLineInfo(BytesScriptableObjectMD5 asset, bool inThreading)
    {
        MemoryStream fileInMemory = null;
        try
        {
            fileInMemory = new MemoryStream(asset.GetBytes());
            IProtobufExtensionTypeInfo extTypeInfo = null;
            if (!inThreading && Application.isPlaying)
            {
                // The lookup runs before Deserialize because its result is one of Deserialize's
                // arguments.
                extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(global::EllaLio.ConfigData.ConfigDataNpcCaptainShipGrowthLineInfo).FullName);
            }
            List<global::EllaLio.ConfigData.ConfigDataNpcCaptainShipGrowthLineInfo> deserialized = RuntimeTypeModel.Default.Deserialize(fileInMemory, null, typeof(List<global::EllaLio.ConfigData.ConfigDataNpcCaptainShipGrowthLineInfo>), extTypeInfo) as List<global::EllaLio.ConfigData.ConfigDataNpcCaptainShipGrowthLineInfo>;
            foreach (global::EllaLio.ConfigData.ConfigDataNpcCaptainShipGrowthLineInfo obj in deserialized)
            {
                m_ConfigDataNpcCaptainShipGrowthLineInfoData.Add(obj.ID, obj);
            }
            Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcCaptainShipGrowthLineInfo");
        }
        finally
        {
            // The null check matters only when the stream was never created; after a successful
            // construction it is always non-null here.
            if (fileInMemory != null)
            {
                ((IDisposable)fileInMemory).Dispose();
            }
        }
    }

    /// <summary>
    /// Reads ConfigDataNpcCaptainShipInfo records into m_ConfigDataNpcCaptainShipInfoData.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcCaptainShipInfo(BytesScriptableObjectMD5 asset, bool inThreading)
    {
        MemoryStream fileInMemory = null;
        try
        {
            fileInMemory = new MemoryStream(asset.GetBytes());
            IProtobufExtensionTypeInfo extTypeInfo = null;
            if (!inThreading && Application.isPlaying)
            {
                extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(global::EllaLio.ConfigData.ConfigDataNpcCaptainShipInfo).FullName);
            }
            // The type handed to Deserialize and the cast after it name the same List type, so the
            // record type in the call, the cast, the loop and the map must all match when this
            // method is edited.
            List<global::EllaLio.ConfigData.ConfigDataNpcCaptainShipInfo> deserialized = RuntimeTypeModel.Default.Deserialize(fileInMemory, null, typeof(List<global::EllaLio.ConfigData.ConfigDataNpcCaptainShipInfo>), extTypeInfo) as List<global::EllaLio.ConfigData.ConfigDataNpcCaptainShipInfo>;
            foreach (global::EllaLio.ConfigData.ConfigDataNpcCaptainShipInfo obj in deserialized)
            {
                m_ConfigDataNpcCaptainShipInfoData.Add(obj.ID, obj);
            }
            Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcCaptainShipInfo");
        }
        finally
        {
            if (fileInMemory != null)
            {
                ((IDisposable)fileInMemory).Dispose();
            }
        }
    }

    /// <summary>
    /// Reads ConfigDataNpcChatGroupInfo records into m_ConfigDataNpcChatGroupInfoData.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcChatGroupInfo(BytesScriptableObjectMD5 asset, bool inThreading)
    {
        MemoryStream fileInMemory = null;
        try
        {
            fileInMemory = new MemoryStream(asset.GetBytes());
            IProtobufExtensionTypeInfo extTypeInfo = null;
            if (!inThreading && Application.isPlaying)
            {
                extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(global::EllaLio.ConfigData.ConfigDataNpcChatGroupInfo).FullName);
            }
            List<global::EllaLio.ConfigData.ConfigDataNpcChatGroupInfo> deserialized = RuntimeTypeModel.Default.Deserialize(fileInMemory, null, typeof(List<global::EllaLio.ConfigData.ConfigDataNpcChatGroupInfo>), extTypeInfo) as List<global::EllaLio.ConfigData.ConfigDataNpcChatGroupInfo>;
            foreach (global::EllaLio.ConfigData.ConfigDataNpcChatGroupInfo obj in deserialized)
            {
                // Only the ID is read from each record here; every other field stays as
                // Deserialize produced it.
                m_ConfigDataNpcChatGroupInfoData.Add(obj.ID, obj);
            }
            Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcChatGroupInfo");
        }
        finally
        {
            if (fileInMemory != null)
            {
                ((IDisposable)fileInMemory).Dispose();
            }
        }
    }

    /// <summary>
    /// Reads ConfigDataNpcFirstNamePool records into m_ConfigDataNpcFirstNamePoolData, keyed by ID.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcFirstNamePool(BytesScriptableObjectMD5 asset, bool inThreading)
    {
        MemoryStream fileInMemory = null;
        try
        {
            fileInMemory = new MemoryStream(asset.GetBytes());
            IProtobufExtensionTypeInfo extTypeInfo = null;
            // This condition is identical in every loader here, so one asset type can get
            // extension info while another loaded on a thread in the same run does not.
            if (!inThreading && Application.isPlaying)
            {
                extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(global::EllaLio.ConfigData.ConfigDataNpcFirstNamePool).FullName);
            }
            List<global::EllaLio.ConfigData.ConfigDataNpcFirstNamePool> deserialized = RuntimeTypeModel.Default.Deserialize(fileInMemory, null, typeof(List<global::EllaLio.ConfigData.ConfigDataNpcFirstNamePool>), extTypeInfo) as List<global::EllaLio.ConfigData.ConfigDataNpcFirstNamePool>;
            foreach (global::EllaLio.ConfigData.ConfigDataNpcFirstNamePool obj in deserialized)
            {
                m_ConfigDataNpcFirstNamePoolData.Add(obj.ID, obj);
            }
            Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcFirstNamePool");
        }
        finally
        {
            if (fileInMemory != null)
            {
                ((IDisposable)fileInMemory).Dispose();
            }
        }
    }

    /// <summary>
    /// Reads ConfigDataNpcGuildInfo records into m_ConfigDataNpcGuildInfoData.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcGuildInfo(BytesScriptableObjectMD5 asset, bool inThreading)
    {
        MemoryStream fileInMemory = null;
        try
        {
            fileInMemory = new MemoryStream(asset.GetBytes());
            IProtobufExtensionTypeInfo extTypeInfo = null;
            if (!inThreading && Application.isPlaying)
            {
                extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(global::EllaLio.ConfigData.ConfigDataNpcGuildInfo).FullName);
            }
            List<global::EllaLio.ConfigData.ConfigDataNpcGuildInfo> deserialized = RuntimeTypeModel.Default.Deserialize(fileInMemory, null, typeof(List<global::EllaLio.ConfigData.ConfigDataNpcGuildInfo>), extTypeInfo) as List<global::EllaLio.ConfigData.ConfigDataNpcGuildInfo>;
            foreach (global::EllaLio.ConfigData.ConfigDataNpcGuildInfo obj in deserialized)
            {
                m_ConfigDataNpcGuildInfoData.Add(obj.ID, obj);
            }
            // Because the log call sits inside the try, it is skipped whenever deserialization or
            // any Add throws.
            Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcGuildInfo");
        }
        finally
        {
            if (fileInMemory != null)
            {
                ((IDisposable)fileInMemory).Dispose();
            }
        }
    }

    /// <summary>
    /// Reads ConfigDataNpcInteractionTemplate records into m_ConfigDataNpcInteractionTemplateData.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcInteractionTemplate(BytesScriptableObjectMD5 asset, bool inThreading)
    {
        MemoryStream fileInMemory = null;
        try
        {
            fileInMemory = new MemoryStream(asset.GetBytes());
            IProtobufExtensionTypeInfo extTypeInfo = null;
            if (!inThreading && Application.isPlaying)
            {
                extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(global::EllaLio.ConfigData.ConfigDataNpcInteractionTemplate).FullName);
            }
            // The asset is consumed through the stream in a single call; the stream is not rewound
            // or read again afterward.
            List<global::EllaLio.ConfigData.ConfigDataNpcInteractionTemplate> deserialized = RuntimeTypeModel.Default.Deserialize(fileInMemory, null, typeof(List<global::EllaLio.ConfigData.ConfigDataNpcInteractionTemplate>), extTypeInfo) as List<global::EllaLio.ConfigData.ConfigDataNpcInteractionTemplate>;
            foreach (global::EllaLio.ConfigData.ConfigDataNpcInteractionTemplate obj in deserialized)
            {
                m_ConfigDataNpcInteractionTemplateData.Add(obj.ID, obj);
            }
            Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcInteractionTemplate");
        }
        finally
        {
            if (fileInMemory != null)
            {
                ((IDisposable)fileInMemory).Dispose();
            }
        }
    }

    /// <summary>
    /// Reads ConfigDataNpcInvadeAllianceName records into m_ConfigDataNpcInvadeAllianceNameData.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcInvadeAllianceName(BytesScriptableObjectMD5 asset, bool inThreading)
    {
        MemoryStream fileInMemory = null;
        try
        {
            fileInMemory = new MemoryStream(asset.GetBytes());
            IProtobufExtensionTypeInfo extTypeInfo = null;
            if (!inThreading && Application.isPlaying)
            {
                extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(global::EllaLio.ConfigData.ConfigDataNpcInvadeAllianceName).FullName);
            }
            List<global::EllaLio.ConfigData.ConfigDataNpcInvadeAllianceName> deserialized = RuntimeTypeModel.Default.Deserialize(fileInMemory, null, typeof(List<global::EllaLio.ConfigData.ConfigDataNpcInvadeAllianceName>), extTypeInfo) as List<global::EllaLio.ConfigData.ConfigDataNpcInvadeAllianceName>;
            foreach (global::EllaLio.ConfigData.ConfigDataNpcInvadeAllianceName obj in deserialized)
            {
                // Example: records with IDs 10 and 20 become entries 10 and 20, alongside any
                // entries already in the map from earlier calls.
                m_ConfigDataNpcInvadeAllianceNameData.Add(obj.ID, obj);
            }
            Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcInvadeAllianceName");
        }
        finally
        {
            if (fileInMemory != null)
            {
                ((IDisposable)fileInMemory).Dispose();
            }
        }
    }

    /// <summary>
    /// Reads ConfigDataNpcInvadeTemplateInfo records into m_ConfigDataNpcInvadeTemplateInfoData.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcInvadeTemplateInfo(BytesScriptableObjectMD5 asset, bool inThreading)
    {
        MemoryStream fileInMemory = null;
        try
        {
            fileInMemory = new MemoryStream(asset.GetBytes());
            IProtobufExtensionTypeInfo extTypeInfo = null;
            if (!inThreading && Application.isPlaying)
            {
                // In play mode on the main thread, this is the only point where the helper's
                // Handler is consulted for this type.
                extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(global::EllaLio.ConfigData.ConfigDataNpcInvadeTemplateInfo).FullName);
            }
            List<global::EllaLio.ConfigData.ConfigDataNpcInvadeTemplateInfo> deserialized = RuntimeTypeModel.Default.Deserialize(fileInMemory, null, typeof(List<global::EllaLio.ConfigData.ConfigDataNpcInvadeTemplateInfo>), extTypeInfo) as List<global::EllaLio.ConfigData.ConfigDataNpcInvadeTemplateInfo>;
            foreach (global::EllaLio.ConfigData.ConfigDataNpcInvadeTemplateInfo obj in deserialized)
            {
                m_ConfigDataNpcInvadeTemplateInfoData.Add(obj.ID, obj);
            }
            Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcInvadeTemplateInfo");
        }
        finally
        {
            if (fileInMemory != null)
            {
                ((IDisposable)fileInMemory).Dispose();
            }
        }
    }

    /// <summary>
    /// Reads ConfigDataNpcLastNamePool records into m_ConfigDataNpcLastNamePoolData, following the
    /// same steps as every loader above it.
    /// </summary>
    private void DeserializFunc4ConfigDataNpcLastNamePool(BytesScriptableObjectMD5 asset, bool inThreading)
    {
        MemoryStream fileInMemory = null;
        try
        {
            fileInMemory = new MemoryStream(asset.GetBytes());
            IProtobufExtensionTypeInfo extTypeInfo = null;
            if (!inThreading && Application.isPlaying)
            {
                extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(global::EllaLio.ConfigData.ConfigDataNpcLastNamePool).FullName);
            }
            List<global::EllaLio.ConfigData.ConfigDataNpcLastNamePool> deserialized = RuntimeTypeModel.Default.Deserialize(fileInMemory, null, typeof(List<global::EllaLio.ConfigData.ConfigDataNpcLastNamePool>), extTypeInfo) as List<global::EllaLio.ConfigData.ConfigDataNpcLastNamePool>;
            foreach (global::EllaLio.ConfigData.ConfigDataNpcLastNamePool obj in deserialized)
            {
                // After the loop, the map holds one entry per record ID from this asset, plus
                // whatever it held before.
                m_ConfigDataNpcLastNamePoolData.Add(obj.ID, obj);
            }
            Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataNpcLastNamePool");
        }
        finally
        {
            // Disposing the stream ends this method's use of it; the records already moved into
            // the map do not depend on it.
            if (fileInMemory != null)
            {
                ((IDisposable)fileInMemory).Dispose();
            }
        }
    }
}
