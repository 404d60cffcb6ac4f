/*
 * Starts the upgrade of a tech to a target level with a captain instance id, and captures the
 * server's result code. The tech id, level and 64-bit captain id are held until StartNetWorking
 * forwards them to SendTechUpgradeStartReq. The start ack handler is hooked and unhooked on the
 * player context; it stores the reply in UpgradeStartResult and calls Stop.
 */
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Protocol;
using System;


namespace EllaLio.ProjectX.Runtime.UI
{
    public class TechUpgradeStartReqNetTask:NetWorkTransactionTask
    {
        private int m_techId;
        private int m_upgradeLevel;
        /// <summary>
        /// Kept as a ulong, as received, and passed unchanged to the send call.
        /// </summary>
        private ulong m_captainInstanceId;


        public int UpgradeStartResult
        {
            get;
            private set;
        }

        public TechUpgradeStartReqNetTask(int techId,int level, ulong captainInstanceId)
            : base(10f, true, false, false)
        {
            this.m_techId = techId;
            this.m_upgradeLevel = level;
            this.m_captainInstanceId = captainInstanceId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx=GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnTechUpgradeStartAck += new Action<int>(OnTechUpgradeStartAck);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            ProjectXPlayerContext playerCtx=GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnTechUpgradeStartAck -= OnTechUpgradeStartAck;

        }
        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx=GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendTechUpgradeStartReq(m_techId, m_upgradeLevel,m_captainInstanceId);
        }

        protected void OnTechUpgradeStartAck(int result)
        {
            // Set before Stop, so the code is already in place when anything reacts to the task
            // stopping.
            UpgradeStartResult = result;
            Stop();
        }
    }
}
