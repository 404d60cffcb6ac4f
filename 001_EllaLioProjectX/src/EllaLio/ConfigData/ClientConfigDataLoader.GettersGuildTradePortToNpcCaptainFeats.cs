/*
 * Gives read access to a block of int-keyed config tables held by ClientConfigDataLoader. Each
 * table has up to three accessors: a per-key lookup that returns the entry or null, a GetAll that
 * hands back the backing Dictionary itself, and an Ex variant that yields the same entries through
 * a non-generic IEnumerable. Every public accessor first checks a static IL.DelegateBridge field
 * with the matching name. When that field is non-null, the call goes to one of the field's
 * __Gen_Delegate_Imp methods and the local table is not read. The Ex accessors keep that check
 * outside a private iterator, so the field is tested when the method is called while the
 * dictionary is read only during enumeration.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.ConfigData;

namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// Each static field is paired with the public accessor whose name follows the __Hotfix_
        /// prefix. Null means the accessor serves from its own dictionary; non-null sends the call
        /// through this field instead. Because the fields are static, one assignment changes the
        /// behaviour of every ClientConfigDataLoader instance at once, not just one loader.
        /// </summary>
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildTradePortLevelDetailInfo;
        /// <summary>
        /// The Ex fields in this block are always invoked with only this and must produce an
        /// IEnumerable, matching what the Ex accessors return.
        /// </summary>
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataGuildTradePortLevelDetailInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataHangerUnlockInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataHangerUnlockInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataHelloDailog4FuncNpc;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataHelloDailog4FuncNpcEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataHelloDailog4Npc;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataHelloDailog4NpcEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataHireCaptainHelloDailog;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataHireCaptainHelloDailogEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataHiredCaptainSubRankInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataHiredCaptainSubRankInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataIncCriminalLevelInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataIncCriminalLevelInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataInfectInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataInfectInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataInputTypeInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataInputTypeInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataIslandStarGroupInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataIslandStarGroupInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataIslandTypeInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataIslandTypeInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataItemDropInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataItemDropInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataItemObtainSourceTypeInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataItemObtainSourceTypeInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataLanguageInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataLanguageInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataLaserDamageInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataLaserDamageInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataLastNameFeatsPoolInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataLastNameFeatsPoolInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataLogicalSoundResTable;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataLogicalSoundResTableEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataMineralTypeInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataMineralTypeInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataMissileInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataMissileInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataMonthlyCardInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataMonthlyCardInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataMonthlyCardPriviledgeTypeInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataMonthlyCardPriviledgeTypeInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataNormalItemInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataNormalItemInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataNpcCaptainFeatsBookInfo;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataNpcCaptainFeatsBookInfoEx;
        private static IL.DelegateBridge __Hotfix_GetAllConfigDataNpcCaptainFeatsInfo;
        /// <summary>
        /// Fields from here on serve the per-key lookups; their delegate methods are called with
        /// both this and the requested int key, so the key reaches the replacement unchanged.
        /// </summary>
        private static IL.DelegateBridge __Hotfix_GetConfigDataHangerUnlockInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataHelloDailog4FuncNpc;
        private static IL.DelegateBridge __Hotfix_GetConfigDataHelloDailog4Npc;
        private static IL.DelegateBridge __Hotfix_GetConfigDataHireCaptainHelloDailog;
        private static IL.DelegateBridge __Hotfix_GetConfigDataHiredCaptainSubRankInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataIncCriminalLevelInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataInfectInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataInputTypeInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataIslandStarGroupInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataIslandTypeInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataItemDropInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataItemObtainSourceTypeInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataLanguageInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataLaserDamageInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataLastNameFeatsPoolInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataLogicalSoundResTable;
        private static IL.DelegateBridge __Hotfix_GetConfigDataMineralTypeInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataMissileInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataMonthlyCardInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataMonthlyCardPriviledgeTypeInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataNormalItemInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataNpcCaptainFeatsBookInfo;
        private static IL.DelegateBridge __Hotfix_GetConfigDataNpcCaptainFeatsInfo;
        /// <summary>
        /// Returns the live Dictionary reference, not a copy. Adding, replacing or removing entries
        /// through the result changes what every later lookup and enumeration on this loader sees.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ConfigDataGuildTradePortLevelDetailInfo> GetAllConfigDataGuildTradePortLevelDetailInfo()
        {
            // The field is read again on every call, so setting or clearing it takes effect on the
            // next call without rebuilding anything.
            if (__Hotfix_GetAllConfigDataGuildTradePortLevelDetailInfo != null)
            {
                // Whatever the delegate returns, null included, is passed straight back; there is
                // no fallback to the local dictionary in this branch.
                return __Hotfix_GetAllConfigDataGuildTradePortLevelDetailInfo.__Gen_Delegate_Imp608(this);
            }
            return m_ConfigDataGuildTradePortLevelDetailInfoData;
        }

        /// <summary>
        /// The wrapper is an ordinary method, not an iterator, so the field check below runs as
        /// soon as the caller asks for the sequence rather than at the first MoveNext.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataGuildTradePortLevelDetailInfoEx()
        {
            if (__Hotfix_GetAllConfigDataGuildTradePortLevelDetailInfoEx != null)
            {
                // Every Ex forward in this block calls __Gen_Delegate_Imp346 with just this; the
                // returned sequence replaces the local enumeration entirely.
                return __Hotfix_GetAllConfigDataGuildTradePortLevelDetailInfoEx.__Gen_Delegate_Imp346(this);
            }
            // Calling the iterator method runs none of its body yet; the dictionary is first
            // touched when the caller starts enumerating, so entries added before that point are
            // included.
            return EnumerateConfigDataGuildTradePortLevelDetailInfo();
        }

        /// <summary>
        /// Yields each KeyValuePair&lt;int, ConfigDataGuildTradePortLevelDetailInfo&gt; boxed as
        /// object, so consumers must cast each element to that pair type to read Key and Value.
        /// Order is the dictionary's own enumeration order, which is not guaranteed to follow key
        /// order.
        /// </summary>
        private System.Collections.IEnumerable EnumerateConfigDataGuildTradePortLevelDetailInfo()
        {
            // Changing the dictionary while this loop is suspended between yields can make the
            // Dictionary enumerator throw InvalidOperationException on the next step.
            foreach (var item in m_ConfigDataGuildTradePortLevelDetailInfoData)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Looks up one hanger-unlock entry by key. For example, if key 3 is present its entry is
        /// returned; for key 99 with no entry the result is null rather than a thrown
        /// KeyNotFoundException. Zero and negative keys are looked up like any other int.
        /// </summary>
        public ConfigDataHangerUnlockInfo GetConfigDataHangerUnlockInfo(int key)
        {
            if (__Hotfix_GetConfigDataHangerUnlockInfo != null)
            {
                // The key is passed to the delegate unchanged alongside this, and its result is
                // returned as is.
                return __Hotfix_GetConfigDataHangerUnlockInfo.__Gen_Delegate_Imp609(this, key);
            }
            ConfigDataHangerUnlockInfo cfg;
            // TryGetValue does the membership test and the fetch in one hash lookup, instead of
            // ContainsKey followed by the indexer.
            if (m_ConfigDataHangerUnlockInfoData.TryGetValue(key, out cfg))
            {
                return cfg;
            }
            // A miss is reported only by null, so callers have to check the result before using
            // it.
            return null;
        }

        /// <summary>
        /// Same object the per-key lookup reads from, so entries added here become visible to
        /// GetConfigDataHangerUnlockInfo immediately.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ConfigDataHangerUnlockInfo> GetAllConfigDataHangerUnlockInfo()
        {
            if (__Hotfix_GetAllConfigDataHangerUnlockInfo != null)
            {
                return __Hotfix_GetAllConfigDataHangerUnlockInfo.__Gen_Delegate_Imp610(this);
            }
            return m_ConfigDataHangerUnlockInfoData;
        }

        /// <summary>
        /// Callers receive elements typed as object; each is a KeyValuePair&lt;int,
        /// ConfigDataHangerUnlockInfo&gt; when the local iterator is used.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataHangerUnlockInfoEx()
        {
            if (__Hotfix_GetAllConfigDataHangerUnlockInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataHangerUnlockInfoEx.__Gen_Delegate_Imp346(this);
            }
            return EnumerateConfigDataHangerUnlockInfo();
        }

        /// <summary>
        /// Deferred: nothing is read from the table until the first MoveNext, and each later step
        /// reads the dictionary as it is at that moment.
        /// </summary>
        private System.Collections.IEnumerable EnumerateConfigDataHangerUnlockInfo()
        {
            foreach (var item in m_ConfigDataHangerUnlockInfoData)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Per-key lookup for the HelloDailog4FuncNpc table; a present key returns its entry, an
        /// absent one returns null.
        /// </summary>
        public ConfigDataHelloDailog4FuncNpc GetConfigDataHelloDailog4FuncNpc(int key)
        {
            if (__Hotfix_GetConfigDataHelloDailog4FuncNpc != null)
            {
                // With the field set, the local table is skipped even if it holds the key.
                return __Hotfix_GetConfigDataHelloDailog4FuncNpc.__Gen_Delegate_Imp611(this, key);
            }
            ConfigDataHelloDailog4FuncNpc cfg;
            if (m_ConfigDataHelloDailog4FuncNpcData.TryGetValue(key, out cfg))
            {
                // Returns the stored object itself, so changes a caller makes to its fields are
                // seen by every later lookup of the same key.
                return cfg;
            }
            return null;
        }

        /// <summary>
        /// Hands out the backing dictionary directly; callers that only read should avoid modifying
        /// it because all other accessors share it.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ConfigDataHelloDailog4FuncNpc> GetAllConfigDataHelloDailog4FuncNpc()
        {
            if (__Hotfix_GetAllConfigDataHelloDailog4FuncNpc != null)
            {
                return __Hotfix_GetAllConfigDataHelloDailog4FuncNpc.__Gen_Delegate_Imp612(this);
            }
            return m_ConfigDataHelloDailog4FuncNpcData;
        }

        /// <summary>
        /// Split from its iterator so the null test on the field happens at call time instead of
        /// being postponed until enumeration.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataHelloDailog4FuncNpcEx()
        {
            if (__Hotfix_GetAllConfigDataHelloDailog4FuncNpcEx != null)
            {
                return __Hotfix_GetAllConfigDataHelloDailog4FuncNpcEx.__Gen_Delegate_Imp346(this);
            }
            return EnumerateConfigDataHelloDailog4FuncNpc();
        }

        /// <summary>
        /// Each element is the dictionary's KeyValuePair boxed to object; a caller casting to the
        /// value type alone would fail.
        /// </summary>
        private System.Collections.IEnumerable EnumerateConfigDataHelloDailog4FuncNpc()
        {
            foreach (var item in m_ConfigDataHelloDailog4FuncNpcData)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Lookup for the HelloDailog4Npc table; same null-on-miss rule as the other per-key
        /// accessors, with no exception for unknown keys.
        /// </summary>
        public ConfigDataHelloDailog4Npc GetConfigDataHelloDailog4Npc(int key)
        {
            if (__Hotfix_GetConfigDataHelloDailog4Npc != null)
            {
                return __Hotfix_GetConfigDataHelloDailog4Npc.__Gen_Delegate_Imp613(this, key);
            }
            ConfigDataHelloDailog4Npc cfg;
            // If the key is absent, cfg is left at its default null, and the method falls through
            // to the explicit null return.
            if (m_ConfigDataHelloDailog4NpcData.TryGetValue(key, out cfg))
            {
                return cfg;
            }
            return null;
        }

        /// <summary>
        /// The returned Dictionary is the loader's own instance; Count on it reflects the current
        /// table size, for example 0 for an empty table.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ConfigDataHelloDailog4Npc> GetAllConfigDataHelloDailog4Npc()
        {
            if (__Hotfix_GetAllConfigDataHelloDailog4Npc != null)
            {
                return __Hotfix_GetAllConfigDataHelloDailog4Npc.__Gen_Delegate_Imp614(this);
            }
            return m_ConfigDataHelloDailog4NpcData;
        }

        /// <summary>
        /// For an empty table the returned sequence is valid but yields nothing; it is never null
        /// on the local path.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataHelloDailog4NpcEx()
        {
            if (__Hotfix_GetAllConfigDataHelloDailog4NpcEx != null)
            {
                return __Hotfix_GetAllConfigDataHelloDailog4NpcEx.__Gen_Delegate_Imp346(this);
            }
            return EnumerateConfigDataHelloDailog4Npc();
        }

        /// <summary>
        /// Walks the same dictionary as GetAllConfigDataHelloDailog4Npc, so the two always agree on
        /// content at the moment of enumeration.
        /// </summary>
        private System.Collections.IEnumerable EnumerateConfigDataHelloDailog4Npc()
        {
            foreach (var item in m_ConfigDataHelloDailog4NpcData)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Per-key lookup for the HireCaptainHelloDailog table. Key 0 is not special: it returns an
        /// entry only if one was stored under 0.
        /// </summary>
        public ConfigDataHireCaptainHelloDailog GetConfigDataHireCaptainHelloDailog(int key)
        {
            if (__Hotfix_GetConfigDataHireCaptainHelloDailog != null)
            {
                // The delegate receives this, so it can still reach the instance's data if it
                // chooses to.
                return __Hotfix_GetConfigDataHireCaptainHelloDailog.__Gen_Delegate_Imp615(this, key);
            }
            ConfigDataHireCaptainHelloDailog cfg;
            if (m_ConfigDataHireCaptainHelloDailogData.TryGetValue(key, out cfg))
            {
                return cfg;
            }
            return null;
        }

        /// <summary>
        /// Returns the shared backing table; the delegate branch may return a different dictionary,
        /// in which case lookups and this result can disagree.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ConfigDataHireCaptainHelloDailog> GetAllConfigDataHireCaptainHelloDailog()
        {
            if (__Hotfix_GetAllConfigDataHireCaptainHelloDailog != null)
            {
                return __Hotfix_GetAllConfigDataHireCaptainHelloDailog.__Gen_Delegate_Imp616(this);
            }
            return m_ConfigDataHireCaptainHelloDailogData;
        }

        /// <summary>
        /// Non-generic result, so foreach over it gives object elements that need a cast to
        /// KeyValuePair&lt;int, ConfigDataHireCaptainHelloDailog&gt;.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataHireCaptainHelloDailogEx()
        {
            if (__Hotfix_GetAllConfigDataHireCaptainHelloDailogEx != null)
            {
                return __Hotfix_GetAllConfigDataHireCaptainHelloDailogEx.__Gen_Delegate_Imp346(this);
            }
            return EnumerateConfigDataHireCaptainHelloDailog();
        }

        /// <summary>
        /// Each call to the Ex accessor produces a fresh iterator, so two enumerations run
        /// independently and each starts from the first entry.
        /// </summary>
        private System.Collections.IEnumerable EnumerateConfigDataHireCaptainHelloDailog()
        {
            foreach (var item in m_ConfigDataHireCaptainHelloDailogData)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Signature spans two lines but behaves like the other lookups: the entry for the key, or
        /// null when the key is missing.
        /// </summary>
        public ConfigDataHiredCaptainSubRankInfo GetConfigDataHiredCaptainSubRankInfo(
            int key)
        {
            if (__Hotfix_GetConfigDataHiredCaptainSubRankInfo != null)
            {
                // Returns the delegate's result without checking it against the local table.
                return __Hotfix_GetConfigDataHiredCaptainSubRankInfo.__Gen_Delegate_Imp617(this, key);
            }
            ConfigDataHiredCaptainSubRankInfo cfg;
            // One lookup covers both cases; for a table holding keys 1 and 2, key 2 returns its
            // entry and key 5 returns null.
            if (m_ConfigDataHiredCaptainSubRankInfoData.TryGetValue(key, out cfg))
            {
                return cfg;
            }
            return null;
        }

        /// <summary>
        /// Direct reference to the sub-rank table; replacing values through it changes what
        /// GetConfigDataHiredCaptainSubRankInfo returns for those keys.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ConfigDataHiredCaptainSubRankInfo> GetAllConfigDataHiredCaptainSubRankInfo()
        {
            if (__Hotfix_GetAllConfigDataHiredCaptainSubRankInfo != null)
            {
                return __Hotfix_GetAllConfigDataHiredCaptainSubRankInfo.__Gen_Delegate_Imp618(this);
            }
            return m_ConfigDataHiredCaptainSubRankInfoData;
        }

        /// <summary>
        /// The check on the Ex field happens here, before any iteration, so a field set after the
        /// sequence is obtained does not affect that sequence.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataHiredCaptainSubRankInfoEx()
        {
            if (__Hotfix_GetAllConfigDataHiredCaptainSubRankInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataHiredCaptainSubRankInfoEx.__Gen_Delegate_Imp346(this);
            }
            return EnumerateConfigDataHiredCaptainSubRankInfo();
        }

        /// <summary>
        /// Yields pairs in dictionary order; a caller needing sorted keys must sort after
        /// collecting them.
        /// </summary>
        private System.Collections.IEnumerable EnumerateConfigDataHiredCaptainSubRankInfo()
        {
            foreach (var item in m_ConfigDataHiredCaptainSubRankInfoData)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Per-key lookup for the IncCriminalLevelInfo table; null signals a missing key.
        /// </summary>
        public ConfigDataIncCriminalLevelInfo GetConfigDataIncCriminalLevelInfo(int key)
        {
            if (__Hotfix_GetConfigDataIncCriminalLevelInfo != null)
            {
                return __Hotfix_GetConfigDataIncCriminalLevelInfo.__Gen_Delegate_Imp619(this, key);
            }
            ConfigDataIncCriminalLevelInfo cfg;
            // Uses the dictionary's default int comparer, so only an exact key match is found;
            // there is no nearest-key search.
            if (m_ConfigDataIncCriminalLevelInfoData.TryGetValue(key, out cfg))
            {
                return cfg;
            }
            return null;
        }

        /// <summary>
        /// Shared reference: clearing the returned dictionary empties the table for every accessor
        /// on this loader.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ConfigDataIncCriminalLevelInfo> GetAllConfigDataIncCriminalLevelInfo()
        {
            if (__Hotfix_GetAllConfigDataIncCriminalLevelInfo != null)
            {
                return __Hotfix_GetAllConfigDataIncCriminalLevelInfo.__Gen_Delegate_Imp620(this);
            }
            return m_ConfigDataIncCriminalLevelInfoData;
        }

        /// <summary>
        /// Returns a lazily evaluated sequence when the field is null; nothing is copied up front.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataIncCriminalLevelInfoEx()
        {
            if (__Hotfix_GetAllConfigDataIncCriminalLevelInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataIncCriminalLevelInfoEx.__Gen_Delegate_Imp346(this);
            }
            return EnumerateConfigDataIncCriminalLevelInfo();
        }

        /// <summary>
        /// Because enumeration is deferred, an exception from a changed dictionary surfaces in the
        /// caller's loop, not in GetAllConfigDataIncCriminalLevelInfoEx itself.
        /// </summary>
        private System.Collections.IEnumerable EnumerateConfigDataIncCriminalLevelInfo()
        {
            foreach (var item in m_ConfigDataIncCriminalLevelInfoData)
            {
                yield return item;
            }
        }

        /// <summary>
        /// InfectInfo lookup: for key 4 present the stored entry comes back; for key 4 absent the
        /// result is null.
        /// </summary>
        public ConfigDataInfectInfo GetConfigDataInfectInfo(int key)
        {
            if (__Hotfix_GetConfigDataInfectInfo != null)
            {
                // The key argument is forwarded untouched; any validation of it is left to the
                // delegate.
                return __Hotfix_GetConfigDataInfectInfo.__Gen_Delegate_Imp621(this, key);
            }
            ConfigDataInfectInfo cfg;
            if (m_ConfigDataInfectInfoData.TryGetValue(key, out cfg))
            {
                return cfg;
            }
            return null;
        }

        /// <summary>
        /// Returns the table object itself rather than a snapshot.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ConfigDataInfectInfo> GetAllConfigDataInfectInfo()
        {
            if (__Hotfix_GetAllConfigDataInfectInfo != null)
            {
                return __Hotfix_GetAllConfigDataInfectInfo.__Gen_Delegate_Imp622(this);
            }
            return m_ConfigDataInfectInfoData;
        }

        /// <summary>
        /// Elements are boxed pairs; reading Value requires casting each element to
        /// KeyValuePair&lt;int, ConfigDataInfectInfo&gt;.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataInfectInfoEx()
        {
            if (__Hotfix_GetAllConfigDataInfectInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataInfectInfoEx.__Gen_Delegate_Imp346(this);
            }
            return EnumerateConfigDataInfectInfo();
        }

        /// <summary>
        /// Reads m_ConfigDataInfectInfoData only while the caller is iterating, so the content seen
        /// is whatever the table holds at that time.
        /// </summary>
        private System.Collections.IEnumerable EnumerateConfigDataInfectInfo()
        {
            foreach (var item in m_ConfigDataInfectInfoData)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Lookup for the InputTypeInfo table, null when the key has no entry.
        /// </summary>
        public ConfigDataInputTypeInfo GetConfigDataInputTypeInfo(int key)
        {
            if (__Hotfix_GetConfigDataInputTypeInfo != null)
            {
                return __Hotfix_GetConfigDataInputTypeInfo.__Gen_Delegate_Imp623(this, key);
            }
            ConfigDataInputTypeInfo cfg;
            // Single hash probe; the out variable receives the entry only when the key exists.
            if (m_ConfigDataInputTypeInfoData.TryGetValue(key, out cfg))
            {
                return cfg;
            }
            return null;
        }

        /// <summary>
        /// Callers get the live table; holding on to it means later changes to the table are
        /// visible through the held reference.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ConfigDataInputTypeInfo> GetAllConfigDataInputTypeInfo()
        {
            if (__Hotfix_GetAllConfigDataInputTypeInfo != null)
            {
                return __Hotfix_GetAllConfigDataInputTypeInfo.__Gen_Delegate_Imp624(this);
            }
            return m_ConfigDataInputTypeInfoData;
        }

        /// <summary>
        /// Same shape as the other Ex accessors: immediate field check, deferred local enumeration.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataInputTypeInfoEx()
        {
            if (__Hotfix_GetAllConfigDataInputTypeInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataInputTypeInfoEx.__Gen_Delegate_Imp346(this);
            }
            return EnumerateConfigDataInputTypeInfo();
        }

        /// <summary>
        /// Yields every entry exactly once per full pass, as long as the dictionary is not changed
        /// mid-pass.
        /// </summary>
        private System.Collections.IEnumerable EnumerateConfigDataInputTypeInfo()
        {
            foreach (var item in m_ConfigDataInputTypeInfoData)
            {
                yield return item;
            }
        }

        /// <summary>
        /// IslandStarGroupInfo lookup; absent keys produce null, never an exception.
        /// </summary>
        public ConfigDataIslandStarGroupInfo GetConfigDataIslandStarGroupInfo(int key)
        {
            if (__Hotfix_GetConfigDataIslandStarGroupInfo != null)
            {
                // When the field is set, even a key present in the local table is answered by the
                // delegate.
                return __Hotfix_GetConfigDataIslandStarGroupInfo.__Gen_Delegate_Imp625(this, key);
            }
            ConfigDataIslandStarGroupInfo cfg;
            if (m_ConfigDataIslandStarGroupInfoData.TryGetValue(key, out cfg))
            {
                return cfg;
            }
            return null;
        }

        /// <summary>
        /// Returns the dictionary used by GetConfigDataIslandStarGroupInfo, so both see the same
        /// entries.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ConfigDataIslandStarGroupInfo> GetAllConfigDataIslandStarGroupInfo()
        {
            if (__Hotfix_GetAllConfigDataIslandStarGroupInfo != null)
            {
                return __Hotfix_GetAllConfigDataIslandStarGroupInfo.__Gen_Delegate_Imp626(this);
            }
            return m_ConfigDataIslandStarGroupInfoData;
        }

        /// <summary>
        /// The result is typed as IEnumerable, so LINQ methods need Cast&lt;KeyValuePair&lt;int,
        /// ConfigDataIslandStarGroupInfo&gt;&gt;() before use.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataIslandStarGroupInfoEx()
        {
            if (__Hotfix_GetAllConfigDataIslandStarGroupInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataIslandStarGroupInfoEx.__Gen_Delegate_Imp346(this);
            }
            return EnumerateConfigDataIslandStarGroupInfo();
        }

        /// <summary>
        /// Each yielded element is one key with its entry; the key is the same int used by the
        /// per-key lookup.
        /// </summary>
        private System.Collections.IEnumerable EnumerateConfigDataIslandStarGroupInfo()
        {
            foreach (var item in m_ConfigDataIslandStarGroupInfoData)
            {
                yield return item;
            }
        }

        /// <summary>
        /// IslandTypeInfo lookup; returns the stored reference, not a clone, for a present key.
        /// </summary>
        public ConfigDataIslandTypeInfo GetConfigDataIslandTypeInfo(int key)
        {
            if (__Hotfix_GetConfigDataIslandTypeInfo != null)
            {
                return __Hotfix_GetConfigDataIslandTypeInfo.__Gen_Delegate_Imp627(this, key);
            }
            ConfigDataIslandTypeInfo cfg;
            // Negative keys are valid inputs; for example -1 returns an entry only if one was
            // stored under -1.
            if (m_ConfigDataIslandTypeInfoData.TryGetValue(key, out cfg))
            {
                return cfg;
            }
            return null;
        }

        /// <summary>
        /// Direct handle on the IslandTypeInfo table; there is no read-only wrapper.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ConfigDataIslandTypeInfo> GetAllConfigDataIslandTypeInfo()
        {
            if (__Hotfix_GetAllConfigDataIslandTypeInfo != null)
            {
                return __Hotfix_GetAllConfigDataIslandTypeInfo.__Gen_Delegate_Imp628(this);
            }
            return m_ConfigDataIslandTypeInfoData;
        }

        /// <summary>
        /// Field test runs eagerly because this method contains no yield; the iterator below
        /// carries the deferred part.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataIslandTypeInfoEx()
        {
            if (__Hotfix_GetAllConfigDataIslandTypeInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataIslandTypeInfoEx.__Gen_Delegate_Imp346(this);
            }
            return EnumerateConfigDataIslandTypeInfo();
        }

        /// <summary>
        /// Enumeration reflects the table's content at iteration time, not at the moment the Ex
        /// accessor was called.
        /// </summary>
        private System.Collections.IEnumerable EnumerateConfigDataIslandTypeInfo()
        {
            foreach (var item in m_ConfigDataIslandTypeInfoData)
            {
                yield return item;
            }
        }

        /// <summary>
        /// ItemDropInfo lookup by key, returning null when no drop entry exists for it.
        /// </summary>
        public ConfigDataItemDropInfo GetConfigDataItemDropInfo(int key)
        {
            if (__Hotfix_GetConfigDataItemDropInfo != null)
            {
                // A non-null field replaces the whole lookup, including the null-on-miss
                // behaviour, with whatever the delegate does.
                return __Hotfix_GetConfigDataItemDropInfo.__Gen_Delegate_Imp629(this, key);
            }
            ConfigDataItemDropInfo cfg;
            if (m_ConfigDataItemDropInfoData.TryGetValue(key, out cfg))
            {
                return cfg;
            }
            return null;
        }

        /// <summary>
        /// Returns the live drop table shared with the per-key lookup and the enumerator.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ConfigDataItemDropInfo> GetAllConfigDataItemDropInfo()
        {
            if (__Hotfix_GetAllConfigDataItemDropInfo != null)
            {
                return __Hotfix_GetAllConfigDataItemDropInfo.__Gen_Delegate_Imp630(this);
            }
            return m_ConfigDataItemDropInfoData;
        }

        /// <summary>
        /// Gives object-typed elements; each wraps one key and its ConfigDataItemDropInfo entry.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataItemDropInfoEx()
        {
            if (__Hotfix_GetAllConfigDataItemDropInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataItemDropInfoEx.__Gen_Delegate_Imp346(this);
            }
            return EnumerateConfigDataItemDropInfo();
        }

        /// <summary>
        /// Lazily walks the drop table, yielding nothing for an empty one.
        /// </summary>
        private System.Collections.IEnumerable EnumerateConfigDataItemDropInfo()
        {
            foreach (var item in m_ConfigDataItemDropInfoData)
            {
                yield return item;
            }
        }

        /// <summary>
        /// ItemObtainSourceTypeInfo lookup; a key with no entry returns null.
        /// </summary>
        public ConfigDataItemObtainSourceTypeInfo GetConfigDataItemObtainSourceTypeInfo(int key)
        {
            if (__Hotfix_GetConfigDataItemObtainSourceTypeInfo != null)
            {
                return __Hotfix_GetConfigDataItemObtainSourceTypeInfo.__Gen_Delegate_Imp631(this, key);
            }
            ConfigDataItemObtainSourceTypeInfo cfg;
            // When the key is found, the stored entry is returned directly from the branch below.
            if (m_ConfigDataItemObtainSourceTypeInfoData.TryGetValue(key, out cfg))
            {
                return cfg;
            }
            return null;
        }

        /// <summary>
        /// The result is the same object on every call while the field stays null, so callers can
        /// keep it rather than fetching it repeatedly.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ConfigDataItemObtainSourceTypeInfo> GetAllConfigDataItemObtainSourceTypeInfo()
        {
            if (__Hotfix_GetAllConfigDataItemObtainSourceTypeInfo != null)
            {
                return __Hotfix_GetAllConfigDataItemObtainSourceTypeInfo.__Gen_Delegate_Imp632(this);
            }
            return m_ConfigDataItemObtainSourceTypeInfoData;
        }

        /// <summary>
        /// Deferred sequence over the obtain-source table; the field is checked before it is built.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataItemObtainSourceTypeInfoEx()
        {
            if (__Hotfix_GetAllConfigDataItemObtainSourceTypeInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataItemObtainSourceTypeInfoEx.__Gen_Delegate_Imp346(this);
            }
            return EnumerateConfigDataItemObtainSourceTypeInfo();
        }

        /// <summary>
        /// Yields boxed KeyValuePair&lt;int, ConfigDataItemObtainSourceTypeInfo&gt; items in
        /// dictionary order.
        /// </summary>
        private System.Collections.IEnumerable EnumerateConfigDataItemObtainSourceTypeInfo()
        {
            foreach (var item in m_ConfigDataItemObtainSourceTypeInfoData)
            {
                yield return item;
            }
        }

        /// <summary>
        /// LanguageInfo lookup; null is the only signal of a missing key.
        /// </summary>
        public ConfigDataLanguageInfo GetConfigDataLanguageInfo(int key)
        {
            if (__Hotfix_GetConfigDataLanguageInfo != null)
            {
                // Forwarding passes both this and the key, so the delegate can read or bypass this
                // instance's data.
                return __Hotfix_GetConfigDataLanguageInfo.__Gen_Delegate_Imp633(this, key);
            }
            ConfigDataLanguageInfo cfg;
            if (m_ConfigDataLanguageInfoData.TryGetValue(key, out cfg))
            {
                return cfg;
            }
            return null;
        }

        /// <summary>
        /// Shared LanguageInfo table reference; edits through it are not isolated to the caller.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ConfigDataLanguageInfo> GetAllConfigDataLanguageInfo()
        {
            if (__Hotfix_GetAllConfigDataLanguageInfo != null)
            {
                return __Hotfix_GetAllConfigDataLanguageInfo.__Gen_Delegate_Imp634(this);
            }
            return m_ConfigDataLanguageInfoData;
        }

        /// <summary>
        /// Returns a new iterator object per call when the field is null, each starting from the
        /// table's first entry.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataLanguageInfoEx()
        {
            if (__Hotfix_GetAllConfigDataLanguageInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataLanguageInfoEx.__Gen_Delegate_Imp346(this);
            }
            return EnumerateConfigDataLanguageInfo();
        }

        /// <summary>
        /// Iteration stops when the dictionary runs out of entries; there is no filtering of
        /// values.
        /// </summary>
        private System.Collections.IEnumerable EnumerateConfigDataLanguageInfo()
        {
            foreach (var item in m_ConfigDataLanguageInfoData)
            {
                yield return item;
            }
        }

        /// <summary>
        /// LaserDamageInfo lookup; for key 10 present its entry is returned, for key 10 absent null
        /// is returned.
        /// </summary>
        public ConfigDataLaserDamageInfo GetConfigDataLaserDamageInfo(int key)
        {
            if (__Hotfix_GetConfigDataLaserDamageInfo != null)
            {
                return __Hotfix_GetConfigDataLaserDamageInfo.__Gen_Delegate_Imp635(this, key);
            }
            ConfigDataLaserDamageInfo cfg;
            // Exact-match int lookup; there is no range or interpolation between neighbouring
            // keys.
            if (m_ConfigDataLaserDamageInfoData.TryGetValue(key, out cfg))
            {
                return cfg;
            }
            return null;
        }

        /// <summary>
        /// Gives the live LaserDamageInfo dictionary, the same one read by the per-key accessor.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ConfigDataLaserDamageInfo> GetAllConfigDataLaserDamageInfo()
        {
            if (__Hotfix_GetAllConfigDataLaserDamageInfo != null)
            {
                return __Hotfix_GetAllConfigDataLaserDamageInfo.__Gen_Delegate_Imp636(this);
            }
            return m_ConfigDataLaserDamageInfoData;
        }

        /// <summary>
        /// Callers iterate object elements; casting to the pair type exposes Key and Value.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataLaserDamageInfoEx()
        {
            if (__Hotfix_GetAllConfigDataLaserDamageInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataLaserDamageInfoEx.__Gen_Delegate_Imp346(this);
            }
            return EnumerateConfigDataLaserDamageInfo();
        }

        /// <summary>
        /// Reads the table only while iterating, so a table filled after this call is still seen in
        /// full.
        /// </summary>
        private System.Collections.IEnumerable EnumerateConfigDataLaserDamageInfo()
        {
            foreach (var item in m_ConfigDataLaserDamageInfoData)
            {
                yield return item;
            }
        }

        /// <summary>
        /// LastNameFeatsPoolInfo lookup; null on a missing key.
        /// </summary>
        public ConfigDataLastNameFeatsPoolInfo GetConfigDataLastNameFeatsPoolInfo(int key)
        {
            if (__Hotfix_GetConfigDataLastNameFeatsPoolInfo != null)
            {
                // The delegate's answer is final; the local table is not used as a fallback.
                return __Hotfix_GetConfigDataLastNameFeatsPoolInfo.__Gen_Delegate_Imp637(this, key);
            }
            ConfigDataLastNameFeatsPoolInfo cfg;
            if (m_ConfigDataLastNameFeatsPoolInfoData.TryGetValue(key, out cfg))
            {
                return cfg;
            }
            return null;
        }

        /// <summary>
        /// Returns the pool table itself; the caller and the loader share one instance.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ConfigDataLastNameFeatsPoolInfo> GetAllConfigDataLastNameFeatsPoolInfo()
        {
            if (__Hotfix_GetAllConfigDataLastNameFeatsPoolInfo != null)
            {
                return __Hotfix_GetAllConfigDataLastNameFeatsPoolInfo.__Gen_Delegate_Imp638(this);
            }
            return m_ConfigDataLastNameFeatsPoolInfoData;
        }

        /// <summary>
        /// Eager field check, lazy enumeration, as for the other tables in this block.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataLastNameFeatsPoolInfoEx()
        {
            if (__Hotfix_GetAllConfigDataLastNameFeatsPoolInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataLastNameFeatsPoolInfoEx.__Gen_Delegate_Imp346(this);
            }
            return EnumerateConfigDataLastNameFeatsPoolInfo();
        }

        /// <summary>
        /// One boxed pair is produced per table entry, per pass.
        /// </summary>
        private System.Collections.IEnumerable EnumerateConfigDataLastNameFeatsPoolInfo()
        {
            foreach (var item in m_ConfigDataLastNameFeatsPoolInfoData)
            {
                yield return item;
            }
        }

        /// <summary>
        /// LogicalSoundResTable lookup; a key not present returns null.
        /// </summary>
        public ConfigDataLogicalSoundResTable GetConfigDataLogicalSoundResTable(int key)
        {
            if (__Hotfix_GetConfigDataLogicalSoundResTable != null)
            {
                return __Hotfix_GetConfigDataLogicalSoundResTable.__Gen_Delegate_Imp639(this, key);
            }
            ConfigDataLogicalSoundResTable cfg;
            // TryGetValue leaves cfg null on failure, which the method turns into an explicit null
            // return.
            if (m_ConfigDataLogicalSoundResTableData.TryGetValue(key, out cfg))
            {
                return cfg;
            }
            return null;
        }

        /// <summary>
        /// Returns the sound table dictionary by reference, so Count and contents are always
        /// current.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ConfigDataLogicalSoundResTable> GetAllConfigDataLogicalSoundResTable()
        {
            if (__Hotfix_GetAllConfigDataLogicalSoundResTable != null)
            {
                return __Hotfix_GetAllConfigDataLogicalSoundResTable.__Gen_Delegate_Imp640(this);
            }
            return m_ConfigDataLogicalSoundResTableData;
        }

        /// <summary>
        /// Gives a non-generic sequence; elements need a cast to KeyValuePair&lt;int,
        /// ConfigDataLogicalSoundResTable&gt;.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataLogicalSoundResTableEx()
        {
            if (__Hotfix_GetAllConfigDataLogicalSoundResTableEx != null)
            {
                return __Hotfix_GetAllConfigDataLogicalSoundResTableEx.__Gen_Delegate_Imp346(this);
            }
            return EnumerateConfigDataLogicalSoundResTable();
        }

        /// <summary>
        /// Deferred loop over the sound table; changing the table during the loop can throw on the
        /// next step.
        /// </summary>
        private System.Collections.IEnumerable EnumerateConfigDataLogicalSoundResTable()
        {
            foreach (var item in m_ConfigDataLogicalSoundResTableData)
            {
                yield return item;
            }
        }

        /// <summary>
        /// MineralTypeInfo lookup; unknown keys yield null instead of an exception.
        /// </summary>
        public ConfigDataMineralTypeInfo GetConfigDataMineralTypeInfo(int key)
        {
            if (__Hotfix_GetConfigDataMineralTypeInfo != null)
            {
                // With the field non-null, both found and missing keys are handled entirely by the
                // delegate.
                return __Hotfix_GetConfigDataMineralTypeInfo.__Gen_Delegate_Imp641(this, key);
            }
            ConfigDataMineralTypeInfo cfg;
            if (m_ConfigDataMineralTypeInfoData.TryGetValue(key, out cfg))
            {
                return cfg;
            }
            return null;
        }

        /// <summary>
        /// Shared reference to the mineral table, with no defensive copy.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ConfigDataMineralTypeInfo> GetAllConfigDataMineralTypeInfo()
        {
            if (__Hotfix_GetAllConfigDataMineralTypeInfo != null)
            {
                return __Hotfix_GetAllConfigDataMineralTypeInfo.__Gen_Delegate_Imp642(this);
            }
            return m_ConfigDataMineralTypeInfoData;
        }

        /// <summary>
        /// Field checked at call time; the local branch returns an iterator that has not read
        /// anything yet.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataMineralTypeInfoEx()
        {
            if (__Hotfix_GetAllConfigDataMineralTypeInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataMineralTypeInfoEx.__Gen_Delegate_Imp346(this);
            }
            return EnumerateConfigDataMineralTypeInfo();
        }

        /// <summary>
        /// Yields boxed pairs from the mineral table in its internal order.
        /// </summary>
        private System.Collections.IEnumerable EnumerateConfigDataMineralTypeInfo()
        {
            foreach (var item in m_ConfigDataMineralTypeInfoData)
            {
                yield return item;
            }
        }

        /// <summary>
        /// MissileInfo lookup; for example key 2 present returns its entry, key 2 absent returns
        /// null.
        /// </summary>
        public ConfigDataMissileInfo GetConfigDataMissileInfo(int key)
        {
            if (__Hotfix_GetConfigDataMissileInfo != null)
            {
                return __Hotfix_GetConfigDataMissileInfo.__Gen_Delegate_Imp643(this, key);
            }
            ConfigDataMissileInfo cfg;
            // One lookup serves both the hit and the miss case.
            if (m_ConfigDataMissileInfoData.TryGetValue(key, out cfg))
            {
                return cfg;
            }
            return null;
        }

        /// <summary>
        /// Live missile table; callers should treat it as shared with every other accessor on this
        /// loader.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ConfigDataMissileInfo> GetAllConfigDataMissileInfo()
        {
            if (__Hotfix_GetAllConfigDataMissileInfo != null)
            {
                return __Hotfix_GetAllConfigDataMissileInfo.__Gen_Delegate_Imp644(this);
            }
            return m_ConfigDataMissileInfoData;
        }

        /// <summary>
        /// Elements arrive as object; each is a KeyValuePair&lt;int, ConfigDataMissileInfo&gt; on
        /// the local path.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataMissileInfoEx()
        {
            if (__Hotfix_GetAllConfigDataMissileInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataMissileInfoEx.__Gen_Delegate_Imp346(this);
            }
            return EnumerateConfigDataMissileInfo();
        }

        /// <summary>
        /// Nothing is read until iteration begins; each step yields the next missile entry.
        /// </summary>
        private System.Collections.IEnumerable EnumerateConfigDataMissileInfo()
        {
            foreach (var item in m_ConfigDataMissileInfoData)
            {
                yield return item;
            }
        }

        /// <summary>
        /// MonthlyCardInfo lookup; missing keys return null.
        /// </summary>
        public ConfigDataMonthlyCardInfo GetConfigDataMonthlyCardInfo(int key)
        {
            if (__Hotfix_GetConfigDataMonthlyCardInfo != null)
            {
                // The key and this go to the delegate unchanged; its result is returned without a
                // null check.
                return __Hotfix_GetConfigDataMonthlyCardInfo.__Gen_Delegate_Imp645(this, key);
            }
            ConfigDataMonthlyCardInfo cfg;
            if (m_ConfigDataMonthlyCardInfoData.TryGetValue(key, out cfg))
            {
                return cfg;
            }
            return null;
        }

        /// <summary>
        /// Returns the monthly-card table itself, so modifications through it change later lookups.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ConfigDataMonthlyCardInfo> GetAllConfigDataMonthlyCardInfo()
        {
            if (__Hotfix_GetAllConfigDataMonthlyCardInfo != null)
            {
                return __Hotfix_GetAllConfigDataMonthlyCardInfo.__Gen_Delegate_Imp646(this);
            }
            return m_ConfigDataMonthlyCardInfoData;
        }

        /// <summary>
        /// Same split as the other Ex accessors so the field check is not delayed until
        /// enumeration.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataMonthlyCardInfoEx()
        {
            if (__Hotfix_GetAllConfigDataMonthlyCardInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataMonthlyCardInfoEx.__Gen_Delegate_Imp346(this);
            }
            return EnumerateConfigDataMonthlyCardInfo();
        }

        /// <summary>
        /// Deferred enumeration of the monthly-card table; an empty table yields no elements.
        /// </summary>
        private System.Collections.IEnumerable EnumerateConfigDataMonthlyCardInfo()
        {
            foreach (var item in m_ConfigDataMonthlyCardInfoData)
            {
                yield return item;
            }
        }

        /// <summary>
        /// MonthlyCardPriviledgeTypeInfo lookup; a key with no entry gives null.
        /// </summary>
        public ConfigDataMonthlyCardPriviledgeTypeInfo GetConfigDataMonthlyCardPriviledgeTypeInfo(int key)
        {
            if (__Hotfix_GetConfigDataMonthlyCardPriviledgeTypeInfo != null)
            {
                return __Hotfix_GetConfigDataMonthlyCardPriviledgeTypeInfo.__Gen_Delegate_Imp647(this, key);
            }
            ConfigDataMonthlyCardPriviledgeTypeInfo cfg;
            // Exact key match through the dictionary's hash lookup.
            if (m_ConfigDataMonthlyCardPriviledgeTypeInfoData.TryGetValue(key, out cfg))
            {
                return cfg;
            }
            return null;
        }

        /// <summary>
        /// Gives the live table shared with the per-key lookup and the iterator below.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ConfigDataMonthlyCardPriviledgeTypeInfo> GetAllConfigDataMonthlyCardPriviledgeTypeInfo()
        {
            if (__Hotfix_GetAllConfigDataMonthlyCardPriviledgeTypeInfo != null)
            {
                return __Hotfix_GetAllConfigDataMonthlyCardPriviledgeTypeInfo.__Gen_Delegate_Imp648(this);
            }
            return m_ConfigDataMonthlyCardPriviledgeTypeInfoData;
        }

        /// <summary>
        /// Non-generic result; callers must cast elements to read the entries.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataMonthlyCardPriviledgeTypeInfoEx()
        {
            if (__Hotfix_GetAllConfigDataMonthlyCardPriviledgeTypeInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataMonthlyCardPriviledgeTypeInfoEx.__Gen_Delegate_Imp346(this);
            }
            return EnumerateConfigDataMonthlyCardPriviledgeTypeInfo();
        }

        /// <summary>
        /// Yields each stored pair once per pass, in dictionary order.
        /// </summary>
        private System.Collections.IEnumerable EnumerateConfigDataMonthlyCardPriviledgeTypeInfo()
        {
            foreach (var item in m_ConfigDataMonthlyCardPriviledgeTypeInfoData)
            {
                yield return item;
            }
        }

        /// <summary>
        /// NormalItemInfo lookup; returns the stored entry or null.
        /// </summary>
        public ConfigDataNormalItemInfo GetConfigDataNormalItemInfo(int key)
        {
            if (__Hotfix_GetConfigDataNormalItemInfo != null)
            {
                // When set, the delegate answers for every key, including keys the local table
                // lacks.
                return __Hotfix_GetConfigDataNormalItemInfo.__Gen_Delegate_Imp649(this, key);
            }
            ConfigDataNormalItemInfo cfg;
            if (m_ConfigDataNormalItemInfoData.TryGetValue(key, out cfg))
            {
                return cfg;
            }
            return null;
        }

        /// <summary>
        /// Returns the normal-item table by reference, not as a snapshot.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ConfigDataNormalItemInfo> GetAllConfigDataNormalItemInfo()
        {
            if (__Hotfix_GetAllConfigDataNormalItemInfo != null)
            {
                return __Hotfix_GetAllConfigDataNormalItemInfo.__Gen_Delegate_Imp650(this);
            }
            return m_ConfigDataNormalItemInfoData;
        }

        /// <summary>
        /// Checks the field eagerly; the returned iterator reads the table lazily.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataNormalItemInfoEx()
        {
            if (__Hotfix_GetAllConfigDataNormalItemInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataNormalItemInfoEx.__Gen_Delegate_Imp346(this);
            }
            return EnumerateConfigDataNormalItemInfo();
        }

        /// <summary>
        /// Walks the normal-item table during the caller's loop, boxing each pair to object.
        /// </summary>
        private System.Collections.IEnumerable EnumerateConfigDataNormalItemInfo()
        {
            foreach (var item in m_ConfigDataNormalItemInfoData)
            {
                yield return item;
            }
        }

        /// <summary>
        /// NpcCaptainFeatsBookInfo lookup; null means the key has no entry.
        /// </summary>
        public ConfigDataNpcCaptainFeatsBookInfo GetConfigDataNpcCaptainFeatsBookInfo(int key)
        {
            if (__Hotfix_GetConfigDataNpcCaptainFeatsBookInfo != null)
            {
                return __Hotfix_GetConfigDataNpcCaptainFeatsBookInfo.__Gen_Delegate_Imp651(this, key);
            }
            ConfigDataNpcCaptainFeatsBookInfo cfg;
            // Single hash probe; on success the entry is returned from the branch below.
            if (m_ConfigDataNpcCaptainFeatsBookInfoData.TryGetValue(key, out cfg))
            {
                return cfg;
            }
            return null;
        }

        /// <summary>
        /// Shared feats-book table reference; changes through it are seen by all accessors.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ConfigDataNpcCaptainFeatsBookInfo> GetAllConfigDataNpcCaptainFeatsBookInfo()
        {
            if (__Hotfix_GetAllConfigDataNpcCaptainFeatsBookInfo != null)
            {
                return __Hotfix_GetAllConfigDataNpcCaptainFeatsBookInfo.__Gen_Delegate_Imp652(this);
            }
            return m_ConfigDataNpcCaptainFeatsBookInfoData;
        }

        /// <summary>
        /// Returns a deferred sequence over the feats-book table when the field is null.
        /// </summary>
        public System.Collections.IEnumerable GetAllConfigDataNpcCaptainFeatsBookInfoEx()
        {
            if (__Hotfix_GetAllConfigDataNpcCaptainFeatsBookInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataNpcCaptainFeatsBookInfoEx.__Gen_Delegate_Imp346(this);
            }
            return EnumerateConfigDataNpcCaptainFeatsBookInfo();
        }

        /// <summary>
        /// Yields boxed KeyValuePair&lt;int, ConfigDataNpcCaptainFeatsBookInfo&gt; items as
        /// iteration proceeds.
        /// </summary>
        private System.Collections.IEnumerable EnumerateConfigDataNpcCaptainFeatsBookInfo()
        {
            foreach (var item in m_ConfigDataNpcCaptainFeatsBookInfoData)
            {
                yield return item;
            }
        }

        /// <summary>
        /// NpcCaptainFeatsInfo lookup; for a key with no entry the result is null.
        /// </summary>
        public ConfigDataNpcCaptainFeatsInfo GetConfigDataNpcCaptainFeatsInfo(int key)
        {
            if (__Hotfix_GetConfigDataNpcCaptainFeatsInfo != null)
            {
                // The delegate's result, null included, is returned without consulting the local
                // table.
                return __Hotfix_GetConfigDataNpcCaptainFeatsInfo.__Gen_Delegate_Imp653(this, key);
            }
            ConfigDataNpcCaptainFeatsInfo cfg;
            if (m_ConfigDataNpcCaptainFeatsInfoData.TryGetValue(key, out cfg))
            {
                return cfg;
            }
            return null;
        }

        /// <summary>
        /// Returns the feats table itself, the same dictionary GetConfigDataNpcCaptainFeatsInfo
        /// reads.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ConfigDataNpcCaptainFeatsInfo> GetAllConfigDataNpcCaptainFeatsInfo()
        {
            if (__Hotfix_GetAllConfigDataNpcCaptainFeatsInfo != null)
            {
                return __Hotfix_GetAllConfigDataNpcCaptainFeatsInfo.__Gen_Delegate_Imp654(this);
            }
            // Callers holding this reference see later changes to the table, since nothing is
            // copied.
            return m_ConfigDataNpcCaptainFeatsInfoData;
        }
    }
}
