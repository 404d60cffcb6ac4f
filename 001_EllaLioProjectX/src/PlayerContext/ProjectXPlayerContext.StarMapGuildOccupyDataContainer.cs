/*
 * Keeps occupation records for each star field in one data section. Static entries list which
 * guild and which alliance holds each solar system, along with summary records for guilds and
 * alliances. Dynamic entries hold each system's prosperity value and battle flag, and both kinds
 * carry a version. The add and update calls create a star field's static or dynamic entry the
 * first time it is needed, while the Get and Remove calls only look entries up. Whole entries from
 * the server go through the two Update methods, and single facts go through the Add and
 * AddOrUpdate methods. Storage is never written directly here; a write is only requested by
 * marking the section dirty.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// Which guild and alliance holds each solar system of a star field (static info) and the
        /// systems' prosperity and battle state (dynamic info), kept per star field in the
        /// player's StarMapGuildOccupyDataSection.
        /// </summary>
        public class StarMapGuildOccupyDataContainer : IStarMapGuildOccupyDataContainer
        {
            /// <summary>
            /// Every list read or changed here lives in this section, so replacing it through
            /// Initialize replaces the whole cache at once.
            /// </summary>
            private StarMapGuildOccupyDataSection m_ds;

            public StarMapGuildOccupyDataContainer()
            {
                m_ds = new StarMapGuildOccupyDataSection();
            }

            public void Initialize(StarMapGuildOccupyDataSection ds)
            {
                // A null section is swapped for an empty one, so later lookups find nothing
                // instead of failing on m_ds.
                m_ds = ds ?? new StarMapGuildOccupyDataSection();
            }

            /// <summary>
            /// A system is held by one guild: it leaves any other guild's list.
            /// </summary>
            public void StarMapGuildOccupyInfoAdd(int starFieldId, int solarSystemId, uint guildId)
            {
                // The list getter passed in creates a missing system list, so the holder's entry
                // and every other guild's entry have a list after this call. Example: guild 7
                // holds [3, 5] and guild 9 holds [4]. Adding system 5 for guild 9 leaves guild 7
                // with [3] and guild 9 with [4, 5].
                OccupyInfoAdd(GetOrAddStaticInfo(starFieldId).m_guildOccupyInfoList, solarSystemId, occupyInfo => occupyInfo.m_guildId == guildId,
                    () => new StarMapGuildOccupyStaticInfo.GuildOccupySolarSystemInfo { m_guildId = guildId },
                    occupyInfo => occupyInfo.m_solarSystemIdList ?? (occupyInfo.m_solarSystemIdList = new List<int>()));
            }

            public bool StarMapGuildOccupyInfoRemove(int starFieldId, int solarSystemId)
            {
                // A star field with no static entry is only looked up and never created here, and
                // the call then returns false.
                StarMapGuildOccupyStaticInfo staticInfo = GetStarMapGuildOccupyStaticInfo(starFieldId);
                return staticInfo != null && OccupyInfoRemove(staticInfo.m_guildOccupyInfoList, solarSystemId, occupyInfo => occupyInfo.m_solarSystemIdList);
            }

            /// <summary>
            /// A system is held by one alliance: it leaves any other alliance's list.
            /// </summary>
            public void StarMapAllianceOccupyInfoAdd(int starFieldId, int solarSystemId, uint allianceId)
            {
                OccupyInfoAdd(GetOrAddStaticInfo(starFieldId).m_allianceOccupyInfoList, solarSystemId, occupyInfo => occupyInfo.m_allianceId == allianceId,
                    () => new StarMapGuildOccupyStaticInfo.AllianceOccupySolarSystemInfo { m_allianceId = allianceId },
                    occupyInfo => occupyInfo.m_solarSystemIdList ?? (occupyInfo.m_solarSystemIdList = new List<int>()));
            }

            public bool StarMapAllianceOccupyInfoRemove(int starFieldId, int solarSystemId)
            {
                StarMapGuildOccupyStaticInfo staticInfo = GetStarMapGuildOccupyStaticInfo(starFieldId);
                // Alliance lists are cleared the same way as guild lists, and the alliance entry
                // itself stays even when its list becomes empty.
                return staticInfo != null && OccupyInfoRemove(staticInfo.m_allianceOccupyInfoList, solarSystemId, occupyInfo => occupyInfo.m_solarSystemIdList);
            }

            /// <summary>
            /// The system joins its holder's list (the holder's entry made when missing) and leaves
            /// every other holder's.
            /// </summary>
            private static void OccupyInfoAdd<T>(List<T> occupyInfoList, int solarSystemId, Predicate<T> isHolder, Func<T> newHolder, Func<T, List<int>> solarSystemIdList) where T : class
            {
                T target = null;
                // Every entry is visited even after the holder is found, because the system may be
                // listed under any other holder.
                foreach (var occupyInfo in occupyInfoList)
                {
                    if (isHolder(occupyInfo))
                    {
                        // If more than one entry matches the holder, the last one becomes the
                        // target and the earlier ones keep the system, because matching entries
                        // are never removed from.
                        target = occupyInfo;
                    }
                    else
                    {
                        solarSystemIdList(occupyInfo).Remove(solarSystemId);
                    }
                }
                if (target == null)
                {
                    target = newHolder();
                    occupyInfoList.Add(target);
                }
                List<int> targetList = solarSystemIdList(target);
                // This check stops a repeated add from listing the same system twice.
                if (!targetList.Contains(solarSystemId))
                {
                    targetList.Add(solarSystemId);
                }
            }

            private static bool OccupyInfoRemove<T>(List<T> occupyInfoList, int solarSystemId, Func<T, List<int>> solarSystemIdList)
            {
                bool removed = false;
                // Removal does not stop at the first hit, so a system listed under several holders
                // leaves all of them; entries stay even when their list ends up empty.
                foreach (var occupyInfo in occupyInfoList)
                {
                    List<int> list = solarSystemIdList(occupyInfo);
                    // Unlike the add path, the getter used here does not create lists, so a null
                    // list is skipped.
                    if (list != null && list.Remove(solarSystemId))
                    {
                        removed = true;
                    }
                }
                // The result is true when at least one list held the system and false when none
                // did.
                return removed;
            }

            /// <summary>
            /// Replaces the star field's entry for the same guild, or adds one; returns the entry
            /// now held.
            /// </summary>
            public StarMapGuildSimpleInfo StarMapGuildSimpleInfoAddOrUpdate(int starFieldId, StarMapGuildSimpleInfo info)
            {
                if (info == null)
                {
                    return null;
                }
                StarMapGuildOccupyStaticInfo staticInfo = GetOrAddStaticInfo(starFieldId);
                // Removing before adding clears every entry with the same guild id and places the
                // new one at the end of the list.
                staticInfo.m_guildSimpleInfoList.RemoveAll(g => g.m_guildId == info.m_guildId);
                staticInfo.m_guildSimpleInfoList.Add(info);
                // The caller's object itself is stored, so later changes the caller makes to it
                // show in the cache.
                return info;
            }

            public StarMapAllianceSimpleInfo StarMapAllianceSimpleInfoAddOrUpdate(int starFieldId, StarMapAllianceSimpleInfo info)
            {
                if (info == null)
                {
                    return null;
                }
                StarMapGuildOccupyStaticInfo staticInfo = GetOrAddStaticInfo(starFieldId);
                // Alliance summaries follow the same replace-then-append rule, keyed by alliance
                // id.
                staticInfo.m_allianceSimpleInfoList.RemoveAll(a => a.m_allianceId == info.m_allianceId);
                staticInfo.m_allianceSimpleInfoList.Add(info);
                return info;
            }

            /// <summary>
            /// Sets the values given (a null one is left as it is) on the system's dynamic entry,
            /// which is made when missing.
            /// </summary>
            public StarMapGuildOccupyDynamicInfo.SolarSystemDynamicInfo StarMapSolarSystemDynamicInfoAddOrUpdate(int starFieldId, int solarSystemId, int? flourishValue, bool? isInGuildBattle)
            {
                StarMapGuildOccupyDynamicInfo dynamicInfo = GetStarMapGuildOccupyDynamicInfo(starFieldId);
                if (dynamicInfo == null)
                {
                    dynamicInfo = new StarMapGuildOccupyDynamicInfo();
                    dynamicInfo.m_starFieldId = starFieldId;
                    m_ds.m_guildOccupyDynamicInfoList.Add(dynamicInfo);
                }
                // Find takes the first entry for the system. A newly made entry keeps its starting
                // field values for any argument passed as null.
                StarMapGuildOccupyDynamicInfo.SolarSystemDynamicInfo solarSystemInfo =
                    dynamicInfo.m_solarSystemDynamicInfoList.Find(s => s.m_solarSystemId == solarSystemId);
                if (solarSystemInfo == null)
                {
                    solarSystemInfo = new StarMapGuildOccupyDynamicInfo.SolarSystemDynamicInfo();
                    solarSystemInfo.m_solarSystemId = solarSystemId;
                    dynamicInfo.m_solarSystemDynamicInfoList.Add(solarSystemInfo);
                }
                if (flourishValue.HasValue)
                {
                    solarSystemInfo.m_flourishValue = flourishValue.Value;
                }
                if (isInGuildBattle.HasValue)
                {
                    solarSystemInfo.m_isInGuildBattle = isInGuildBattle.Value;
                }
                // The cached entry itself is returned, so a caller that changes it changes the
                // cache.
                return solarSystemInfo;
            }

            /// <summary>
            /// The star field's held info takes the new one's content; a star field not held yet
            /// keeps the given object. Returns the info now held.
            /// </summary>
            public StarMapGuildOccupyStaticInfo StarMapGuildOccupyStaticInfoUpdate(StarMapGuildOccupyStaticInfo info)
            {
                if (info == null)
                {
                    return null;
                }
                StarMapGuildOccupyStaticInfo held = GetStarMapGuildOccupyStaticInfo(info.m_starFieldId);
                if (held == null)
                {
                    // A star field seen for the first time stores the caller's object by reference
                    // and not a copy.
                    m_ds.m_guildOccupyStaticInfoList.Add(info);
                    return info;
                }
                // The held entry keeps its identity, so references handed out earlier by the Get
                // methods stay in the list and see the new content.
                held.CopyForm(info);
                return held;
            }

            public StarMapGuildOccupyDynamicInfo StarMapGuildOccupyDynamicInfoUpdate(StarMapGuildOccupyDynamicInfo info)
            {
                if (info == null)
                {
                    return null;
                }
                // Dynamic entries follow the same rule as static ones: a new star field keeps the
                // given object, and a known one takes its content.
                StarMapGuildOccupyDynamicInfo held = GetStarMapGuildOccupyDynamicInfo(info.m_starFieldId);
                if (held == null)
                {
                    m_ds.m_guildOccupyDynamicInfoList.Add(info);
                    return info;
                }
                held.CopyForm(info);
                return held;
            }

            public StarMapGuildOccupyStaticInfo GetStarMapGuildOccupyStaticInfo(int starFieldId)
            {
                // Returns the first entry with this id, or null; nothing is created.
                return m_ds.m_guildOccupyStaticInfoList.Find(s => s.m_starFieldId == starFieldId);
            }

            public StarMapGuildOccupyDynamicInfo GetStarMapGuildOccupyDynamicInfo(int starFieldId)
            {
                return m_ds.m_guildOccupyDynamicInfoList.Find(d => d.m_starFieldId == starFieldId);
            }

            public void SetVersion(int starFieldId, ushort staticVersion, ushort dynamicVersion)
            {
                // Setting versions creates both the static and the dynamic entry when they are
                // missing, so a star field can end up with entries that hold only an id and a
                // version.
                GetOrAddStaticInfo(starFieldId).m_version = staticVersion;
                StarMapGuildOccupyDynamicInfo dynamicInfo = GetStarMapGuildOccupyDynamicInfo(starFieldId);
                if (dynamicInfo == null)
                {
                    dynamicInfo = new StarMapGuildOccupyDynamicInfo();
                    dynamicInfo.m_starFieldId = starFieldId;
                    m_ds.m_guildOccupyDynamicInfoList.Add(dynamicInfo);
                }
                dynamicInfo.m_version = dynamicVersion;
            }

            /// <summary>
            /// The client's store is the section's local cache: marking it changed has it written
            /// at the next flush.
            /// </summary>
            public void SaveStarMapGuildOccupyInfo2DB()
            {
                m_ds.SetDirty();
            }

            private StarMapGuildOccupyStaticInfo GetOrAddStaticInfo(int starFieldId)
            {
                // Every static add path comes through here, and a new entry has only its star
                // field id set when it is stored.
                StarMapGuildOccupyStaticInfo staticInfo = GetStarMapGuildOccupyStaticInfo(starFieldId);
                if (staticInfo == null)
                {
                    staticInfo = new StarMapGuildOccupyStaticInfo();
                    staticInfo.m_starFieldId = starFieldId;
                    m_ds.m_guildOccupyStaticInfoList.Add(staticInfo);
                }
                return staticInfo;
            }
        }
    }
}
