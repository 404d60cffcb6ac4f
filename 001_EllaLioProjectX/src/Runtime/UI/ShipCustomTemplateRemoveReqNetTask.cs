/*
 * Removes a personal ship custom template by index as a network transaction task. StartNetWorking
 * sends the index through SendShipCustomTemplateRemoveReq, and RegisterNetworkEvent subscribes to
 * the remove ack. The handler writes the ack's result code to Result and stops the task, and
 * UnregisterNetworkEvent removes that subscription.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ShipCustomTemplateRemoveReqNetTask : NetWorkTransactionTask
    {
        private readonly int m_shipTemplateIndex;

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

        public ShipCustomTemplateRemoveReqNetTask(int index)
            : base(10f, true, false, false)
        {
            // int.MinValue stands for no ack recorded yet; apart from the public setter, the
            // remove-ack handler is the only code here that replaces it.
            m_result = int.MinValue;
            m_shipTemplateIndex = index;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (projectXPlayerContext != null)
            {
                projectXPlayerContext.EventOnShipCustomTemplateRemoveAck += OnShipCustomTemplateRemoveAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (projectXPlayerContext != null)
            {
                projectXPlayerContext.EventOnShipCustomTemplateRemoveAck -= OnShipCustomTemplateRemoveAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return projectXPlayerContext != null && projectXPlayerContext.SendShipCustomTemplateRemoveReq(m_shipTemplateIndex);
        }

        /// <summary>
        /// Any remove ack raised while this task is subscribed is taken as its reply and ends it.
        /// Result is set before Stop, so it is ready when the task stops.
        /// </summary>
        private void OnShipCustomTemplateRemoveAck(int result)
        {
            Result = result;
            Stop();
        }
    }
}
