namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's currency log component as the other components reach it.
    /// </summary>
    public interface IGuildCompCurrencyLogBase : IGuildCurrencyLogBase
    {
    }
}
