/*
 * Client-side recharge items. Delivery marks first purchases as bought, and a full refresh
 * replaces the data container's items and rebuilds the item list. The item list can be narrowed by
 * a filter on item id.
 */
namespace EllaLio.ProjectX.Common
{
    using EllaLio.ZendaNex.Runtime;

    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using System.Collections.Generic;
    using System;

    public class LogicBlockRechargeItemClient : LogicBlockRechargeItemBase
    {
        public void OnRechargeItemDeliver(int itemId, bool isFirstTimeBuy)
        {
            // Repeat deliveries leave the bought flag unchanged.
            if (isFirstTimeBuy)
            {
                m_dc.SetRechargeItemBought(itemId, true);
            }
        }

        public void OnRechargeItemBuy(RechargeOrderInfo order)
        {
        }

        public void OnRechargeItemBuyCancel(ulong orderInstanceId)
        {
        }

        public void RefreshAllRechargeItems(List<RechargeItemInfo> itemList, int version)
		{
            // Data first, then the rebuild, so the list reads the new items.
            DC.RefreshAllData(itemList, version);
            InitLBRechargeItemList();
		}

        public List<LBRechargeItem> GetRechargeItemList(Func<int, bool> filter)
        {
            var result = new List<LBRechargeItem>();
            var list = GetRechargeItemList();
            foreach (var item in list)
            {
                // A null filter returns every item in base order.
                if (filter == null || filter(item.m_readonlyInfo.m_id))
                {
                    result.Add(item);
                }
            }
            return result;
        }

        private IRechargeItemDataContainerClient DC
        {
			get
			{
                return m_dc as IRechargeItemDataContainerClient;
			}
        }
    }
}
