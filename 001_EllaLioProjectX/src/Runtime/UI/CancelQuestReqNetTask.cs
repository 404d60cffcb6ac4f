/*
 * Sends one quest cancel request through the player context and finishes when a cancel ack event
 * arrives, storing the server's result in QuestCancelResult. The ack handler is added in
 * RegisterNetworkEvent and removed in UnregisterNetworkEvent, so the base class's ordering of
 * those calls around StartNetWorking decides when an ack can be received.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Asks the server to cancel an accepted quest by its instance id, then stops on the cancel ack
    /// with its result.
    /// </summary>
    public class CancelQuestReqNetTask : NetWorkTransactionTask
    {
        private int m_questInstanceId;

        /// <summary>
        /// Keeps the int default of 0 until an ack is handled.
        /// </summary>
        public int QuestCancelResult
        {
            get;
            private set;
        }

        public CancelQuestReqNetTask(int questInstanceId)
            : base(10f, true, false, false)
        {
            this.m_questInstanceId = questInstanceId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.EventOnQuestCancelAck += new Action<int, int>(this.OnQuestCancelAck);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Removing a newly built delegate works because delegates compare equal by target and
            // method, so it matches the one added in RegisterNetworkEvent.
            playerContext.EventOnQuestCancelAck -= new Action<int, int>(this.OnQuestCancelAck);
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The result of the send is handed back to the base as the start result.
            return playerContext.SendQuestCancelReq(this.m_questInstanceId);
        }

        /// <summary>
        /// The quest id is not compared, so the first cancel ack to arrive ends the task.
        /// </summary>
        protected void OnQuestCancelAck(int result, int questId)
        {
            this.QuestCancelResult = result;
            base.Stop();
        }
    }
}
