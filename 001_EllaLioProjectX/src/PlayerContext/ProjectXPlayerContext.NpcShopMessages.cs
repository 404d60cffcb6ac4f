using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// Buying at an NPC shop and the daily reset of the shop's sale limits.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        public event Action<int> EventOnNpcShopBuyItemAck;

        /// <summary>
        /// Each entry names a shop item (Id) and how many to buy (Value).
        /// </summary>
        public bool SendNpcShopBuyItemReq(List<ProIdValueInfo> itemInfoList)
        {
            Debug.Log(string.Format("SendMessage SendNpcShopBuyItemReq count: {0}", itemInfoList.Count));
            var req = new NpcShopBuyItemReq();
            req.ItemList.AddRange(itemInfoList);
            return SendRequest(req, "SendNpcShopBuyItemReq");
        }

        /// <summary>
        /// On success the bought counts go to the shop's sale limits, then the items and the
        /// currency the server changed are applied, before listeners are told.
        /// </summary>
        public void OnNpcShopBuyItemAck(NpcShopBuyItemAck ack)
        {
            Debug.Log(string.Format("OnNpcShopBuyItemAck result {0}", ack.Result));
            if (ack.Result == 0)
            {
                var shopItemList = new List<KeyValuePair<int, int>>();
                foreach (ProIdValueInfo item in ack.ItemList)
                {
                    shopItemList.Add(new KeyValuePair<int, int>(item.Id, (int)item.Value));
                }
                int errCode;
                m_lbNpcShop.NpcShopBuyItem(shopItemList, out errCode);
                foreach (ProStoreItemUpdateInfo itemUpdate in ack.ItemUpdateList)
                {
                    m_lbItemStore.UpdateItemByStoreItemInfo(CommonLogicUtil.Convert2StoreItemUpdateInfo(itemUpdate), LogicBlockItemStoreClient.ItemUpdateReason.GetNewItem);
                }
                foreach (ProCurrencyUpdateInfo currencyUpdate in ack.CurrencyUpdateList)
                {
                    m_lbCharacter.OnUpdateCurrencyInfo(CommonLogicUtil.Convert2CurrencyUpdateInfo(currencyUpdate));
                }
            }
            EventOnNpcShopBuyItemAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// A new day: the shops' daily sale counts start again.
        /// </summary>
        public void OnNpcShopDailyRefreshNtf(NpcShopDailyRefreshNtf ntf)
        {
            Debug.Log("OnNpcShopDailyRefreshNtf");
            m_lbNpcShop.ClearSaleCountLimitRecord();
        }
    }
}
