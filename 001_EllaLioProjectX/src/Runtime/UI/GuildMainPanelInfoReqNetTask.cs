/*
 * Requests the guild main panel info for one guild as a network transaction task. The constructor
 * fixes a guild id and three version values, and StartNetWorking passes them unchanged to
 * SendGuildMainPanelInfoReq. The acknowledgement handler stores the returned code and stops the
 * task, after which Result reads it. The acknowledgement subscription is added in
 * RegisterNetworkEvent and removed in UnregisterNetworkEvent.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.Utils;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildMainPanelInfoReqNetTask : NetWorkTransactionTask
    {
        private readonly uint m_guildId;
        /// <summary>
        /// The three version values are sent exactly as given; being readonly, one task instance
        /// always sends the same set.
        /// </summary>
        private readonly ushort m_basicInfoVersion;
        private readonly ushort m_simpleRuntimeInfoVersion;
        private readonly uint m_momentBriefInfoVersion;
        /// <summary>
        /// Stays 0 until the acknowledgement arrives.
        /// </summary>
        private int m_result;

        public GuildMainPanelInfoReqNetTask(uint guildId, ushort basicInfoVersion, ushort simpleRuntimeInfoVersion, uint momentBriefInfoVersion) : base(10f, true, false, false)
        {
            this.m_guildId = guildId;
            this.m_basicInfoVersion = basicInfoVersion;
            this.m_simpleRuntimeInfoVersion = simpleRuntimeInfoVersion;
            this.m_momentBriefInfoVersion = momentBriefInfoVersion;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                context.EventOnGuildMainPanelInfoAck += new Action<int>(this.OnGuildMainPanelInfoAck);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            // Without a ProjectXPlayerContext nothing is sent and false is returned.
            ProjectXPlayerContext mPlayerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (mPlayerCtx != null)
            {
                return mPlayerCtx.SendGuildMainPanelInfoReq(this.m_guildId, this.m_basicInfoVersion, this.m_simpleRuntimeInfoVersion, this.m_momentBriefInfoVersion);
            }
            return false;
        }

        private void OnGuildMainPanelInfoAck(int result)
        {
            this.m_result = result;
            base.Stop();
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                // A new delegate built from the same method on the same instance compares equal to
                // the one added in RegisterNetworkEvent, so this removal detaches it.
                context.EventOnGuildMainPanelInfoAck -= new Action<int>(this.OnGuildMainPanelInfoAck);
            }
        }

        public int Result
        {
            get
            {
                return this.m_result;
            }
        }
    }
}
