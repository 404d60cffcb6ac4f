namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The client's benefits component: the shared component with the updates the client receives.
    /// </summary>
    public interface IGuildCompBenefitsClient : IGuildCompBenefitsBase, IGuildBenefitsClient
    {
    }
}
