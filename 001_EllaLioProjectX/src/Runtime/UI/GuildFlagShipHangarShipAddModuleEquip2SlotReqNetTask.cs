/*
 * Sends one request to put a module from an item store into an equip slot of a guild flagship
 * hangar ship, and waits for the matching ack. RegisterNetworkEvent attaches the ack handler to
 * the player context, StartNetWorking sends the six stored values, and the ack handler records the
 * reply and stops the task. UnregisterNetworkEvent detaches the same handler. Callers read
 * m_ackResult once the task has ended.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildFlagShipHangarShipAddModuleEquip2SlotReqNetTask : NetWorkTransactionTask
    {
        private readonly ulong m_instanceId;
        private readonly int m_hangarShipIndex;
        private readonly int m_equipSlotIndex;
        private readonly int m_equipItemStoreIndex;

        /// <summary>
        /// Set from the constructor's hangarShipStoreIndex argument. It is sent third, between the
        /// hangar ship index and the equip slot index.
        /// </summary>
        private int m_shipStoreItemIndex;
        private int m_currEquipSlotItemIndex;

        /// <summary>
        /// Stays null until the ack handler runs. A null value therefore means no ack reached this
        /// task. Otherwise it holds the server's result code unchanged.
        /// </summary>
        public int? m_ackResult;
        protected bool m_isItemStoreContextChanged;
        
        public GuildFlagShipHangarShipAddModuleEquip2SlotReqNetTask(ulong instanceId, int hangarShipIndex, int hangarShipStoreIndex, int equipSlotIndex,
            int equipItemStoreIndex, int currEquipItemStoreIndex)
            : base(10f, true, false, false)
        {
            this.m_instanceId = instanceId;
            this.m_hangarShipIndex = hangarShipIndex;
            this.m_equipSlotIndex = equipSlotIndex;
            this.m_equipItemStoreIndex = equipItemStoreIndex;
            this.m_shipStoreItemIndex = hangarShipStoreIndex;
            this.m_currEquipSlotItemIndex = currEquipItemStoreIndex;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The base registration runs first. Unregistering removes the same method, so the
            // handler does not stay attached to the player context after the task.
            playerContext.EventOnGuildFlagShipHangarShipAddModuleEquip2SlotAck += OnGuildHangarShipAddWeaponEquip2SlotAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.EventOnGuildFlagShipHangarShipAddModuleEquip2SlotAck -= OnGuildHangarShipAddWeaponEquip2SlotAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Returns the send call's own result, with the arguments in constructor order.
            return playerContext.SendGuildFlagShipHangarShipAddModuleEquip2SlotReq(
                this.m_instanceId,
                this.m_hangarShipIndex,
                this.m_shipStoreItemIndex,
                this.m_equipSlotIndex, 
                this.m_equipItemStoreIndex, 
                this.m_currEquipSlotItemIndex
            );
        }

        protected void OnGuildHangarShipAddWeaponEquip2SlotAck(int result, bool isItemStoreContextChanged)
        {
            // Both ack values are written before Stop, so they are already in place when the task
            // ends.
            this.m_ackResult = result;
            this.m_isItemStoreContextChanged = isItemStoreContextChanged;
            this.Stop();
        }
    }
}
