/*
 * Sends a request to leave the station with a ship toward an instance id, and finishes on the
 * first decisive event. Both ids are readonly and set only by the constructor, so the request sent
 * by StartNetWorking always carries the values given at construction. The ack handler records the
 * code and calls Stop if it is nonzero. A code of 0 means the task keeps listening until the
 * space-enter notification calls Stop.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SpaceStationLeaveForGuildSentrySingalNetTask : NetWorkTransactionTask
    {
        private readonly ulong m_shipInstanceId;
        private readonly ulong m_instanceId;

        public int m_result;

        public SpaceStationLeaveForGuildSentrySingalNetTask(ulong shipInstanceId, ulong instanceId) : base(10, true)
        {
            m_shipInstanceId = shipInstanceId;
            m_instanceId = instanceId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnSpaceStationLeaveForGuildSentrySignalAck += OnSpaceStationLeaveForGuildSentrySingalAck;
            playerCtx.EventOnSpaceEnterNtf += OnSpaceEnterNtf;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnSpaceStationLeaveForGuildSentrySignalAck -= OnSpaceStationLeaveForGuildSentrySingalAck;
            playerCtx.EventOnSpaceEnterNtf -= OnSpaceEnterNtf;
        }


        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendSpaceStationLeaveForGuildSentrySignalReq(m_shipInstanceId, m_instanceId);
        }

        /// <summary>
        /// Example: an ack of 0 leaves m_result at 0 and Stop uncalled; an ack of 2 sets m_result
        /// to 2 and calls Stop.
        /// </summary>
        private void OnSpaceStationLeaveForGuildSentrySingalAck(int result)
        {
            m_result = result;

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
