using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    public partial class LogicBlockGuildClient
    {
        // Job screen view preferences the guild screens keep between openings: the job column
        // sorted by and its arrow, and the first visible row of the member lists.
        private GuildJobType m_jobCtrlMainJobType = GuildJobType.GuildJobType_Leader;
        private MemberTitleArrowState m_jobCtrlMainArrowState = MemberTitleArrowState.Down;
        private int m_guildMemberFirstActiveIndex;

        public GuildJobType JobCtrlMainJobType
        {
            get { return m_jobCtrlMainJobType; }
            set { m_jobCtrlMainJobType = value; }
        }

        public MemberTitleArrowState JobCtrlMainArrowState
        {
            get { return m_jobCtrlMainArrowState; }
            set { m_jobCtrlMainArrowState = value; }
        }

        public int GuildMemberFirstActiveIndex
        {
            get { return m_guildMemberFirstActiveIndex; }
            set { m_guildMemberFirstActiveIndex = value; }
        }

        /// <summary>
        /// The daily hour of the guild's mining balance; 0 while the player has no guild.
        /// </summary>
        public int GetGuildMiningBalanceTimeHour()
        {
            return m_guildDC == null ? 0 : m_guildDC.GetMiningBalanceTimeHour();
        }

        public int GetGuildMiningBalanceTimeMinute()
        {
            return m_guildDC == null ? 0 : m_guildDC.GetMiningBalanceTimeMinute();
        }

        /// <summary>
        /// Sorts the guild's member list in place: by the member list's column and arrow when
        /// SortByMemberList is set, otherwise by the job screen's job column and arrow; the
        /// player comes first when SelfAtMemberListFirst is set.
        /// </summary>
        public void SortMemberList()
        {
            GuildMemberListInfo memberListInfo = GetMemberListInfo();
            if (memberListInfo == null || memberListInfo.m_members == null)
            {
                return;
            }
            string selfUserId = m_playerCtx.GetLBCharacter().GetPlayerUserId();
            bool selfFirst = SelfAtMemberListFirst;
            bool byMemberList = SortByMemberList;
            MemberTitleType titleType = MemberListMainTitleType;
            MemberTitleArrowState listArrow = MemberListMainArrowState;
            GuildJobType jobType = JobCtrlMainJobType;
            MemberTitleArrowState jobArrow = JobCtrlMainArrowState;
            memberListInfo.m_members.Sort((lhs, rhs) =>
            {
                if (selfFirst)
                {
                    bool lhsSelf = lhs.m_basicInfo.m_gameUserId == selfUserId;
                    bool rhsSelf = rhs.m_basicInfo.m_gameUserId == selfUserId;
                    if (lhsSelf != rhsSelf)
                    {
                        return lhsSelf ? -1 : 1;
                    }
                }
                if (byMemberList)
                {
                    return CompareMember(lhs, rhs, titleType, listArrow);
                }
                return CompareMemberByJob(lhs, rhs, jobType, jobArrow);
            });
        }

        /// <summary>
        /// Orders two members by one column: Up puts the smaller value first, Down the larger,
        /// Empty leaves the column out. Equal values fall back to the member sequence, so the
        /// order stays the same from one sort to the next.
        /// </summary>
        public int CompareMember(GuildMemberInfo lhs, GuildMemberInfo rhs, MemberTitleType titleType, MemberTitleArrowState arrowState)
        {
            int result = 0;
            switch (titleType)
            {
                case MemberTitleType.LastOnLine:
                    // An online member counts as seen later than any offline one.
                    result = lhs.m_runtimeInfo.m_isOnline.CompareTo(rhs.m_runtimeInfo.m_isOnline);
                    if (result == 0 && !lhs.m_runtimeInfo.m_isOnline)
                    {
                        result = lhs.m_runtimeInfo.m_lastOnlineTime.CompareTo(rhs.m_runtimeInfo.m_lastOnlineTime);
                    }
                    break;
                case MemberTitleType.Job:
                    // A lower job value is a higher job, so the leader ranks highest.
                    result = GetMemberShowJob(rhs).CompareTo(GetMemberShowJob(lhs));
                    break;
                case MemberTitleType.Level:
                    result = lhs.m_runtimeInfo.m_level.CompareTo(rhs.m_runtimeInfo.m_level);
                    break;
                case MemberTitleType.StationGalaxy:
                    result = lhs.m_runtimeInfo.m_locateSolorSystem.CompareTo(rhs.m_runtimeInfo.m_locateSolorSystem);
                    break;
                case MemberTitleType.Contribution:
                    result = lhs.m_dynamicInfo.m_contribution.CompareTo(rhs.m_dynamicInfo.m_contribution);
                    break;
                case MemberTitleType.Grade:
                    result = lhs.m_runtimeInfo.m_evaluateScore.CompareTo(rhs.m_runtimeInfo.m_evaluateScore);
                    break;
            }
            result *= (int)arrowState;
            if (result == 0)
            {
                result = lhs.m_basicInfo.m_seq.CompareTo(rhs.m_basicInfo.m_seq);
            }
            return result;
        }

        /// <summary>
        /// Orders two members by one job column of the job screen: Down puts the holders of the
        /// job first, Up the others; then the higher job first, then the member sequence.
        /// </summary>
        private int CompareMemberByJob(GuildMemberInfo lhs, GuildMemberInfo rhs, GuildJobType jobType, MemberTitleArrowState arrowState)
        {
            bool lhsHolds = lhs.m_basicInfo.m_jobs.Contains(jobType);
            bool rhsHolds = rhs.m_basicInfo.m_jobs.Contains(jobType);
            int result = lhsHolds.CompareTo(rhsHolds) * (int)arrowState;
            if (result == 0)
            {
                result = GetMemberShowJob(lhs).CompareTo(GetMemberShowJob(rhs));
            }
            if (result == 0)
            {
                result = lhs.m_basicInfo.m_seq.CompareTo(rhs.m_basicInfo.m_seq);
            }
            return result;
        }

        /// <summary>
        /// The highest of the member's jobs (the lowest value), Default when it holds none.
        /// </summary>
        private static GuildJobType GetMemberShowJob(GuildMemberInfo member)
        {
            GuildJobType showJob = GuildJobType.GuildJobType_Default;
            foreach (GuildJobType job in member.m_basicInfo.m_jobs)
            {
                if (job != GuildJobType.GuildJobType_None && job < showJob)
                {
                    showJob = job;
                }
            }
            return showJob;
        }
    }
}
