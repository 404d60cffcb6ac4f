/*
 * Sends a ship custom template update carrying a template index and a name, as a network
 * transaction task. The constructor captures both values, and StartNetWorking sends them through
 * SendShipCustomTemplateUpdateReq. The update-ack handler subscribed in RegisterNetworkEvent
 * records the result code and stops the task. UnregisterNetworkEvent unsubscribes the same
 * handler, and both hooks are skipped when the player context is not a ProjectXPlayerContext.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ShipCustomTemplateUpdateReqNetTask : NetWorkTransactionTask
    {
        private readonly int m_shipTemplateIndex;

        private readonly string m_name;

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

        public ShipCustomTemplateUpdateReqNetTask(int index, string name)
            : base(10f, true, false, false)
        {
            // Marks that no ack has arrived yet; if the task stops without the update-ack handler
            // running, Result stays int.MinValue.
            m_result = int.MinValue;
            m_shipTemplateIndex = index;
            m_name = name;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (projectXPlayerContext != null)
            {
                projectXPlayerContext.EventOnShipCustomTemplateUpdateAck += OnShipCustomTemplateUpdateAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (projectXPlayerContext != null)
            {
                projectXPlayerContext.EventOnShipCustomTemplateUpdateAck -= OnShipCustomTemplateUpdateAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Nothing is sent unless the context cast succeeds; the send call's boolean becomes
            // the start result.
            return projectXPlayerContext != null && projectXPlayerContext.SendShipCustomTemplateUpdateReq(m_shipTemplateIndex, m_name);
        }

        /// <summary>
        /// Result is written before Stop, so its value is in place by the time the task has
        /// stopped.
        /// </summary>
        private void OnShipCustomTemplateUpdateAck(int result)
        {
            Result = result;
            Stop();
        }
    }
}
