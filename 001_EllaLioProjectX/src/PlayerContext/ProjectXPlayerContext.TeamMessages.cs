/*
 * Carries the player's team messages from the server into the team block m_lbTeam and out to the
 * interface through events. Both the full team info and member-add notifications build their
 * members with Convert2TeamMemberInfo, so a new member field has to be copied there to reach
 * either path. Notifications update m_lbTeam without a result check, while acks that touch it do
 * so only when Result is 0. Every ack raises its event with the raw Result, so listeners see
 * failures too. OnTeamInfoNtf and the snapshot sync are the two handlers that raise no event.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// The player's team: the team info, creating, inviting, joining and leaving, members coming
    /// and going and their snapshots, and leaving the station to fly to a team member.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        public event Action<int> EventOnTeamCreateAck;

        public event Action<int> EventOnTeamInviteAck;

        public event Action<int> EventOnTeamInviteConfirmAck;

        public event Action<TeamInviteNtf> EventOnTeamInviteNtf;

        public event Action<int> EventOnTeamLeaveAck;

        /// <summary>
        /// A member joined: game user id and name.
        /// </summary>
        public event Action<string, string> EventOnTeamMemberAddNtf;

        /// <summary>
        /// A member left: game user id and name.
        /// </summary>
        public event Action<string, string> EventOnTeamMemberLeaveNtf;

        public event Action<int> EventOnSpaceStationLeaveForTeamMemberAck;

        /// <summary>
        /// Copies a protocol member field by field into a new TeamMemberInfo, converting only the
        /// location and the profession.
        /// </summary>
        private static TeamMemberInfo Convert2TeamMemberInfo(ProTeamMemberInfo proInfo)
        {
            TeamMemberInfo info = new TeamMemberInfo();
            info.m_playerName = proInfo.PlayerName;
            info.m_charLevel = proInfo.CharLevel;
            info.m_charAvatarId = proInfo.CharAvatarId;
            info.m_playerGameUserId = proInfo.PlayerGameUserId;
            info.m_sessionId = proInfo.SessionId;
            info.m_currSolarSystemId = proInfo.CurrSolarSystemId;
            // A member sent without Location keeps the m_location a new TeamMemberInfo starts
            // with, instead of passing null to the converter.
            if (proInfo.Location != null)
            {
                info.m_location = CommonLogicUtil.Convert2MathLibVector(proInfo.Location);
            }
            info.m_isInSpace = proInfo.IsInSpace;
            info.m_currSpaceStationId = proInfo.CurrSpaceStationId;
            info.m_currShipConfigId = proInfo.CurrShipConfigId;
            info.m_shipName = proInfo.ShipName;
            // A plain enum cast: an int with no matching ProfessionType member is kept as that
            // number, not rejected.
            info.m_profession = (ProfessionType)proInfo.Profession;
            info.m_guildId = proInfo.GuildId;
            info.m_guildCodeName = proInfo.GuildCodeName;
            return info;
        }

        public void OnTeamInfoNtf(TeamInfoNtf ntf)
        {
            Debug.Log(string.Format("OnTeamInfoNtf TeamInstanceId:{0} members:{1}", ntf.TeamInstanceId, ntf.Members.Count));
            // ConvertAll yields a new list with one converted member per protocol member, in the
            // same order, and m_lbTeam receives it whole together with the team instance id.
            List<TeamMemberInfo> members = ntf.Members.ConvertAll<TeamMemberInfo>(Convert2TeamMemberInfo);
            m_lbTeam.OnTeamInfoNtf(ntf.TeamInstanceId, members);
        }

        public void OnTeamCreateAck(TeamCreateAck ack)
        {
            Debug.Log(string.Format("OnTeamCreateAck Result:{0}", ack.Result));
            EventOnTeamCreateAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// A sent invitation holds back the next one to the same player for a while.
        /// </summary>
        public void OnTeamInviteAck(TeamInviteAck ack)
        {
            Debug.Log(string.Format("OnTeamInviteAck Result:{0} InviteGameUserId:{1}", ack.Result, ack.InviteGameUserId));
            // The team block records the invited id and name only on success; the event below
            // still fires with a failed Result.
            if (ack.Result == 0)
            {
                m_lbTeam.OnTeamInviteAck(ack.InviteGameUserId, ack.InviteUserName);
            }
            EventOnTeamInviteAck?.Invoke(ack.Result);
        }

        public void OnTeamInviteConfirmAck(TeamInviteConfirmAck ack)
        {
            Debug.Log(string.Format("OnTeamInviteConfirmAck Result:{0}", ack.Result));
            EventOnTeamInviteConfirmAck?.Invoke(ack.Result);
        }

        public void OnTeamInviteNtf(TeamInviteNtf ntf)
        {
            Debug.Log(string.Format("OnTeamInviteNtf InvitePlayerName:{0}", ntf.InvitePlayerName));
            // Set before the event so listeners already see the team red point raised; nothing in
            // this handler clears it.
            m_showTeamRedPoint = true;
            EventOnTeamInviteNtf?.Invoke(ntf);
        }

        public void OnTeamLeaveAck(TeamLeaveAck ack)
        {
            Debug.Log(string.Format("OnTeamLeaveAck Result:{0}", ack.Result));
            if (ack.Result == 0)
            {
                m_lbTeam.OnTeamLeaveAck();
            }
            EventOnTeamLeaveAck?.Invoke(ack.Result);
        }

        public void OnTeamMemberAddNtf(TeamMemberAddNtf ntf)
        {
            // A notification without a member is logged and dropped, so neither the team block nor
            // listeners hear of it.
            if (ntf.Member == null)
            {
                Debug.LogError("OnTeamMemberAddNtf without a member");
                return;
            }
            TeamMemberInfo member = Convert2TeamMemberInfo(ntf.Member);
            m_lbTeam.OnTeamMemberAddNtf(member);
            EventOnTeamMemberAddNtf?.Invoke(member.m_playerGameUserId, member.m_playerName);
        }

        /// <summary>
        /// The leaver's name is read before the member leaves the team block.
        /// </summary>
        public void OnTeamMemberLeaveNtf(TeamMemberLeaveNtf ntf)
        {
            TeamMemberInfo member = m_lbTeam.GetTeamMemberByGameUserId(ntf.LeaveMemberGameUserId);
            // If the leaver is not in the team block, listeners get an empty name, and the leave
            // is still passed on and announced.
            string userName = member != null ? member.m_playerName : string.Empty;
            m_lbTeam.OnTeamMemberLeaveNtf(ntf.LeaveMemberGameUserId);
            EventOnTeamMemberLeaveNtf?.Invoke(ntf.LeaveMemberGameUserId, userName);
        }

        public void OnTeamMemberSnapShotSyncNtf(TeamMemberSnapShotSyncNtf ntf)
        {
            // A snapshot carries fewer fields than a full member, with no name, avatar,
            // profession, session id or ship name.
            TeamMemberSnapshotInfo snapshot = new TeamMemberSnapshotInfo();
            snapshot.m_playerGameUserId = ntf.PlayerGameUserId;
            snapshot.m_charLevel = ntf.CharLevel;
            snapshot.m_currSolarSystemId = ntf.CurrSolarSystemId;
            // As with full members, a missing Location leaves the snapshot's initial m_location.
            if (ntf.Location != null)
            {
                snapshot.m_location = CommonLogicUtil.Convert2MathLibVector(ntf.Location);
            }
            snapshot.m_isInSpace = ntf.IsInSpace;
            snapshot.m_currShipConfigId = ntf.CurrShipConfigId;
            snapshot.m_currSpaceStationId = ntf.CurrSpaceStationId;
            snapshot.m_guildId = ntf.GuildId;
            snapshot.m_guildCodeName = ntf.GuildCodeName;
            m_lbTeam.OnTeamMamberSnapshotSyncNtf(snapshot);
        }

        public void OnSpaceStationLeaveForTeamMemberAck(SpaceStationLeaveForTeamMemberAck ack)
        {
            Debug.Log(string.Format("OnSpaceStationLeaveForTeamMemberAck Result:{0}", ack.Result));
            // A failure is only logged; no local state changes here on either result, and the
            // event carries the Result as is.
            if (ack.Result != 0)
            {
                Debug.LogError(string.Format("OnSpaceStationLeaveForTeamMemberAck error : Result == {0}", ack.Result));
            }
            EventOnSpaceStationLeaveForTeamMemberAck?.Invoke(ack.Result);
        }
    }
}
