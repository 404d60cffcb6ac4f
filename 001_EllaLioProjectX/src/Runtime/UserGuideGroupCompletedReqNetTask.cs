/*
 * Sends the request that saves a completed user guide group and step, and finishes when the
 * matching ack arrives. The ack handler is attached in RegisterNetworkEvent and removed in
 * UnregisterNetworkEvent, both on the ProjectXPlayerContext. StartNetWorking sends the request and
 * reports whether sending succeeded, and the ack stores its result code and stops the task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using System;

namespace EllaLio.ProjectX.Runtime
{
    public class UserGuideGroupCompletedReqNetTask : NetWorkTransactionTask
    {
        public UserGuideGroupCompletedReqNetTask(int groupId, int stepId, float timeout = 0)
             : base(timeout, false, false, false)
        {
            this.m_groupId = groupId;
            this.m_stepId = stepId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // If the player context is not a ProjectXPlayerContext, no handler is attached and the
            // ack cannot end the task.
            if (playerContext != null)
            {
                playerContext.EventOnUserGuideSaveGroup4CompletedAck += this.OnUserGuideSaveGroup4CompletedAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnUserGuideSaveGroup4CompletedAck -= this.OnUserGuideSaveGroup4CompletedAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerContext.SendUserGuideSaveGroup4CompletedReq(m_groupId, m_stepId);
        }

        private void OnUserGuideSaveGroup4CompletedAck(int result)
        {
            m_result = result;
            Stop();
        }

        /// <summary>
        /// Keeps its default of 0 until the ack handler runs.
        /// </summary>
        public int Result
        {
            get
            {
                return m_result;
            }
        }

        private int m_result;

        private Int32 m_groupId;

        private Int32 m_stepId;
    }
}
