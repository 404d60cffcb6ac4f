namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The client's alliance component: the shared component with the updates the client receives.
    /// </summary>
    public interface IGuildCompAllianceClient : IGuildCompAllianceBase, IGuildAllianceClient
    {
    }
}
