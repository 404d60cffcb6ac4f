/*
 * Keeps the client's copy of the guild's fleets and, for each fleet, two version counters: one for
 * basic info and one for the member list. Lookups scan the fleet list in order, then the fleet's
 * member list by user id. Each local change goes through a helper that finds the fleet or member,
 * applies the change, moves the matching counter on by one and marks the section dirty. An unknown
 * fleet or member leaves everything unchanged and moves no version. UpdateFleetVersionInfo
 * overwrites both counters with given values. Removing or replacing a fleet drops its counters, so
 * they read 0 again.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// The guild's fleets as the client knows them: each fleet with its members and their
        /// positions. Every change moves the section's version on.
        /// </summary>
        [Serializable]
        public class GuildFleetListDataSection : DataSection
        {
            /// <summary>
            /// Holds the fleets in m_fleetList, and every lookup below scans it in order, so a
            /// fleet's place in the list is where it was last added.
            /// </summary>
            private readonly GuildFleetListInfo m_fleetListInfo;
            /// <summary>
            /// Basic info version per fleet instance id; a fleet with no entry reads as 0, and the
            /// first local change stores 1.
            /// </summary>
            private readonly Dictionary<ulong, uint> m_fleetBasicInfoVersion;
            /// <summary>
            /// Member list version per fleet instance id, kept like the basic info versions and
            /// dropped together with them when the fleet is removed.
            /// </summary>
            private readonly Dictionary<ulong, uint> m_fleetMemberListVersion;

            public GuildFleetListDataSection()
            {
                m_fleetListInfo = new GuildFleetListInfo();
                m_fleetBasicInfoVersion = new Dictionary<ulong, uint>();
                m_fleetMemberListVersion = new Dictionary<ulong, uint>();
            }

            public GuildFleetListInfo GetGuildFleetlist()
            {
                return m_fleetListInfo;
            }

            public int GetGuildFleetCount()
            {
                return m_fleetListInfo.m_fleetList.Count;
            }

            /// <summary>
            /// Linear scan that returns the first fleet with that instance id, or null; the update
            /// methods all go through here, so an unknown id turns them into no-ops.
            /// </summary>
            public GuildFleetInfo GetGuildFleetById(ulong fleetInsId)
            {
                foreach (GuildFleetInfo fleet in m_fleetListInfo.m_fleetList)
                {
                    if (fleet.m_fleetInstanceId == fleetInsId)
                    {
                        return fleet;
                    }
                }
                return null;
            }

            /// <summary>
            /// False when the fleet is unknown; both versions are then 0.
            /// </summary>
            public bool GetGuildFleetDataVersion(ulong fleetInsId, out uint basicInfoVersion, out uint memberListVersion)
            {
                // Zeroed before the lookup so the out values are set on the false path too.
                basicInfoVersion = 0;
                memberListVersion = 0;
                if (GetGuildFleetById(fleetInsId) == null)
                {
                    return false;
                }
                // A fleet that is held but has no stored version still returns true, because
                // TryGetValue leaves the out value at 0 in that case.
                m_fleetBasicInfoVersion.TryGetValue(fleetInsId, out basicInfoVersion);
                m_fleetMemberListVersion.TryGetValue(fleetInsId, out memberListVersion);
                return true;
            }

            /// <summary>
            /// The versions of the fleet's basic info and member list as the server last sent them.
            /// </summary>
            public void UpdateFleetVersionInfo(ulong fleetInsId, uint basicInfoVersion, uint memberListVersion)
            {
                // Overwrites any counter NextFleetVersion built up locally and does not look the
                // fleet up; GetGuildFleetDataVersion reports these values only while the fleet is
                // in the list.
                m_fleetBasicInfoVersion[fleetInsId] = basicInfoVersion;
                m_fleetMemberListVersion[fleetInsId] = memberListVersion;
                SetDirty();
            }

            /// <summary>
            /// Null when either the fleet or a member with exactly that user id is missing; string
            /// == compares ordinally and is case sensitive.
            /// </summary>
            public GuildFleetMemberInfo GetGuildFleetMemberInfo(ulong fleetInsId, string gameUserId)
            {
                GuildFleetInfo fleet = GetGuildFleetById(fleetInsId);
                if (fleet == null)
                {
                    return null;
                }
                foreach (GuildFleetMemberInfo member in fleet.m_fleetMemberList)
                {
                    if (member.m_memberGameUserId == gameUserId)
                    {
                        return member;
                    }
                }
                return null;
            }

            /// <summary>
            /// The highest sequence id among the fleets held, 0 when there is none.
            /// </summary>
            public int GetCurrGuildFleetSeqId()
            {
                // Starting at 0 means fleets with zero or negative sequence ids never win; for ids
                // 3, 7 and 5 the result is 7.
                int seqId = 0;
                foreach (GuildFleetInfo fleet in m_fleetListInfo.m_fleetList)
                {
                    if (fleet.m_fleetSeqId > seqId)
                    {
                        seqId = fleet.m_fleetSeqId;
                    }
                }
                return seqId;
            }

            /// <summary>
            /// A fleet already held under the same instance id is replaced.
            /// </summary>
            public void AddGuildFleetInfo(GuildFleetInfo fleetInfo)
            {
                if (fleetInfo == null)
                {
                    return;
                }
                // Removing first keeps at most one entry per instance id, drops the old fleet's
                // versions so they read 0 again, and moves a replaced fleet to the end of the
                // list.
                RemoveGuildFleetInfo(fleetInfo.m_fleetInstanceId);
                m_fleetListInfo.m_fleetList.Add(fleetInfo);
                SetDirty();
            }

            public void RemoveGuildFleetInfo(ulong fleetInsId)
            {
                GuildFleetInfo fleet = GetGuildFleetById(fleetInsId);
                if (fleet == null)
                {
                    return;
                }
                // List.Remove drops this exact object, which GetGuildFleetById found as the first
                // fleet with the id.
                m_fleetListInfo.m_fleetList.Remove(fleet);
                m_fleetBasicInfoVersion.Remove(fleetInsId);
                m_fleetMemberListVersion.Remove(fleetInsId);
                SetDirty();
            }

            public void UpdateGuildFleetName(ulong fleetInsId, string newName)
            {
                ChangeFleetBasicInfo(fleetInsId, fleet => fleet.m_fleetCustomName = newName);
            }

            public void UpdateGuildFleetBasicInfo(ulong fleetInsId, string fleetName, int formationConfId, bool allowToJoinFleetManual)
            {
                ChangeFleetBasicInfo(fleetInsId, fleet =>
                {
                    fleet.m_fleetCustomName = fleetName;
                    fleet.m_formationConfId = formationConfId;
                    fleet.m_allowToJoinFleetManual = allowToJoinFleetManual;
                });
            }

            public void UpdateGuildFleetFormation(ulong fleetInsId, int formationConfId)
            {
                ChangeFleetBasicInfo(fleetInsId, fleet => fleet.m_formationConfId = formationConfId);
            }

            public void UpdateGuildFleetAllowToJoinFleetManual(ulong fleetInsId, bool allowToJoinFleetManual)
            {
                ChangeFleetBasicInfo(fleetInsId, fleet => fleet.m_allowToJoinFleetManual = allowToJoinFleetManual);
            }

            public void SetFormationActive(ulong fleetInsId, bool isActive)
            {
                ChangeFleetBasicInfo(fleetInsId, fleet => fleet.m_isFormationActive = isActive);
            }

            /// <summary>
            /// Replaces the member with the same user id, or adds it when the fleet has none.
            /// </summary>
            public void UpdateGuildFleetMemberInfo(ulong fleetInsId, GuildFleetMemberInfo memberInfo)
            {
                GuildFleetInfo fleet = GetGuildFleetById(fleetInsId);
                if (fleet == null || memberInfo == null)
                {
                    return;
                }
                // Only the first member with the same user id is replaced; a new member goes to
                // the end of the list.
                int index = fleet.m_fleetMemberList.FindIndex(m => m.m_memberGameUserId == memberInfo.m_memberGameUserId);
                if (index >= 0)
                {
                    fleet.m_fleetMemberList[index] = memberInfo;
                }
                else
                {
                    fleet.m_fleetMemberList.Add(memberInfo);
                }
                // Runs for both replace and add, so the member list version moves on by one either
                // way.
                NextFleetVersion(m_fleetMemberListVersion, fleetInsId);
            }

            public void UpdateGuildFleetMemberListInfo(ulong fleetInsId, List<GuildFleetMemberInfo> memberList)
            {
                GuildFleetInfo fleet = GetGuildFleetById(fleetInsId);
                if (fleet == null || memberList == null)
                {
                    return;
                }
                // Copied into a new list, so later adds or removes on the caller's list do not
                // reach the fleet; the member objects themselves are shared.
                fleet.m_fleetMemberList = new List<GuildFleetMemberInfo>(memberList);
                NextFleetVersion(m_fleetMemberListVersion, fleetInsId);
            }

            public void AddGuildFleetMemberInfo(ulong fleetInsId, GuildFleetMemberInfo memberInfo)
            {
                UpdateGuildFleetMemberInfo(fleetInsId, memberInfo);
            }

            public void RemoveGuildFleetMemberInfo(ulong fleetInsId, string gameUserId)
            {
                GuildFleetInfo fleet = GetGuildFleetById(fleetInsId);
                if (fleet == null)
                {
                    return;
                }
                // RemoveAll drops every member with that id, and the version moves on only when at
                // least one was removed, so removing an absent member leaves it as it was.
                if (fleet.m_fleetMemberList.RemoveAll(m => m.m_memberGameUserId == gameUserId) > 0)
                {
                    NextFleetVersion(m_fleetMemberListVersion, fleetInsId);
                }
            }

            public void AddGuildFleetMemberPosition(ulong fleetInsId, string gameUserId, FleetPosition position)
            {
                // Position changes go through ChangeFleetMember, so they count as member list
                // changes, not basic info changes.
                ChangeFleetMember(fleetInsId, gameUserId, member => member.SetFleetPosition(position));
            }

            public void RemoveGuildFleetMemberPosition(ulong fleetInsId, string gameUserId, FleetPosition position)
            {
                ChangeFleetMember(fleetInsId, gameUserId, member => member.UnsetFleetPosition(position));
            }

            public void ClearGuildFleetMemberPosition(ulong fleetInsId, string gameUserId)
            {
                ChangeFleetMember(fleetInsId, gameUserId, member => member.ClearFleetPosition());
            }

            public void UpdateGuildFleetMemberNavigatorSubstituteSeq(ulong fleetInsId, string gameUserId, int seq)
            {
                ChangeFleetMember(fleetInsId, gameUserId, member => member.m_navigatorSubstituteSeq = seq);
            }

            public void UpdateGuildFleetMemberFireControllerSubstituteSeq(ulong fleetInsId, string gameUserId, int seq)
            {
                ChangeFleetMember(fleetInsId, gameUserId, member => member.m_fireControllerSubstituteSeq = seq);
            }

            // The fleet's change, if the guild has the fleet, moves its basic info version on.
            private void ChangeFleetBasicInfo(ulong fleetInsId, Action<GuildFleetInfo> change)
            {
                GuildFleetInfo fleet = GetGuildFleetById(fleetInsId);
                if (fleet == null)
                {
                    return;
                }
                // The change runs before the version moves, and the version moves even when the
                // new values equal the old ones.
                change(fleet);
                NextFleetVersion(m_fleetBasicInfoVersion, fleetInsId);
            }

            // The member's change, if the fleet has the member, moves its member list version on.
            private void ChangeFleetMember(ulong fleetInsId, string gameUserId, Action<GuildFleetMemberInfo> change)
            {
                // Looks up both the fleet and the member; if either is missing, the change never
                // runs.
                GuildFleetMemberInfo member = GetGuildFleetMemberInfo(fleetInsId, gameUserId);
                if (member == null)
                {
                    return;
                }
                change(member);
                NextFleetVersion(m_fleetMemberListVersion, fleetInsId);
            }

            // The fleet's basic info or member list version (the dictionary) moves on.
            private void NextFleetVersion(Dictionary<ulong, uint> versions, ulong fleetInsId)
            {
                uint version;
                // TryGetValue leaves version at 0 for a fleet with no entry, so the first bump
                // stores 1; a stored 4 becomes 5.
                versions.TryGetValue(fleetInsId, out version);
                versions[fleetInsId] = version + 1;
                // Each bump marks the section dirty, so the callers above never call SetDirty
                // themselves.
                SetDirty();
            }
        }
    }
}
