namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The client's dynamic component: the shared component with the updates the client receives.
    /// </summary>
    public interface IGuildCompDynamicClient : IGuildCompDynamicBase, IGuildDynamicClient
    {
    }
}
