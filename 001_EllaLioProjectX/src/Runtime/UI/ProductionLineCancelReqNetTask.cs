/*
 * Sends a request to cancel one production line through the player context and waits for its
 * acknowledgement. Registration hooks the context's cancel-ack event. Starting the network step
 * sends the stored line index. The ack handler stores the server's result code and stops the task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using System;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ProductionLineCancelReqNetTask : NetWorkTransactionTask
    {
        private int m_lineIndex;

        private int m_result;
        public int Result { get { return m_result; } set { m_result = value; } }

        public ProductionLineCancelReqNetTask(int lineIndex)
            : base(10f, true, false, false)
        {
            // Int32.MinValue means no acknowledgement has been recorded yet; only the ack handler
            // or the public setter replaces it.
            m_result = Int32.MinValue;
            m_lineIndex = lineIndex;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ctx.EventOnProductionLineCancelAck += OnProductionLineCancelAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ctx.EventOnProductionLineCancelAck -= OnProductionLineCancelAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return ctx.SendProductionLineCancelReq(m_lineIndex);
        }

        private void OnProductionLineCancelAck(int result)
        {
            // The ack carries no line index, so any cancel ack raised while this task is
            // subscribed is taken as its answer.
            m_result = result;
            Stop();
        }
    }
}
