/*
 * Holds two lists of guild moments: a full list that grows at either end as batches arrive, and a
 * brief list that is replaced whole together with a version number. Updates to the full list skip
 * null entries and any moment whose m_seqId is already held. Both update methods mark the section
 * dirty afterwards. The getters hand out the live lists, so a caller that edits them changes this
 * section's state without SetDirty being called.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// The guild's moments, newest first, and the brief list the main panel shows with its
        /// version.
        /// </summary>
        [Serializable]
        public class GuildMomentsDataSection : DataSection
        {
            /// <summary>
            /// Readonly, so the reference handed out by the getter stays the same across every
            /// update.
            /// </summary>
            private readonly List<GuildMomentsInfo> m_momentsInfoList;
            private readonly List<GuildMomentsInfo> m_momentsBriefInfoList;
            private uint m_momentsBriefInfoVersion;

            public GuildMomentsDataSection()
            {
                m_momentsInfoList = new List<GuildMomentsInfo>();
                m_momentsBriefInfoList = new List<GuildMomentsInfo>();
            }

            public List<GuildMomentsInfo> GetGuildMomentsInfoList()
            {
                return m_momentsInfoList;
            }

            public List<GuildMomentsInfo> GetGuildMomentsBriefInfoList()
            {
                return m_momentsBriefInfoList;
            }

            public uint GetGuildMomentsBriefInfoVersion()
            {
                return m_momentsBriefInfoVersion;
            }

            /// <summary>
            /// Older moments go to the end of the list, newer ones to its front, each kept in the
            /// order given; a moment already held (same sequence id) is not added again.
            /// </summary>
            public void UpdateGuildMomentsInfoList(List<GuildMomentsInfo> momentsInfoList, bool isOlder)
            {
                if (momentsInfoList == null)
                {
                    return;
                }
                var newMoments = new List<GuildMomentsInfo>();
                foreach (GuildMomentsInfo info in momentsInfoList)
                {
                    // The check runs against moments already held. For example, held ids 5 and 4
                    // with incoming 4 and 3 add only 3.
                    if (info != null && !m_momentsInfoList.Exists(m => m.m_seqId == info.m_seqId))
                    {
                        newMoments.Add(info);
                    }
                }
                if (isOlder)
                {
                    m_momentsInfoList.AddRange(newMoments);
                }
                else
                {
                    // Inserting the whole batch at index 0 keeps its own order at the front. For
                    // example, held 5, 4 plus newer 7, 6 gives 7, 6, 5, 4.
                    m_momentsInfoList.InsertRange(0, newMoments);
                }
                SetDirty();
            }

            public void UpdateGuildMomentsBriefInfoList(List<GuildMomentsInfo> momentsBriefInfoList, uint momentsBriefInfoVersion)
            {
                // Clearing comes first, so a null list leaves the brief list empty while the
                // version is still updated.
                m_momentsBriefInfoList.Clear();
                if (momentsBriefInfoList != null)
                {
                    m_momentsBriefInfoList.AddRange(momentsBriefInfoList);
                }
                m_momentsBriefInfoVersion = momentsBriefInfoVersion;
                SetDirty();
            }
        }
    }
}
