/*
 * Asks the server to cancel the upgrade of one tech and waits for its acknowledgement. Each
 * override uses the same ProjectXPlayerContext: registration hooks OnTechUpgradeCancelAck to the
 * cancel ack event, StartNetWorking sends the tech id, and the handler keeps the reply's int code
 * and stops the task.
 */
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using System;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TechUpgradeCancelReqNetTask:NetWorkTransactionTask
    {
        private int m_techId;

        public int TechUpgradeCancelResult
        {
            get;
            private set;
        }

        public TechUpgradeCancelReqNetTask(int techId)
            : base(10f, true, false, false)
        {
            this.m_techId = techId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx=GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnTechUpgradeCancelAck += new Action<int>(OnTechUpgradeCancelAck);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            ProjectXPlayerContext playerCtx=GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Removing by method group works because C# delegates compare equal by target and
            // method, so this detaches the instance added at registration.
            playerCtx.EventOnTechUpgradeCancelAck -= OnTechUpgradeCancelAck;

        }
        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx=GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendTechUpgradeCancelReq(m_techId);
        }

        protected void OnTechUpgradeCancelAck(int result)
        {
            TechUpgradeCancelResult = result;
            Stop();
        }
    }
}
