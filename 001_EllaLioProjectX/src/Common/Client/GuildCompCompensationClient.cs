/*
 * Client guild compensation component that forwards server-sent loss compensation lists and their
 * version into the owner's guild data container, which it resolves through DC on each call.
 */
namespace EllaLio.ProjectX.Common.Client
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class GuildCompCompensationClient : GuildCompCompensationBase, IGuildCompCompensationClient, IGuildCompCompensationBase, IGuildCompensationClient, IGuildCompensationBase
    {
        protected IGuildClientCompOwner m_owner;

        public GuildCompCompensationClient(IGuildClientCompOwner owner) : base(owner)
        {
            this.m_owner = owner;
        }

        /// <summary>
        /// The list and version go to the container together; this class keeps no copy.
        /// </summary>
        public void RefreshCompensationList(List<LossCompensation> compensations, int version)
        {
            this.DC.RefreshCompensationList(compensations, version);
        }

        protected IGuildDataContainerClient DC =>
            this.m_owner.GetGuildDataContainer();
    }
}
