/*
 * Asks the server for the guild purchase order list and tells a caller whether the exchange
 * finished without a network error. StartTask creates the task, subscribes to its stop event and
 * starts it. The overrides attach to and detach from the player context's list ack and send the
 * request. The ack carries no result code, so the handler only stops the task.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildPurchaseOrderListReqNetTask : NetWorkTransactionTask
    {
        private GuildPurchaseOrderListReqNetTask()
            : base(10f, true, false, false)
        {

        }

        public static void StartTask(Action<bool> onStop)
        {
            var task = new GuildPurchaseOrderListReqNetTask();

            task.EventOnStop += (Task task1) =>
            {
                // Unlike the other guild purchase tasks, there is no m_updated check here. Any
                // stop without a network error reports true, including one that happens without an
                // ack.
                onStop?.Invoke(!(task1 as NetWorkTransactionTask).IsNetworkError);
            };

            task.Start(null, null);
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventGuildPurchaseOrderListAck += GuildPurchaseOrderListAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventGuildPurchaseOrderListAck -= GuildPurchaseOrderListAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The request has no arguments. It fails only when the player context is missing or
            // the send returns false.
            return playerContext != null && playerContext.SendGuildPurchaseOrderListReq();
        }

        /// <summary>
        /// The handler takes no parameters, so there is no error code to show. Its only job is to
        /// end the task once the reply has arrived.
        /// </summary>
        private void GuildPurchaseOrderListAck()
        {
            Stop();
        }
    }
}
