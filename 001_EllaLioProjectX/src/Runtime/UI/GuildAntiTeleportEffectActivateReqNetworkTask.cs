/*
 * Sends one request to activate a guild anti-teleport effect, identified by an instance id, and
 * turns the server's reply into a true/false callback. StartTask builds the task, hooks its stop
 * event and starts it. The base task then calls RegisterNetworkEvent and StartNetWorking. The
 * acknowledgement handler records the result code and stops the task, which fires the callback.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ProjectX.PlayerContext;
    using System;

    public class GuildAntiTeleportEffectActivateReqNetworkTask : NetWorkTransactionTask
    {
        private int m_result;
        private readonly ulong m_instanceId;

        /// <summary>
        /// Private, so StartTask is the only way to create and run this request.
        /// </summary>
        private GuildAntiTeleportEffectActivateReqNetworkTask(ulong instanceId)
            : base(10f, true, false, false)
        {
            this.m_instanceId = instanceId;
        }

        public static void StartTask(ulong instanceId, Action<bool> callBack = null)
        {
            GuildAntiTeleportEffectActivateReqNetworkTask reqTask = new GuildAntiTeleportEffectActivateReqNetworkTask(instanceId);
            // The callback runs only when the stopped task is of this type and reports no network
            // error, so on a network error the caller hears nothing. A result of 0 maps to true
            // and any other code to false.
            reqTask.EventOnStop += delegate (Task task)
            {
                GuildAntiTeleportEffectActivateReqNetworkTask networtTask = task as GuildAntiTeleportEffectActivateReqNetworkTask;
                if (networtTask != null && !networtTask.IsNetworkError)
                {
                    if (callBack != null)
                    {
                        callBack(networtTask.Result == 0);
                    }
                }
            };
            reqTask.Start(null, null);
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            // If the player context is not a ProjectXPlayerContext, no handler is attached, and
            // StartNetWorking below also returns false.
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnGuildAntiTeleportEffectActivateAck += OnGuildAntiTeleportEffectActivateAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnGuildAntiTeleportEffectActivateAck -= OnGuildAntiTeleportEffectActivateAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The return value comes from the send call alone, and a missing context gives false
            // without sending.
            return playerContext != null && playerContext.SendGuildAntiTeleportEffectActivateReq(m_instanceId);
        }

        private void OnGuildAntiTeleportEffectActivateAck(int result)
        {
            m_result = result;
            // Nonzero codes are shown to the player in an error tip before the task stops, so
            // callers get only the bool.
            if (result != 0)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
            }
            Stop();
        }

        public int Result { get { return m_result; } }
    }
}
