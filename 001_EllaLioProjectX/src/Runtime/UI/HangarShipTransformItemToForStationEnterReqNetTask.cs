/*
 * Sends a request for the hangar ship at a given index and waits for an ack that carries a result
 * code and an item count. The task subscribes its handler on the ProjectX player context, sends
 * the request with the stored index, and the handler records both values and stops the task;
 * unsubscribing undoes the registration.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class HangarShipTransformItemToForStationEnterReqNetTask : NetWorkTransactionTask
    {
        readonly int m_hangarShipIndex;
        /// <summary>
        /// -1 until the ack handler runs; the public setter also lets other code overwrite it.
        /// </summary>
        int m_ackResult = -1;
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

        /// <summary>
        /// Zero until an ack arrives; only the ack handler writes it, so outside code can only read
        /// it.
        /// </summary>
        int m_unloadItemCount;
        public int UnloadItemCount
        {
            get
            {
                return m_unloadItemCount;
            }
        }

        public HangarShipTransformItemToForStationEnterReqNetTask(
            int hangarShipIndex)
            : base(10.0f, true, false, false)
        {
            this.m_hangarShipIndex = hangarShipIndex;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            projectXPlayerContext.EventOnHangarShipTransformItemToForStationEnterAck += OnHangarShipTransformItemToForStationEnterAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            projectXPlayerContext.EventOnHangarShipTransformItemToForStationEnterAck -= OnHangarShipTransformItemToForStationEnterAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            return projectXPlayerContext.SendHangarShipTransformItemToForStationEnterReq(m_hangarShipIndex);
        }

        /// <summary>
        /// The result goes through the AckResult setter and the count straight into the field, both
        /// before Stop, so readers see them once the task ends.
        /// </summary>
        private void OnHangarShipTransformItemToForStationEnterAck(int result, int count)
        {
            AckResult = result;
            m_unloadItemCount = count;

            Stop();
        }
    }
}
