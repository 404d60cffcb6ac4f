// Stand-in for the game server: a character's ship in space.
using EllaLio.ProjectX.SimSolarSystemNs;

namespace GameServer
{
    public partial class PlayerCharacter
    {
        // While the character is in space: its ship in the solar system's simulation.
        public SimSpaceShip SpaceShip;

        public HangarShip FindShip(ulong instanceId)
        {
            return Ships.Find(ship => ship.InstanceId == instanceId);
        }
    }
}
