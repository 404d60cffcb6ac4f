/*
 * Requests that one tech upgrade be sped up with real money, identified only by tech id, and waits
 * for the reply. Registration and unregistration add and remove
 * OnTechUpgradeSpeedUpWithRealMoneyAck on the player context's speed-up-by-real-money event.
 * StartNetWorking sends the id, and the handler saves the int result and calls Stop.
 */
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using System;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TechUpgradeSpeedUpWithRealMoneyReqNetTask:NetWorkTransactionTask
    {
        private int m_techId;

        public int TechUpgradeSpeedUpWithMoneyResult
        {
            get;
            private set;
        }

        /// <summary>
        /// The base constructor gets the same 10f and flag values as the other tech upgrade tasks
        /// here.
        /// </summary>
        public TechUpgradeSpeedUpWithRealMoneyReqNetTask(int techId)
            : base(10f, true, false, false)
        {
            this.m_techId = techId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx=GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnTechUpgradeSpeedUpByRealMoneyAck += new Action<int>(OnTechUpgradeSpeedUpWithRealMoneyAck);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            ProjectXPlayerContext playerCtx=GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnTechUpgradeSpeedUpByRealMoneyAck -= OnTechUpgradeSpeedUpWithRealMoneyAck;

        }
        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx=GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The send call's bool becomes the result of starting the network transaction.
            return playerCtx.SendTechUpgradeSpeedUpByRealMoneyReq(m_techId);
        }

        protected void OnTechUpgradeSpeedUpWithRealMoneyAck(int result)
        {
            TechUpgradeSpeedUpWithMoneyResult = result;
            Stop();
        }
    }
}
