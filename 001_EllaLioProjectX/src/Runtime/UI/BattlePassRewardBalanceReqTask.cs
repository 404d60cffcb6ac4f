/*
 * Holds two reward-balance request tasks that follow one NetWorkTransactionTask pattern: subscribe
 * to a player-context ack event, send a request, then record the int result and stop when the ack
 * arrives. BattlePassRewardBalanceReqTask sends a level plus an upgraded-reward flag.
 * BattlePassAllLevelRewardBalanceReqTask sends no arguments and listens to a separate all-reward
 * event. Both expose the result as SetReqResult.
 */
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class BattlePassRewardBalanceReqTask : NetWorkTransactionTask
    {
        private readonly int m_Level;
        /// <summary>
        /// Passed unchanged as the second argument of SendBattlePassRewardBalanceReq.
        /// </summary>
        private readonly bool m_IsUpgradedReward;
        /// <summary>
        /// Stays 0 until the ack handler stores the result code, and only this class can set it.
        /// </summary>
        public int SetReqResult { get; private set; } = 0;

        public BattlePassRewardBalanceReqTask(int level, bool isUpgradedReward) : base(10f, true, false, false)
        {
            m_Level = level;
            m_IsUpgradedReward = isUpgradedReward;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext tPlayerContext =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            tPlayerContext.EventOnBattlePassRewardBalance += OnBattlePassRewardBalanceAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext tPlayerContext =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            tPlayerContext.EventOnBattlePassRewardBalance -= OnBattlePassRewardBalanceAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext tPlayerContext =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return tPlayerContext.SendBattlePassRewardBalanceReq(m_Level, m_IsUpgradedReward);
        }

        /// <summary>
        /// The ack carries no level, so any reward-balance ack raised while subscribed ends this
        /// task with that code.
        /// </summary>
        protected void OnBattlePassRewardBalanceAck(int result)
        {
            SetReqResult = result;
            Stop();
        }
    }
    
    public class BattlePassAllLevelRewardBalanceReqTask : NetWorkTransactionTask
    {
        public int SetReqResult { get; private set; } = 0;

        public BattlePassAllLevelRewardBalanceReqTask() : base(10f, true, false, false)
        {
            
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext tPlayerContext =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Listens to EventOnBattlePassAllRewardBalance, not the single-level event, so each
            // task type only receives its own kind of ack.
            tPlayerContext.EventOnBattlePassAllRewardBalance += OnBattlePassAllRewardBalanceAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext tPlayerContext =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            tPlayerContext.EventOnBattlePassAllRewardBalance -= OnBattlePassAllRewardBalanceAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext tPlayerContext =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Sends no arguments and returns the send call's bool.
            return tPlayerContext.SendBattlePassAllRewardBalanceReq();
        }

        protected void OnBattlePassAllRewardBalanceAck(int result)
        {
            SetReqResult = result;
            Stop();
        }
    }
}
