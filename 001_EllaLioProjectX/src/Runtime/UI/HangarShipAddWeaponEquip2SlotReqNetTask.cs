/*
 * Sends a request to move an item from the item store into a weapon equip slot group of a hangar
 * ship, then waits for the ack. The base task calls the register, send and unregister hooks. The
 * ack handler stores the result code and the store-changed flag, then stops the task. Callers read
 * both public fields after the task ends.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class HangarShipAddWeaponEquip2SlotReqNetTask : NetWorkTransactionTask
    {
        private readonly int m_hangarIndex;
        private readonly int m_slotGroupType;
        private readonly int m_slotGroupIndex;
        private readonly int m_srcItemStoreIndex;

        /// <summary>
        /// Null until an ack arrives, so it tells "no reply yet" apart from any result code.
        /// </summary>
        public int? m_ackResult;
        /// <summary>
        /// Reports whether the ack said the item store changed. It stays false if no ack arrives.
        /// </summary>
        public bool m_isItemStoreContextChanged;
        
        public HangarShipAddWeaponEquip2SlotReqNetTask(int hangarIndex, int slotGroupType, int slotGroupIndex, int srcItemIndex)
            : base(10f, true, false, false)
        {
            this.m_hangarIndex = hangarIndex;
            this.m_slotGroupType = slotGroupType;
            this.m_slotGroupIndex = slotGroupIndex;
            this.m_srcItemStoreIndex = srcItemIndex;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.EventOnHangarShipAddWeaponEquip2SlotAck += new Action<int, bool>(OnHangarShipAddWeaponEquip2SlotAck);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Removing a new Action built from the same method works because delegate equality
            // compares target and method.
            playerContext.EventOnHangarShipAddWeaponEquip2SlotAck -= new Action<int, bool>(OnHangarShipAddWeaponEquip2SlotAck);
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The four stored values are sent in constructor order: hangar, slot group type, slot
            // group index, source item store index.
            return playerContext.SendHangarShipAddWeaponEquip2SlotReq(this.m_hangarIndex, this.m_slotGroupType, this.m_slotGroupIndex, this.m_srcItemStoreIndex);
        }

        protected void OnHangarShipAddWeaponEquip2SlotAck(int result, bool isItemStoreContextChanged)
        {
            this.m_ackResult = result;
            this.m_isItemStoreContextChanged = isItemStoreContextChanged;
            this.Stop();
        }
    }
}
