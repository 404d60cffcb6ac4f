/*
 * Runs the base purchase-task flow for an iOS promoted purchase selected by register id. Purchase
 * checks always pass, no purchase request is sent, and cancel or failure completes at once.
 * CheckRechargeGoodsState resolves the goods' type and config id from its goods id, and reports
 * false on null goods or an id that does not parse. The private helpers connect the SDK's
 * allow-buy-subscription event and its subscription web view to a callback.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.SDK;
using System;
using System.Collections;

namespace EllaLio.ProjectX.Runtime
{
    /// <summary>
    /// I OS 推广充值任务，假的，实际上只是打开一次推广
    /// </summary>
    public class IosPromotingPurchaseTask:RechargeGoodsPurchaseTaskBase
    {
        /// <summary>
        /// GetGoodsFilter compares this with each goods' m_registerId.
        /// </summary>
        private readonly string m_goodsResiterId;
        private RechargeGoodsType m_goodsType;
        private int m_goodsConfigId;
        public IosPromotingPurchaseTask(string registerId,int count):base(count)
        {
            m_goodsResiterId =registerId;
        }

        protected override bool CheckCanDoPurchase()
        { 
            return true;
        }

        protected override bool IsIosPromoting()
        {
            return true;
        }

        protected override void SendPurchaseReq(Action<bool> onEnd)
        {
        }

        protected override bool GetGoodsFilter(RechargeGoodsInfo goods)
        {
            return goods.m_registerId == m_goodsResiterId;
        }

        protected override void SendPayCancelOrFailedReq(Action onEnd)
        {
            onEnd();
        }

        protected override IEnumerator CheckRechargeGoodsState(RechargeGoodsInfo goodsInfo, Action<bool> onEnd)
        {
            if (goodsInfo == null)
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
            }
            else
            {
                SdkInterface.GetGoodsTypeByGoodsId(goodsInfo.m_id, out m_goodsType, out m_goodsConfigId);
                // A goods id such as "3_x" gives config id 0, so it is rejected here just like an
                // id that does not split into two parts.
                if (m_goodsType == RechargeGoodsType.Max|| m_goodsConfigId ==0)
                {
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }
                }
            }
            yield break;
        }

        private void CheckIosPromotingAppleSubscribe(Action<bool> onEnd)
        {
            PDSDK.Instance.m_eventOnAllowBuySubscription += () =>
            {
                // Clearing the whole event removes this handler and any other subscriber, so it
                // reports at most once.
                PDSDK.Instance.m_eventOnAllowBuySubscription = null;
                if (onEnd != null)
                {
                    onEnd(true);
                }
            };
            PDSDK.Instance.callWebView(String.Empty, 1, 0, "subscription", string.Empty);
        }

        private void SendIosPromotingAppleSubscribeReq(Action<bool> onEnd)
        {
            if (onEnd != null)
            {
                onEnd(true);
            }
        }
    }
}
