/*
 * Applies diplomacy changes to the player's diplomacy data container, which Initialize takes from
 * the player context and which must be set before PlayerDiplomacyUpdate runs. One operation can
 * touch a player, a guild and an alliance at once; a null or empty user id, or a zero guild or
 * alliance id, skips that target.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockDiplomacyBase
    {
        protected ILBPlayerContext m_playerCtx = null;
        protected IDiplomacyDataContainer m_dc = null;

        #region Initialize

        public LogicBlockDiplomacyBase()
        {
        }

        /// <summary>
        /// The base version always returns true; until it runs m_dc is null, and
        /// PlayerDiplomacyUpdate dereferences it whenever a target id is given.
        /// </summary>
        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_playerCtx = lbPlayerCtx;
            m_dc = lbPlayerCtx.GetPlayerDiplomacyDC();

            return true;
        }

        public virtual bool PostInitialize()
        {
            return true;
        }
        #endregion Initialize

        /// <summary>
        /// Adding a friend first removes the target from the enemy list, and adding an enemy first
        /// removes it from the friendly list, so these two operations never leave a target on both
        /// lists. Remove operations touch only their own list. An operation type outside the four
        /// cases does nothing.
        /// </summary>
        protected void PlayerDiplomacyUpdate(DeplomacyOptType optType,
            string playerGameUserId, uint guildId, uint allienceId)
        {
            switch (optType)
            {
                case DeplomacyOptType.FriendAdd:
                    {
                        if (!string.IsNullOrEmpty(playerGameUserId))
                        {
                            m_dc.DiplomacyRemoveEnemyPlayer(playerGameUserId);
                            m_dc.DiplomacyAddFriendlyPlayer(playerGameUserId);
                        }

                        if (0 != guildId)
                        {
                            m_dc.DiplomacyRemoveEnemyGuild(guildId);
                            m_dc.DiplomacyAddFriendlyGuild(guildId);
                        }

                        if (0 != allienceId)
                        {
                            m_dc.DiplomacyRemoveEnemyAllience(allienceId);
                            m_dc.DiplomacyAddFriendlyAllience(allienceId);
                        }
                    }
                    break;
                // Removes each given target from the friendly list only; its enemy status is left
                // as it was.
                case DeplomacyOptType.FriendRemove:
                    {
                        if (!string.IsNullOrEmpty(playerGameUserId))
                        {
                            m_dc.DiplomacyRemoveFriendlyPlayer(playerGameUserId);
                        }

                        if (0 != guildId)
                        {
                            m_dc.DiplomacyRemoveFriendlyGuild(guildId);
                        }

                        if (0 != allienceId)
                        {
                            m_dc.DiplomacyRemoveFriendlyAllience(allienceId);
                        }
                    }
                    break;
                // Mirror of FriendAdd: each given target leaves the friendly list before joining
                // the enemy list.
                case DeplomacyOptType.EnemyAdd:
                    {
                        if (!string.IsNullOrEmpty(playerGameUserId))
                        {
                            m_dc.DiplomacyRemoveFriendlyPlayer(playerGameUserId);
                            m_dc.DiplomacyAddEnemyPlayer(playerGameUserId);
                        }

                        if (0 != guildId)
                        {
                            m_dc.DiplomacyRemoveFriendlyGuild(guildId);
                            m_dc.DiplomacyAddEnemyGuild(guildId);
                        }

                        if (0 != allienceId)
                        {
                            m_dc.DiplomacyRemoveFriendlyAllience(allienceId);
                            m_dc.DiplomacyAddEnemyAllience(allienceId);
                        }
                    }
                    break;
                case DeplomacyOptType.EnemyRemove:
                    {
                        if (!string.IsNullOrEmpty(playerGameUserId))
                        {
                            m_dc.DiplomacyRemoveEnemyPlayer(playerGameUserId);
                        }

                        if (0 != guildId)
                        {
                            m_dc.DiplomacyRemoveEnemyGuild(guildId);
                        }

                        if (0 != allienceId)
                        {
                            m_dc.DiplomacyRemoveEnemyAllience(allienceId);
                        }
                    }
                    break;
            }
        }
    }
}
