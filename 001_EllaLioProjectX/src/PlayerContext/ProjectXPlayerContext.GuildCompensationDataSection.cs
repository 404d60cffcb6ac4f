using System;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// One loss compensation of the guild, cached on its own so it is stored and loaded apart
        /// from the others.
        /// </summary>
        [Serializable]
        public class GuildCompensationDataSection : DataSection
        {
            public LossCompensation m_compensation;

            public GuildCompensationDataSection()
            {
            }

            public GuildCompensationDataSection(LossCompensation compensation)
            {
                m_compensation = compensation;
            }

            public ulong GetInstanceId()
            {
                return m_compensation == null ? 0UL : m_compensation.m_InstanceId;
            }
        }
    }
}
