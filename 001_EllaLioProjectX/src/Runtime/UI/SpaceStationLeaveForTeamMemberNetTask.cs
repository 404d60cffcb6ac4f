/*
 * Sends a request to leave the station with a ship toward a user id in a given solar system, then
 * waits for the ack or the space-enter notification. Registration hooks two handlers on the player
 * context and unregistration removes the same two; a handler added without its matching removal
 * would keep calling into a finished task. A nonzero ack result calls Stop directly, while a zero
 * result leaves Stop to OnSpaceEnterNtf.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SpaceStationLeaveForTeamMemberNetTask : NetWorkTransactionTask
    {
        public  ulong m_shipInstanceId;
        public string m_targetGameUserId;

        private int m_targetSolarSystemId;
        /// <summary>
        /// Holds the last ack code; 0 means either success or that no ack has arrived.
        /// </summary>
        public int m_result;

        public SpaceStationLeaveForTeamMemberNetTask(ulong shipInstanceId, string targetGameUserId, int targetSolarSystemId) : base(10, true)
        {
            m_shipInstanceId = shipInstanceId;
            m_targetGameUserId = targetGameUserId;
            m_targetSolarSystemId = targetSolarSystemId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnSpaceStationLeaveForTeamMemberAck += OnSpaceStationLeaveForTeamMemberAck;
            playerCtx.EventOnSpaceEnterNtf += OnSpaceEnterNtf;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnSpaceStationLeaveForTeamMemberAck-= OnSpaceStationLeaveForTeamMemberAck;
            playerCtx.EventOnSpaceEnterNtf -= OnSpaceEnterNtf;
        }


        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendSpaceStationLeaveForTeamMemberReq(m_shipInstanceId, m_targetGameUserId, m_targetSolarSystemId);
        }

        private void OnSpaceStationLeaveForTeamMemberAck(int result)
        {
            m_result = result;

            if (m_result != 0)
            {
                Stop();
            }
        }

        /// <summary>
        /// Runs whatever isLeaveStation holds, so a zero ack followed by this notification is how a
        /// successful request reaches Stop.
        /// </summary>
        private void OnSpaceEnterNtf(bool isLeaveStation)
        {
            Stop();
        }
    }
}
