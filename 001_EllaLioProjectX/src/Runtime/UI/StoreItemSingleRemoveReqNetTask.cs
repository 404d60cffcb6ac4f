/*
 * Asks the player context to remove a given count of one store item, then waits for the
 * acknowledgement. The base task calls the overrides in order: subscribe to the acknowledgement
 * event, send the request, then unsubscribe. The handler stores the integer result in Result and
 * stops the task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StoreItemSingleRemoveReqNetTask : NetWorkTransactionTask
    {
        private int m_storeItemIndex;
        /// <summary>
        /// Passed to the send call unchanged; no range check is made here.
        /// </summary>
        private int m_storeItemCount;

        /// <summary>
        /// Stays int.MinValue until the acknowledgement handler or the public setter writes it.
        /// </summary>
        private int m_result = int.MinValue;

        public StoreItemSingleRemoveReqNetTask(int storeItemIndex, int storeItemCount) : base(10.0f, true)
        {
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
            mPlayerCtx.EventOnStoreItemSingleRemoveAck += OnStoreItemSingleRemoveAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext mPlayerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Removes the same handler that RegisterNetworkEvent added.
            mPlayerCtx.EventOnStoreItemSingleRemoveAck -= OnStoreItemSingleRemoveAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            ProjectXPlayerContext mPlayerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The send call's return value becomes the task's start outcome.
            return mPlayerCtx.SendStoreItemSingleRemoveReq(m_storeItemIndex, m_storeItemCount);
        }

        private void OnStoreItemSingleRemoveAck(int result)
        {
            // The result is stored before Stop, so readers after completion see it.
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
