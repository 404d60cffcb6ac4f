using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A part (component) of a guild. Each component keeps its owner, through which it reaches
    /// the guild's data container and the other components.
    /// </summary>
    [Serializable]
    public abstract class GuildCompBase
    {
        /// <summary>
        /// The guild that owns this component.
        /// </summary>
        protected IGuildCompOwnerBase kfl;

        protected GuildCompBase(IGuildCompOwnerBase owner)
        {
            kfl = owner;
        }

        /// <summary>
        /// The guild's data container, read through the owner on each use.
        /// </summary>
        protected IGuildDataContainerBase DC
        {
            get { return kfl.GetGuildDataContainer(); }
        }

        /// <summary>
        /// Runs once every component of the guild exists; components that read others override
        /// it.
        /// </summary>
        public virtual bool PostInitlialize()
        {
            return true;
        }

        /// <summary>
        /// The guild member with that game user id when it holds the permission; otherwise null
        /// with the error code: not a member, or no permission.
        /// </summary>
        protected GuildMemberBase GetMemberWithPermission(string gameUserId, GuildPermission permission, out int errCode)
        {
            errCode = 0;
            GuildMemberBase member = kfl.GetCompMemberList().GetMember(gameUserId);
            if (member == null)
            {
                errCode = ErrorCode.ErrCodeGuildYourGuildMemberNotFoundInGuild;
                return null;
            }
            if (!member.HasPermission(permission))
            {
                errCode = ErrorCode.ErrCodeGuildPermissionDenied;
                return null;
            }
            return member;
        }
    }
}
