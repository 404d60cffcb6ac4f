/*
 * Asks the server, through the player context, to remove a list of store items, then waits for the
 * acknowledgement. The base task lifecycle calls the subscribe, send and unsubscribe overrides in
 * turn. The handler stores the integer result in Result and stops the task. The index list is held
 * by reference.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StoreItemBatchRemoveReqNetTask : NetWorkTransactionTask
    {
        private List<int> m_storeItemIndexList = new List<int>();

        /// <summary>
        /// int.MinValue marks that no acknowledgement result has been written yet, unless the
        /// public setter is used.
        /// </summary>
        private int m_result = int.MinValue;

        public StoreItemBatchRemoveReqNetTask(List<int> storeItemIndexList) : base(10.0f, true)
        {
            // Stores the caller's list reference, so the initializer's empty list is dropped.
            // Edits made to the list before StartNetWorking change what is sent.
            m_storeItemIndexList = storeItemIndexList;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext mPlayerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Attached before the send so the acknowledgement has a listener.
            mPlayerCtx.EventOnStoreItemBatchRemoveAck += OnStoreItemBatchRemoveAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext mPlayerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Detaches the handler added in RegisterNetworkEvent.
            mPlayerCtx.EventOnStoreItemBatchRemoveAck -= OnStoreItemBatchRemoveAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            ProjectXPlayerContext mPlayerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Reports the send call's return value; the base call's value is discarded.
            return mPlayerCtx.SendStoreItemBatchRemoveReq(m_storeItemIndexList);
        }

        private void OnStoreItemBatchRemoveAck(int result)
        {
            // The result is written before Stop, so it is ready when the task ends.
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
