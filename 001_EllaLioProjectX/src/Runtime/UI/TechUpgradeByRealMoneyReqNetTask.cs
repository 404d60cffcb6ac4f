/*
 * Sends a request to upgrade one tech to a given level paid with real money, and keeps the
 * server's reply code. Every override reaches the same ProjectXPlayerContext: one hooks
 * OnTechUpgradeByRealMoneyAck to its ack event, StartNetWorking sends the stored tech id and
 * level, and the handler saves the int result and calls Stop; UnregisterNetworkEvent detaches that
 * same handler.
 */
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using System;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TechUpgradeByRealMoneyReqNetTask:NetWorkTransactionTask
    {
        private int m_techId;
        private int m_upLevel;


        /// <summary>
        /// Holds 0, the int default, until the ack handler sets it; the private setter leaves that
        /// handler as the only writer.
        /// </summary>
        public int TechUpgradeByRealMoneyResult
        {
            get;
            private set;
        }

        public TechUpgradeByRealMoneyReqNetTask(int techId, int level)
            : base(10f, true, false, false)
        {
            this.m_techId = techId;
            this.m_upLevel = level;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            // The as-cast gives null for any other context type, so the next line needs a
            // ProjectXPlayerContext to be installed.
            ProjectXPlayerContext playerCtx=GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnTechUpgradeByRealMoneyAck += new Action<int>(OnTechUpgradeByRealMoneyAck);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            ProjectXPlayerContext playerCtx=GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnTechUpgradeByRealMoneyAck -= OnTechUpgradeByRealMoneyAck;

        }
        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx=GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendTechUpgradeByRealMoneyReq(m_techId, m_upLevel);
        }

        protected void OnTechUpgradeByRealMoneyAck(int result)
        {
            TechUpgradeByRealMoneyResult = result;
            Stop();
        }
    }
}
