/*
 * Network transaction that confirms a redeploy. Unless the move is to the same base, it keeps
 * running until both the confirm ack and the space station enter notification have arrived. Each
 * handler sets its own flag and then checks IsNetTaskPreparedForStop, so the two messages may come
 * in either order. A nonzero result code ends the task at once, without waiting for the
 * notification.
 */
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class BaseRedeployConfirmReqNetTask : NetWorkTransactionTask
    {
        private bool m_isBaseRedeployConfirmAck;
        private bool m_isSpaceStationEnterNtfReceived;
        /// <summary>
        /// Fixed at construction; when true, the ack alone ends the task.
        /// </summary>
        private readonly bool m_isRedeployToSameBase;

        public BaseRedeployConfirmReqNetTask(bool isRedeployToSameBase)
            : base(10.0f, true, false, false)
        {
            m_isRedeployToSameBase = isRedeployToSameBase;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnRedeployConfirmAck += OnBaseRedeployConfirmAck;
            playerCtx.EventOnSpaceStationEnterNtf += OnSpaceStationEnterNtf;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnRedeployConfirmAck -= OnBaseRedeployConfirmAck;
            playerCtx.EventOnSpaceStationEnterNtf -= OnSpaceStationEnterNtf;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendRedeployConfirmReq();
        }

        protected void OnBaseRedeployConfirmAck(int result)
        {
            RedeployConfirmResult = result;

            m_isBaseRedeployConfirmAck = true;

            // 如果是本地重部屯，防止太快触发ChangeSpaceStationState造成DetroySpaceStation，ack后就stop
            if (m_isRedeployToSameBase || IsNetTaskPreparedForStop())
            {
                Stop();
            }
        }

        protected void OnSpaceStationEnterNtf(SpaceStationEnterNtf ntf)
        {
            // Before any ack arrives, the result is still its default of 0, so here this only
            // records that the notification came.
            m_isSpaceStationEnterNtfReceived = true;

            if (IsNetTaskPreparedForStop())
            {
                Stop();
            }
        }

        /// <summary>
        /// Example: an ack with code 0 arrives first and the notification has not, so this returns
        /// false and the task waits. When the notification comes, both flags are set and the task
        /// stops. An ack with code 3 returns true at once.
        /// </summary>
        private bool IsNetTaskPreparedForStop()
        {
            return (m_isBaseRedeployConfirmAck && m_isSpaceStationEnterNtfReceived) || RedeployConfirmResult != 0;
        }

        public int RedeployConfirmResult
        {
            get;
            private set;
        }
    }
}
