/*
 * Sends an argument-free request for the solar system lost-report list, stores the reply code in
 * the public m_result field when the acknowledgement arrives, and then stops the task. Register
 * and unregister attach and detach the one handler on the player context. StartNetWorking returns
 * false without sending if that context is not a ProjectXPlayerContext.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ProjectX.PlayerContext;
    using System;

    public class SolarSystemLostReportListGetReqNetTask : NetWorkTransactionTask
    {
        public int m_result;

        public SolarSystemLostReportListGetReqNetTask() : base(10f, true, false, false)
        {
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnSolarSystemLostReportListGetAck += new Action<int>(this.OnSolarSystemLostReportListGetAck);
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnSolarSystemLostReportListGetAck -= new Action<int>(this.OnSolarSystemLostReportListGetAck);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return ((playerContext != null) && playerContext.SendSolarSystemLostReportListReq());
        }

        /// <summary>
        /// No error tip is raised and the code is not checked here; success and failure both end
        /// the task, and the caller inspects m_result.
        /// </summary>
        private void OnSolarSystemLostReportListGetAck(int result)
        {
            this.m_result = result;
            base.Stop();
        }
    }
}
