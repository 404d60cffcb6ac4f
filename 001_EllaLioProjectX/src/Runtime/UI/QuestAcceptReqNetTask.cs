/*
 * Sends one quest-accept request through the player context and waits for its acknowledgement.
 * RegisterNetworkEvent subscribes to the context's quest-accept ack event, and StartNetWorking
 * sends the four stored arguments. When the ack arrives, OnAcceptQuest records the result code and
 * instance id and stops the task, and UnregisterNetworkEvent detaches the handler.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class QuestAcceptReqNetTask : NetWorkTransactionTask
    {
        private int m_questId;
        private int m_questFactionId;
        private int m_sceneSolarSystemId;
        private int m_level;

        public int QuestInstanceId
        {
            get;
            private set;
        }

        /// <summary>
        /// Result code from the ack; it keeps the default 0 until OnAcceptQuest runs.
        /// </summary>
        public int AcceptQuestResult
        {
            get;
            private set;
        }

        public QuestAcceptReqNetTask(int questId, int questFactionId, int sceneSolarSystemId, int level)
            : base(10f, true, false, false)
        {
            this.m_questId = questId;
            this.m_questFactionId = questFactionId;
            this.m_sceneSolarSystemId = sceneSolarSystemId;
            this.m_level = level;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.EventOnQuestAcceptAck += new Action<int, int>(this.OnAcceptQuest);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Removing a newly built delegate still detaches the handler, because delegates with
            // the same target and method compare equal.
            playerContext.EventOnQuestAcceptAck -= new Action<int, int>(this.OnAcceptQuest);
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The task's start result is whatever the send call reports; the base call's result is
            // ignored.
            return playerContext.SendQuestAcceptReq(this.m_questId, this.m_questFactionId, this.m_sceneSolarSystemId, this.m_level);
        }

        /// <summary>
        /// Takes the first ack raised while subscribed, without checking it against m_questId.
        /// </summary>
        protected void OnAcceptQuest(int result, int insId)
        {
            this.AcceptQuestResult = result;
            this.QuestInstanceId = insId;
            base.Stop();
        }
    }
}
