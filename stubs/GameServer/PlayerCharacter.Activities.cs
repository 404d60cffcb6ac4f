// Stand-in for the game server: one character's daily activities (how often each was played), its vitality and the vitality rewards taken.
using System.Collections.Generic;

namespace GameServer
{
    public partial class PlayerCharacter
    {
        // ActivityType -> times played; each play adds its ConfigDataActivityInfo.Vitality.
        public readonly Dictionary<int, int> ActivityPlayedCounts = new Dictionary<int, int>();
        public int Vitality;
        // The indexes (places in ConfigDataVitalityRewardInfo) of the vitality rewards taken.
        public readonly List<int> VitalityRewardsGot = new List<int>();
    }
}
