/*
 * Gives the NPC tables access by position. GetTableRecords wraps a table dictionary in a
 * ConfigDataTableRecords, cached in m_tableRecordsDict under the dictionary object itself, and
 * each m_ConfigDataNpc...Loader property fetches the wrapper for its table. The wrapper keeps a
 * list copy of the dictionary's values and rebuilds it whenever the two counts differ, so
 * GetDataByIndex can turn a 1-based index into a row. Each wrapper is tied to one dictionary
 * instance: if a table field is set to a new dictionary, the next property read makes a new
 * wrapper for it, and the old wrapper stays in the cache.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.ConfigData;

namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// The rows of one table by position, numbered from 1 in the order they were read (the
        /// order of the table asset), as the GetAllConfigDataXEx walks of the NPC tables read them.
        /// </summary>
        private sealed class ConfigDataTableRecords<T> where T : class
        {
            /// <summary>
            /// Held by reference, not copied, so the count and the rows are read from the live
            /// table on each call.
            /// </summary>
            private readonly Dictionary<int, T> m_table;
            /// <summary>
            /// Empty until the first GetDataByIndex call, which fills it, because 0 differs from
            /// the count of any non-empty table.
            /// </summary>
            private readonly List<T> m_records = new List<T>();

            public ConfigDataTableRecords(Dictionary<int, T> table)
            {
                m_table = table;
            }

            /// <summary>
            /// Reads the table directly, so this can be larger than the list until the next
            /// GetDataByIndex call refreshes it.
            /// </summary>
            public int GetRecordsNum()
            {
                return m_table.Count;
            }

            /// <summary>
            /// The row at index (1 to GetRecordsNum()); null outside that range.
            /// </summary>
            public T GetDataByIndex(int index)
            {
                // Tables only grow while they load (rows are added, never removed), so a count
                // that differs from the list's means rows came in since it was taken.
                if (m_records.Count != m_table.Count)
                {
                    // The list is rebuilt whole rather than appended to: with 5 rows listed and 8
                    // in the table, it is cleared and refilled with all 8 in dictionary order.
                    m_records.Clear();
                    m_records.AddRange(m_table.Values);
                }
                // With 8 rows, index 1 gives the first row and 8 the last, while 0, -1 and 9 give
                // null rather than throwing; an empty table gives null for every index.
                if (index < 1 || index > m_records.Count)
                {
                    return null;
                }
                // Shifts the 1-based index to the list's 0-based slot.
                return m_records[index - 1];
            }
        }

        // Table dictionary -> its ConfigDataTableRecords, made on first use.
        private readonly Dictionary<object, object> m_tableRecordsDict = new Dictionary<object, object>();

        /// <summary>
        /// Returns the same wrapper for the same dictionary object on every call, so the list copy
        /// is built once per table and reused across walks.
        /// </summary>
        private ConfigDataTableRecords<T> GetTableRecords<T>(Dictionary<int, T> table) where T : class
        {
            object records;
            // The key is the dictionary reference, matched by default object equality, so two
            // tables with equal contents still get separate wrappers. A null table makes
            // TryGetValue throw ArgumentNullException.
            if (!m_tableRecordsDict.TryGetValue(table, out records))
            {
                records = new ConfigDataTableRecords<T>(table);
                m_tableRecordsDict.Add(table, records);
            }
            // The cast holds because each cache entry is only ever created here, with the T of the
            // dictionary that serves as its key.
            return (ConfigDataTableRecords<T>)records;
        }

        // The positional records of the NPC tables that the GetAllConfigDataXEx walks of
        // ClientConfigDataLoader.GettersNpcCaptainFeatsToNpcScriptDailog.cs read.
        private ConfigDataTableRecords<ConfigDataNpcCaptainFeatsInfo> m_ConfigDataNpcCaptainFeatsInfoLoader
        {
            // Each read of this property costs one cache lookup; after the first read, no new
            // wrapper is made.
            get { return GetTableRecords(m_ConfigDataNpcCaptainFeatsInfoData); }
        }

        private ConfigDataTableRecords<ConfigDataNpcCaptainFeatsLevelInfo> m_ConfigDataNpcCaptainFeatsLevelInfoLoader
        {
            get { return GetTableRecords(m_ConfigDataNpcCaptainFeatsLevelInfoData); }
        }

        private ConfigDataTableRecords<ConfigDataNpcCaptainGrowthInfo> m_ConfigDataNpcCaptainGrowthInfoLoader
        {
            get { return GetTableRecords(m_ConfigDataNpcCaptainGrowthInfoData); }
        }

        private ConfigDataTableRecords<ConfigDataNpcCaptainLevelInfo> m_ConfigDataNpcCaptainLevelInfoLoader
        {
            get { return GetTableRecords(m_ConfigDataNpcCaptainLevelInfoData); }
        }

        private ConfigDataTableRecords<ConfigDataNpcCaptainShipCompInfo> m_ConfigDataNpcCaptainShipCompInfoLoader
        {
            get { return GetTableRecords(m_ConfigDataNpcCaptainShipCompInfoData); }
        }

        private ConfigDataTableRecords<ConfigDataNpcCaptainShipGrowthInfo> m_ConfigDataNpcCaptainShipGrowthInfoLoader
        {
            get { return GetTableRecords(m_ConfigDataNpcCaptainShipGrowthInfoData); }
        }

        private ConfigDataTableRecords<ConfigDataNpcCaptainShipGrowthLineInfo> m_ConfigDataNpcCaptainShipGrowthLineInfoLoader
        {
            get { return GetTableRecords(m_ConfigDataNpcCaptainShipGrowthLineInfoData); }
        }

        private ConfigDataTableRecords<ConfigDataNpcCaptainShipInfo> m_ConfigDataNpcCaptainShipInfoLoader
        {
            get { return GetTableRecords(m_ConfigDataNpcCaptainShipInfoData); }
        }

        private ConfigDataTableRecords<ConfigDataNpcChatGroupInfo> m_ConfigDataNpcChatGroupInfoLoader
        {
            get { return GetTableRecords(m_ConfigDataNpcChatGroupInfoData); }
        }

        private ConfigDataTableRecords<ConfigDataNpcFirstNamePool> m_ConfigDataNpcFirstNamePoolLoader
        {
            get { return GetTableRecords(m_ConfigDataNpcFirstNamePoolData); }
        }

        private ConfigDataTableRecords<ConfigDataNpcGuildInfo> m_ConfigDataNpcGuildInfoLoader
        {
            get { return GetTableRecords(m_ConfigDataNpcGuildInfoData); }
        }

        private ConfigDataTableRecords<ConfigDataNpcInteractionTemplate> m_ConfigDataNpcInteractionTemplateLoader
        {
            get { return GetTableRecords(m_ConfigDataNpcInteractionTemplateData); }
        }

        private ConfigDataTableRecords<ConfigDataNpcInvadeAllianceName> m_ConfigDataNpcInvadeAllianceNameLoader
        {
            get { return GetTableRecords(m_ConfigDataNpcInvadeAllianceNameData); }
        }

        private ConfigDataTableRecords<ConfigDataNpcInvadeTemplateInfo> m_ConfigDataNpcInvadeTemplateInfoLoader
        {
            get { return GetTableRecords(m_ConfigDataNpcInvadeTemplateInfoData); }
        }

        private ConfigDataTableRecords<ConfigDataNpcLastNamePool> m_ConfigDataNpcLastNamePoolLoader
        {
            get { return GetTableRecords(m_ConfigDataNpcLastNamePoolData); }
        }

        private ConfigDataTableRecords<ConfigDataNpcMonsterInfo> m_ConfigDataNpcMonsterInfoLoader
        {
            get { return GetTableRecords(m_ConfigDataNpcMonsterInfoData); }
        }

        private ConfigDataTableRecords<ConfigDataNpcMonsterLevelBufInfo> m_ConfigDataNpcMonsterLevelBufInfoLoader
        {
            get { return GetTableRecords(m_ConfigDataNpcMonsterLevelBufInfoData); }
        }

        private ConfigDataTableRecords<ConfigDataNpcMonsterLevelBufListInfo> m_ConfigDataNpcMonsterLevelBufListInfoLoader
        {
            get { return GetTableRecords(m_ConfigDataNpcMonsterLevelBufListInfoData); }
        }

        private ConfigDataTableRecords<ConfigDataNpcMonsterLevelDropInfo> m_ConfigDataNpcMonsterLevelDropInfoLoader
        {
            get { return GetTableRecords(m_ConfigDataNpcMonsterLevelDropInfoData); }
        }

        private ConfigDataTableRecords<ConfigDataNpcMonsterLevelDropListInfo> m_ConfigDataNpcMonsterLevelDropListInfoLoader
        {
            get { return GetTableRecords(m_ConfigDataNpcMonsterLevelDropListInfoData); }
        }

        private ConfigDataTableRecords<ConfigDataNpcMonsterTeamInfo> m_ConfigDataNpcMonsterTeamInfoLoader
        {
            get { return GetTableRecords(m_ConfigDataNpcMonsterTeamInfoData); }
        }

        private ConfigDataTableRecords<ConfigDataNpcMonsterTeamRandomPool> m_ConfigDataNpcMonsterTeamRandomPoolLoader
        {
            // Like the rest, this reads the table field on every access, so it follows the field
            // if the field is set to a new dictionary.
            get { return GetTableRecords(m_ConfigDataNpcMonsterTeamRandomPoolData); }
        }
    }
}
