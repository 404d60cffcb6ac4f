/*
 * Sends a request to reload ammo into a hangar ship slot group from an item in the store, then
 * waits for the ack. RegisterNetworkEvent attaches the ack handler and StartNetWorking sends the
 * three indices. The handler stores the result code and the added ammo count, then stops the task.
 * AckResult and m_ammoAddCount are read after the task has ended.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class HangarShipReloadAmmoReqNetTask : NetWorkTransactionTask
    {
        public int AckResult
        {
            get
            {
                // Reads the backing field, which starts at -1. A -1 here means no ack has been
                // handled yet.
                return this.m_ackResulst;
            }
            private set
            {
            }
        }

        private int m_ackResulst = -1;
        private readonly int m_hangarIndex;
        private readonly int m_slotGroupIndex;
        private readonly int m_srcItemIndex;

        /// <summary>
        /// Number of ammo the ack reports as added. It stays 0 until the ack handler runs.
        /// </summary>
        public int m_ammoAddCount;

        public HangarShipReloadAmmoReqNetTask(int hangarIndex, int slotGroupIndex, int srcItemIndex)
            : base(10f, true, false, false)
        {
            this.m_hangarIndex = hangarIndex;
            this.m_slotGroupIndex = slotGroupIndex;
            this.m_srcItemIndex = srcItemIndex;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Attached after base registration. UnregisterNetworkEvent removes an equal delegate,
            // so the handler leaves the player context event with the task.
            playerContext.EventOnHangarShipReloadAmmoAck += new Action<int, int>(this.HangarShipReloadAmmoAck);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.EventOnHangarShipReloadAmmoAck -= new Action<int, int>(this.HangarShipReloadAmmoAck);
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerContext.SendHangarShipReloadAmmoReq(this.m_hangarIndex, this.m_slotGroupIndex, this.m_srcItemIndex);
        }

        protected void HangarShipReloadAmmoAck(int result, int ammoAddCount)
        {
            // Fills both results before Stop, so they are set by the time the task ends.
            this.m_ackResulst = result;
            this.m_ammoAddCount = ammoAddCount;
            this.Stop();
        }
    }
}
