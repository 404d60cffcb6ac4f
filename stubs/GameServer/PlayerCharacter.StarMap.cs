// Stand-in for the game server: the route a character's ship follows over the star gates.
using System.Collections.Generic;

namespace GameServer
{
    public partial class PlayerCharacter
    {
        // The solar systems of the route the ship follows (from the star map's strike), the
        // current one first; null for none.
        public List<int> Route;
        // The solar system in which the route's last leg to a star gate was started.
        public int RouteLegSolarSystemId;
    }
}
