namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    /// <summary>
    /// The client's single holder of the client event center.
    /// </summary>
    public class GameClient
    {
        private static readonly GameClient s_instance = new GameClient();

        private readonly ClientEventCenter m_eventCenter = new ClientEventCenter();

        public static GameClient Instance
        {
            get { return s_instance; }
        }

        public ClientEventCenter EventCenter
        {
            get { return m_eventCenter; }
        }
    }
}
