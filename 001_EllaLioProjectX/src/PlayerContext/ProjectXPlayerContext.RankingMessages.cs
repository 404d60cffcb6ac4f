/*
 * Turns the server's reply to a ranking query into a client ranking list and raises an event with
 * the reply's result code. The player, guild and alliance entries are each converted from protocol
 * types and put into one list. That list goes to the ranking block's cache along with the list
 * type and the reply's top count. The cache is written only when the result is 0, but listeners
 * are told on every result.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// Ranking lists of players, guilds and alliances, kept in the ranking block's cache for the
    /// ranking screens.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// Receives the raw Result from the ack; a non-zero value means no list was cached for this
        /// reply.
        /// </summary>
        public event Action<int> EventOnGetRankingListInfoAck;

        /// <summary>
        /// The list takes the player, guild or alliance entries the ack carries, in their order.
        /// </summary>
        public void OnRankingListInfoQueryAck(RankingListInfoQueryAck ack)
        {
            RankingListType rankingType = (RankingListType)ack.RankingListType;
            Debug.Log(string.Format("OnRankingListInfoQueryAck Result:{0} RankingListType:{1} QueryTopNum:{2}", ack.Result, rankingType, ack.QueryTopNum));
            // On failure no list is built and the cache is left as it was, but the event below
            // still fires.
            if (ack.Result == 0)
            {
                RankingListInfo listInfo = new RankingListInfo();
                listInfo.m_type = rankingType;
                listInfo.m_score = ack.Score;
                listInfo.m_currRank = ack.CurrRank;
                // Entries are appended players first, then guilds, then alliances; for example,
                // two players and one guild end up at indices 0, 1 and 2 in that order.
                listInfo.m_targetList = new List<RankingTargetInfo>();
                foreach (ProRankingPlayerInfo proPlayer in ack.PlayerList)
                {
                    RankingPlayerBasicInfo player = new RankingPlayerBasicInfo();
                    player.m_gameUserId = proPlayer.GameUserId;
                    player.m_avatarId = proPlayer.AvatarId;
                    player.m_profession = (ProfessionType)proPlayer.Profession;
                    player.m_level = proPlayer.Level;
                    player.m_playerName = proPlayer.PlayerName;
                    player.m_guildCodeName = proPlayer.GuildCodeName;
                    player.m_guildId = proPlayer.GuildId;
                    listInfo.m_targetList.Add(new RankingTargetInfo() { m_target = player, m_updateTime = proPlayer.UpdateTime, m_score = proPlayer.Score });
                }
                foreach (ProRankingGuildInfo proGuild in ack.GuildList)
                {
                    RankingGuildBasicInfo guild = new RankingGuildBasicInfo();
                    guild.m_guild = proGuild.GuildId;
                    guild.m_name = proGuild.Name;
                    guild.m_codeName = proGuild.CodeName;
                    // When the entry carries no logo, the conversion is skipped and m_logoInfo
                    // keeps its default.
                    if (proGuild.LogoInfo != null)
                    {
                        guild.m_logoInfo = CommonLogicUtil.Convert2GuildLogoInfo(proGuild.LogoInfo);
                    }
                    listInfo.m_targetList.Add(new RankingTargetInfo() { m_target = guild, m_updateTime = proGuild.UpdateTime, m_score = proGuild.Score });
                }
                foreach (ProRankingAllianceInfo proAlliance in ack.AllianceList)
                {
                    RankingAllianceBasicInfo alliance = new RankingAllianceBasicInfo();
                    alliance.m_allianceId = proAlliance.AllianceId;
                    alliance.m_name = proAlliance.Name;
                    if (proAlliance.LogoInfo != null)
                    {
                        alliance.m_logoInfo = CommonLogicUtil.Convert2AllianceLogoInfo(proAlliance.LogoInfo);
                    }
                    listInfo.m_targetList.Add(new RankingTargetInfo() { m_target = alliance, m_updateTime = proAlliance.UpdateTime, m_score = proAlliance.Score });
                }
                // The top count passed here is the one echoed in the ack, not one kept from the
                // request.
                m_lbRankingListClient.AddRankingListInfoToCache(rankingType, ack.QueryTopNum, listInfo);
            }
            // Raised after the cache write, so on success handlers can already read the new list
            // from the ranking block.
            EventOnGetRankingListInfoAck?.Invoke(ack.Result);
        }
    }
}
