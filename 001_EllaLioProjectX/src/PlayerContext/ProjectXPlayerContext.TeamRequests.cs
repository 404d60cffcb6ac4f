/*
 * Builds the client's team requests and a star map guild occupy request, each returning what
 * SendRequest returns; the outcomes of the team requests reach the ack handlers of the team
 * messages. TickSolarSystem advances the client solar system by the frame's real elapsed time.
 */
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        // 发送创建队伍请求, 结果由 EventOnTeamCreateAck 返回
        public bool SendTeamCreateReq()
        {
            Debug.Log("SendTeamCreateReq");
            TeamCreateReq req = new TeamCreateReq();
            return SendRequest(req, "SendTeamCreateReq");
        }

        // 发送邀请组队请求
        public bool SendTeamInviteReq(string playerName, string gameUserId)
        {
            Debug.Log(string.Format("SendTeamInviteReq playerName:{0} gameUserId:{1}", playerName, gameUserId));
            // Both the name and the game user id are sent as given, with no check here that either
            // is set.
            TeamInviteReq req = new TeamInviteReq
            {
                DestPlayerName = playerName,
                DestGameUserId = gameUserId
            };
            return SendRequest(req, "SendTeamInviteReq");
        }

        // 接受收到的组队邀请, 结果由 EventOnTeamInviteConfirmAck 返回
        public bool SendTeamInviteConfirmReq()
        {
            // The request is sent empty and names no particular invitation.
            return SendRequest(new TeamInviteConfirmReq(), "SendTeamInviteConfirmReq");
        }

        // 发送离开队伍请求
        public bool SendTeamLeaveReq()
        {
            Debug.Log("SendTeamLeaveReq");
            TeamLeaveReq req = new TeamLeaveReq();
            return SendRequest(req, "SendTeamLeaveReq");
        }

        // 发送离开空间站前往队友所在恒星系的请求
        public bool SendSpaceStationLeaveForTeamMemberReq(ulong shipInstanceId, string targetGameUserId, int targetSolarSystemId)
        {
            Debug.Log(string.Format("SendSpaceStationLeaveForTeamMemberReq ship:{0} target:{1} solarSystem:{2}", shipInstanceId, targetGameUserId, targetSolarSystemId));
            SpaceStationLeaveForTeamMemberReq req = new SpaceStationLeaveForTeamMemberReq
            {
                ShipInstanceId = shipInstanceId,
                TargetGameUserId = targetGameUserId,
                TargetSolarSystemId = targetSolarSystemId
            };
            return SendRequest(req, "SendSpaceStationLeaveForTeamMemberReq");
        }

        // 请求星域的公会占领信息, 带上本地缓存的版本, 版本一致时服务器不再下发该部分
        public bool SendStarMapGuildOccupyInfoReq(int starFieldId)
        {
            StarMapGuildOccupyInfoReq req = new StarMapGuildOccupyInfoReq
            {
                StarFieldId = starFieldId,
                CurrStaticVersion = m_lbStarMapGuildOccupy.GetStarFieldGuildOccupyStaticInfoVersion(starFieldId),
                CurrDynamicVersion = m_lbStarMapGuildOccupy.GetStarFieldGuildOccupyDynamicInfoVersion(starFieldId)
            };
            // The star field's entry in m_lbStarMapGuildOccupy is stamped with the current server
            // time only after a successful send; a failed send returns false and leaves it
            // unchanged.
            if (!SendRequest(req, "SendStarMapGuildOccupyInfoReq"))
            {
                return false;
            }
            m_lbStarMapGuildOccupy.UpdateStarMapGuildOccupyInfo4StarFieldTimeOut(starFieldId, GetCurrServerTime());
            return true;
        }

        // 驱动当前恒星系, 时间按本帧经过的真实毫秒数推进 (与服务器的时钟一致, 慢帧不被截短)
        protected void TickSolarSystem()
        {
            // Without a client solar system, nothing ticks.
            if (m_clientSolarSystem == null)
            {
                return;
            }
            // Example: GetCurrTime 10000 and unscaledDeltaTime 0.0167 s give 16.7, cast down to
            // 16, so Tick(10016); the fractional millisecond of each frame is dropped.
            uint currTime = ((ILBSpaceContext)m_clientSolarSystem).GetCurrTime();
            m_clientSolarSystem.Tick(currTime + (uint)(Time.unscaledDeltaTime * 1000f));
        }
    }
}
