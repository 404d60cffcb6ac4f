/*
 * Requests the guild's join-application list, passing a version number, and finishes when the
 * acknowledgement arrives. While registered, it listens to the player context's apply-list ack
 * event. StartNetWorking sends the request. The handler stores the ack in ApplyListAck and stops
 * the task, so code watching the stop event reads the reply from there.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildApplyForListReqNetTask : NetWorkTransactionTask
    {
        public EllaLio.ProjectX.Protocol.GuildJoinApplyListAck ApplyListAck { get; private set; }
        private uint m_curVersion;

        public GuildApplyForListReqNetTask(uint version) : base(10f, true, false, false)
        {
            this.m_curVersion = version;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnJoinApplyListAck += new Action<EllaLio.ProjectX.Protocol.GuildJoinApplyListAck>(this.OnGuildMemberStaffingLogInfo);
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                // A fresh delegate for the same instance method compares equal to the one added,
                // so this removes the subscription.
                playerCtx.EventOnJoinApplyListAck -= new Action<EllaLio.ProjectX.Protocol.GuildJoinApplyListAck>(this.OnGuildMemberStaffingLogInfo);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // False when the player context is not a ProjectXPlayerContext or when the send call
            // fails.
            return ((playerCtx != null) && playerCtx.SendGuildApplListReq(this.m_curVersion));
        }

        protected void OnGuildMemberStaffingLogInfo(EllaLio.ProjectX.Protocol.GuildJoinApplyListAck result)
        {
            // Stored before Stop so that stop handlers can read it.
            this.ApplyListAck = result;
            base.Stop();
        }
    }
}
