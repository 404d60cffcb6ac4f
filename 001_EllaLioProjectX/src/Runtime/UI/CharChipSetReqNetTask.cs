/*
 * Runs one chip-set request as a network task: starting it sends the store and slot indexes
 * through the player context, and the ack handler, which is subscribed only between register and
 * unregister, stores the returned code and stops the task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharChipSetReqNetTask : NetWorkTransactionTask
    {
        int m_itemStoreIndex;
        int m_slotIndex;
        /// <summary>
        /// Ack result code for callers to read after the task stops; it stays 0 if no ack arrives.
        /// </summary>
        public int m_result;

        public CharChipSetReqNetTask(int itemStoreIndex, int slotIndex) :
            base(10.0f, true, false)
        {
            m_itemStoreIndex = itemStoreIndex;
            m_slotIndex = slotIndex;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ctx.EventOnCharChipSetAck += OnCharChipSetAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ctx.EventOnCharChipSetAck -= OnCharChipSetAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The send call's return value becomes this override's start result.
            return ctx.SendCharChipSetReq(m_itemStoreIndex, m_slotIndex);
        }

        /// <summary>
        /// Takes any chip-set ack raised while subscribed, without checking it against this
        /// request's indexes.
        /// </summary>
        private void OnCharChipSetAck(int result)
        {
            m_result = result;
            this.Stop();
        }
    }
}
