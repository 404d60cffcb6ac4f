// Stand-in for the game server: what a character has done of the user guide.
using System.Collections.Generic;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class PlayerCharacter
    {
        // The user guide step groups the character has completed, and the last step it reported;
        // the section's version moves on with each group completed.
        public readonly HashSet<int> UserGuideCompletedGroups = new HashSet<int>();
        public int UserGuideLastStepId;
        public int UserGuideVersion;

        /// <summary>
        /// Keeps the group as completed (again changes nothing). A group the client saved moved
        /// the client's section version on as well; one the server completes alone makes the
        /// versions differ, so the next PlayerInfoInit sends the section.
        /// </summary>
        public void CompleteUserGuideGroup(int groupId)
        {
            if (UserGuideCompletedGroups.Add(groupId))
            {
                UserGuideVersion++;
            }
        }

        public DSUserGuideStepInfoNtf BuildUserGuideStepInfoNtf()
        {
            var ntf = new DSUserGuideStepInfoNtf { Version = UserGuideVersion };
            ntf.CompletedGroupList.AddRange(UserGuideCompletedGroups);
            return ntf;
        }
    }
}
