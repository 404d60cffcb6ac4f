/*
 * Wraps the team create request as a network transaction. StartNetWorking sends the request
 * through the player context. The ack handler then stores the server's result code in m_result and
 * stops the task, and listeners read that code from the stopped task. The ack subscription is
 * added and removed together with the base class's own network events.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Asks the server to create a team led by the player, then stops on the create ack with its
    /// result.
    /// </summary>
    public class TeamCreateReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Stays at its default 0 until an ack arrives, so callers check IsNetworkError before they
        /// read it.
        /// </summary>
        public int m_result;

        public TeamCreateReqNetTask(bool blockGlobalUIInput, bool reloginOnNetworkError, bool returnToLoginOnNetworkError)
            : base(10f, blockGlobalUIInput, reloginOnNetworkError, returnToLoginOnNetworkError)
        {
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.EventOnTeamCreateAck += new Action<int>(this.OnTeamCreateAck);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.EventOnTeamCreateAck -= new Action<int>(this.OnTeamCreateAck);
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // StartNetWorking reports whatever SendTeamCreateReq returns; the base call's result
            // is ignored.
            return playerContext.SendTeamCreateReq();
        }

        private void OnTeamCreateAck(int result)
        {
            // The result is stored before Stop, so EventOnStop listeners already see it when they
            // run.
            this.m_result = result;
            base.Stop();
        }
    }
}
