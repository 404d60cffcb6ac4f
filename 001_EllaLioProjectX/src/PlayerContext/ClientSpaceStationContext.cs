using EllaLio.ConfigData;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// The space station the player is docked in, as the screens inside it read it: its id in
    /// the solar system and the art its lobby, hangar and production rooms load.
    /// </summary>
    public class ClientSpaceStationContext
    {
        private readonly int m_spaceStationId;
        private readonly ConfigDataSpaceStationResInfo m_resInfo;

        public ClientSpaceStationContext(int spaceStationId, ConfigDataSpaceStationResInfo resInfo)
        {
            m_spaceStationId = spaceStationId;
            m_resInfo = resInfo;
        }

        public int SpaceStationID
        {
            get { return m_spaceStationId; }
        }

        public ConfigDataSpaceStationResInfo ResInfo
        {
            get { return m_resInfo; }
        }
    }
}
