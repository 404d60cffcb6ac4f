/*
 * Request tasks for recharge items: fetching the item list, buying an item, cancelling a bought
 * order and acknowledging an order. Each class follows the same cycle: RegisterNetworkEvent hooks
 * an ack handler onto an event of ProjectXPlayerContext, StartNetWorking sends the request through
 * that context, and the handler stores the server's result code and calls Stop.
 * UnregisterNetworkEvent removes the same handler. The buy ack also carries an order instance id,
 * which is the kind of id the cancel and acknowledge tasks take in their constructors.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    // 充值物品列表请求
    public class RechargeItemListReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Stays int.MinValue until the ack handler writes the server's code, so that value means
        /// no ack reached this task.
        /// </summary>
        private int m_result = int.MinValue;
        public int Result
        {
            get { return m_result; }
            set { m_result = value; }
        }

        /// <summary>
        /// 充值物品列表请求
        /// </summary>
        public RechargeItemListReqNetTask()
            : base(10.0f, true, false, false)
        {
        }

        /// <summary>
        /// If PlayerContext is not a ProjectXPlayerContext the cast yields null and no handler is
        /// subscribed, so this task receives no ack.
        /// </summary>
        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext xPc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (xPc != null)
            {
                xPc.EventOnRechargeItemListAck += this.OnRechargeItemListAck;
            }
        }

        /// <summary>
        /// Removes exactly the handler added in RegisterNetworkEvent, behind the same null guard,
        /// so the context stops holding a reference to this task.
        /// </summary>
        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext xPc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (xPc != null)
            {
                xPc.EventOnRechargeItemListAck -= this.OnRechargeItemListAck;
            }
        }

        /// <summary>
        /// Returns false when the context is missing or of another type, skipping the send through
        /// &amp;&amp;, or when the send call itself returns false.
        /// </summary>
        protected override bool StartNetWorking()
        {
            ProjectXPlayerContext xPc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return xPc != null && xPc.SendRechargeItemListReq();
        }

        /// <summary>
        /// Only the result code is kept; the list data carried by the ack is not stored in this
        /// task.
        /// </summary>
        void OnRechargeItemListAck(int result)
        {
            this.m_result = result;
            this.Stop();
        }
    }



    // 购买充值物品
    public class RechargeItemBuyReqNetTask : NetWorkTransactionTask
    {
        private int m_result = int.MinValue;
        public int Result
        {
            get { return m_result; }
            set { m_result = value; }
        }

        /// <summary>
        /// Item id sent with the request, fixed at construction.
        /// </summary>
        private readonly int m_itemId;
        /// <summary>
        /// Written only by the ack handler and left at 0 before that; readers should check Result
        /// first.
        /// </summary>
        public ulong m_orderInstanceId;

        /// <summary>
        /// 购买充值物品
        /// </summary>
        public RechargeItemBuyReqNetTask(int itemId)
            : base(10.0f, true, false, false)
        {
            this.m_itemId = itemId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext xPc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (xPc != null)
            {
                xPc.EventOnRechargeItemBuyAck += this.OnRechargeItemBuyAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext xPc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (xPc != null)
            {
                xPc.EventOnRechargeItemBuyAck -= this.OnRechargeItemBuyAck;
            }
        }

        protected override bool StartNetWorking()
        {
            ProjectXPlayerContext xPc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return xPc != null && xPc.SendRechargeItemBuyReq(this.m_itemId);
        }

        /// <summary>
        /// Result and order id are both set before Stop, so anything reacting to the stop sees them
        /// together.
        /// </summary>
        void OnRechargeItemBuyAck(int result, ulong orderInstanceId)
        {
            this.m_result = result;
            this.m_orderInstanceId = orderInstanceId;
            this.Stop();
        }
    }



    // 购买充值物品取消操作，用于通知Server
    public class RechargeItemBuyCancelReqNetTask : NetWorkTransactionTask
    {
        private int m_result = int.MinValue;
        public int Result
        {
            get { return m_result; }
            set { m_result = value; }
        }

        /// <summary>
        /// Order id to cancel, passed unchanged to SendRechargeItemBuyCancelReq.
        /// </summary>
        private readonly ulong m_orderInstanceId;

        /// <summary>
        /// 购买充值物品取消操作，用于通知Server
        /// </summary>
        public RechargeItemBuyCancelReqNetTask(ulong orderInstanceId)
            : base(10.0f, true, false, false)
        {
            this.m_orderInstanceId = orderInstanceId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext xPc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (xPc != null)
            {
                xPc.EventOnRechargeItemBuyCancelAck += this.OnRechargeItemBuyCancelAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext xPc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (xPc != null)
            {
                xPc.EventOnRechargeItemBuyCancelAck -= this.OnRechargeItemBuyCancelAck;
            }
        }

        protected override bool StartNetWorking()
        {
            ProjectXPlayerContext xPc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return xPc != null && xPc.SendRechargeItemBuyCancelReq(this.m_orderInstanceId);
        }

        /// <summary>
        /// The cancel ack carries only a result code, so nothing else is updated.
        /// </summary>
        void OnRechargeItemBuyCancelAck(int result)
        {
            this.m_result = result;
            this.Stop();
        }
    }

    // 充值订单确认请求
    public class RechargeOrderAcknowledgeReqNetTask : NetWorkTransactionTask
    {
        private int m_result = int.MinValue;
        public int Result
        {
            get { return m_result; }
            set { m_result = value; }
        }


        /// <summary>
        /// Order id to acknowledge, fixed at construction and sent unchanged.
        /// </summary>
        private readonly ulong m_orderInstanceId;

        /// <summary>
        /// 充值订单确认请求
        /// </summary>
        public RechargeOrderAcknowledgeReqNetTask(ulong orderInstanceId)
            : base(10.0f, true, false, false)
        {
            this.m_orderInstanceId = orderInstanceId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext xPc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (xPc != null)
            {
                xPc.EventOnRechargeOrderAcknowledgeAck += this.OnRechargeOrderAcknowledgeAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext xPc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (xPc != null)
            {
                xPc.EventOnRechargeOrderAcknowledgeAck -= this.OnRechargeOrderAcknowledgeAck;
            }
        }

        protected override bool StartNetWorking()
        {
            ProjectXPlayerContext xPc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return xPc != null && xPc.SendRechargeOrderAcknowledgeReq(this.m_orderInstanceId);
        }

        /// <summary>
        /// Stores the code and stops; callers decide what a non-OK code means.
        /// </summary>
        void OnRechargeOrderAcknowledgeAck(int result)
        {
            this.m_result = result;
            this.Stop();
        }
    }
}
