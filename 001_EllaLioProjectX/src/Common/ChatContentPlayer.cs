namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A link to another player (the sender is in m_playerInfo).
    /// </summary>
    public class ChatContentPlayer : ChatInfo
    {
        public string m_playerName;
        public string m_playerGameUserId;
    }
}
