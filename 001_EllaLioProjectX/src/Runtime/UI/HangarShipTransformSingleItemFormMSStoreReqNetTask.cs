/*
 * Requests one operation for a hangar ship on a single store item index and count. It then waits
 * for an acknowledgement that carries an integer result and a delete flag. The base task lifecycle
 * calls the register, start and unregister overrides. The handler records both values and stops
 * the task. Callers read AckResult and the public m_isDeleteSrcItem field afterward.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class HangarShipTransformSingleItemFormMSStoreReqNetTask : NetWorkTransactionTask
    {
        private int m_hangarShipIndex;
        private int m_storeItemIndex;
        /// <summary>
        /// Sent unchanged; the constructor does no range check on this count or on the indices.
        /// </summary>
        private int m_storeItemCount;

        /// <summary>
        /// Stays -1 until the acknowledgement handler or the public setter writes it.
        /// </summary>
        private int m_ackResult = -1;
        /// <summary>
        /// Public and written only by the acknowledgement handler in this class; it stays false if
        /// no acknowledgement arrives.
        /// </summary>
        public bool m_isDeleteSrcItem;

        public HangarShipTransformSingleItemFormMSStoreReqNetTask(int hangarShipIndex, int storeItemIndex, int storeItemCount) : base(10.0f, true)
        {
            m_hangarShipIndex = hangarShipIndex;
            m_storeItemIndex = storeItemIndex;
            m_storeItemCount = storeItemCount;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            // Needs the current context to be a ProjectXPlayerContext; the as cast gives null
            // otherwise.
            ProjectXPlayerContext mPlayerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The event is named SingleItemFromMSStoreAck even though the class name says Form.
            mPlayerCtx.EventOnHangarShipTransformSingleItemFromMSStoreAck +=
                OnHangarShipTransformSingleItemFromMSStoreAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext mPlayerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            mPlayerCtx.EventOnHangarShipTransformSingleItemFromMSStoreAck -=
                OnHangarShipTransformSingleItemFromMSStoreAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            ProjectXPlayerContext mPlayerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Returns the send call's result as the start outcome; the base return value is
            // ignored.
            return mPlayerCtx.SendHangarShipTransformSingleItemFromMSStoreReq(m_hangarShipIndex, m_storeItemIndex,
                m_storeItemCount);
        }

        private void OnHangarShipTransformSingleItemFromMSStoreAck(int result, bool isDeleteSrcItem)
        {
            // Both acknowledgement values are stored before Stop, so they are ready once the task
            // ends.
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
