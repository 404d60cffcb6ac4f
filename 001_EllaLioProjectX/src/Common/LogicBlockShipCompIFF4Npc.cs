/*
 * Decides whether an NPC ship treats other ships as Friend, Enemy or Neutral, and tracks the NPC's
 * own faction and parent faction. InitFactionCredit takes the faction from the monster config and
 * the parent from the faction config. ResetFactionId can later replace both and raise change
 * notifications. For player and hired-captain targets, an optional registered callback is asked
 * first; otherwise the target's own IFF component decides how it sees this NPC. For NPC targets, a
 * fixed chain runs: shared guild, callback, same faction, a hardcoded table for self factions 1–6,
 * then credit level. Each callback slot can be filled only once.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LogicBlockShipCompIFF4Npc : LogicBlockShipCompIFFBase
    {
        /// <summary>
        /// Optional override hooks, filled through the Reg methods below. A callback result of
        /// IFFState.None means no opinion, and the built-in rule runs instead.
        /// </summary>
        protected Func<ILBInSpacePlayerShip, IFFState> m_cbGetIFFState4Player;
        protected Func<ILBInSpaceNpcShip, IFFState> m_cbGetIFFState4HiredCaptain;
        protected Func<ILBInSpaceNpcShip, IFFState> m_cbGetIFFState4Npc;

        /// <summary>
        /// Set by InitFactionCredit or ResetFactionId. InitFactionCredit falls back to 3 when the
        /// faction has no config. A parent id of 0 is treated as no parent.
        /// </summary>
        protected int m_factionId;
        protected int m_parentFactionId;

        /// <summary>
        /// Replaces the credit map with zeros for the own faction and, if present, its parent. For
        /// example, faction 12 with parent 7 gives {12:0, 7:0}. When the faction config lookup
        /// fails, the map stays empty, the id becomes 3 and the parent id is not touched.
        /// </summary>
        protected override void InitFactionCredit()
        {
            var npcShip = m_ownerShip as ILBInSpaceNpcShip;
            m_factionId = npcShip.GetNpcMonsterConfInfo().FactionID;
            m_factionCreditMap = new Dictionary<int, float>();
            var confInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataFactionInfo(m_factionId);
            if (confInfo != null)
            {
                m_factionCreditMap[m_factionId] = 0f;
                m_parentFactionId = confInfo.ParentFaction;
                if (m_parentFactionId != 0)
                {
                    m_factionCreditMap[m_parentFactionId] = 0f;
                }
            }
            else
            {
                m_factionId = 3;
            }
            // Logs the final id, so a fallback to 3 shows up here.
            CommonLogHelper.LogImp.DebugLog(true, "LogicBlockShipCompIFF4Npc::InitFactionCredit factionId={0} objId={1} MonsterId={2}",
                m_factionId, m_ownerShip.GetObjectId(), npcShip.GetNpcMonsterConfInfo().ID);
        }

        /// <summary>
        /// Returns early when the id is unchanged, so repeated calls raise no notifications.
        /// </summary>
        public virtual void ResetFactionId(int factionId)
        {
            if (m_factionId == factionId)
            {
                return;
            }
            CommonLogHelper.LogImp.DebugLog(false,
                "LogicBlockShipCompIFF4Npc::ResetFactionId factionId={0} orgFactionId={1} ObjId={2} MonsterId={3}",
                factionId, m_factionId, m_ownerShip.GetObjectId(),
                (m_ownerShip as ILBInSpaceNpcShip).GetNpcMonsterConfInfo().ID);
            // The config is checked before any field is written, so an id without config leaves
            // faction and parent exactly as they were.
            var confInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataFactionInfo(factionId);
            if (confInfo == null)
            {
                return;
            }
            m_factionId = factionId;
            m_parentFactionId = confInfo.ParentFaction;
            // The local refresh hook runs before the event fires; both run only when the faction
            // actually changed.
            OnSelfFactionInfoChanged();
            FireEventOnNpcFactionInfoChanged();
        }

        public override int GetFactionId()
        {
            return m_factionId;
        }

        public override int GetParentFactionId()
        {
            return m_parentFactionId;
        }

        /// <summary>
        /// The callback wins unless it returns None. After that the player's IFF component is asked
        /// how it sees this NPC, so the player-side rules decide the result.
        /// </summary>
        protected override IFFState GetIFFStateForTargetInternal4Player(ILBInSpacePlayerShip targetShip)
        {
            if (m_cbGetIFFState4Player != null)
            {
                var state = m_cbGetIFFState4Player(targetShip);
                if (state != IFFState.None)
                {
                    return state;
                }
            }
            return targetShip.GetLBIFF().GetIFFStateForTargetInternal4NpcShip(m_ownerShip as ILBInSpaceNpcShip);
        }

        /// <summary>
        /// Same pattern as for players: callback first, then the hired captain ship's own IFF
        /// component judges this NPC.
        /// </summary>
        protected override IFFState GetIFFStateForTargetInternal4HiredCaptain(ILBInSpaceNpcShip targetShip)
        {
            if (m_cbGetIFFState4HiredCaptain != null)
            {
                var state = m_cbGetIFFState4HiredCaptain(targetShip);
                if (state != IFFState.None)
                {
                    return state;
                }
            }
            return targetShip.GetLBIFF().GetIFFStateForTargetInternal4NpcShip(m_ownerShip as ILBInSpaceNpcShip);
        }

        /// <summary>
        /// Order matters: guild, callback, same faction, table, then credit. Guild id 0 never
        /// counts as shared. For self factions 1–6 the table always returns a non-None value, so
        /// the credit step is reached only for other self factions. Example: self 10 against target
        /// 15 with parent 2 gets None from the table, so the credit level for faction 2 decides.
        /// </summary>
        public override IFFState GetIFFStateForTargetInternal4NpcShip(ILBInSpaceNpcShip targetShip)
        {
            var ownerShip = m_ownerShip as ILBInSpaceNpcShip;
            var guildInfoComp = ownerShip.GetLBGuildInfo();
            if (guildInfoComp.GetGuildId() != 0 && guildInfoComp.GetGuildId() == targetShip.GetGuildId())
            {
                return IFFState.Friend;
            }
            if (m_cbGetIFFState4Npc != null)
            {
                var state = m_cbGetIFFState4Npc(targetShip);
                if (state != IFFState.None)
                {
                    return state;
                }
            }
            var targetFactionId = targetShip.GetLBIFF().GetFactionId();
            var selfFactionId = GetFactionId();
            if (targetFactionId == selfFactionId)
            {
                return IFFState.Friend;
            }
            var iffState = GetIFFStateBetweenSpecialFaction(selfFactionId, targetFactionId);
            if (iffState != IFFState.None)
            {
                return iffState;
            }
            var parentId = GetParentFactionId(targetFactionId);
            // A parent id of 0 means no parent, so the target's own faction is used for the credit
            // lookup.
            var factionForCheck = parentId == 0 ? targetFactionId : parentId;
            var creditLevel = GetFactionCreditLevel(factionForCheck);
            // Credit at Friend level or above gives Friend, at Hate or below gives Enemy, and
            // anything between gives Neutral.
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
        /// Keyed on the asking faction first. Self 1 and 6 are Friend to everyone. Self 2 is Friend
        /// to 1, 2 and 6, Enemy to 3–5 and Neutral to unlisted factions. Self 3, 4 and 5 are Friend
        /// to 1, 6 and themselves and Enemy to all others, including unlisted ones. The table is
        /// not symmetric: 2 sees unknown factions as Neutral, while 3 sees them as Enemy.
        /// </summary>
        protected IFFState GetIFFStateBetweenSpecialFaction(int selfFactionId, int targetFactionId)
        {
            switch (selfFactionId)
            {
                case 1:
                    return IFFState.Friend;

                case 2:
                    switch (targetFactionId)
                    {
                        case 1:
                            return IFFState.Friend;
                        case 2:
                            return IFFState.Friend;
                        case 3:
                            return IFFState.Enemy;
                        case 4:
                            return IFFState.Enemy;
                        case 5:
                            return IFFState.Enemy;
                        case 6:
                            return IFFState.Friend;
                        default:
                            return IFFState.Neutral;
                    }

                case 3:
                    switch (targetFactionId)
                    {
                        case 1:
                            return IFFState.Friend;
                        case 2:
                            return IFFState.Enemy;
                        case 3:
                            return IFFState.Friend;
                        case 4:
                            return IFFState.Enemy;
                        case 5:
                            return IFFState.Enemy;
                        case 6:
                            return IFFState.Friend;
                        default:
                            return IFFState.Enemy;
                    }

                case 4:
                    switch (targetFactionId)
                    {
                        case 1:
                            return IFFState.Friend;
                        case 2:
                            return IFFState.Enemy;
                        case 3:
                            return IFFState.Enemy;
                        case 4:
                            return IFFState.Friend;
                        case 5:
                            return IFFState.Enemy;
                        case 6:
                            return IFFState.Friend;
                        default:
                            return IFFState.Enemy;
                    }

                case 5:
                    switch (targetFactionId)
                    {
                        case 1:
                            return IFFState.Friend;
                        case 2:
                            return IFFState.Enemy;
                        case 3:
                            return IFFState.Enemy;
                        case 4:
                            return IFFState.Enemy;
                        case 5:
                            return IFFState.Friend;
                        case 6:
                            return IFFState.Friend;
                        default:
                            return IFFState.Enemy;
                    }

                case 6:
                    return IFFState.Friend;
            }

            // Reached only when the self faction is outside 1–6.
            return IFFState.None;
        }

        /// <summary>
        /// A second registration throws InvalidOperationException, even with the same delegate.
        /// Registering null leaves the slot open for a later call.
        /// </summary>
        public void RegCBGetIFFState4Player(Func<ILBInSpacePlayerShip, IFFState> func)
        {
            if (m_cbGetIFFState4Player != null)
            {
                throw new InvalidOperationException();
            }
            m_cbGetIFFState4Player = func;
        }

        public void RegCBGetIFFState4HiredCaptain(Func<ILBInSpaceNpcShip, IFFState> func)
        {
            if (m_cbGetIFFState4HiredCaptain != null)
            {
                throw new InvalidOperationException();
            }
            m_cbGetIFFState4HiredCaptain = func;
        }

        public void RegCBGetIFFState4Npc(Func<ILBInSpaceNpcShip, IFFState> func)
        {
            if (m_cbGetIFFState4Npc != null)
            {
                throw new InvalidOperationException();
            }
            m_cbGetIFFState4Npc = func;
        }
    }
}
