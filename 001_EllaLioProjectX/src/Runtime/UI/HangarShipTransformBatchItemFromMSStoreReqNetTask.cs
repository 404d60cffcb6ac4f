/*
 * Sends a batch request for a hangar ship together with a list of store item indices, and waits
 * for the matching acknowledgement. Registration, sending and unregistration come from the base
 * task's lifecycle. The acknowledgement handler stores its integer result in Result and then stops
 * the task. The index list is held by reference, not copied.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class HangarShipTransformBatchItemFromMSStoreReqNetTask : NetWorkTransactionTask
    {
        private int m_hangarShipIndex;
        private List<int> m_storeItemIndexList = new List<int>();
        /// <summary>
        /// int.MinValue marks that no acknowledgement result has been written yet, unless a caller
        /// has used the public setter.
        /// </summary>
        private int m_result = int.MinValue;

        public HangarShipTransformBatchItemFromMSStoreReqNetTask(int hangarShipIndex, List<int> storeItemIndexList)
            : base(10.0f, true)
        {
            m_hangarShipIndex = hangarShipIndex;
            // Keeps the caller's list reference, so the list from the field initializer is
            // dropped. Edits the caller makes before StartNetWorking change what gets sent. A null
            // argument is stored as is and reaches the send call.
            m_storeItemIndexList = storeItemIndexList;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext mPlayerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The handler must be attached before StartNetWorking sends, or an acknowledgement
            // could arrive with no listener.
            mPlayerCtx.EventOnHangarShipTransformBatchItemFromMSStoreAck +=
                OnHangarShipTransformBatchItemFromMSStoreAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext mPlayerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            mPlayerCtx.EventOnHangarShipTransformBatchItemFromMSStoreAck -=
                OnHangarShipTransformBatchItemFromMSStoreAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            ProjectXPlayerContext mPlayerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Returns whatever the send call reports; the base result is not used.
            return mPlayerCtx.SendHangarShipTransformBatchItemFromMSStoreReq(m_hangarShipIndex, m_storeItemIndexList);
        }

        private void OnHangarShipTransformBatchItemFromMSStoreAck(int result)
        {
            // Goes through the Result setter before Stop, so the value is set by the time the task
            // ends.
            Result = result;
            Stop();
        }

        public int Result
        {
            get { return m_result; }
            set { m_result = value; }
        }
    }
}
