/*
 * Three request tasks for guild messages (fetch, write and delete) share one pattern on top of
 * NetWorkTransactionTask. Each attaches a handler for its acknowledgement event on the current
 * player context in RegisterNetworkEvent and sends its request through that context in
 * StartNetWorking. When the matching ack arrives, the handler stores the integer result and calls
 * Stop. The constructor arguments are the only request data, and Result exposes whatever the ack
 * delivered.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildMessageGetReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Stays int.MinValue until an ack arrives, so a caller reading Result can tell a reply
        /// from no reply, for example after the task stops without an acknowledgement.
        /// </summary>
        int m_result = int.MinValue;
        readonly uint m_guildId;
        readonly bool m_forceRefresh;

        public GuildMessageGetReqNetTask(uint guildId, bool forceRefresh) : base(10f, true, false, false)
        {
            m_guildId = guildId;
            m_forceRefresh = forceRefresh;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            // The as-cast yields null when the context is missing or of another type; then no
            // handler is attached, so this task receives no ack through this event.
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ctx != null)
            {
                ctx.EventOnGuildMessageGetAck += OnGuildMessageGetAck;
            }            
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ctx != null)
            {
                ctx.EventOnGuildMessageGetAck -= OnGuildMessageGetAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Returns false either when no ProjectXPlayerContext is available or when the
            // context's send call reports failure; the && skips the send in the first case.
            return ctx != null && ctx.SendGuildMessageGetReq(m_guildId, m_forceRefresh);
        }

        void OnGuildMessageGetAck(int result)
        {
            // Stored before Stop, so code run by Stop or after it reads the acknowledged value
            // rather than int.MinValue.
            m_result = result;
            Stop();
        }

        public int Result
        {
            get
            {
                return m_result;
            }
        }
    }

    public class GuildMessageWriteReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Same sentinel as in the fetch task: int.MinValue means no write ack was received.
        /// </summary>
        int m_result = int.MinValue;
        readonly uint m_guildId;
        readonly string m_content;

        public GuildMessageWriteReqNetTask(uint guildId, string content) : base(10f, true, false, false)
        {
            m_guildId = guildId;
            // The content goes to the send call exactly as given; no length or null check happens
            // in this class.
            m_content = content;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ctx != null)
            {
                ctx.EventOnGuildMessageWriteAck += OnGuildMessageWriteAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Mirrors RegisterNetworkEvent; when no ProjectXPlayerContext is current, nothing is
            // removed.
            if (ctx != null)
            {
                ctx.EventOnGuildMessageWriteAck -= OnGuildMessageWriteAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return ctx != null && ctx.SendGuildMessageWriteReq(m_guildId, m_content);
        }

        void OnGuildMessageWriteAck(int result)
        {
            m_result = result;
            Stop();
        }

        public int Result
        {
            get
            {
                return m_result;
            }
        }
    }

    public class GuildMessageDeleteReqNetTask : NetWorkTransactionTask
    {
        int m_result = int.MinValue;
        /// <summary>
        /// Deletion targets one message by its instance id, unlike fetch and write, which take a
        /// guild id.
        /// </summary>
        readonly ulong m_instanceId;

        public GuildMessageDeleteReqNetTask(ulong instanceId) : base(10f, true, false, false)
        {
            m_instanceId = instanceId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ctx != null)
            {
                ctx.EventOnGuildMessageDeleteAck += OnGuildMessageDeleteAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ctx != null)
            {
                ctx.EventOnGuildMessageDeleteAck -= OnGuildMessageDeleteAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // False when the context is absent or SendGuildMessageDeleteReq reports failure.
            return ctx != null && ctx.SendGuildMessageDeleteReq(m_instanceId);
        }

        void OnGuildMessageDeleteAck(int result)
        {
            m_result = result;
            // The ack carries only a result code, which becomes Result before the task stops.
            Stop();
        }

        /// <summary>
        /// int.MinValue here means the task ended without a delete ack; any other value is the code
        /// passed by EventOnGuildMessageDeleteAck.
        /// </summary>
        public int Result
        {
            get
            {
                return m_result;
            }
        }
    }
}
