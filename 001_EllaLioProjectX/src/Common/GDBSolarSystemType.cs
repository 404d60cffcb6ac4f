using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The values a GDB solar system's SolarsystemType (an int in the galaxy data) is compared with.
    /// </summary>
    public static class GDBSolarSystemType
    {
        public const int Wormhole = (int)GESolarSystemType.GESolarSystemType_WormHoleSolarSystem;
    }
}
