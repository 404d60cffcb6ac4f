/*
 * Removes the mails at a set of stored indices through a network transaction task that waits for
 * the server's remove ack and keeps its result. The index list is copied at construction. The ack
 * handler is attached and detached around the networking phase, and StartNetWorking sends the
 * copied indices. The ack's result is stored before the task stops, and callers read it through
 * Result.
 */
using EllaLio.ProjectX.Protocol;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class MailRemoveReqNetTask : EllaLio.ZendaNex.Runtime.TaskNs.NetWorkTransactionTask
    {
        readonly List<int> m_storedIndexList;
        int m_result;

        public MailRemoveReqNetTask(List<int> storedIndexList) 
            : base(10f, true)
        {
            // Copying into a fresh list means later edits to the caller's list do not change what
            // is sent. AddRange throws ArgumentNullException if storedIndexList is null.
            m_storedIndexList = new List<int>();
            m_result = int.MinValue;
            this.m_storedIndexList.AddRange(storedIndexList);
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var playerCtx = ZendaNex.Runtime.GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            if (null != playerCtx)
            {
                playerCtx.EventOnMailRemoveAck += OnMailRemoveAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = ZendaNex.Runtime.GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            if (null != playerCtx)
            {
                playerCtx.EventOnMailRemoveAck -= OnMailRemoveAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = ZendaNex.Runtime.GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            // A missing ProjectX player context yields false and sends nothing.
            if (null == playerCtx)
                return false;

			return playerCtx.SendMailRemoveReq(m_storedIndexList);
        }	

		private void OnMailRemoveAck(EllaLio.ProjectX.Protocol.MailRemoveAck ack)
        {
            m_result = ack.Result;
            // Called after the store so code reacting to the stop reads the acknowledged result.
            Stop();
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
    }
}
