/*
 * Provides in-place sorting extensions for guild lists. Alliance members are ordered with the
 * leader guild first and the player's own guild second. Other guild lists group guilds by alliance
 * id, and unaffiliated guilds that were invited come first.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.UI
{
    public static class GuildListSorter
    {
        public static void SortAllianceMember(this AllianceInfo allianceInfo)
        {
            // Stays 0 when there is no player context, so no guild takes the second slot unless
            // its id is 0.
            uint selfGuildId = 0;
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                selfGuildId = playerContext.GetLBGuild().GetGuildId();
            }
            uint leaderGuildId = allianceInfo.m_basicInfo.m_leaderGuildId;
            allianceInfo.m_memberList.Sort((guildA, guildB) =>
            {
                // The sort key is 0 for the leader, 1 for the player's guild and id+2 for any
                // other. For example, leader 50, own guild 7 and others 3 and 9 give keys 0, 1, 5
                // and 11, so the order is 50, 7, 3, 9.
                uint sortId_A = guildA.m_guildId == leaderGuildId ? 0 : (guildA.m_guildId == selfGuildId ? 1 : guildA.m_guildId + 2);
                uint sortId_B = guildB.m_guildId == leaderGuildId ? 0 : (guildB.m_guildId == selfGuildId ? 1 : guildB.m_guildId + 2);
                return sortId_A.CompareTo(sortId_B);
            });
        }

        //guildId 排序
        public static void SortGuildList(this List<GuildSimplestInfo> guildList, List<uint> invitedGuildIds)
        {
            guildList.Sort((guildA, guildB) =>
            {
                // 如果two个公会都没加入任何军团，优先显示被邀请的公会
                if (guildA.m_allianceId == 0 && guildB.m_allianceId == 0)
                {
                    if (invitedGuildIds.Contains(guildA.m_guild) && !invitedGuildIds.Contains(guildB.m_guild))
                    {
                        return -1;
                    }

                    if (invitedGuildIds.Contains(guildB.m_guild) && !invitedGuildIds.Contains(guildA.m_guild))
                    {
                        return 1;
                    }

                    return guildA.m_guild.CompareTo(guildB.m_guild);
                }


                // Alliance id 0 means no alliance, so unaffiliated guilds sort ahead of allied
                // ones. For example, alliance 0 against alliance 3 returns -1.
                return guildA.m_allianceId.CompareTo(guildB.m_allianceId);
            });
        }
    }
}
