namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The guild's properties calculation on the client; the solar system updates it receives
    /// are on IGuildCompPropertiesCalculaterClient.
    /// </summary>
    public interface IGuildPropertiesCalculaterClient : IGuildPropertiesCalculaterBase
    {
    }
}
