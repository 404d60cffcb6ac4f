namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The guild's teleport tunnels on the client; the client reads them as the shared part
    /// does.
    /// </summary>
    public interface IGuildTeleportTunnelClient : IGuildTeleportTunnelBase
    {
    }
}
