/*
 * Asks the server to start a production line from a blueprint with a count and an assigned
 * captain, then waits for the acknowledgement. The four constructor arguments are held in fields
 * until the network step starts and are then sent in one request. The start-ack handler stores the
 * result code and stops the task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using System;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ProductionLineStartReqNetTask : NetWorkTransactionTask
    {
        private int m_blueprintIndexId;
        private int m_blueprintCount;
        private ulong m_captainInstanceId;
        private int m_lineIndex;

        private int m_result;
        public int Result { get { return m_result; } set { m_result = value; } }

        public ProductionLineStartReqNetTask(
            int blueprintIndexId, 
            int blueprintCount, 
            int lineIndex,  
            ulong captainInstanceId)
            : base(10f, true, false, false)
        {
            // Int32.MinValue marks that no ack has been received; if the task ends without one,
            // Result still reads this value.
            m_result = Int32.MinValue;
            m_blueprintIndexId = blueprintIndexId;
            m_blueprintCount = blueprintCount;
            m_captainInstanceId = captainInstanceId;
            m_lineIndex = lineIndex;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ctx.EventOnProductionLineStartAck += OnProductionLineStartAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ctx.EventOnProductionLineStartAck -= OnProductionLineStartAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The send call's bool is returned as the outcome of starting the network step; the
            // server's answer comes later through OnProductionLineStartAck.
            return ctx.SendProductionLineStartReq(m_blueprintIndexId, m_blueprintCount, 
                m_lineIndex, m_captainInstanceId);
        }

        private void OnProductionLineStartAck(int result)
        {
            // Any start ack raised while subscribed is treated as this request's reply, since it
            // carries nothing to match against the request.
            m_result = result;
            Stop();
        }
    }
}
