/*
 * Sends one request to refuse the compensation of a loss instance and waits for the answer as a
 * network transaction task. RegisterNetworkEvent subscribes OnAck to the player context's
 * close-ack event. StartNetWorking sends the request with the stored instance id. OnAck stores the
 * answer in Ack and stops the task, and UnregisterNetworkEvent removes the subscription.
 */
using System;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Closes (refuses) the compensation of one loss instance and keeps the server's answer.
    /// </summary>
    public class GuildCompensationCloseNet : NetWorkTransactionTask
    {
        private readonly ulong m_instanceId;

        /// <summary>
        /// Null until the answer comes.
        /// </summary>
        public GuildCompensationCloseAck Ack { get; private set; }

        public GuildCompensationCloseNet(ulong instanceId)
            : base(10f, true, false, false)
        {
            m_instanceId = instanceId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            // If the player context is missing or is not a ProjectXPlayerContext, no handler is
            // added and no answer can reach this task.
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildCompensationCloseAck += OnAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildCompensationCloseAck -= OnAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // With no ProjectXPlayerContext the && short-circuits to false and nothing is sent;
            // otherwise the send call's own result is returned.
            return playerCtx != null && playerCtx.SendGuildCompensationCloseReq(m_instanceId);
        }

        private void OnAck(GuildCompensationCloseAck ack)
        {
            Ack = ack;
            Stop();
        }
    }
}
