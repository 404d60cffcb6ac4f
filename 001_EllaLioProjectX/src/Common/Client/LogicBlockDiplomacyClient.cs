/*
 * Client-side diplomacy logic that keeps the player's personal friend and enemy lists of players,
 * guilds and alliances through the inherited container m_dc. It combines these lists with guild
 * and alliance standing into a DiplomacyState, then maps that together with an IFF state to the
 * TargetListViewState shown for each target in view. Per-target view states are cached by object
 * id and filled by the own ship's IFF events, which must be hooked with the Reg methods and
 * unhooked with the UnReg ones.
 */
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockDiplomacyClient : LogicBlockDiplomacyBase   
    {
        /// <summary>
        /// Caches the view state for each target object id. Entries are overwritten on every update
        /// and leave only through RemoveDiplomacyIFFStateByTargetId.
        /// </summary>
        public Dictionary<uint, TargetListViewState> m_targetListViewStateDict = new Dictionary<uint, TargetListViewState>();
        /// <summary>
        /// Raised by OnEventOnTargetEnterIFF when IFF reports a target as Neutral but the diplomacy
        /// lists make it Enemy.
        /// </summary>
        public event Action<ILBSpaceTarget, IFFState> EventIFFSetTarget2Enemy;

        /// <summary>
        /// The server's list version is stored only after the base update has been applied.
        /// </summary>
        public void PlayerDiplomacyUpdate(DeplomacyOptType optType, string playerGameUserId, uint guildId, uint allienceId, ushort version)
        {
            base.PlayerDiplomacyUpdate(optType, playerGameUserId, guildId, allienceId);
            this.m_dc.SetVersion(version);
        }

        /// <summary>
        /// Hands back the list held in the diplomacy info; this method makes no copy, so caller
        /// changes reach the stored list.
        /// </summary>
        public List<string> GetPlayerDiplomacyFriendPlayerIdList()
        {
            return m_dc.GetDiplomacyInfo().m_friendlyPlayer;
        }

        public List<uint> GetPlayerDiplomacyFriendGuildIdList()
        {
            return m_dc.GetDiplomacyInfo().m_friendlyGuild;
        }

        public List<uint> GetPlayerDiplomacyFriendAllienceIdList()
        {
            return m_dc.GetDiplomacyInfo().m_friendlyAllience;
        }

        public List<string> GetPlayerDiplomacyEnemyPlayerIdList()
        {
            return m_dc.GetDiplomacyInfo().m_enemyPlayer;
        }

        public List<uint> GetPlayerDiplomacyEnemyGuildIdList()
        {
            return m_dc.GetDiplomacyInfo().m_enemyGuild;
        }

        public List<uint> GetPlayerDiplomacyEnemyAllienceIdList()
        {
            return m_dc.GetDiplomacyInfo().m_enemyAllience;
        }

        /// <summary>
        /// Ids with no cached entry, such as a target never passed to
        /// UpdateTargetDiplomacyIFFState, read as DiplomacyNeutral.
        /// </summary>
        public TargetListViewState GetTargetListViewStateForTargetInView(uint targetOjbId)
        {
            TargetListViewState ret;
            if (m_targetListViewStateDict.TryGetValue(targetOjbId, out ret))
            {
                return ret;
            }
            return TargetListViewState.DiplomacyNeutral;
        }

        public void UpdateTargetDiplomacyIFFState(ILBSpaceTarget target, IFFState IFFState)
        {
            // Indexer assignment adds or replaces the entry, so repeated updates for one id keep
            // only the latest state.
            m_targetListViewStateDict[target.GetObjectId()] = CalcTargetListViewState(target, IFFState);
        }

        public void RemoveDiplomacyIFFStateByTargetId(uint targetObjId)
        {
            m_targetListViewStateDict.Remove(targetObjId);
        }

        /// <summary>
        /// IFF wins over diplomacy: an IFF Enemy or Friend is returned directly, and only other IFF
        /// states fall through to the diplomacy lists. An IFF Friend shows as Friend, while a
        /// diplomacy friend shows as DiplomacyFriendly.
        /// </summary>
        public TargetListViewState CalcTargetListViewState(ILBSpaceTarget target, IFFState IFFState)
        {
            if (IFFState == EllaLio.ProjectX.Common.IFFState.Enemy)
            {
                return TargetListViewState.Enemy;
            }

            if (IFFState == EllaLio.ProjectX.Common.IFFState.Friend)
            {
                return TargetListViewState.Friend;
            }

            DiplomacyState diplomacyState = DiplomacyState.None;
            ILBInSpacePlayerShip playerShip = null;
            // A hired captain ship is judged by its master player ship, so it takes on that
            // player's personal, guild and alliance standing.
            if (target.IsPlayerShip())
            {
                playerShip = ((ILBInSpacePlayerShip)target);
            }
            else if (target.IsHiredCaptainShip())
            {
                playerShip = ((ILBInSpaceNpcShip)target).GetLBWingShipCtrlStub().GetMasterShip();
            }

            // Reached for non-player targets and for captain ships whose master is null.
            // string.Empty makes the personal player checks skip, so only guild and alliance ids
            // count.
            if (playerShip == null)
            {
                var tempTarget = (target as ILBInSpaceShip);
                diplomacyState = this.CalcDiplomacyState(string.Empty, tempTarget.GetLBGuildInfo().GetGuildId(), tempTarget.GetLBGuildInfo().GetAllianceId());
            }
            else
            {
                diplomacyState = this.CalcDiplomacyState(playerShip.GetLBPlayerInfo().GetPlayerGameUserId(), playerShip.GetLBGuildInfo().GetGuildId(), playerShip.GetLBGuildInfo().GetAllianceId());
            }

            if (diplomacyState == DiplomacyState.Enemy)
            {
                return TargetListViewState.Enemy;
            }

            if (diplomacyState == DiplomacyState.Friend)
            {
                return TargetListViewState.DiplomacyFriendly;
            }

            if (diplomacyState == DiplomacyState.Neutral)
            {
                return TargetListViewState.DiplomacyNeutral;
            }

            // Any other state, for example None, also shows as DiplomacyNeutral.
            return TargetListViewState.DiplomacyNeutral;
        }

        /// <summary>
        /// Enemy from guild or personal standing beats every Friend source, and sharing the
        /// player's alliance can only add Friend. Example: a target in the player's own alliance
        /// whose guild is on the personal enemy list comes out Enemy.
        /// </summary>
        public DiplomacyState CalcDiplomacyState(string playerId, uint guildId, uint allianceId)
        {
            DiplomacyState guildState = ((LogicBlockGuildClient)m_playerCtx.GetLBGuild()).GetGuildDiplomacyState(playerId, guildId, allianceId);
            DiplomacyState allianceState = DiplomacyState.Neutral;
            // allianceId 0 means no alliance, so two players without an alliance are not counted
            // as allies.
            if (allianceId > 0 && ((LogicBlockGuildClient)m_playerCtx.GetLBGuild()).GetAllianceId() == allianceId)
            { 
                allianceState = DiplomacyState.Friend;
            }
            DiplomacyState personalState = CalcPersonalDiplomacyState(playerId, guildId, allianceId);
            if (guildState == DiplomacyState.Enemy || personalState == DiplomacyState.Enemy)
            {
                return DiplomacyState.Enemy;
            }

            if (guildState == DiplomacyState.Friend || personalState == DiplomacyState.Friend || allianceState == DiplomacyState.Friend)
            {
                return DiplomacyState.Friend;
            }

            return DiplomacyState.Neutral;
        }

        /// <summary>
        /// All enemy lists are checked before any friend list, in the order player, guild,
        /// alliance; empty player ids and zero ids are skipped. Example: a player on the friend
        /// player list whose guild is on the enemy guild list gets Enemy.
        /// </summary>
        public DiplomacyState CalcPersonalDiplomacyState(string playerUserId, uint guildId, uint allianceId)
        {
            if (!string.IsNullOrEmpty(playerUserId) && m_dc.GetDiplomacyInfo().m_enemyPlayer.Contains(playerUserId))
            {
                return DiplomacyState.Enemy;
            }
            else if (guildId != 0 && m_dc.GetDiplomacyInfo().m_enemyGuild.Contains(guildId))
            {
                return DiplomacyState.Enemy;
            }
            else if (allianceId != 0 && m_dc.GetDiplomacyInfo().m_enemyAllience.Contains(allianceId))
            {
                return DiplomacyState.Enemy;
            }
            else if (!string.IsNullOrEmpty(playerUserId) && m_dc.GetDiplomacyInfo().m_friendlyPlayer.Contains(playerUserId))
            {
                return DiplomacyState.Friend;
            }
            else if (guildId != 0 && m_dc.GetDiplomacyInfo().m_friendlyGuild.Contains(guildId))
            {
                return DiplomacyState.Friend;
            }
            else if (allianceId != 0 && m_dc.GetDiplomacyInfo().m_friendlyAllience.Contains(allianceId))
            {
                return DiplomacyState.Friend;
            }
            return DiplomacyState.Neutral;
        }
        /// <summary>
        /// Events add handlers to the given ship's IFF block; calling Reg twice adds the handler
        /// twice. Each Reg therefore needs one matching UnReg on the same ship.
        /// </summary>
        public void RegEventOnTargetEnterIFF(ILBInSpacePlayerShip selfPlayerShip)
        {
            selfPlayerShip.GetLBIFF().EventOnTargetEnterIFF += OnEventOnTargetEnterIFF;
        }

        public void RegEventOnNeutralTargetChangeToEnemy(ILBInSpacePlayerShip selfPlayerShip)
        {
            selfPlayerShip.GetLBIFF().EventOnNeutralTargetChangeToEnemy += OnNeutralTargetChangeToEnemy;
        }

        public void UnRegEventOnTargetEnterIFF(ILBInSpacePlayerShip selfPlayerShip)
        {
            selfPlayerShip.GetLBIFF().EventOnTargetEnterIFF -= OnEventOnTargetEnterIFF;
        }

        public void UnRegEventOnNeutralTargetChangeToEnemy(ILBInSpacePlayerShip selfPlayerShip)
        {
            selfPlayerShip.GetLBIFF().EventOnNeutralTargetChangeToEnemy -= OnNeutralTargetChangeToEnemy;
        }

        /// <summary>
        /// Stored as IFF Enemy, which CalcTargetListViewState maps straight to Enemy.
        /// </summary>
        void OnNeutralTargetChangeToEnemy(ILBSpaceTarget target)
        {
            UpdateTargetDiplomacyIFFState(target, IFFState.Enemy);
        }

        void OnEventOnTargetEnterIFF(ILBSpaceTarget target, IFFState IFFState)
        {
            // Computed with the same IFF state that is stored next, so it equals the stored value;
            // it is Enemy under Neutral only when the diplomacy lists make the target Enemy.
            var old = CalcTargetListViewState(target, IFFState);
            UpdateTargetDiplomacyIFFState(target, IFFState);            
            if(IFFState == EllaLio.ProjectX.Common.IFFState.Neutral && old == TargetListViewState.Enemy)
            {
                // Copying the delegate to a local means a handler unsubscribing at that moment
                // cannot null it between the check and the call.
                var handle = EventIFFSetTarget2Enemy;
                handle?.Invoke(target, IFFState);
            }
        }        
    }
}
