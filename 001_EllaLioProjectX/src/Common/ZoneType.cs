namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The zone a GDB solar system's SolarsystemType (an int in the galaxy data) puts it in, as the
    /// star map compares it. Deep space is a kind the galaxy editor has no value for, numbered after
    /// the kinds SolarSystemType names (common 1, wormhole 2, home 3); the star map draws no star
    /// group or link there.
    /// </summary>
    public enum ZoneType
    {
        DeepSpace = SolarSystemType.SolarSystemType_Home + 1,
    }
}
