/*
 * Sends one request to remove a quantity of a single item from the player's in-space ship store,
 * then waits for the server's acknowledgement. The constructor captures the item's type, config
 * id, count, bind flag and freezing flag, and StartNetWorking passes them to the player context's
 * send call. RegisterNetworkEvent and UnregisterNetworkEvent attach and detach the acknowledgement
 * handler on that same context event. When the ack arrives, the handler stores the result code and
 * whether the source item was deleted, then stops the task so code reacting to the stop can read
 * both.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.PlayerContext;
    using System;

    public class InSpaceShipSingleItemRemoveReqNetTask : NetWorkTransactionTask
    {
        private StoreItemType m_storeItemType;
        private int m_storeItemConfigId;
        private int m_storeItemCount;
        private bool m_storeItemIsBind;
        private bool m_isFreezing;
        private int m_result;

        public InSpaceShipSingleItemRemoveReqNetTask(StoreItemType itemType, int itemConfigId, int storeItemCount, bool storeItemIsBind, bool isFreezing) : base(10f, true, false, false)
        {
            // Result starts at int.MinValue, so a read made before any ack arrives is never the
            // success code 0 that callers test for.
            this.m_result = -2147483648;
            this.m_storeItemType = itemType;
            this.m_storeItemConfigId = itemConfigId;
            this.m_storeItemCount = storeItemCount;
            this.m_storeItemIsBind = storeItemIsBind;
            this.m_isFreezing = isFreezing;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.EventOnInSpaceShipSingleItemRemoveAck += new Action<int, bool>(this.OnStoreItemSingleRemoveAck);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Removing a freshly created delegate still detaches the handler added in
            // RegisterNetworkEvent, because delegate removal matches on target and method, not on
            // instance.
            playerContext.EventOnInSpaceShipSingleItemRemoveAck -= new Action<int, bool>(this.OnStoreItemSingleRemoveAck);
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The send call's return value becomes StartNetWorking's result.
            return playerContext.SendInSpaceShipSingleItemRemoveReq(this.m_storeItemType, this.m_storeItemConfigId, this.m_storeItemCount, this.m_storeItemIsBind, this.m_isFreezing);
        }

        private void OnStoreItemSingleRemoveAck(int result, bool isDeleteSrcItem)
        {
            // Both values are stored before Stop is called, so anything that runs from Stop sees
            // this ack's result and deletion flag.
            this.Result = result;
            this.IsDeleteSrcItem = isDeleteSrcItem;
            base.Stop();
        }

        public int Result
        {
            get
            {
                return this.m_result;
            }
            set
            {
                this.m_result = value;
            }
        }

        public bool IsDeleteSrcItem { get; set; }
    }
}
