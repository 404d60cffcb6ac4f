namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// An invitation to join the sender's team, with where the sender is.
    /// </summary>
    public class ChatContentTeamInvite : ChatInfo
    {
        public uint m_teamInstanceId;
        public int m_solarSystemId;
        public string m_playerName;
        public string m_playerGameUserId;
    }
}
