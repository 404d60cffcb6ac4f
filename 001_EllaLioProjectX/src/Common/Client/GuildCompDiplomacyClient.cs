/*
 * Client guild diplomacy component that turns diplomacy update notifications into calls on the
 * base update logic.
 */
namespace EllaLio.ProjectX.Common.Client
{
    using EllaLio.ProjectX.Protocol;
    using System;

    [Serializable]
    public class GuildCompDiplomacyClient : GuildCompDiplomacyBase, IGuildCompDiplomacyClient, IGuildCompDiplomacyBase, IGuildDiplomacyClient, IGuildDiplomacyBase
    {
        protected IGuildClientCompOwner m_owner;

        public GuildCompDiplomacyClient(IGuildClientCompOwner owner) : base(owner)
        {
            this.m_owner = owner;
        }

        public void OnGuildDiplomacyUpdateNtf(GuildDiplomacyUpdateNtf ntf)
        {
            // The protocol OptType is cast to DeplomacyOptType by value, and the player, guild and
            // alliance ids pass through unchanged.
            base.GuildDiplomacyUpdateImpl((DeplomacyOptType) ntf.OptType, ntf.PlayerGameUserId, ntf.GuildId, ntf.AllienceId);
        }

        protected IGuildDataContainerClient DC =>
            this.m_owner.GetGuildDataContainer();
    }
}
