using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public static partial class CommonLogicUtil
    {
        /// <summary>
        /// Whether a player ship of this type may take part (a quest, signal or scene's ship type
        /// limit). A missing or empty limit lets every type in.
        /// </summary>
        public static bool IsMatchShipTypeLimitForPlayerShip(List<ShipType> shipTypeLimit, ShipType shipType)
        {
            return IsMatchShipTypeLimit(shipTypeLimit, shipType);
        }

        /// <summary>
        /// The same rule for the ship a wingman captain flies.
        /// </summary>
        public static bool IsMatchShipTypeLimitForWingManShip(List<ShipType> shipTypeLimit, ShipType shipType)
        {
            return IsMatchShipTypeLimit(shipTypeLimit, shipType);
        }

        /// <summary>
        /// The same rule for the ship a hired captain flies on a delegated mission.
        /// </summary>
        public static bool IsMatchShipTypeLimitForHiredCaptainShip(List<ShipType> shipTypeLimit, ShipType shipType)
        {
            return IsMatchShipTypeLimit(shipTypeLimit, shipType);
        }

        /// <summary>
        /// Whether a player ship of this grand faction may take part. A missing or empty limit lets
        /// every faction in.
        /// </summary>
        public static bool IsMatchShipGrandFactionLimitForPlayerShip(List<GrandFaction> grandFactionLimit, GrandFaction grandFaction)
        {
            return grandFactionLimit == null || grandFactionLimit.Count == 0 || grandFactionLimit.Contains(grandFaction);
        }

        private static bool IsMatchShipTypeLimit(List<ShipType> shipTypeLimit, ShipType shipType)
        {
            return shipTypeLimit == null || shipTypeLimit.Count == 0 || shipTypeLimit.Contains(shipType);
        }

        /// <summary>
        /// Whether a ship this far from a target (a star gate, a space station or another object
        /// in space) may jump to it: closer than the configured least jump distance
        /// (CanJumpDistanceMin) it has to fly there instead.
        /// </summary>
        public static bool IsJumpValidForDistance(object target, double distance)
        {
            ConfigDataConfigableConst minDistance = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(
                (int)ConfigableConstId.ConfigableConstId_CanJumpDistanceMin);
            if (minDistance == null)
            {
                return true;
            }
            return distance >= minDistance.Value;
        }
    }
}
