/*
 * Client teleport tunnel component that adds nothing to its base beyond keeping the owner it
 * passes to the base constructor.
 */
namespace EllaLio.ProjectX.Common.Client
{
    public class GuildCompTeleportTunnelClient : GuildCompTeleportTunnelBase, IGuildCompTeleportTunnelClient, IGuildCompTeleportTunnelBase, IGuildTeleportTunnelClient, IGuildTeleportTunnelBase
    {
        protected IGuildClientCompOwner m_owner;

        public GuildCompTeleportTunnelClient(IGuildClientCompOwner owner)
      : base(owner)
        {
            this.m_owner = owner;
        }
    }
}
