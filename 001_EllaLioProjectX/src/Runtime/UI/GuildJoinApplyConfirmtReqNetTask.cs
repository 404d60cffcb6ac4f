/*
 * Asks the server to accept or reject one user's guild join application and waits for the reply
 * code. The class fills in NetWorkTransactionTask's hooks: StartNetWorking sends the request
 * through ProjectXPlayerContext, and RegisterNetworkEvent and UnregisterNetworkEvent attach and
 * detach the acknowledgement handler. That handler stores the reply code in Result and stops the
 * task.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ProjectX.PlayerContext;
    using EllaLio.ProjectX.Protocol;
    using System;

    public class GuildJoinApplyConfirmtReqNetTask : NetWorkTransactionTask
    {
        private string m_userId;
        private bool m_agree;

        public GuildJoinApplyConfirmtReqNetTask(string userId, bool agree) : base(10f, true, false, false)
        {
            this.m_userId = userId;
            this.m_agree = agree;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Returns false without sending when the current player context is not a
            // ProjectXPlayerContext; otherwise it returns the send call's own result.
            return ((playerContext != null) && playerContext.SendGuildJoinApplyConfirmReq(this.m_userId, this.m_agree));
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnGuildJoinApplyConfirmAck += new Action<int>(this.OnGuildMemberJoinApply);
            }
        }

        protected void OnGuildMemberJoinApply(int result)
        {
            this.Result = result;
            base.Stop();
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                // A fresh delegate for the same method and instance compares equal, so this
                // removes the handler added in RegisterNetworkEvent.
                playerContext.EventOnGuildJoinApplyConfirmAck -= new Action<int>(this.OnGuildMemberJoinApply);
            }
        }

        public GuildJoinApplyListAck ApplyListAck { get; private set; }

        public int Result { get; set; }
    }
}
