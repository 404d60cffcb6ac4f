/*
 * Runs one guild base solar-system set request as a network transaction task. It subscribes to the
 * matching acknowledgement on the player context, then sends the request. When the acknowledgement
 * arrives, it keeps the result code and stops the task, and Result then hands that code to the
 * caller.
 */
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
    public class GuildBaseSolarSystemSetReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Result code taken from the acknowledgement; it stays 0 until OnGuildMainPanelInfoAck
        /// runs.
        /// </summary>
        private int m_result;

        public GuildBaseSolarSystemSetReqNetTask() : base(10f, true, false, false)
        {
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                context.EventOnGuildBaseSolarSystemSetAck += this.OnGuildMainPanelInfoAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            // When the player context is not a ProjectXPlayerContext, nothing is sent and false is
            // returned; the base call's return value is not used.
            ProjectXPlayerContext mPlayerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (mPlayerCtx != null)
            {
                return mPlayerCtx.SendGuildBaseSolarSystemSetReq();
            }
            return false;
        }

        /// <summary>
        /// Added to EventOnGuildBaseSolarSystemSetAck in RegisterNetworkEvent and removed in
        /// UnregisterNetworkEvent, so its signature must keep the event's single int parameter.
        /// </summary>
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
                context.EventOnGuildBaseSolarSystemSetAck -= this.OnGuildMainPanelInfoAck;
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
