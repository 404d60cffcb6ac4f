/*
 * Sends a request to set the guild logo from background, painting and two colour ids, and keeps
 * the reply code. The handler subscribes to the guild-logo acknowledgement on registration, and
 * the request goes out when networking starts. The acknowledgement stores the code and stops the
 * task, and unregistering detaches the handler. LogoSetReqNetworkTask.Start uses this task for
 * every usage type other than Alliance.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ProjectX.PlayerContext;
    using System;

    public class GuildLogoSetReqNetworkTask : LogoSetReqNetworkTask
    {
        /// <summary>
        /// Remains 0 until OnGuildLogoSetAck runs, which is indistinguishable from a reply code of
        /// 0.
        /// </summary>
        private int m_result;
        private readonly int m_bgId;
        private readonly int m_paintingId;
        private readonly int m_bgColorId;
        private readonly int m_paintingColorId;

        /// <summary>
        /// The implicit parameterless base constructor supplies the transaction settings shared
        /// with the alliance variant.
        /// </summary>
        public GuildLogoSetReqNetworkTask(int bgId, int paintingId, int bgColorId, int paintingColorId)
        {
            this.m_bgId = bgId;
            this.m_paintingId = paintingId;
            this.m_bgColorId = bgColorId;
            this.m_paintingColorId = paintingColorId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnGuildLogoSetAck += new Action<int>(this.OnGuildLogoSetAck);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // When the context is absent, && skips the send and false is returned.
            return ((playerContext != null) && playerContext.SendGuildLogoSetReq(this.m_bgId, this.m_paintingId, this.m_bgColorId, this.m_paintingColorId));
        }

        private void OnGuildLogoSetAck(int result)
        {
            this.m_result = result;
            // The code is written before Stop so EventOnStop listeners in
            // LogoSetReqNetworkTask.Start read the real reply.
            base.Stop();
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                // Detaching with a fresh delegate works because delegates compare by target and
                // method.
                playerContext.EventOnGuildLogoSetAck -= new Action<int>(this.OnGuildLogoSetAck);
            }
        }

        public int Result =>
            this.m_result;
    }
}
