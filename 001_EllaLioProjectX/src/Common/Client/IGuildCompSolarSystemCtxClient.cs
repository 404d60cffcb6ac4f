namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The client's solar system ctx component: the shared component with the updates the client receives.
    /// </summary>
    public interface IGuildCompSolarSystemCtxClient : IGuildCompSolarSystemCtxBase, IGuildSolarSystemCtxClient
    {
    }
}
