/*
 * Client-side network glue for the player context, covering tech upgrades, trade lists, NPC shop
 * sales and the user guide. Each Send method builds a protocol message, sends it through
 * m_networkClient and returns only whether sending succeeded. The server's reply arrives later in
 * the matching On handler, which logs it and, on ErrorCodes.OK, applies the data to the logic
 * blocks (m_lbTech, m_lbTrade, m_lbItemStore, m_lbCharacter). The handler then raises the matching
 * C# event with the result code. Trade requests carry cached data versions held in m_lbTrade, and
 * the acks store the new versions there for the next request.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient, IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider, ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {
        #region Tech
        /// <summary>
        /// Returns only the outcome of SendMessage, so true means the message was handed to the
        /// network client, not that the speed-up succeeded; the real outcome comes back through
        /// OnTechUpgradeSpeedUpByRealMoneyAck.
        /// </summary>
        public bool SendTechUpgradeSpeedUpByRealMoneyReq(int techId)
        {
            Debug.Log(string.Format("SendMessage send SendTechUpgradeSpeedUpByRealMoneyReq TechId:{0}", techId));
            var msg = new TechUpgradeSpeedUpByRealMoneyReq();
            msg.TechId = techId;
            var ret = m_networkClient.SendMessage(msg);
            if (!ret)
            {
                UnityEngine.Debug.LogError("SendMessage send TechUpgradeSpeedUpByRealMoneyReq fail");
            }
            return ret;
        }
        /// <summary>
        /// As with the other senders, a false return is logged and passed back to the caller. The
        /// server's answer, including any refunds, is applied in OnTechUpgradeCancelAck.
        /// </summary>
        public bool SendTechUpgradeCancelReq(int techId)
        {
            Debug.Log(string.Format("SendMessage send SendTechUpgradeCancelReq TechId:{0}", techId));
            var msg = new TechUpgradeCancelReq();
            msg.TechId = techId;
            var ret = m_networkClient.SendMessage(msg);
            if (!ret)
            {
                UnityEngine.Debug.LogError("SendMessage send TechUpgradeCancelReq fail");
            }
            return ret;
        }

        /// <summary>
        /// ack.UpgradingTech may be null, so the log shows -1 for its id and level in that case. It
        /// is only converted and handed to m_lbTech when Result is OK.
        /// </summary>
        void OnTechUpgradeStartAck(TechUpgradeStartAck ack)
        {
            Debug.Log(string.Format("OnTechUpgradeStartAck msg.Result == {0} TechId:{1} TechLevel:{2}",
                ack.Result, ack.UpgradingTech == null ? -1 : ack.UpgradingTech.Id, ack.UpgradingTech == null ? -1 : ack.UpgradingTech.Level));
            if (ack.Result != (int)ErrorCodes.OK)
            {
                UnityEngine.Debug.LogError(string.Format("OnTechUpgradeStartAck error : msg.Result == {0}", ack.Result));
            }
            else
            { m_lbTech.TechUpgradeStart(CommonLogicUtil.Convert2TechUpgradeInfo(ack.UpgradingTech)); }

            // The event fires on both success and error, after m_lbTech has been updated, so
            // listeners read fresh state but must check the result code themselves.
            if (EventOnTechUpgradeStartAck != null)
            {
                EventOnTechUpgradeStartAck(ack.Result);
            }
        }
        /// <summary>
        /// On success the tech id, new level and real-money cost reported by the server are handed
        /// to m_lbTech.
        /// </summary>
        void OnTechUpgradeByRealMoneyAck(TechUpgradeByRealMoneyAck ack)
        {
            Debug.Log(string.Format("OnTechUpgradeByRealMoneyAck msg.Result == {0} TechId:{1} TechLevel:{2} RealMoneyCost:{3}",
                ack.Result, ack.TechId, ack.TechLevel, ack.RealMoneyCost));
            if (ack.Result != (int)ErrorCodes.OK)
            {
                UnityEngine.Debug.LogError(string.Format("OnTechUpgradeByRealMoneyAck error : msg.Result == {0}", ack.Result));
            }
            else
            { m_lbTech.TechUpgradeByRealMoney(ack.TechId, ack.TechLevel, ack.RealMoneyCost); }

            if (EventOnTechUpgradeByRealMoneyAck != null)
            {
                EventOnTechUpgradeByRealMoneyAck(ack.Result);
            }
        }
        /// <summary>
        /// An item-based speed-up reports which item and how many were used, plus the upgrading
        /// tech's new state. All three go to m_lbTech together, so the item spend and the timer
        /// change are applied as one call.
        /// </summary>
        void OnTechUpgradeSpeedUpAck(TechUpgradeSpeedUpAck ack)
        {
            Debug.Log(string.Format("OnTechUpgradeSpeedUpAck msg.Result == {0} UseItemId:{1} UseItemCount:{2}",
                ack.Result, ack.UseItemId, ack.UseItemCount));
            if (ack.Result != (int)ErrorCodes.OK)
            {
                UnityEngine.Debug.LogError(string.Format("OnTechUpgradeSpeedUpAck error : msg.Result == {0}", ack.Result));
            }
            else
            { m_lbTech.TechUpgradeSpeedUp(ack.UseItemId, ack.UseItemCount, CommonLogicUtil.Convert2TechUpgradeInfo(ack.UpgradingTech)); }

            if (EventOnTechUpgradeSpeedUpAck != null)
            {
                EventOnTechUpgradeSpeedUpAck(ack.Result);
            }
        }
        /// <summary>
        /// Same pattern as the item speed-up, but with a real-money cost instead of an item id and
        /// count.
        /// </summary>
        void OnTechUpgradeSpeedUpByRealMoneyAck(TechUpgradeSpeedUpByRealMoneyAck ack)
        {
            Debug.Log(string.Format("OnTechUpgradeSpeedUpByRealMoneyAck msg.Result == {0} TechId:{1} RealMoneyCost:{2}",
                ack.Result, ack.TechId, ack.RealMoneyCost));
            if (ack.Result != (int)ErrorCodes.OK)
            {
                UnityEngine.Debug.LogError(string.Format("OnTechUpgradeSpeedUpByRealMoneyAck error : msg.Result == {0}", ack.Result));
            }
            else
            { m_lbTech.TechUpgradeSpeedUpByRealMoney(ack.TechId, ack.RealMoneyCost); }

            if (EventOnTechUpgradeSpeedUpByRealMoneyAck != null)
            {
                EventOnTechUpgradeSpeedUpByRealMoneyAck(ack.Result);
            }
        }
        /// <summary>
        /// A successful cancel first clears the upgrade in m_lbTech, then applies the item and
        /// currency changes the server sent with the ack.
        /// </summary>
        void OnTechUpgradeCancelAck(TechUpgradeCancelAck ack)
        {
            Debug.Log(string.Format("OnTechUpgradeCancelAck msg.Result == {0} TechId:{1}",
                ack.Result, ack.TechId));
            if (ack.Result != (int)ErrorCodes.OK)
            {
                UnityEngine.Debug.LogError(string.Format("OnTechUpgradeCancelAck error : msg.Result == {0}", ack.Result));
            }
            else
            { 
                m_lbTech.TechUpgradeCancel(ack.TechId);

                // Each item entry is converted and applied with the Default update reason. An
                // empty list leaves the item store untouched.
                foreach (var itemUpdateInfo in ack.UpdateItemList)
                {
                    m_lbItemStore.UpdateItemByStoreItemInfo(CommonLogicUtil.Convert2StoreItemUpdateInfo(itemUpdateInfo), LogicBlockItemStoreClient.ItemUpdateReason.Default);                    
                }
                // Currency entries are applied one at a time through m_lbCharacter after the
                // items, before the event fires.
                foreach (var currencyUpdateInfo in ack.CurrencyUpdateList)
                {
                    m_lbCharacter.OnUpdateCurrencyInfo(CommonLogicUtil.Convert2CurrencyUpdateInfo(currencyUpdateInfo));
                }                
            }

            if (EventOnTechUpgradeCancelAck != null)
            {
                EventOnTechUpgradeCancelAck(ack.Result);
            }
        }
        /// <summary>
        /// A notification carries no Result, so the level change is applied to m_lbTech
        /// unconditionally. NotifyByTime is not passed to m_lbTech; it only reaches listeners of
        /// EventOnTechUpgradeNtf.
        /// </summary>
        void OnTechUpgradeNtf(TechUpgradeNtf ntf)
        {
            Debug.Log(string.Format("OnTechUpgradeNtf msg.TechId == {0} TechLevel:{1}",
               ntf.TechId, ntf.TechLevel));
          
            m_lbTech.TechUpgradeNtf(ntf.TechId, ntf.TechLevel);

            if (null != EventOnTechUpgradeNtf)
            {
                EventOnTechUpgradeNtf(ntf.TechId, ntf.TechLevel, ntf.NotifyByTime);
            }
        }

        /// <summary>
        /// Each ack event passes the raw Result as an int; compare it with (int)ErrorCodes.OK to
        /// tell success from failure.
        /// </summary>
        public event Action<int > EventOnTechUpgradeStartAck;
        public event Action<int> EventOnTechUpgradeByRealMoneyAck;
        public event Action<int> EventOnTechUpgradeSpeedUpAck;
        public event Action<int> EventOnTechUpgradeSpeedUpByRealMoneyAck;
        public event Action<int> EventOnTechUpgradeCancelAck;
        /// <summary>
        /// Arguments are tech id, tech level and the notification's NotifyByTime flag.
        /// </summary>
        public event Action<int, int, bool> EventOnTechUpgradeNtf;
        #endregion

        /// <summary>
        /// tradeItemId defaults to 0 and is sent as is. For legal trades it also picks which cached
        /// item list decides the version sent.
        /// </summary>
        public bool SendTradeListInfoReq(bool isLegal, int tradeItemId = 0)
        {
            Debug.Log(string.Format("SendMessage send SendTradeListInfoReq IsLegal:{0}, tradeItemId:{1}", isLegal, tradeItemId));
            var msg = new TradeListInfoReq() { IsLegal = isLegal, TradeItemId = tradeItemId };

            // 这里通过是否合法交易类型来进行版本号的设置
            if (isLegal)
            {
                var tradeItemInfos = m_lbTrade.GetTradeLegalListItemInfosByItemId(tradeItemId);

                // Example: if nothing is cached for item 5, the request carries DataVersion 0
                // instead of the shared legal list version. A cached version number is then never
                // reported for an item whose entries are absent or empty.
                if (null == tradeItemInfos|| tradeItemInfos.Count == 0)
                {
                    msg.DataVersion = 0;
                }
                else
                {
                    msg.DataVersion = m_lbTrade.GetTradeLegalListVersion();
                }                
            }
            else
            {
                // The illegal list has a single version, so tradeItemId plays no part in choosing
                // it.
                msg.DataVersion = m_lbTrade.GetTradeIllegalListVersion();
            }

            var ret = m_networkClient.SendMessage(msg);
            if (!ret)
            {
                UnityEngine.Debug.LogError("SendMessage send SendTradeListInfoReq fail");
                return false;
            }
            return true;
        }

        public bool SendTradeNpcShopInfoReq()
        {
            Debug.Log(string.Format("SendMessage send SendTradeNpcShopInfoReq"));
            // Both the cached shop version and m_lbTrade.CurrNpcDNId are read here, so the current
            // NPC must be set in m_lbTrade before calling.
            var msg = new TradeNpcShopInfoReq()
            {
                DataVersion = m_lbTrade.GetCurrTradeNpcShopVersion(),
                TradeNpcDNId = CommonLogicUtil.Convert2ProNpcDNId(m_lbTrade.CurrNpcDNId)
            };

              var ret = m_networkClient.SendMessage(msg);
            if (!ret)
            {
                UnityEngine.Debug.LogError("SendMessage send SendTradeNpcShopInfoReq fail");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each pair is an item id (Key) and a long amount (Value), copied one-to-one and in order
        /// into protocol entries. An empty list still sends a request with no entries.
        /// </summary>
        public bool SendTradeNpcShopSaleItemsReq(List<KeyValuePair<int,long>> saleItemInfos)
        {
            Debug.Log(string.Format("SendMessage send SendTradeNpcShopSaleItemsReq"));

            var protocolSaleInfos = new List<ProIdValueInfo>();
            foreach(var pair in saleItemInfos)
            {
                protocolSaleInfos.Add(new ProIdValueInfo()
                {
                    Id = pair.Key,
                    Value = pair.Value,

                });
            }

            // The shop version sent here is checked against the server's.
            // OnTradeNpcShopSaleItemsAck handles a mismatch by storing the fresh shop list that
            // comes back.
            var msg = new TradeNpcShopSaleItemsReq()
            {
                DataVersion = m_lbTrade.GetCurrTradeNpcShopVersion(),
                TradeNpcDNId = CommonLogicUtil.Convert2ProNpcDNId(m_lbTrade.CurrNpcDNId),
            };

            // 需根据是否在船上区分存仓库还是船仓库
            if (m_lbCharacter.IsStayWithMotherShip())
            {
                // All entries go into exactly one of the two lists; a single sale is never split
                // between the two stores.
                msg.StoreTradeItemInfos.AddRange(protocolSaleInfos);
            }
            else
            {
                msg.ShipStoreTradeItemInfos.AddRange(protocolSaleInfos);
            }

            var ret = m_networkClient.SendMessage(msg);
            if (!ret)
            {
                UnityEngine.Debug.LogError("SendMessage SendTradeNpcShopSaleItemsReq fail");
                return false;
            }
            return true;
        }

        /// <summary>
        /// NextRefreshTime is built with DateTime(long), which treats the value as ticks.
        /// </summary>
        public void OnTradeListInfoAck(TradeListInfoAck ack)
        {
            Debug.Log(string.Format("OnTradeListInfoAck msg.Result == {0}, msg.IsLegal == {1}, msg.DataVersion == {2}",
                ack.Result, ack.IsLegal, ack.DataVersion));
            if (ack.Result != (int)ErrorCodes.OK)
            {
                UnityEngine.Debug.LogError(string.Format("OnTradeListInfoAck error : msg.Result == {0}", ack.Result));
            }
            else
            {
                var tradeItemInfos = new List<TradeListItemInfo>();
                foreach (var item in ack.TradeListItemInfos)
                {
                    // Every protocol entry is converted before storing, so the logic block only
                    // ever holds TradeListItemInfo objects.
                    tradeItemInfos.Add(CommonLogicUtil.Convert2TradeListItemInfo(item));
                }
                if (ack.IsLegal)
                {
                    // Legal results are stored per ack.TradeItemId together with the new version.
                    // This is the per-item cache that SendTradeListInfoReq checks to decide
                    // whether to send version 0.
                    m_lbTrade.TradeLegalListItemInfosDictUpdate(ack.DataVersion, ack.TradeItemId, tradeItemInfos, new DateTime(ack.NextRefreshTime));
                }
                else
                {
                    // Illegal results replace the single illegal list along with its version and
                    // refresh time.
                    m_lbTrade.TradeIllegalListItemInfosUpdate(ack.DataVersion, tradeItemInfos, new DateTime(ack.NextRefreshTime));
                }                
            }

            if (EventOnTradeListInfoAck != null)
            {
                EventOnTradeListInfoAck(ack.Result);
            }
        }

        public void OnTradeNpcShopInfoAck(TradeNpcShopInfoAck ack)
        {
            Debug.Log(string.Format("OnTradeNpcShopInfoAck msg.Result == {0}, msg.DataVersion == {1}",
                ack.Result, ack.DataVersion));
            if (ack.Result != (int)ErrorCodes.OK)
            {
                UnityEngine.Debug.LogError(string.Format("OnTradeNpcShopInfoAck error : msg.Result == {0}", ack.Result));
            }
            else
            {
                var tradeNpcShopItemInfos = new List<TradeNpcShopItemInfo>();
                foreach (var item in ack.TradeNpcShopItemInfos)
                {
                    tradeNpcShopItemInfos.Add(CommonLogicUtil.Convert2TradeNpcShopItemInfo(item));
                }

                // The shop list, its version and its next refresh time are replaced together, so
                // later requests send this version.
                m_lbTrade.TradeNpcShopItemInfosUpdate(ack.DataVersion, tradeNpcShopItemInfos,new DateTime(ack.NextRefreshTime));
            }

            if (EventOnTradeNpcShopInfoAck != null)
            {
                EventOnTradeNpcShopInfoAck(ack.Result);
            }
        }

        /// <summary>
        /// Only on success are store and currency changes applied. On other errors nothing local
        /// changes, except the version-mismatch case below.
        /// </summary>
        public void OnTradeNpcShopSaleItemsAck(TradeNpcShopSaleItemsAck ack)
        {
            Debug.Log(string.Format("OnTradeNpcShopSaleItemsAck msg.Result == {0}",
                ack.Result));
            if (ack.Result != (int)ErrorCodes.OK)
            {
                UnityEngine.Debug.LogError(string.Format("OnTradeNpcShopSaleItemsAck error : msg.Result == {0}", ack.Result));

                // 没有获取到当前版本数据，需强制更新列表
                if (ack.Result == (int)ErrorCodes.ErrorTradeNpcShopDataVerNotMatch)
                {
                    // On a version mismatch the ack also carries the current shop list and
                    // version. Storing them means a retried sale sends the new version.
                    var tradeNpcShopItemInfos = new List<TradeNpcShopItemInfo>();
                    foreach (var item in ack.TradeNpcShopItemInfos)
                    {
                        tradeNpcShopItemInfos.Add(CommonLogicUtil.Convert2TradeNpcShopItemInfo(item));
                    }

                    m_lbTrade.TradeNpcShopItemInfosUpdate(ack.DataVersion, tradeNpcShopItemInfos, new DateTime(ack.NextRefreshTime));
         
                }
            }
            else
            {
                // shipStore is null when there is no current ship or its store is not a
                // LogicBlockShipCompItemStoreClient; ship item updates are then skipped without
                // any log.
                var ship = m_lbCharacter.GetCurrShip();
                var shipStore = ship == null ? null : ship.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient;

                if (null != shipStore)
                {
                    foreach (var itemUpdateInfo in ack.ShipStoreItemUpdateInfos)
                    {
                        shipStore.UpdateItemByStoreItemInfo(CommonLogicUtil.Convert2ShipStoreItemUpdateInfo(itemUpdateInfo));
                    }
                }

                // The personal store is fetched through GetLBItemStore and cast. If the cast
                // fails, StoreItemUpdateInfos are dropped in the same silent way.
                var store = GetLBItemStore() as LogicBlockItemStoreClient;

                if (null != store)
                {
                    foreach (var itemUpdateInfo in ack.StoreItemUpdateInfos)
                    {
                        store.UpdateItemByStoreItemInfo(CommonLogicUtil.Convert2StoreItemUpdateInfo(itemUpdateInfo), LogicBlockItemStoreClient.ItemUpdateReason.Default);
                    }
                }
                

                // Currency changes, such as money from the sale, are applied even if one or both
                // stores were skipped above.
                foreach (var currencyInfo in ack.CurrencyUpdateInfo)
                {
                    m_lbCharacter.OnUpdateCurrencyInfo(CommonLogicUtil.Convert2CurrencyUpdateInfo(currencyInfo));
                }
            }

            if (EventOnTradeNpcShopSaleItemsAck != null)
            {
                EventOnTradeNpcShopSaleItemsAck(ack.Result);
            }
        }

        public event Action<int> EventOnTradeListInfoAck;
        public event Action<int> EventOnTradeNpcShopInfoAck;
        public event Action<int> EventOnTradeNpcShopSaleItemsAck;

        /// <summary>
        /// Gives callers the trade logic block so they can read the lists and versions cached by
        /// the handlers above.
        /// </summary>
        public LogicBlockTradeBase GetLBTrade()
        {
            return m_lbTrade;
        }

        /// <summary>
        /// Sends the group id and step id as given, with no local check; the return value again
        /// reflects only whether sending succeeded.
        /// </summary>
        public bool SendUserGuideSaveGroup4CompletedReq(int groupId, int stepId)
        {
            Debug.Log(string.Format("SendUserGuideSaveGroup4CompletedReq GroupId:{0} StepId:{1}", groupId, stepId));
            var msg = new UserGuideSaveGroup4CompletedReq();
            msg.GroupId = groupId;
            msg.StepId = stepId;
            var ret = m_networkClient.SendMessage(msg);
            if (!ret)
            {
                UnityEngine.Debug.LogError("SendMessage send SendUserGuideSaveGroup4CompletedReq fail");
            }

            return ret;
        }

        /// <summary>
        /// Only the step id is sent, and nothing in the local user-guide data is changed here.
        /// </summary>
        public bool SendUserGuideStepCompletedNtf(int stepId)
        {
            Debug.Log(string.Format("SendUserGuideStepCompletedNtf StepId:{0}", stepId));

            var msg = new UserGuideStepCompletedNtf();
            msg.StepId = stepId;
            var ret = m_networkClient.SendMessage(msg);
            if (!ret)
            {
                UnityEngine.Debug.LogError("SendMessage send SendUserGuideStepCompletedNtf fail");
            }

            return ret;
        }

        /// <summary>
        /// The message version is only logged. The whole message is passed to
        /// m_dsUserGuideStepInfo, which initialises its step data from it.
        /// </summary>
        void OnDSUserGuideStepInfoNtf(DSUserGuideStepInfoNtf msg)
        {
            Debug.Log(string.Format("OnDSUserGuideStepInfoNtf version {0}",
                 msg.Version));

            m_dsUserGuideStepInfo.InitDataSectionUserGuideSteptInfo(msg);
        }
    }
}
