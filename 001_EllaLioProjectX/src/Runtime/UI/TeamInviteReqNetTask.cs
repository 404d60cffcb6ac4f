/*
 * Sends one team-invite request for a target player and waits for the server's acknowledgement.
 * RegisterNetworkEvent subscribes OnTeamInviteAck to the player context's acknowledgement event,
 * StartNetWorking sends the request, and UnregisterNetworkEvent removes the subscription. When the
 * acknowledgement arrives, its code is kept in m_result and the task stops, so callers read the
 * outcome in their stop handlers.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using System.Runtime.CompilerServices;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TeamInviteReqNetTask : NetWorkTransactionTask
    {
        private readonly string m_playerName;
        private readonly string m_playerGameUserId;
        /// <summary>
        /// Public so stop handlers can read it; TeamInviteWindowUITask treats 0 as success and any
        /// other value as an error code.
        /// </summary>
        public int m_result;

        public TeamInviteReqNetTask(string targetPlayerName, string targetGameUserId) : base(10f, true, false, false)
        {
            this.m_playerGameUserId = targetGameUserId;
            this.m_playerName = targetPlayerName;
        }

        private void OnTeamInviteAck(int result)
        {
            this.m_result = result;
            // Stopping here is what ends the wait, so handlers on the task's stop event see
            // m_result already set.
            this.Stop();
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnTeamInviteAck += this.OnTeamInviteAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Short-circuits: if the player context is not a ProjectXPlayerContext, nothing is
            // sent and the start reports false, as it does when SendTeamInviteReq returns false.
            return playerCtx != null && playerCtx.SendTeamInviteReq(this.m_playerName, this.m_playerGameUserId);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                // Removes the same method group added in RegisterNetworkEvent, so the long-lived
                // player context does not keep calling back into a finished task.
                playerCtx.EventOnTeamInviteAck -= this.OnTeamInviteAck;
            }
        }
    }
}
