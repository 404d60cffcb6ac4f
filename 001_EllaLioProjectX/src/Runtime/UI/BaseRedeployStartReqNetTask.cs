/*
 * Network transaction that starts a redeploy to a destination given as a solar system id and a
 * station id, both fixed at construction. It subscribes to the start ack while registered, sends
 * the id pair in StartNetWorking, and stops on the ack after saving the result code in
 * BaseRedeployResult.
 */
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class BaseRedeployStartReqNetTask : NetWorkTransactionTask
    {
        private readonly int m_destSolarSystemId;
        private readonly int m_destStationId;

        public BaseRedeployStartReqNetTask(int destSolarSystemId, int destStationId)
            : base(10.0f, true, false, false)
        {
            m_destSolarSystemId = destSolarSystemId;
            m_destStationId = destStationId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnRedployStartAck += OnBaseRedeployStartAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnRedployStartAck -= OnBaseRedeployStartAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The ids are sent exactly as passed to the constructor; this task does not check
            // them.
            return playerCtx.SendRedployStartReq(m_destSolarSystemId, m_destStationId);
        }

        protected void OnBaseRedeployStartAck(int result)
        {
            BaseRedeployResult = result;

            // Any ack ends the task, whatever its code, so callers read BaseRedeployResult to tell
            // success from failure.
            Stop();
        }

        public int BaseRedeployResult
        {
            get;
            private set;
        }
    }
}
