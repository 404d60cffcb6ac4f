/*
 * Exposes the rows of fifteen int-keyed configuration tables, from the rare-wormhole active table
 * through the security-level table, as lazily produced sequences of object. Each method is an
 * iterator over one Dictionary<int, T> field of the loader. It walks the dictionary with its
 * struct enumerator and yields only the values, so callers get no keys and see each row as an
 * untyped object. Nothing is read until the caller starts enumerating, so a table must be filled
 * before the first MoveNext, not before the method call.
 */
namespace EllaLio.ConfigData
{
    using System.Collections;
    using System.Collections.Generic;
    using EllaLio.ZendaNex.Runtime.ConfigData;
    
    public partial class ClientConfigDataLoader : global::EllaLio.ZendaNex.Runtime.ConfigData.ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// Because of yield return, calling this only builds an iterator; the table field is read
        /// at the first MoveNext, so whatever the field holds at that moment is what gets walked.
        /// </summary>
        public IEnumerable<object> GetAllConfigDataRareWormholeActiveInfoDesc() {
            // The enumerator lives in the iterator's state between yields, so it stays positioned
            // on the current entry while the caller's loop body runs.
            System.Collections.Generic.Dictionary<int, ConfigDataRareWormholeActiveInfo>.Enumerator enumerator = mConfigDataRareWormholeActiveInfoTable.GetEnumerator();
            try {
                // The comparison with false is just MoveNext() returning true; on an empty table
                // the loop body never runs and the sequence is empty rather than null.
                while ((enumerator.MoveNext() != false)) {
                    System.Collections.Generic.KeyValuePair<int, ConfigDataRareWormholeActiveInfo> kvp = enumerator.Current;
                    // For example, a table holding keys 3 and 7 yields two objects, the rows
                    // stored under 3 and 7, and neither key is passed on.
                    yield return kvp.Value;
                }
            }
            finally {
                // Runs when the loop ends, or when a caller that breaks out of foreach disposes
                // the iterator; a caller that stops calling MoveNext without disposing leaves this
                // unrun.
                enumerator.Dispose();
            }
        }
        
        /// <summary>
        /// Rows come out in the Dictionary's enumeration order, which is not sorted by key; a
        /// caller that needs id order has to sort them itself.
        /// </summary>
        public IEnumerable<object> GetAllConfigDataRareWormholePoolInfoDesc() {
            System.Collections.Generic.Dictionary<int, ConfigDataRareWormholePoolInfo>.Enumerator enumerator = mConfigDataRareWormholePoolInfoTable.GetEnumerator();
            try {
                // Adding a key to this table while the sequence is being walked makes the
                // Dictionary enumerator throw InvalidOperationException on the next MoveNext.
                while ((enumerator.MoveNext() != false)) {
                    System.Collections.Generic.KeyValuePair<int, ConfigDataRareWormholePoolInfo> kvp = enumerator.Current;
                    yield return kvp.Value;
                }
            }
            finally {
                enumerator.Dispose();
            }
        }
        
        /// <summary>
        /// Enumerating the returned sequence a second time starts a fresh walk over the table's
        /// current contents instead of replaying the first pass.
        /// </summary>
        public IEnumerable<object> GetAllConfigDataRechargeItemInfoDesc() {
            System.Collections.Generic.Dictionary<int, ConfigDataRechargeItemInfo>.Enumerator enumerator = mConfigDataRechargeItemInfoTable.GetEnumerator();
            try {
                while ((enumerator.MoveNext() != false)) {
                    System.Collections.Generic.KeyValuePair<int, ConfigDataRechargeItemInfo> kvp = enumerator.Current;
                    // The row is handed out as object, so callers cast it back to
                    // ConfigDataRechargeItemInfo; a wrong cast fails at the caller, not here.
                    yield return kvp.Value;
                }
            }
            finally {
                enumerator.Dispose();
            }
        }
        
        /// <summary>
        /// A table with zero rows gives a sequence that ends at once, so callers can enumerate it
        /// without a null check.
        /// </summary>
        public IEnumerable<object> GetAllConfigDataRechargeRewardItemDescDesc() {
            System.Collections.Generic.Dictionary<int, ConfigDataRechargeRewardItemDesc>.Enumerator enumerator = mConfigDataRechargeRewardItemDescTable.GetEnumerator();
            try {
                while ((enumerator.MoveNext() != false)) {
                    System.Collections.Generic.KeyValuePair<int, ConfigDataRechargeRewardItemDesc> kvp = enumerator.Current;
                    // Execution pauses here and resumes on the caller's next MoveNext, so reading
                    // the table is spread across the caller's loop.
                    yield return kvp.Value;
                }
            }
            finally {
                enumerator.Dispose();
            }
        }
        
        /// <summary>
        /// Walks mConfigDataResourceShopItemCategoryInfoTable in the same way and yields its values
        /// one by one.
        /// </summary>
        public IEnumerable<object> GetAllConfigDataResourceShopItemCategoryInfoDesc() {
            System.Collections.Generic.Dictionary<int, ConfigDataResourceShopItemCategoryInfo>.Enumerator enumerator = mConfigDataResourceShopItemCategoryInfoTable.GetEnumerator();
            try {
                while ((enumerator.MoveNext() != false)) {
                    System.Collections.Generic.KeyValuePair<int, ConfigDataResourceShopItemCategoryInfo> kvp = enumerator.Current;
                    yield return kvp.Value;
                }
            }
            finally {
                enumerator.Dispose();
            }
        }
        
        /// <summary>
        /// Yields each ConfigDataSailReportEventSetting held in its table; the keys are dropped as
        /// in the methods above.
        /// </summary>
        public IEnumerable<object> GetAllConfigDataSailReportEventSettingDesc() {
            System.Collections.Generic.Dictionary<int, ConfigDataSailReportEventSetting>.Enumerator enumerator = mConfigDataSailReportEventSettingTable.GetEnumerator();
            try {
                while ((enumerator.MoveNext() != false)) {
                    System.Collections.Generic.KeyValuePair<int, ConfigDataSailReportEventSetting> kvp = enumerator.Current;
                    yield return kvp.Value;
                }
            }
            finally {
                enumerator.Dispose();
            }
        }
        
        /// <summary>
        /// Yields the animation clip rows of mConfigDataSceneCameraAnimationClipInfoTable, read at
        /// the first MoveNext, not at this call.
        /// </summary>
        public IEnumerable<object> GetAllConfigDataSceneCameraAnimationClipInfoDesc() {
            System.Collections.Generic.Dictionary<int, ConfigDataSceneCameraAnimationClipInfo>.Enumerator enumerator = mConfigDataSceneCameraAnimationClipInfoTable.GetEnumerator();
            try {
                while ((enumerator.MoveNext() != false)) {
                    System.Collections.Generic.KeyValuePair<int, ConfigDataSceneCameraAnimationClipInfo> kvp = enumerator.Current;
                    yield return kvp.Value;
                }
            }
            finally {
                enumerator.Dispose();
            }
        }
        
        /// <summary>
        /// Yields each ConfigDataSceneDropGroupInfo row in dictionary order; an empty table gives
        /// an empty sequence.
        /// </summary>
        public IEnumerable<object> GetAllConfigDataSceneDropGroupInfoDesc() {
            System.Collections.Generic.Dictionary<int, ConfigDataSceneDropGroupInfo>.Enumerator enumerator = mConfigDataSceneDropGroupInfoTable.GetEnumerator();
            try {
                while ((enumerator.MoveNext() != false)) {
                    System.Collections.Generic.KeyValuePair<int, ConfigDataSceneDropGroupInfo> kvp = enumerator.Current;
                    yield return kvp.Value;
                }
            }
            finally {
                enumerator.Dispose();
            }
        }
        
        /// <summary>
        /// Yields the values of mConfigDataSceneInfoTable; the field is read at the first MoveNext,
        /// not at this call.
        /// </summary>
        public IEnumerable<object> GetAllConfigDataSceneInfoDesc() {
            System.Collections.Generic.Dictionary<int, ConfigDataSceneInfo>.Enumerator enumerator = mConfigDataSceneInfoTable.GetEnumerator();
            try {
                while ((enumerator.MoveNext() != false)) {
                    System.Collections.Generic.KeyValuePair<int, ConfigDataSceneInfo> kvp = enumerator.Current;
                    yield return kvp.Value;
                }
            }
            finally {
                enumerator.Dispose();
            }
        }
        
        /// <summary>
        /// Yields each ConfigDataSceneResInfo row as object; callers cast it back to the row type.
        /// </summary>
        public IEnumerable<object> GetAllConfigDataSceneResInfoDesc() {
            System.Collections.Generic.Dictionary<int, ConfigDataSceneResInfo>.Enumerator enumerator = mConfigDataSceneResInfoTable.GetEnumerator();
            try {
                while ((enumerator.MoveNext() != false)) {
                    System.Collections.Generic.KeyValuePair<int, ConfigDataSceneResInfo> kvp = enumerator.Current;
                    yield return kvp.Value;
                }
            }
            finally {
                enumerator.Dispose();
            }
        }
        
        /// <summary>
        /// Yields the rows of mConfigDataSceneScreenEffectInfoTable; adding keys to that table
        /// during the walk ends it with an exception.
        /// </summary>
        public IEnumerable<object> GetAllConfigDataSceneScreenEffectInfoDesc() {
            System.Collections.Generic.Dictionary<int, ConfigDataSceneScreenEffectInfo>.Enumerator enumerator = mConfigDataSceneScreenEffectInfoTable.GetEnumerator();
            try {
                while ((enumerator.MoveNext() != false)) {
                    System.Collections.Generic.KeyValuePair<int, ConfigDataSceneScreenEffectInfo> kvp = enumerator.Current;
                    yield return kvp.Value;
                }
            }
            finally {
                enumerator.Dispose();
            }
        }
        
        /// <summary>
        /// Yields each ConfigDataSceneScriptParamInfo row, with the same lazy start as the methods
        /// above.
        /// </summary>
        public IEnumerable<object> GetAllConfigDataSceneScriptParamInfoDesc() {
            System.Collections.Generic.Dictionary<int, ConfigDataSceneScriptParamInfo>.Enumerator enumerator = mConfigDataSceneScriptParamInfoTable.GetEnumerator();
            try {
                while ((enumerator.MoveNext() != false)) {
                    System.Collections.Generic.KeyValuePair<int, ConfigDataSceneScriptParamInfo> kvp = enumerator.Current;
                    yield return kvp.Value;
                }
            }
            finally {
                enumerator.Dispose();
            }
        }
        
        /// <summary>
        /// Yields the values of mConfigDataSceneTypeInfoTable without their int keys.
        /// </summary>
        public IEnumerable<object> GetAllConfigDataSceneTypeInfoDesc() {
            System.Collections.Generic.Dictionary<int, ConfigDataSceneTypeInfo>.Enumerator enumerator = mConfigDataSceneTypeInfoTable.GetEnumerator();
            try {
                while ((enumerator.MoveNext() != false)) {
                    System.Collections.Generic.KeyValuePair<int, ConfigDataSceneTypeInfo> kvp = enumerator.Current;
                    yield return kvp.Value;
                }
            }
            finally {
                enumerator.Dispose();
            }
        }
        
        /// <summary>
        /// Yields each ConfigDataSceneWeaponAmmoReloadInfo row; the enumerator is disposed in
        /// finally.
        /// </summary>
        public IEnumerable<object> GetAllConfigDataSceneWeaponAmmoReloadInfoDesc() {
            System.Collections.Generic.Dictionary<int, ConfigDataSceneWeaponAmmoReloadInfo>.Enumerator enumerator = mConfigDataSceneWeaponAmmoReloadInfoTable.GetEnumerator();
            try {
                while ((enumerator.MoveNext() != false)) {
                    System.Collections.Generic.KeyValuePair<int, ConfigDataSceneWeaponAmmoReloadInfo> kvp = enumerator.Current;
                    yield return kvp.Value;
                }
            }
            finally {
                enumerator.Dispose();
            }
        }
        
        /// <summary>
        /// Yields the rows of mConfigDataSecurityLevelInfoTable in the Dictionary's enumeration
        /// order, not sorted by key.
        /// </summary>
        public IEnumerable<object> GetAllConfigDataSecurityLevelInfoDesc() {
            System.Collections.Generic.Dictionary<int, ConfigDataSecurityLevelInfo>.Enumerator enumerator = mConfigDataSecurityLevelInfoTable.GetEnumerator();
            try {
                while ((enumerator.MoveNext() != false)) {
                    System.Collections.Generic.KeyValuePair<int, ConfigDataSecurityLevelInfo> kvp = enumerator.Current;
                    yield return kvp.Value;
                }
            }
            finally {
                // Disposing here matters when a caller stops early, for example by taking only the
                // first row and then leaving its foreach.
                enumerator.Dispose();
            }
        }
    }
}
