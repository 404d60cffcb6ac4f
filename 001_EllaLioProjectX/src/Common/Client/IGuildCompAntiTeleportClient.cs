namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The client's anti teleport component: the shared component with the updates the client receives.
    /// </summary>
    public interface IGuildCompAntiTeleportClient : IGuildCompAntiTeleportBase, IGuildAntiTeleportClient
    {
    }
}
