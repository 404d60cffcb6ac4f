/*
 * Two request tasks send a ship-unpack request through the player context, one for a hangar slot
 * and one for a guild flagship hangar, and wait for the matching acknowledgement. Each task
 * subscribes its ack handler in RegisterNetworkEvent, sends in StartNetWorking, and removes the
 * handler in UnregisterNetworkEvent. The ack's integer result is stored in Result and the task is
 * stopped, so callers read Result after the task ends.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    [HotFix]
    public class HangarUnpackShipReqNetTask : NetWorkTransactionTask
    {
        private int m_hangarIndex = -1;
        private ulong m_shipPackedItemInsId;
        /// <summary>
        /// Stays int.MinValue until an ack arrives, so a caller can tell a returned result apart
        /// from a task that ended without one.
        /// </summary>
        private int m_result = int.MinValue;

        public HangarUnpackShipReqNetTask(int hangarIndex, ulong shipPackedItemInsId) : base(10f, true, false, false)
        {
            m_hangarIndex = hangarIndex;
            m_shipPackedItemInsId = shipPackedItemInsId;
        }
        
        public int Result
        {
            get => m_result; 
            set => m_result = value;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            pc.EventOnHangarUnpackShipAck += OnHangarUnpackShipAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            pc.EventOnHangarUnpackShipAck -= OnHangarUnpackShipAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Returning the send call's bool passes a failed send straight back to the base task.
            return pc.SendHangarUnpackShipReq(m_hangarIndex, m_shipPackedItemInsId);
        }

        /// <summary>
        /// Result is written before Stop, so anything reacting to the stop already sees the value
        /// from the ack.
        /// </summary>
        private void OnHangarUnpackShipAck(int result)
        {
            Result = result;
            Stop();
        }
    }

    [HotFix]
    public class GuildFlagShipHangarUnpackShipReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Same int.MinValue sentinel as the hangar task: if it is unchanged, no ack was handled.
        /// </summary>
        private int m_result = int.MinValue;
        private ulong m_instanceId;
        private int m_hangarShipIndex;
        private int m_unpackShipItemIndex;

        /// <summary>
        /// storeItemIndex is kept as m_unpackShipItemIndex and sent as the third argument of the
        /// request.
        /// </summary>
        public GuildFlagShipHangarUnpackShipReqNetTask(ulong instanceId, int hangarShipIndex, int storeItemIndex) : base(10f, true, false, false)
        {
            m_instanceId = instanceId;
            m_hangarShipIndex = hangarShipIndex;
            m_unpackShipItemIndex = storeItemIndex;
        }

        public int Result { get => m_result; set => m_result = value; }
        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            pc.EventOnGuildFlagShipHangarUnpackShipAck += OnGuildFlagShipHangarUnpackShipAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Removing the same handler stops later acks from reaching this task once it is
            // unregistered.
            pc.EventOnGuildFlagShipHangarUnpackShipAck -= OnGuildFlagShipHangarUnpackShipAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return pc.SendGuildFlagShipHangarUnpackShipReq(m_instanceId, m_hangarShipIndex, m_unpackShipItemIndex);
        }

        private void OnGuildFlagShipHangarUnpackShipAck(int result)
        {
            Result = result;
            Stop();
        }
    }
}
