/*
 * Sends a request to remove the captain from one ship slot of a guild flagship hangar, then waits
 * for the server's acknowledgement. The constructor stores the hangar instance id and slot index
 * and gives the base task a timeout of 10. RegisterNetworkEvent subscribes to the player context's
 * acknowledgement event and StartNetWorking sends the request. The acknowledgement handler stores
 * the result code and stops the task, and UnregisterNetworkEvent removes the subscription.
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
    public class GuildFlagShipHangarShipCaptainUnregisterReqNetTask : NetWorkTransactionTask
    {
        private ulong m_shipHangarInstanseId;
        private int m_shipSlotIndex;
        private int m_result;

        public GuildFlagShipHangarShipCaptainUnregisterReqNetTask(
            ulong shipHangarInstanseId,
            int shipSlotIndex)
            : base(netWorkingTimeOut: 10)
        {
            // int.MinValue marks that no acknowledgement has been received yet, so Result keeps
            // this value if none arrives before the task ends.
            m_result = int.MinValue;
            m_shipHangarInstanseId = shipHangarInstanseId;
            m_shipSlotIndex = shipSlotIndex;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            // The cast requires the game's player context to be a ProjectXPlayerContext; otherwise
            // it throws. This subscription must be paired with the removal in
            // UnregisterNetworkEvent.
            playerCtx.EventOnGuildFlagShipHangarShipCaptainUnrgisterAck += OnGuildFlagShipHangarShipCaptainUnrgisterAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            playerCtx.EventOnGuildFlagShipHangarShipCaptainUnrgisterAck -= OnGuildFlagShipHangarShipCaptainUnrgisterAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            // The send call's return value becomes the result of StartNetWorking and is passed
            // back to the base task.
            return playerCtx.SendGuildFlagShipHangarShipCaptainUnregisterReq(
                m_shipHangarInstanseId,
                m_shipSlotIndex);
        }

        private void OnGuildFlagShipHangarShipCaptainUnrgisterAck(int result)
        {
            m_result = result;
            // The result is stored before Stop, so the value is already set when the task ends.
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
