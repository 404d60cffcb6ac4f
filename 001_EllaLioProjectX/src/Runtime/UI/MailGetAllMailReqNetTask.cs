/*
 * Requests all mail for a list of stored indices as a network transaction task. It records the
 * server result and whether the reply carried any currency or stored-item updates. The task
 * subscribes to the get-all-mail ack and sends the indices. On the ack it saves the result and a
 * reward flag before stopping. Callers create and start the task themselves, then read Result and
 * GetReward after it stops.
 */
using EllaLio.ProjectX.Protocol;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class MailGetAllMailReqNetTask : EllaLio.ZendaNex.Runtime.TaskNs.NetWorkTransactionTask
    {
        /// <summary>
        /// Keeps the caller's list reference rather than a copy, so edits to that list before the
        /// request is sent go out with it.
        /// </summary>
        readonly List<int> m_storedIndexList;
        int m_result;
        bool m_getReward;
        public MailGetAllMailReqNetTask(List<int> storedIndexList)
            : base(10f,true)
        {
            m_result = int.MinValue;
            this.m_storedIndexList = storedIndexList;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var playerCtx = ZendaNex.Runtime.GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            if (null != playerCtx)
            {
                playerCtx.EventOnMailGetAllMailAck += OnMailGetAllMailAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = ZendaNex.Runtime.GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            if (null != playerCtx)
            {
                playerCtx.EventOnMailGetAllMailAck -= OnMailGetAllMailAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = ZendaNex.Runtime.GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            if (null == playerCtx)
                return false;

			return playerCtx.SendMailGetAllMailReq(m_storedIndexList);
        }	

        private void OnMailGetAllMailAck(MailGetAllMailAck ack)
        {
            m_result = ack.Result;
            // True when either update list is non-null and non-empty. A null currency list with
            // two store item updates gives true, while two empty lists give false.
            m_getReward = (ack.CurrencyUpdateList != null && ack.CurrencyUpdateList.Count > 0) ||
                          (ack.StoreItemUpdateList != null && ack.StoreItemUpdateList.Count > 0);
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

        /// <summary>
        /// Read-only, and false until an ack has been handled.
        /// </summary>
        public bool GetReward
        {
            get { return m_getReward; }
        }
    }
}
