/*
 * Handles the server's replies and notices about guild fleets on the player context. Each reply
 * handler logs the reply and changes the guild logic block m_lbGuild only when Result is 0. It
 * then raises its public event with the result code whether the request succeeded or failed.
 * Notice handlers apply what another member did and raise a private event field with the whole
 * notice, a target ship id, or nothing. Protocol types are turned into client types through
 * CommonLogicUtil or ToGuildFleetSimpleInfo before they reach the logic block. Some notice
 * handlers first check that the fleet is cached; others pass the change straight on.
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
    /// Guild fleets: the fleet list, creating, renaming and dismissing a fleet, its detail info,
    /// joining, leaving and kicking members, the members' posts, the formation, the commander's
    /// orders to the fleet (jump, stargate, focus fire, protect) and the player's own fleet
    /// setting. Replies change the guild logic block on success; notices carry what other members
    /// did.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        public void OnGuildFleetListSimpleInfoAck(GuildFleetListSimpleInfoAck ack)
        {
            // Logged for every reply, failed ones included.
            Debug.Log(string.Format("OnGuildFleetListSimpleInfoAck result {0} count {1}", ack.Result, ack.FleetList.Count));
            if (ack.Result == 0)
            {
                // Each protocol entry is mapped through ToGuildFleetSimpleInfo, and the logic
                // block gets the whole converted list in one call.
                var simpleInfoList = ack.FleetList.ConvertAll<GuildFleetSimpleInfo>(ToGuildFleetSimpleInfo);
                m_lbGuild.UpdateGuildFleetListSimpleInfoList(simpleInfoList);
            }
            // Raised with the result whether or not the list was applied, so a screen waiting on
            // it also learns of failures.
            EventOnGuildFleetListSimpleInfoAck?.Invoke(ack.Result);
        }

        public void OnGuildFleetCreateAck(GuildFleetCreateAck ack)
        {
            Debug.Log(string.Format("OnGuildFleetCreateAck result {0}", ack.Result));
            // A success without fleet info changes nothing locally, though the event still fires
            // with the result.
            if (ack.Result == 0 && ack.FleetSimpleInfo != null)
            {
                m_lbGuild.UpdateGuildFleetSimpleInfo(ToGuildFleetSimpleInfo(ack.FleetSimpleInfo));
            }
            EventOnGuildFleetCreateAck?.Invoke(ack.Result);
        }

        public void OnGuildFleetSetFormationTypeAck(GuildFleetSetFormationTypeAck ack)
        {
            Debug.Log(string.Format("OnGuildFleetSetFormationTypeAck result {0} fleet {1} formation {2}", ack.Result, ack.FleetId, ack.FormationType));
            if (ack.Result == 0)
            {
                // The logic block is told only on success; on a non-zero result the cached
                // formation stays as it was.
                m_lbGuild.SetGuildFleetFormationType(ack.FleetId, ack.FormationType);
            }
            EventOnGuildFleetSetFormationTypeAck?.Invoke(ack.Result);
        }

        public void OnGuildFleetMemberJoinAck(GuildFleetMemberJoinAck ack)
        {
            Debug.Log(string.Format("OnGuildFleetMemberJoinAck result {0} fleet {1}", ack.Result, ack.FleetId));
            if (ack.Result == 0 && ack.MemberInfo != null)
            {
                // The member from the reply is converted to the client type before the logic block
                // adds it.
                m_lbGuild.AddGuildFleetMember(ack.FleetId, CommonLogicUtil.Convert2GuildFleetMemberInfo(ack.MemberInfo));
            }
            EventOnGuildFleetMemberJoinAck?.Invoke(ack.Result);
        }

        public void OnGuildFleetMemberLeaveAck(GuildFleetMemberLeaveAck ack)
        {
            Debug.Log(string.Format("OnGuildFleetMemberLeaveAck result {0} fleet {1}", ack.Result, ack.FleetId));
            if (ack.Result == 0)
            {
                // The member removed is the player, taken from m_gameUserId, not a user id from
                // the ack.
                m_lbGuild.RemoveGuildFleetMember(ack.FleetId, m_gameUserId);
            }
            EventOnGuildFleetMemberLeaveAck?.Invoke(ack.Result);
        }

        public void OnGuildFleetKickOutAck(GuildFleetKickOutAck ack)
        {
            Debug.Log(string.Format("OnGuildFleetKickOutAck result {0} fleet {1} user {2}", ack.Result, ack.FleetId, ack.GameUserId));
            if (ack.Result == 0)
            {
                // Here the member removed is the one named in the ack.
                m_lbGuild.RemoveGuildFleetMember(ack.FleetId, ack.GameUserId);
            }
            EventOnGuildFleetKickOutAck?.Invoke(ack.Result);
        }

        public void OnGuildFleetDismissAck(GuildFleetDismissAck ack)
        {
            Debug.Log(string.Format("OnGuildFleetDismissAck result {0} fleet {1}", ack.Result, ack.FleetId));
            if (ack.Result == 0)
            {
                // On success the logic block drops the dismissed fleet.
                m_lbGuild.RemoveGuildFleetInfo(ack.FleetId);
            }
            EventOnGuildFleetDismissAck?.Invoke(ack.Result);
        }

        public void OnGuildFleetRenameAck(GuildFleetRenameAck ack)
        {
            Debug.Log(string.Format("OnGuildFleetRenameAck result {0} fleet {1}", ack.Result, ack.FleetId));
            if (ack.Result == 0)
            {
                m_lbGuild.UpdateGuildFleetName(ack.FleetId, ack.FleetName);
            }
            EventOnGuildFleetRenameAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// The fleet's basic info and members, stamped with the versions the next detail request
        /// reports back.
        /// </summary>
        public void OnGuildFleetDetailInfoAck(GuildFleetDetailInfoAck ack)
        {
            Debug.Log(string.Format("OnGuildFleetDetailInfoAck result {0} fleet {1}", ack.Result, ack.FleetId));
            if (ack.Result == 0)
            {
                List<GuildFleetMemberDynamicInfo> dynamicInfoList;
                // The conversion returns the fleet and, through the out parameter, the members'
                // dynamic info as a separate list.
                var fleetInfo = CommonLogicUtil.Convert2GuildFleetInfo(ack, out dynamicInfoList);
                // Add or update, since the fleet may not be cached yet; the logic block receives
                // the versions, the fleet and the dynamic info together.
                m_lbGuild.AddOrUpdateGuildFleetDetailInfo(ack.BasicInfoVersion, ack.MemberListVersion, fleetInfo, dynamicInfoList);
            }
            EventOnGuildFleetDetailInfoAck?.Invoke(ack.Result);
        }

        public void OnGuildFleetSetCommanderAck(GuildFleetSetCommanderAck ack)
        {
            Debug.Log(string.Format("OnGuildFleetSetCommanderAck result {0} fleet {1} user {2}", ack.Result, ack.FleetId, ack.GameUserId));
            if (ack.Result == 0)
            {
                m_lbGuild.SetFleetCommander(ack.FleetId, ack.GameUserId);
            }
            EventOnGuildFleetSetCommanderAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// One member's posts and substitute order changed; the member takes its place in the
        /// fleet's member list.
        /// </summary>
        public void OnGuildFleetSetInternalPositionAck(GuildFleetSetInternalPositionsAck ack)
        {
            Debug.Log(string.Format("OnGuildFleetSetInternalPositionAck result {0} fleet {1}", ack.Result, ack.FleetId));
            if (ack.Result == 0 && ack.MemberPositionInfo != null)
            {
                // Goes through UpdateGuildFleetMember below, which merges this one member into the
                // cached member list.
                UpdateGuildFleetMember(ack.FleetId, CommonLogicUtil.Convert2GuildFleetMemberInfo(ack.MemberPositionInfo));
            }
            EventOnGuildFleetSetInternalPositionAck?.Invoke(ack.Result);
        }

        public void OnGuildFleetMemberRetireAck(GuildFleetMemberRetireAck ack)
        {
            Debug.Log(string.Format("OnGuildFleetMemberRetireAck result {0} fleet {1}", ack.Result, ack.FleetId));
            if (ack.Result == 0)
            {
                // A null or empty user id in the reply means the player's own post; otherwise the
                // named member's post is removed.
                string gameUserId = string.IsNullOrEmpty(ack.GameUserId) ? m_gameUserId : ack.GameUserId;
                // The position id is passed on as received, whereas the transfer reply below casts
                // it to FleetPosition first.
                m_lbGuild.RemoveFleetMemberPosition(ack.FleetId, gameUserId, ack.FleetPositionId);
            }
            EventOnGuildFleetMemberRetireAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// The player handed one of their posts to another member.
        /// </summary>
        public void OnGuildFleetTransferPositionAck(GuildFleetTransferPositionAck ack)
        {
            Debug.Log(string.Format("OnGuildFleetTransferPositionAck result {0} fleet {1} to {2}", ack.Result, ack.FleetId, ack.GameUserId));
            if (ack.Result == 0)
            {
                // The numeric position id is cast to FleetPosition before it reaches the logic
                // block.
                m_lbGuild.TransferFleetMemberPosition(ack.FleetId, ack.GameUserId, (FleetPosition)ack.FleetPositionId);
            }
            EventOnGuildFleetTransferPositionAck?.Invoke(ack.Result);
        }

        public void OnGuildFleetSetAllowToJoinFleetManual(GuildFleetSetAllowToJoinFleetManualAck ack)
        {
            Debug.Log(string.Format("OnGuildFleetSetAllowToJoinFleetManual result {0} fleet {1} allow {2}", ack.Result, ack.FleetId, ack.AllowToJoinFleetManual));
            if (ack.Result == 0)
            {
                m_lbGuild.SetGuildFleetAllowToJoinManual(ack.FleetId, ack.AllowToJoinFleetManual);
            }
            EventOnGuildFleetSetAllowToJoinFleetManualAck?.Invoke(ack.Result);
        }

        public void OnGuildFleetSetFormationActiveAck(GuildFleetSetFormationActiveAck ack)
        {
            Debug.Log(string.Format("OnGuildFleetSetFormationActiveAck result {0} fleet {1} active {2}", ack.Result, ack.FleetId, ack.IsFormationActive));
            if (ack.Result == 0)
            {
                m_lbGuild.SetGuildFleetFormationActive(ack.FleetId, ack.IsFormationActive);
            }
            EventOnGuildFleetSetFormationActiveAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// The commander's jump order was taken; the solar system task reports a failure.
        /// </summary>
        public void OnGuildFleetMembersJumpingAck(GuildFleetMembersJumpingAck ack)
        {
            Debug.Log(string.Format("OnGuildFleetMembersJumpingAck result {0}", ack.Result));
            // This reply changes no local state; only the result is passed on.
            EventOnGuildFleetMembersJumpingAck?.Invoke(ack.Result);
        }

        public void OnGuildFleetMembersUseStargateAck(GuildFleetMembersUseStargateAck ack)
        {
            Debug.Log(string.Format("OnGuildFleetMembersUseStargateAck result {0}", ack.Result));
            EventOnGuildFleetMembersUseStargateAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// The fleet commander ordered the fleet to jump with them.
        /// </summary>
        public void OnGuildFleetMembersJumpingNtf(GuildFleetMembersJumpingNtf ntf)
        {
            Debug.Log("OnGuildFleetMembersJumpingNtf");
            // Nothing in the notice is read, and subscribers get a call without arguments.
            m_eventOnGuildFleetMembersJumpingNtf?.Invoke();
        }

        public void OnGuildFleetMembersUseStargateNtf(GuildFleetMembersUseStargateNtf ntf)
        {
            Debug.Log("OnGuildFleetMembersUseStargateNtf");
            m_eventOnGuildFleetMembersUseStargateNtf?.Invoke();
        }

        public void OnPlayerGuildFleetSettingAck(PlayerGuildFleetSettingAck ack)
        {
            Debug.Log(string.Format("OnPlayerGuildFleetSettingAck result {0} setting {1}", ack.Result, ack.SettingFlag));
            if (ack.Result == 0)
            {
                // The flag is cast to GuildFleetPersonalSetting; this reply and the update reply
                // below apply it the same way.
                m_lbGuild.UpdateGuildFleetSetting((GuildFleetPersonalSetting)ack.SettingFlag);
            }
            EventOnPlayerGuildFleetSettingAck?.Invoke(ack.Result);
        }

        public void OnPlayerGuildFleetSettingUpdateAck(PlayerGuildFleetSettingUpdateAck ack)
        {
            Debug.Log(string.Format("OnPlayerGuildFleetSettingUpdateAck result {0} setting {1}", ack.Result, ack.SettingFlag));
            if (ack.Result == 0)
            {
                m_lbGuild.UpdateGuildFleetSetting((GuildFleetPersonalSetting)ack.SettingFlag);
            }
            EventOnPlayerGuildFleetSettingUpdateAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// Another member changed the fleet's name, formation or manual join switch.
        /// </summary>
        public void OnGuildFleetBasicInfoUpdateNtf(GuildFleetBasicInfoUpdateNtf ntf)
        {
            Debug.Log(string.Format("OnGuildFleetBasicInfoUpdateNtf fleet {0}", ntf.FleetId));
            // Only a cached fleet is changed, but the notice reaches subscribers even for an
            // unknown fleet.
            if (m_lbGuild.GetGuildFleetInfo(ntf.FleetId) != null)
            {
                // Name, formation and join switch go to the logic block as three separate calls,
                // in this order.
                m_lbGuild.UpdateGuildFleetName(ntf.FleetId, ntf.FleetName);
                m_lbGuild.SetGuildFleetFormationType(ntf.FleetId, ntf.FormationType);
                m_lbGuild.SetGuildFleetAllowToJoinManual(ntf.FleetId, ntf.AllowToJoinFleetManual);
            }
            m_eventOnGuildFleetBasicInfoUpdateNtf?.Invoke(ntf);
        }

        public void OnGuildFleetMemberJoinNtf(GuildFleetMemberJoinNtf ntf)
        {
            Debug.Log(string.Format("OnGuildFleetMemberJoinNtf fleet {0}", ntf.FleetId));
            // Unlike the basic info notice, this does not check that the fleet is cached; the
            // logic block gets the member whatever the fleet id.
            if (ntf.MemberInfo != null)
            {
                m_lbGuild.AddGuildFleetMember(ntf.FleetId, CommonLogicUtil.Convert2GuildFleetMemberInfo(ntf.MemberInfo));
            }
            m_eventOnGuildFleetMemberJoinNtf?.Invoke(ntf);
        }

        public void OnGuildFleetMemberLeaveNtf(GuildFleetMemberLeaveNtf ntf)
        {
            Debug.Log(string.Format("OnGuildFleetMemberLeaveNtf fleet {0} user {1}", ntf.FleetId, ntf.GameUserId));
            // The leave and kick notices remove the named member without looking the fleet up
            // first.
            m_lbGuild.RemoveGuildFleetMember(ntf.FleetId, ntf.GameUserId);
            m_eventOnGuildFleetMemberLeaveNtf?.Invoke(ntf);
        }

        /// <summary>
        /// A member was kicked out; when it is the player, the watching screen tells them.
        /// </summary>
        public void OnGuildFleetKickOutNtf(GuildFleetKickOutNtf ntf)
        {
            Debug.Log(string.Format("OnGuildFleetKickOutNtf fleet {0} user {1}", ntf.FleetId, ntf.GameUserId));
            m_lbGuild.RemoveGuildFleetMember(ntf.FleetId, ntf.GameUserId);
            m_eventOnGuildFleetKickOutNtf?.Invoke(ntf);
        }

        public void OnGuildFleetDismissNtf(GuildFleetDismissNtf ntf)
        {
            Debug.Log(string.Format("OnGuildFleetDismissNtf fleet {0}", ntf.FleetId));
            m_lbGuild.RemoveGuildFleetInfo(ntf.FleetId);
            m_eventOnGuildFleetDismissNtf?.Invoke(ntf);
        }

        public void OnGuildFleetRenameNtf(GuildFleetRenameNtf ntf)
        {
            Debug.Log(string.Format("OnGuildFleetRenameNtf fleet {0}", ntf.FleetId));
            m_lbGuild.UpdateGuildFleetName(ntf.FleetId, ntf.FleetName);
            m_eventOnGuildFleetRenameNtf?.Invoke(ntf);
        }

        /// <summary>
        /// The fleet's whole member list; the logic block works out which of the player's own
        /// posts changed.
        /// </summary>
        public void OnGuildFleetMemberListUpdateNtf(GuildFleetMemberListUpdateNtf ntf)
        {
            Debug.Log(string.Format("OnGuildFleetMemberListUpdateNtf fleet {0} count {1}", ntf.FleetId, ntf.MemberList.Count));
            // A member list for a fleet that is not cached is dropped, but subscribers still get
            // the notice.
            if (m_lbGuild.GetGuildFleetInfo(ntf.FleetId) != null)
            {
                // Each protocol member is converted with the same helper the join handlers use.
                var memberList = ntf.MemberList.ConvertAll<GuildFleetMemberInfo>(CommonLogicUtil.Convert2GuildFleetMemberInfo);
                m_lbGuild.UpdateGuildFleetMemberBasicInfoList(ntf.FleetId, memberList);
            }
            m_eventOnGuildFleetMemberListUpdateNtf?.Invoke(ntf);
        }

        public void OnGuildFleetFireFocusTargetNtf(GuildFleetFireFocusTargetNtf ntf)
        {
            Debug.Log(string.Format("OnGuildFleetFireFocusTargetNtf target {0}", ntf.TargetShipId));
            // Subscribers get the target ship id, not the notice itself.
            m_eventOnGuildFleetFireFocusTargetNtf?.Invoke(ntf.TargetShipId);
        }

        public void OnGuildFleetProtectTargetNtf(GuildFleetProtectTargetNtf ntf)
        {
            Debug.Log(string.Format("OnGuildFleetProtectTargetNtf target {0}", ntf.TargetShipId));
            m_eventOnGuildFleetProtectTargetNtf?.Invoke(ntf.TargetShipId);
        }

        /// <summary>
        /// Replaces the member with the same user id in the cached fleet's member list (or adds
        /// it) and hands the list back to the logic block.
        /// </summary>
        private void UpdateGuildFleetMember(ulong fleetId, GuildFleetMemberInfo member)
        {
            // Nothing happens for a fleet the logic block does not hold.
            GuildFleetInfo fleetInfo = m_lbGuild.GetGuildFleetInfo(fleetId);
            if (fleetInfo == null)
            {
                return;
            }
            // Working on a copy leaves the cached list unchanged until the logic block takes the
            // new one.
            var memberList = new List<GuildFleetMemberInfo>(fleetInfo.m_fleetMemberList);
            // The first member with the same user id is replaced, or else the member is appended;
            // a list of A and B given a new C becomes A, B, C.
            int index = memberList.FindIndex(m => m.m_memberGameUserId == member.m_memberGameUserId);
            if (index >= 0)
            {
                memberList[index] = member;
            }
            else
            {
                memberList.Add(member);
            }
            // The same call the member list notice uses, so a single member's change reaches the
            // logic block as a whole list.
            m_lbGuild.UpdateGuildFleetMemberBasicInfoList(fleetId, memberList);
        }

        private static GuildFleetSimpleInfo ToGuildFleetSimpleInfo(ProGuildFleetSimpleInfo proInfo)
        {
            // Copies the protocol fleet field by field into a new client simple info on each call.
            return new GuildFleetSimpleInfo
            {
                m_fleetInstanceId = proInfo.FleetInstanceId,
                m_fleetSeqId = proInfo.FleetSeqId,
                m_fleetCustomName = proInfo.FleetCustomName,
                m_fleetMemberCount = proInfo.FleetMemberCount,
                m_fleetCommanderName = proInfo.FleetCommanderName,
                m_fleetCommanderAvatarId = proInfo.FleetCommanderAvatarId,
                m_fleetCommanderGameUserId = proInfo.FleetCommanderGameUserId,
                m_fleetFireControllerGameUserId = proInfo.FleetFireControllerGameUserId,
                m_fleetNavigatorGameUserId = proInfo.FleetNavigatorGameUserId,
            };
        }
    }
}
