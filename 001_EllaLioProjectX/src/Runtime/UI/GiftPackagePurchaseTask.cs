/*
 * Runs the purchase flow for one recharge gift package on top of RechargeGoodsPurchaseTaskBase,
 * filling in its hooks: an eligibility check, the buy request, a filter that picks the matching
 * goods entry, and a cancel request. The buy and cancel requests are network tasks that report
 * back through EventOnStop and then call the supplied onEnd callback. A successful buy stores the
 * server's order instance id in the inherited m_orderInstanceId, and the cancel request later
 * sends that same field back.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GiftPackagePurchaseTask : RechargeGoodsPurchaseTaskBase
    {
        private LBRechargeGiftPackage m_lbGiftPackage;

        public GiftPackagePurchaseTask(LBRechargeGiftPackage giftPackage)
            : base(1)
        {
            m_lbGiftPackage = giftPackage;
        }

        /// <summary>
        /// Asks the client-side gift package logic block whether the player may buy this package;
        /// both casts assume the player context and block are the ProjectX client types.
        /// </summary>
        protected override bool CheckCanDoPurchase()
        {
            LogicBlockRechargeGiftPackageClient blockGiftPackage =
                (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBRechargeGiftPackage() as LogicBlockRechargeGiftPackageClient;
            return blockGiftPackage.IsEligibleToBuy(m_lbGiftPackage);
        }

        protected override bool IsIosPromoting()
        {
            return false;
        }

        /// <summary>
        /// On a network error onEnd gets false and the order id is left untouched; otherwise onEnd
        /// gets whether the server returned ErrorCodes.OK.
        /// </summary>
        protected override void SendPurchaseReq(Action<bool> onEnd)
        {
            RechargeGiftPackageBuyReqNetTask netTask = new RechargeGiftPackageBuyReqNetTask(m_lbGiftPackage.m_readonlyInfo.m_id);
            netTask.EventOnStop += (EllaLio.ZendaNex.Runtime.TaskNs.Task task) =>
            {
                RechargeGiftPackageBuyReqNetTask realNetTask = task as RechargeGiftPackageBuyReqNetTask;
                if (realNetTask.IsNetworkError)
                {
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }
                    return;
                }
                if (realNetTask.Result != (int)ErrorCodes.OK)
                {
                }
                else
                {
                    // Only an OK reply replaces the order id, so a failed buy leaves whatever id
                    // was stored before.
                    m_orderInstanceId = realNetTask.m_orderInstanceId;
                }
                if (onEnd != null)
                {
                    onEnd(realNetTask.Result == (int)ErrorCodes.OK);
                }
            };

            netTask.Start();
        }

        protected override bool GetGoodsFilter(RechargeGoodsInfo goods)
        {
            // Both the config id and the GiftPackage type must match, so goods of another type
            // that share the id are not picked.
            return goods.m_configId == m_lbGiftPackage.m_readonlyInfo.m_id && goods.m_type == RechargeGoodsType.GiftPackage;
        }

        /// <summary>
        /// onEnd is invoked on every path; a server error code also shows a tip window first, while
        /// a network error skips the tip.
        /// </summary>
        protected override void SendPayCancelOrFailedReq(Action onEnd)
        {
            RechargeGiftPackageBuyCancelReqNetTask netTask = new RechargeGiftPackageBuyCancelReqNetTask(m_orderInstanceId);
            netTask.EventOnStop += (EllaLio.ZendaNex.Runtime.TaskNs.Task task) =>
            {
                RechargeGiftPackageBuyCancelReqNetTask realNetTask = task as RechargeGiftPackageBuyCancelReqNetTask;
                if (realNetTask.IsNetworkError)
                {
                    if (onEnd != null)
                    {
                        onEnd();
                    }
                    return;
                }

                if (realNetTask.Result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(realNetTask.Result, true);
                }
                if (onEnd != null)
                {
                    onEnd();
                }
            };

            netTask.Start();
        }
    }
}
