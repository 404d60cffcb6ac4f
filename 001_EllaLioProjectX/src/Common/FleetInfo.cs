using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A fleet the player has named in the fleet list, with the instance ids of the ships in its
    /// slots (0 marks an empty slot).
    /// </summary>
    [Serializable]
    public class FleetInfo
    {
        /// <summary>
        /// ModifyFleet writes a fleet's ships by slot index and accepts at most this many.
        /// </summary>
        public const int ShipSlotCount = 5;

        public string m_name;
        public List<ulong> m_shipInstanceIdList = new List<ulong>(new ulong[ShipSlotCount]);
    }
}
