/*
 * Requests a speed-up of one tech upgrade using a given item and count, and captures the server's
 * reply code. The three constructor arguments sit in fields and are read only when StartNetWorking
 * passes them to SendTechUpgradeSpeedUpReq. The ack handler is added and removed on the player
 * context's speed-up ack event; it stores the result and calls Stop.
 */
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using System;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TechUpgradeSpeedUpReqNetTask:NetWorkTransactionTask
    {
        private int m_techId;
        private int m_speedUpItemId;
        private int m_speedUpItemCount;

        public int TechUpgradeSpeedUpResult
        {
            get;
            private set;
        }

        public TechUpgradeSpeedUpReqNetTask(int techId,int itemId, int itemCount)
            : base(10f, true, false, false)
        {
            this.m_techId = techId;
            this.m_speedUpItemId = itemId;
            this.m_speedUpItemCount = itemCount;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx=GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnTechUpgradeSpeedUpAck += new Action<int>(OnTechUpgradeSpeedUpWithItemAck);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            ProjectXPlayerContext playerCtx=GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnTechUpgradeSpeedUpAck -= OnTechUpgradeSpeedUpWithItemAck;

        }
        protected override bool StartNetWorking()
        {
            // The base call's return value is discarded; the bool this method returns comes only
            // from the player context's send.
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx=GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendTechUpgradeSpeedUpReq(m_techId,m_speedUpItemId, m_speedUpItemCount);
        }

        /// <summary>
        /// The ack carries just an int, so any speed-up ack that arrives while this handler is
        /// subscribed is recorded, whatever m_techId holds.
        /// </summary>
        protected void OnTechUpgradeSpeedUpWithItemAck(int result)
        {
            TechUpgradeSpeedUpResult = result;
            Stop();
        }
    }
}
