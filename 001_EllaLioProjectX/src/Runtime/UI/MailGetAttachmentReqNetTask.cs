/*
 * Asks the server for the attachment of the mail at one stored index, running as a network
 * transaction task that ends when the matching ack arrives. RegisterNetworkEvent ties the ack
 * handler to the ProjectX player context, and StartNetWorking sends the request with the stored
 * index. The handler then copies the ack's result into the result field and stops the task, after
 * which callers read Result.
 */
using EllaLio.ProjectX.Protocol;
namespace EllaLio.ProjectX.Runtime.UI
{
    public class MailGetAttachmentReqNetTask: EllaLio.ZendaNex.Runtime.TaskNs.NetWorkTransactionTask
    {
        readonly int m_storedIndex;
        /// <summary>
        /// Starts at int.MinValue; only the ack handler or the public setter changes it.
        /// </summary>
        int m_result;
        
        public MailGetAttachmentReqNetTask(int storedIndex)
            : base(10f,true)
        {
            m_result = int.MinValue;
            this.m_storedIndex = storedIndex;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var playerCtx = ZendaNex.Runtime.GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            if (null != playerCtx)
            {
                playerCtx.EventOnMailGetAttachmentAck += OnMailGetAttachmentAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = ZendaNex.Runtime.GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            if (null != playerCtx)
            {
                playerCtx.EventOnMailGetAttachmentAck -= OnMailGetAttachmentAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = ZendaNex.Runtime.GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            // Without a ProjectX player context nothing is sent and false is returned. The base
            // call's return value is not used.
            if (null == playerCtx)
                return false;

			return playerCtx.SendMailGetAttachmentReq(m_storedIndex);
        }	

		private void OnMailGetAttachmentAck(EllaLio.ProjectX.Protocol.MailGetAttachmentAck ack)
        {
            this.m_result = ack.Result;
            // The result is stored first so whatever observes the stop sees the server's value.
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
