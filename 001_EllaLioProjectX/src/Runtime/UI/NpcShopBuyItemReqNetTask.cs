/*
 * Sends a purchase request for a list of NPC shop items as a network transaction and records the
 * server's integer reply. The task subscribes to the player context's buy acknowledgement, sends
 * the request when networking starts, and stops itself when the acknowledgement arrives, leaving
 * the reply in Result.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;


namespace EllaLio.ProjectX.Runtime.UI
{
    public class NpcShopBuyItemReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Held by reference and sent as is, so edits the caller makes before the send are
        /// included.
        /// </summary>
        private List<ProIdValueInfo> m_itemInfoList;


        public NpcShopBuyItemReqNetTask(List<ProIdValueInfo> itemInfoList) : base(10f, true, false, false)
        {
            m_itemInfoList = itemInfoList;

        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            // Requires the game's player context to be a ProjectXPlayerContext; otherwise the cast
            // gives null and the next line throws.
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnNpcShopBuyItemAck += OnNpcShopBuyItemAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnNpcShopBuyItemAck -= OnNpcShopBuyItemAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The start result is this send call's return value; the base call's return is not
            // used.
            return playerCtx.SendNpcShopBuyItemReq(m_itemInfoList);
        }

        private void OnNpcShopBuyItemAck(int result)
        {
            // Stored before Stop so code reacting to the stop can already read the reply.
            Result = result;
            Stop();
        }

        public int Result { get; private set; }
    }
}
