/*
 * Serves lookups into config tables that the loader keeps as int-keyed dictionaries, one m_...Data
 * field per table type. Most tables have three access paths over the same backing dictionary: a
 * single-key getter that returns the entry or null, a getter that hands back the dictionary object
 * itself, and an iterator that lazily yields only the values as untyped objects. None of these
 * methods copies, creates or changes data, so results reflect whatever the fields hold at call
 * time. Every caller that receives a dictionary shares it with every other caller of the loader.
 */
using System.Collections;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : EllaLio.ZendaNex.Runtime.ConfigData.ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// Returns the live dictionary rather than a copy, so adding, removing or replacing entries
        /// through the result changes what every later lookup on this loader sees.
        /// </summary>
        public Dictionary<int, ConfigDataPredefineGuildMomentsInfo> GetAllConfigDataPredefineGuildMomentsInfo()
        {
            return m_ConfigDataPredefineGuildMomentsInfoData; 
        }
        /// <summary>
        /// Iterator method: none of its body runs until the caller enumerates, and each enumeration
        /// walks the dictionary afresh. Because the return type is non-generic IEnumerable, each
        /// item arrives as object and must be cast to ConfigDataPredefineGuildMomentsInfo, and the
        /// keys are dropped.
        /// </summary>
        public IEnumerable GetAllConfigDataPredefineGuildMomentsInfoEx()
        {
            // Changing the dictionary while this loop is suspended between yields makes the next
            // MoveNext throw InvalidOperationException, because Dictionary enumeration requires an
            // unmodified collection.
            foreach (var kvp in m_ConfigDataPredefineGuildMomentsInfoData)
                {
                    // Yield order follows the dictionary's internal order, which Dictionary
                    // guarantees to be neither key order nor insertion order, so callers must not
                    // depend on it.
                    yield return kvp.Value;
                }
        }

        /// <summary>
        /// Returns null for an absent key instead of throwing, so callers must null-check. For
        /// example, with entries under keys 1 and 5, passing 5 returns that entry and passing 7
        /// returns null.
        /// </summary>
        public ConfigDataPredefineMailInfo GetConfigDataPredefineMailInfo(int key)
        {
            ConfigDataPredefineMailInfo value = null;
            // A single TryGetValue does the hash lookup once; indexing with [key] would throw
            // KeyNotFoundException on a missing id instead of reaching the null return.
            if (m_ConfigDataPredefineMailInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            // TryGetValue already leaves value as null on a miss, so this line gives the same
            // result as returning value.
            return null;
        }

        /// <summary>
        /// The caller gets the loader's own ConfigDataPredefineMailInfo table, and its Count is the
        /// number of entries currently held.
        /// </summary>
        public Dictionary<int, ConfigDataPredefineMailInfo> GetAllConfigDataPredefineMailInfo()
        {
            return m_ConfigDataPredefineMailInfoData; 
        }
        /// <summary>
        /// Each foreach over the result restarts the loop from the dictionary's first entry, so
        /// every repeated pass costs a full walk of the table.
        /// </summary>
        public IEnumerable GetAllConfigDataPredefineMailInfoEx()
        {
            foreach (var kvp in m_ConfigDataPredefineMailInfoData)
                {
                    yield return kvp.Value;
                }
        }

        /// <summary>
        /// Any int is a valid argument, including 0 and negative values. Whether it finds an entry
        /// depends only on the keys present in m_ConfigDataPreDefineNpcCaptainStaticInfoData.
        /// </summary>
        public ConfigDataPreDefineNpcCaptainStaticInfo GetConfigDataPreDefineNpcCaptainStaticInfo(int key)
        {
            ConfigDataPreDefineNpcCaptainStaticInfo value = null;
            if (m_ConfigDataPreDefineNpcCaptainStaticInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        /// <summary>
        /// Keys in the returned dictionary are unique by construction, so a caller iterating keys
        /// sees each id exactly once.
        /// </summary>
        public Dictionary<int, ConfigDataPreDefineNpcCaptainStaticInfo> GetAllConfigDataPreDefineNpcCaptainStaticInfo()
        {
            return m_ConfigDataPreDefineNpcCaptainStaticInfoData; 
        }
        /// <summary>
        /// Yields values only. A caller that also needs the int id should use the dictionary getter
        /// and iterate its KeyValuePair entries instead.
        /// </summary>
        public IEnumerable GetAllConfigDataPreDefineNpcCaptainStaticInfoEx()
        {
            foreach (var kvp in m_ConfigDataPreDefineNpcCaptainStaticInfoData)
                {
                    yield return kvp.Value;
                }
        }

        /// <summary>
        /// One hash probe on an int key, so lookup cost does not grow with the size of the table.
        /// </summary>
        public ConfigDataProduceBlueprintInfo GetConfigDataProduceBlueprintInfo(int key)
        {
            ConfigDataProduceBlueprintInfo value = null;
            if (m_ConfigDataProduceBlueprintInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataProduceBlueprintInfo> GetAllConfigDataProduceBlueprintInfo()
        {
            return m_ConfigDataProduceBlueprintInfoData; 
        }
        public IEnumerable GetAllConfigDataProduceBlueprintInfoEx()
        {
            foreach (var kvp in m_ConfigDataProduceBlueprintInfoData)
                {
                    yield return kvp.Value;
                }
        }

        /// <summary>
        /// A null result means only that no entry has this key. It does not distinguish an id that
        /// was never configured from a table that is empty.
        /// </summary>
        public ConfigDataProduceUnlockInfo GetConfigDataProduceUnlockInfo(int key)
        {
            ConfigDataProduceUnlockInfo value = null;
            if (m_ConfigDataProduceUnlockInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataProduceUnlockInfo> GetAllConfigDataProduceUnlockInfo()
        {
            return m_ConfigDataProduceUnlockInfoData; 
        }
        public IEnumerable GetAllConfigDataProduceUnlockInfoEx()
        {
            foreach (var kvp in m_ConfigDataProduceUnlockInfoData)
                {
                    yield return kvp.Value;
                }
        }

        /// <summary>
        /// Each single-key getter in this file follows this pattern, differing only in value type
        /// and backing field. A new table therefore needs a matching field plus all three methods
        /// with both names changed consistently.
        /// </summary>
        public ConfigDataProfessionFeatsPoolInfo GetConfigDataProfessionFeatsPoolInfo(int key)
        {
            ConfigDataProfessionFeatsPoolInfo value = null;
            if (m_ConfigDataProfessionFeatsPoolInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataProfessionFeatsPoolInfo> GetAllConfigDataProfessionFeatsPoolInfo()
        {
            return m_ConfigDataProfessionFeatsPoolInfoData; 
        }
        public IEnumerable GetAllConfigDataProfessionFeatsPoolInfoEx()
        {
            foreach (var kvp in m_ConfigDataProfessionFeatsPoolInfoData)
                {
                    yield return kvp.Value;
                }
        }

        /// <summary>
        /// Worked case: if m_ConfigDataPropertiesInfoData holds ids 10, 20 and 30, passing 20
        /// returns that entry. Passing 15 returns null, because keys are matched exactly and not by
        /// nearest value.
        /// </summary>
        public ConfigDataPropertiesInfo GetConfigDataPropertiesInfo(int key)
        {
            ConfigDataPropertiesInfo value = null;
            if (m_ConfigDataPropertiesInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataPropertiesInfo> GetAllConfigDataPropertiesInfo()
        {
            return m_ConfigDataPropertiesInfoData; 
        }
        public IEnumerable GetAllConfigDataPropertiesInfoEx()
        {
            foreach (var kvp in m_ConfigDataPropertiesInfoData)
                {
                    yield return kvp.Value;
                }
        }

        /// <summary>
        /// The value type is assigned null, so it is a reference type, and the object returned is
        /// the stored instance itself. Changing its fields alters the entry that later lookups of
        /// the same key return.
        /// </summary>
        public ConfigDataPVPSignalRatioInfo GetConfigDataPVPSignalRatioInfo(int key)
        {
            ConfigDataPVPSignalRatioInfo value = null;
            if (m_ConfigDataPVPSignalRatioInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataPVPSignalRatioInfo> GetAllConfigDataPVPSignalRatioInfo()
        {
            return m_ConfigDataPVPSignalRatioInfoData; 
        }
        public IEnumerable GetAllConfigDataPVPSignalRatioInfoEx()
        {
            foreach (var kvp in m_ConfigDataPVPSignalRatioInfoData)
                {
                    yield return kvp.Value;
                }
        }

        /// <summary>
        /// This table and the ConfigDataQuestAdditionRewardListInfo table below are separate
        /// dictionaries, so the same int id can name unrelated entries in each.
        /// </summary>
        public ConfigDataQuestAdditionRewardInfo GetConfigDataQuestAdditionRewardInfo(int key)
        {
            ConfigDataQuestAdditionRewardInfo value = null;
            if (m_ConfigDataQuestAdditionRewardInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataQuestAdditionRewardInfo> GetAllConfigDataQuestAdditionRewardInfo()
        {
            return m_ConfigDataQuestAdditionRewardInfoData; 
        }
        public IEnumerable GetAllConfigDataQuestAdditionRewardInfoEx()
        {
            foreach (var kvp in m_ConfigDataQuestAdditionRewardInfoData)
                {
                    yield return kvp.Value;
                }
        }

        public ConfigDataQuestAdditionRewardListInfo GetConfigDataQuestAdditionRewardListInfo(int key)
        {
            ConfigDataQuestAdditionRewardListInfo value = null;
            if (m_ConfigDataQuestAdditionRewardListInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataQuestAdditionRewardListInfo> GetAllConfigDataQuestAdditionRewardListInfo()
        {
            return m_ConfigDataQuestAdditionRewardListInfoData; 
        }
        public IEnumerable GetAllConfigDataQuestAdditionRewardListInfoEx()
        {
            foreach (var kvp in m_ConfigDataQuestAdditionRewardListInfoData)
                {
                    yield return kvp.Value;
                }
        }

        /// <summary>
        /// The key here is this table's own int id. Passing an id taken from another quest table
        /// finds an entry only if the same number also happens to be a key here.
        /// </summary>
        public ConfigDataQuestCompleteCondParamEx GetConfigDataQuestCompleteCondParamEx(int key)
        {
            ConfigDataQuestCompleteCondParamEx value = null;
            if (m_ConfigDataQuestCompleteCondParamExData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataQuestCompleteCondParamEx> GetAllConfigDataQuestCompleteCondParamEx()
        {
            return m_ConfigDataQuestCompleteCondParamExData; 
        }
        /// <summary>
        /// The name ends in ExEx because the iterator suffix Ex is appended to a type name that
        /// already ends in Ex. Like the other iterators, it yields the stored values.
        /// </summary>
        public IEnumerable GetAllConfigDataQuestCompleteCondParamExEx()
        {
            foreach (var kvp in m_ConfigDataQuestCompleteCondParamExData)
                {
                    yield return kvp.Value;
                }
        }

        /// <summary>
        /// A miss returns null, not an empty string or a default object, so code that formats or
        /// reads the result must test for null first.
        /// </summary>
        public ConfigDataQuestEnvirmentCustomString GetConfigDataQuestEnvirmentCustomString(int key)
        {
            ConfigDataQuestEnvirmentCustomString value = null;
            if (m_ConfigDataQuestEnvirmentCustomStringData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataQuestEnvirmentCustomString> GetAllConfigDataQuestEnvirmentCustomString()
        {
            return m_ConfigDataQuestEnvirmentCustomStringData; 
        }
        public IEnumerable GetAllConfigDataQuestEnvirmentCustomStringEx()
        {
            foreach (var kvp in m_ConfigDataQuestEnvirmentCustomStringData)
                {
                    yield return kvp.Value;
                }
        }

        /// <summary>
        /// Safe to call with any id. It throws only if the backing dictionary field itself is null,
        /// since TryGetValue then has no instance to run on.
        /// </summary>
        public ConfigDataQuestEnvirmentInstanceInfo GetConfigDataQuestEnvirmentInstanceInfo(int key)
        {
            ConfigDataQuestEnvirmentInstanceInfo value = null;
            if (m_ConfigDataQuestEnvirmentInstanceInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataQuestEnvirmentInstanceInfo> GetAllConfigDataQuestEnvirmentInstanceInfo()
        {
            return m_ConfigDataQuestEnvirmentInstanceInfoData; 
        }
        public IEnumerable GetAllConfigDataQuestEnvirmentInstanceInfoEx()
        {
            foreach (var kvp in m_ConfigDataQuestEnvirmentInstanceInfoData)
                {
                    yield return kvp.Value;
                }
        }

        /// <summary>
        /// Returns the stored entry, not a copy, so mutating the result is visible to every later
        /// GetConfigDataQuestGrandFactionRewardInfo call with the same key.
        /// </summary>
        public ConfigDataQuestGrandFactionRewardInfo GetConfigDataQuestGrandFactionRewardInfo(int key)
        {
            ConfigDataQuestGrandFactionRewardInfo value = null;
            if (m_ConfigDataQuestGrandFactionRewardInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataQuestGrandFactionRewardInfo> GetAllConfigDataQuestGrandFactionRewardInfo()
        {
            return m_ConfigDataQuestGrandFactionRewardInfoData; 
        }
        public IEnumerable GetAllConfigDataQuestGrandFactionRewardInfoEx()
        {
            foreach (var kvp in m_ConfigDataQuestGrandFactionRewardInfoData)
                {
                    yield return kvp.Value;
                }
        }

        /// <summary>
        /// Example: GetConfigDataQuestInfo(0) returns null unless an entry is stored under id 0,
        /// because zero gets no special treatment as a key.
        /// </summary>
        public ConfigDataQuestInfo GetConfigDataQuestInfo(int key)
        {
            ConfigDataQuestInfo value = null;
            if (m_ConfigDataQuestInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataQuestInfo> GetAllConfigDataQuestInfo()
        {
            return m_ConfigDataQuestInfoData; 
        }
        public IEnumerable GetAllConfigDataQuestInfoEx()
        {
            foreach (var kvp in m_ConfigDataQuestInfoData)
                {
                    yield return kvp.Value;
                }
        }

        /// <summary>
        /// Exact int match on m_ConfigDataQuestItemInfoData. Ids missing from that table come back
        /// as null rather than raising an error.
        /// </summary>
        public ConfigDataQuestItemInfo GetConfigDataQuestItemInfo(int key)
        {
            ConfigDataQuestItemInfo value = null;
            if (m_ConfigDataQuestItemInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataQuestItemInfo> GetAllConfigDataQuestItemInfo()
        {
            return m_ConfigDataQuestItemInfoData; 
        }
        public IEnumerable GetAllConfigDataQuestItemInfoEx()
        {
            foreach (var kvp in m_ConfigDataQuestItemInfoData)
                {
                    yield return kvp.Value;
                }
        }

        /// <summary>
        /// The same id passed to GetConfigDataQuestInfo and to this method reads two independent
        /// tables, so a hit in one says nothing about the other.
        /// </summary>
        public ConfigDataQuestLevelInfo GetConfigDataQuestLevelInfo(int key)
        {
            ConfigDataQuestLevelInfo value = null;
            if (m_ConfigDataQuestLevelInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataQuestLevelInfo> GetAllConfigDataQuestLevelInfo()
        {
            return m_ConfigDataQuestLevelInfoData; 
        }
        public IEnumerable GetAllConfigDataQuestLevelInfoEx()
        {
            foreach (var kvp in m_ConfigDataQuestLevelInfoData)
                {
                    yield return kvp.Value;
                }
        }

        /// <summary>
        /// The whole stored pool entry is returned. Any random choice among its contents has to be
        /// made by the caller, because this getter makes none.
        /// </summary>
        public ConfigDataRandomQuestPoolInfo GetConfigDataRandomQuestPoolInfo(int key)
        {
            ConfigDataRandomQuestPoolInfo value = null;
            if (m_ConfigDataRandomQuestPoolInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataRandomQuestPoolInfo> GetAllConfigDataRandomQuestPoolInfo()
        {
            return m_ConfigDataRandomQuestPoolInfoData; 
        }
        public IEnumerable GetAllConfigDataRandomQuestPoolInfoEx()
        {
            foreach (var kvp in m_ConfigDataRandomQuestPoolInfoData)
                {
                    yield return kvp.Value;
                }
        }

        /// <summary>
        /// A plain keyed read with no range check, so an id outside the configured ranks simply
        /// yields null.
        /// </summary>
        public ConfigDataRankInfo GetConfigDataRankInfo(int key)
        {
            ConfigDataRankInfo value = null;
            if (m_ConfigDataRankInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataRankInfo> GetAllConfigDataRankInfo()
        {
            return m_ConfigDataRankInfoData; 
        }
        public IEnumerable GetAllConfigDataRankInfoEx()
        {
            foreach (var kvp in m_ConfigDataRankInfoData)
                {
                    yield return kvp.Value;
                }
        }

        /// <summary>
        /// The active table and the pool table below are looked up independently. Fetching from one
        /// never reads or checks the other.
        /// </summary>
        public ConfigDataRareWormholeActiveInfo GetConfigDataRareWormholeActiveInfo(int key)
        {
            ConfigDataRareWormholeActiveInfo value = null;
            if (m_ConfigDataRareWormholeActiveInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataRareWormholeActiveInfo> GetAllConfigDataRareWormholeActiveInfo()
        {
            return m_ConfigDataRareWormholeActiveInfoData; 
        }
        public IEnumerable GetAllConfigDataRareWormholeActiveInfoEx()
        {
            foreach (var kvp in m_ConfigDataRareWormholeActiveInfoData)
                {
                    yield return kvp.Value;
                }
        }

        /// <summary>
        /// Returns null on a miss, like its neighbours, so a caller that combines this with
        /// GetConfigDataRareWormholeActiveInfo must check both results.
        /// </summary>
        public ConfigDataRareWormholePoolInfo GetConfigDataRareWormholePoolInfo(int key)
        {
            ConfigDataRareWormholePoolInfo value = null;
            if (m_ConfigDataRareWormholePoolInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataRareWormholePoolInfo> GetAllConfigDataRareWormholePoolInfo()
        {
            return m_ConfigDataRareWormholePoolInfoData; 
        }
        public IEnumerable GetAllConfigDataRareWormholePoolInfoEx()
        {
            foreach (var kvp in m_ConfigDataRareWormholePoolInfoData)
                {
                    yield return kvp.Value;
                }
        }

        /// <summary>
        /// The only check made here is whether the id exists. Any use of the entry, and any
        /// validation of its fields, is left to the caller.
        /// </summary>
        public ConfigDataRechargeItemInfo GetConfigDataRechargeItemInfo(int key)
        {
            ConfigDataRechargeItemInfo value = null;
            if (m_ConfigDataRechargeItemInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataRechargeItemInfo> GetAllConfigDataRechargeItemInfo()
        {
            return m_ConfigDataRechargeItemInfoData; 
        }
        public IEnumerable GetAllConfigDataRechargeItemInfoEx()
        {
            foreach (var kvp in m_ConfigDataRechargeItemInfoData)
                {
                    yield return kvp.Value;
                }
        }

        /// <summary>
        /// Keyed lookup into m_ConfigDataRechargeRewardItemDescData, returning the stored
        /// descriptor or null.
        /// </summary>
        public ConfigDataRechargeRewardItemDesc GetConfigDataRechargeRewardItemDesc(int key)
        {
            ConfigDataRechargeRewardItemDesc value = null;
            if (m_ConfigDataRechargeRewardItemDescData.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public Dictionary<int, ConfigDataRechargeRewardItemDesc> GetAllConfigDataRechargeRewardItemDesc()
        {
            return m_ConfigDataRechargeRewardItemDescData; 
        }
        /// <summary>
        /// The iterator reads the backing field when enumeration starts, not when this method is
        /// called. If the field is reassigned in between, the sequence walks the new dictionary.
        /// </summary>
        public IEnumerable GetAllConfigDataRechargeRewardItemDescEx()
        {
            foreach (var kvp in m_ConfigDataRechargeRewardItemDescData)
                {
                    yield return kvp.Value;
                }
        }

        /// <summary>
        /// Worked case: with a category stored under id 3, passing 3 returns it and passing 4
        /// returns null. A negative id behaves like any other missing key.
        /// </summary>
        public ConfigDataResourceShopItemCategoryInfo GetConfigDataResourceShopItemCategoryInfo(int key)
        {
            ConfigDataResourceShopItemCategoryInfo value = null;
            // The out parameter receives the stored reference on a hit, so the object returned is
            // the same instance held in the table.
            if (m_ConfigDataResourceShopItemCategoryInfoData.TryGetValue(key, out value))
            {
                return value;
            }
            // A miss ends here with null. Callers that treat null as "no category" must not
            // dereference the result without checking it.
            return null;
        }

    }
}
