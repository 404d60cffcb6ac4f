/*
 * Turns serialized configuration assets into in-memory lookup tables, with one method per row
 * type, from cut and cut-text rows through device, dialog, drone and equipment rows. Every method
 * follows the same path. It wraps the asset's bytes in a MemoryStream and, only when not on the
 * threaded path and the player is running, fetches extension type info. Protobuf-net's default
 * RuntimeTypeModel then rebuilds a List of that row type, and each row is added to this loader's
 * map for that type under its ID before one success line is logged. The methods share no state
 * with one another, each touching only its own map field, and none of them empties its map before
 * filling it.
 */
namespace EllaLio.ConfigData
{
    using EllaLio.ZendaNex.Runtime.ConfigData;
    using EllaLio.ZendaNex.Runtime.Resource;
    using System.Collections.Generic;
    using System.IO;
    using UnityEngine;

    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// Fills m_ConfigDataCutInfoData from a bytes asset holding a protobuf-encoded list of
        /// ConfigDataCutInfo rows. The inThreading flag only decides whether extension type info is
        /// looked up; decoding and map insertion run the same way either way.
        /// </summary>
        private void DeserializFunc4ConfigDataCutInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            // Declared outside the using so that the using statement can take the assignment;
            // List<T>.Enumerator is a struct, and the using disposes it whether the loop finishes
            // or throws.
            List<ConfigDataCutInfo>.Enumerator enumerator;
            // Created before the try, so if asset is null or GetBytes throws, the exception leaves
            // at once and the finally never runs. The MemoryStream(byte[]) constructor reads
            // straight from the returned array and starts at position zero.
            MemoryStream destination = new MemoryStream(asset.GetBytes());
            try
            {
                // Stays null on the threaded path and whenever the player is not running, and that
                // null is what gets handed to Deserialize below.
                ProtoBuf.IProtobufExtensionTypeInfo extTypeInfo = null;
                // The && short-circuits, so Application.isPlaying is read only when inThreading is
                // false and a call with inThreading true never touches this Unity property.
                if (!inThreading && Application.isPlaying)
                {
                    // Looked up by the row type's full name, namespace included, so the key
                    // matches only this exact type.
                    extTypeInfo = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataCutInfo).FullName);
                }
                // Requests a List<ConfigDataCutInfo> as the root type, with null as the second
                // argument, so there is no existing list to merge into. The as-cast gives null for
                // any other result type, and the GetEnumerator call below would then throw before
                // a single row is stored.
                List<ConfigDataCutInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(destination, null, typeof(List<ConfigDataCutInfo>), extTypeInfo) as List<ConfigDataCutInfo>;
                using (enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ConfigDataCutInfo current = enumerator.Current;
                        // Keys each row by its own ID through the two-argument Add, with no check
                        // for a key already present. Example: rows with IDs 3, 7 and 11 leave
                        // three new entries under keys 3, 7 and 11.
                        this.m_ConfigDataCutInfoData.Add(current.ID, current);
                    }
                }
                // Reached only after every row is stored, so an exception anywhere above skips
                // this log line while the finally still runs.
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataCutInfo");
            }
            finally
            {
                // Runs on success and on any exception from decoding or insertion, so the stream
                // is released either way before the exception moves on to the caller.
                if (destination != null)
                {
                    destination.Dispose();
                }
            }
        }

        /// <summary>
        /// Same sequence as the cut loader, but the rows are ConfigDataCutTextInfo and they land in
        /// m_ConfigDataCutTextInfoData.
        /// </summary>
        private void DeserializFunc4ConfigDataCutTextInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            List<ConfigDataCutTextInfo>.Enumerator enumerator;
            MemoryStream destination = new MemoryStream(asset.GetBytes());
            try
            {
                ProtoBuf.IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataCutTextInfo).FullName);
                }
                // If decoding throws partway, nothing has been added to the map yet, because
                // insertion starts only once the whole list exists.
                List<ConfigDataCutTextInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(destination, null, typeof(List<ConfigDataCutTextInfo>), extTypeInfo) as List<ConfigDataCutTextInfo>;
                using (enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ConfigDataCutTextInfo current = enumerator.Current;
                        // If one Add throws, rows inserted before it stay in the map; the method
                        // does not roll them back.
                        this.m_ConfigDataCutTextInfoData.Add(current.ID, current);
                    }
                }
                // An empty list skips the loop entirely, leaves the map as it was and still prints
                // this line.
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataCutTextInfo");
            }
            finally
            {
                if (destination != null)
                {
                    destination.Dispose();
                }
            }
        }

        /// <summary>
        /// Loads ConfigDataDamageResistInfo rows into m_ConfigDataDamageResistInfoData.
        /// </summary>
        private void DeserializFunc4ConfigDataDamageResistInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            List<ConfigDataDamageResistInfo>.Enumerator enumerator;
            MemoryStream destination = new MemoryStream(asset.GetBytes());
            try
            {
                ProtoBuf.IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    // Leaving extTypeInfo null still lets the decode run; the only difference
                    // between the two paths is this one argument.
                    extTypeInfo = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataDamageResistInfo).FullName);
                }
                List<ConfigDataDamageResistInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(destination, null, typeof(List<ConfigDataDamageResistInfo>), extTypeInfo) as List<ConfigDataDamageResistInfo>;
                using (enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ConfigDataDamageResistInfo current = enumerator.Current;
                        // Rows are visited in list order, so rows are handed to Add in the order
                        // they were encoded in the asset.
                        this.m_ConfigDataDamageResistInfoData.Add(current.ID, current);
                    }
                }
                // The logged text names the row type, so a missing line for a type shows which
                // table's load did not finish.
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataDamageResistInfo");
            }
            finally
            {
                if (destination != null)
                {
                    destination.Dispose();
                }
            }
        }

        /// <summary>
        /// Loads ConfigDataDelegateFightSignalPoolInfo rows into
        /// m_ConfigDataDelegateFightSignalPoolInfoData.
        /// </summary>
        private void DeserializFunc4ConfigDataDelegateFightSignalPoolInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            List<ConfigDataDelegateFightSignalPoolInfo>.Enumerator enumerator;
            MemoryStream destination = new MemoryStream(asset.GetBytes());
            try
            {
                ProtoBuf.IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataDelegateFightSignalPoolInfo).FullName);
                }
                // The decoded list is local; once the loop ends, only the map keeps references to
                // its rows.
                List<ConfigDataDelegateFightSignalPoolInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(destination, null, typeof(List<ConfigDataDelegateFightSignalPoolInfo>), extTypeInfo) as List<ConfigDataDelegateFightSignalPoolInfo>;
                using (enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ConfigDataDelegateFightSignalPoolInfo current = enumerator.Current;
                        // Nothing clears the map first, so a second call with the same asset
                        // passes the same IDs to Add again.
                        this.m_ConfigDataDelegateFightSignalPoolInfoData.Add(current.ID, current);
                    }
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataDelegateFightSignalPoolInfo");
            }
            finally
            {
                if (destination != null)
                {
                    destination.Dispose();
                }
            }
        }

        /// <summary>
        /// Loads ConfigDataDelegateMineralSignalDifficultInfo rows into
        /// m_ConfigDataDelegateMineralSignalDifficultInfoData.
        /// </summary>
        private void DeserializFunc4ConfigDataDelegateMineralSignalDifficultInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            List<ConfigDataDelegateMineralSignalDifficultInfo>.Enumerator enumerator;
            // The stream lives only for this call; the finally below owns its disposal.
            MemoryStream destination = new MemoryStream(asset.GetBytes());
            try
            {
                ProtoBuf.IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataDelegateMineralSignalDifficultInfo).FullName);
                }
                List<ConfigDataDelegateMineralSignalDifficultInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(destination, null, typeof(List<ConfigDataDelegateMineralSignalDifficultInfo>), extTypeInfo) as List<ConfigDataDelegateMineralSignalDifficultInfo>;
                using (enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ConfigDataDelegateMineralSignalDifficultInfo current = enumerator.Current;
                        // Example: a list of two rows with IDs 1 and 2 makes two passes through
                        // this loop body and then falls through to the log.
                        this.m_ConfigDataDelegateMineralSignalDifficultInfoData.Add(current.ID, current);
                    }
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataDelegateMineralSignalDifficultInfo");
            }
            finally
            {
                if (destination != null)
                {
                    destination.Dispose();
                }
            }
        }

        /// <summary>
        /// Loads ConfigDataDelegateSignalLevelLimit rows into
        /// m_ConfigDataDelegateSignalLevelLimitData.
        /// </summary>
        private void DeserializFunc4ConfigDataDelegateSignalLevelLimit(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            List<ConfigDataDelegateSignalLevelLimit>.Enumerator enumerator;
            MemoryStream destination = new MemoryStream(asset.GetBytes());
            try
            {
                ProtoBuf.IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    // In the editor outside play mode Application.isPlaying is false, so this line
                    // is skipped even when inThreading is false.
                    extTypeInfo = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataDelegateSignalLevelLimit).FullName);
                }
                List<ConfigDataDelegateSignalLevelLimit> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(destination, null, typeof(List<ConfigDataDelegateSignalLevelLimit>), extTypeInfo) as List<ConfigDataDelegateSignalLevelLimit>;
                using (enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ConfigDataDelegateSignalLevelLimit current = enumerator.Current;
                        // The row's ID is read at insertion time; the map uses that ID as its key.
                        this.m_ConfigDataDelegateSignalLevelLimitData.Add(current.ID, current);
                    }
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataDelegateSignalLevelLimit");
            }
            finally
            {
                if (destination != null)
                {
                    destination.Dispose();
                }
            }
        }

        /// <summary>
        /// Loads ConfigDataDelegateTransportSignalDifficultInfo rows into
        /// m_ConfigDataDelegateTransportSignalDifficultInfoData.
        /// </summary>
        private void DeserializFunc4ConfigDataDelegateTransportSignalDifficultInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            List<ConfigDataDelegateTransportSignalDifficultInfo>.Enumerator enumerator;
            MemoryStream destination = new MemoryStream(asset.GetBytes());
            try
            {
                ProtoBuf.IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataDelegateTransportSignalDifficultInfo).FullName);
                }
                // The type passed here and the type in the as-cast must name the same list type,
                // or the cast yields null.
                List<ConfigDataDelegateTransportSignalDifficultInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(destination, null, typeof(List<ConfigDataDelegateTransportSignalDifficultInfo>), extTypeInfo) as List<ConfigDataDelegateTransportSignalDifficultInfo>;
                using (enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ConfigDataDelegateTransportSignalDifficultInfo current = enumerator.Current;
                        this.m_ConfigDataDelegateTransportSignalDifficultInfoData.Add(current.ID, current);
                    }
                }
                // Printed through Unity's Debug.Log once per successful call, whatever the number
                // of rows.
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataDelegateTransportSignalDifficultInfo");
            }
            finally
            {
                if (destination != null)
                {
                    destination.Dispose();
                }
            }
        }

        /// <summary>
        /// Loads ConfigDataDevelopmentFilterInfo rows into m_ConfigDataDevelopmentFilterInfoData.
        /// </summary>
        private void DeserializFunc4ConfigDataDevelopmentFilterInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            List<ConfigDataDevelopmentFilterInfo>.Enumerator enumerator;
            MemoryStream destination = new MemoryStream(asset.GetBytes());
            try
            {
                ProtoBuf.IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataDevelopmentFilterInfo).FullName);
                }
                List<ConfigDataDevelopmentFilterInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(destination, null, typeof(List<ConfigDataDevelopmentFilterInfo>), extTypeInfo) as List<ConfigDataDevelopmentFilterInfo>;
                using (enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ConfigDataDevelopmentFilterInfo current = enumerator.Current;
                        // Each row goes in under its own ID; the list index plays no part in the
                        // key.
                        this.m_ConfigDataDevelopmentFilterInfoData.Add(current.ID, current);
                    }
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataDevelopmentFilterInfo");
            }
            finally
            {
                // Disposal here does not touch the map; rows already added remain available after
                // the stream is gone.
                if (destination != null)
                {
                    destination.Dispose();
                }
            }
        }

        /// <summary>
        /// Loads ConfigDataDevelopmentNodeDescInfo rows into
        /// m_ConfigDataDevelopmentNodeDescInfoData.
        /// </summary>
        private void DeserializFunc4ConfigDataDevelopmentNodeDescInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            List<ConfigDataDevelopmentNodeDescInfo>.Enumerator enumerator;
            MemoryStream destination = new MemoryStream(asset.GetBytes());
            try
            {
                ProtoBuf.IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    // The extension lookup goes through the shared ProtobufExensionHelper.Handler,
                    // so its result depends on whatever that handler holds for this type name.
                    extTypeInfo = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataDevelopmentNodeDescInfo).FullName);
                }
                List<ConfigDataDevelopmentNodeDescInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(destination, null, typeof(List<ConfigDataDevelopmentNodeDescInfo>), extTypeInfo) as List<ConfigDataDevelopmentNodeDescInfo>;
                using (enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ConfigDataDevelopmentNodeDescInfo current = enumerator.Current;
                        // No filtering happens here: every decoded row reaches the map, whatever
                        // its field values.
                        this.m_ConfigDataDevelopmentNodeDescInfoData.Add(current.ID, current);
                    }
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataDevelopmentNodeDescInfo");
            }
            finally
            {
                if (destination != null)
                {
                    destination.Dispose();
                }
            }
        }

        /// <summary>
        /// Loads ConfigDataDevelopmentProjectInfo rows into m_ConfigDataDevelopmentProjectInfoData.
        /// </summary>
        private void DeserializFunc4ConfigDataDevelopmentProjectInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            List<ConfigDataDevelopmentProjectInfo>.Enumerator enumerator;
            MemoryStream destination = new MemoryStream(asset.GetBytes());
            try
            {
                ProtoBuf.IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataDevelopmentProjectInfo).FullName);
                }
                // An exception thrown by Deserialize leaves through the finally to the caller;
                // this method does not catch it.
                List<ConfigDataDevelopmentProjectInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(destination, null, typeof(List<ConfigDataDevelopmentProjectInfo>), extTypeInfo) as List<ConfigDataDevelopmentProjectInfo>;
                using (enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ConfigDataDevelopmentProjectInfo current = enumerator.Current;
                        // The enumerator is a List<T> struct enumerator, so no boxed enumerator
                        // object is created for this loop.
                        this.m_ConfigDataDevelopmentProjectInfoData.Add(current.ID, current);
                    }
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataDevelopmentProjectInfo");
            }
            finally
            {
                if (destination != null)
                {
                    destination.Dispose();
                }
            }
        }

        /// <summary>
        /// Loads ConfigDataDeviceSetting rows into m_ConfigDataDeviceSettingData.
        /// </summary>
        private void DeserializFunc4ConfigDataDeviceSetting(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            List<ConfigDataDeviceSetting>.Enumerator enumerator;
            MemoryStream destination = new MemoryStream(asset.GetBytes());
            try
            {
                ProtoBuf.IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    // Skipped on the threaded path, so on that path the decode for this type
                    // always runs with no extension type info.
                    extTypeInfo = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataDeviceSetting).FullName);
                }
                List<ConfigDataDeviceSetting> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(destination, null, typeof(List<ConfigDataDeviceSetting>), extTypeInfo) as List<ConfigDataDeviceSetting>;
                using (enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ConfigDataDeviceSetting current = enumerator.Current;
                        // A map that already held entries from an earlier load keeps them, and the
                        // new rows are added alongside.
                        this.m_ConfigDataDeviceSettingData.Add(current.ID, current);
                    }
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataDeviceSetting");
            }
            finally
            {
                if (destination != null)
                {
                    destination.Dispose();
                }
            }
        }

        /// <summary>
        /// Loads ConfigDataDeviceSystemInfo rows into m_ConfigDataDeviceSystemInfoData.
        /// </summary>
        private void DeserializFunc4ConfigDataDeviceSystemInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            List<ConfigDataDeviceSystemInfo>.Enumerator enumerator;
            MemoryStream destination = new MemoryStream(asset.GetBytes());
            try
            {
                ProtoBuf.IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataDeviceSystemInfo).FullName);
                }
                // The whole byte array is decoded in one call into a single list before any row is
                // inserted.
                List<ConfigDataDeviceSystemInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(destination, null, typeof(List<ConfigDataDeviceSystemInfo>), extTypeInfo) as List<ConfigDataDeviceSystemInfo>;
                using (enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ConfigDataDeviceSystemInfo current = enumerator.Current;
                        // Rows are taken from enumerator.Current, which is valid only after
                        // MoveNext has returned true.
                        this.m_ConfigDataDeviceSystemInfoData.Add(current.ID, current);
                    }
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataDeviceSystemInfo");
            }
            finally
            {
                if (destination != null)
                {
                    destination.Dispose();
                }
            }
        }

        /// <summary>
        /// Loads ConfigDataDialogInfo rows into m_ConfigDataDialogInfoData.
        /// </summary>
        private void DeserializFunc4ConfigDataDialogInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            List<ConfigDataDialogInfo>.Enumerator enumerator;
            MemoryStream destination = new MemoryStream(asset.GetBytes());
            try
            {
                ProtoBuf.IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataDialogInfo).FullName);
                }
                // Returns after reading the stream; the stream is not reused after this point
                // except for its disposal.
                List<ConfigDataDialogInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(destination, null, typeof(List<ConfigDataDialogInfo>), extTypeInfo) as List<ConfigDataDialogInfo>;
                using (enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ConfigDataDialogInfo current = enumerator.Current;
                        // Example: three dialog rows with IDs 10, 20 and 30 give three Add calls,
                        // leaving those IDs as keys.
                        this.m_ConfigDataDialogInfoData.Add(current.ID, current);
                    }
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataDialogInfo");
            }
            finally
            {
                if (destination != null)
                {
                    destination.Dispose();
                }
            }
        }

        /// <summary>
        /// Loads ConfigDataDrivingLicenseInfo rows into m_ConfigDataDrivingLicenseInfoData.
        /// </summary>
        private void DeserializFunc4ConfigDataDrivingLicenseInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            List<ConfigDataDrivingLicenseInfo>.Enumerator enumerator;
            MemoryStream destination = new MemoryStream(asset.GetBytes());
            try
            {
                ProtoBuf.IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    // Uses typeof(ConfigDataDrivingLicenseInfo).FullName, so renaming or moving
                    // this type changes the key sent to the handler.
                    extTypeInfo = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataDrivingLicenseInfo).FullName);
                }
                List<ConfigDataDrivingLicenseInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(destination, null, typeof(List<ConfigDataDrivingLicenseInfo>), extTypeInfo) as List<ConfigDataDrivingLicenseInfo>;
                using (enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ConfigDataDrivingLicenseInfo current = enumerator.Current;
                        // Insertion happens on the calling thread, so a call with inThreading true
                        // also writes the map from that thread.
                        this.m_ConfigDataDrivingLicenseInfoData.Add(current.ID, current);
                    }
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataDrivingLicenseInfo");
            }
            finally
            {
                if (destination != null)
                {
                    destination.Dispose();
                }
            }
        }

        /// <summary>
        /// Loads ConfigDataDroneInfo rows into m_ConfigDataDroneInfoData.
        /// </summary>
        private void DeserializFunc4ConfigDataDroneInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            List<ConfigDataDroneInfo>.Enumerator enumerator;
            MemoryStream destination = new MemoryStream(asset.GetBytes());
            try
            {
                ProtoBuf.IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataDroneInfo).FullName);
                }
                // The list's element type alone decides how the bytes are read; the asset carries
                // no type check in this method.
                List<ConfigDataDroneInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(destination, null, typeof(List<ConfigDataDroneInfo>), extTypeInfo) as List<ConfigDataDroneInfo>;
                using (enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ConfigDataDroneInfo current = enumerator.Current;
                        // Only ID serves as the key; other fields of the row take no part in the
                        // lookup.
                        this.m_ConfigDataDroneInfoData.Add(current.ID, current);
                    }
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataDroneInfo");
            }
            finally
            {
                if (destination != null)
                {
                    destination.Dispose();
                }
            }
        }

        /// <summary>
        /// Loads ConfigDataDynamicSceneLocationInfo rows into
        /// m_ConfigDataDynamicSceneLocationInfoData.
        /// </summary>
        private void DeserializFunc4ConfigDataDynamicSceneLocationInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            List<ConfigDataDynamicSceneLocationInfo>.Enumerator enumerator;
            MemoryStream destination = new MemoryStream(asset.GetBytes());
            try
            {
                ProtoBuf.IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataDynamicSceneLocationInfo).FullName);
                }
                // When the list comes back empty, the loop below does nothing and the map stays
                // unchanged.
                List<ConfigDataDynamicSceneLocationInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(destination, null, typeof(List<ConfigDataDynamicSceneLocationInfo>), extTypeInfo) as List<ConfigDataDynamicSceneLocationInfo>;
                using (enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ConfigDataDynamicSceneLocationInfo current = enumerator.Current;
                        this.m_ConfigDataDynamicSceneLocationInfoData.Add(current.ID, current);
                    }
                }
                // Logged only after every row is in the map, so the line confirms a complete load
                // for this type.
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataDynamicSceneLocationInfo");
            }
            finally
            {
                if (destination != null)
                {
                    destination.Dispose();
                }
            }
        }

        /// <summary>
        /// Loads ConfigDataElecDamageResistInfo rows into m_ConfigDataElecDamageResistInfoData,
        /// kept apart from the plain damage-resist map.
        /// </summary>
        private void DeserializFunc4ConfigDataElecDamageResistInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            List<ConfigDataElecDamageResistInfo>.Enumerator enumerator;
            MemoryStream destination = new MemoryStream(asset.GetBytes());
            try
            {
                ProtoBuf.IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataElecDamageResistInfo).FullName);
                }
                // Decoded with the same default RuntimeTypeModel as every other table here, with
                // ConfigDataElecDamageResistInfo as the list element type.
                List<ConfigDataElecDamageResistInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(destination, null, typeof(List<ConfigDataElecDamageResistInfo>), extTypeInfo) as List<ConfigDataElecDamageResistInfo>;
                using (enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ConfigDataElecDamageResistInfo current = enumerator.Current;
                        // Its keys live in their own map, so an ID shared with a
                        // ConfigDataDamageResistInfo row does not collide.
                        this.m_ConfigDataElecDamageResistInfoData.Add(current.ID, current);
                    }
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataElecDamageResistInfo");
            }
            finally
            {
                if (destination != null)
                {
                    destination.Dispose();
                }
            }
        }

        /// <summary>
        /// Loads ConfigDataEquipCategoryInfo rows into m_ConfigDataEquipCategoryInfoData.
        /// </summary>
        private void DeserializFunc4ConfigDataEquipCategoryInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            List<ConfigDataEquipCategoryInfo>.Enumerator enumerator;
            MemoryStream destination = new MemoryStream(asset.GetBytes());
            try
            {
                ProtoBuf.IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    extTypeInfo = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataEquipCategoryInfo).FullName);
                }
                // The extTypeInfo chosen above is the only argument here that differs between the
                // threaded and non-threaded calls.
                List<ConfigDataEquipCategoryInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(destination, null, typeof(List<ConfigDataEquipCategoryInfo>), extTypeInfo) as List<ConfigDataEquipCategoryInfo>;
                using (enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ConfigDataEquipCategoryInfo current = enumerator.Current;
                        // The loop ends when MoveNext returns false after the last row, and the
                        // using then disposes the enumerator.
                        this.m_ConfigDataEquipCategoryInfoData.Add(current.ID, current);
                    }
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataEquipCategoryInfo");
            }
            finally
            {
                if (destination != null)
                {
                    destination.Dispose();
                }
            }
        }

        /// <summary>
        /// Loads ConfigDataEquipEffectVirtualBufInfo rows into
        /// m_ConfigDataEquipEffectVirtualBufInfoData.
        /// </summary>
        private void DeserializFunc4ConfigDataEquipEffectVirtualBufInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            List<ConfigDataEquipEffectVirtualBufInfo>.Enumerator enumerator;
            MemoryStream destination = new MemoryStream(asset.GetBytes());
            try
            {
                ProtoBuf.IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && Application.isPlaying)
                {
                    // Fetched only when inThreading is false and Application.isPlaying is true; in
                    // every other case the decode below gets null.
                    extTypeInfo = ProtoBuf.ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataEquipEffectVirtualBufInfo).FullName);
                }
                List<ConfigDataEquipEffectVirtualBufInfo> list = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(destination, null, typeof(List<ConfigDataEquipEffectVirtualBufInfo>), extTypeInfo) as List<ConfigDataEquipEffectVirtualBufInfo>;
                using (enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ConfigDataEquipEffectVirtualBufInfo current = enumerator.Current;
                        // Each row is stored under its ID; with IDs 4 and 8 the map gains exactly
                        // those two keys.
                        this.m_ConfigDataEquipEffectVirtualBufInfoData.Add(current.ID, current);
                    }
                }
                // Printed last, after insertion and before the finally releases the stream.
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataEquipEffectVirtualBufInfo");
            }
            finally
            {
                // Runs whether the method returns normally or throws, releasing the stream in both
                // cases.
                if (destination != null)
                {
                    destination.Dispose();
                }
            }
        }
    }
}
