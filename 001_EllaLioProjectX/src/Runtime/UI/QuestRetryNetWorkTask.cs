using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Asks the server to start a failed quest again (quests flagged QuestFlag_RetryOnFail) and
    /// stops on the ack for that quest instance, keeping its result.
    /// </summary>
    public class QuestRetryNetWorkTask : NetWorkTransactionTask
    {
        private int m_questInstanceId;

        /// <summary>
        /// The ack's result, 0 on success; -1 until the ack arrives.
        /// </summary>
        public int Result
        {
            get;
            private set;
        }

        public QuestRetryNetWorkTask(int questInstanceId)
            : base(10f, true, false, false)
        {
            m_questInstanceId = questInstanceId;
            Result = -1;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.EventOnQuestRetryOnFailAck += OnQuestRetryOnFailAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.EventOnQuestRetryOnFailAck -= OnQuestRetryOnFailAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerContext.SendQuestRetryOnFailReq(m_questInstanceId);
        }

        /// <summary>
        /// Acks for other quest instances are left to their own tasks.
        /// </summary>
        private void OnQuestRetryOnFailAck(int result, int questInstanceId)
        {
            if (questInstanceId != m_questInstanceId)
            {
                return;
            }
            Result = result;
            Stop();
        }
    }
}
