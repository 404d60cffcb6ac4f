namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Where else a guild or alliance chat message is shown besides its channel, as the server's
    /// notification names it (sent as an int). None: only in the channel.
    /// </summary>
    public enum ChatExtraOutputLocationType
    {
        None = 0,
    }
}
