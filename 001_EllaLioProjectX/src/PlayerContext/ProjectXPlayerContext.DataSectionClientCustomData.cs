/*
 * Keeps two kinds of client-only player data in one serializable section: sets of ulong ids the
 * player has already seen, and named long or bool values. The id sets are checked with Contains
 * and changed through HashSet Add and Remove, which mark the section dirty only when the set
 * really changed, while the clears always mark it dirty. Named values sit in two separate lists,
 * one per type, and are found by a linear scan on the key. The section is written by
 * SaveClientCustomDataSection, not by the timed flush of the other sections.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// Data the client keeps for itself only: which destroyed guild flagships and lost reports
        /// the player has already seen, and named values the screens store.
        /// </summary>
        [Serializable]
        public class DataSectionClientCustomData : DataSection, IClientCustomDataContainer
        {
            private HashSet<ulong> m_readDestoryedGuildFlagShipSet;
            private HashSet<ulong> m_readBuildingLostReportSet;
            private HashSet<ulong> m_readSovereignLostReportSet;
            /// <summary>
            /// Named values are held as key/value entries in lists, not a dictionary, so every
            /// lookup scans the list from the start.
            /// </summary>
            private List<PlayerCustomDataInt64> m_longDataList;
            private List<PlayerCustomDataBoolean> m_boolDataList;

            public DataSectionClientCustomData()
            {
                // Init only fills fields that are still null, so calling it again later keeps
                // every id and value already stored.
                Init();
            }

            /// <summary>
            /// Creates whatever is missing (a section loaded from an older cache may lack a set)
            /// and keeps what is there.
            /// </summary>
            public void Init()
            {
                if (m_readDestoryedGuildFlagShipSet == null)
                {
                    m_readDestoryedGuildFlagShipSet = new HashSet<ulong>();
                }
                if (m_readBuildingLostReportSet == null)
                {
                    m_readBuildingLostReportSet = new HashSet<ulong>();
                }
                if (m_readSovereignLostReportSet == null)
                {
                    m_readSovereignLostReportSet = new HashSet<ulong>();
                }
                if (m_longDataList == null)
                {
                    m_longDataList = new List<PlayerCustomDataInt64>();
                }
                if (m_boolDataList == null)
                {
                    m_boolDataList = new List<PlayerCustomDataBoolean>();
                }
            }

            public bool IsDestoryedGuildFlagShipRead(ulong shipInstanceId)
            {
                return m_readDestoryedGuildFlagShipSet.Contains(shipInstanceId);
            }

            public void AddHaveReadDestoryedGuildFlagShip(ulong shipInstanceId)
            {
                // HashSet.Add returns false for an id already present, so marking the same ship
                // read twice leaves the section clean.
                SetDirtyWhen(m_readDestoryedGuildFlagShipSet.Add(shipInstanceId));
            }

            public void RemoveHaveReadDestoryedGuildFlagShip(ulong shipInstanceId)
            {
                // Removing an id that was never marked returns false and leaves the dirty state as
                // it is.
                SetDirtyWhen(m_readDestoryedGuildFlagShipSet.Remove(shipInstanceId));
            }

            public void ClearHaveDestoryedGuildFlagShip()
            {
                m_readDestoryedGuildFlagShipSet.Clear();
                // Marks the section dirty even when the set was already empty.
                SetDirty();
            }

            public bool IsBuildingLostReportRead(ulong reportId)
            {
                return m_readBuildingLostReportSet.Contains(reportId);
            }

            public bool IsSovereignLostReportRead(ulong reportId)
            {
                return m_readSovereignLostReportSet.Contains(reportId);
            }

            public void AddHaveReadBuildingLostReport(ulong reportId)
            {
                SetDirtyWhen(m_readBuildingLostReportSet.Add(reportId));
            }

            public void AddHaveReadSovereignLostReport(ulong reportId)
            {
                SetDirtyWhen(m_readSovereignLostReportSet.Add(reportId));
            }

            public void ClearHaveReadLostReport()
            {
                // Both report sets are cleared together, but the flagship marks are left as they
                // are.
                m_readBuildingLostReportSet.Clear();
                m_readSovereignLostReportSet.Clear();
                SetDirty();
            }

            public void AddOrUpdateCustomData(string dataStrKey, long dataValue)
            {
                // Keys are compared with string ==, which is ordinal and case-sensitive, and a new
                // entry is appended only when no entry has the key.
                PlayerCustomDataInt64 data = m_longDataList.Find(item => item.m_key == dataStrKey);
                if (data == null)
                {
                    m_longDataList.Add(new PlayerCustomDataInt64(dataStrKey, dataValue));
                }
                else
                {
                    data.m_value = dataValue;
                }
                // Dirty is set even when the stored value already equals the new one, for example
                // writing 5 over 5.
                SetDirty();
            }

            public void AddOrUpdateCustomData(string dataStrKey, bool dataValue)
            {
                // Bool values live in their own list, so the same key can hold a long and a bool
                // at once.
                PlayerCustomDataBoolean data = m_boolDataList.Find(item => item.m_key == dataStrKey);
                if (data == null)
                {
                    m_boolDataList.Add(new PlayerCustomDataBoolean(dataStrKey, dataValue));
                }
                else
                {
                    data.m_value = dataValue;
                }
                SetDirty();
            }

            public bool TryGetCustomData(string dataStrKey, out long dataValue)
            {
                PlayerCustomDataInt64 data = m_longDataList.Find(item => item.m_key == dataStrKey);
                // A missing key yields 0 and false, so only the return value tells a stored 0 from
                // an absent key.
                dataValue = data != null ? data.m_value : 0L;
                return data != null;
            }

            public bool TryGetCustomData(string dataStrKey, out bool dataValue)
            {
                PlayerCustomDataBoolean data = m_boolDataList.Find(item => item.m_key == dataStrKey);
                // A missing key gives false, the same value as a stored false.
                dataValue = data != null && data.m_value;
                return data != null;
            }
        }
    }
}
