/*
 * Request tasks for the monthly card: buying a card, cancelling a card order and claiming a card's
 * daily reward. Each registers an ack handler on ProjectXPlayerContext, sends its request through
 * that context in StartNetWorking, and on the ack stores the result code and calls Stop. The buy
 * task also keeps the order instance id from its ack, which the cancel task takes in its
 * constructor. A context that is missing or not a ProjectXPlayerContext makes StartNetWorking
 * return false and leaves the handler unsubscribed.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    // 购买玩家月卡
    public class RechargeMonthlyCardBuyReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// int.MinValue marks that no ack has been received yet.
        /// </summary>
        private int m_result = int.MinValue;

        public int Result
        {
            get { return m_result; }
            set { m_result = value; }
        }

        private readonly int m_monthCardId;
        /// <summary>
        /// Left at 0 until the buy ack arrives; it is meaningful only when Result is OK.
        /// </summary>
        public ulong m_orderInstanceId;

        /// <summary>
        /// 购买玩家月卡
        /// </summary>
        public RechargeMonthlyCardBuyReqNetTask(int monthCardId)
            : base(10.0f, true, false, false)
        {
            // Card id sent with the buy request, fixed for the life of the task.
            this.m_monthCardId = monthCardId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext xPc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (xPc != null)
            {
                xPc.EventOnRechargeMonthlyCardBuyAck += this.OnRechargeMonthlyCardBuyAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext xPc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (xPc != null)
            {
                xPc.EventOnRechargeMonthlyCardBuyAck -= this.OnRechargeMonthlyCardBuyAck;
            }
        }

        protected override bool StartNetWorking()
        {
            ProjectXPlayerContext xPc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Short-circuits so the send call is never reached without a ProjectXPlayerContext.
            return xPc != null && xPc.SendRechargeMonthlyCardBuyReq(this.m_monthCardId);
        }

        /// <summary>
        /// Result and order id are written before Stop, so code reacting to the stop reads both
        /// values from the same ack.
        /// </summary>
        void OnRechargeMonthlyCardBuyAck(int result, ulong orderInstaceId)
        {
            this.m_result = result;
            this.m_orderInstanceId = orderInstaceId;
            this.Stop();
        }
    }

    // 购买玩家月卡取消操作，用于通知Server
    public class RechargeMonthlyCardBuyCancelReqNetTask : NetWorkTransactionTask
    {
        private int m_result = int.MinValue;
        public int Result
        {
            get { return m_result; }
            set { m_result = value; }
        }

        /// <summary>
        /// Order id returned by an earlier monthly card buy ack, sent unchanged in the cancel
        /// request.
        /// </summary>
        private readonly ulong m_orderInstanceId;

        /// <summary>
        /// 购买玩家月卡取消操作，用于通知Server
        /// </summary>
        public RechargeMonthlyCardBuyCancelReqNetTask(ulong orderInstanceId)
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
                xPc.EventOnRechargeMonthlyCardBuyCancelAck += this.OnRechargeMonthlyCardBuyCancelAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext xPc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (xPc != null)
            {
                xPc.EventOnRechargeMonthlyCardBuyCancelAck -= this.OnRechargeMonthlyCardBuyCancelAck;
            }
        }

        /// <summary>
        /// Returns false, and sends nothing, when the context is absent or of another type.
        /// </summary>
        protected override bool StartNetWorking()
        {
            ProjectXPlayerContext xPc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return xPc != null && xPc.SendRechargeMonthlyCardBuyCancelReq(this.m_orderInstanceId);
        }

        /// <summary>
        /// The cancel ack reports only a code; the order id field stays as constructed.
        /// </summary>
        void OnRechargeMonthlyCardBuyCancelAck(int result)
        {
            this.m_result = result;
            this.Stop();
        }
    }

    // 玩家月卡每日奖励领取请求
    public class RechargeMonthlyCardDailyRewardReceiveReqNetTask : NetWorkTransactionTask
    {
        private int m_result = int.MinValue;
        public int Result
        {
            get { return m_result; }
            set { m_result = value; }
        }


        /// <summary>
        /// Public and readonly, so code handling the finished task can still see which card's
        /// reward was requested.
        /// </summary>
        public readonly int m_monthCardId;

        /// <summary>
        /// 玩家月卡每日奖励领取请求
        /// </summary>
        public RechargeMonthlyCardDailyRewardReceiveReqNetTask(int monthCardId)
            : base(10.0f, true, false, false)
        {
            this.m_monthCardId = monthCardId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext xPc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (xPc != null)
            {
                xPc.EventOnRechargeMonthlyCardDailyRewardReceiveAck += this.OnRechargeMonthlyCardDailyRewardReceiveAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext xPc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (xPc != null)
            {
                xPc.EventOnRechargeMonthlyCardDailyRewardReceiveAck -= this.OnRechargeMonthlyCardDailyRewardReceiveAck;
            }
        }

        protected override bool StartNetWorking()
        {
            ProjectXPlayerContext xPc =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return xPc != null && xPc.SendRechargeMonthlyCardDailyRewardReceiveReq(this.m_monthCardId);
        }

        /// <summary>
        /// Only the code is stored; any reward data in the ack is not kept on this task.
        /// </summary>
        void OnRechargeMonthlyCardDailyRewardReceiveAck(int result)
        {
            this.m_result = result;
            this.Stop();
        }
    }
}
