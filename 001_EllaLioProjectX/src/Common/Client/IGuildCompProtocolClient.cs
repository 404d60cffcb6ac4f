namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The part of the client's guild that sends the guild's requests to the server.
    /// </summary>
    public interface IGuildCompProtocolClient
    {
    }
}
