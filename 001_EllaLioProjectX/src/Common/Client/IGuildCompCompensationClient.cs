namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The client's compensation component: the shared component with the updates the client receives.
    /// </summary>
    public interface IGuildCompCompensationClient : IGuildCompCompensationBase, IGuildCompensationClient
    {
    }
}
