/*
 * Sorts the ships and targets that the owning ship can see into three ID sets: friendly, neutral
 * and enemy. The sets are updated as targets enter or leave view, change faction, join or leave a
 * team, or act hostile. Initialize stores the owner, and PostInitialize then subscribes to the
 * owner's view events and calls the subclass's faction-credit setup. The base class handles the
 * owner itself and routes player ships, hired-captain ships and NPC ships to abstract per-kind
 * rules; a target already held in a set keeps that state instead of being recomputed. Each set
 * records its last change time from the space context clock, and events tell listeners when
 * enemies are added, removed or cleared, and about other changes.
 */
namespace EllaLio.ProjectX.Common
{
    using System;
    using System.Collections.Generic;
    using EllaLio.ConfigData;

    /// <summary>
    /// Subclasses supply the owner's faction and parent faction, the faction-credit setup and the
    /// per-kind rules. The base class owns the set bookkeeping, event wiring and lookup logic.
    /// </summary>
    [Serializable]
    public abstract class LogicBlockShipCompIFFBase
    {
        protected ILBInSpaceShip m_ownerShip;
        protected ILogicBlockShipCompSpaceObject m_lbSpaceObject;
        /// <summary>
        /// Faction id to credit value, read by GetFactionCreditLevel. It can be null, which is why
        /// PrepareRemoveFromSolarSystem checks it before clearing.
        /// </summary>
        protected Dictionary<int, float> m_factionCreditMap;
        /// <summary>
        /// Object IDs classified as friendly. m_neutralObjIdList and m_enemyObjIdList hold the
        /// other two states in the same way.
        /// </summary>
        protected HashSet<uint> m_friendlyObjIdList;
        /// <summary>
        /// Space-context time of the last change to the friendly set. Each set has its own such
        /// stamp, so callers can tell which set changed.
        /// </summary>
        protected uint m_friendlyListLastUpdateTime;
        protected HashSet<uint> m_neutralObjIdList;
        protected uint m_neutralListLastUpdateTime;
        protected HashSet<uint> m_enemyObjIdList;
        protected uint m_enemyListLastUpdateTime;
        protected uint m_lastEnemyListSortTickSeq;

        /// <summary>
        /// The sets are created here rather than in Initialize, so lookups and the list getters
        /// work on an object that has not been initialized yet.
        /// </summary>
        protected LogicBlockShipCompIFFBase()
        {
            this.m_friendlyObjIdList = new HashSet<uint>();
            this.m_neutralObjIdList = new HashSet<uint>();
            this.m_enemyObjIdList = new HashSet<uint>();
        }

        protected abstract void InitFactionCredit();
        public abstract int GetFactionId();
        public abstract int GetParentFactionId();

        /// <summary>
        /// Reads the parent from the faction config table. It returns 0 when the faction id has no
        /// config entry, so an unknown faction reads as having no parent.
        /// </summary>
        protected int GetParentFactionId(int npcFactionId)
        {
            ConfigDataFactionInfo factionInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataFactionInfo(npcFactionId);
            if (factionInfo != null)
            {
                return factionInfo.ParentFaction;
            }
            return 0;
        }

        /// <summary>
        /// Must run before PostInitialize, which reads m_ownerShip without a null check. It always
        /// returns true.
        /// </summary>
        public virtual bool Initialize(ILBInSpaceShip ownerShip, Dictionary<int, float> factionCreditMap)
        {
            this.m_ownerShip = ownerShip;
            this.m_lbSpaceObject = this.m_ownerShip.GetLBSpaceObject();
            return true;
        }

        /// <summary>
        /// If the owner has no AOI component, no view events are subscribed and targets are never
        /// classified on entering view. InitFactionCredit runs last, after the event wiring.
        /// </summary>
        public virtual bool PostInitialize()
        {
            LogicBlockShipCompGuildInfo guildInfo = this.m_ownerShip.GetLBGuildInfo();
            guildInfo.EventOnShipGuildInfoUpdate += this.OnSelfShipGuildInfoUpdate;
            ILogicBlockShipCompAOI aoi = this.m_ownerShip.GetLBAOI();
            if (aoi != null)
            {
                aoi.EventOnTargetEnterView += this.OnTargetEnterView;
                aoi.EventOnTargetLeaveView += this.OnTargetLeaveView;
            }
            this.InitFactionCredit();
            return true;
        }

        /// <summary>
        /// The sets are checked in the order enemy, friend, neutral, so an ID found in the enemy
        /// set is reported as Enemy even if it is also in another set. A target in none of the sets
        /// gets a freshly computed state, which is not stored.
        /// </summary>
        public virtual IFFState GetIFFStateForTarget(ILBSpaceTarget target)
        {
            if (this.m_enemyObjIdList.Contains(target.GetObjectId()))
            {
                return IFFState.Enemy;
            }
            if (this.m_friendlyObjIdList.Contains(target.GetObjectId()))
            {
                return IFFState.Friend;
            }
            if (this.m_neutralObjIdList.Contains(target.GetObjectId()))
            {
                return IFFState.Neutral;
            }
            return this.GetIFFStateForTargetInternal(target);
        }

        /// <summary>
        /// Returns false and changes nothing when both ships are player ships in the same nonzero
        /// team instance. A team id of 0 means no team, so two teamless players can still become
        /// enemies.
        /// </summary>
        public bool SetTarget2Enemy(ILBSpaceTarget target, IFFState oldState)
        {
            if (this.m_ownerShip.IsPlayerShip() && target.IsPlayerShip())
            {
                uint selfTeamId = ((ILBInSpacePlayerShip)this.m_ownerShip).GetLBPlayerInfo().GetTeamInstanceId();
                uint targetTeamId = ((ILBInSpacePlayerShip)target).GetLBPlayerInfo().GetTeamInstanceId();
                if (selfTeamId != 0u && selfTeamId == targetTeamId)
                {
                    return false;
                }
            }
            // oldState is trusted to say which set to take the target out of. A caller passing a
            // stale state could leave the ID in its old set as well as the enemy set.
            if (oldState == IFFState.Enemy || this.m_enemyObjIdList.Contains(target.GetObjectId()))
            {
                return false;
            }
            // Example: for a neutral target, the ID leaves the neutral set and the neutral stamp
            // is updated. Then the ID joins the enemy set, EventEnemyAdd fires, the enemy stamp is
            // updated and the method returns true.
            if (oldState == IFFState.Neutral)
            {
                this.m_neutralObjIdList.Remove(target.GetObjectId());
                this.m_neutralListLastUpdateTime = this.m_ownerShip.GetSpaceCtx().GetCurrTime();
            }
            else if (oldState == IFFState.Friend)
            {
                this.m_friendlyObjIdList.Remove(target.GetObjectId());
                this.m_friendlyListLastUpdateTime = this.m_ownerShip.GetSpaceCtx().GetCurrTime();
            }
            this.m_enemyObjIdList.Add(target.GetObjectId());
            if (this.EventEnemyAdd != null)
            {
                this.EventEnemyAdd(target);
            }
            this.m_enemyListLastUpdateTime = this.m_ownerShip.GetSpaceCtx().GetCurrTime();
            if (this.m_ownerShip.IsPlayerShip())
            {
                CommonLogHelper.LogImp.DebugLog(true, "LogicBlockShipCompIFFBase::SetTarget2Enemy objId={0} targetId={1} oldState={2}", new object[] { this.m_ownerShip.GetObjectId(), target.GetObjectId(), oldState });
            }
            // Marking a player ship hostile also marks its current wing ship hostile, if it has
            // one.
            if (target.IsPlayerShip())
            {
                ILBInSpaceNpcShip wingShip = ((ILBInSpacePlayerShip)target).GetLBWingShipCtrl().GetCurrWingShip();
                if (wingShip != null)
                {
                    // The wing ship is passed its own current state, so it is taken out of the
                    // list it is actually in; the recursion ends because an NPC wing ship fails
                    // the IsPlayerShip check.
                    this.SetTarget2Enemy(wingShip, this.GetIFFStateForTarget(wingShip));
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the live set, not a copy, so callers that change it change this component's
        /// state.
        /// </summary>
        public HashSet<uint> GetFriendList()
        {
            return this.m_friendlyObjIdList;
        }

        /// <summary>
        /// The default radius is double.MaxValue, so there is no distance limit. IDs that no longer
        /// resolve to a target, and targets that fail the weapon-target check with false, are
        /// skipped. Because the comparison is strict, when two friends are at the same distance the
        /// one enumerated first is kept. Returns null if nothing qualifies.
        /// </summary>
        public ILBSpaceTarget GetNearestFriend(double inRadius = 1.7976931348623157E+308)
        {
            if (this.m_friendlyObjIdList.Count == 0)
            {
                return null;
            }
            double minDistance = double.MaxValue;
            ILBSpaceTarget nearest = null;
            foreach (uint objId in this.m_friendlyObjIdList)
            {
                ILBSpaceTarget target = this.m_ownerShip.GetSpaceCtx().GetSpaceTargetById(objId);
                if (target == null)
                {
                    continue;
                }
                if (!target.IsAvailable4WeaponEquipTarget(false))
                {
                    continue;
                }
                double distance = m_ownerShip.CalcDistanceToTarget(target, true);
                if (distance <= inRadius && distance < minDistance)
                {
                    nearest = target;
                    minDistance = distance;
                }
            }
            return nearest;
        }

        public uint GetFriendListLastUpdateTime()
        {
            return this.m_friendlyListLastUpdateTime;
        }

        public HashSet<uint> GetNeutralList()
        {
            return this.m_neutralObjIdList;
        }

        /// <summary>
        /// Works like GetNearestFriend, but passes true to the weapon-target check. It also skips
        /// player ships when the owner's fire control is set never to fight players.
        /// </summary>
        public ILBSpaceTarget GetNearestAttackableNeutral(double inRadius = 1.7976931348623157E+308)
        {
            if (this.m_neutralObjIdList.Count == 0)
            {
                return null;
            }
            double minDistance = double.MaxValue;
            ILBSpaceTarget nearest = null;
            foreach (uint objId in this.m_neutralObjIdList)
            {
                ILBSpaceTarget target = this.m_ownerShip.GetSpaceCtx().GetSpaceTargetById(objId);
                if (target == null)
                {
                    continue;
                }
                if (!target.IsAvailable4WeaponEquipTarget(true))
                {
                    continue;
                }
                if (target.IsPlayerShip() && this.m_ownerShip.GetLBFireControll().IsNeverFight2Player())
                {
                    continue;
                }
                double distance = m_ownerShip.CalcDistanceToTarget(target, true);
                if (distance <= inRadius && distance < minDistance)
                {
                    nearest = target;
                    minDistance = distance;
                }
            }
            return nearest;
        }

        public uint GetNeutralListLastUpdateTime()
        {
            return this.m_neutralListLastUpdateTime;
        }

        public HashSet<uint> GetEnemyList()
        {
            return this.m_enemyObjIdList;
        }

        public uint GetEnemyListLastUpdateTime()
        {
            return this.m_enemyListLastUpdateTime;
        }

        /// <summary>
        /// Despite the name, this only tests whether the enemy set is non-empty.
        /// </summary>
        public bool HasEnemyInView()
        {
            return this.m_enemyObjIdList.Count != 0;
        }

        /// <summary>
        /// Classifies through GetIFFStateForTargetInternal rather than GetIFFStateForTarget, so the
        /// state is recomputed even if the ID is already held in a set.
        /// </summary>
        protected void AddTarget2IFF(ILBSpaceTarget target)
        {
            // Only targets that are ships can provide IFF, basic-context and guild components. For
            // any other target these stay null and no per-target handlers are subscribed.
            ILBInSpaceShip ship = target as ILBInSpaceShip;
            LogicBlockShipCompIFFBase targetIFF = ship == null ? null : ship.GetLBIFF();
            LogicBlockShipCompInSpaceBasicCtxBase targetBasicCtx = ship == null ? null : ship.GetLBBasicCtx();
            LogicBlockShipCompGuildInfo targetGuildInfo = ship == null ? null : ship.GetLBGuildInfo();
            IFFState state = this.GetIFFStateForTargetInternal(target);
            switch (state)
            {
                case IFFState.Friend:
                    this.m_friendlyObjIdList.Add(target.GetObjectId());
                    this.m_friendlyListLastUpdateTime = this.m_ownerShip.GetSpaceCtx().GetCurrTime();
                    break;
                case IFFState.Neutral:
                    this.m_neutralObjIdList.Add(target.GetObjectId());
                    this.m_neutralListLastUpdateTime = this.m_ownerShip.GetSpaceCtx().GetCurrTime();
                    break;
                case IFFState.Enemy:
                    this.m_enemyObjIdList.Add(target.GetObjectId());
                    if (this.EventEnemyAdd != null)
                    {
                        this.EventEnemyAdd(target);
                    }
                    this.m_enemyListLastUpdateTime = this.m_ownerShip.GetSpaceCtx().GetCurrTime();
                    break;
            }
            // These three subscriptions match the three removals in RemoveTarget4IFF and
            // RefreshAllTargetIFFState. Together they keep the target's death, faction changes and
            // guild changes routed back to this component.
            if (targetIFF != null)
            {
                targetBasicCtx.EventOnDead += this.OnTargetDead;
                targetIFF.EventOnNpcFactionInfoChanged += this.OnTargetFactionInfoChanged;
                targetGuildInfo.EventOnShipGuildInfoUpdate += this.OnTargetShipGuildInfoUpdate;
            }
            // Fires for whatever state was computed, including a state that matched no case of the
            // switch.
            if (this.EventOnTargetEnterIFF != null)
            {
                this.EventOnTargetEnterIFF(target, state);
            }
        }

        /// <summary>
        /// Uses the cached lookup, so a target is removed from the set it is actually in, even if
        /// its computed state has changed since. If the ID is in no set, the computed state's
        /// Remove does nothing, but that set's stamp is still updated.
        /// </summary>
        protected void RemoveTarget4IFF(ILBSpaceTarget target)
        {
            ILBInSpaceShip ship = target as ILBInSpaceShip;
            LogicBlockShipCompIFFBase targetIFF = ship == null ? null : ship.GetLBIFF();
            LogicBlockShipCompInSpaceBasicCtxBase targetBasicCtx = ship == null ? null : ship.GetLBBasicCtx();
            LogicBlockShipCompGuildInfo targetGuildInfo = ship == null ? null : ship.GetLBGuildInfo();
            switch (this.GetIFFStateForTarget(target))
            {
                case IFFState.Friend:
                    this.m_friendlyObjIdList.Remove(target.GetObjectId());
                    this.m_friendlyListLastUpdateTime = this.m_ownerShip.GetSpaceCtx().GetCurrTime();
                    break;
                case IFFState.Neutral:
                    this.m_neutralObjIdList.Remove(target.GetObjectId());
                    this.m_neutralListLastUpdateTime = this.m_ownerShip.GetSpaceCtx().GetCurrTime();
                    break;
                case IFFState.Enemy:
                    this.m_enemyObjIdList.Remove(target.GetObjectId());
                    // Only the enemy set reports removals. There is no matching event when friends
                    // or neutrals are removed.
                    if (this.EventEnemyRemove != null)
                    {
                        this.EventEnemyRemove(target);
                    }
                    this.m_enemyListLastUpdateTime = this.m_ownerShip.GetSpaceCtx().GetCurrTime();
                    break;
            }
            if (targetIFF != null)
            {
                targetBasicCtx.EventOnDead -= this.OnTargetDead;
                targetIFF.EventOnNpcFactionInfoChanged -= this.OnTargetFactionInfoChanged;
                targetGuildInfo.EventOnShipGuildInfoUpdate -= this.OnTargetShipGuildInfoUpdate;
            }
        }

        /// <summary>
        /// The owner is always a Friend to itself. Hired-captain ships are tested before NPC ships,
        /// so they get the hired-captain rule even if IsNpcShip would also be true for them.
        /// Targets of any other kind are Neutral.
        /// </summary>
        protected virtual IFFState GetIFFStateForTargetInternal(ILBSpaceTarget target)
        {
            ILBInSpaceShip ownerShip = this.m_ownerShip;
            if (target == ownerShip)
            {
                return IFFState.Friend;
            }
            if (target.IsPlayerShip())
            {
                return this.GetIFFStateForTargetInternal4Player(target as ILBInSpacePlayerShip);
            }
            if (target.IsHiredCaptainShip())
            {
                return this.GetIFFStateForTargetInternal4HiredCaptain(target as ILBInSpaceNpcShip);
            }
            if (target.IsNpcShip())
            {
                return this.GetIFFStateForTargetInternal4NpcShip(target as ILBInSpaceNpcShip);
            }
            return IFFState.Neutral;
        }

        protected abstract IFFState GetIFFStateForTargetInternal4Player(ILBInSpacePlayerShip ship);
        protected abstract IFFState GetIFFStateForTargetInternal4HiredCaptain(ILBInSpaceNpcShip ship);
        public abstract IFFState GetIFFStateForTargetInternal4NpcShip(ILBInSpaceNpcShip ship);

        /// <summary>
        /// Removing before adding takes the old set entry and the old handlers off first. Adding
        /// then reclassifies under the new team membership and subscribes the handlers once.
        /// </summary>
        public virtual void OnTeamMemberAdd(ILBSpaceTarget member)
        {
            if (member == null)
            {
                return;
            }
            this.RemoveTarget4IFF(member);
            this.AddTarget2IFF(member);
            if (this.m_ownerShip.IsPlayerShip())
            {
                CommonLogHelper.LogImp.DebugLog(true, "LogicBlockShipCompIFFBase::OnTeamMemberAdd objId={0} targetId={1}", new object[] { this.m_ownerShip.GetObjectId(), member.GetObjectId() });
            }
            if (this.EventOnTeamMemberAdd != null)
            {
                this.EventOnTeamMemberAdd(member);
            }
        }

        /// <summary>
        /// Uses the same remove-then-add reclassification as OnTeamMemberAdd, but raises no event.
        /// </summary>
        public virtual void OnTeamMemberLeave(ILBSpaceTarget target)
        {
            if (target == null)
            {
                return;
            }
            this.RemoveTarget4IFF(target);
            this.AddTarget2IFF(target);
            if (this.m_ownerShip.IsPlayerShip())
            {
                CommonLogHelper.LogImp.DebugLog(true, "LogicBlockShipCompIFFBase::OnTeamMemberLeave objId={0} targetId={1}", new object[] { this.m_ownerShip.GetObjectId(), target.GetObjectId() });
            }
        }

        /// <summary>
        /// Only a target currently in the neutral set is moved. Friends, enemies and unclassified
        /// targets are ignored. Unlike SetTarget2Enemy, there is no team check and no wing-ship
        /// handling.
        /// </summary>
        public virtual void OnHostileBehavior(ILBSpaceTarget target)
        {
            if (target == null)
            {
                return;
            }
            if (!this.m_neutralObjIdList.Contains(target.GetObjectId()))
            {
                return;
            }
            this.m_neutralObjIdList.Remove(target.GetObjectId());
            this.m_enemyObjIdList.Add(target.GetObjectId());
            if (this.EventEnemyAdd != null)
            {
                this.EventEnemyAdd(target);
            }
            // Both stamps are updated because both sets changed. The neutral-to-enemy event fires
            // after EventEnemyAdd.
            this.m_neutralListLastUpdateTime = this.m_ownerShip.GetSpaceCtx().GetCurrTime();
            this.m_enemyListLastUpdateTime = this.m_ownerShip.GetSpaceCtx().GetCurrTime();
            this.FireEventOnNeutralTargetChangeToEnemy(target);
        }

        /// <summary>
        /// A change to the owner's own faction can change every relationship, so every target in
        /// view is reclassified.
        /// </summary>
        protected void OnSelfFactionInfoChanged()
        {
            this.RefreshAllTargetIFFState();
        }

        /// <summary>
        /// Subscribed in PostInitialize. Its body is empty, so guild changes on the owner do not
        /// reclassify anything.
        /// </summary>
        private void OnSelfShipGuildInfoUpdate(ILBSpaceTarget target, uint guildId, uint allianceId)
        {
        }

        protected virtual void OnTargetEnterView(ILBSpaceTarget target)
        {
            this.AddTarget2IFF(target);
        }

        protected virtual void OnTargetLeaveView(ILBSpaceTarget target)
        {
            this.RemoveTarget4IFF(target);
        }

        /// <summary>
        /// Only reports the death together with the target's current state. The sets are not
        /// changed here.
        /// </summary>
        protected void OnTargetDead(ILBSpaceTarget target)
        {
            if (this.EventOnTargetDead != null && target != null)
            {
                this.EventOnTargetDead(target, this.GetIFFStateForTarget(target));
            }
        }

        /// <summary>
        /// Reached through the subscription made in AddTarget2IFF. The target is reclassified, and
        /// its handlers are removed and added again.
        /// </summary>
        protected void OnTargetFactionInfoChanged(ILBSpaceTarget target)
        {
            this.RemoveTarget4IFF(target);
            this.AddTarget2IFF(target);
        }

        protected void OnTargetShipGuildInfoUpdate(ILBSpaceTarget target, uint guildId, uint allianceId)
        {
        }

        public event Action<ILBSpaceTarget, IFFState> EventOnTargetEnterIFF;

        public event Action<ILBSpaceTarget, IFFState> EventOnTargetDead;

        public event Action<ILBSpaceTarget> EventOnNeutralTargetChangeToEnemy;

        public event Action<ILBSpaceTarget> EventOnNpcFactionInfoChanged;

        public event Action<int, float> EventOnFactionCreditModify;

        public event Action<ILBSpaceTarget> EventOnTeamMemberAdd;

        /// <summary>
        /// Passes the owner ship, so other ships that subscribed in AddTarget2IFF receive this ship
        /// as the target to reclassify.
        /// </summary>
        protected void FireEventOnNpcFactionInfoChanged()
        {
            if (this.EventOnNpcFactionInfoChanged != null)
            {
                this.EventOnNpcFactionInfoChanged(m_ownerShip);
            }
        }

        protected void FireEventOnNeutralTargetChangeToEnemy(ILBSpaceTarget target)
        {
            if (this.EventOnNeutralTargetChangeToEnemy != null)
            {
                this.EventOnNeutralTargetChangeToEnemy(target);
            }
        }

        protected void FireEventOnFactionCreditModify(int factionId, float addCreditValue)
        {
            if (this.EventOnFactionCreditModify != null)
            {
                this.EventOnFactionCreditModify(factionId, addCreditValue);
            }
        }

        /// <summary>
        /// The owner's own faction and its parent faction always get P5. A faction with no credit
        /// entry is Neutral.
        /// </summary>
        protected FactionCreditLevel GetFactionCreditLevel(int factionId)
        {
            if (factionId == this.GetFactionId() || factionId == this.GetParentFactionId())
            {
                return FactionCreditLevel.FactionCreditLevel_P5;
            }
            float creditValue;
            if (!this.m_factionCreditMap.TryGetValue(factionId, out creditValue))
            {
                return FactionCreditLevel.FactionCreditLevel_Neutral;
            }
            // Returns the level of the first configured range that contains the value, with both
            // bounds included. Example: credit 150 against a range of 100 to 200 returns that
            // range's level. With overlapping ranges, the first one enumerated wins. A value
            // outside every range falls back to Neutral.
            foreach (KeyValuePair<int, ConfigDataFactionCreditLevelInfo> pair in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataFactionCreditLevelInfo())
            {
                if (pair.Value.MinValue <= creditValue && creditValue <= pair.Value.MaxValue)
                {
                    return pair.Value.FactionCreditLevel;
                }
            }
            return FactionCreditLevel.FactionCreditLevel_Neutral;
        }

        /// <summary>
        /// Clears all three sets and fires EventEnemyClear before rebuilding, so listeners drop
        /// their enemy state first.
        /// </summary>
        protected void RefreshAllTargetIFFState()
        {
            this.m_enemyObjIdList.Clear();
            this.m_friendlyObjIdList.Clear();
            this.m_neutralObjIdList.Clear();
            if (this.EventEnemyClear != null)
            {
                this.EventEnemyClear();
            }
            // Rebuilds from the AOI's current interest list. For each ship target, the handlers
            // are removed before AddTarget2IFF subscribes them again, so each ends up subscribed
            // once.
            foreach (ILBSpaceTarget target in this.m_ownerShip.GetLBAOI().GetCurrInterestTargetList())
            {
                ILBInSpaceShip ship = target as ILBInSpaceShip;
                if (ship != null && ship.GetLBIFF() != null)
                {
                    ship.GetLBBasicCtx().EventOnDead -= this.OnTargetDead;
                    ship.GetLBIFF().EventOnNpcFactionInfoChanged -= this.OnTargetFactionInfoChanged;
                    ship.GetLBGuildInfo().EventOnShipGuildInfoUpdate -= this.OnTargetShipGuildInfoUpdate;
                }
                this.AddTarget2IFF(target);
            }
        }

        /// <summary>
        /// Clears the sets and the credit map without raising EventEnemyClear and without removing
        /// per-target handlers.
        /// </summary>
        public void PrepareRemoveFromSolarSystem()
        {
            this.m_friendlyObjIdList.Clear();
            this.m_neutralObjIdList.Clear();
            this.m_enemyObjIdList.Clear();
            if (this.m_factionCreditMap != null)
            {
                this.m_factionCreditMap.Clear();
            }
        }

        /// <summary>
        /// Raised from SetTarget2Enemy, AddTarget2IFF and OnHostileBehavior each time an ID is
        /// added to the enemy set.
        /// </summary>
        public event Action<ILBSpaceTarget> EventEnemyAdd;

        public event Action<ILBSpaceTarget> EventEnemyRemove;

        public event Action EventEnemyClear;
    }
}
