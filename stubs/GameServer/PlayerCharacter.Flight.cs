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

        public class SpaceNavigation
        {
            public enum Step { Jumping, JumpEnded, Approaching, AtTarget, TeleportPrepared }

            public bool IsStation;
            public int DestSolarSystemId;
            // The gate's or station's galaxy id.
            public int DestId;
            public Step State;
        }

        public HangarShip FindShip(ulong instanceId)
        {
            return Ships.Find(ship => ship.InstanceId == instanceId);
        }
    }
}
