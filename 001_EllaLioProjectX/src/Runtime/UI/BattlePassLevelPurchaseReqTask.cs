/*
 * Sends one battle-pass level purchase request for m_BuyLevel through the player context and waits
 * for the matching ack. RegisterNetworkEvent and UnregisterNetworkEvent add and remove the ack
 * handler. StartNetWorking returns the send call's bool, and the handler stores the result and
 * stops the task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class BattlePassLevelPurchaseReqTask : NetWorkTransactionTask
    {
        private readonly int m_BuyLevel;
        /// <summary>
        /// Stays 0 until OnBattlePassLevelPurchaseAck sets it, so read it only after the ack has
        /// stopped the task.
        /// </summary>
        public int ReqResult { get; private set; } = 0;
        
        public BattlePassLevelPurchaseReqTask(int buyLevel) : base(10f, true, false, false)
        {
            m_BuyLevel = buyLevel;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext tPlayerContext =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            tPlayerContext.EventOnBattlePassLevelPurchase += OnBattlePassLevelPurchaseAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext tPlayerContext =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // This must remove the same delegate added in RegisterNetworkEvent. Otherwise a later
            // purchase ack would still overwrite ReqResult and call Stop on this task.
            tPlayerContext.EventOnBattlePassLevelPurchase -= OnBattlePassLevelPurchaseAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext tPlayerContext =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return tPlayerContext.SendBattlePassLevelPurchaseReq(m_BuyLevel);
        }

        protected void OnBattlePassLevelPurchaseAck(int result)
        {
            ReqResult = result;
            Stop();
        }
    }
}
