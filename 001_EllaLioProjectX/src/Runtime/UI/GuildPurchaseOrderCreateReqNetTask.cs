/*
 * Creates a guild purchase order for an item id and count and reports whether the server accepted
 * it. StartTask stores both values in a new task, subscribes to its stop event and starts it. The
 * task then listens on the player context's create ack and sends the request. The ack handler sets
 * m_updated from the result code, shows a confirmation or an error tip, and stops the task. The
 * caller's callback therefore sees true only after a successful ack and no network error.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildPurchaseOrderCreateReqNetTask : NetWorkTransactionTask
    {
        public bool m_updated;

        /// <summary>
        /// Both values are sent exactly as given. Nothing here checks that the id exists or that
        /// the count is positive.
        /// </summary>
        private readonly int m_itemId;
        private readonly int m_itemCount;

        private GuildPurchaseOrderCreateReqNetTask(int itemId, int itemCount)
            : base(10f, true, false, false)
        {
            m_itemId = itemId;
            m_itemCount = itemCount;
        }

        public static void StartTask(int itemId, int itemCount, Action<bool> onStop)
        {
            var task = new GuildPurchaseOrderCreateReqNetTask(itemId, itemCount);

            // This lambda is the only link to the caller, and it reads the task's state at the
            // moment the stop event fires.
            task.EventOnStop += (Task task1) =>
            {
                onStop?.Invoke(!(task1 as GuildPurchaseOrderCreateReqNetTask).IsNetworkError && (task1 as GuildPurchaseOrderCreateReqNetTask).m_updated);
            };

            task.Start(null, null);
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventGuildPurchaseOrderCreateAck += GuildPurchaseOrderCreateAck;
            }
        }

        /// <summary>
        /// This mirrors RegisterNetworkEvent. If the handler were removed here but not added there,
        /// or the other way round, acks would be lost or would pile up across tasks.
        /// </summary>
        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventGuildPurchaseOrderCreateAck -= GuildPurchaseOrderCreateAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The && short-circuits, so when the context is missing no send is tried and false is
            // returned.
            return playerContext != null && playerContext.SendGuildPurchaseOrderCreateReq(m_itemId, m_itemCount);
        }

        private void GuildPurchaseOrderCreateAck(int result)
        {
            // For example, result 0 sets m_updated to true and shows the "confirmed" string, while
            // a nonzero code leaves it false and shows that code's error tip.
            m_updated = result == 0;
            if (!m_updated)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
            }
            else
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildPurchaseConfirmed));
            }
            // Stop is always reached whatever the result, so every ack ends the task.
            Stop();
        }
    }
}
