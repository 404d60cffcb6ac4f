/*
 * Sends a request to rename the ship in one slot of a guild flagship hangar, then waits for the
 * server's acknowledgement. The constructor stores the hangar instance id, slot index and new
 * name, with a base timeout of 10. RegisterNetworkEvent subscribes to the rename acknowledgement
 * event on the player context, and StartNetWorking sends all three values. The handler records the
 * result code and stops the task, and UnregisterNetworkEvent removes the subscription.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildFlagShipRenameReqNetTask : NetWorkTransactionTask
    {
        private ulong m_shipHangarInstanseId;
        private int m_shipSlotIndex;
        private string m_name;
        private int m_result;

        public GuildFlagShipRenameReqNetTask(
            ulong shipHangarInstanseId,
            int shipSlotIndex,
            string name)
            : base(netWorkingTimeOut: 10)
        {
            // int.MinValue stands for no acknowledgement received; only the ack handler or the
            // Result setter changes it.
            m_result = int.MinValue;
            m_shipHangarInstanseId = shipHangarInstanseId;
            m_shipSlotIndex = shipSlotIndex;
            m_name = name;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            // The handler is attached here and removed in UnregisterNetworkEvent, so an
            // acknowledgement only reaches this task while it is registered.
            playerCtx.EventOnGuildFlagShipRenameAck += OnGuildFlagShipRenameAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            playerCtx.EventOnGuildFlagShipRenameAck -= OnGuildFlagShipRenameAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            // The name is sent exactly as given to the constructor. The send call's return value
            // becomes StartNetWorking's result.
            return playerCtx.SendGuildFlagShipRenameReq(
                m_shipHangarInstanseId,
                m_shipSlotIndex,
                m_name);
        }

        private void OnGuildFlagShipRenameAck(int result)
        {
            m_result = result;
            // The result code is stored before Stop, so it can be read once the task has finished.
            Stop();
        }

        public int Result
        {
            get
            {
                return m_result;
            }
            set
            {
                m_result = value;
            }
        }
    }
}
