namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's trade component as the other components reach it.
    /// </summary>
    public interface IGuildCompTradeBase : IGuildTradeBase
    {
    }
}
