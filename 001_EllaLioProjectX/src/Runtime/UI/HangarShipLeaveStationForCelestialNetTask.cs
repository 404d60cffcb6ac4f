/*
 * Sends one request to leave a station for a destination described by type, id, solar system,
 * scene instance and target instance, then waits on the player context's events for the outcome.
 * The constructor stores the request fields, the register and unregister overrides attach and
 * detach two handlers, and StartNetWorking sends the request and returns the send call's bool. A
 * nonzero ack calls Stop at once. A zero ack leaves the task waiting for the space-enter
 * notification, which calls Stop whatever its flag holds.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;


namespace EllaLio.ProjectX.Runtime.UI
{
    public class HangarShipLeaveStationForCelestialNetTask: NetWorkTransactionTask
    {
        public ulong m_shipInstanceId;
        public int m_destType;
        public int m_destId;
        public int m_destSolarSystemId;
        public uint m_dstSceneInstanceId;
        public ulong m_targetInstanceId;

        /// <summary>
        /// Starts at -1 so a caller can tell that no ack has arrived yet apart from a success code
        /// of 0.
        /// </summary>
        public int m_leaveStationForCelestialAckResult = -1;

        public HangarShipLeaveStationForCelestialNetTask(ulong shipInstanceId, 
            int dstType, 
            int dstId, 
            int dstSolarSystemId, 
            uint dstSceneInstanceId, 
            ulong targetInstanceId):base(10, true)
        {
            m_shipInstanceId = shipInstanceId;
            m_destType = dstType;
            m_destId = dstId;
            m_destSolarSystemId = dstSolarSystemId;
            m_dstSceneInstanceId = dstSceneInstanceId;
            m_targetInstanceId = targetInstanceId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            // The as-cast needs PlayerContext to be a ProjectXPlayerContext; any other type yields
            // null and the next line throws.
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnSpaceStationLeaveForCelestialAck += OnSpaceStationLeaveStationForCelestialAck;
            playerCtx.EventOnSpaceEnterNtf += OnSpaceEnterNtf;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnSpaceStationLeaveForCelestialAck -= OnSpaceStationLeaveStationForCelestialAck;
            playerCtx.EventOnSpaceEnterNtf -= OnSpaceEnterNtf;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendSpaceStationLeaveForCelestialReq(m_shipInstanceId, m_destType, m_destId, m_destSolarSystemId, m_dstSceneInstanceId, m_targetInstanceId);
        }

        private void OnSpaceStationLeaveStationForCelestialAck(int result)
        {
            m_leaveStationForCelestialAckResult = result;

            // Example: result 5 is kept and Stop runs now; result 0 is kept and Stop waits for
            // OnSpaceEnterNtf.
            if (m_leaveStationForCelestialAckResult != 0)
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
