/*
 * Sends new text for the guild wallet announcement and waits for its ack, which stores a result
 * code in m_result. The handler is hooked on the player context, the text is sent through
 * SendGuildWalletAnnouncementSetReq, and the ack stops the task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildWalletAnnouncementSetReqNetTask : NetWorkTransactionTask
    {
        public int m_result = -1;
        private string m_walletAnnouncement;

        /// <summary>
        /// blockGlobalUIInput fills the second base argument, which the other guild tasks fix to
        /// true; passing false changes only that argument.
        /// </summary>
        public GuildWalletAnnouncementSetReqNetTask(string walletAnnouncement, bool blockGlobalUIInput = true)
            : base(10f, blockGlobalUIInput, false, false)
        {
            m_walletAnnouncement = walletAnnouncement;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            if (GameManager.Instance.PlayerContext is ProjectXPlayerContext playerCtx)
            {
                playerCtx.EventOnGuildWalletAnnouncementSetAck += OnGuildWalletAnnouncementSetAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            if (GameManager.Instance.PlayerContext is ProjectXPlayerContext playerCtx)
            {
                // Removes the handler added in RegisterNetworkEvent from the context current at
                // this call.
                playerCtx.EventOnGuildWalletAnnouncementSetAck -= OnGuildWalletAnnouncementSetAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            if (GameManager.Instance.PlayerContext is ProjectXPlayerContext playerCtx)
            {
                // The string is sent as given; null or empty text is not filtered here.
                return playerCtx.SendGuildWalletAnnouncementSetReq(m_walletAnnouncement);
            }

            return false;
        }

        void OnGuildWalletAnnouncementSetAck(int result)
        {
            // The ack carries only a code, so nothing but m_result is updated.
            m_result = result;
            this.Stop();
        }
    }
}
