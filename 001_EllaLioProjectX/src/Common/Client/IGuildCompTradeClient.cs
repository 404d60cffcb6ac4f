namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The client's trade component: the shared component with the updates the client receives.
    /// </summary>
    public interface IGuildCompTradeClient : IGuildCompTradeBase, IGuildTradeClient
    {
    }
}
