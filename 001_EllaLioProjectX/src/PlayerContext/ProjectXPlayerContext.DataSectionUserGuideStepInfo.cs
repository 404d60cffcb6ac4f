/*
 * Keeps the set of user guide step group ids the player has completed. The init method replaces
 * the whole set with the server's list and takes its version. After that, single groups are added
 * or removed, and each of those calls hands SetDirtyWhen whether the set actually changed. Adding
 * a group that is already present, or removing one that is absent, passes false.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// The user guide step groups the player has completed.
        /// </summary>
        [Serializable]
        public class DataSectionUserGuideStepInfo : DataSection, IUserGuideDataContainer
        {
            private readonly HashSet<int> m_completedGroupSet;

            public DataSectionUserGuideStepInfo()
            {
                m_completedGroupSet = new HashSet<int>();
            }

            /// <summary>
            /// The server's section replaces the completed groups the client holds.
            /// </summary>
            public void InitDataSectionUserGuideSteptInfo(DSUserGuideStepInfoNtf msg)
            {
                // Clearing before the union makes the server list replace the set; duplicate ids
                // in the message collapse into one.
                m_completedGroupSet.Clear();
                m_completedGroupSet.UnionWith(msg.CompletedGroupList);
                SetVersion((ushort)msg.Version);
            }

            public bool IsStepGroupAlreadyCompleted(int groupId)
            {
                return m_completedGroupSet.Contains(groupId);
            }

            public void SaveGroup4Completed(int currGroup)
            {
                // HashSet.Add returns false when the group is already in the set.
                SetDirtyWhen(m_completedGroupSet.Add(currGroup));
            }

            public void ResetGroup2NotComplete(int groupId)
            {
                // Remove returns false when the group was not in the set.
                SetDirtyWhen(m_completedGroupSet.Remove(groupId));
            }
        }
    }
}
