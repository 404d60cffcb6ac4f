/*
 * Serves reads of guild configuration tables that the loader holds as int-keyed dictionaries, such
 * as m_ConfigDataGuildJobInfoData. Most tables get three accessors over one dictionary: a
 * single-key lookup that returns the entry or null, a getter that returns the dictionary object
 * itself, and an Ex getter that returns a new enumerable object bound to this loader. Each
 * accessor first checks its own static __Hotfix_ field. When that field is set, the accessor
 * returns the delegate call's result and never reads the dictionary. No method here fills or
 * changes a table, so the dictionaries must already hold their entries before these accessors
 * return anything but null or empty results.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// Bridge fields for the GetAll and GetAll...Ex accessors, one per method. They are static,
        /// so a field set here redirects that accessor on every loader instance at once. A null
        /// field lets the method run its own body.
        /// </summary>
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildBuildingInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildBuildingInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildBuildingLevelDetailInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildBuildingLevelDetailInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildCurrencyLogTypeInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildCurrencyLogTypeInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildEvaluateScoreInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildEvaluateScoreInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildFlagShipOptLogInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildFlagShipOptLogInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildIconBGColorList;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildIconBGColorListEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildIconBGList;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildIconBGListEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildIconPaintingColorList;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildIconPaintingColorListEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildIconPaintingList;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildIconPaintingListEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildJobInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildJobInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildMineralExtraInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildMineralExtraInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildMiningAreaLevelDetailInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildMiningAreaLevelDetailInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildMomentsSubType;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildMomentsSubTypeEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildMomentsTypeInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildMomentsTypeInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildPermissionInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildPermissionInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildProduceCategoryInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildProduceCategoryInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildProduceTempleteInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildProduceTempleteInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildProduceTypeInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildProduceTypeInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildPropertiesInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildPropertiesInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildSentryTargetTrackingLevelInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildSentryTargetTrackingLevelInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildSentryTrackingSceneQuantity;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildSentryTrackingSceneQuantityEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildTradeItemInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildTradeItemInfoEx;
        /// <summary>
        /// Bridge fields for the single-key lookups, again one per method and shared by all
        /// instances. The list ends with the trade-port level lookup, which is the only table in
        /// this file reached through a lookup alone.
        /// </summary>
        private static IL.DelegateBridge __Hotfix_GetConfigDataGuildBuildingInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataGuildBuildingLevelDetailInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataGuildCurrencyLogTypeInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataGuildEvaluateScoreInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataGuildFlagShipOptLogInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataGuildIconBGColorList;
        private static IL.DelegateBridge __Hotfix_GetConfigDataGuildIconBGList;
        private static IL.DelegateBridge __Hotfix_GetConfigDataGuildIconPaintingColorList;
        private static IL.DelegateBridge __Hotfix_GetConfigDataGuildIconPaintingList;
        private static IL.DelegateBridge __Hotfix_GetConfigDataGuildJobInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataGuildMineralExtraInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataGuildMiningAreaLevelDetailInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataGuildMomentsSubType;
        private static IL.DelegateBridge __Hotfix_GetConfigDataGuildMomentsTypeInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataGuildPermissionInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataGuildProduceCategoryInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataGuildProduceTempleteInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataGuildProduceTypeInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataGuildPropertiesInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataGuildSentryTargetTrackingLevelInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataGuildSentryTrackingSceneQuantity;
        private static IL.DelegateBridge __Hotfix_GetConfigDataGuildTradeItemInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataGuildTradePortLevelDetailInfo;
        /// <summary>
        /// Looks up one building entry by int key. Any int is accepted, including zero and
        /// negatives. The result depends only on whether m_ConfigDataGuildBuildingInfoData holds
        /// that key, and since dictionary keys are unique a key maps to at most one entry.
        /// </summary>
        public ConfigDataGuildBuildingInfo GetConfigDataGuildBuildingInfo(int key)
        {
            // The bridge check runs before any dictionary read, so a set field fully replaces the
            // lookup. Its __Gen_Delegate_Imp563 result is returned as is, even when it is null or
            // an entry the dictionary does not hold.
            if (__Hotfix_GetConfigDataGuildBuildingInfo != null)
                return __Hotfix_GetConfigDataGuildBuildingInfo.__Gen_Delegate_Imp563(this, key);
            // TryGetValue assigns the out variable on both paths and writes null on a miss, so
            // this initial null is overwritten before it is ever read.
            ConfigDataGuildBuildingInfo configDataGuildBuildingInfo = null;
            // TryGetValue does a single hash lookup and never throws on an absent key. The indexer
            // would raise KeyNotFoundException instead.
            if (m_ConfigDataGuildBuildingInfoData.TryGetValue(key, out configDataGuildBuildingInfo))
            {
                // A present key returns the stored reference itself. If the table maps a key to
                // null, the caller gets null exactly as on a miss and cannot tell the two cases
                // apart.
                return configDataGuildBuildingInfo;
            }
            else
            {
                // Example: with keys 1 and 2 loaded, a call with key 3 ends here and returns null,
                // so callers must null-check the result before using it.
                return null;
            }
        }

        /// <summary>
        /// Returns the whole building table, keyed the same way GetConfigDataGuildBuildingInfo
        /// reads it.
        /// </summary>
        public Dictionary<int, ConfigDataGuildBuildingInfo> GetAllConfigDataGuildBuildingInfo()
        {
            // When set, the bridge's __Gen_Delegate_Imp564 result stands in for the table. It need
            // not be the same object that the single-key lookup reads.
            if (__Hotfix_GetAllConfigDataGuildBuildingInfo != null)
                return __Hotfix_GetAllConfigDataGuildBuildingInfo.__Gen_Delegate_Imp564(this);
            // The loader's own dictionary is returned, not a copy. Adding, removing or replacing
            // entries through it changes what later lookups on this loader return. Enumerating it
            // while it is being modified throws InvalidOperationException.
            return m_ConfigDataGuildBuildingInfoData;
        }

        /// <summary>
        /// DebuggerHidden stops the debugger from stepping into or breaking inside this method. The
        /// method returns a non-generic IEnumerable, so each item arrives typed as object and the
        /// caller must cast it.
        /// </summary>
        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildBuildingInfoEx()
        {
            // Every Ex bridge in this file makes the same __Gen_Delegate_Imp346 call. Because
            // these methods take no key, only the loader is passed.
            if (__Hotfix_GetAllConfigDataGuildBuildingInfoEx != null)
                return __Hotfix_GetAllConfigDataGuildBuildingInfoEx.__Gen_Delegate_Imp346(this);
            // A new enumerable object is built on every call, so two callers never share one. No
            // table is read here; what the object yields is decided by its own code when it is
            // enumerated.
            ClientConfigDataLoader.GuildBuildingInfoEnumerable enumerable = new ClientConfigDataLoader.GuildBuildingInfoEnumerable();
            // Owner is the only link to this loader that the returned object receives, and it is
            // set before the object leaves the method.
            enumerable.Owner = this;
            // Every Ex method in this file gives its enumerable this same starting State of -2
            // before returning it.
            enumerable.State = -2;
            return enumerable;
        }

        /// <summary>
        /// Looks up building level detail entries by int key. The table is separate from the
        /// building table, so a key that is valid in one says nothing about the other.
        /// </summary>
        public ConfigDataGuildBuildingLevelDetailInfo GetConfigDataGuildBuildingLevelDetailInfo(int key)
        {
            // When the bridge is set, its __Gen_Delegate_Imp565 result is returned and the level
            // table is skipped.
            if (__Hotfix_GetConfigDataGuildBuildingLevelDetailInfo != null)
                return __Hotfix_GetConfigDataGuildBuildingLevelDetailInfo.__Gen_Delegate_Imp565(this, key);
            ConfigDataGuildBuildingLevelDetailInfo configDataGuildBuildingLevelDetailInfo = null;
            // On a miss the out variable stays null and control goes to the else branch.
            if (m_ConfigDataGuildBuildingLevelDetailInfoData.TryGetValue(key, out configDataGuildBuildingLevelDetailInfo))
            {
                return configDataGuildBuildingLevelDetailInfo;
            }
            else
            {
                // Example: key 0 with no entry returns null. Zero gets no special treatment and is
                // handled like any other int.
                return null;
            }
        }

        /// <summary>
        /// Returns the level detail table typed as a Dictionary, so callers can use Count and
        /// ContainsKey or iterate key-value pairs directly.
        /// </summary>
        public Dictionary<int, ConfigDataGuildBuildingLevelDetailInfo> GetAllConfigDataGuildBuildingLevelDetailInfo()
        {
            if (__Hotfix_GetAllConfigDataGuildBuildingLevelDetailInfo != null)
                return __Hotfix_GetAllConfigDataGuildBuildingLevelDetailInfo.__Gen_Delegate_Imp566(this);
            // This is the same reference the lookup above reads. Changes made through it are seen
            // by every later GetConfigDataGuildBuildingLevelDetailInfo call.
            return m_ConfigDataGuildBuildingLevelDetailInfoData;
        }

        /// <summary>
        /// Returns a separate enumerable for the level table. Unlike the Dictionary getter, its
        /// items arrive as object.
        /// </summary>
        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildBuildingLevelDetailInfoEx()
        {
            if (__Hotfix_GetAllConfigDataGuildBuildingLevelDetailInfoEx != null)
                return __Hotfix_GetAllConfigDataGuildBuildingLevelDetailInfoEx.__Gen_Delegate_Imp346(this);
            // Each Ex method builds its own nested enumerable type, here
            // GuildBuildingLevelDetailInfoEnumerable. The type built decides which entries come
            // out.
            ClientConfigDataLoader.GuildBuildingLevelDetailInfoEnumerable enumerable = new ClientConfigDataLoader.GuildBuildingLevelDetailInfoEnumerable();
            enumerable.Owner = this;
            enumerable.State = -2;
            return enumerable;
        }

        /// <summary>
        /// Looks up currency log type entries by int key and returns the entry or null.
        /// </summary>
        public ConfigDataGuildCurrencyLogTypeInfo GetConfigDataGuildCurrencyLogTypeInfo(int key)
        {
            // When the bridge is set, its __Gen_Delegate_Imp567 result is returned in place of the
            // table read.
            if (__Hotfix_GetConfigDataGuildCurrencyLogTypeInfo != null)
                return __Hotfix_GetConfigDataGuildCurrencyLogTypeInfo.__Gen_Delegate_Imp567(this, key);
            ConfigDataGuildCurrencyLogTypeInfo configDataGuildCurrencyLogTypeInfo = null;
            // A single TryGetValue both tests for the key and fetches the entry, so no second
            // lookup is needed.
            if (m_ConfigDataGuildCurrencyLogTypeInfoData.TryGetValue(key, out configDataGuildCurrencyLogTypeInfo))
            {
                return configDataGuildCurrencyLogTypeInfo;
            }
            else
            {
                // A miss returns null instead of throwing, so this lookup can be used to probe
                // whether a key exists. The cost is a null check at every call site.
                return null;
            }
        }

        /// <summary>
        /// Returns the currency log type table as the loader holds it.
        /// </summary>
        public Dictionary<int, ConfigDataGuildCurrencyLogTypeInfo> GetAllConfigDataGuildCurrencyLogTypeInfo()
        {
            if (__Hotfix_GetAllConfigDataGuildCurrencyLogTypeInfo != null)
                return __Hotfix_GetAllConfigDataGuildCurrencyLogTypeInfo.__Gen_Delegate_Imp568(this);
            // The dictionary is shared with the lookup above, so a caller who clears it makes
            // every later lookup on this loader return null.
            return m_ConfigDataGuildCurrencyLogTypeInfoData;
        }

        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildCurrencyLogTypeInfoEx()
        {
            // The bridge takes precedence here as well. A non-null field means the enumerable
            // below is never built.
            if (__Hotfix_GetAllConfigDataGuildCurrencyLogTypeInfoEx != null)
                return __Hotfix_GetAllConfigDataGuildCurrencyLogTypeInfoEx.__Gen_Delegate_Imp346(this);
            // A fresh GuildCurrencyLogTypeInfoEnumerable is built per call, so enumerating one
            // result does not affect another.
            ClientConfigDataLoader.GuildCurrencyLogTypeInfoEnumerable enumerable = new ClientConfigDataLoader.GuildCurrencyLogTypeInfoEnumerable();
            enumerable.Owner = this;
            enumerable.State = -2;
            return enumerable;
        }

        /// <summary>
        /// Looks up guild evaluate score entries by int key.
        /// </summary>
        public ConfigDataGuildEvaluateScoreInfo GetConfigDataGuildEvaluateScoreInfo(int key)
        {
            // When the bridge is set, its __Gen_Delegate_Imp569 result is returned as is.
            if (__Hotfix_GetConfigDataGuildEvaluateScoreInfo != null)
                return __Hotfix_GetConfigDataGuildEvaluateScoreInfo.__Gen_Delegate_Imp569(this, key);
            ConfigDataGuildEvaluateScoreInfo configDataGuildEvaluateScoreInfo = null;
            // Example: if m_ConfigDataGuildEvaluateScoreInfoData holds keys 1 to 5, key 4 returns
            // the stored entry and key 6 falls through to null.
            if (m_ConfigDataGuildEvaluateScoreInfoData.TryGetValue(key, out configDataGuildEvaluateScoreInfo))
            {
                return configDataGuildEvaluateScoreInfo;
            }
            else
            {
                // Callers that index further into the result must handle this null first, or they
                // will hit a NullReferenceException.
                return null;
            }
        }

        /// <summary>
        /// Returns the evaluate score table, or the bridge's result when the bridge is set.
        /// </summary>
        public Dictionary<int, ConfigDataGuildEvaluateScoreInfo> GetAllConfigDataGuildEvaluateScoreInfo()
        {
            if (__Hotfix_GetAllConfigDataGuildEvaluateScoreInfo != null)
                return __Hotfix_GetAllConfigDataGuildEvaluateScoreInfo.__Gen_Delegate_Imp570(this);
            // The same object is returned on every call while no bridge is set, so two callers
            // hold the one shared table.
            return m_ConfigDataGuildEvaluateScoreInfoData;
        }

        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildEvaluateScoreInfoEx()
        {
            if (__Hotfix_GetAllConfigDataGuildEvaluateScoreInfoEx != null)
                return __Hotfix_GetAllConfigDataGuildEvaluateScoreInfoEx.__Gen_Delegate_Imp346(this);
            // The GuildEvaluateScoreInfoEnumerable is created here, given its owner and starting
            // state, then returned without being advanced.
            ClientConfigDataLoader.GuildEvaluateScoreInfoEnumerable enumerable = new ClientConfigDataLoader.GuildEvaluateScoreInfoEnumerable();
            enumerable.Owner = this;
            enumerable.State = -2;
            return enumerable;
        }

        /// <summary>
        /// Looks up flagship operation log entries by int key and returns the entry or null.
        /// </summary>
        public ConfigDataGuildFlagShipOptLogInfo GetConfigDataGuildFlagShipOptLogInfo(int key)
        {
            // When the bridge is set, its __Gen_Delegate_Imp571 result is returned.
            if (__Hotfix_GetConfigDataGuildFlagShipOptLogInfo != null)
                return __Hotfix_GetConfigDataGuildFlagShipOptLogInfo.__Gen_Delegate_Imp571(this, key);
            ConfigDataGuildFlagShipOptLogInfo configDataGuildFlagShipOptLogInfo = null;
            // The table is read only after the bridge check fails, so a set bridge leaves this
            // dictionary untouched.
            if (m_ConfigDataGuildFlagShipOptLogInfoData.TryGetValue(key, out configDataGuildFlagShipOptLogInfo))
            {
                return configDataGuildFlagShipOptLogInfo;
            }
            else
            {
                // An absent key yields null. There is no fallback entry or default row.
                return null;
            }
        }

        /// <summary>
        /// Returns the flagship operation log table directly.
        /// </summary>
        public Dictionary<int, ConfigDataGuildFlagShipOptLogInfo> GetAllConfigDataGuildFlagShipOptLogInfo()
        {
            if (__Hotfix_GetAllConfigDataGuildFlagShipOptLogInfo != null)
                return __Hotfix_GetAllConfigDataGuildFlagShipOptLogInfo.__Gen_Delegate_Imp572(this);
            // No copy is made, so a caller that iterates this dictionary sees the current contents
            // of the shared table.
            return m_ConfigDataGuildFlagShipOptLogInfoData;
        }

        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildFlagShipOptLogInfoEx()
        {
            if (__Hotfix_GetAllConfigDataGuildFlagShipOptLogInfoEx != null)
                return __Hotfix_GetAllConfigDataGuildFlagShipOptLogInfoEx.__Gen_Delegate_Imp346(this);
            // A new GuildFlagShipOptLogInfoEnumerable is built for each call and tied to this
            // loader through Owner.
            ClientConfigDataLoader.GuildFlagShipOptLogInfoEnumerable enumerable = new ClientConfigDataLoader.GuildFlagShipOptLogInfoEnumerable();
            enumerable.Owner = this;
            enumerable.State = -2;
            return enumerable;
        }

        /// <summary>
        /// Looks up guild icon background colour list entries by int key.
        /// </summary>
        public ConfigDataGuildIconBGColorList GetConfigDataGuildIconBGColorList(int key)
        {
            // When the bridge is set, its __Gen_Delegate_Imp573 result replaces the read of the
            // colour table.
            if (__Hotfix_GetConfigDataGuildIconBGColorList != null)
                return __Hotfix_GetConfigDataGuildIconBGColorList.__Gen_Delegate_Imp573(this, key);
            ConfigDataGuildIconBGColorList configDataGuildIconBGColorList = null;
            // The key is matched exactly. There is no range search or nearest-key fallback, so key
            // 7 does not find an entry stored under 6.
            if (m_ConfigDataGuildIconBGColorListData.TryGetValue(key, out configDataGuildIconBGColorList))
            {
                return configDataGuildIconBGColorList;
            }
            else
            {
                // A miss returns null.
                return null;
            }
        }

        /// <summary>
        /// Returns the icon background colour table as a Dictionary keyed by int.
        /// </summary>
        public Dictionary<int, ConfigDataGuildIconBGColorList> GetAllConfigDataGuildIconBGColorList()
        {
            if (__Hotfix_GetAllConfigDataGuildIconBGColorList != null)
                return __Hotfix_GetAllConfigDataGuildIconBGColorList.__Gen_Delegate_Imp574(this);
            // Shared reference: removing a key here makes GetConfigDataGuildIconBGColorList return
            // null for that key afterwards.
            return m_ConfigDataGuildIconBGColorListData;
        }

        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildIconBGColorListEx()
        {
            if (__Hotfix_GetAllConfigDataGuildIconBGColorListEx != null)
                return __Hotfix_GetAllConfigDataGuildIconBGColorListEx.__Gen_Delegate_Imp346(this);
            // The enumerable is built on demand. Calling this method costs one object allocation
            // and reads no entries.
            ClientConfigDataLoader.GuildIconBGColorListEnumerable enumerable = new ClientConfigDataLoader.GuildIconBGColorListEnumerable();
            enumerable.Owner = this;
            enumerable.State = -2;
            return enumerable;
        }

        /// <summary>
        /// Looks up guild icon background list entries by int key.
        /// </summary>
        public ConfigDataGuildIconBGList GetConfigDataGuildIconBGList(int key)
        {
            // When the bridge is set, its __Gen_Delegate_Imp575 result is returned.
            if (__Hotfix_GetConfigDataGuildIconBGList != null)
                return __Hotfix_GetConfigDataGuildIconBGList.__Gen_Delegate_Imp575(this, key);
            ConfigDataGuildIconBGList configDataGuildIconBGList = null;
            // This reads m_ConfigDataGuildIconBGListData, a different table from the background
            // colour table above even though the key type is the same.
            if (m_ConfigDataGuildIconBGListData.TryGetValue(key, out configDataGuildIconBGList))
            {
                return configDataGuildIconBGList;
            }
            else
            {
                // Example: a key present only in the colour table still returns null here.
                return null;
            }
        }

        /// <summary>
        /// Returns the icon background table.
        /// </summary>
        public Dictionary<int, ConfigDataGuildIconBGList> GetAllConfigDataGuildIconBGList()
        {
            if (__Hotfix_GetAllConfigDataGuildIconBGList != null)
                return __Hotfix_GetAllConfigDataGuildIconBGList.__Gen_Delegate_Imp576(this);
            // Returned as is, with the same sharing rules as the other table getters.
            return m_ConfigDataGuildIconBGListData;
        }

        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildIconBGListEx()
        {
            if (__Hotfix_GetAllConfigDataGuildIconBGListEx != null)
                return __Hotfix_GetAllConfigDataGuildIconBGListEx.__Gen_Delegate_Imp346(this);
            // GuildIconBGListEnumerable is the nested type paired with this table. The Owner and
            // State assignments below follow the same order as in the other Ex methods.
            ClientConfigDataLoader.GuildIconBGListEnumerable enumerable = new ClientConfigDataLoader.GuildIconBGListEnumerable();
            enumerable.Owner = this;
            enumerable.State = -2;
            return enumerable;
        }

        /// <summary>
        /// Looks up guild icon painting colour list entries by int key.
        /// </summary>
        public ConfigDataGuildIconPaintingColorList GetConfigDataGuildIconPaintingColorList(int key)
        {
            // When the bridge is set, its __Gen_Delegate_Imp577 result is returned without a table
            // read.
            if (__Hotfix_GetConfigDataGuildIconPaintingColorList != null)
                return __Hotfix_GetConfigDataGuildIconPaintingColorList.__Gen_Delegate_Imp577(this, key);
            ConfigDataGuildIconPaintingColorList configDataGuildIconPaintingColorList = null;
            // A hit returns the stored entry and a miss returns null. Nothing is cached beyond the
            // dictionary itself.
            if (m_ConfigDataGuildIconPaintingColorListData.TryGetValue(key, out configDataGuildIconPaintingColorList))
            {
                return configDataGuildIconPaintingColorList;
            }
            else
            {
                // A miss on this table returns null.
                return null;
            }
        }

        /// <summary>
        /// Returns the painting colour table, keyed as the lookup above expects.
        /// </summary>
        public Dictionary<int, ConfigDataGuildIconPaintingColorList> GetAllConfigDataGuildIconPaintingColorList()
        {
            if (__Hotfix_GetAllConfigDataGuildIconPaintingColorList != null)
                return __Hotfix_GetAllConfigDataGuildIconPaintingColorList.__Gen_Delegate_Imp578(this);
            // Callers get the live dictionary, not a snapshot, so they see any later change made
            // to it.
            return m_ConfigDataGuildIconPaintingColorListData;
        }

        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildIconPaintingColorListEx()
        {
            if (__Hotfix_GetAllConfigDataGuildIconPaintingColorListEx != null)
                return __Hotfix_GetAllConfigDataGuildIconPaintingColorListEx.__Gen_Delegate_Imp346(this);
            // Builds a new GuildIconPaintingColorListEnumerable bound to this loader.
            ClientConfigDataLoader.GuildIconPaintingColorListEnumerable enumerable = new ClientConfigDataLoader.GuildIconPaintingColorListEnumerable();
            enumerable.Owner = this;
            enumerable.State = -2;
            return enumerable;
        }

        /// <summary>
        /// Looks up guild icon painting list entries by int key.
        /// </summary>
        public ConfigDataGuildIconPaintingList GetConfigDataGuildIconPaintingList(int key)
        {
            // When the bridge is set, its __Gen_Delegate_Imp579 result is returned.
            if (__Hotfix_GetConfigDataGuildIconPaintingList != null)
                return __Hotfix_GetConfigDataGuildIconPaintingList.__Gen_Delegate_Imp579(this, key);
            ConfigDataGuildIconPaintingList configDataGuildIconPaintingList = null;
            // Reads m_ConfigDataGuildIconPaintingListData, which is separate from the painting
            // colour table.
            if (m_ConfigDataGuildIconPaintingListData.TryGetValue(key, out configDataGuildIconPaintingList))
            {
                return configDataGuildIconPaintingList;
            }
            else
            {
                // A key absent from the painting table returns null.
                return null;
            }
        }

        /// <summary>
        /// Returns the painting table.
        /// </summary>
        public Dictionary<int, ConfigDataGuildIconPaintingList> GetAllConfigDataGuildIconPaintingList()
        {
            if (__Hotfix_GetAllConfigDataGuildIconPaintingList != null)
                return __Hotfix_GetAllConfigDataGuildIconPaintingList.__Gen_Delegate_Imp580(this);
            // The shared dictionary instance is handed out unchanged.
            return m_ConfigDataGuildIconPaintingListData;
        }

        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildIconPaintingListEx()
        {
            if (__Hotfix_GetAllConfigDataGuildIconPaintingListEx != null)
                return __Hotfix_GetAllConfigDataGuildIconPaintingListEx.__Gen_Delegate_Imp346(this);
            // The painting enumerable is created per call. The caller decides when, and whether,
            // to enumerate it.
            ClientConfigDataLoader.GuildIconPaintingListEnumerable enumerable = new ClientConfigDataLoader.GuildIconPaintingListEnumerable();
            enumerable.Owner = this;
            enumerable.State = -2;
            return enumerable;
        }

        /// <summary>
        /// Looks up guild job entries by int key.
        /// </summary>
        public ConfigDataGuildJobInfo GetConfigDataGuildJobInfo(int key)
        {
            // When the bridge is set, its __Gen_Delegate_Imp581 result is returned in place of the
            // job table read.
            if (__Hotfix_GetConfigDataGuildJobInfo != null)
                return __Hotfix_GetConfigDataGuildJobInfo.__Gen_Delegate_Imp581(this, key);
            ConfigDataGuildJobInfo configDataGuildJobInfo = null;
            // Example: with keys 10, 20 and 30 loaded, key 20 returns the entry stored at 20 and
            // key 25 returns null.
            if (m_ConfigDataGuildJobInfoData.TryGetValue(key, out configDataGuildJobInfo))
            {
                return configDataGuildJobInfo;
            }
            else
            {
                // A missing job key gives null rather than an exception.
                return null;
            }
        }

        /// <summary>
        /// Returns the job table.
        /// </summary>
        public Dictionary<int, ConfigDataGuildJobInfo> GetAllConfigDataGuildJobInfo()
        {
            if (__Hotfix_GetAllConfigDataGuildJobInfo != null)
                return __Hotfix_GetAllConfigDataGuildJobInfo.__Gen_Delegate_Imp582(this);
            // Mutating this dictionary changes the results of GetConfigDataGuildJobInfo for every
            // caller of this loader.
            return m_ConfigDataGuildJobInfoData;
        }

        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildJobInfoEx()
        {
            if (__Hotfix_GetAllConfigDataGuildJobInfoEx != null)
                return __Hotfix_GetAllConfigDataGuildJobInfoEx.__Gen_Delegate_Imp346(this);
            // A fresh GuildJobInfoEnumerable is built for each call.
            ClientConfigDataLoader.GuildJobInfoEnumerable enumerable = new ClientConfigDataLoader.GuildJobInfoEnumerable();
            enumerable.Owner = this;
            enumerable.State = -2;
            return enumerable;
        }

        /// <summary>
        /// Looks up guild mineral extra entries by int key.
        /// </summary>
        public ConfigDataGuildMineralExtraInfo GetConfigDataGuildMineralExtraInfo(int key)
        {
            // When the bridge is set, its __Gen_Delegate_Imp583 result is returned.
            if (__Hotfix_GetConfigDataGuildMineralExtraInfo != null)
                return __Hotfix_GetConfigDataGuildMineralExtraInfo.__Gen_Delegate_Imp583(this, key);
            ConfigDataGuildMineralExtraInfo configDataGuildMineralExtraInfo = null;
            // One TryGetValue against the mineral extra table decides between the two returns
            // below.
            if (m_ConfigDataGuildMineralExtraInfoData.TryGetValue(key, out configDataGuildMineralExtraInfo))
            {
                return configDataGuildMineralExtraInfo;
            }
            else
            {
                // A miss returns null.
                return null;
            }
        }

        /// <summary>
        /// Returns the mineral extra table.
        /// </summary>
        public Dictionary<int, ConfigDataGuildMineralExtraInfo> GetAllConfigDataGuildMineralExtraInfo()
        {
            if (__Hotfix_GetAllConfigDataGuildMineralExtraInfo != null)
                return __Hotfix_GetAllConfigDataGuildMineralExtraInfo.__Gen_Delegate_Imp584(this);
            // No copy is made, so the returned dictionary and the lookup above stay in step.
            return m_ConfigDataGuildMineralExtraInfoData;
        }

        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildMineralExtraInfoEx()
        {
            if (__Hotfix_GetAllConfigDataGuildMineralExtraInfoEx != null)
                return __Hotfix_GetAllConfigDataGuildMineralExtraInfoEx.__Gen_Delegate_Imp346(this);
            // The mineral extra enumerable is bound to this loader via Owner before it is
            // returned.
            ClientConfigDataLoader.GuildMineralExtraInfoEnumerable enumerable = new ClientConfigDataLoader.GuildMineralExtraInfoEnumerable();
            enumerable.Owner = this;
            enumerable.State = -2;
            return enumerable;
        }

        /// <summary>
        /// Looks up mining area level detail entries by int key.
        /// </summary>
        public ConfigDataGuildMiningAreaLevelDetailInfo GetConfigDataGuildMiningAreaLevelDetailInfo(int key)
        {
            // When the bridge is set, its __Gen_Delegate_Imp585 result is returned.
            if (__Hotfix_GetConfigDataGuildMiningAreaLevelDetailInfo != null)
                return __Hotfix_GetConfigDataGuildMiningAreaLevelDetailInfo.__Gen_Delegate_Imp585(this, key);
            ConfigDataGuildMiningAreaLevelDetailInfo configDataGuildMiningAreaLevelDetailInfo = null;
            // Negative keys are looked up like any other and simply miss unless the table holds
            // them.
            if (m_ConfigDataGuildMiningAreaLevelDetailInfoData.TryGetValue(key, out configDataGuildMiningAreaLevelDetailInfo))
            {
                return configDataGuildMiningAreaLevelDetailInfo;
            }
            else
            {
                // Returns null for an absent level key.
                return null;
            }
        }

        /// <summary>
        /// Returns the mining area level table.
        /// </summary>
        public Dictionary<int, ConfigDataGuildMiningAreaLevelDetailInfo> GetAllConfigDataGuildMiningAreaLevelDetailInfo()
        {
            if (__Hotfix_GetAllConfigDataGuildMiningAreaLevelDetailInfo != null)
                return __Hotfix_GetAllConfigDataGuildMiningAreaLevelDetailInfo.__Gen_Delegate_Imp586(this);
            // The returned dictionary is the same object every caller receives while no bridge is
            // set.
            return m_ConfigDataGuildMiningAreaLevelDetailInfoData;
        }

        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildMiningAreaLevelDetailInfoEx()
        {
            if (__Hotfix_GetAllConfigDataGuildMiningAreaLevelDetailInfoEx != null)
                return __Hotfix_GetAllConfigDataGuildMiningAreaLevelDetailInfoEx.__Gen_Delegate_Imp346(this);
            // Builds a GuildMiningAreaLevelDetailInfoEnumerable with the shared starting state.
            ClientConfigDataLoader.GuildMiningAreaLevelDetailInfoEnumerable enumerable = new ClientConfigDataLoader.GuildMiningAreaLevelDetailInfoEnumerable();
            enumerable.Owner = this;
            enumerable.State = -2;
            return enumerable;
        }

        /// <summary>
        /// Looks up guild moments subtype entries by int key.
        /// </summary>
        public ConfigDataGuildMomentsSubType GetConfigDataGuildMomentsSubType(int key)
        {
            // When the bridge is set, its __Gen_Delegate_Imp587 result is returned.
            if (__Hotfix_GetConfigDataGuildMomentsSubType != null)
                return __Hotfix_GetConfigDataGuildMomentsSubType.__Gen_Delegate_Imp587(this, key);
            ConfigDataGuildMomentsSubType configDataGuildMomentsSubType = null;
            // The subtype table is distinct from the moments type table below, so keys are
            // resolved independently.
            if (m_ConfigDataGuildMomentsSubTypeData.TryGetValue(key, out configDataGuildMomentsSubType))
            {
                return configDataGuildMomentsSubType;
            }
            else
            {
                // A missing subtype key returns null.
                return null;
            }
        }

        /// <summary>
        /// Returns the moments subtype table.
        /// </summary>
        public Dictionary<int, ConfigDataGuildMomentsSubType> GetAllConfigDataGuildMomentsSubType()
        {
            if (__Hotfix_GetAllConfigDataGuildMomentsSubType != null)
                return __Hotfix_GetAllConfigDataGuildMomentsSubType.__Gen_Delegate_Imp588(this);
            // The shared dictionary is returned, so its count and contents are whatever the loader
            // currently holds.
            return m_ConfigDataGuildMomentsSubTypeData;
        }

        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildMomentsSubTypeEx()
        {
            if (__Hotfix_GetAllConfigDataGuildMomentsSubTypeEx != null)
                return __Hotfix_GetAllConfigDataGuildMomentsSubTypeEx.__Gen_Delegate_Imp346(this);
            // A new subtype enumerable is created for each call.
            ClientConfigDataLoader.GuildMomentsSubTypeEnumerable enumerable = new ClientConfigDataLoader.GuildMomentsSubTypeEnumerable();
            enumerable.Owner = this;
            enumerable.State = -2;
            return enumerable;
        }

        /// <summary>
        /// Looks up guild moments type entries by int key.
        /// </summary>
        public ConfigDataGuildMomentsTypeInfo GetConfigDataGuildMomentsTypeInfo(int key)
        {
            // When the bridge is set, its __Gen_Delegate_Imp589 result is returned.
            if (__Hotfix_GetConfigDataGuildMomentsTypeInfo != null)
                return __Hotfix_GetConfigDataGuildMomentsTypeInfo.__Gen_Delegate_Imp589(this, key);
            ConfigDataGuildMomentsTypeInfo configDataGuildMomentsTypeInfo = null;
            // Example: a key found only in the subtype table still misses here and returns null.
            if (m_ConfigDataGuildMomentsTypeInfoData.TryGetValue(key, out configDataGuildMomentsTypeInfo))
            {
                return configDataGuildMomentsTypeInfo;
            }
            else
            {
                // A miss returns null.
                return null;
            }
        }

        /// <summary>
        /// Returns the moments type table.
        /// </summary>
        public Dictionary<int, ConfigDataGuildMomentsTypeInfo> GetAllConfigDataGuildMomentsTypeInfo()
        {
            if (__Hotfix_GetAllConfigDataGuildMomentsTypeInfo != null)
                return __Hotfix_GetAllConfigDataGuildMomentsTypeInfo.__Gen_Delegate_Imp590(this);
            // The dictionary is handed out unchanged, without being copied or wrapped.
            return m_ConfigDataGuildMomentsTypeInfoData;
        }

        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildMomentsTypeInfoEx()
        {
            if (__Hotfix_GetAllConfigDataGuildMomentsTypeInfoEx != null)
                return __Hotfix_GetAllConfigDataGuildMomentsTypeInfoEx.__Gen_Delegate_Imp346(this);
            // Builds the GuildMomentsTypeInfoEnumerable and returns it without advancing it.
            ClientConfigDataLoader.GuildMomentsTypeInfoEnumerable enumerable = new ClientConfigDataLoader.GuildMomentsTypeInfoEnumerable();
            enumerable.Owner = this;
            enumerable.State = -2;
            return enumerable;
        }

        /// <summary>
        /// Looks up guild permission entries by int key.
        /// </summary>
        public ConfigDataGuildPermissionInfo GetConfigDataGuildPermissionInfo(int key)
        {
            // When the bridge is set, its __Gen_Delegate_Imp591 result is returned instead of the
            // permission table entry.
            if (__Hotfix_GetConfigDataGuildPermissionInfo != null)
                return __Hotfix_GetConfigDataGuildPermissionInfo.__Gen_Delegate_Imp591(this, key);
            ConfigDataGuildPermissionInfo configDataGuildPermissionInfo = null;
            // Only an exact key match returns an entry.
            if (m_ConfigDataGuildPermissionInfoData.TryGetValue(key, out configDataGuildPermissionInfo))
            {
                return configDataGuildPermissionInfo;
            }
            else
            {
                // An unknown permission key yields null, so callers must decide for themselves
                // what a null result means.
                return null;
            }
        }

        /// <summary>
        /// Returns the permission table.
        /// </summary>
        public Dictionary<int, ConfigDataGuildPermissionInfo> GetAllConfigDataGuildPermissionInfo()
        {
            if (__Hotfix_GetAllConfigDataGuildPermissionInfo != null)
                return __Hotfix_GetAllConfigDataGuildPermissionInfo.__Gen_Delegate_Imp592(this);
            // Shared with the lookup, so edits through this reference change later permission
            // lookups.
            return m_ConfigDataGuildPermissionInfoData;
        }

        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildPermissionInfoEx()
        {
            if (__Hotfix_GetAllConfigDataGuildPermissionInfoEx != null)
                return __Hotfix_GetAllConfigDataGuildPermissionInfoEx.__Gen_Delegate_Imp346(this);
            // A fresh permission enumerable is built for each call.
            ClientConfigDataLoader.GuildPermissionInfoEnumerable enumerable = new ClientConfigDataLoader.GuildPermissionInfoEnumerable();
            enumerable.Owner = this;
            enumerable.State = -2;
            return enumerable;
        }

        /// <summary>
        /// Looks up guild produce category entries by int key.
        /// </summary>
        public ConfigDataGuildProduceCategoryInfo GetConfigDataGuildProduceCategoryInfo(int key)
        {
            // When the bridge is set, its __Gen_Delegate_Imp593 result is returned.
            if (__Hotfix_GetConfigDataGuildProduceCategoryInfo != null)
                return __Hotfix_GetConfigDataGuildProduceCategoryInfo.__Gen_Delegate_Imp593(this, key);
            ConfigDataGuildProduceCategoryInfo configDataGuildProduceCategoryInfo = null;
            // The category, template and type tables that follow are separate dictionaries, each
            // with its own key space.
            if (m_ConfigDataGuildProduceCategoryInfoData.TryGetValue(key, out configDataGuildProduceCategoryInfo))
            {
                return configDataGuildProduceCategoryInfo;
            }
            else
            {
                // A miss returns null.
                return null;
            }
        }

        /// <summary>
        /// Returns the produce category table.
        /// </summary>
        public Dictionary<int, ConfigDataGuildProduceCategoryInfo> GetAllConfigDataGuildProduceCategoryInfo()
        {
            if (__Hotfix_GetAllConfigDataGuildProduceCategoryInfo != null)
                return __Hotfix_GetAllConfigDataGuildProduceCategoryInfo.__Gen_Delegate_Imp594(this);
            // The same object is returned on each call while no bridge is set.
            return m_ConfigDataGuildProduceCategoryInfoData;
        }

        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildProduceCategoryInfoEx()
        {
            if (__Hotfix_GetAllConfigDataGuildProduceCategoryInfoEx != null)
                return __Hotfix_GetAllConfigDataGuildProduceCategoryInfoEx.__Gen_Delegate_Imp346(this);
            // Builds the category enumerable and binds it to this loader.
            ClientConfigDataLoader.GuildProduceCategoryInfoEnumerable enumerable = new ClientConfigDataLoader.GuildProduceCategoryInfoEnumerable();
            enumerable.Owner = this;
            enumerable.State = -2;
            return enumerable;
        }

        /// <summary>
        /// Looks up guild produce template entries by int key. Templete is the spelling used by the
        /// type and field names.
        /// </summary>
        public ConfigDataGuildProduceTempleteInfo GetConfigDataGuildProduceTempleteInfo(int key)
        {
            // When the bridge is set, its __Gen_Delegate_Imp595 result is returned.
            if (__Hotfix_GetConfigDataGuildProduceTempleteInfo != null)
                return __Hotfix_GetConfigDataGuildProduceTempleteInfo.__Gen_Delegate_Imp595(this, key);
            ConfigDataGuildProduceTempleteInfo configDataGuildProduceTempleteInfo = null;
            // A single TryGetValue on the template table decides the result.
            if (m_ConfigDataGuildProduceTempleteInfoData.TryGetValue(key, out configDataGuildProduceTempleteInfo))
            {
                return configDataGuildProduceTempleteInfo;
            }
            else
            {
                // An absent template key gives null.
                return null;
            }
        }

        /// <summary>
        /// Returns the produce template table.
        /// </summary>
        public Dictionary<int, ConfigDataGuildProduceTempleteInfo> GetAllConfigDataGuildProduceTempleteInfo()
        {
            if (__Hotfix_GetAllConfigDataGuildProduceTempleteInfo != null)
                return __Hotfix_GetAllConfigDataGuildProduceTempleteInfo.__Gen_Delegate_Imp596(this);
            // The live dictionary is returned, not a copy.
            return m_ConfigDataGuildProduceTempleteInfoData;
        }

        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildProduceTempleteInfoEx()
        {
            if (__Hotfix_GetAllConfigDataGuildProduceTempleteInfoEx != null)
                return __Hotfix_GetAllConfigDataGuildProduceTempleteInfoEx.__Gen_Delegate_Imp346(this);
            // A new GuildProduceTempleteInfoEnumerable is built for each call.
            ClientConfigDataLoader.GuildProduceTempleteInfoEnumerable enumerable = new ClientConfigDataLoader.GuildProduceTempleteInfoEnumerable();
            enumerable.Owner = this;
            enumerable.State = -2;
            return enumerable;
        }

        /// <summary>
        /// Looks up guild produce type entries by int key.
        /// </summary>
        public ConfigDataGuildProduceTypeInfo GetConfigDataGuildProduceTypeInfo(int key)
        {
            // When the bridge is set, its __Gen_Delegate_Imp597 result is returned.
            if (__Hotfix_GetConfigDataGuildProduceTypeInfo != null)
                return __Hotfix_GetConfigDataGuildProduceTypeInfo.__Gen_Delegate_Imp597(this, key);
            ConfigDataGuildProduceTypeInfo configDataGuildProduceTypeInfo = null;
            // Example: with type keys 1 and 2 loaded, key 2 returns its entry and key 3 returns
            // null.
            if (m_ConfigDataGuildProduceTypeInfoData.TryGetValue(key, out configDataGuildProduceTypeInfo))
            {
                return configDataGuildProduceTypeInfo;
            }
            else
            {
                // A miss returns null.
                return null;
            }
        }

        /// <summary>
        /// Returns the produce type table.
        /// </summary>
        public Dictionary<int, ConfigDataGuildProduceTypeInfo> GetAllConfigDataGuildProduceTypeInfo()
        {
            if (__Hotfix_GetAllConfigDataGuildProduceTypeInfo != null)
                return __Hotfix_GetAllConfigDataGuildProduceTypeInfo.__Gen_Delegate_Imp598(this);
            // Shared reference, so its contents match what GetConfigDataGuildProduceTypeInfo
            // reads.
            return m_ConfigDataGuildProduceTypeInfoData;
        }

        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildProduceTypeInfoEx()
        {
            if (__Hotfix_GetAllConfigDataGuildProduceTypeInfoEx != null)
                return __Hotfix_GetAllConfigDataGuildProduceTypeInfoEx.__Gen_Delegate_Imp346(this);
            // The produce type enumerable is created for each call with Owner and State set.
            ClientConfigDataLoader.GuildProduceTypeInfoEnumerable enumerable = new ClientConfigDataLoader.GuildProduceTypeInfoEnumerable();
            enumerable.Owner = this;
            enumerable.State = -2;
            return enumerable;
        }

        /// <summary>
        /// Looks up guild properties entries by int key.
        /// </summary>
        public ConfigDataGuildPropertiesInfo GetConfigDataGuildPropertiesInfo(int key)
        {
            // When the bridge is set, its __Gen_Delegate_Imp599 result is returned.
            if (__Hotfix_GetConfigDataGuildPropertiesInfo != null)
                return __Hotfix_GetConfigDataGuildPropertiesInfo.__Gen_Delegate_Imp599(this, key);
            ConfigDataGuildPropertiesInfo configDataGuildPropertiesInfo = null;
            // Reads m_ConfigDataGuildPropertiesInfoData only after the bridge check fails.
            if (m_ConfigDataGuildPropertiesInfoData.TryGetValue(key, out configDataGuildPropertiesInfo))
            {
                return configDataGuildPropertiesInfo;
            }
            else
            {
                // A missing properties key returns null.
                return null;
            }
        }

        /// <summary>
        /// Returns the properties table.
        /// </summary>
        public Dictionary<int, ConfigDataGuildPropertiesInfo> GetAllConfigDataGuildPropertiesInfo()
        {
            if (__Hotfix_GetAllConfigDataGuildPropertiesInfo != null)
                return __Hotfix_GetAllConfigDataGuildPropertiesInfo.__Gen_Delegate_Imp600(this);
            // The dictionary itself is returned, so caller edits reach every later lookup.
            return m_ConfigDataGuildPropertiesInfoData;
        }

        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildPropertiesInfoEx()
        {
            if (__Hotfix_GetAllConfigDataGuildPropertiesInfoEx != null)
                return __Hotfix_GetAllConfigDataGuildPropertiesInfoEx.__Gen_Delegate_Imp346(this);
            // Builds a GuildPropertiesInfoEnumerable for this loader.
            ClientConfigDataLoader.GuildPropertiesInfoEnumerable enumerable = new ClientConfigDataLoader.GuildPropertiesInfoEnumerable();
            enumerable.Owner = this;
            enumerable.State = -2;
            return enumerable;
        }

        /// <summary>
        /// Looks up sentry target tracking level entries by int key.
        /// </summary>
        public ConfigDataGuildSentryTargetTrackingLevelInfo GetConfigDataGuildSentryTargetTrackingLevelInfo(int key)
        {
            // When the bridge is set, its __Gen_Delegate_Imp601 result is returned.
            if (__Hotfix_GetConfigDataGuildSentryTargetTrackingLevelInfo != null)
                return __Hotfix_GetConfigDataGuildSentryTargetTrackingLevelInfo.__Gen_Delegate_Imp601(this, key);
            ConfigDataGuildSentryTargetTrackingLevelInfo configDataGuildSentryTargetTrackingLevelInfo = null;
            // The tracking level table is separate from the scene quantity table below.
            if (m_ConfigDataGuildSentryTargetTrackingLevelInfoData.TryGetValue(key, out configDataGuildSentryTargetTrackingLevelInfo))
            {
                return configDataGuildSentryTargetTrackingLevelInfo;
            }
            else
            {
                // An absent level key returns null.
                return null;
            }
        }

        /// <summary>
        /// Returns the sentry tracking level table.
        /// </summary>
        public Dictionary<int, ConfigDataGuildSentryTargetTrackingLevelInfo> GetAllConfigDataGuildSentryTargetTrackingLevelInfo()
        {
            if (__Hotfix_GetAllConfigDataGuildSentryTargetTrackingLevelInfo != null)
                return __Hotfix_GetAllConfigDataGuildSentryTargetTrackingLevelInfo.__Gen_Delegate_Imp602(this);
            // Shared, uncopied reference to the tracking level dictionary.
            return m_ConfigDataGuildSentryTargetTrackingLevelInfoData;
        }

        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildSentryTargetTrackingLevelInfoEx()
        {
            if (__Hotfix_GetAllConfigDataGuildSentryTargetTrackingLevelInfoEx != null)
                return __Hotfix_GetAllConfigDataGuildSentryTargetTrackingLevelInfoEx.__Gen_Delegate_Imp346(this);
            // A new tracking level enumerable is built for each call.
            ClientConfigDataLoader.GuildSentryTargetTrackingLevelInfoEnumerable enumerable = new ClientConfigDataLoader.GuildSentryTargetTrackingLevelInfoEnumerable();
            enumerable.Owner = this;
            enumerable.State = -2;
            return enumerable;
        }

        /// <summary>
        /// Looks up sentry tracking scene quantity entries by int key.
        /// </summary>
        public ConfigDataGuildSentryTrackingSceneQuantity GetConfigDataGuildSentryTrackingSceneQuantity(int key)
        {
            // When the bridge is set, its __Gen_Delegate_Imp603 result is returned.
            if (__Hotfix_GetConfigDataGuildSentryTrackingSceneQuantity != null)
                return __Hotfix_GetConfigDataGuildSentryTrackingSceneQuantity.__Gen_Delegate_Imp603(this, key);
            ConfigDataGuildSentryTrackingSceneQuantity configDataGuildSentryTrackingSceneQuantity = null;
            // An exact-key TryGetValue on the scene quantity table decides the result.
            if (m_ConfigDataGuildSentryTrackingSceneQuantityData.TryGetValue(key, out configDataGuildSentryTrackingSceneQuantity))
            {
                return configDataGuildSentryTrackingSceneQuantity;
            }
            else
            {
                // A miss returns null.
                return null;
            }
        }

        /// <summary>
        /// Returns the scene quantity table.
        /// </summary>
        public Dictionary<int, ConfigDataGuildSentryTrackingSceneQuantity> GetAllConfigDataGuildSentryTrackingSceneQuantity()
        {
            if (__Hotfix_GetAllConfigDataGuildSentryTrackingSceneQuantity != null)
                return __Hotfix_GetAllConfigDataGuildSentryTrackingSceneQuantity.__Gen_Delegate_Imp604(this);
            // The returned dictionary is the same instance the lookup above reads.
            return m_ConfigDataGuildSentryTrackingSceneQuantityData;
        }

        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildSentryTrackingSceneQuantityEx()
        {
            if (__Hotfix_GetAllConfigDataGuildSentryTrackingSceneQuantityEx != null)
                return __Hotfix_GetAllConfigDataGuildSentryTrackingSceneQuantityEx.__Gen_Delegate_Imp346(this);
            // Builds the scene quantity enumerable with the common starting state.
            ClientConfigDataLoader.GuildSentryTrackingSceneQuantityEnumerable enumerable = new ClientConfigDataLoader.GuildSentryTrackingSceneQuantityEnumerable();
            enumerable.Owner = this;
            enumerable.State = -2;
            return enumerable;
        }

        /// <summary>
        /// Looks up guild trade item entries by int key.
        /// </summary>
        public ConfigDataGuildTradeItemInfo GetConfigDataGuildTradeItemInfo(int key)
        {
            // When the bridge is set, its __Gen_Delegate_Imp605 result is returned.
            if (__Hotfix_GetConfigDataGuildTradeItemInfo != null)
                return __Hotfix_GetConfigDataGuildTradeItemInfo.__Gen_Delegate_Imp605(this, key);
            ConfigDataGuildTradeItemInfo configDataGuildTradeItemInfo = null;
            // Example: if item key 100 is loaded, key 100 returns its entry and key 101 returns
            // null.
            if (m_ConfigDataGuildTradeItemInfoData.TryGetValue(key, out configDataGuildTradeItemInfo))
            {
                return configDataGuildTradeItemInfo;
            }
            else
            {
                // A missing trade item key returns null.
                return null;
            }
        }

        /// <summary>
        /// Returns the trade item table.
        /// </summary>
        public Dictionary<int, ConfigDataGuildTradeItemInfo> GetAllConfigDataGuildTradeItemInfo()
        {
            if (__Hotfix_GetAllConfigDataGuildTradeItemInfo != null)
                return __Hotfix_GetAllConfigDataGuildTradeItemInfo.__Gen_Delegate_Imp606(this);
            // Handed out uncopied, so edits through it change later trade item lookups.
            return m_ConfigDataGuildTradeItemInfoData;
        }

        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildTradeItemInfoEx()
        {
            if (__Hotfix_GetAllConfigDataGuildTradeItemInfoEx != null)
                return __Hotfix_GetAllConfigDataGuildTradeItemInfoEx.__Gen_Delegate_Imp346(this);
            // A new GuildTradeItemInfoEnumerable is built for each call.
            ClientConfigDataLoader.GuildTradeItemInfoEnumerable enumerable = new ClientConfigDataLoader.GuildTradeItemInfoEnumerable();
            enumerable.Owner = this;
            enumerable.State = -2;
            return enumerable;
        }

        /// <summary>
        /// Looks up trade port level detail entries by int key. In this file this table is reached
        /// only through this single-key lookup.
        /// </summary>
        public ConfigDataGuildTradePortLevelDetailInfo GetConfigDataGuildTradePortLevelDetailInfo(int key)
        {
            // When the bridge is set, its __Gen_Delegate_Imp607 result is returned and the trade
            // port table is not read.
            if (__Hotfix_GetConfigDataGuildTradePortLevelDetailInfo != null)
                return __Hotfix_GetConfigDataGuildTradePortLevelDetailInfo.__Gen_Delegate_Imp607(this, key);
            ConfigDataGuildTradePortLevelDetailInfo configDataGuildTradePortLevelDetailInfo = null;
            // The hit and miss paths work as in the other lookups: the stored reference on a hit,
            // null on a miss.
            if (m_ConfigDataGuildTradePortLevelDetailInfoData.TryGetValue(key, out configDataGuildTradePortLevelDetailInfo))
            {
                return configDataGuildTradePortLevelDetailInfo;
            }
            else
            {
                // Example: asking for a level key the table lacks, such as one past its highest
                // stored level, returns null here.
                return null;
            }
        }
    }
}
