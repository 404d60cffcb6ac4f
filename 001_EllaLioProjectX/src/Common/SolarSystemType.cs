using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The galaxy data keeps a solar system's kind as an int (GDBSolarSystemInfo.SolarsystemType,
    /// valued as GESolarSystemType), and callers compare it with these names both with and without
    /// a cast, so they are int constants rather than an enum. Wormhole space is the hidden area of
    /// the star map.
    /// </summary>
    public static class SolarSystemType
    {
        public const int Common = (int)GESolarSystemType.GESolarSystemType_CommonSolarSytem;
        public const int Wormhole = (int)GESolarSystemType.GESolarSystemType_WormHoleSolarSystem;
        public const int SST_WormholeStabled = Wormhole;
        public const int SolarSystemEnum_hiddenArea = Wormhole;
        /// <summary>
        /// A player's home system: a kind the galaxy editor has no value for, numbered after the
        /// editor's kinds; no shipped system has it.
        /// </summary>
        public const int SolarSystemType_Home = 3;
    }
}
