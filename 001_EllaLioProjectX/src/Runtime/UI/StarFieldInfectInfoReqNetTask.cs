/*
 * Requests the infection info of one star field and waits for the reply. RegisterNetworkEvent
 * hooks the ack event on the player context, and StartNetWorking sends the request with the stored
 * star field id and data version. The first ack stops the task, and UnregisterNetworkEvent removes
 * the handler again.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StarFieldInfectInfoReqNetTask : NetWorkTransactionTask
    {
        readonly int m_starFieldId;
        readonly uint m_dataVersion;

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            pc.EventOnStarfieldInfectInfoAck += OnStarFieldInfectInfoAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            pc.EventOnStarfieldInfectInfoAck -= OnStarFieldInfectInfoAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return pc.SendStarfieldInfectInfoReq(m_starFieldId, m_dataVersion);
        }

        /// <summary>
        /// The ack's contents are not read here; any ack raised on this event ends the task,
        /// whichever star field it is for.
        /// </summary>
        void OnStarFieldInfectInfoAck(StarFieldInfectInfoAck ack)
        {
            Stop();
        }
    }
}
