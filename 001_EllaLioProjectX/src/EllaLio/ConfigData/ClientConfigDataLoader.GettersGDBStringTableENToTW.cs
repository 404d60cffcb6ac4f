/*
 * Gives int-keyed access to two lazily loaded config tables, ConfigDataGDBST_EN and
 * ConfigDataGDBST_TW. A key is first mapped to an asset name. Readiness checks look at that
 * asset's load state, while GetConfigDataGDBST_TW loads the asset and then reads the row from
 * m_ConfigDataGDBST_TWData. Each public method first checks its static delegate field, and when
 * that field is set it returns the delegate's result and skips its own body. The clear methods
 * empty only the in-memory dictionaries.
 */
using EllaLio.ZendaNex.Runtime.ConfigData;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// Each field is paired with the public method of the same suffix; while it is null, that
        /// method runs its own code.
        /// </summary>
        private static IL.DelegateBridge __Hotfix_ClearConfigDataGDBST_EN;
        private static IL.DelegateBridge __Hotfix_ClearConfigDataGDBST_TW;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGDBST_TW;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGDBST_TWEx;
        private static IL.DelegateBridge __Hotfix_GetConfigDataGDBST_TW;
        private static IL.DelegateBridge __Hotfix_IsConfigDataGDBST_ENReady;
        private static IL.DelegateBridge __Hotfix_IsConfigDataGDBST_TWReady;
        public bool IsConfigDataGDBST_ENReady(int key)
        {
            if (__Hotfix_IsConfigDataGDBST_ENReady != null)
                return __Hotfix_IsConfigDataGDBST_ENReady.__Gen_Delegate_Imp158(this, key);
            // A null or empty name means the key maps to no asset, so the table cannot be ready
            // for it.
            string configAssetName = GetLazyLoadConfigAssetNameByKey("ConfigDataGDBST_EN", key);
            if (string.IsNullOrEmpty(configAssetName))
                return false;
            var configAssetInfo = GetLazyLoadConfigAssetInfo("ConfigDataGDBST_EN", configAssetName);
            if (configAssetInfo == null)
                return false;
            // Only the Loaded state counts, and this check never starts a load.
            if (configAssetInfo.m_state == LazyLoadConfigAsssetState.Loaded)
                return true;
            return false;
        }

        public void ClearConfigDataGDBST_EN()
        {
            if (__Hotfix_ClearConfigDataGDBST_EN != null)
            {
                __Hotfix_ClearConfigDataGDBST_EN.__Gen_Delegate_Imp1(this);
                return;
            }
            // This empties the row dictionary but does not change the asset state that
            // IsConfigDataGDBST_ENReady reads.
            m_ConfigDataGDBST_ENData.Clear();
        }

        public ConfigDataGDBST_TW GetConfigDataGDBST_TW(int key)
        {
            if (__Hotfix_GetConfigDataGDBST_TW != null)
                return __Hotfix_GetConfigDataGDBST_TW.__Gen_Delegate_Imp957(this, key);
            string configAssetName = GetLazyLoadConfigAssetNameByKey("ConfigDataGDBST_TW", key);
            if (string.IsNullOrEmpty(configAssetName))
            {
                // An unmapped key is logged and yields null, so callers must handle null.
                Debug.LogError(string.Format("GetConfigDataGDBST_TW error: ConfigDataGDBST_TW has not data with key:{0}", key));
                return null;
            }
            // The dictionary lookup below depends on this load placing the asset's rows into
            // m_ConfigDataGDBST_TWData.
            bool ret = LoadLazyLoadConfigDataAsset("ConfigDataGDBST_TW", configAssetName);
            if (ret)
            {
                ConfigDataGDBST_TW configData;
                if (m_ConfigDataGDBST_TWData.TryGetValue(key, out configData))
                {
                    return configData;
                }
            }
            // This is reached both when the load fails and when it succeeds but the key is not in
            // the dictionary, and both cases log the same message.
            Debug.LogError(string.Format("GetConfigDataGDBST_TW error:  LoadLazyLoadConfigDataAsset with configAssetName:{0} failed", configAssetName));
            return null;
        }

        public Dictionary<int, ConfigDataGDBST_TW> GetAllConfigDataGDBST_TW()
        {
            if (__Hotfix_GetAllConfigDataGDBST_TW != null)
                return __Hotfix_GetAllConfigDataGDBST_TW.__Gen_Delegate_Imp958(this);
            // The field itself is returned rather than a copy, so callers see later loads and
            // clears.
            return m_ConfigDataGDBST_TWData;
        }

        public IEnumerable GetAllConfigDataGDBST_TWEx()
        {
            if (null != __Hotfix_GetAllConfigDataGDBST_TWEx)
                return __Hotfix_GetAllConfigDataGDBST_TWEx.__Gen_Delegate_Imp346(this);
            // The iterator is deferred, so the dictionary is read only as the caller enumerates,
            // and changing it mid-enumeration makes the Dictionary enumerator throw.
            return EnumerateConfigDataGDBST_TW();
        }

        private IEnumerable EnumerateConfigDataGDBST_TW()
        {
            foreach (var item in m_ConfigDataGDBST_TWData)
            {
                // Only values are yielded, typed as object through the non-generic IEnumerable.
                yield return item.Value;
            }
        }

        public bool IsConfigDataGDBST_TWReady(int key)
        {
            if (__Hotfix_IsConfigDataGDBST_TWReady != null)
                return __Hotfix_IsConfigDataGDBST_TWReady.__Gen_Delegate_Imp158(this, key);
            string configAssetName = GetLazyLoadConfigAssetNameByKey("ConfigDataGDBST_TW", key);
            if (string.IsNullOrEmpty(configAssetName))
                return false;
            var configAssetInfo = GetLazyLoadConfigAssetInfo("ConfigDataGDBST_TW", configAssetName);
            if (configAssetInfo == null)
                return false;
            if (configAssetInfo.m_state == LazyLoadConfigAsssetState.Loaded)
                return true;
            return false;
        }

        public void ClearConfigDataGDBST_TW()
        {
            if (__Hotfix_ClearConfigDataGDBST_TW != null)
            {
                __Hotfix_ClearConfigDataGDBST_TW.__Gen_Delegate_Imp1(this);
                return;
            }
            // As with the EN table, only the dictionary is emptied.
            m_ConfigDataGDBST_TWData.Clear();
        }
    }
}
