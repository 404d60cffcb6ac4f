/*
 * Submits items against an existing guild purchase order and reports whether the sale went
 * through. The order id, item id and count go out through SendGuildPurchaseOrderMatchReq, and the
 * reply comes back on the GuildPurchaseOrderCommitForSellAck event. StartTask creates the task,
 * hooks its stop event and starts it. Registration and unregistration attach and detach the ack
 * handler around the request. The handler records success when the result is zero, shows a "sale
 * succeeded" string or an error tip, and stops the task.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildPurchaseOrderForSellReqNetTask : NetWorkTransactionTask
    {
        public bool m_updated;

        /// <summary>
        /// The order being filled. The item id and count that follow describe what is offered
        /// against it, and all three are passed on unchanged.
        /// </summary>
        private readonly ulong m_orderId;
        private readonly int m_itemId;
        private readonly int m_itemCount;

        private GuildPurchaseOrderForSellReqNetTask(ulong orderId, int itemId, int itemCount)
            : base(10f, true, false, false)
        {
            m_orderId = orderId;
            m_itemId = itemId;
            m_itemCount = itemCount;
        }

        public static void StartTask(ulong orderId, int itemId, int itemCount, Action<bool> onStop)
        {
            var task = new GuildPurchaseOrderForSellReqNetTask(orderId, itemId, itemCount);

            task.EventOnStop += (Task task1) =>
            {
                // True only when there was no network error and the commit-for-sell ack carried
                // result 0.
                onStop?.Invoke(!(task1 as GuildPurchaseOrderForSellReqNetTask).IsNetworkError && (task1 as GuildPurchaseOrderForSellReqNetTask).m_updated);
            };

            task.Start(null, null);
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                // The event listened to here is the commit-for-sell ack, not one named after the
                // match request that StartNetWorking sends.
                playerContext.GuildPurchaseOrderCommitForSellAck += GuildPurchaseOrderCommitForSellAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.GuildPurchaseOrderCommitForSellAck -= GuildPurchaseOrderCommitForSellAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // This is false if the context is absent or the send reports failure, and in either
            // case no ack handler result follows.
            return playerContext != null && playerContext.SendGuildPurchaseOrderMatchReq(m_orderId, m_itemId, m_itemCount);
        }

        private void GuildPurchaseOrderCommitForSellAck(int result)
        {
            // Any nonzero result counts as failure and goes to the error tip with that code.
            m_updated = result == 0;
            if (!m_updated)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
            }
            else
            {
                // The success tip uses the StringTableId_SaleItemSucceed entry from the string
                // table.
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SaleItemSucceed));
            }
            Stop();
        }
    }
}
