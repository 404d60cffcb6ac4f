namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Who a chat message comes from: a player, or the system in one of its forms.
    /// </summary>
    public enum ChatSrcType
    {
        Player,
        System,
        SystemWarn,
        // The chat item shows the system's messages by these names: Sys the system channel's,
        // ChannelLocalSys the notices ChatUITask adds to another channel (SystemWarn).
        Sys = System,
        ChannelLocalSys = SystemWarn,
    }
}
