/*
 * Applies a ship custom template to one ship instance as a network transaction task. The
 * constructor captures the predefine flag, the template index and the ship instance id.
 * StartNetWorking passes all three to SendShipCustomTemplateApplyReq. The apply-ack handler
 * registered in RegisterNetworkEvent stores the result code and stops the task, and
 * UnregisterNetworkEvent detaches that handler from the same player context.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ShipCustomTemplateApplyReqNetTask : NetWorkTransactionTask
    {
        private readonly bool m_isPredefine;

        private readonly int m_shipTemplateIndex;

        private readonly ulong m_shipInstanceId;

        private int m_result;

        public int Result
        {
            get
            {
                return m_result;
            }
            set
            {
                m_result = value;
            }
        }

        public ShipCustomTemplateApplyReqNetTask(bool isPredefine, int index, ulong shipInstanceId)
            : base(10f, true, false, false)
        {
            // Stays int.MinValue until an apply ack is handled, so that value after the task stops
            // means no ack was recorded.
            m_result = int.MinValue;
            m_isPredefine = isPredefine;
            m_shipTemplateIndex = index;
            m_shipInstanceId = shipInstanceId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (projectXPlayerContext != null)
            {
                projectXPlayerContext.EventOnShipCustomTemplateApplyAck += OnShipCustomTemplateApplyAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (projectXPlayerContext != null)
            {
                projectXPlayerContext.EventOnShipCustomTemplateApplyAck -= OnShipCustomTemplateApplyAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Returns false without sending when the player context is not a
            // ProjectXPlayerContext; otherwise the send call's result decides whether networking
            // started.
            return projectXPlayerContext != null && projectXPlayerContext.SendShipCustomTemplateApplyReq(m_isPredefine, m_shipTemplateIndex, m_shipInstanceId);
        }

        /// <summary>
        /// Any apply ack raised while this task is subscribed is taken as its reply. Result is
        /// written before Stop, so it is set once the task has stopped.
        /// </summary>
        private void OnShipCustomTemplateApplyAck(int result)
        {
            Result = result;
            Stop();
        }
    }
}
