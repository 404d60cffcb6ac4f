/*
 * Forwards each read and change of the guild's loss compensations, their list version and the
 * auto-compensation switch to the guild data container, reached through the owner on each call.
 * The component keeps no state of its own, so every result comes straight from the container.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's loss compensations: ships members lost, which the guild may pay back, and
    /// whether it does so by itself.
    /// </summary>
    [Serializable]
    public class GuildCompCompensationBase : GuildCompBase, IGuildCompCompensationBase
    {
        public GuildCompCompensationBase(IGuildCompOwnerBase owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Returns whatever list object the container hands back.
        /// </summary>
        public List<LossCompensation> GetCompensationList()
        {
            return DC.GetCompensationList();
        }

        public int GetCompensationListVersion()
        {
            return DC.GetCompensationListVersion();
        }

        /// <summary>
        /// Passes null as the container's third argument, so only the instance id and the reason
        /// come from the caller.
        /// </summary>
        public void CloseCompensation(ulong instanceId, CompensationCloseReason reason)
        {
            DC.CloseCompensation(instanceId, reason, null);
        }

        public void UpdateCompensation(LossCompensation compensation)
        {
            DC.UpdateCompensation(compensation);
        }

        public void AddCompensation(LossCompensation compensation)
        {
            DC.AddCompensation(compensation);
        }

        public void SetAutoCompensation(bool isAuto)
        {
            DC.SetGuildAutoCompensation(isAuto);
        }
    }
}
