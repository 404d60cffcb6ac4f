/*
 * Network transaction that requests a redeploy speed-up paid with real money; the request carries
 * no arguments. It subscribes to the real-money ack while registered, sends the request in
 * StartNetWorking, and stops on the ack after saving its result code.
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
    public class BaseRedeploySpeedUpWithRealMoneyReqNetTask : NetWorkTransactionTask
    {
        public BaseRedeploySpeedUpWithRealMoneyReqNetTask()
            : base(10.0f, true, false, false)
        {
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            // As in the other redeploy tasks, the cast needs the player context to be a
            // ProjectXPlayerContext, or this line throws on null.
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnRedeploySpeedUpByRealMoneyAck += OnBaseRedeploySpeedUpWithRealMoneyAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnRedeploySpeedUpByRealMoneyAck -= OnBaseRedeploySpeedUpWithRealMoneyAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendRedeploySpeedUpByRealMoneyReq();
        }

        protected void OnBaseRedeploySpeedUpWithRealMoneyAck(int result)
        {
            RedeploySpeedUpWithMoneyResult = result;

            Stop();
        }

        /// <summary>
        /// Holds 0 until the ack sets it; read it only after the task has stopped.
        /// </summary>
        public int RedeploySpeedUpWithMoneyResult
        {
            get;
            private set;
        }
    }
}
