/*
 * Asks the player context for one solar system's infection info and finishes when the
 * acknowledgement event fires. RegisterNetworkEvent subscribes OnInfectInfoAck, StartNetWorking
 * sends the request with m_solarSystemId, and UnregisterNetworkEvent removes the handler. Every
 * context lookup uses an as-cast with a null check, so a context of another type gives a false
 * start instead of an exception.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StarfieldSolarSystemInfectInfoReqNetTask : NetWorkTransactionTask
    {
        public StarfieldSolarSystemInfectInfoReqNetTask(int solarSystemId)
            : base(10f, true, false, false)
        {
            this.m_solarSystemId = solarSystemId;
        }

        protected override void RegisterNetworkEvent()
        {           
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnSolarSystemInfectInfoAck += OnInfectInfoAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnSolarSystemInfectInfoAck -= OnInfectInfoAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Without a ProjectXPlayerContext nothing can be sent, so false is returned as the
            // start result.
            if (playerCtx == null)
            {
                return false;
            }
            return playerCtx.SendSolarSystemInfectInfoReq(this.m_solarSystemId);
        }

        private void OnInfectInfoAck(StarFieldSolarSystemInfectInfoAck ack)
        {
            // The ack's contents are not read here; its arrival alone ends the task.
            this.Stop();
        }
        /// <summary>
        /// Public and writable, and StartNetWorking reads it at send time, so changing it before
        /// the task starts changes which system is requested.
        /// </summary>
        public int m_solarSystemId;
    }
}
