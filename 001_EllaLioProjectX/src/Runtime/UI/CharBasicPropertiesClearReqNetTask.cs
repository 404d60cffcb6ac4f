/*
 * Runs one request and acknowledgement round trip that asks the player context to clear the
 * character's basic properties. RegisterNetworkEvent subscribes to the context's clear-ack event,
 * and UnregisterNetworkEvent detaches the same handler. StartNetWorking sends the request and
 * returns whether sending succeeded. The ack handler stores the server result in m_result and
 * stops the task.
 */
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;


namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharBasicPropertiesClearReqNetTask : NetWorkTransactionTask
    {
        public int m_result;
        public CharBasicPropertiesClearReqNetTask() : base(10f, true, false, false)
        {

        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.EventOnCharBasicPropertiesClearAck += this.OnBasicPropertiesClearAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.EventOnCharBasicPropertiesClearAck -= this.OnBasicPropertiesClearAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerContext.SendCharBasicPropertiesClearReq();
        }

        /// <summary>
        /// The result is stored before Stop, so m_result is already set by the time the task ends.
        /// </summary>
        private void OnBasicPropertiesClearAck(int result)
        {
            this.m_result = result;
            this.Stop();
        }
    }
}
