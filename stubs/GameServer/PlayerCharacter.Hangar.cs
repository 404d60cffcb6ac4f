// Stand-in for the game server: the character's hangar state (the current ship).
namespace GameServer
{
    public partial class PlayerCharacter
    {
        // The ship the character flies (DSPlayerSpaceBasicNtf.ShipInstanceId); 0 for none.
        public ulong CurrShipInstanceId;

        public HangarShip FindShipByIndex(int hangarIndex)
        {
            foreach (var ship in Ships)
            {
                if (ship.Index == hangarIndex)
                {
                    return ship;
                }
            }
            return null;
        }
    }
}
