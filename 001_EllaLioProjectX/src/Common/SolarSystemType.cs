using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The kinds a solar system's SolarsystemType (an int in the galaxy data) takes. The wormhole
    /// kind is the galaxy editor's GESolarSystemType value; the kinds the game adds (home
    /// systems, hidden areas, stabilised wormholes) follow the editor's values.
    /// </summary>
    public static class SolarSystemType
    {
        public const int Wormhole = (int)GESolarSystemType.GESolarSystemType_WormHoleSolarSystem;
        public const int SolarSystemType_Home = 3;
        public const int SolarSystemEnum_hiddenArea = 4;
        public const int SST_WormholeStabled = 5;
    }
}
