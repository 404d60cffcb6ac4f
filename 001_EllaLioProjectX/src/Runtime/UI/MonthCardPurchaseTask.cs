/*
 * Buys a monthly card through the shared recharge purchase flow. The base class calls these
 * overrides. CheckCanDoPurchase gates the attempt. SendPurchaseReq opens a server order and
 * records its id. GetGoodsFilter picks the matching store goods. SendPayCancelOrFailedReq uses the
 * recorded order id to cancel the order after payment is cancelled or fails.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class MonthCardPurchaseTask : RechargeGoodsPurchaseTaskBase
    {
        private LBRechargeMonthlyCard m_lbMonthCard = null;

        public MonthCardPurchaseTask(LBRechargeMonthlyCard monthCard) : base(1)
        {
            m_lbMonthCard = monthCard;
        }

        /// <summary>
        /// Purchase is allowed when this card has not been bought. It is also allowed when the card
        /// is bought but close to expiry, which lets a player renew before it lapses.
        /// </summary>
        protected override bool CheckCanDoPurchase()
        {
            var lbMonthCarc = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBRechargeMonthlyCard() as LogicBlockRechargeMonthlyCardClient;
            return !lbMonthCarc.IsRechargeMonthlyCardBought(m_lbMonthCard) ||
                   lbMonthCarc.IsRechargeMonthlyCardNearlyExpireTime(m_lbMonthCard);
        }

        protected override bool IsIosPromoting()
        {
            return false;
        }

        protected override void SendPurchaseReq(Action<bool> onEnd)
        {
            var task = new RechargeMonthlyCardBuyReqNetTask(m_lbMonthCard.m_readonlyInfo.m_id);
            // Every path invokes onEnd exactly once. A network error reports false. Otherwise
            // success is Result == 0, and any other result code reports false.
            task.EventOnStop += (Task obj) =>
            {
                var netTask = obj as RechargeMonthlyCardBuyReqNetTask;
                if (netTask.IsNetworkError)
                {
                    onEnd?.Invoke(false);
                    return;
                }

                if (netTask.Result == 0)
                {
                    // The order id is stored only on success. SendPayCancelOrFailedReq later reads
                    // this field to cancel that same order.
                    m_orderInstanceId = netTask.m_orderInstanceId;
                }

                onEnd?.Invoke(netTask.Result == 0);
            };
            task.Start();
        }

        /// <summary>
        /// A goods entry matches only when both its config id and its MonthlyCard type agree, so an
        /// item sharing the same numeric id is not picked.
        /// </summary>
        protected override bool GetGoodsFilter(RechargeGoodsInfo goods)
        {
            return goods.m_configId == m_lbMonthCard.m_readonlyInfo.m_id &&
                   goods.m_type == RechargeGoodsType.MonthlyCard;
        }

        protected override void SendPayCancelOrFailedReq(Action onEnd)
        {
            var task = new RechargeMonthlyCardBuyCancelReqNetTask(m_orderInstanceId);
            // A network error ends without a tip. A non-zero result shows its error code. Either
            // way onEnd runs, so the purchase flow continues even when the cancel fails.
            task.EventOnStop += (Task obj) =>
            {
                var netTask = obj as RechargeMonthlyCardBuyCancelReqNetTask;
                if (netTask.IsNetworkError)
                {
                    onEnd?.Invoke();
                    return;
                }
               
                if (netTask.Result != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(netTask.Result);
                }

                onEnd?.Invoke();
            };
            task.Start();
        }
    }
}
