/*
 * Keeps one shared, lazily created table that maps alliance ids to the latest AllianceInfo plus a
 * reference count, reached only through static methods. SetAllianceInfo stores the info and adds a
 * reference. ReleaseAllianceInfoById takes one reference away and drops the entry when the last
 * one goes. UpdateAllianceInfo replaces the info of an existing entry without touching its count.
 * DeleteAllianceInfo and ClearAllianceInfo remove entries whatever their count.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    //玩家联盟信息表
    public class AllianceInfoDataDict
    {
        private static AllianceInfoDataDict m_instance;

        private readonly Dictionary<uint, AllianceInfoReference> m_allianceTable;

        /// <summary>
        /// Created on first access; every static method goes through this property, so the table
        /// exists before any use.
        /// </summary>
        private static AllianceInfoDataDict Instance
        {
            get
            {
                if(m_instance == null)
                {
                    m_instance = new AllianceInfoDataDict();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Public, but other instances are unused by the static methods, which all work on
        /// Instance.
        /// </summary>
        public AllianceInfoDataDict()
        {
            m_allianceTable = new Dictionary<uint, AllianceInfoReference>();
        }

        public static void SetAllianceInfo(AllianceInfo info)
        {
            if(Instance.m_allianceTable.ContainsKey(info.m_allianceId))
            {
                Instance.m_allianceTable[info.m_allianceId].m_allianceInfo = info;
                // Each Set adds one reference, e.g. two Sets then one Release leave a count of 1
                // and keep the entry.
                Instance.m_allianceTable[info.m_allianceId].m_reference += 1;
            }
            else
            {
                Instance.m_allianceTable[info.m_allianceId] = new AllianceInfoReference()
                {
                    m_allianceInfo = info,
                    m_reference = 1
                };
            }
        }

        /// <summary>
        /// Returns false for an unknown id and does not add it, unlike SetAllianceInfo.
        /// </summary>
        public static bool UpdateAllianceInfo(AllianceInfo info)
        {
            if(Instance.m_allianceTable.ContainsKey(info.m_allianceId))
            {
                Instance.m_allianceTable[info.m_allianceId].m_allianceInfo = info;
                return true;
            }
            return false;
        }

        public static void DeleteAllianceInfo(uint allianceId)
        {
            if(Instance.m_allianceTable.ContainsKey(allianceId))
            {
                Instance.m_allianceTable.Remove(allianceId);
            }
        }

        public static void ClearAllianceInfo()
        {
            Instance.m_allianceTable.Clear();
        }

        public static AllianceInfo GetAllianceInfoById(uint allianceId)
        {
            // Returns null for an unknown id.
            var result = (Instance.m_allianceTable.ContainsKey(allianceId))
                ? Instance.m_allianceTable[allianceId].m_allianceInfo
                : null;
            return result;
        }

        public static void ReleaseAllianceInfoById(uint allianceId)
        {
            if(Instance.m_allianceTable.ContainsKey(allianceId))
            {
                // The last reference removes the entry; otherwise a count of 3 becomes 2 and the
                // info stays cached.
                if(Instance.m_allianceTable[allianceId].m_reference == 1)
                {
                    Instance.m_allianceTable.Remove(allianceId);
                }
                else
                {
                    Instance.m_allianceTable[allianceId].m_reference -= 1;
                }
            }
        }

        /// <summary>
        /// A class rather than a struct, so the dictionary's value can be changed in place without
        /// writing it back.
        /// </summary>
        private class AllianceInfoReference
        {
            public AllianceInfo m_allianceInfo;
            public uint m_reference;
        }
    }
}
