/*
 * Buys a recharge item, identified by an integer config id, through the shared recharge purchase
 * flow. The base class calls SendPurchaseReq, which opens an order and stores its id.
 * GetGoodsFilter selects the store entry. After a cancelled or failed payment,
 * SendPayCancelOrFailedReq cancels the order using the stored id.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class RechargeItemPurchaseTask : RechargeGoodsPurchaseTaskBase
    {
        private int m_lbRechargeItem = 0;

        public RechargeItemPurchaseTask(int rechargetItem) : base(1)
        {
            m_lbRechargeItem = rechargetItem;
        }

        /// <summary>
        /// This always returns true, so this override never blocks an item purchase.
        /// </summary>
        protected override bool CheckCanDoPurchase()
        {
            var rechargeItem = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBRechargeItem() as LogicBlockRechargeItemClient;
            return true;
        }

        protected override bool IsIosPromoting()
        {
            return false;
        }

        protected override void SendPurchaseReq(Action<bool> onEnd)
        {
            var task = new RechargeItemBuyReqNetTask(m_lbRechargeItem);
            // Network failure and any non-zero result both report false to onEnd. Only Result == 0
            // reports true.
            task.EventOnStop += (Task obj) =>
            {
                var netTask = obj as RechargeItemBuyReqNetTask;
                if (netTask.IsNetworkError)
                {
                    onEnd?.Invoke(false);
                    return;
                }

                if (netTask.Result == 0)
                {
                    // Saving the order id here is what lets the cancel request refer to the order
                    // created by this purchase.
                    m_orderInstanceId = netTask.m_orderInstanceId;
                }

                onEnd?.Invoke(netTask.Result == 0);
            };
            task.Start();
        }

        /// <summary>
        /// Matching needs both the item's config id and the Item goods type, so a monthly card with
        /// the same id does not match.
        /// </summary>
        protected override bool GetGoodsFilter(RechargeGoodsInfo goods)
        {
            return goods.m_configId == m_lbRechargeItem &&
                   goods.m_type == RechargeGoodsType.Item;
        }
        protected override void SendPayCancelOrFailedReq(Action onEnd)
        {
            var task = new RechargeItemBuyCancelReqNetTask(m_orderInstanceId);
            // onEnd is invoked on all three paths: network error, error result and success. A
            // non-zero result also shows its error code in a tip window.
            task.EventOnStop += (Task obj) =>
            {
                var netTask = obj as RechargeItemBuyCancelReqNetTask;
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
