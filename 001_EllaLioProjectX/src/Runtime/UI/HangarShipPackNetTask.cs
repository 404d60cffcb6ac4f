/*
 * Requests that the ship in one hangar slot be packed and waits for the acknowledgement raised on
 * ProjectXPlayerContext. Subscribing, sending the hangar index and unsubscribing follow the same
 * steps as the other request tasks here. The ack handler keeps only the result code and stops the
 * task.
 */
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class HangarShipPackNetTask : NetWorkTransactionTask
    {
        public int m_hangarIndex;
        private int m_ackResult;



        public HangarShipPackNetTask(int hangarIndex) : base(10f, true, false, false)
        {
            // Stays -1 until the ack handler runs, so a stop without an ack leaves it at -1.
            m_ackResult = -1;
            m_hangarIndex = hangarIndex;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnHangarPackShipAck += OnHangarPackShipAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnHangarPackShipAck -= OnHangarPackShipAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendHangarPackShipReq(m_hangarIndex);
        }

        private void OnHangarPackShipAck(int result, int hangarIndex)
        {
            m_ackResult = result;
            // Stopping the task ends the wait; a handler on its stop event then reads AckResult,
            // as SendShipSalvageReq does for its own request task.
            Stop();
        }

        public int AckResult
        {
            get { return m_ackResult; }
            set { m_ackResult = value; }
        }
    }
}
