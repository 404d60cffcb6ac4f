/*
 * Wraps a personal diplomacy update (user id, guild id, alliance id, operation type) as a network
 * transaction task. StartNetWorking sends the request through the ProjectX player context. The
 * registered ack handler stores the result code and stops the task, and callers read that code
 * from Result. Handler registration and removal use the same context lookup, so without a ProjectX
 * player context nothing is attached and the send reports failure.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;
using EllaLio.ZendaNex.Runtime.TaskNs;

namespace EllaLio.ProjectX.Runtime.UI
{
    [Hotfix]
    public class PersonalDiplomacyUpdateReqNetTask : NetWorkTransactionTask
    {
        private string m_userId;
        private uint m_guildId;
        private uint m_allienceId;
        private DeplomacyOptType m_optType;
        /// <summary>
        /// Holds the server's result code; it stays at 0 until an ack arrives.
        /// </summary>
        private int m_result;

        public PersonalDiplomacyUpdateReqNetTask(string userId, uint guildId, uint allienceId,DeplomacyOptType optType)
            : base(10f, true, false, false)
        {
            m_optType = optType;
            m_allienceId = allienceId;
            m_guildId = guildId;
            m_userId = userId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                context.EventOnPlayerDiplomacyUpdateAck += new Action<int>(this.OnPlayerDiplomacyUpdateAck);
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                context.EventOnPlayerDiplomacyUpdateAck -= new Action<int>(this.OnPlayerDiplomacyUpdateAck);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Returns false when the context is missing or not a ProjectXPlayerContext, or when
            // the send call itself returns false.
            return ((context != null) && context.SendPlayerDiplomacyUpdateReq(this.m_userId, this.m_guildId, this.m_allienceId,m_optType));
        }

        /// <summary>
        /// Stores the code before calling Stop, so Result is already set for anything that runs on
        /// completion.
        /// </summary>
        private void OnPlayerDiplomacyUpdateAck(int result)
        {
            this.m_result = result;
            base.Stop();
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
