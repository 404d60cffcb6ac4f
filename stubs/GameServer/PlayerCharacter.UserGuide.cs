// Stand-in for the game server: what a character has done of the user guide.
using System.Collections.Generic;

namespace GameServer
{
    public partial class PlayerCharacter
    {
        // The user guide step groups the character has completed, and the last step it reported.
        public readonly HashSet<int> UserGuideCompletedGroups = new HashSet<int>();
        public int UserGuideLastStepId;
    }
}
