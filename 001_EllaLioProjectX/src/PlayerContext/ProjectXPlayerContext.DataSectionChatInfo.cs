using System;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// The player's chat bans: an open ban (the player is told, with its reason) and a silent
        /// one (the player's messages reach no one else). Each lasts until its end time.
        /// </summary>
        [Serializable]
        public class DataSectionChatInfo : DataSection, IChatDataContainer
        {
            private DateTime m_bannedTime;
            private string m_bannedReason;
            private DateTime m_silentlyBannedTime;

            public DataSectionChatInfo()
            {
                m_bannedTime = DateTime.MinValue;
                m_silentlyBannedTime = DateTime.MinValue;
            }

            /// <summary>
            /// The chat section message carries its version alone.
            /// </summary>
            public void InitPlayerChatInfo(DSChatNtf msg)
            {
                SetVersion((ushort)msg.Version);
            }

            public bool IsBanned(DateTime currentTime)
            {
                return currentTime < m_bannedTime;
            }

            public void Ban(DateTime bannedTime, string bannedReason)
            {
                m_bannedTime = bannedTime;
                m_bannedReason = bannedReason;
                SetDirty();
            }

            public DateTime GetBannedTime()
            {
                return m_bannedTime;
            }

            public string GetBannedReason()
            {
                return m_bannedReason;
            }

            public void Unban()
            {
                m_bannedTime = DateTime.MinValue;
                m_bannedReason = null;
                SetDirty();
            }

            public bool IsSilentlyBanned(DateTime currentTime)
            {
                return currentTime < m_silentlyBannedTime;
            }

            public void SilentBan(DateTime bannedTime)
            {
                m_silentlyBannedTime = bannedTime;
                SetDirty();
            }

            public void SilentUnban()
            {
                m_silentlyBannedTime = DateTime.MinValue;
                SetDirty();
            }
        }
    }
}
