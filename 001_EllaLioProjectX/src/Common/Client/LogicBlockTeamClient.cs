/*
 * Keeps the client's copy of the player's team. Server notifications set, extend, shrink, patch or
 * clear the member list and team instance id, and queries read them back. A team instance id of 0
 * means no team. Before an invite is sent, CheckCondForSendTeamInvite tests team size, a
 * per-target cooldown and current membership; SetNextSendTeamInviteTime fills that cooldown.
 * Initialize must run first, because the cooldown check reads server time from the stored player
 * context.
 */
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockTeamClient : LogicBlockTeamBase
    {
        protected uint m_teamInstanceId;
        protected List<TeamMemberInfo> m_members;

        private ILBPlayerContext m_lbPlayerCtx;
        /// <summary>
        /// Earliest time another invite may go to each target game user id; a target with no entry
        /// has no cooldown.
        /// </summary>
        private Dictionary<string, DateTime> m_nextSendTeamInviteTimeDict;
        public LogicBlockTeamClient()
        {
            m_members = new List<TeamMemberInfo>();
            m_nextSendTeamInviteTimeDict = new Dictionary<string, DateTime>();
        }

        public bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_lbPlayerCtx = lbPlayerCtx;
            return true;
        }

        /// <summary>
        /// Replaces the member list wholesale and returns whether the new id is non-zero. An id of
        /// 0 therefore reports no team, yet the given members are still stored.
        /// </summary>
        public bool OnTeamInfoNtf(uint teamInstanceId, List<TeamMemberInfo> members)
        {
            m_teamInstanceId = teamInstanceId;
            m_members.Clear();
            m_members.AddRange(members);
            return m_teamInstanceId != 0;
        }

        public bool OnTeamInviteAck(string inviteGameUserId, string inviteUserName)
        {
            return true;
        }

        public void OnTeamMemberAddNtf(TeamMemberInfo addMember)
        {
            m_members.Add(addMember);
        }

        public void OnTeamMemberLeaveNtf(string leaveMemberUserId)
        {
            // The break right after Remove is required, because going on with the foreach after
            // the list has changed would make the enumerator throw.
            foreach (TeamMemberInfo item in m_members)
            {
                if (item.m_playerGameUserId == leaveMemberUserId)
                {
                    m_members.Remove(item);
                    break;
                }
            }
        }

        public void OnTeamLeaveAck()
        {
            m_teamInstanceId = 0;
            m_members.Clear();
        }

        /// <summary>
        /// Patches the matching member object in place; a snapshot for a user who is not in the
        /// list is ignored.
        /// </summary>
        public void OnTeamMamberSnapshotSyncNtf(TeamMemberSnapshotInfo snapShotInfo)
        {
            foreach (TeamMemberInfo item in m_members)
            {
                if (item.m_playerGameUserId == snapShotInfo.m_playerGameUserId)
                {
                    item.m_charLevel = snapShotInfo.m_charLevel;
                    item.m_currSolarSystemId = snapShotInfo.m_currSolarSystemId;
                    item.m_location = snapShotInfo.m_location;
                    item.m_isInSpace = snapShotInfo.m_isInSpace;
                    item.m_currShipConfigId = snapShotInfo.m_currShipConfigId;
                    item.m_currSpaceStationId = snapShotInfo.m_currSpaceStationId;
                    item.m_guildId = snapShotInfo.m_guildId;
                    item.m_guildCodeName = snapShotInfo.m_guildCodeName;
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so callers see later notifications, and any change
        /// they make alters team state.
        /// </summary>
        public List<TeamMemberInfo> GetTeamMemberList()
        {
            return m_members;
        }

        public TeamMemberInfo GetTeamMemberByGameUserId(string gameUserId)
        {
            foreach (TeamMemberInfo item in m_members)
            {
                if (item.m_playerGameUserId == gameUserId)
                    return item;
            }
            return null;
        }

        public bool HasTeam()
        {
            return m_teamInstanceId != 0;
        }

        public uint GetTeamInstanceId()
        {
            return m_teamInstanceId;
        }

        public bool CheckCondForSendTeamInvite(string targetGameUserId, out int errCode)
        {
            // Checks run in the order size, cooldown, membership, so the first one that fails
            // decides errCode. Only a count of exactly 3 is rejected here.
            if (m_members.Count == 3)
            {
                errCode = (int)ErrorCodes.TeamMembersNum;
                return false;
            }
            DateTime nextSendInviteTime;
            if (m_nextSendTeamInviteTimeDict.TryGetValue(targetGameUserId, out nextSendInviteTime) &&
                m_lbPlayerCtx.GetCurrServerTime() < nextSendInviteTime)
            {
                errCode = (int)ErrorCodes.TeamNeedWaitCD;
                return false;
            }
            if (GetTeamMemberByGameUserId(targetGameUserId) != null)
            {
                errCode = (int)ErrorCodes.ErrTeamMemberAlready;
                return false;
            }
            errCode = (int)ErrorCodes.OK;
            return true;
        }

        public void SetNextSendTeamInviteTime(string targetGameUserId, DateTime time)
        {
            m_nextSendTeamInviteTimeDict[targetGameUserId] = time;
        }
    }

}
