/*
 * Chat ban state: normal and silent bans, each checked against a caller-supplied current time;
 * only Ban takes a reason string.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    public interface IChatDataContainer
    {
        // Ban
        bool IsBanned(DateTime currentTime);
        void Ban(DateTime bannedTime, string bannedReason);
        DateTime GetBannedTime();
        void Unban();

        // SilentlyBan
        bool IsSilentlyBanned(DateTime currentTime);
        void SilentBan(DateTime bannedTime);
        void SilentUnban();
    }
}
