namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The client's platform, sent to the server for push messages.
    /// </summary>
    public enum ClientOSType
    {
        PC,
        Android,
        IOS,
    }
}
