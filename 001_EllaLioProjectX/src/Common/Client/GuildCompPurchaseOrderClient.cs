/*
 * Keeps the guild's client-side purchase orders in step with server messages. A full list from the
 * server is reconciled against the local list by instance id. Unknown orders are added, orders
 * whose version differs are replaced, and local orders missing from the server list are cancelled.
 * Single-order messages for creation, modification and sale commitment map onto the same add,
 * update and cancel operations of the base class.
 */
using EllaLio.ProjectX.Protocol;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    [Serializable]
    public class GuildCompPurchaseOrderClient : GuildCompPurchaseOrderBase, IGuildCompPurchaseOrderClient, IGuildCompPurchaseOrderBase, IGuildPurchaseOrderClient, IGuildPurchaseOrderBase
    {
        /// <summary>
        /// Owner handed to the base constructor, kept here so DC can reach the guild data
        /// container.
        /// </summary>
        protected IGuildClientCompOwner m_owner;

        public GuildCompPurchaseOrderClient(IGuildClientCompOwner owner)
      : base(owner)
        {
            this.m_owner = owner;
        }

        /// <summary>
        /// Example: local orders {1 at version 3, 2 at version 1} with incoming {1 at version 4, 3}
        /// give an update of 1, an add of 3 and a cancel of 2.
        /// </summary>
        public void GuildPurchaseOrderListUpdate(
          List<ProGuildPurchaseOrderListItemInfo> orderList)
        {
            List<GuildPurchaseOrderInfo> orderListInfo = this.GetGuildPurchaseOrderListInfo();
            using (List<ProGuildPurchaseOrderListItemInfo>.Enumerator enumerator = orderList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ProGuildPurchaseOrderListItemInfo item = enumerator.Current;
                    GuildPurchaseOrderInfo orderInfo = orderListInfo.Find(order => order.m_instanceId == item.OrderInstanceId);
                    // An incoming item with no OrderInfo is never added or updated, but its id
                    // still appears in orderList, so a matching local order survives the cancel
                    // pass below.
                    if (orderInfo == null && item.OrderInfo != null)
                    {
                        GuildPurchaseOrderInfo info = CommonLogicUtil.Convert2GuildPurchaseOrderInfo(item.OrderInfo);
                        this.AddGuildPurchaseOrder(info);
                    }
                    else if (orderInfo != null && item.OrderInfo != null && orderInfo.m_version != item.OrderInfo.Version)
                    {
                        GuildPurchaseOrderInfo info = CommonLogicUtil.Convert2GuildPurchaseOrderInfo(item.OrderInfo);
                        this.UpdateGuildPurchaseOrder(info);
                    }
                }
            }

            // Orders to cancel are gathered first and cancelled after the scan, since changing a
            // List<T> while it is enumerated throws.
            List<GuildPurchaseOrderInfo> guildPurchaseOrderInfoList = new List<GuildPurchaseOrderInfo>();
            using (List<GuildPurchaseOrderInfo>.Enumerator enumerator = orderListInfo.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    GuildPurchaseOrderInfo item = enumerator.Current;
                    ulong purchaseOrderInstanceId = item.m_instanceId;
                    ProGuildPurchaseOrderListItemInfo orderInfo = orderList.Find(order => order.OrderInstanceId == purchaseOrderInstanceId);
                    if (orderInfo == null)
                        guildPurchaseOrderInfoList.Add(item);
                }
            }

            foreach (GuildPurchaseOrderInfo guildPurchaseOrderInfo in guildPurchaseOrderInfoList)
                this.CancelGuildPurchaseOrder(guildPurchaseOrderInfo.m_instanceId);
        }

        /// <summary>
        /// An order already held under the same instance id is patched in place (add-up count, log
        /// list, rest count, version) instead of being added a second time.
        /// </summary>
        public void GuildPurchaseOrderCreate(GuildPurchaseOrderInfo order)
        {
            List<GuildPurchaseOrderInfo> orderListInfo = this.GetGuildPurchaseOrderListInfo();
            bool flag = false;
            foreach (GuildPurchaseOrderInfo guildPurchaseOrderInfo in orderListInfo)
            {
                if (guildPurchaseOrderInfo.m_instanceId == order.m_instanceId)
                {
                    flag = true;
                    guildPurchaseOrderInfo.m_addUpCount = order.m_addUpCount;
                    guildPurchaseOrderInfo.m_logList = order.m_logList;
                    guildPurchaseOrderInfo.m_restItemCount = order.m_restItemCount;
                    guildPurchaseOrderInfo.m_version = order.m_version;
                    break;
                }
            }
            if (flag)
                return;
            this.AddGuildPurchaseOrder(order);
        }

        /// <summary>
        /// Each branch uses one argument only: a cancel uses instanceId alone, and an update uses
        /// modifyOrder alone.
        /// </summary>
        public void GuildPurchaseOrderModify(
          bool isCancel,
          ulong instanceId,
          GuildPurchaseOrderInfo modifyOrder)
        {
            if (isCancel)
                this.CancelGuildPurchaseOrder(instanceId);
            else
                this.UpdateGuildPurchaseOrder(modifyOrder);
        }

        public void GuildPurchaseOrderCommitForSale(GuildPurchaseOrderInfo matchInfo)
        {
            // A rest item count of zero means nothing remains on the order, so it is cancelled
            // rather than updated.
            if (matchInfo.m_restItemCount == 0L)
                this.CancelGuildPurchaseOrder(matchInfo.m_instanceId);
            else
                this.UpdateGuildPurchaseOrder(matchInfo);
        }

        /// <summary>
        /// Looked up from the owner on every access, not cached.
        /// </summary>
        protected IGuildDataContainerClient DC
        {
            get
            {
                return this.m_owner.GetGuildDataContainer();
            }
        }
    }
}
