/*
 * Handles Friend, Enemy or Neutral decisions for a player ship, which reports faction and parent
 * faction 0. Initialize keeps the caller's credit map, and InitFactionCredit copies it into the
 * working map. After PostInitialize, each NPC kill can raise credit-modify events for the killed
 * faction and for related factions, scaled by configured factors. OnFactionCreditLevelChanged
 * writes a credit value into the map and raises the change notifications. Players and hired
 * captains are judged by ownership, team, guild or master ship. NPCs are judged by guild, a fixed
 * table for factions 1–6, and otherwise credit level.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LogicBlockShipCompIFF4Player : LogicBlockShipCompIFFBase
    {
        /// <summary>
        /// Holds the caller's map as given. It is only read when InitFactionCredit copies it, so
        /// later credit writes go to the copy.
        /// </summary>
        protected Dictionary<int, float> m_initFactionCreditMap;

        public override bool Initialize(ILBInSpaceShip ownerShip, Dictionary<int, float> factionCreditMap)
        {
            if (!base.Initialize(ownerShip, factionCreditMap))
            {
                return false;
            }
            // A null map leaves any earlier stored map in place.
            if (factionCreditMap != null)
            {
                m_initFactionCreditMap = factionCreditMap;
            }
            return true;
        }

        public override bool PostInitialize()
        {
            if (!base.PostInitialize())
            {
                return false;
            }
            // The kill handler is hooked only after base post-initialization succeeds. Without a
            // kill record component, kills never raise credit events.
            var ownerPlayer = m_ownerShip as ILBInSpacePlayerShip;
            var killRecordComp = ownerPlayer.GetLBKillRecord();
            if (killRecordComp != null)
            {
                killRecordComp.EventOnKillNpcShip += OnKillNpcShip;
            }
            return true;
        }

        /// <summary>
        /// With no initial map, m_factionCreditMap is left as it was.
        /// </summary>
        protected override void InitFactionCredit()
        {
            if (m_initFactionCreditMap != null)
            {
                m_factionCreditMap = new Dictionary<int, float>(m_initFactionCreditMap);
            }
        }

        public override int GetFactionId()
        {
            return 0;
        }

        public override int GetParentFactionId()
        {
            return 0;
        }

        /// <summary>
        /// Team is checked before guild, and id 0 never matches. A player is never Enemy here;
        /// without a shared team or guild the result is Neutral.
        /// </summary>
        protected override IFFState GetIFFStateForTargetInternal4Player(ILBInSpacePlayerShip targetShip)
        {
            var ownerPlayer = m_ownerShip as ILBInSpacePlayerShip;
            var teamId = ownerPlayer.GetLBPlayerInfo().GetTeamInstanceId();
            if (teamId != 0 && teamId == targetShip.GetLBPlayerInfo().GetTeamInstanceId())
            {
                return IFFState.Friend;
            }
            var guildInfoComp = ownerPlayer.GetLBGuildInfo();
            if (guildInfoComp.GetGuildId() != 0 && guildInfoComp.GetGuildId() == targetShip.GetGuildId())
            {
                return IFFState.Friend;
            }
            return IFFState.Neutral;
        }

        /// <summary>
        /// Checks run in order: the captain belongs to this player, then the captain's team (looked
        /// up by the captain's user id), then guild, then the master ship. A wing ship whose master
        /// is a teammate therefore comes out Friend through the player rules.
        /// </summary>
        protected override IFFState GetIFFStateForTargetInternal4HiredCaptain(ILBInSpaceNpcShip targetShip)
        {
            var ownerPlayer = m_ownerShip as ILBInSpacePlayerShip;

            var captainPlayerId = targetShip.GetLBCaptain().GetPlayerGameUserId();
            if (ownerPlayer.GetLBPlayerInfo().GetPlayerGameUserId() == captainPlayerId)
            {
                return IFFState.Friend;
            }

            var teamId = ownerPlayer.GetLBPlayerInfo().GetTeamInstanceId();
            var captainTeamId = ownerPlayer.GetSpaceCtx().GetPlayerTeamIdByGameUserId(captainPlayerId);
            if (teamId != 0 && teamId == captainTeamId)
            {
                return IFFState.Friend;
            }

            var guildInfoComp = ownerPlayer.GetLBGuildInfo();
            if (guildInfoComp.GetGuildId() != 0 && guildInfoComp.GetGuildId() == targetShip.GetGuildId())
            {
                return IFFState.Friend;
            }

            var targetMasterShip = targetShip.GetLBWingShipCtrlStub().GetMasterShip();
            if (targetMasterShip != null)
            {
                return GetIFFStateForTargetInternal4Player(targetMasterShip);
            }

            return IFFState.Neutral;
        }

        /// <summary>
        /// Factions 1–6 are fixed and ignore credit. For example, faction 3 is always Enemy and
        /// faction 5 always Friend. Other factions go through credit on the parent, or on the
        /// faction itself when the parent id is 0.
        /// </summary>
        public override IFFState GetIFFStateForTargetInternal4NpcShip(ILBInSpaceNpcShip targetShip)
        {
            var ownerPlayer = m_ownerShip as ILBInSpacePlayerShip;
            var guildInfoComp = ownerPlayer.GetLBGuildInfo();
            if (guildInfoComp.GetGuildId() != 0 && guildInfoComp.GetGuildId() == targetShip.GetGuildId())
            {
                return IFFState.Friend;
            }

            var factionId = targetShip.GetLBIFF().GetFactionId();
            switch (factionId)
            {
                case 1:
                    return IFFState.Friend;
                case 2:
                    return IFFState.Neutral;
                case 3:
                    return IFFState.Enemy;
                case 4:
                    return IFFState.Neutral;
                case 5:
                    return IFFState.Friend;
                case 6:
                    return IFFState.Enemy;
            }

            var parentId = GetParentFactionId(factionId);
            var factionForCheck = parentId == 0 ? factionId : parentId;
            var creditLevel = GetFactionCreditLevel(factionForCheck);
            if (creditLevel >= FactionCreditLevel.Friend)
            {
                return IFFState.Friend;
            }
            if (creditLevel <= FactionCreditLevel.Hate)
            {
                return IFFState.Enemy;
            }
            return IFFState.Neutral;
        }

        /// <summary>
        /// Skips kills with no faction, a zero credit value, no faction config, or static credit.
        /// This method only raises events and does not change m_factionCreditMap itself.
        /// </summary>
        void OnKillNpcShip(ILBInSpaceNpcShip ship)
        {
            var killedNpcComp = ship.GetNpcMonsterConfInfo();
            var factionId = killedNpcComp.FactionID;
            if (factionId == 0)
            {
                return;
            }
            var addCreditValue = killedNpcComp.NpcDeadFactionCreditValue;
            if (addCreditValue == 0)
            {
                return;
            }
            var factionConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataFactionInfo(factionId);
            if (factionConfInfo == null || factionConfInfo.FactionCreditStatic)
            {
                return;
            }

            CommonLogHelper.LogImp.DebugLog(false,
                "LogicBlockShipCompIFF4Player::OnKillNpcShip factionId={0} addCreditValue={1} ObjId={2}",
                factionId, addCreditValue, m_ownerShip.GetObjectId());
            FireEventOnFactionCreditModify(factionId, addCreditValue);

            // A relative id of 0 means there are no related factions to adjust.
            int relativeId = factionConfInfo.CreditRelativeModifyID;
            if (relativeId == 0)
            {
                return;
            }
            var relativeConfInfo =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataFactionCreditModifyRelativeInfo(relativeId);
            if (relativeConfInfo == null)
            {
                return;
            }
            foreach (var factionFactorInfo in relativeConfInfo.FactionFactorList)
            {
                var relativeFactionId = factionFactorInfo.factionId;
                // The kill's value is scaled per related faction. For example, a factor of -0.5
                // with addCreditValue 10 raises a modify event of -5 for that faction.
                var relativeAddCreditValue = factionFactorInfo.factor*addCreditValue;
                CommonLogHelper.LogImp.DebugLog(false,
                    "LogicBlockShipCompIFF4Player::OnKillNpcShip relativeFactionId={0} relativeAddCreditValue={1} ObjId={2}",
                    relativeFactionId, relativeAddCreditValue, m_ownerShip.GetObjectId());
                FireEventOnFactionCreditModify(relativeFactionId, relativeAddCreditValue);
            }
        }

        /// <summary>
        /// Overwrites or adds the entry with the value as given. Then the local refresh hook runs
        /// before the event, the same order as the NPC's ResetFactionId.
        /// </summary>
        public void OnFactionCreditLevelChanged(int factionId, float credit)
        {
            CommonLogHelper.LogImp.DebugLog(false,
                "LogicBlockShipCompIFF4Player::OnFactionCreditLevelChanged factionId={0} credit={1} ObjId={2}",
                factionId, credit, m_ownerShip.GetObjectId());
            m_factionCreditMap[factionId] = credit;
            OnSelfFactionInfoChanged();
            FireEventOnNpcFactionInfoChanged();
        }
    }
}
