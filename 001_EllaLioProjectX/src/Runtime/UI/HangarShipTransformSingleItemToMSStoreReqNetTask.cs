/*
 * Requests one operation for a hangar ship on a single store item index and count. It waits for an
 * acknowledgement that carries an integer result and a delete flag. The base
 * NetWorkTransactionTask drives the sequence: subscribe to the event, send the request, then
 * unsubscribe. The handler stores both acknowledgement values and then calls Stop. Callers read
 * AckResult and m_isDeleteSrcItem afterward.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class HangarShipTransformSingleItemToMSStoreReqNetTask : NetWorkTransactionTask
    {
        private int m_hangarShipIndex;
        private int m_storeItemIndex;
        /// <summary>
        /// Sent as given; no range check is made here.
        /// </summary>
        private int m_storeItemCount;

        /// <summary>
        /// Stays -1 until the acknowledgement handler or the public setter writes it.
        /// </summary>
        private int m_ackResult = -1;
        /// <summary>
        /// Set only from the acknowledgement's second argument in this class; it stays false if no
        /// acknowledgement arrives.
        /// </summary>
        public bool m_isDeleteSrcItem;

        public HangarShipTransformSingleItemToMSStoreReqNetTask(int hangarShipIndex, int storeItemIndex, int storeItemCount) : base(10.0f, true)
        {
            m_hangarShipIndex = hangarShipIndex;
            m_storeItemIndex = storeItemIndex;
            m_storeItemCount = storeItemCount;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext mPlayerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Subscribed before StartNetWorking sends, so the reply has a listener.
            mPlayerCtx.EventOnHangarShipTransformSingleItemToMSStoreAck +=
                OnHangarShipTransformSingleItemToMSStoreAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext mPlayerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Removes the handler added in RegisterNetworkEvent; delegate equality lets the -=
            // match it.
            mPlayerCtx.EventOnHangarShipTransformSingleItemToMSStoreAck -=
                OnHangarShipTransformSingleItemToMSStoreAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            ProjectXPlayerContext mPlayerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The send call's return value becomes the task's start outcome.
            return mPlayerCtx.SendHangarShipTransformSingleItemToMSStoreReq(m_hangarShipIndex, m_storeItemIndex, m_storeItemCount);
        }

        private void OnHangarShipTransformSingleItemToMSStoreAck(int result, bool isDeleteSrcItem)
        {
            // The result and flag are written before Stop, so code reacting to the stop can read
            // them.
            AckResult = result;
            m_isDeleteSrcItem = isDeleteSrcItem;
            Stop();
        }

        public int AckResult
        {
            get { return m_ackResult; }
            set { m_ackResult = value; }
        }
    }
}
