/*
 * Sends a sale of ship store items as a network transaction, pairing an item list with a list of
 * counts to sell, and records the server's integer reply. It hooks the ship store sale
 * acknowledgement, sends both lists when networking starts, and stops once the reply arrives.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;



namespace EllaLio.ProjectX.Runtime.UI
{
    public class ShipStoreItemSaleReqNetTask : NetWorkTransactionTask
    {
        private List<LBShipStoreItemClient> m_itemInfoList;
        /// <summary>
        /// Stored as given; the constructor does not check that its length matches the item list.
        /// </summary>
        private List<int> m_sellItemCountList;

        public ShipStoreItemSaleReqNetTask(List<LBShipStoreItemClient> itemInfoList, List<int> sellItemCountList) :
            base(10f, true, false, false)
        {
            m_itemInfoList = itemInfoList;
            m_sellItemCountList = sellItemCountList;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            // Requires the player context to be a ProjectXPlayerContext; the cast otherwise yields
            // null and the next line throws.
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnShipStoreItemSaleAck += OnShipStoreItemSaleAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnShipStoreItemSaleAck -= OnShipStoreItemSaleAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Both lists go to the send unchanged, and the send's return becomes the start result.
            return playerCtx.SendShipStoreItemSaleReq(m_itemInfoList, m_sellItemCountList);
        }

        private void OnShipStoreItemSaleAck(int result)
        {
            // Set before Stop so code reacting to the stop can already read it.
            Result = result;
            Stop();
        }

        public int Result { get; private set; }
    }
}
