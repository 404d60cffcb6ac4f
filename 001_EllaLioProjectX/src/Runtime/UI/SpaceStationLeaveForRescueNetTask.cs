/*
 * Sends a request to leave the station with a ship for a signal instance located by solar system
 * and scene instance, then waits for the outcome. The solar system and scene ids are private and
 * only passed to the request, while the ship, signal and result fields are public for callers to
 * read. Stop is called at once on a nonzero ack code, or later by the space-enter notification
 * after a zero code.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SpaceStationLeaveForRescueNetTask : NetWorkTransactionTask
    {
        public ulong m_shipInstanceId;
        public ulong m_signalInsId;
        private int m_solarSystemId;
        private uint m_sceneInstanceId;
        public int m_result;

        public SpaceStationLeaveForRescueNetTask(ulong shipInstanceId, ulong signalInsId, int solarSystemId,
            uint sceneInstanceId) : base(10, true)
        {
            m_shipInstanceId = shipInstanceId;
            m_signalInsId = signalInsId;
            m_solarSystemId = solarSystemId;
            m_sceneInstanceId = sceneInstanceId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnSpaceStationLeaveForRescueAck += OnSpaceStationLeaveForRescueAck;
            playerCtx.EventOnSpaceEnterNtf += OnSpaceEnterNtf;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnSpaceStationLeaveForRescueAck -= OnSpaceStationLeaveForRescueAck;
            playerCtx.EventOnSpaceEnterNtf -= OnSpaceEnterNtf;
        }


        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // All four constructor values go out unchanged in one request; the bool returned
            // reflects only this send, not the ack.
            return playerCtx.SendSpaceStationLeaveForRescueReq(m_shipInstanceId, m_signalInsId, m_solarSystemId,
                m_sceneInstanceId);
        }

        private void OnSpaceStationLeaveForRescueAck(int result)
        {
            m_result = result;

            // Zero is the only code treated as success here.
            if (m_result != 0)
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
