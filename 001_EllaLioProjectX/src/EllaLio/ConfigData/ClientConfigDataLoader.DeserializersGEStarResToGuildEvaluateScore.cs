/*
 * Turns serialized config assets into lookup maps. Each method copies the asset's bytes into a
 * MemoryStream and has protobuf-net's default RuntimeTypeModel read them as a List of one config
 * record type. It then adds every record to that type's m_...Data map under its ID, and logs once
 * the whole list is in. Before any of that, each method checks its own static __Hotfix_ delegate;
 * when one is set, the method hands the call to it and returns without touching the stream or the
 * map. The extension type info from ProtobufExensionHelper.Handler is looked up and passed to the
 * deserializer only when inThreading is false and the application is playing.
 */
using System.Collections.Generic;
using System.IO;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.Utils;
using ProtoBuf;
using ProtoBuf.Meta;

namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// One static delegate per deserializer in this file, each read only by the method with the
        /// same suffix. While a field is null, that method runs its own body; once it is set, the
        /// body is skipped. Because the fields are static, setting one changes the behaviour of
        /// every ClientConfigDataLoader instance.
        /// </summary>
        private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataGEStarResInfo;
        private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataGEStringTable;
        private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataGESubSpectrumDataInfo;
        private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataGMInfoList;
        private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataGiftCDKeyInfo;
        private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataGiftPackageFeatureInfo;
        private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataGiftPackageInfo;
        private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataGiftPackageTriggerInfo;
        private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataGrandFactionFeatsPoolInfo;
        private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataGrandFactionInfo;
        private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataGuildActionAdditionRewardInfo;
        private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataGuildActionAdditionRewardListInfo;
        private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataGuildActionInfo;
        private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataGuildAllianceLanguageTypeInfo;
        private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataGuildBenefitsConfigInfo;
        private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataGuildBuildingInfo;
        private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataGuildBuildingLevelDetailInfo;
        private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataGuildCurrencyLogTypeInfo;
        /// <summary>
        /// The methods below are not in the same order as these fields (the GMInfoList method comes
        /// after the GiftPackage ones), so match a field to its method by name, not by position.
        /// </summary>
        private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataGuildEvaluateScoreInfo;
        /// <summary>
        /// Fills m_ConfigDataGEStarResInfoData from asset, keyed by each record's ID. Every other
        /// method in this file repeats these steps, changing only the record type and the target
        /// map, so the step notes here apply to all of them.
        /// </summary>
        void DeserializFunc4ConfigDataGEStarResInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            //auto generated code begin
            if (null != __Hotfix_DeserializFunc4ConfigDataGEStarResInfo)
            {
                // Passes this instance and both arguments on unchanged. The return right after it
                // means the built-in deserialization below never runs in the same call, so the
                // delegate alone decides whether the map gets filled.
                __Hotfix_DeserializFunc4ConfigDataGEStarResInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
                return;
            }
            //auto generated code end

            var ms = new MemoryStream(asset.GetBytes());
            // The stream is created before the try. If asset.GetBytes() throws, or returns null
            // and the MemoryStream constructor rejects it, no stream exists and the finally is
            // never entered.
            try
            {
                // Stays null unless the check below passes, and is handed to Deserialize as its
                // fourth argument either way.
                IProtobufExtensionTypeInfo extTypeInfo = null;
                // Because && short-circuits, Application.isPlaying is never read when inThreading
                // is true, so a worker-thread call reaches no Unity API here. With inThreading
                // false in the editor outside play mode, the lookup is skipped as well.
                if (!inThreading && UnityEngine.Application.isPlaying)
                {
                    // The key is the record type's full name including its namespace, so renaming
                    // or moving ConfigDataGEStarResInfo changes the key this lookup uses.
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGEStarResInfo).FullName);
                }

                // The as cast gives null rather than throwing when the result is not a
                // List<ConfigDataGEStarResInfo>. In that case the foreach below throws
                // NullReferenceException, and the finally still disposes the stream.
                var list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGEStarResInfo>), extTypeInfo) as List<ConfigDataGEStarResInfo>;
                // With three records whose IDs are 5, 9 and 12, three Add calls run and the map
                // gains keys 5, 9 and 12. An empty list leaves the map unchanged and still reaches
                // the log line.
                foreach (var item in list)
                {
                    // Records are added one at a time. If an Add throws partway, the records added
                    // before it stay in the map and the log line is skipped.
                    m_ConfigDataGEStarResInfoData.Add(item.ID, item);
                }
                // Runs only after every record is in the map. Its presence in the log marks a
                // complete load for this type; its absence after a call points at an exception
                // above.
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGEStarResInfo");
            }
            finally
            {
                // Runs on both the success and the exception path. An exception from Deserialize
                // or from Add still reaches the caller once the stream is released.
                ms?.Dispose();
            }
        }
        /// <summary>
        /// Same steps as the GEStarResInfo method, but reads ConfigDataGEStringTable records into
        /// m_ConfigDataGEStringTableData. Although this type is named as a table rather than an
        /// Info, it is still keyed by item.ID.
        /// </summary>
        void DeserializFunc4ConfigDataGEStringTable(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            //auto generated code begin
            if (null != __Hotfix_DeserializFunc4ConfigDataGEStringTable)
            {
                __Hotfix_DeserializFunc4ConfigDataGEStringTable.__Gen_Delegate_Imp12(this, asset, inThreading);
                return;
            }
            //auto generated code end

            var ms = new MemoryStream(asset.GetBytes());
            try
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                // A call with inThreading true always deserializes without extension info. The
                // same asset can therefore reach Deserialize with a different fourth argument
                // depending on which thread loads it.
                if (!inThreading && UnityEngine.Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGEStringTable).FullName);
                }

                var list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGEStringTable>), extTypeInfo) as List<ConfigDataGEStringTable>;
                foreach (var item in list)
                {
                    // Each row's ID becomes its key, and the deserialized row object itself is
                    // stored; no copy is made here.
                    m_ConfigDataGEStringTableData.Add(item.ID, item);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGEStringTable");
            }
            finally
            {
                ms?.Dispose();
            }
        }
        /// <summary>
        /// Reads ConfigDataGESubSpectrumDataInfo records into m_ConfigDataGESubSpectrumDataInfoData
        /// by ID.
        /// </summary>
        void DeserializFunc4ConfigDataGESubSpectrumDataInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            //auto generated code begin
            if (null != __Hotfix_DeserializFunc4ConfigDataGESubSpectrumDataInfo)
            {
                // When this delegate is set, no stream is created, so this method never reads the
                // asset's bytes.
                __Hotfix_DeserializFunc4ConfigDataGESubSpectrumDataInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
                return;
            }
            //auto generated code end

            var ms = new MemoryStream(asset.GetBytes());
            try
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && UnityEngine.Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGESubSpectrumDataInfo).FullName);
                }

                var list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGESubSpectrumDataInfo>), extTypeInfo) as List<ConfigDataGESubSpectrumDataInfo>;
                foreach (var item in list)
                {
                    m_ConfigDataGESubSpectrumDataInfoData.Add(item.ID, item);
                }
                // This log line is the only success signal the method gives; it returns nothing
                // and does not report how many records were added.
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGESubSpectrumDataInfo");
            }
            finally
            {
                ms?.Dispose();
            }
        }
        /// <summary>
        /// Reads ConfigDataGiftCDKeyInfo records into m_ConfigDataGiftCDKeyInfoData by ID.
        /// </summary>
        void DeserializFunc4ConfigDataGiftCDKeyInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            //auto generated code begin
            if (null != __Hotfix_DeserializFunc4ConfigDataGiftCDKeyInfo)
            {
                __Hotfix_DeserializFunc4ConfigDataGiftCDKeyInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
                return;
            }
            //auto generated code end

            var ms = new MemoryStream(asset.GetBytes());
            try
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && UnityEngine.Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGiftCDKeyInfo).FullName);
                }

                // The list returned here is used up in full: the map gets exactly as many Add
                // calls as the list has elements.
                var list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGiftCDKeyInfo>), extTypeInfo) as List<ConfigDataGiftCDKeyInfo>;
                foreach (var item in list)
                {
                    m_ConfigDataGiftCDKeyInfoData.Add(item.ID, item);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGiftCDKeyInfo");
            }
            finally
            {
                ms?.Dispose();
            }
        }
        /// <summary>
        /// Reads ConfigDataGiftPackageFeatureInfo records into
        /// m_ConfigDataGiftPackageFeatureInfoData by ID.
        /// </summary>
        void DeserializFunc4ConfigDataGiftPackageFeatureInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            //auto generated code begin
            if (null != __Hotfix_DeserializFunc4ConfigDataGiftPackageFeatureInfo)
            {
                __Hotfix_DeserializFunc4ConfigDataGiftPackageFeatureInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
                return;
            }
            //auto generated code end

            var ms = new MemoryStream(asset.GetBytes());
            try
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && UnityEngine.Application.isPlaying)
                {
                    // The info looked up here is used only for this one Deserialize call and is
                    // not stored on the loader, so each call looks it up again.
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGiftPackageFeatureInfo).FullName);
                }

                var list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGiftPackageFeatureInfo>), extTypeInfo) as List<ConfigDataGiftPackageFeatureInfo>;
                foreach (var item in list)
                {
                    m_ConfigDataGiftPackageFeatureInfoData.Add(item.ID, item);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGiftPackageFeatureInfo");
            }
            finally
            {
                ms?.Dispose();
            }
        }
        /// <summary>
        /// Reads ConfigDataGiftPackageInfo records into m_ConfigDataGiftPackageInfoData by ID. This
        /// map is separate from the feature and trigger maps filled by the neighbouring methods.
        /// </summary>
        void DeserializFunc4ConfigDataGiftPackageInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            //auto generated code begin
            if (null != __Hotfix_DeserializFunc4ConfigDataGiftPackageInfo)
            {
                __Hotfix_DeserializFunc4ConfigDataGiftPackageInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
                return;
            }
            //auto generated code end

            var ms = new MemoryStream(asset.GetBytes());
            try
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && UnityEngine.Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGiftPackageInfo).FullName);
                }

                var list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGiftPackageInfo>), extTypeInfo) as List<ConfigDataGiftPackageInfo>;
                foreach (var item in list)
                {
                    // Records keep the order Deserialize returned them in while being added; each
                    // record depends only on its own ID.
                    m_ConfigDataGiftPackageInfoData.Add(item.ID, item);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGiftPackageInfo");
            }
            finally
            {
                ms?.Dispose();
            }
        }
        /// <summary>
        /// Reads ConfigDataGiftPackageTriggerInfo records into
        /// m_ConfigDataGiftPackageTriggerInfoData by ID.
        /// </summary>
        void DeserializFunc4ConfigDataGiftPackageTriggerInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            //auto generated code begin
            if (null != __Hotfix_DeserializFunc4ConfigDataGiftPackageTriggerInfo)
            {
                __Hotfix_DeserializFunc4ConfigDataGiftPackageTriggerInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
                return;
            }
            //auto generated code end

            var ms = new MemoryStream(asset.GetBytes());
            try
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                // The same condition guards the lookup in every method here. Changing it in one
                // place only would make this record type load differently from the others.
                if (!inThreading && UnityEngine.Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGiftPackageTriggerInfo).FullName);
                }

                var list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGiftPackageTriggerInfo>), extTypeInfo) as List<ConfigDataGiftPackageTriggerInfo>;
                foreach (var item in list)
                {
                    m_ConfigDataGiftPackageTriggerInfoData.Add(item.ID, item);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGiftPackageTriggerInfo");
            }
            finally
            {
                ms?.Dispose();
            }
        }
        /// <summary>
        /// Despite the List suffix in its name, ConfigDataGMInfoList is handled like every other
        /// record type here. The asset is read as a List&lt;ConfigDataGMInfoList&gt;, and each
        /// element goes into m_ConfigDataGMInfoListData under its ID.
        /// </summary>
        void DeserializFunc4ConfigDataGMInfoList(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            //auto generated code begin
            if (null != __Hotfix_DeserializFunc4ConfigDataGMInfoList)
            {
                __Hotfix_DeserializFunc4ConfigDataGMInfoList.__Gen_Delegate_Imp12(this, asset, inThreading);
                return;
            }
            //auto generated code end

            var ms = new MemoryStream(asset.GetBytes());
            try
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && UnityEngine.Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGMInfoList).FullName);
                }

                var list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGMInfoList>), extTypeInfo) as List<ConfigDataGMInfoList>;
                foreach (var item in list)
                {
                    // Each element of the deserialized list is one entry in the map; its own
                    // contents are stored as they are and not unpacked here.
                    m_ConfigDataGMInfoListData.Add(item.ID, item);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGMInfoList");
            }
            finally
            {
                ms?.Dispose();
            }
        }
        /// <summary>
        /// Reads ConfigDataGrandFactionFeatsPoolInfo records into
        /// m_ConfigDataGrandFactionFeatsPoolInfoData by ID.
        /// </summary>
        void DeserializFunc4ConfigDataGrandFactionFeatsPoolInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            //auto generated code begin
            if (null != __Hotfix_DeserializFunc4ConfigDataGrandFactionFeatsPoolInfo)
            {
                __Hotfix_DeserializFunc4ConfigDataGrandFactionFeatsPoolInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
                return;
            }
            //auto generated code end

            var ms = new MemoryStream(asset.GetBytes());
            try
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && UnityEngine.Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGrandFactionFeatsPoolInfo).FullName);
                }

                var list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGrandFactionFeatsPoolInfo>), extTypeInfo) as List<ConfigDataGrandFactionFeatsPoolInfo>;
                foreach (var item in list)
                {
                    m_ConfigDataGrandFactionFeatsPoolInfoData.Add(item.ID, item);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGrandFactionFeatsPoolInfo");
            }
            finally
            {
                ms?.Dispose();
            }
        }
        /// <summary>
        /// Reads ConfigDataGrandFactionInfo records into m_ConfigDataGrandFactionInfoData by ID. It
        /// does not depend on the feats pool map filled just above, so the two can run in either
        /// order.
        /// </summary>
        void DeserializFunc4ConfigDataGrandFactionInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            //auto generated code begin
            if (null != __Hotfix_DeserializFunc4ConfigDataGrandFactionInfo)
            {
                __Hotfix_DeserializFunc4ConfigDataGrandFactionInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
                return;
            }
            //auto generated code end

            var ms = new MemoryStream(asset.GetBytes());
            try
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && UnityEngine.Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGrandFactionInfo).FullName);
                }

                var list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGrandFactionInfo>), extTypeInfo) as List<ConfigDataGrandFactionInfo>;
                foreach (var item in list)
                {
                    m_ConfigDataGrandFactionInfoData.Add(item.ID, item);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGrandFactionInfo");
            }
            finally
            {
                ms?.Dispose();
            }
        }
        /// <summary>
        /// Reads ConfigDataGuildActionAdditionRewardInfo records into
        /// m_ConfigDataGuildActionAdditionRewardInfoData by ID.
        /// </summary>
        void DeserializFunc4ConfigDataGuildActionAdditionRewardInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            //auto generated code begin
            if (null != __Hotfix_DeserializFunc4ConfigDataGuildActionAdditionRewardInfo)
            {
                __Hotfix_DeserializFunc4ConfigDataGuildActionAdditionRewardInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
                return;
            }
            //auto generated code end

            var ms = new MemoryStream(asset.GetBytes());
            try
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && UnityEngine.Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildActionAdditionRewardInfo).FullName);
                }

                var list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildActionAdditionRewardInfo>), extTypeInfo) as List<ConfigDataGuildActionAdditionRewardInfo>;
                foreach (var item in list)
                {
                    m_ConfigDataGuildActionAdditionRewardInfoData.Add(item.ID, item);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildActionAdditionRewardInfo");
            }
            finally
            {
                ms?.Dispose();
            }
        }
        /// <summary>
        /// Reads ConfigDataGuildActionAdditionRewardListInfo records into
        /// m_ConfigDataGuildActionAdditionRewardListInfoData by ID. The name is close to the method
        /// above but the record type and map are different, so check which one a change belongs to.
        /// </summary>
        void DeserializFunc4ConfigDataGuildActionAdditionRewardListInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            //auto generated code begin
            if (null != __Hotfix_DeserializFunc4ConfigDataGuildActionAdditionRewardListInfo)
            {
                __Hotfix_DeserializFunc4ConfigDataGuildActionAdditionRewardListInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
                return;
            }
            //auto generated code end

            var ms = new MemoryStream(asset.GetBytes());
            try
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && UnityEngine.Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildActionAdditionRewardListInfo).FullName);
                }

                var list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildActionAdditionRewardListInfo>), extTypeInfo) as List<ConfigDataGuildActionAdditionRewardListInfo>;
                foreach (var item in list)
                {
                    // Only the list-info map is written here; this method leaves the plain
                    // reward-info map untouched.
                    m_ConfigDataGuildActionAdditionRewardListInfoData.Add(item.ID, item);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildActionAdditionRewardListInfo");
            }
            finally
            {
                ms?.Dispose();
            }
        }
        /// <summary>
        /// Reads ConfigDataGuildActionInfo records into m_ConfigDataGuildActionInfoData by ID.
        /// </summary>
        void DeserializFunc4ConfigDataGuildActionInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            //auto generated code begin
            if (null != __Hotfix_DeserializFunc4ConfigDataGuildActionInfo)
            {
                __Hotfix_DeserializFunc4ConfigDataGuildActionInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
                return;
            }
            //auto generated code end

            var ms = new MemoryStream(asset.GetBytes());
            try
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && UnityEngine.Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildActionInfo).FullName);
                }

                var list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildActionInfo>), extTypeInfo) as List<ConfigDataGuildActionInfo>;
                foreach (var item in list)
                {
                    m_ConfigDataGuildActionInfoData.Add(item.ID, item);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildActionInfo");
            }
            finally
            {
                ms?.Dispose();
            }
        }
        /// <summary>
        /// Reads ConfigDataGuildAllianceLanguageTypeInfo records into
        /// m_ConfigDataGuildAllianceLanguageTypeInfoData by ID.
        /// </summary>
        void DeserializFunc4ConfigDataGuildAllianceLanguageTypeInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            //auto generated code begin
            if (null != __Hotfix_DeserializFunc4ConfigDataGuildAllianceLanguageTypeInfo)
            {
                __Hotfix_DeserializFunc4ConfigDataGuildAllianceLanguageTypeInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
                return;
            }
            //auto generated code end

            var ms = new MemoryStream(asset.GetBytes());
            try
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && UnityEngine.Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildAllianceLanguageTypeInfo).FullName);
                }

                var list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildAllianceLanguageTypeInfo>), extTypeInfo) as List<ConfigDataGuildAllianceLanguageTypeInfo>;
                foreach (var item in list)
                {
                    m_ConfigDataGuildAllianceLanguageTypeInfoData.Add(item.ID, item);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildAllianceLanguageTypeInfo");
            }
            finally
            {
                ms?.Dispose();
            }
        }
        /// <summary>
        /// Reads ConfigDataGuildBenefitsConfigInfo records into
        /// m_ConfigDataGuildBenefitsConfigInfoData by ID.
        /// </summary>
        void DeserializFunc4ConfigDataGuildBenefitsConfigInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            //auto generated code begin
            if (null != __Hotfix_DeserializFunc4ConfigDataGuildBenefitsConfigInfo)
            {
                __Hotfix_DeserializFunc4ConfigDataGuildBenefitsConfigInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
                return;
            }
            //auto generated code end

            var ms = new MemoryStream(asset.GetBytes());
            try
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && UnityEngine.Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildBenefitsConfigInfo).FullName);
                }

                var list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildBenefitsConfigInfo>), extTypeInfo) as List<ConfigDataGuildBenefitsConfigInfo>;
                foreach (var item in list)
                {
                    m_ConfigDataGuildBenefitsConfigInfoData.Add(item.ID, item);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildBenefitsConfigInfo");
            }
            finally
            {
                ms?.Dispose();
            }
        }
        /// <summary>
        /// Reads ConfigDataGuildBuildingInfo records into m_ConfigDataGuildBuildingInfoData by ID.
        /// </summary>
        void DeserializFunc4ConfigDataGuildBuildingInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            //auto generated code begin
            if (null != __Hotfix_DeserializFunc4ConfigDataGuildBuildingInfo)
            {
                __Hotfix_DeserializFunc4ConfigDataGuildBuildingInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
                return;
            }
            //auto generated code end

            var ms = new MemoryStream(asset.GetBytes());
            try
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && UnityEngine.Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildBuildingInfo).FullName);
                }

                var list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildBuildingInfo>), extTypeInfo) as List<ConfigDataGuildBuildingInfo>;
                foreach (var item in list)
                {
                    m_ConfigDataGuildBuildingInfoData.Add(item.ID, item);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildBuildingInfo");
            }
            finally
            {
                ms?.Dispose();
            }
        }
        /// <summary>
        /// Reads ConfigDataGuildBuildingLevelDetailInfo records into
        /// m_ConfigDataGuildBuildingLevelDetailInfoData. The key is item.ID alone, so level-detail
        /// records end up flat in one map rather than grouped by building.
        /// </summary>
        void DeserializFunc4ConfigDataGuildBuildingLevelDetailInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            //auto generated code begin
            if (null != __Hotfix_DeserializFunc4ConfigDataGuildBuildingLevelDetailInfo)
            {
                __Hotfix_DeserializFunc4ConfigDataGuildBuildingLevelDetailInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
                return;
            }
            //auto generated code end

            var ms = new MemoryStream(asset.GetBytes());
            try
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && UnityEngine.Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildBuildingLevelDetailInfo).FullName);
                }

                var list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildBuildingLevelDetailInfo>), extTypeInfo) as List<ConfigDataGuildBuildingLevelDetailInfo>;
                foreach (var item in list)
                {
                    m_ConfigDataGuildBuildingLevelDetailInfoData.Add(item.ID, item);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildBuildingLevelDetailInfo");
            }
            finally
            {
                ms?.Dispose();
            }
        }
        /// <summary>
        /// Reads ConfigDataGuildCurrencyLogTypeInfo records into
        /// m_ConfigDataGuildCurrencyLogTypeInfoData by ID.
        /// </summary>
        void DeserializFunc4ConfigDataGuildCurrencyLogTypeInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            //auto generated code begin
            if (null != __Hotfix_DeserializFunc4ConfigDataGuildCurrencyLogTypeInfo)
            {
                __Hotfix_DeserializFunc4ConfigDataGuildCurrencyLogTypeInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
                return;
            }
            //auto generated code end

            var ms = new MemoryStream(asset.GetBytes());
            try
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && UnityEngine.Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildCurrencyLogTypeInfo).FullName);
                }

                var list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildCurrencyLogTypeInfo>), extTypeInfo) as List<ConfigDataGuildCurrencyLogTypeInfo>;
                foreach (var item in list)
                {
                    m_ConfigDataGuildCurrencyLogTypeInfoData.Add(item.ID, item);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildCurrencyLogTypeInfo");
            }
            finally
            {
                ms?.Dispose();
            }
        }
        /// <summary>
        /// Reads ConfigDataGuildEvaluateScoreInfo records into
        /// m_ConfigDataGuildEvaluateScoreInfoData by ID. It is the last of this file's
        /// deserializers and follows the same delegate check, stream, lookup, add and log steps.
        /// </summary>
        void DeserializFunc4ConfigDataGuildEvaluateScoreInfo(EllaLio.ZendaNex.Runtime.Resource.BytesScriptableObjectMD5 asset, bool inThreading)
        {
            //auto generated code begin
            if (null != __Hotfix_DeserializFunc4ConfigDataGuildEvaluateScoreInfo)
            {
                __Hotfix_DeserializFunc4ConfigDataGuildEvaluateScoreInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
                return;
            }
            //auto generated code end

            var ms = new MemoryStream(asset.GetBytes());
            try
            {
                IProtobufExtensionTypeInfo extTypeInfo = null;
                if (!inThreading && UnityEngine.Application.isPlaying)
                {
                    extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataGuildEvaluateScoreInfo).FullName);
                }

                // As in the other methods, a null from this cast is not checked before the loop,
                // so it surfaces as an exception from the foreach.
                var list = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataGuildEvaluateScoreInfo>), extTypeInfo) as List<ConfigDataGuildEvaluateScoreInfo>;
                foreach (var item in list)
                {
                    m_ConfigDataGuildEvaluateScoreInfoData.Add(item.ID, item);
                }
                UnityEngine.Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataGuildEvaluateScoreInfo");
            }
            finally
            {
                // Releases the stream even when a duplicate or failing Add has cut the loop short.
                // The map keeps whatever was added before the failure.
                ms?.Dispose();
            }
        }
    }
}
