namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The channel a chat message travels in. The protocol and the UI's channel toggles use these
    /// numbers.
    /// </summary>
    public enum ChatChannel
    {
        Invalid,
        Local,
        SolarSystem,
        StarField,
        Team,
        Guild,
        Alliance,
        Wisper,
        World,
        Sys,
    }
}
