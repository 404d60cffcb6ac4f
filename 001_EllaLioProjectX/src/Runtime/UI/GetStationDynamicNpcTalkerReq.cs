/*
 * Requests the talker state of the station's dynamic NPCs and ends when the ProjectX player
 * context raises the matching ack. Unlike the other request tasks here it keeps no result: the ack
 * carries no arguments and the handler only stops the task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 申请获取太空站动态NPC的说话状态
    /// </summary>
    public class GetStationDynamicNpcTalkerReq : NetWorkTransactionTask
    {
        /// <param name="blockedUITask"></param>
        public GetStationDynamicNpcTalkerReq(UITaskBase blockedUITask = null)
            : base(10.0f, true, false, false)
        {
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            projectXPlayerContext.EventOnStationDynamicNpcTalkerStateAck += OnStationDynamicNpcTalkerStateAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            projectXPlayerContext.EventOnStationDynamicNpcTalkerStateAck -= OnStationDynamicNpcTalkerStateAck;
        }

        /// <summary>
        /// The send result is returned directly and nothing is stored, so a caller learns only that
        /// the request went out and later that the ack arrived.
        /// </summary>
        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            return projectXPlayerContext.SendStationDynamicNpcTalkerStateReq();
        }

        /// <summary>
        /// Receives no payload from the event; its only job is to end the task when the ack comes.
        /// </summary>
        protected void OnStationDynamicNpcTalkerStateAck()
        {
            Stop();
        }
    }
}
