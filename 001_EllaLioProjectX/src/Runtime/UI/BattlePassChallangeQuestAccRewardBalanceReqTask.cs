/*
 * Runs one BattlePassChallangeQuestAccRewardBalance request as a NetWorkTransactionTask.
 * RegisterNetworkEvent subscribes to the player context's matching ack event, and
 * UnregisterNetworkEvent detaches the same handler. StartNetWorking sends the stored reward index
 * and returns the send call's bool. The ack handler records the result code and calls Stop. Each
 * override fetches the player context from GameManager anew and casts it to ProjectXPlayerContext.
 */
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class BattlePassChallangeQuestAccRewardBalanceReqTask : NetWorkTransactionTask
    {
        private readonly int m_AccRewardIndex;
        /// <summary>
        /// Reads 0 until an ack arrives, then holds the result code it carried.
        /// </summary>
        public int ReqResult { get; private set; } = 0;

        public BattlePassChallangeQuestAccRewardBalanceReqTask(int accRewardIndex) : base(10f, true, false, false)
        {
            m_AccRewardIndex = accRewardIndex;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext tPlayerContext =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            
            tPlayerContext.EventOnBattlePassChallangeQuestAccRewardBalance +=
                OnBattlePassChallangeQuestAccRewardBalanceAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext tPlayerContext =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            
            tPlayerContext.EventOnBattlePassChallangeQuestAccRewardBalance -=
                OnBattlePassChallangeQuestAccRewardBalanceAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext tPlayerContext =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return tPlayerContext.SendBattlePassChallangeQuestAccRewardBalanceReq(m_AccRewardIndex);
        }

        /// <summary>
        /// The ack carries only an int and no index, so any such ack raised while subscribed is
        /// taken as this request's answer.
        /// </summary>
        protected void OnBattlePassChallangeQuestAccRewardBalanceAck(int result)
        {
            ReqResult = result;
            Stop();
        }
    }
}
