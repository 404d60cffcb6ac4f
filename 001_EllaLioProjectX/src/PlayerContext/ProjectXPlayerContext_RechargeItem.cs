/*
 * Sends the three recharge item requests through the shared network client: a buy by item id, a
 * cancel by order instance id, and a list fetch carrying the cached list version. Each returns
 * false only when the send itself fails, and each defers to its static bridge field when that
 * field is set.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using UnityEngine;
using System;

// ReSharper disable once CheckNamespace
namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        private static IL.DelegateBridge __Hotfix_SendRechargeItemBuyCancelReq;
        private static IL.DelegateBridge __Hotfix_SendRechargeItemBuyReq;
        private static IL.DelegateBridge __Hotfix_SendRechargeItemListReq;
        #region NetMessage
        /// <summary>
        /// Starts a purchase for one item id. True means the request was handed to the network
        /// client, not that the purchase went through.
        /// </summary>
        public bool SendRechargeItemBuyReq(int itemId)
        {
            if (__Hotfix_SendRechargeItemBuyReq != null)
                return __Hotfix_SendRechargeItemBuyReq.__Gen_Delegate_Imp158(this, itemId);
            Debug.Log(string.Format("SendMessage SendRechargeItemBuyReq  itemId: {0}", itemId));
            var req = new RechargeItemBuyReq()
            {
                ItemId = itemId,
            };
            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendRechargeItemBuyReq fail");
                return false;
            }
            return true;
        }

        public bool SendRechargeItemBuyCancelReq(ulong orderInstanceId)
        {
            if (__Hotfix_SendRechargeItemBuyCancelReq != null)
                return __Hotfix_SendRechargeItemBuyCancelReq.__Gen_Delegate_Imp1414(this, orderInstanceId);
            Debug.Log(string.Format("SendMessage SendRechargeItemBuyCancelReq  orderInstanceId: {0}", orderInstanceId));
            var req = new RechargeItemBuyCancelReq()
            {
                OrderInstanceId = orderInstanceId,
            };
            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendRechargeItemBuyCancelReq fail");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends only the version cached in m_lbRechargeItem, the same value OnRechargeItemListAck
        /// compares against before deciding whether to rebuild the list.
        /// </summary>
        public bool SendRechargeItemListReq()
        {
            if (__Hotfix_SendRechargeItemListReq != null)
                return __Hotfix_SendRechargeItemListReq.__Gen_Delegate_Imp9(this);
            Debug.Log("SendMessage SendRechargeGiftPackageListReq");
            var req = new RechargeItemListReq
            {
                Version = m_lbRechargeItem.GetRechargeItemListVersion(),
            };
            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendRechargeItemListReq fail");
                return false;
            }
            return true;
        }
        #endregion
    }
}
