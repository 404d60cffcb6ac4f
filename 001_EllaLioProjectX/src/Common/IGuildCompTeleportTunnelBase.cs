namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's teleport tunnel component as the other components reach it.
    /// </summary>
    public interface IGuildCompTeleportTunnelBase : IGuildTeleportTunnelBase
    {
    }
}
