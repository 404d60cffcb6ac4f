using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// Frozen items whose freezing time is over: the item store block reports them, the server
    /// is asked to confirm, and on its confirmation the item is freed in the stores.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        private void RegisterLogicBlockItemStoreEvent()
        {
            m_lbItemStore.EventOnFreezingItemTimeout += OnFreezingItemTimeout;
        }

        /// <summary>
        /// The item store block repeats the report every few seconds while the item stays
        /// frozen, so a lost request is sent again.
        /// </summary>
        private void OnFreezingItemTimeout(StoreItemType itemType, int itemId)
        {
            SendFreezingItemTimeOutConfirmReq(itemType, itemId);
        }

        public bool SendFreezingItemTimeOutConfirmReq(StoreItemType itemType, int itemId)
        {
            Debug.Log(string.Format("SendMessage SendFreezingItemTimeOutConfirmReq itemType: {0} itemId: {1}", itemType, itemId));
            var req = new FreezingItemTimeOutConfirmReq
            {
                ItemType = (int)itemType,
                ItemId = itemId,
            };
            return SendRequest(req, "SendFreezingItemTimeOutConfirmReq");
        }

        public void OnFreezingItemTimeOutConfirmAck(FreezingItemTimeOutConfirmAck ack)
        {
            Debug.Log(string.Format("OnFreezingItemTimeOutConfirmAck result {0}", ack.Result));
            if (ack.Result == 0)
            {
                m_lbItemStore.FreezingItemTimeoutImpl(ack.ItemId, (StoreItemType)ack.ItemType);
            }
        }
    }
}
