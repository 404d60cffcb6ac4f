/*
 * Changes the item count of an existing guild purchase order and tells a caller whether the server
 * accepted it. StartTask stores the order id and the new count, hooks the stop event and starts
 * the task. The overrides attach to the player context's modify ack, send the request, and detach
 * afterwards. The ack handler sets m_updated from the result code, shows an error tip only on
 * failure, and stops the task. A successful change shows no message of its own.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildPurchaseOrderModifyReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// This stays false unless a modify ack with result 0 arrives, and it is the second
        /// condition checked in the stop callback.
        /// </summary>
        public bool m_updated;

        private readonly ulong m_orderId;
        /// <summary>
        /// The count is sent as is, with no range check made here.
        /// </summary>
        private readonly int m_itemCount;

        private GuildPurchaseOrderModifyReqNetTask(ulong orderId, int itemCount)
            : base(10f, true, false, false)
        {
            m_orderId = orderId;
            m_itemCount = itemCount;
        }

        public static void StartTask(ulong orderId, int itemCount, Action<bool> onStop)
        {
            var task = new GuildPurchaseOrderModifyReqNetTask(orderId, itemCount);

            task.EventOnStop += (Task task1) =>
            {
                // For example, with no network error, an ack with result 0 gives true and any
                // other code gives false.
                onStop?.Invoke(!(task1 as GuildPurchaseOrderModifyReqNetTask).IsNetworkError && (task1 as GuildPurchaseOrderModifyReqNetTask).m_updated);
            };

            task.Start(null, null);
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventGuildPurchaseOrderModifyAck += GuildPurchaseOrderModifyAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventGuildPurchaseOrderModifyAck -= GuildPurchaseOrderModifyAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Both stored values are passed straight to the send call. A missing context returns
            // false without sending.
            return playerContext != null && playerContext.SendGuildPurchaseOrderModifyReq(m_orderId, m_itemCount);
        }

        private void GuildPurchaseOrderModifyAck(int result)
        {
            // Success here is silent, and only a nonzero result produces a tip, carrying that
            // code.
            m_updated = result == 0;
            if (!m_updated)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
            }
            // Stop runs on every ack, so the task never waits for a second reply.
            Stop();
        }
    }
}
