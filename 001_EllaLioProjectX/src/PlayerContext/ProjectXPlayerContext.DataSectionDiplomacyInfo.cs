using System;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// The player's own friend and enemy lists (players, guilds, alliances), kept as the
        /// guild's are.
        /// </summary>
        [Serializable]
        public class DataSectionDiplomacyInfo : GuildDiplomacyInfoDataSection, IDiplomacyDataContainer
        {
            /// <summary>
            /// The diplomacy section message carries its version alone.
            /// </summary>
            public void InitDiplomacyInfo(DSPlayerDiplomacyInfoNtf msg)
            {
                SetVersion((ushort)msg.Version);
            }

            public ushort GetVersion()
            {
                return Version;
            }
        }
    }
}
