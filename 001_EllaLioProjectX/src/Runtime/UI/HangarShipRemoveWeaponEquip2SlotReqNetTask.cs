/*
 * Sends a request to remove a weapon equipment from a ship slot and waits for the server's reply.
 * The slot is given by hangar index, slot group type and slot group index, together with an item
 * count. The reply handler stores the result code and whether the item store changed, then stops
 * the task. Callers then read AckResult and m_isItemStoreContextChanged.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.Timeline;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class HangarShipRemoveWeaponEquip2SlotReqNetTask : NetWorkTransactionTask
    {
        int m_hangarIndex;
	    int m_slotGroupType;
        int m_slotGroupIndex;
	    int m_updateItemCount;

        int m_ackResult = -1;
	    /// <summary>
	    /// Public flag copied from the ack; it stays false until a reply is handled.
	    /// </summary>
	    public bool m_isItemStoreContextChanged = false;

        public HangarShipRemoveWeaponEquip2SlotReqNetTask(int hangarIndex,int slotGroupType,int slotGroupIndex, int updateItemCount)
            : base(10.0f, true)
        {
            m_hangarIndex = hangarIndex;
		    m_slotGroupType = slotGroupType;
            m_slotGroupIndex = slotGroupIndex;
		    m_updateItemCount = updateItemCount;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // UnregisterNetworkEvent removes this same handler, so once the task unregisters,
            // later acks of this event no longer reach it.
            playerCtx.EventOnHangarShipRemoveWeaponEquip2SlotAck += OnHangarShipRemoveWeaponEquip2SlotAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnHangarShipRemoveWeaponEquip2SlotAck -= OnHangarShipRemoveWeaponEquip2SlotAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendHangarShipRemoveWeaponEquip2SlotReq(m_hangarIndex,m_slotGroupType, m_slotGroupIndex, m_updateItemCount);
        }

        /// <summary>
        /// No matching check is made here, unlike the slot-filtered ammo task: the first ack of
        /// this event raised while subscribed is accepted, whichever slot it concerns.
        /// </summary>
        protected void OnHangarShipRemoveWeaponEquip2SlotAck(int result, bool isItemStoreContextChanged)
        {
            m_ackResult = result;
		    m_isItemStoreContextChanged = isItemStoreContextChanged;
            Stop();
        }

        public int AckResult
        {
            get
            {
                return m_ackResult;
            }
            set
            {
                m_ackResult = value;
            }
        }
    }
}
