/*
 * Requests the guild purchase auction id and price list from the server and tells a caller whether
 * it worked. StartTask builds the task, hooks its stop event, then starts it. The overrides attach
 * this task to the player context's ack event, send the request, and detach again. The ack handler
 * records whether the result was zero, shows an error tip otherwise, and calls Stop, which leads
 * to the caller's callback.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildPurchaseAuctionIdAndPriceListReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Only the ack handler sets this, so it stays false if the task stops without an ack, and
        /// the caller then sees failure.
        /// </summary>
        public bool m_updated;

        /// <summary>
        /// Private so that instances come only from StartTask, which subscribes to EventOnStop
        /// before Start is called.
        /// </summary>
        private GuildPurchaseAuctionIdAndPriceListReqNetTask()
            : base(10f, true, false, false)
        {
        }

        public static void StartTask(Action<bool> onStop)
        {
            var task = new GuildPurchaseAuctionIdAndPriceListReqNetTask();

            task.EventOnStop += (Task task1) =>
            {
                // For example, ack result 0 with no network error gives true, while a result of 3
                // gives false even though the connection worked.
                onStop?.Invoke(!(task1 as NetWorkTransactionTask).IsNetworkError && (task1 as GuildPurchaseAuctionIdAndPriceListReqNetTask).m_updated);
            };

            task.Start(null, null);
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.GuildPurchaseAuctionIdAndPriceListAck += GuildPurchaseAuctionIdAndPriceListAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.GuildPurchaseAuctionIdAndPriceListAck -= GuildPurchaseAuctionIdAndPriceListAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Returns false when the player context is not a ProjectXPlayerContext or when the
            // send call fails. The base call's return value is ignored.
            return playerContext != null && playerContext.SendGuildPurchaseAuctionIdAndPriceListReq();
        }

        private void GuildPurchaseAuctionIdAndPriceListAck(int result)
        {
            // Zero is the only success code, and any other value is passed as is to the error tip
            // window.
            m_updated = result == 0;
            if (!m_updated)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
            }
            Stop();
        }
    }
}
