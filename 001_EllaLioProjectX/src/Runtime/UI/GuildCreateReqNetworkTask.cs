/*
 * Wraps one guild creation request as a network task. On start it sends the name, code name,
 * language, join policy and logo through the player context, and it stops when the matching
 * acknowledgement arrives. The handler is attached in RegisterNetworkEvent and removed in
 * UnregisterNetworkEvent, and Result holds the server code once the acknowledgement has come in.
 */
using EllaLio.ProjectX.Protocol;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildCreateReqNetworkTask : NetWorkTransactionTask
    {

        /// <summary>
        /// Stays 0 until an acknowledgement arrives, so a task that stops without one also reports
        /// 0, the same value as success.
        /// </summary>
        private int m_result;
        private readonly string m_guildName;
        private readonly string m_codeName;
        private readonly int m_languageType;
        private readonly int m_joinPllicy;
        private readonly ProGuildLogoInfo m_logoInfo;

        public GuildCreateReqNetworkTask(
            string guildName,
            string codeName,
            int languageType,
            int joinPllicy,
            ProGuildLogoInfo logoInfo)
            : base(10f, true)
        {
            m_guildName = guildName;
            m_codeName = codeName;
            m_languageType = languageType;
            m_joinPllicy = joinPllicy;
            m_logoInfo = logoInfo;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildCreateAck += OnGuildCreateAck;
            }

        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildCreateAck -= OnGuildCreateAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            if (playerCtx != null)
            {
                // Returns the send result, which is false when the player context is not a
                // ProjectXPlayerContext, in which case no request is sent.
                return playerCtx.SendGuildCreateReq(m_guildName, m_codeName, m_languageType, m_joinPllicy, m_logoInfo);
            }
            else
            {
                return false;
            }
        }

        void OnGuildCreateAck(int result)
        {
            m_result = result;
            // A nonzero code is an error and is shown to the player as a tip before the task
            // stops.
            if (result != 0)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
            }
            this.Stop();
        }

        public int Result
        {
            get
            {
                return m_result;
            }
        }
    }
}
