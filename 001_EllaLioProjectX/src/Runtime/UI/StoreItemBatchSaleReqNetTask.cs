/*
 * Sends a batch sale of store items as a network transaction and records the server's integer
 * reply. It subscribes to the batch sale acknowledgement, sends the list when networking starts,
 * stops on the acknowledgement, and unsubscribes in UnregisterNetworkEvent.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StoreItemBatchSaleReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Held by reference, so the list's contents at send time are what the request carries.
        /// </summary>
        private List<ProIdValueInfo> m_itemInfoList;


        public StoreItemBatchSaleReqNetTask(List<ProIdValueInfo> itemInfoList) : base(10f, true, false, false)
        {
            m_itemInfoList = itemInfoList;

        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            // Requires the player context to be a ProjectXPlayerContext; the cast otherwise yields
            // null and this line throws.
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnStoreItemBatchSaleAck += OnStoreItemBatchSaleAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnStoreItemBatchSaleAck -= OnStoreItemBatchSaleAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendStoreItemBatchSaleReq(m_itemInfoList);
        }

        private void OnStoreItemBatchSaleAck(int result)
        {
            // Assigned before Stop so code reacting to the stop can already read it.
            Result = result;
            Stop();
        }

        public int Result { get; private set; }
    }
}
