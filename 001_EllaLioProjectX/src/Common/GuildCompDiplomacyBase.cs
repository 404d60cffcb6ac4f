using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's diplomacy: the players, guilds and alliances it counts as friends or enemies.
    /// Putting someone on one side takes them off the other; taking them off a side leaves the
    /// other side alone.
    /// </summary>
    [Serializable]
    public class GuildCompDiplomacyBase : GuildCompBase, IGuildCompDiplomacyBase
    {
        public GuildCompDiplomacyBase(IGuildCompOwnerBase owner)
            : base(owner)
        {
        }

        public DiplomacyInfo GetDiplomacyInfo()
        {
            return DC.GetDiplomacyInfo();
        }

        /// <summary>
        /// Applies one diplomacy change. Empty ids (null or empty user id, guild or alliance 0)
        /// are skipped, so one change may name a player, a guild and an alliance at once.
        /// </summary>
        protected void GuildDiplomacyUpdateImpl(DeplomacyOptType optType, string playerGameUserId, uint guildId, uint allienceId)
        {
            ApplyDiplomacyUpdate(DC, optType, playerGameUserId, guildId, allienceId);
        }

        /// <summary>
        /// The change applied to any diplomacy container (the client guild's keeps no component).
        /// </summary>
        public static void ApplyDiplomacyUpdate(IDiplomacyDataContainer dc, DeplomacyOptType optType, string playerGameUserId, uint guildId, uint allienceId)
        {
            bool hasPlayer = !string.IsNullOrEmpty(playerGameUserId);
            switch (optType)
            {
                case DeplomacyOptType.FriendAdd:
                    if (hasPlayer) { dc.DiplomacyRemoveEnemyPlayer(playerGameUserId); dc.DiplomacyAddFriendlyPlayer(playerGameUserId); }
                    if (guildId != 0) { dc.DiplomacyRemoveEnemyGuild(guildId); dc.DiplomacyAddFriendlyGuild(guildId); }
                    if (allienceId != 0) { dc.DiplomacyRemoveEnemyAllience(allienceId); dc.DiplomacyAddFriendlyAllience(allienceId); }
                    break;
                case DeplomacyOptType.FriendRemove:
                    if (hasPlayer) { dc.DiplomacyRemoveFriendlyPlayer(playerGameUserId); }
                    if (guildId != 0) { dc.DiplomacyRemoveFriendlyGuild(guildId); }
                    if (allienceId != 0) { dc.DiplomacyRemoveFriendlyAllience(allienceId); }
                    break;
                case DeplomacyOptType.EnemyAdd:
                    if (hasPlayer) { dc.DiplomacyRemoveFriendlyPlayer(playerGameUserId); dc.DiplomacyAddEnemyPlayer(playerGameUserId); }
                    if (guildId != 0) { dc.DiplomacyRemoveFriendlyGuild(guildId); dc.DiplomacyAddEnemyGuild(guildId); }
                    if (allienceId != 0) { dc.DiplomacyRemoveFriendlyAllience(allienceId); dc.DiplomacyAddEnemyAllience(allienceId); }
                    break;
                case DeplomacyOptType.EnemyRemove:
                    if (hasPlayer) { dc.DiplomacyRemoveEnemyPlayer(playerGameUserId); }
                    if (guildId != 0) { dc.DiplomacyRemoveEnemyGuild(guildId); }
                    if (allienceId != 0) { dc.DiplomacyRemoveEnemyAllience(allienceId); }
                    break;
            }
        }
    }
}
