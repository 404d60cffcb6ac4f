/*
 * Adds a personal ship custom template through a network transaction task. StartNetWorking sends
 * the template with SendShipCustomTemplateAddReq. The add-ack handler, subscribed in
 * RegisterNetworkEvent, stores the result code and the template carried by the ack, then stops the
 * task. Once the task has stopped, Result and ShipTemplateInfo hold the ack's values.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ShipCustomTemplateAddReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Starts as the template to send. The ack handler overwrites it with the template from the
        /// ack, so after the task stops it reflects the reply rather than the input.
        /// </summary>
        private ShipCustomTemplateInfo m_shipTemplateInfo;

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

        public ShipCustomTemplateInfo ShipTemplateInfo
        {
            get
            {
                return m_shipTemplateInfo;
            }
            set
            {
                m_shipTemplateInfo = value;
            }
        }

        public ShipCustomTemplateAddReqNetTask(ShipCustomTemplateInfo shipTemplateInfo)
            : base(10f, true, false, false)
        {
            // int.MinValue marks that no ack has been recorded yet; only the ack handler or the
            // public setter replaces it.
            m_result = int.MinValue;
            m_shipTemplateInfo = shipTemplateInfo;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (projectXPlayerContext != null)
            {
                projectXPlayerContext.EventOnShipCustomTemplateAddAck += OnShipCustomTemplateAddAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (projectXPlayerContext != null)
            {
                projectXPlayerContext.EventOnShipCustomTemplateAddAck -= OnShipCustomTemplateAddAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Short-circuits: with no ProjectXPlayerContext, nothing is sent and false is
            // returned. Otherwise the send call's own result is returned.
            return projectXPlayerContext != null && projectXPlayerContext.SendShipCustomTemplateAddReq(m_shipTemplateInfo);
        }

        private void OnShipCustomTemplateAddAck(int result, ShipCustomTemplateInfo shipTemplateInfo)
        {
            Result = result;
            m_shipTemplateInfo = shipTemplateInfo;
            Stop();
        }
    }
}
