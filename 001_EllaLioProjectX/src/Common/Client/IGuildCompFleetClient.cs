namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The client's fleet component: the shared component with the updates the client receives.
    /// </summary>
    public interface IGuildCompFleetClient : IGuildCompFleetBase, IGuildFleetClient
    {
    }
}
