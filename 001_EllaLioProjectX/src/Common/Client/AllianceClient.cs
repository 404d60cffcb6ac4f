using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The alliance of the player's guild as the client knows it: its basic info, member guilds
    /// and the invites it has sent, changed as the server's alliance replies arrive.
    /// </summary>
    public class AllianceClient
    {
        private AllianceInfo m_info;

        public AllianceClient(AllianceInfo info)
        {
            m_info = info;
        }

        /// <summary>
        /// Makes the info safe to read: every part exists and the basic info carries the id.
        /// </summary>
        public void Initlize()
        {
            if (m_info == null)
            {
                m_info = new AllianceInfo();
            }
            if (m_info.m_basicInfo == null)
            {
                m_info.m_basicInfo = new AllianceBasicInfo();
            }
            if (m_info.m_memberList == null)
            {
                m_info.m_memberList = new List<AllianceMemberInfo>();
            }
            if (m_info.m_inviteList == null)
            {
                m_info.m_inviteList = new List<AllianceInviteInfo>();
            }
            if (m_info.m_basicInfo.m_allianceId == 0)
            {
                m_info.m_basicInfo.m_allianceId = m_info.m_allianceId;
            }
        }

        /// <summary>
        /// Takes the whole info of a newer reply.
        /// </summary>
        public void Refresh(AllianceInfo info)
        {
            m_info = info;
            Initlize();
        }

        public AllianceBasicInfo GetAllianceBasicInfo()
        {
            return m_info.m_basicInfo;
        }

        public List<AllianceMemberInfo> GetAllianceMemberList()
        {
            return m_info.m_memberList;
        }

        public List<AllianceInviteInfo> GetAllianceInviteList()
        {
            return m_info.m_inviteList;
        }

        public void RefreshMemberList(List<AllianceMemberInfo> memberList)
        {
            m_info.m_memberList = memberList ?? new List<AllianceMemberInfo>();
            m_info.m_basicInfo.m_totalGuildCount = m_info.m_memberList.Count;
        }

        /// <summary>
        /// The leadership goes from the guild selfGuildId knows as leader to newLeaderGuildId;
        /// the leader's code and name are taken from the member list when the guild is in it.
        /// </summary>
        public void AllianceLeaderTransfer(uint selfGuildId, uint newLeaderGuildId)
        {
            AllianceBasicInfo basicInfo = m_info.m_basicInfo;
            if (basicInfo.m_leaderGuildId == newLeaderGuildId)
            {
                return;
            }
            basicInfo.m_leaderGuildId = newLeaderGuildId;
            AllianceMemberInfo leader = FindMember(newLeaderGuildId);
            if (leader != null && leader.m_guildInfo != null)
            {
                basicInfo.m_leaderGuildCode = leader.m_guildInfo.m_codeName;
                basicInfo.m_leaderGuildName = leader.m_guildInfo.m_name;
            }
        }

        /// <summary>
        /// A new invite, or a newer copy of one already sent (the same instance id).
        /// </summary>
        public void AllianceInvite(AllianceInviteInfo invite)
        {
            if (invite == null)
            {
                return;
            }
            m_info.m_inviteList.RemoveAll(item => item.m_instanceId == invite.m_instanceId);
            m_info.m_inviteList.Add(invite);
        }

        public void AllianceMemberRemove(uint guildId)
        {
            AllianceMemberInfo member = FindMember(guildId);
            if (member == null)
            {
                return;
            }
            m_info.m_memberList.Remove(member);
            AllianceBasicInfo basicInfo = m_info.m_basicInfo;
            basicInfo.m_totalGuildCount = m_info.m_memberList.Count;
            if (member.m_guildInfo != null)
            {
                basicInfo.m_totalGameUserCount -= member.m_guildInfo.m_memberCount;
                if (basicInfo.m_totalGameUserCount < 0)
                {
                    basicInfo.m_totalGameUserCount = 0;
                }
            }
        }

        public void AllianceNameSet(string name)
        {
            m_info.m_basicInfo.m_name = name;
        }

        public void AllianceLogoSet(AllianceLogoInfo logo)
        {
            m_info.m_basicInfo.m_logoInfo = logo;
        }

        public void AllianceRegionSet(int languageType)
        {
            m_info.m_basicInfo.m_languageType = (GuildAllianceLanguageType)languageType;
        }

        public void AllianceAnnouncementSet(string announcement)
        {
            m_info.m_basicInfo.m_announcement = announcement;
        }

        private AllianceMemberInfo FindMember(uint guildId)
        {
            foreach (AllianceMemberInfo member in m_info.m_memberList)
            {
                if (member.m_guildId == guildId)
                {
                    return member;
                }
            }
            return null;
        }
    }
}
