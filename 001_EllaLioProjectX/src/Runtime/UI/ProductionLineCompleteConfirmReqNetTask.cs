/*
 * Asks the server to confirm a finished production line, then collects both the result code and
 * the item that was produced. Registration hooks the context's complete-confirm ack, and starting
 * the network step sends the completion request for the stored line index. The ack handler records
 * the code and the item before stopping the task, so ProducedItem is only filled once the task has
 * ended with an ack.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ProductionLineCompleteConfirmReqNetTask : NetWorkTransactionTask
    {
        private int m_lineIndex;
        /// <summary>
        /// Written only by the ack handler, alongside the result code.
        /// </summary>
        public ItemInfo ProducedItem;

        private int m_result;
        public int Result { get { return m_result; } set { m_result = value; } }

        public ProductionLineCompleteConfirmReqNetTask(int lineIndex)
            : base(10f, true, false, false)
        {
            m_result = Int32.MinValue;
            m_lineIndex = lineIndex;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ctx.EventOnProductionLineCompleteConfirmAck += OnProductionLineCompleteConfirmAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ctx.EventOnProductionLineCompleteConfirmAck -= OnProductionLineCompleteConfirmAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The bool from the send call becomes the outcome of starting the network step; the
            // reply arrives later through the ack event.
            return ctx.SendProductionLineCompleteReq(m_lineIndex);
        }

        private void OnProductionLineCompleteConfirmAck(int result, ItemInfo produceItem)
        {
            m_result = result;
            ProducedItem = produceItem;
            Stop();
        }
    }
}
