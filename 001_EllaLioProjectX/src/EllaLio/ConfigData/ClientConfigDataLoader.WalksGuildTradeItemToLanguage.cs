/*
 * Exposes each loaded config table in this part of the loader as a non-generic IEnumerable of its
 * row objects, with one method per row type. Each method is an iterator over an int-keyed field of
 * key/value pairs, yielding only the values and dropping the keys. Iteration is deferred, so a
 * table is read only when a caller enumerates it, and the caller sees the table's contents at that
 * moment.
 */
using System.Collections;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.ConfigData;

namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// Yields every ConfigDataGuildTradeItemInfo row. Items arrive typed as object, so callers
        /// must cast them back to the row type.
        /// </summary>
        public IEnumerable GetEnumerator_ConfigDataGuildTradeItemInfo()
        {
            // The int key is not passed on, so a caller that needs the id cannot get it from this
            // sequence. Rows come out in the collection's own enumeration order, with no sorting
            // or filtering here.
            foreach (KeyValuePair<int, ConfigDataGuildTradeItemInfo> kvp in loadedConfigDatas_ConfigDataGuildTradeItemInfo)
            {
                yield return kvp.Value;

            }
        }
        public IEnumerable GetEnumerator_ConfigDataGuildTradePortLevelDetailInfo()
        {
            foreach (KeyValuePair<int, ConfigDataGuildTradePortLevelDetailInfo> kvp in loadedConfigDatas_ConfigDataGuildTradePortLevelDetailInfo)
            {
                yield return kvp.Value;

            }
        }
        /// <summary>
        /// An empty table gives an empty sequence rather than null, because the loop simply ends.
        /// If the field itself is null, the exception appears at the first MoveNext, not when this
        /// method is called.
        /// </summary>
        public IEnumerable GetEnumerator_ConfigDataHangerUnlockInfo()
        {
            foreach (KeyValuePair<int, ConfigDataHangerUnlockInfo> kvp in loadedConfigDatas_ConfigDataHangerUnlockInfo)
            {
                yield return kvp.Value;

            }
        }
        public IEnumerable GetEnumerator_ConfigDataHelloDailog4FuncNpc()
        {
            foreach (KeyValuePair<int, ConfigDataHelloDailog4FuncNpc> kvp in loadedConfigDatas_ConfigDataHelloDailog4FuncNpc)
            {
                yield return kvp.Value;

            }
        }
        public IEnumerable GetEnumerator_ConfigDataHelloDailog4Npc()
        {
            foreach (KeyValuePair<int, ConfigDataHelloDailog4Npc> kvp in loadedConfigDatas_ConfigDataHelloDailog4Npc)
            {
                yield return kvp.Value;

            }
        }
        /// <summary>
        /// Calling this method runs none of its body. Each GetEnumerator on the result starts a
        /// fresh pass over the field, so enumerating twice reads the table twice.
        /// </summary>
        public IEnumerable GetEnumerator_ConfigDataHireCaptainHelloDailog()
        {
            foreach (KeyValuePair<int, ConfigDataHireCaptainHelloDailog> kvp in loadedConfigDatas_ConfigDataHireCaptainHelloDailog)
            {
                yield return kvp.Value;

            }
        }
        public IEnumerable GetEnumerator_ConfigDataHiredCaptainSubRankInfo()
        {
            foreach (KeyValuePair<int, ConfigDataHiredCaptainSubRankInfo> kvp in loadedConfigDatas_ConfigDataHiredCaptainSubRankInfo)
            {
                yield return kvp.Value;

            }
        }
        /// <summary>
        /// Follows the same pattern as the methods above. Only the row type and the field it walks
        /// differ, so a new table needs both changed together.
        /// </summary>
        public IEnumerable GetEnumerator_ConfigDataIncCriminalLevelInfo()
        {
            foreach (KeyValuePair<int, ConfigDataIncCriminalLevelInfo> kvp in loadedConfigDatas_ConfigDataIncCriminalLevelInfo)
            {
                yield return kvp.Value;

            }
        }
        public IEnumerable GetEnumerator_ConfigDataInfectInfo()
        {
            foreach (KeyValuePair<int, ConfigDataInfectInfo> kvp in loadedConfigDatas_ConfigDataInfectInfo)
            {
                yield return kvp.Value;

            }
        }
        public IEnumerable GetEnumerator_ConfigDataInputTypeInfo()
        {
            foreach (KeyValuePair<int, ConfigDataInputTypeInfo> kvp in loadedConfigDatas_ConfigDataInputTypeInfo)
            {
                yield return kvp.Value;

            }
        }
        public IEnumerable GetEnumerator_ConfigDataIslandStarGroupInfo()
        {
            foreach (KeyValuePair<int, ConfigDataIslandStarGroupInfo> kvp in loadedConfigDatas_ConfigDataIslandStarGroupInfo)
            {
                yield return kvp.Value;

            }
        }
        /// <summary>
        /// A table that changes during a pass is subject to its collection's own rules for
        /// modification during enumeration. This iterator adds no locking or copying.
        /// </summary>
        public IEnumerable GetEnumerator_ConfigDataIslandTypeInfo()
        {
            foreach (KeyValuePair<int, ConfigDataIslandTypeInfo> kvp in loadedConfigDatas_ConfigDataIslandTypeInfo)
            {
                yield return kvp.Value;

            }
        }
        public IEnumerable GetEnumerator_ConfigDataItemDropInfo()
        {
            foreach (KeyValuePair<int, ConfigDataItemDropInfo> kvp in loadedConfigDatas_ConfigDataItemDropInfo)
            {
                yield return kvp.Value;

            }
        }
        public IEnumerable GetEnumerator_ConfigDataItemObtainSourceTypeInfo()
        {
            foreach (KeyValuePair<int, ConfigDataItemObtainSourceTypeInfo> kvp in loadedConfigDatas_ConfigDataItemObtainSourceTypeInfo)
            {
                yield return kvp.Value;

            }
        }
        /// <summary>
        /// Language rows are yielded like every other table here, value by value, with no filtering
        /// by language.
        /// </summary>
        public IEnumerable GetEnumerator_ConfigDataLanguageInfo()
        {
            foreach (KeyValuePair<int, ConfigDataLanguageInfo> kvp in loadedConfigDatas_ConfigDataLanguageInfo)
            {
                yield return kvp.Value;

            }
        }

    }
}
