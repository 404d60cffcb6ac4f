/*
 * Sends one guild diplomacy update request through the player context and ends when the matching
 * acknowledgement event arrives. The network events are hooked by the register step and unhooked
 * by the unregister step. The acknowledgement stores the server result code and stops the task, so
 * callers read Result from their EventOnStop handler. The code stays 0 if no acknowledgement was
 * received.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildDiplomacyUpdateReqNetTask : NetWorkTransactionTask
    {
        private string m_userId;
        private uint m_guildId;
        private uint m_allienceId;
        private DeplomacyOptType m_optType;
        private int m_result;
        public List<AllianceSimplestInfo> m_allianceSimplestInfoList;

        /// <summary>
        /// The target ids are sent as given; callers narrow them to a single target beforehand.
        /// </summary>
        public GuildDiplomacyUpdateReqNetTask(string userId, uint guildId, uint allienceId, DeplomacyOptType optType)
          : base(10f, true, false, false)
        {
            this.m_optType = optType;
            this.m_allienceId = allienceId;
            this.m_guildId = guildId;
            this.m_userId = userId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext == null)
                return;
            playerContext.EventOnGuildDiplomacyUpdateAck += new Action<int>(this.OnGuildDiplomacyUpdateAck);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext == null)
                return;
            // Removing a new delegate built from the same instance method works, because delegates
            // with the same target and method compare as equal.
            playerContext.EventOnGuildDiplomacyUpdateAck -= new Action<int>(this.OnGuildDiplomacyUpdateAck);
        }

        protected override bool StartNetWorking()
        {
            // Returns false when the player context is not a ProjectXPlayerContext, and otherwise
            // returns whether the request was sent.
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerContext != null && playerContext.SendGuildDiplomacyUpdateReq(this.m_userId, this.m_guildId, this.m_allienceId, this.m_optType);
        }

        /// <summary>
        /// Any guild diplomacy acknowledgement received while the task is registered finishes it
        /// with that code.
        /// </summary>
        private void OnGuildDiplomacyUpdateAck(int result)
        {
            this.m_result = result;
            this.Stop();
        }

        public int Result
        {
            get
            {
                return this.m_result;
            }
        }

        public List<AllianceSimplestInfo> AllianceSimplestInfoList
        {
            get
            {
                return this.m_allianceSimplestInfoList;
            }
        }
    }
}
