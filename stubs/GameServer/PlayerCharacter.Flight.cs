// Stand-in for the game server: a character's ship in space.
using EllaLio.ProjectX.SimSolarSystemNs;

namespace GameServer
{
    public partial class PlayerCharacter
    {
        // While the character is in space: its ship in the solar system's simulation.
        public SimSpaceShip SpaceShip;
        // Where the ship is headed to leave the solar system: a star gate to go through or a
        // station to dock at (ShipNavigationCmdReq, or the move to use the gate or enter the
        // station).
        public SpaceNavigation Navigation;
        // The mother ship's base, where the hangars are; a ship docked at another station stays
        // with its pilot there.
        public int BaseSolarSystemId;
        public int BaseStationId;
        // The base's move to another station while it charges (RedployStartReq); null for none.
        public EllaLio.ProjectX.Common.MSRedeployInfo Redeploy;
        // The star map row a route ends at in its last solar system (a strike or navigation to a
        // station, star gate, star or planet, or the wormhole gate): its type and galaxy id (0 for
        // the wormhole gate); None for none.
        public EllaLio.ProjectX.Common.NavigationNodeType RouteDestType;
        public int RouteDestId;
        // The quest whose scene a route ends at (a quest's navigation from space); 0 for none.
        public int RouteDestQuestInstanceId;
        // Until when the character is a criminal after an illegal attack (ResetJustCrime).
        public System.DateTime JustCrimeEndTime;

        public class SpaceNavigation
        {
            public enum Step { Jumping, JumpEnded, Approaching, AtTarget, TeleportPrepared }

            public bool IsStation;
            public int DestSolarSystemId;
            // The gate's or station's galaxy id.
            public int DestId;
            public Step State;
        }

        /// <summary>
        /// The current ship is in space with its pilot, or docked with him away from the base;
        /// every other ship is in its hangar.
        /// </summary>
        public EllaLio.ProjectX.Common.ShipState ShipStateOf(HangarShip ship)
        {
            if (ship.InstanceId != CurrShipInstanceId)
            {
                return EllaLio.ProjectX.Common.ShipState.InHangar;
            }
            return IsInSpace ? EllaLio.ProjectX.Common.ShipState.InSpaceWithPlayer
                : SpaceStationId != BaseStationId ? EllaLio.ProjectX.Common.ShipState.InStationWithPlayer : EllaLio.ProjectX.Common.ShipState.InHangar;
        }

        public HangarShip FindShip(ulong instanceId)
        {
            return Ships.Find(ship => ship.InstanceId == instanceId);
        }
    }
}
