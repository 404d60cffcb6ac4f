using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's currency log. The shared part keeps nothing itself; the client keeps the log
    /// it is sent.
    /// </summary>
    [Serializable]
    public class GuildCompCurrencyLogBase : GuildCompBase, IGuildCompCurrencyLogBase
    {
        public GuildCompCurrencyLogBase(IGuildCompOwnerBase owner)
            : base(owner)
        {
        }
    }
}
