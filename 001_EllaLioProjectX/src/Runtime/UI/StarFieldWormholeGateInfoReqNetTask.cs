/*
 * Requests wormhole gate info for one star field, passing both need flags through unchanged with
 * the stored id and data version. RegisterNetworkEvent hooks the ack event, and StartNetWorking
 * returns whether the single send succeeded. The first ack stops the task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StarFieldWormholeGateInfoReqNetTask : NetWorkTransactionTask
    {
        readonly bool m_needWormholeInfo;
        readonly bool m_needRareWormholeInfo;
        readonly int m_starFieldId;
        readonly uint m_dataVersion;

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            pc.EventOnStarfieldWormholeGateInfoAck += OnStarfieldWormholeGateInfoAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            pc.EventOnStarfieldWormholeGateInfoAck -= OnStarfieldWormholeGateInfoAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return pc.SendStarfieldWormholeGateInfoReq(m_needWormholeInfo, m_needRareWormholeInfo, m_starFieldId, m_dataVersion);
        }

        /// <summary>
        /// The ack payload is ignored, since the task only needs to know that a reply came;
        /// removing the handler is left to UnregisterNetworkEvent.
        /// </summary>
        void OnStarfieldWormholeGateInfoAck(StarFieldWormholeGateInfoAck ack)
        {
            Stop();
        }
    }
}
