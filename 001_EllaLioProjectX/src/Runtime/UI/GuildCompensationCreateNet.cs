/*
 * Requests that the guild open a compensation for one loss instance, in the same register, send
 * and receive order as the close task. Registration adds OnGuildCompensationCreateAck to the
 * player context's create-ack event, and StartNetWorking sends the stored instance id. The handler
 * stores the answer in m_ack and stops the task, and unregistration removes the handler again.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Asks the guild to open a compensation for a lost ship (by its kill record's instance id)
    /// and keeps the server's answer; it stops as soon as the answer arrives.
    /// </summary>
    public class GuildCompensationCreateNet : NetWorkTransactionTask
    {
        private readonly ulong m_instanceId;
        private GuildCompensationCreateAck m_ack;

        public GuildCompensationCreateNet(ulong instanceId) : base(10f, true, false, false)
        {
            m_instanceId = instanceId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            // Without a ProjectXPlayerContext the handler is not added, so the task gets no answer
            // through this event.
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                context.EventOnGuildCompensationCreateAck += OnGuildCompensationCreateAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                return context.SendGuildCompensationCreateReq(m_instanceId);
            }
            // With no ProjectXPlayerContext nothing is sent and the start reports false.
            return false;
        }

        private void OnGuildCompensationCreateAck(GuildCompensationCreateAck ack)
        {
            m_ack = ack;
            Stop();
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                context.EventOnGuildCompensationCreateAck -= OnGuildCompensationCreateAck;
            }
        }

        /// <summary>
        /// Null until OnGuildCompensationCreateAck has run, since m_ack is set only there.
        /// </summary>
        public GuildCompensationCreateAck Ack
        {
            get { return m_ack; }
        }
    }
}
