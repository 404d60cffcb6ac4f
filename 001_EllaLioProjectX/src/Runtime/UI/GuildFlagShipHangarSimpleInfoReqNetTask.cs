/*
 * Sends a guild flagship hangar summary request through the player context and waits for the
 * acknowledgement. The acknowledgement's flagship count and hangar slot count are stored on the
 * task, and then the task stops.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildFlagShipHangarSimpleInfoReqNetTask : NetWorkTransactionTask
    {
        public int m_flagShipCount;
        public int m_hangarSlotCount;

        public GuildFlagShipHangarSimpleInfoReqNetTask()
            : base(10f, true, false, false)
        {

        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The handler added here is removed again in UnregisterNetworkEvent, so the task does
            // not stay subscribed to the shared player context.
            ctx.EventOnGuildFlagShipHangarSimpleInfoAck += OnCreateCharactor;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ctx.EventOnGuildFlagShipHangarSimpleInfoAck -= OnCreateCharactor;
        }



        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The task's start result is whatever the send returns; the value from
            // base.StartNetWorking is discarded.
            return ctx.SendGuildFlagShipHangarSimpleInfoReq();
        }

        protected void OnCreateCharactor(int flagShipCount,int hangarSlotCount)
        {
            // Both counts are stored before Stop, so code reading the task after it ends sees the
            // filled values.
            m_flagShipCount = flagShipCount;
            m_hangarSlotCount = hangarSlotCount;


            Stop();
        }
    }
}
