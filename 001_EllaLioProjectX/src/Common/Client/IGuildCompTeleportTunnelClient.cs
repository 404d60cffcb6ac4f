namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The client's teleport tunnel component: the shared component with the updates the client receives.
    /// </summary>
    public interface IGuildCompTeleportTunnelClient : IGuildCompTeleportTunnelBase, IGuildTeleportTunnelClient
    {
    }
}
