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
            private readonly GuildFleetListInfo m_fleetListInfo;
            private readonly Dictionary<ulong, uint> m_fleetBasicInfoVersion;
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
                basicInfoVersion = 0;
                memberListVersion = 0;
                if (GetGuildFleetById(fleetInsId) == null)
                {
                    return false;
                }
                m_fleetBasicInfoVersion.TryGetValue(fleetInsId, out basicInfoVersion);
                m_fleetMemberListVersion.TryGetValue(fleetInsId, out memberListVersion);
                return true;
            }

            /// <summary>
            /// The versions of the fleet's basic info and member list as the server last sent them.
            /// </summary>
            public void UpdateFleetVersionInfo(ulong fleetInsId, uint basicInfoVersion, uint memberListVersion)
            {
                m_fleetBasicInfoVersion[fleetInsId] = basicInfoVersion;
                m_fleetMemberListVersion[fleetInsId] = memberListVersion;
                SetDirty();
            }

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
                m_fleetListInfo.m_fleetList.Remove(fleet);
                m_fleetBasicInfoVersion.Remove(fleetInsId);
                m_fleetMemberListVersion.Remove(fleetInsId);
                SetDirty();
            }

            public void UpdateGuildFleetName(ulong fleetInsId, string newName)
            {
                GuildFleetInfo fleet = GetGuildFleetById(fleetInsId);
                if (fleet == null)
                {
                    return;
                }
                fleet.m_fleetCustomName = newName;
                OnFleetBasicInfoChanged(fleetInsId);
            }

            public void UpdateGuildFleetBasicInfo(ulong fleetInsId, string fleetName, int formationConfId, bool allowToJoinFleetManual)
            {
                GuildFleetInfo fleet = GetGuildFleetById(fleetInsId);
                if (fleet == null)
                {
                    return;
                }
                fleet.m_fleetCustomName = fleetName;
                fleet.m_formationConfId = formationConfId;
                fleet.m_allowToJoinFleetManual = allowToJoinFleetManual;
                OnFleetBasicInfoChanged(fleetInsId);
            }

            public void UpdateGuildFleetFormation(ulong fleetInsId, int formationConfId)
            {
                GuildFleetInfo fleet = GetGuildFleetById(fleetInsId);
                if (fleet == null)
                {
                    return;
                }
                fleet.m_formationConfId = formationConfId;
                OnFleetBasicInfoChanged(fleetInsId);
            }

            public void UpdateGuildFleetAllowToJoinFleetManual(ulong fleetInsId, bool allowToJoinFleetManual)
            {
                GuildFleetInfo fleet = GetGuildFleetById(fleetInsId);
                if (fleet == null)
                {
                    return;
                }
                fleet.m_allowToJoinFleetManual = allowToJoinFleetManual;
                OnFleetBasicInfoChanged(fleetInsId);
            }

            public void SetFormationActive(ulong fleetInsId, bool isActive)
            {
                GuildFleetInfo fleet = GetGuildFleetById(fleetInsId);
                if (fleet == null)
                {
                    return;
                }
                fleet.m_isFormationActive = isActive;
                OnFleetBasicInfoChanged(fleetInsId);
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
                int index = fleet.m_fleetMemberList.FindIndex(m => m.m_memberGameUserId == memberInfo.m_memberGameUserId);
                if (index >= 0)
                {
                    fleet.m_fleetMemberList[index] = memberInfo;
                }
                else
                {
                    fleet.m_fleetMemberList.Add(memberInfo);
                }
                OnFleetMemberListChanged(fleetInsId);
            }

            public void UpdateGuildFleetMemberListInfo(ulong fleetInsId, List<GuildFleetMemberInfo> memberList)
            {
                GuildFleetInfo fleet = GetGuildFleetById(fleetInsId);
                if (fleet == null || memberList == null)
                {
                    return;
                }
                fleet.m_fleetMemberList = new List<GuildFleetMemberInfo>(memberList);
                OnFleetMemberListChanged(fleetInsId);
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
                if (fleet.m_fleetMemberList.RemoveAll(m => m.m_memberGameUserId == gameUserId) > 0)
                {
                    OnFleetMemberListChanged(fleetInsId);
                }
            }

            public void AddGuildFleetMemberPosition(ulong fleetInsId, string gameUserId, FleetPosition position)
            {
                GuildFleetMemberInfo member = GetGuildFleetMemberInfo(fleetInsId, gameUserId);
                if (member == null)
                {
                    return;
                }
                member.SetFleetPosition(position);
                OnFleetMemberListChanged(fleetInsId);
            }

            public void RemoveGuildFleetMemberPosition(ulong fleetInsId, string gameUserId, FleetPosition position)
            {
                GuildFleetMemberInfo member = GetGuildFleetMemberInfo(fleetInsId, gameUserId);
                if (member == null)
                {
                    return;
                }
                member.UnsetFleetPosition(position);
                OnFleetMemberListChanged(fleetInsId);
            }

            public void ClearGuildFleetMemberPosition(ulong fleetInsId, string gameUserId)
            {
                GuildFleetMemberInfo member = GetGuildFleetMemberInfo(fleetInsId, gameUserId);
                if (member == null)
                {
                    return;
                }
                member.ClearFleetPosition();
                OnFleetMemberListChanged(fleetInsId);
            }

            public void UpdateGuildFleetMemberNavigatorSubstituteSeq(ulong fleetInsId, string gameUserId, int seq)
            {
                GuildFleetMemberInfo member = GetGuildFleetMemberInfo(fleetInsId, gameUserId);
                if (member == null)
                {
                    return;
                }
                member.m_navigatorSubstituteSeq = seq;
                OnFleetMemberListChanged(fleetInsId);
            }

            public void UpdateGuildFleetMemberFireControllerSubstituteSeq(ulong fleetInsId, string gameUserId, int seq)
            {
                GuildFleetMemberInfo member = GetGuildFleetMemberInfo(fleetInsId, gameUserId);
                if (member == null)
                {
                    return;
                }
                member.m_fireControllerSubstituteSeq = seq;
                OnFleetMemberListChanged(fleetInsId);
            }

            private void OnFleetBasicInfoChanged(ulong fleetInsId)
            {
                uint version;
                m_fleetBasicInfoVersion.TryGetValue(fleetInsId, out version);
                m_fleetBasicInfoVersion[fleetInsId] = version + 1;
                SetDirty();
            }

            private void OnFleetMemberListChanged(ulong fleetInsId)
            {
                uint version;
                m_fleetMemberListVersion.TryGetValue(fleetInsId, out version);
                m_fleetMemberListVersion[fleetInsId] = version + 1;
                SetDirty();
            }
        }
    }
}
