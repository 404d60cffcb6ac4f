/*
 * Asks for one random quest instance to be accepted by its 64-bit id and waits for the manual
 * quest-accept ack. Registration hooks that ack event, and StartNetWorking sends the id.
 * OnAcceptQuest stores the result and the processing instance id before stopping the task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class RandomQuestAcceptReqNetTask : NetWorkTransactionTask
    {
        private ulong m_randomQuestInstanceId;

        /// <summary>
        /// Filled from the ack as an int, while the requested id is a ulong.
        /// </summary>
        public int ProcessingQuestInstanceId
        {
            get;
            private set;
        }

        public int AcceptQuestResult
        {
            get;
            private set;
        }

        public RandomQuestAcceptReqNetTask(ulong rdmQuestInstanceId)
            : base(10f, true, false, false)
        {
            this.m_randomQuestInstanceId = rdmQuestInstanceId;
            // Preset to -1, which remains if OnAcceptQuest never runs.
            this.AcceptQuestResult = -1;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.EventOnManualQuestAcceptAck += new Action<int, int>(this.OnAcceptQuest);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.EventOnManualQuestAcceptAck -= new Action<int, int>(this.OnAcceptQuest);
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The task's start result is the send call's result; the base call's result is
            // ignored.
            return playerContext.SendManualQuestAcceptReq(this.m_randomQuestInstanceId);
        }

        /// <summary>
        /// Any ack raised while subscribed is taken, without matching it against
        /// m_randomQuestInstanceId.
        /// </summary>
        protected void OnAcceptQuest(int result, int questInstanceId)
        {
            this.AcceptQuestResult = result;
            this.ProcessingQuestInstanceId = questInstanceId;
            base.Stop();
        }
    }
}
