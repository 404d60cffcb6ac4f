/*
 * Passes the guild's dynamic info straight to and from the data container, which it fetches from
 * the owner on each call.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's figures that change day by day.
    /// </summary>
    [Serializable]
    public class GuildCompDynamicBase : GuildCompBase, IGuildCompDynamicBase
    {
        public GuildCompDynamicBase(IGuildCompOwnerBase owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Hands over the whole info object; nothing here merges it with the stored one.
        /// </summary>
        public void SetGuildDynamicInfo(GuildDynamicInfo info)
        {
            kfl.GetGuildDataContainer().SetGuildDynamicInfo(info);
        }

        public GuildDynamicInfo GetGuildDynamicInfo()
        {
            return kfl.GetGuildDataContainer().GetGuildDynamicInfo();
        }
    }
}
