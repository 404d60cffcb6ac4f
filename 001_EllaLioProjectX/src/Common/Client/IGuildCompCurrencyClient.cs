namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The client's currency component: the shared component with the updates the client receives.
    /// </summary>
    public interface IGuildCompCurrencyClient : IGuildCompCurrencyBase, IGuildCurrencyClient
    {
    }
}
