/*
 * Requests the guild occupy info of one star field and keeps what the reply says. StartNetWorking
 * sends the id given to the constructor. The ack handler stores the result code and the change
 * flag, then stops the task, so callers can read Result and IsDataChange once it has finished.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StarMapGuildOccupyInfoReqNetTask : NetWorkTransactionTask
    {
        readonly int m_starFieldId;
        /// <summary>
        /// m_result and m_isDataChange stay at their defaults, 0 and false, until an ack arrives,
        /// so reading them before then gives those values.
        /// </summary>
        int m_result;
        bool m_isDataChange;

        /// <summary>
        /// blockGlobalUIInput keeps the UI from taking input until the ack arrives.
        /// </summary>
        public StarMapGuildOccupyInfoReqNetTask(int starFieldId, bool blockGlobalUIInput)
            : base(10f, blockGlobalUIInput)
        {
            m_starFieldId = starFieldId;
        }
        public int Result
        {
            get
            {
                return m_result;
            }
        }

        public bool IsDataChange
        {
            get
            {
                return m_isDataChange;
            }
        }


        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            pc.EventOnStarMapGuildOccupyInfoAck += OnStarMapGuildOccupyInfoAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            // This direct cast throws an InvalidCastException when the player context is of
            // another type, unlike the `as` in RegisterNetworkEvent.
            ProjectXPlayerContext pc = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            pc.EventOnStarMapGuildOccupyInfoAck -= OnStarMapGuildOccupyInfoAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext pc = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            return pc.SendStarMapGuildOccupyInfoReq(m_starFieldId);
        }

        /// <summary>
        /// The ack's starFieldId is not compared with m_starFieldId; the first ack raised on the
        /// event is taken.
        /// </summary>
        void OnStarMapGuildOccupyInfoAck(int result,int starFieldId, bool isDataChange)
        {
            m_result = result;
            m_isDataChange = isDataChange;
            Stop();
        }
    }
}
