/*
 * Requests the pool count info of one star field. RegisterNetworkEvent attaches the ack handler,
 * and StartNetWorking passes the stored star field id and data version to the player context. The
 * first ack stops the task, and UnregisterNetworkEvent detaches the handler.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StarFieldPoolCountInfoReqNetTask : NetWorkTransactionTask
    {
        readonly int m_starFieldId;
        readonly uint m_dataVersion;

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            // The `as` cast gives null when the player context is of another type, so this line
            // then throws a NullReferenceException rather than an InvalidCastException.
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            pc.EventOnStarFieldPoolCountInfoAck += OnStarFieldPoolCountInfoAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            pc.EventOnStarFieldPoolCountInfoAck -= OnStarFieldPoolCountInfoAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return pc.SendStarFieldPoolCountInfoReq(m_starFieldId, m_dataVersion);
        }

        /// <summary>
        /// The ack payload is not inspected; any pool count ack ends this task.
        /// </summary>
        void OnStarFieldPoolCountInfoAck(StarFieldPoolCountInfoAck ack)
        {
            Stop();
        }
    }
}
