/*
 * Sends a faction credit quest accept request through the player context and ends when the
 * acknowledgement event fires. RegisterNetworkEvent subscribes OnAcceptQuest. StartNetWorking
 * sends the four constructor values and returns whether the send call succeeded. The handler
 * records the reply and stops the task, so callers read AcceptQuestResult and QuestInstanceId once
 * the task has stopped.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class FactionCreditQuestAcceptReqNetTask : NetWorkTransactionTask
    {
        private int m_questId;
        private int m_questFactionId;
        private int m_sceneSolarSystemId;
        private int m_level;

        public FactionCreditQuestAcceptReqNetTask(int questId, int questFactionId, int sceneSolarSystemId, int level) : base(10f, true, false, false)
        {
            m_questId = questId;
            m_questFactionId = questFactionId;
            m_sceneSolarSystemId = sceneSolarSystemId;
            m_level = level;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            // Assumes the game's player context is a ProjectXPlayerContext; otherwise the as-cast
            // gives null and the subscription on the next line throws.
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.EventOnQuestAcceptAck += OnAcceptQuest;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.EventOnQuestAcceptAck -= OnAcceptQuest;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerContext.SendFactionCreditQuestAcceptReq(m_questId, m_questFactionId, m_sceneSolarSystemId, m_level);
        }

        /// <summary>
        /// Stores both reply values before Stop, so they are already in place when the task ends
        /// and listeners read them.
        /// </summary>
        protected void OnAcceptQuest(int result, int insId)
        {
            this.AcceptQuestResult = result;
            this.QuestInstanceId = insId;
            this.Stop();
        }

        public int QuestInstanceId { get; private set; }

        public int AcceptQuestResult { get; private set; }
    }
}
