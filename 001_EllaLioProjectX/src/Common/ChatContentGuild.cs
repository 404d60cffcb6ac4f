namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A link to a guild.
    /// </summary>
    public class ChatContentGuild : ChatInfo
    {
        public uint m_guildId;
        public string m_guildName;
        public string m_guildCodeName;
    }
}
