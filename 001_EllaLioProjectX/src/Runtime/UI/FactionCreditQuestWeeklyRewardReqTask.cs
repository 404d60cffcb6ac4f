/*
 * Requests the weekly faction credit quest reward for an id and faction through the player
 * context, then waits for the reward acknowledgement event. The register and unregister overrides
 * add and remove the ack handler as a pair. StartNetWorking returns the send call's result. The
 * handler keeps the result code and the returned GrandFaction, then stops the task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class FactionCreditQuestWeeklyRewardReqTask : NetWorkTransactionTask
    {
        private int m_id;
        private int m_factionId;

        public FactionCreditQuestWeeklyRewardReqTask(int id, int factionId) : base(10f, true, false, false)
        {
            m_id = id;
            m_factionId = factionId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.EventOnFactionCreditQuestWeeklyReward += OnFactionCreditQuestWeeklyRewardAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.EventOnFactionCreditQuestWeeklyReward -= OnFactionCreditQuestWeeklyRewardAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerContext.SendFactionCreditQuestWeeklyRewardRe(m_id, m_factionId);
        }

        /// <summary>
        /// The id in the reply is not compared with m_id, so whichever acknowledgement arrives
        /// while the task is subscribed completes it.
        /// </summary>
        protected void OnFactionCreditQuestWeeklyRewardAck(int result, int id, GrandFaction grandFaction)
        {
            this.SetReqResult = result;
            GrandFactionAck = grandFaction;
            this.Stop();
        }

        /// <summary>
        /// Stays 0 until the ack handler sets it.
        /// </summary>
        public int SetReqResult { get; private set; }

        public GrandFaction GrandFactionAck { get; set; }
    }
}
