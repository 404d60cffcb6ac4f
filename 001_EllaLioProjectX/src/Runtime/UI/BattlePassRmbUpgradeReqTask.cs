/*
 * Wraps one battle pass real-money upgrade request as a network transaction. StartNetWorking sends
 * the request through the player context. The acknowledgement handler, subscribed and unsubscribed
 * in the paired Register and Unregister overrides, stores the server result and stops the task,
 * and the purchase screen then reads that result.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class BattlePassRmbUpgradeReqTask : NetWorkTransactionTask
    {

        private bool m_IsPackage;
        /// <summary>
        /// The flag chooses the package upgrade (true) or the standard upgrade (false) and is
        /// forwarded unchanged to the request.
        /// </summary>
        public BattlePassRmbUpgradeReqTask(bool isPackage):base(10f)
        {
            m_IsPackage = isPackage;
        }
        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnBattlePassRmbUpgrade += OnBattlePassRmbUpgradeAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnBattlePassRmbUpgrade -= OnBattlePassRmbUpgradeAck;
        }

        protected override bool StartNetWorking()
        {
            // The task's success depends on whether the request was sent; the base call's return
            // value is ignored.
            base.StartNetWorking();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendBattlePassRmbUpgradeReq(m_IsPackage);
        }

        protected void OnBattlePassRmbUpgradeAck(int result)
        {
            // The result is stored before Stop, so stop listeners can read ReqResult.
            this.ReqResult = result;
            Stop();
        }

        public int ReqResult { get; private set; }

    }
}
