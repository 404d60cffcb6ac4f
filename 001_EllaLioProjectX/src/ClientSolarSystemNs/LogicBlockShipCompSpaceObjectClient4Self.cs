using System;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    /// <summary>
    /// Space object block of the player's own ship (and own flagship). It moves, jumps, blinks and
    /// turns invisible as every client ship does; it is its own type so the self ship's block can be
    /// told apart from the blocks of other ships.
    /// </summary>
    [Serializable]
    public class LogicBlockShipCompSpaceObjectClient4Self : LogicBlockShipCompSpaceObjectClient
    {
        public LogicBlockShipCompSpaceObjectClient4Self()
        {
        }
    }
}
