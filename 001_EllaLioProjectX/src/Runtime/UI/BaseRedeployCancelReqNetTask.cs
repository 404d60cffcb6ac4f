/*
 * Network transaction that asks the server to cancel a redeploy and ends on its ack.
 * RegisterNetworkEvent and UnregisterNetworkEvent add and remove the ack handler as a pair,
 * StartNetWorking sends the request, and the handler stores the result code before stopping.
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
    public class BaseRedeployCancelReqNetTask : NetWorkTransactionTask
    {
        public BaseRedeployCancelReqNetTask()
            : base(10.0f, true, false, false)
        {
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            // The 'as' cast yields null if the player context is any other type, so this task
            // needs a ProjectXPlayerContext.
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnRedeployCancleAck += OnBaseRedeployCancelAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnRedeployCancleAck -= OnBaseRedeployCancelAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Returns the send call's result; the return value of the base call is discarded.
            return playerCtx.SendRedeployCancleReq();
        }

        protected void OnBaseRedeployCancelAck(int result)
        {
            RedeployCancelResult = result;

            Stop();
        }

        public int RedeployCancelResult
        {
            get;
            private set;
        }
    }
}
