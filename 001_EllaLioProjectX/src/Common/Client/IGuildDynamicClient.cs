namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The guild's day-by-day figures on the client; the client reads and sets them as the
    /// shared part does.
    /// </summary>
    public interface IGuildDynamicClient : IGuildDynamicBase
    {
    }
}
