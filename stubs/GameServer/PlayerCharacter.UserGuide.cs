// Stand-in for the game server: what a character has done of the user guide.
using System.Collections.Generic;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class PlayerCharacter
    {
        // The user guide step groups the character has completed, and the last step it reported.
        // The section's version moves on with each group completed, as the client's does.
        public readonly HashSet<int> UserGuideCompletedGroups = new HashSet<int>();
        public int UserGuideLastStepId;
        public int UserGuideVersion;

        public DSUserGuideStepInfoNtf BuildUserGuideStepInfoNtf()
        {
            var ntf = new DSUserGuideStepInfoNtf { Version = UserGuideVersion };
            ntf.CompletedGroupList.AddRange(UserGuideCompletedGroups);
            return ntf;
        }
    }
}
