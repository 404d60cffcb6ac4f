/*
 * Requests the details of one lost report, identified by its report type and report id, and
 * exposes only the server's result code. The report data itself is not held by this task. The ack
 * handler is attached to the player context for the life of the task, the request is sent once
 * networking starts, and the first ack stores the result and calls Stop.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 取得战报详情
    /// </summary>
    public class LostReportGetReqNetTask : ZendaNex.Runtime.TaskNs.NetWorkTransactionTask
    {
        //入参
        private readonly LostReportType m_type;
        private readonly ulong m_reportId;

        //出参
        private int m_result;
        /// <summary>
        /// The property is read-only, so only the ack handler can change the result after
        /// construction.
        /// </summary>
        public int Result
        {
            get { return m_result; }
        }

        public LostReportGetReqNetTask(LostReportType type, ulong reportId) : base(10f, true, false, false)
        {
            // int.MinValue stays here when no ack arrives, which lets callers tell a missing reply
            // from a server result.
            m_result = int.MinValue;
            m_type = type;
            m_reportId = reportId;
        }


        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnLostReportGetAck += OnLostReportGetAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnLostReportGetAck -= OnLostReportGetAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Both the type and the id are sent. False comes back if the player context is not a
            // ProjectXPlayerContext or the send fails.
            return playerCtx != null 
                 && playerCtx.SendLostReportGetReq(m_type, m_reportId);
        }


        /// <summary>
        /// Any lost-report ack raised while subscribed completes this task.
        /// </summary>
        private void OnLostReportGetAck(int result)
        {
            m_result = result;

            Stop();
        }

    }
}
