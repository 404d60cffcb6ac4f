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
        Sys,
        ChannelLocalSys,
    }
}
