/*
 * Requests departure from the station with one ship toward a signal instance and tracks the
 * answer. StartNetWorking sends the request through the player context and returns the send
 * result. The ack handler stores the code in m_strikeForPVPSignalAckResult and calls Stop for any
 * nonzero code. OnSpaceEnterNtf calls Stop unconditionally, so after a zero ack the only Stop
 * comes from the ship entering space.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;


namespace EllaLio.ProjectX.Runtime.UI
{
    public class SpaceStationLeaveForPVPSignalNetTask : NetWorkTransactionTask
    {
        public  ulong m_shipInstanceId;
        public  ulong m_signalInsId;

        /// <summary>
        /// Stays 0 until an ack arrives, which is also the success value.
        /// </summary>
        public int m_strikeForPVPSignalAckResult;

        public SpaceStationLeaveForPVPSignalNetTask(ulong shipInstanceId, ulong signalInsId) : base(10, true)
        {
            m_shipInstanceId = shipInstanceId;
            m_signalInsId = signalInsId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnSpaceStationLeaveForSingalAck += OnSpaceStationLeaveForSingalAck;
            playerCtx.EventOnSpaceEnterNtf += OnSpaceEnterNtf;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Unsubscribing with the same method groups is what detaches them; without it the
            // context would keep invoking this task's handlers.
            playerCtx.EventOnSpaceStationLeaveForSingalAck-= OnSpaceStationLeaveForSingalAck;
            playerCtx.EventOnSpaceEnterNtf -= OnSpaceEnterNtf;
        }


        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendSpaceStationLeaveForPVPSignalReq(m_shipInstanceId, m_signalInsId);
        }

        private void OnSpaceStationLeaveForSingalAck(int result)
        {
            m_strikeForPVPSignalAckResult = result;

            if (m_strikeForPVPSignalAckResult != 0)
            {
                Stop();
            }
        }

        private void OnSpaceEnterNtf(bool isLeaveStation)
        {
            Stop();
        }
    }
}
