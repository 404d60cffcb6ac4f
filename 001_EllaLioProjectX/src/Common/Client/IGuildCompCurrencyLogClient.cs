namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The client's currency log component: the shared component with the updates the client receives.
    /// </summary>
    public interface IGuildCompCurrencyLogClient : IGuildCompCurrencyLogBase, IGuildCurrencyLogClient
    {
    }
}
