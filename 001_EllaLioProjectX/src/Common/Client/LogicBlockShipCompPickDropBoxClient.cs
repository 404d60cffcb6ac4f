/*
 * Client-side handling of synced drop-box pick events for a ship. Pick start records the box's
 * object id and raises a start event. Pick end clears the id and raises an end event with the
 * picked items. The self-player subclass first moves each item from the box into the ship's item
 * store.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockShipCompPickDropBoxClient : LogicBlockShipCompPickDropBoxBase
    {
        public LogicBlockShipCompPickDropBoxClient() : base()
        {
        }

        public void OnSyncEventPickDropBoxStart(ILBSpaceDropBox dropBox, uint time)
        {
            m_currPickingDropBoxObjId = dropBox.GetObjId();

            if (EventOnPickDropBoxStart != null)
            {
                // Time is divided by 1000, so 2500 reaches handlers as 2.5f.
                EventOnPickDropBoxStart(dropBox, time / 1000.0f);
            }
        }

        public virtual void OnSyncEventPickDropBoxEnd(List<ShipStoreItemInfo> items)
        {
            // The id is saved and then reset before handlers run, so they already see no pick in
            // progress while the lookup still uses the saved id.
            uint currPicingDropBoxObjId = m_currPickingDropBoxObjId;
            m_currPickingDropBoxObjId = 0;

            if (EventOnPickDropBoxEnd != null)
            {
                ILBSpaceDropBox lbDropBox = m_ownerShip.GetSpaceCtx().GetSpaceDropBoxById(currPicingDropBoxObjId);
                EventOnPickDropBoxEnd(lbDropBox, items);
            }
        }

        public ILBSpaceDropBox GetLBSpaceDropBoxByObjId(uint objId)
        {
            // Only ids held in m_dropBoxObjIdList are resolved; any other id yields null without
            // asking the space context.
            foreach(uint v in m_dropBoxObjIdList)
            {
                if(v == objId)
                {
                    return m_ownerShip.GetSpaceCtx().GetSpaceDropBoxById(v);
                }
            }

            return null;
        }

        public event Action<ILBSpaceDropBox, float> EventOnPickDropBoxStart;
        public event Action<ILBSpaceDropBox, List<ShipStoreItemInfo>> EventOnPickDropBoxEnd;
    }

    public class LogicBlockShipCompPickDropBoxClient4SelfPlayer : LogicBlockShipCompPickDropBoxClient
    {
        public LogicBlockShipCompPickDropBoxClient4SelfPlayer() : base()
        {
        }

        public override void OnSyncEventPickDropBoxEnd(List<ShipStoreItemInfo> items)
        {
            LogicBlockShipCompItemStoreClient itemStore = m_ownerShip.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient;
            string gameUserId = m_ownerShip.GetLBPlayerInfo().GetPlayerGameUserId();
            // This lookup must run before the base call, which resets m_currPickingDropBoxObjId.
            // If the box is gone, the id is cleared, no items are stored and no end event is
            // raised.
            ILBSpaceDropBox dropBox = m_ownerShip.GetSpaceCtx().GetSpaceDropBoxById(m_currPickingDropBoxObjId);
            if(dropBox == null)
            {
                m_currPickingDropBoxObjId = 0;
                return;
            }

            foreach (var item in items)
            {
                LBShipStoreItemClient storeItem = null;
                dropBox.GetLBDropBox().PickItem(item.m_itemInfo.m_type, item.m_itemInfo.m_configId, item.m_itemInfo.m_count, item.m_itemInfo.m_isBind
                    , gameUserId);
                itemStore.AddItemAutoOverlay(item.m_itemInfo.m_type, item.m_itemInfo.m_configId, item.m_itemInfo.m_count, item.m_storeIndex
                    , item.m_itemInfo.m_isBind, item.m_itemInfo.m_instanceId, out storeItem);


            }
            base.OnSyncEventPickDropBoxEnd(items);
        }
    }
}
