/*
 * Keeps the client's editable copy of alliance data in three sections: basic alliance info, the
 * member list and invites. Each section wraps info objects handed in from outside and changes
 * their fields in place, so every other holder of the same object sees the edits. The member
 * section keeps wrapper sections and raw infos for current members in step through Init and
 * RemoveMember, and moves removed members into a separate list. Init must run before any setter on
 * the info section, because m_info starts null.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    #region AllianceBasicInfo
    
    public class AllianceInfoDataSection
    {
        /// <summary>
        /// Null until Init runs. Every Set method writes through to this object, so calling one
        /// before Init throws NullReferenceException.
        /// </summary>
        public AllianceBasicInfo m_info = null;

        public AllianceInfoDataSection()
        {
        }

        public void Init(AllianceBasicInfo info)
        {
            m_info = info;
        }

        public void SetName(string name)
        {
            m_info.m_name = name;
        }

        public void SetRegion(GuildAllianceLanguageType languageType)
        {
            m_info.m_languageType = languageType;
        }

        public void SetAnnouncement(string announcement)
        {
            m_info.m_announcement = announcement;
        }
        
        public void SetLogo(AllianceLogoInfo logo)
        {
            m_info.m_logoInfo = logo;
        }

        public void SetLeaderGuild(uint leaderGuildId, string guildCode, string guildName)
        {
            m_info.m_leaderGuildId = leaderGuildId;
            m_info.m_leaderGuildCode = guildCode;
            m_info.m_leaderGuildName = guildName;
        }
    }
    
    #endregion
    
    #region AllianceMemberList

    public class AllianceMemberDataSection
    {
        public AllianceMemberInfo m_member = null;

        public AllianceMemberDataSection(AllianceMemberInfo member)
        {
            m_member = member;
        }

        public void UpdateMemberGuildSimplestInfo(GuildSimplestInfo info)
        {
            m_member.m_guildInfo = info;
        }

        public void UpdateLeaveTimeAndReason(GuildAllianceLeaveReason reason)
        {
            // Stamps local time from DateTime.Now, not UTC, together with the reason.
            m_member.m_lastLeaveAllianceTime = DateTime.Now;
            m_member.m_lastLeaveAllianceReason = reason;
        }

        /// <summary>
        /// Clears the alliance link on both the member record and its nested guild info.
        /// m_guildInfo must be non-null, or the second write throws.
        /// </summary>
        public void EraseAllianceId()
        {
            m_member.m_allianceId = 0;
            m_member.m_guildInfo.m_allianceId = 0;
            m_member.m_guildInfo.m_allianceName = string.Empty;
        }

        public void UpdateMemberEvaluateScore(int value)
        {
            m_member.m_guildEvaluateScore = value;
        }
    }

    public class AllianceMemberListDataSection
    {
        /// <summary>
        /// Current members as wrappers. m_cachedMemberList holds the same infos in the same order
        /// for GetMemberList. m_toBeRemovedMemberList collects members taken out by RemoveMember
        /// until the next Init.
        /// </summary>
        internal readonly List<AllianceMemberDataSection> m_memberList;
        internal readonly List<AllianceMemberDataSection> m_toBeRemovedMemberList;
        protected readonly List<AllianceMemberInfo> m_cachedMemberList;

        public AllianceMemberListDataSection()
        {
            m_memberList = new List<AllianceMemberDataSection>();
            m_toBeRemovedMemberList = new List<AllianceMemberDataSection>();
            m_cachedMemberList = new List<AllianceMemberInfo>();
        }

        public void Init(List<AllianceMemberInfo> memberList)
        {
            // All three lists are cleared first, which also drops earlier removed members. Each
            // incoming info is then wrapped and recorded in both current lists.
            m_memberList.Clear();
            m_toBeRemovedMemberList.Clear();
            m_cachedMemberList.Clear();

            foreach (AllianceMemberInfo item in memberList)
            {
                AllianceMemberDataSection memberDs = new AllianceMemberDataSection(item);
                m_memberList.Add(memberDs);
                m_cachedMemberList.Add(item);
            }
        }

        /// <summary>
        /// Finds the first member whose guild id matches and erases its alliance link. It stamps
        /// the leave time and reason, then moves the member from both current lists into the
        /// removed list. An unknown id changes nothing.
        /// </summary>
        public void RemoveMember(uint guildId, GuildAllianceLeaveReason reason)
        {
            foreach (AllianceMemberDataSection item in m_memberList)
            {
                if (item.m_member.m_guildId == guildId)
                {
                    item.EraseAllianceId();
                    item.UpdateLeaveTimeAndReason(reason);
                    m_memberList.Remove(item);
                    m_cachedMemberList.Remove(item.m_member);
                    m_toBeRemovedMemberList.Add(item);
                    // Leaving the loop right after Remove is required, because continuing to
                    // enumerate a List that has changed throws InvalidOperationException.
                    break;
                }
            }
        }
        
        public List<AllianceMemberInfo> GetMemberList()
        {
            // Returns the live internal list, not a copy, so callers see later removals and any
            // change they make alters the cache.
            return m_cachedMemberList;
        }
    }

    #endregion
    
    #region AllianceInviteList

    public class AllianceInviteListDataSection
    {
        private readonly List<AllianceInviteInfo> m_inviteList;

        public AllianceInviteListDataSection()
        {
            m_inviteList = new List<AllianceInviteInfo>();
        }

        public void Init(List<AllianceInviteInfo> inviteList)
        {
            // Entries are copied into the section's own list, so later changes to the argument
            // list don't reach it; the invite objects themselves are shared.
            m_inviteList.Clear();

            foreach (AllianceInviteInfo item in inviteList)
            {
                m_inviteList.Add(item);
            }
        }

        public void AddInvite(AllianceInviteInfo invite)
        {
            // Null invites and invites whose instance id is already present are ignored, so the
            // list holds at most one invite per id.
            if (invite == null)
                return;

            if (GetInvite(invite.m_instanceId) != null)
                return;
            
            m_inviteList.Add(invite);
        }
        
        public void RemoveInvite(UInt64 inviteInstanceId)
        {
            foreach (AllianceInviteInfo item in m_inviteList)
            {
                // Only the first match is removed, and the break avoids enumerating the list after
                // it has changed.
                if (item.m_instanceId == inviteInstanceId)
                {
                    m_inviteList.Remove(item);
                    break;
                }
            }
        }

        public List<AllianceInviteInfo> GetInviteList()
        {
            return m_inviteList;
        }

        /// <summary>
        /// Linear search that returns null when no invite has this id.
        /// </summary>
        public AllianceInviteInfo GetInvite(UInt64 instanceId)
        {
            foreach (AllianceInviteInfo item in m_inviteList)
            {
                if (item.m_instanceId == instanceId)
                {
                    return item;
                }
            }

            return null;
        }
    }

    #endregion
}
