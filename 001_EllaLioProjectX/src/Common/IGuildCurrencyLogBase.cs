namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's currency log as the shared code reaches it; the client keeps the list it was
    /// sent through IGuildCurrencyLogClient.
    /// </summary>
    public interface IGuildCurrencyLogBase
    {
    }
}
