using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// Gift packages bought with real money: the buy request, the server's replies and the
    /// events the shop screens wait on (cancel and list requests are in
    /// ProjectXPlayerContext_RechargeGiftPackage.cs). The replies are handled as those of paid
    /// items are.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// The buy result and the order's instance id (0 when the reply has no order).
        /// </summary>
        public event Action<int, ulong> EventOnRechargeGiftPackageBuyAck;

        public event Action<int> EventOnRechargeGiftPackageBuyCancelAck;

        public event Action<int> EventOnRechargeGiftPackageListAck;

        /// <summary>
        /// The instance id of the order whose gift package was delivered.
        /// </summary>
        public event Action<ulong> EventOnRechargeGiftPackageDeliverNtf;

        /// <summary>
        /// Asks to buy a gift package; the server makes the order and sends it back in the buy
        /// reply. False when the request could not be sent.
        /// </summary>
        public bool SendRechargeGiftPackageBuyReq(int giftPackageId)
        {
            Debug.Log(string.Format("SendMessage SendRechargeGiftPackageBuyReq giftPackageId: {0}", giftPackageId));
            var req = new RechargeGiftPackageBuyReq
            {
                GiftPackageId = giftPackageId,
            };
            return SendRequest(req, "SendRechargeGiftPackageBuyReq");
        }

        /// <summary>
        /// On success the new order goes to the gift package block and the order list; listeners
        /// get every result.
        /// </summary>
        public void OnRechargeGiftPackageBuyAck(RechargeGiftPackageBuyAck ack)
        {
            Debug.Log(string.Format("OnRechargeGiftPackageBuyAck result {0}", ack.Result));
            if (ack.Result == 0 && ack.Order != null)
            {
                RechargeOrderInfo orderInfo = CommonLogicUtil.Convert2RechargeOrder(ack.Order);
                m_lbRechargeGiftPackage.OnRechargeGiftPackageBuy(orderInfo);
                m_lbRechargeOrder.AddRechargeOrder(orderInfo);
            }
            EventOnRechargeGiftPackageBuyAck?.Invoke(ack.Result, ack.Order == null ? 0UL : ack.Order.OrderInstanceId);
        }

        public void OnRechargeGiftPackageBuyCancelAck(RechargeGiftPackageBuyCancelAck ack)
        {
            Debug.Log(string.Format("OnRechargeGiftPackageBuyCancelAck result {0}", ack.Result));
            if (ack.Result == 0)
            {
                m_lbRechargeGiftPackage.OnRechargeGiftPackageBuyCancel(ack.OrderInstanceId);
                m_lbRechargeOrder.RemoveRechargeOrder(ack.OrderInstanceId);
            }
            EventOnRechargeGiftPackageBuyCancelAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// The list held is replaced only when the server's version differs from it.
        /// </summary>
        public void OnRechargeGiftPackageListAck(RechargeGiftPackageListAck ack)
        {
            Debug.Log(string.Format("OnRechargeGiftPackageListAck result {0}", ack.Result));
            if (ack.Result == 0 && ack.Version != m_lbRechargeGiftPackage.GetRechargeGiftPackageListVersion())
            {
                var giftPackageList = ack.GiftPackageList.ConvertAll<RechargeGiftPackageInfo>(CommonLogicUtil.Convert2RechargeGiftPackage);
                m_lbRechargeGiftPackage.RefreshAllRechargeGiftPackages(giftPackageList, ack.Version);
            }
            EventOnRechargeGiftPackageListAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// The delivered order replaces its pending copy, the package's purchase counts, and the
        /// granted items and currency are applied before listeners are told.
        /// </summary>
        public void OnRechargeGiftPackageDeliverNtf(RechargeGiftPackageDeliverNtf ntf)
        {
            Debug.Log(string.Format("OnRechargeGiftPackageDeliverNtf giftPackageId {0}", ntf.GiftPackageId));
            ulong orderInstanceId = 0;
            if (ntf.Order != null)
            {
                RechargeOrderInfo orderInfo = CommonLogicUtil.Convert2RechargeOrder(ntf.Order);
                orderInstanceId = orderInfo.m_orderInstanceId;
                m_lbRechargeOrder.RemoveRechargeOrder(orderInstanceId);
                m_lbRechargeOrder.AddRechargeOrder(orderInfo);
            }
            m_lbRechargeGiftPackage.OnRechargeGiftPackageDeliver(ntf.GiftPackageId);
            foreach (ProStoreItemUpdateInfo itemUpdate in ntf.ItemUpdateList)
            {
                m_lbItemStore.UpdateItemByStoreItemInfo(CommonLogicUtil.Convert2StoreItemUpdateInfo(itemUpdate), LogicBlockItemStoreClient.ItemUpdateReason.GetNewItem);
            }
            foreach (ProCurrencyUpdateInfo currencyUpdate in ntf.CurrencyUpdateList)
            {
                m_lbCharacter.OnUpdateCurrencyInfo(CommonLogicUtil.Convert2CurrencyUpdateInfo(currencyUpdate));
            }
            EventOnRechargeGiftPackageDeliverNtf?.Invoke(orderInstanceId);
        }
    }
}
