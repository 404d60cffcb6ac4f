// Stand-in for the game server: one character's faction credit and action plan activities.
using System.Collections.Generic;

namespace GameServer
{
    public partial class PlayerCharacter
    {
        // The credit the character holds with each faction (ConfigDataFactionInfo id), filled
        // from the factions' defaults the first time the section is sent.
        public readonly Dictionary<int, float> FactionCredits = new Dictionary<int, float>();
        public int FactionVersion = NewFirstVersion();
        public int ActivityVersion = NewFirstVersion();
        // The level rewards (contracts) signed with each faction: faction id -> reward ids.
        public readonly Dictionary<int, HashSet<int>> FactionLevelRewardsGot = new Dictionary<int, HashSet<int>>();
    }
}
