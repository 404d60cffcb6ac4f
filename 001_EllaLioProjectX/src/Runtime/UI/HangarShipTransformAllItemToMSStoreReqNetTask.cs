/*
 * Runs one request-and-acknowledge exchange through the player context for a hangar ship index.
 * The base NetWorkTransactionTask drives the overrides: RegisterNetworkEvent subscribes the
 * handler, StartNetWorking sends the request, and UnregisterNetworkEvent removes the handler. When
 * the acknowledgement arrives, its integer result is stored and the task stops itself. The caller
 * then reads that result through AckResult.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class HangarShipTransformAllItemToMSStoreReqNetTask : NetWorkTransactionTask
    {
        private int m_hangarShipIndex;

        /// <summary>
        /// Stays -1 until the acknowledgement handler or the public setter writes it.
        /// </summary>
        private int m_ackResult = -1;

        public HangarShipTransformAllItemToMSStoreReqNetTask(int hangarShipIndex) : base(10.0f, true)
        {
            m_hangarShipIndex = hangarShipIndex;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            // The as cast gives null when the context is another type, so this needs a
            // ProjectXPlayerContext to be current.
            ProjectXPlayerContext mPlayerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            mPlayerCtx.EventOnHangarShipTransforAllItemToMSStoreAck +=
                OnHangarShipTransforAllItemToMSStoreAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext mPlayerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Removes the same method group added in RegisterNetworkEvent; delegate equality lets
            // the -= find it.
            mPlayerCtx.EventOnHangarShipTransforAllItemToMSStoreAck -=
                OnHangarShipTransforAllItemToMSStoreAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            ProjectXPlayerContext mPlayerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The task reports the send call's return value; the value from base.StartNetWorking
            // is discarded.
            return mPlayerCtx.SendHangarShipTransformAllItemToMSStoreReq(m_hangarShipIndex);
        }

        private void OnHangarShipTransforAllItemToMSStoreAck(int result)
        {
            // The result is written before Stop, so code that runs during or after stopping can
            // already read it.
            m_ackResult = result;
            Stop();
        }

        public int AckResult
        {
            get { return m_ackResult; }
            set { m_ackResult = value; }
        }
    }
}
