namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The zone a GDB solar system's SolarsystemType (an int in the galaxy data) puts it in, as the
    /// star map compares it. Deep space follows the kinds the game adds after the galaxy editor's
    /// (home 3, hidden area 4, stabilised wormhole 5); the star map draws no star group or link there.
    /// </summary>
    public enum ZoneType
    {
        DeepSpace = 6,
    }
}
