/*
 * Keeps a guild's loss compensations as a list of data sections, one per compensation, along with
 * a version number for the list. Lookups by instance id search the list in order and take the
 * first match. RefreshCompensationList empties the list and feeds each incoming compensation
 * through UpdateCompensation. Entries with the same id therefore collapse into one, and null
 * entries are skipped. UpdateCompensation, CloseCompensation and DoItemCompensation each change a
 * held compensation and then mark its section dirty. The close and item calls do nothing when no
 * section with that id exists.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// The guild's loss compensations, one data section each, with the version of the list.
        /// </summary>
        public class GuildCompensationListInfoDataSection
        {
            /// <summary>
            /// New sections are appended at the end. This class removes them only through the Clear
            /// in RefreshCompensationList.
            /// </summary>
            public List<GuildCompensationDataSection> m_compensationDataSecionList;
            /// <summary>
            /// Stays 0 until SetListVersion or RefreshCompensationList sets it.
            /// </summary>
            private int m_listVersion;

            public GuildCompensationListInfoDataSection()
            {
                m_compensationDataSecionList = new List<GuildCompensationDataSection>();
            }

            public int GetListVersion()
            {
                return m_listVersion;
            }

            public void SetListVersion(int listVersion)
            {
                m_listVersion = listVersion;
            }

            /// <summary>
            /// The server's list replaces the held one, at the list's version.
            /// </summary>
            public void RefreshCompensationList(List<LossCompensation> compensations, int version)
            {
                // Clearing first means compensations the server no longer sends are dropped
                // instead of lingering. The foreach below needs a non-null list.
                m_compensationDataSecionList.Clear();
                foreach (LossCompensation compensation in compensations)
                {
                    UpdateCompensation(compensation);
                }
                // The version is stored only after every entry has been added.
                m_listVersion = version;
            }

            /// <summary>
            /// The compensations in the order their sections are held (a fresh list each call).
            /// </summary>
            public List<LossCompensation> GetCompensationList()
            {
                var list = new List<LossCompensation>();
                foreach (GuildCompensationDataSection ds in m_compensationDataSecionList)
                {
                    // The section's field is public and can be null, so such sections are left out
                    // of the result.
                    if (ds.m_compensation != null)
                    {
                        list.Add(ds.m_compensation);
                    }
                }
                return list;
            }

            public LossCompensation GetCompensation(ulong instanceId)
            {
                GuildCompensationDataSection ds = GetCompensationDataSection(instanceId);
                return ds == null ? null : ds.m_compensation;
            }

            public GuildCompensationDataSection GetCompensationDataSection(ulong instanceId)
            {
                // Returns null when no section matches. For example, ids 5 and 9 held and 7 asked
                // for gives null.
                return m_compensationDataSecionList.Find(ds => ds.GetInstanceId() == instanceId);
            }

            /// <summary>
            /// A compensation already held under the same instance id is replaced.
            /// </summary>
            public void UpdateCompensation(LossCompensation compensation)
            {
                if (compensation == null)
                {
                    return;
                }
                // For example, with 5 already held, an incoming 5 overwrites that section's
                // compensation. An incoming 6 adds a new section at the end.
                GuildCompensationDataSection ds = GetCompensationDataSection(compensation.m_InstanceId);
                if (ds == null)
                {
                    ds = new GuildCompensationDataSection(compensation);
                    m_compensationDataSecionList.Add(ds);
                }
                else
                {
                    ds.m_compensation = compensation;
                }
                // Reached on both the add and the replace path, so either change marks the section
                // dirty.
                ds.SetDirty();
            }

            public void CloseCompensation(ulong instanceId, CompensationCloseReason reason, DateTime closeTime)
            {
                GuildCompensationDataSection ds = GetCompensationDataSection(instanceId);
                // An unknown id, or a section with no compensation, leaves everything unchanged.
                if (ds == null || ds.m_compensation == null)
                {
                    return;
                }
                ds.m_compensation.m_compensationStatus = CompensationStatus.Closed;
                ds.m_compensation.m_compensationCloseReason = reason;
                ds.m_compensation.m_compensationCloseTime = closeTime;
                ds.SetDirty();
            }

            public void DoItemCompensation(ulong compensationId, int itemIndex, ItemCompensationDonatorType donatorType, string donatorName, ItemCompensationStatus itemCompensationStatus, DateTime compensationTime)
            {
                GuildCompensationDataSection ds = GetCompensationDataSection(compensationId);
                if (ds == null || ds.m_compensation == null || ds.m_compensation.m_lostItemList == null)
                {
                    return;
                }
                // With 3 lost items, only indexes 0 to 2 pass; 3 or -1 return without touching
                // anything.
                if (itemIndex < 0 || itemIndex >= ds.m_compensation.m_lostItemList.Count)
                {
                    return;
                }
                LostItem item = ds.m_compensation.m_lostItemList[itemIndex];
                item.m_compensationStatus = itemCompensationStatus;
                item.m_compensationDonatorType = donatorType;
                item.m_compensationDonatorName = donatorName;
                item.m_compensationTime = compensationTime;
                ds.SetDirty();
            }
        }
    }
}
