/*
 * Network transaction that asks the server to speed up a redeploy with a chosen item and count,
 * stopping once its ack arrives and keeping the ack's result code. The item pair is fixed at
 * construction and passed unchanged to the send call. RegisterNetworkEvent and
 * UnregisterNetworkEvent add and remove the ack handler as a pair.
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
    public class BaseRedeploySpeedUpReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// These fields are readonly, so a different item or count needs a new task.
        /// </summary>
        private readonly int m_speedUpItemId;
        private readonly int m_speedUpItemCount;

        public BaseRedeploySpeedUpReqNetTask(int itemId, int itemCount)
            : base(10.0f, true, false, false)
        {
            m_speedUpItemId = itemId;
            m_speedUpItemCount = itemCount;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnRedeploySpeedUpAck += OnBaseRedeploySpeedUpWithItemAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnRedeploySpeedUpAck -= OnBaseRedeploySpeedUpWithItemAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendRedeploySpeedUpReq(m_speedUpItemId, m_speedUpItemCount);
        }

        /// <summary>
        /// Stores the code before stopping; until an ack arrives, the property reads 0.
        /// </summary>
        protected void OnBaseRedeploySpeedUpWithItemAck(int result)
        {
            RedeploySpeedUpResult = result;

            Stop();
        }

        public int RedeploySpeedUpResult
        {
            get;
            private set;
        }
    }
}
