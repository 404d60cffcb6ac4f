namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The player context as the client's logic blocks see it: the shared context together with
    /// the client-only logic blocks and data containers.
    /// </summary>
    public interface ILBPlayerContextClient : ILBPlayerContext, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {
    }
}
