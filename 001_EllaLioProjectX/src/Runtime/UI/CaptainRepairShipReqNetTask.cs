/*
 * Sends a hired captain's ship-repair request through the player context and waits for the
 * matching acknowledgement. The task subscribes to the context's repair ack event on registration
 * and sends on start. When the ack arrives, it stores the server's result code and stops itself.
 */
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CaptainRepairShipReqNetTask : NetWorkTransactionTask
    {
        ulong m_captainInstanceId;
        int m_shipId;
        public int RepairShipResult
        {
            get;
            private set;
        }

        public CaptainRepairShipReqNetTask(ulong captainInsId, int shipId) : base(10f, true, false, false)
        {
            m_captainInstanceId = captainInsId;
            m_shipId = shipId;
            // -1 means no acknowledgement has been handled yet, which tells callers there was no
            // reply.
            RepairShipResult = -1;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ctx.EventOnHiredCaptainRepairShipAck += OnRepairShip;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Pairs with the subscription above so later acks stop reaching this task.
            ctx.EventOnHiredCaptainRepairShipAck -= OnRepairShip;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The send call's bool becomes the start result, and the base call's return value is
            // ignored.
            return ctx.SendHiredCaptainRepairShipReq(m_captainInstanceId, m_shipId);
        }

        protected void OnRepairShip(int result)
        {
            RepairShipResult = result;
            // The code is stored before Stop so it is already set when the task ends.
            Stop();
        }
    }
}
