/*
 * Asks the server to cancel one or more guild purchase orders and reports the outcome to a caller.
 * StartTask creates the task with the order ids, subscribes to its stop event and starts it. The
 * overrides attach to the player context's cancel ack, send the ids, and detach when networking
 * ends. The ack handler shows either an error tip or a localized "canceled" message, then calls
 * Stop so that the callback runs with the combined network and result status.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildPurchaseOrderCancelReqNetTask : NetWorkTransactionTask
    {
        public bool m_updated;

        /// <summary>
        /// The caller's array is kept by reference and passed unchanged to
        /// SendGuildPurchaseOrderCancelReq. No null or empty check is made here.
        /// </summary>
        private readonly ulong[] m_orderId;

        private GuildPurchaseOrderCancelReqNetTask(ulong[] orderId)
            : base(10f, true, false, false)
        {
            m_orderId = orderId;
        }

        public static void StartTask(ulong[] orderId, Action<bool> onStop)
        {
            var task = new GuildPurchaseOrderCancelReqNetTask(orderId);

            task.EventOnStop += (Task task1) =>
            {
                // The callback gets true only when there was no network error and the ack set
                // m_updated. A task that stopped without an ack reports false.
                onStop?.Invoke(!(task1 as GuildPurchaseOrderCancelReqNetTask).IsNetworkError && (task1 as GuildPurchaseOrderCancelReqNetTask).m_updated);
            };

            task.Start(null, null);
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventGuildPurchaseOrderCancelAck += GuildPurchaseOrderCancelAck;
            }
        }

        /// <summary>
        /// The context keeps a delegate to this task, so leaving it attached would let a later
        /// cancel ack reach a finished task.
        /// </summary>
        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventGuildPurchaseOrderCancelAck -= GuildPurchaseOrderCancelAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerContext != null && playerContext.SendGuildPurchaseOrderCancelReq(m_orderId);
        }

        private void GuildPurchaseOrderCancelAck(int result)
        {
            // A result of 0 means success, and any other code is shown through the error tip. Each
            // ack therefore produces exactly one tip.
            m_updated = result == 0;
            if (!m_updated)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
            }
            else
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildPurchaseCanceled));
            }
            // Stop comes after the tip so that the UI feedback is already queued when the caller's
            // callback runs.
            Stop();
        }
    }
}
