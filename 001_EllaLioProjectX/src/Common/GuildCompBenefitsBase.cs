using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's benefits. The shared part keeps nothing itself; the client keeps the list of
    /// benefits it is sent and what the player has received.
    /// </summary>
    [Serializable]
    public class GuildCompBenefitsBase : GuildCompBase, IGuildCompBenefitsBase
    {
        public GuildCompBenefitsBase(IGuildCompOwnerBase owner)
            : base(owner)
        {
        }
    }
}
