/*
 * Two network transaction tasks for the trade NPC shop: one requests the shop's information, the
 * other sends a sale of items given as integer and long pairs. Each subscribes to its own
 * acknowledgement on the player context when registered, sends its request when networking starts,
 * and on the acknowledgement stores the integer reply in Result and stops. Both need GameManager's
 * player context to be a ProjectXPlayerContext, or the cast yields null and the following call
 * throws.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TradeNpcShopInfoReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// SendTradeNpcShopInfoReq takes no arguments, so this task keeps no input state.
        /// </summary>
        public TradeNpcShopInfoReqNetTask() : base(10f, true, false, false)
        {
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnTradeNpcShopInfoAck += OnTradeNpcShopInfoAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnTradeNpcShopInfoAck -= OnTradeNpcShopInfoAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The send's return value becomes the start result; the base call's return is not
            // used.
            return playerCtx.SendTradeNpcShopInfoReq();
        }

        private void OnTradeNpcShopInfoAck(int result)
        {
            // Stored before Stop so code reacting to the stop can already read the reply.
            Result = result;
            Stop();
        }

        public int Result { get; private set; }
    }

    public class TradeNpcShopSaleItemsReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Held by reference and passed unchanged to the send, so the caller's edits made before
        /// networking starts are included.
        /// </summary>
        private List<KeyValuePair<int, long>> m_itemInfoList;


        public TradeNpcShopSaleItemsReqNetTask(List<KeyValuePair<int, long>> itemInfoList) : base(10f, true, false, false)
        {
            m_itemInfoList = itemInfoList;

        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnTradeNpcShopSaleItemsAck += OnTradeNpcShopSaleItemsAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnTradeNpcShopSaleItemsAck -= OnTradeNpcShopSaleItemsAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendTradeNpcShopSaleItemsReq(m_itemInfoList);
        }

        private void OnTradeNpcShopSaleItemsAck(int result)
        {
            Result = result;
            // Stopping here ends the task on the first acknowledgement it receives.
            Stop();
        }

        public int Result { get; private set; }
    }
}
