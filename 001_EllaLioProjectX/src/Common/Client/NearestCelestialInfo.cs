namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The body nearest to a location (LogicBlockSolarSystemInfoClient.GetNearestCelestial): the
    /// star or a planet, the other one null.
    /// </summary>
    public class NearestCelestialInfo
    {
        public GDBStarInfo m_starInfo;
        public GDBPlanetInfo m_planetInfo;
    }
}
