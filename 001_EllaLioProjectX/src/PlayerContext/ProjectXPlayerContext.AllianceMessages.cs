/*
 * Handles the server's alliance replies and notices for the player's guild. Most handlers log the
 * ack's result code. On a result of 0, and a non-null payload where one is checked, they convert
 * the protocol objects with CommonLogicUtil and apply the change to m_lbGuild. They then raise an
 * event with the result code, on failure too, so subscribers must check for 0 themselves. The
 * mail-send ack changes no state, and the unread-invite notice has no result code and raises its
 * event only when it carries an invite.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// The alliance replies: creation, lists and info, the leader's settings, members, invites,
    /// mail and battle reports. Each applies its change to the guild logic block on success and
    /// then tells the waiting net task the result.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// Like the other Action&lt;int&gt; events here, it carries the ack's raw result code,
        /// where 0 means the change was applied to m_lbGuild before the event fired.
        /// </summary>
        public event Action<int> EventOnAllianceNameSetAck;

        public event Action<int> EventOnAllianceLogoSetAck;

        public event Action<int> EventOnAllianceSetRegionAndAnnouncementAck;

        public event Action<int> EventOnAllianceMemberRemoveAck;

        public event Action<int> EventOnAllianceMemberLeaveAck;

        public event Action<int> EventOnAllianceMemberListAck;

        public event Action<int> EventOnAllianceInviteRemoveAck;

        public event Action<int> EventOnAllianceLeaderTransferAck;

        public event Action<int> EventOnAllianceMailSendAck;

        /// <summary>
        /// Carries the converted invite rather than a result code, and is raised only when the
        /// notice holds an invite.
        /// </summary>
        public event Action<GuildAllianceInviteInfo> EventOnGuildAllianceInviteUnreadNtf;

        /// <summary>
        /// Raised after the battle report ack, with its result code, whether or not the reports
        /// were stored.
        /// </summary>
        public event Action<int> EventOnOnAllianceGuildBattleSimpleReportInfoAck;

        public event Action<int> EventOnAllianceSimpleInfoGetAck;

        /// <summary>
        /// The new alliance is set up and the guild pays the creation cost from its trade money.
        /// </summary>
        public void OnAllianceCreateAck(AllianceCreateAck ack)
        {
            Debug.Log(string.Format("OnAllianceCreateAck result {0}", ack.Result));
            // A success result with a null AllianceInfo leaves the guild unchanged, yet
            // subscribers still receive 0.
            if (ack.Result == 0 && ack.AllianceInfo != null)
            {
                // The trade-money cost comes from the ack, so the guild is charged the server's
                // figure rather than a client-side one.
                m_lbGuild.OnAllianceCreate(CommonLogicUtil.Convert2AllianceInfo(ack.AllianceInfo), ack.GuildTradeMoneyCost);
            }
            // Raised on every path, so a failed creation still reaches subscribers with its error
            // code.
            EventOnAllianceCreateAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// The listed alliances also go to the basic info cache that the alliance screens read by id.
        /// </summary>
        public void OnAllianceListAck(AllianceListAck ack)
        {
            Debug.Log(string.Format("OnAllianceListAck result {0}", ack.Result));
            // Created before the result check, so on failure subscribers get an empty list, never
            // null.
            var list = new List<AllianceBasicInfo>();
            if (ack.Result == 0)
            {
                foreach (ProAllianceBasicInfo proInfo in ack.AllianceList)
                {
                    // Null entries are dropped, so the list can be shorter than ack.AllianceList.
                    if (proInfo != null)
                    {
                        list.Add(CommonLogicUtil.Convert2AllianceBasicInfo(proInfo));
                    }
                }
                // An all-null or empty reply leaves the cache untouched instead of passing it an
                // empty list.
                if (list.Count > 0)
                {
                    m_lbGuild.UpdateAllianceBasicInfoCache(list);
                }
            }
            EventOnAllianceListAck?.Invoke(ack.Result, list);
        }

        /// <summary>
        /// Info of the player's own alliance refreshes the cached alliance; info of another
        /// alliance is only handed to the screen.
        /// </summary>
        public void OnAllianceInfoAck(AllianceInfoAck ack)
        {
            Debug.Log(string.Format("OnAllianceInfoAck result {0}", ack.Result));
            // Stays null on failure or a missing payload, and that null is what subscribers
            // receive.
            AllianceInfo info = null;
            if (ack.Result == 0 && ack.AllianceInfo != null)
            {
                info = CommonLogicUtil.Convert2AllianceInfo(ack.AllianceInfo);
                // The non-zero test keeps an info with id 0 from counting as the guild's own
                // alliance, even if GetAllianceId also returns 0.
                if (info.m_allianceId != 0 && info.m_allianceId == m_lbGuild.GetAllianceId())
                {
                    m_lbGuild.RefreshAllianceInfo(info);
                }
                // The basic part is cached for any alliance, own or foreign, so screens that look
                // alliances up by id see the fresh data.
                if (info.m_basicInfo != null)
                {
                    m_lbGuild.UpdateAllianceBasicInfoCache(new List<AllianceBasicInfo> { info.m_basicInfo });
                }
            }
            EventOnAllianceInfoAck?.Invoke(ack.Result, info);
        }

        /// <summary>
        /// The guild joined, left or lost its alliance, or the alliance was renamed: an id of 0
        /// means no alliance.
        /// </summary>
        public void OnGuildAllianceInfoChangeNtf(GuildAllianceInfoChangeNtf ntf)
        {
            Debug.Log(string.Format("OnGuildAllianceInfoChangeNtf allianceId {0}", ntf.AllianceId));
            // An id of 0 takes the same path as a successful leave ack, clearing the guild's
            // alliance state.
            if (ntf.AllianceId == 0)
            {
                m_lbGuild.OnAllianceMemberLeave();
            }
            else
            {
                // A notice without a logo passes null on to the guild logic rather than a default
                // logo.
                AllianceLogoInfo logo = ntf.AllianceLogo != null ? CommonLogicUtil.Convert2AllianceLogoInfo(ntf.AllianceLogo) : null;
                // A missing name becomes an empty string here and in the event below, so neither
                // side sees null.
                m_lbGuild.OnGuildAllianceInfoChange(ntf.AllianceId, ntf.AllianceName ?? string.Empty, logo);
            }
            // Raised for both the leave case and the change case, with the id telling subscribers
            // which one happened.
            EventOnGuildAllianceInfoChangeNtf?.Invoke(ntf.AllianceId, ntf.AllianceName ?? string.Empty);
        }

        public void OnAllianceDismissAck(AllianceDismissAck ack)
        {
            Debug.Log(string.Format("OnAllianceDismissAck result {0}", ack.Result));
            if (ack.Result == 0)
            {
                m_lbGuild.OnAllianceDismiss();
            }
            EventOnAllianceDismissAck?.Invoke(ack.Result);
        }

        public void OnAllianceNameSetAck(AllianceNameSetAck ack)
        {
            Debug.Log(string.Format("OnAllianceNameSetAck result {0}", ack.Result));
            if (ack.Result == 0)
            {
                m_lbGuild.OnAllianceNameSet(ack.Name);
            }
            EventOnAllianceNameSetAck?.Invoke(ack.Result);
        }

        public void OnAllianceLogoSetAck(AllianceLogoSetAck ack)
        {
            Debug.Log(string.Format("OnAllianceLogoSetAck result {0}", ack.Result));
            // A success without a logo payload changes nothing, but subscribers still get 0.
            if (ack.Result == 0 && ack.Logo != null)
            {
                m_lbGuild.OnAllianceLogoSet(CommonLogicUtil.Convert2AllianceLogoInfo(ack.Logo));
            }
            EventOnAllianceLogoSetAck?.Invoke(ack.Result);
        }

        public void OnAllianceSetRegionAndAnnouncementAck(AllianceSetRegionAndAnnouncementAck ack)
        {
            Debug.Log(string.Format("OnAllianceSetRegionAndAnnouncementAck result {0}", ack.Result));
            if (ack.Result == 0)
            {
                m_lbGuild.OnAllianceRegionAndAnnouncementSet(ack.LanguageType, ack.Announcement);
            }
            EventOnAllianceSetRegionAndAnnouncementAck?.Invoke(ack.Result);
        }

        public void OnAllianceMemberRemoveAck(AllianceMemberRemoveAck ack)
        {
            Debug.Log(string.Format("OnAllianceMemberRemoveAck result {0} guildId {1}", ack.Result, ack.RemovedGuildId));
            if (ack.Result == 0)
            {
                // The guild to drop is taken from the ack's RemovedGuildId, not from anything kept
                // from the request.
                m_lbGuild.OnAllianceMemberRemove(ack.RemovedGuildId);
            }
            EventOnAllianceMemberRemoveAck?.Invoke(ack.Result);
        }

        public void OnAllianceMemberLeaveAck(AllianceMemberLeaveAck ack)
        {
            Debug.Log(string.Format("OnAllianceMemberLeaveAck result {0}", ack.Result));
            if (ack.Result == 0)
            {
                m_lbGuild.OnAllianceMemberLeave();
            }
            EventOnAllianceMemberLeaveAck?.Invoke(ack.Result);
        }

        public void OnAllianceMemberListAck(AllianceMemberListAck ack)
        {
            Debug.Log(string.Format("OnAllianceMemberListAck result {0}", ack.Result));
            if (ack.Result == 0)
            {
                // Each protocol entry is converted one for one, and the whole list goes to the
                // guild logic in the ack's order.
                var memberList = ack.MemberList.ConvertAll<AllianceMemberInfo>(CommonLogicUtil.Convert2AllianceMemberInfo);
                m_lbGuild.RefreshAllianceMemberList(memberList);
            }
            EventOnAllianceMemberListAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// The sent invite joins the alliance's pending invites.
        /// </summary>
        public void OnAllianceInviteAck(AllianceInviteAck ack)
        {
            Debug.Log(string.Format("OnAllianceInviteAck result {0}", ack.Result));
            if (ack.Result == 0 && ack.Invite != null)
            {
                // Only a non-null invite is converted and added. A success without one changes
                // nothing.
                m_lbGuild.OnAllianceInviteSend(CommonLogicUtil.Convert2AllianceInviteInfo(ack.Invite));
            }
            EventOnAllianceInviteAck?.Invoke(ack.Result);
        }

        public void OnAllianceInviteAcceptAck(AllianceInviteAcceptAck ack)
        {
            Debug.Log(string.Format("OnAllianceInviteAcceptAck result {0}", ack.Result));
            if (ack.Result == 0 && ack.AllianceInfo != null)
            {
                // The alliance info from the ack is what the guild now holds as its alliance after
                // accepting.
                m_lbGuild.OnAllianceInviteAccept(CommonLogicUtil.Convert2AllianceInfo(ack.AllianceInfo));
            }
            EventOnAllianceInviteAcceptAck?.Invoke(ack.Result);
        }

        public void OnAllianceInviteRemoveAck(AllianceInviteRemoveAck ack)
        {
            Debug.Log(string.Format("OnAllianceInviteRemoveAck result {0} instanceId {1}", ack.Result, ack.InstanceId));
            if (ack.Result == 0)
            {
                // The invite is identified by the ack's InstanceId, the same id type the accept
                // and remove requests use.
                m_lbGuild.OnAllianceInviteRemove(ack.InstanceId);
            }
            EventOnAllianceInviteRemoveAck?.Invoke(ack.Result);
        }

        public void OnAllianceLeaderTransferAck(AllianceLeaderTransferAck ack)
        {
            Debug.Log(string.Format("OnAllianceLeaderTransferAck result {0} newLeader {1}", ack.Result, ack.NewLeaderGuildId));
            if (ack.Result == 0)
            {
                // The new leader is the guild id echoed in the ack.
                m_lbGuild.OnAllianceLeaderTransfer(ack.NewLeaderGuildId);
            }
            EventOnAllianceLeaderTransferAck?.Invoke(ack.Result);
        }

        public void OnAllianceMailSendAck(AllianceMailSendAck ack)
        {
            // Sending mail changes no cached state, so only the result is logged and forwarded.
            Debug.Log("OnAllianceMailSendAck Result:" + ack.Result);
            EventOnAllianceMailSendAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// The invites other alliances sent to the player's guild replace the cached ones.
        /// </summary>
        public void OnGuildAllianceInviteListAck(GuildAllianceInviteListAck ack)
        {
            Debug.Log(string.Format("OnGuildAllianceInviteListAck result {0}", ack.Result));
            if (ack.Result == 0)
            {
                // Converted one for one like the member list, and handed over whole in the ack's
                // order.
                var inviteList = ack.InviteList.ConvertAll<GuildAllianceInviteInfo>(CommonLogicUtil.Convert2GuildAllianceInviteInfo);
                m_lbGuild.RefreshGuildAllianceInviteList(inviteList);
            }
            EventOnGuildAllianceInviteListAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// A new invite reached the player's guild while the player is online.
        /// </summary>
        public void OnGuildAllianceInviteUnreadNtf(GuildAllianceInviteUnreadNtf ntf)
        {
            // A notice without an invite is logged as an error and returns early, so no event is
            // raised and the guild logic is left alone.
            if (ntf.Invite == null)
            {
                Debug.LogError("OnGuildAllianceInviteUnreadNtf without an invite");
                return;
            }
            // The same converted object goes to the guild logic and to subscribers, so both see
            // one instance.
            GuildAllianceInviteInfo invite = CommonLogicUtil.Convert2GuildAllianceInviteInfo(ntf.Invite);
            m_lbGuild.OnGuildAllianceInviteUnread(invite);
            EventOnGuildAllianceInviteUnreadNtf?.Invoke(invite);
        }

        public void OnAllianceGuildBattleSimpleReportInfoAck(AllianceGuildBattleSimpleReportInfoAck ack)
        {
            Debug.Log(string.Format("OnAllianceGuildBattleSimpleReportInfoAck result {0}", ack.Result));
            if (ack.Result == 0)
            {
                // The whole ack is handed to the guild logic unconverted, and the reports are
                // unpacked there.
                m_lbGuild.OnAllianceGuildBattleSimpleReportInfoAck(ack);
            }
            EventOnOnAllianceGuildBattleSimpleReportInfoAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// One page of alliance infos asked for by id; they go to the basic info cache.
        /// </summary>
        public void OnAllianceSimpleInfoGetAck(AllianceSimpleInfoGetAck ack)
        {
            // Success is tested against ProErrorCode.eSuccess here, and an empty reply skips the
            // cache update while the event still fires.
            if (ack.Result == (int)ProErrorCode.eSuccess && ack.AllianceBasicInfoList.Count > 0)
            {
                var infoList = new List<AllianceBasicInfo>();
                foreach (ProAllianceBasicInfo proInfo in ack.AllianceBasicInfoList)
                {
                    if (proInfo != null)
                    {
                        infoList.Add(CommonLogicUtil.Convert2AllianceBasicInfo(proInfo));
                    }
                }
                // If every entry was null, an empty list still reaches the cache here, unlike the
                // list handler, which skips that case.
                m_lbGuild.UpdateAllianceBasicInfoCache(infoList);
            }
            EventOnAllianceSimpleInfoGetAck?.Invoke(ack.Result);
        }
    }
}
