/*
 * Wraps one driving-assessment start request as a network transaction task. RegisterNetworkEvent
 * subscribes to the player context's start-ack event and UnregisterNetworkEvent removes that
 * subscription. StartNetWorking sends the request with the skill id and level given to the
 * constructor. When the ack arrives, its result and quest instance id are stored and the task
 * stops itself, after which callers read them through AckResult and QuestInstanceId.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DrivingLiscenseCheckQuestNetWork : NetWorkTransactionTask
    {
        int m_skillId;
        int m_level;
        // ack
        private int m_ackResult = 0;
        private int m_questInstanceId = 0;


        public DrivingLiscenseCheckQuestNetWork(int skillID, int level): base (10, true, false, false)
        {
            m_skillId = skillID;
            m_level = level;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnDrivingAssessmentStartAck += OnDrivingAssessmentStartAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The task's start succeeds or fails with whatever the send call returns.
            return playerCtx.SendDrivingAssessmentStartReq(m_skillId, m_level);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnDrivingAssessmentStartAck -= OnDrivingAssessmentStartAck;
        }


        /// <summary>
        /// Saves both ack values before Stop, so they are already set when AckResult and
        /// QuestInstanceId are read after the task ends.
        /// </summary>
        protected void OnDrivingAssessmentStartAck(int result, int questInstanceId)
        {
            m_ackResult = result;
            m_questInstanceId = questInstanceId;
            this.Stop(); // network job is finished
        }

        public int AckResult
        {
            get
            {
                return m_ackResult;
            }
        }

        public int QuestInstanceId
        {
            get
            {
                return m_questInstanceId;
            }
        }

    }
}
