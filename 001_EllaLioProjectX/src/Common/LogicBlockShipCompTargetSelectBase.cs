/*
 * Chooses which enemy or neutral space targets a ship's weapons should go after, using the owner
 * ship, its space context and its IFF (friend-or-foe) component. Initialize hooks the IFF enemy
 * add, remove and clear events so that m_sortedEnemyObjIdList mirrors the enemy set as object ids.
 * GetAttackableEnemyByPriority re-sorts that list with ComparationForTargetListSort at most every
 * few ticks and then walks it. The Set methods switch modes that change both the sort order and
 * how the winner is picked. Initialize must run before any query or sort, because those
 * dereference m_ownerShip and m_lbSpaceObject.
 */
using System.Collections.Generic;
using System;
using Dest.Math;

namespace EllaLio.ProjectX.Common
{
    [System.Serializable]
    public class LogicBlockShipCompTargetSelectBase
    {
        /// <summary>
        /// Creates the id list up front, so the event handlers hooked in Initialize can add to it
        /// at once.
        /// </summary>
        public LogicBlockShipCompTargetSelectBase()
        {
            m_sortedEnemyObjIdList = new List<uint>();
        }
        /// <summary>
        /// Stores the owner and its space-object component, subscribes the three IFF handlers, and
        /// always returns true. Each further call adds another subscription per event.
        /// </summary>
        public virtual bool Initialize(ILBInSpaceShip ownerShip)
        {
            m_ownerShip = ownerShip;
            m_lbSpaceObject = m_ownerShip.GetLBSpaceObject();
            var lbiff = m_ownerShip.GetLBIFF();
            lbiff.EventEnemyAdd += OnEnemyAdd;
            lbiff.EventEnemyRemove += OnEnemyRemove;
            lbiff.EventEnemyClear += OnEnemyClear;
            return true;
        }
        public virtual bool PostInitialize()
        {
            return true;
        }

        /// <summary>
        /// Appends with no duplicate check and no re-sort, so the new id stays at the end until the
        /// next SortEnemyList.
        /// </summary>
        void OnEnemyAdd(ILBSpaceTarget target)
        {
            m_sortedEnemyObjIdList.Add(target.GetObjectId());
        }

        /// <summary>
        /// List.Remove drops only the first matching id and does nothing if the id is absent.
        /// </summary>
        void OnEnemyRemove(ILBSpaceTarget target)
        {
            m_sortedEnemyObjIdList.Remove(target.GetObjectId());
        }

        void OnEnemyClear()
        {
            m_sortedEnemyObjIdList.Clear();
        }

        /// <summary>
        /// Walks the IFF enemy list directly, not the cached sorted list, and returns true on the
        /// first enemy that passes every filter within radius. Unlike the other queries, it also
        /// applies the PVP filters. Player or owned-captain targets are skipped when isPVPEnable is
        /// false, and the fire-control PVP check can reject any target; its error code is ignored.
        /// </summary>
        public bool IsExistAttackableEnemy(float radius, bool isPVPEnable, bool isHostile)
        {
            var lbiff = m_ownerShip.GetLBIFF();
            foreach (var tid in lbiff.GetEnemyList())
            {
                var spaceTarget = m_ownerShip.GetSpaceCtx().GetSpaceTargetById(tid);
                if (spaceTarget == null)
                    continue;
                if (!spaceTarget.IsAvailable4WeaponEquipTarget(true))
                    continue;
                if (spaceTarget.IsPlayerShip() &&
                    m_ownerShip.GetLBFireControll().IsNeverFight2Player())
                    continue;
                if (!isPVPEnable && IsPVPTarget(spaceTarget))
                    continue;
                var errCode = 0;
                if (!m_ownerShip.GetLBFireControll().CheckPVPTargetValid(spaceTarget, isHostile, out errCode))
                    continue;
                if (m_lbSpaceObject.CheckDistanceToTarget(spaceTarget, radius))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Sort age limit in ticks. If the last sort ran at tick 10, the next re-sort happens at
        /// tick 13, so ticks 11 and 12 reuse the old order.
        /// </summary>
        const int SortedEnemyListCacheTimeout = 2;

        /// <summary>
        /// Returns null when the IFF has no enemies, or when none pass the filters within inRadius.
        /// Prefer-less-enemy mode wins over random pick when both are set. With neither set, the
        /// first passing id in sorted order is returned at once.
        /// </summary>
        public ILBSpaceTarget GetAttackableEnemyByPriority(double inRadius = double.MaxValue)
        {
            if (!HasEnemyInView())
                return null;

            // m_lastEnemyListSortTickSeq starts at 0, so no sort happens until the tick sequence
            // exceeds 2; until then the list keeps event order.
            var tickSeq = m_ownerShip.GetSpaceCtx().GetTickSeq();
            if (tickSeq > m_lastEnemyListSortTickSeq + SortedEnemyListCacheTimeout)
            {
                m_lastEnemyListSortTickSeq = tickSeq;
                SortEnemyList();
            }

            List<ILBSpaceTarget> lessEnemyTargetList = null;
            foreach (var tid in m_sortedEnemyObjIdList)
            {
                ILBSpaceTarget spaceTarget = m_ownerShip.GetSpaceCtx().GetSpaceTargetById(tid);
                if (spaceTarget == null)
                    continue;
                if(!spaceTarget.IsAvailable4WeaponEquipTarget(true))
                    continue;
                if(spaceTarget.IsPlayerShip() && m_ownerShip.GetLBFireControll().IsNeverFight2Player())
                    continue;
                var dist = m_ownerShip.CalcDistanceToTarget(spaceTarget, true);
                if (dist <= inRadius)
                {
                    // Collects every in-range target, because the final choice needs all of them
                    // ranked by lock count.
                    if (m_isPreferLessEnemyTarget)
                    {
                        if(lessEnemyTargetList == null)
                            lessEnemyTargetList = new List<ILBSpaceTarget>();
                        lessEnemyTargetList.Add(spaceTarget);
                    }
                    else if(m_isRandPickLockTarget)
                    {
                        if (lessEnemyTargetList == null)
                            lessEnemyTargetList = new List<ILBSpaceTarget>();
                        lessEnemyTargetList.Add(spaceTarget);
                        // Caps the random pool at the first 10 passing targets in priority order;
                        // with 25 in range, only the top 10 can be picked.
                        if (lessEnemyTargetList.Count >= 10)
                            break;
                    }
                    else
                    {
                        return spaceTarget;
                    }
                }
            }

            if (lessEnemyTargetList == null || lessEnemyTargetList.Count == 0)
                return null;

            if (m_isPreferLessEnemyTarget)
            {
                // Puts the fewest locking NPCs first and the nearer target first on a tie. A
                // target locked by 0 NPCs beats one locked by 2 at any distance. The loop logs the
                // whole sorted list before the head is returned.
                lessEnemyTargetList.Sort(ComparationForTargetListEnemyCountSort);
                foreach(var target in lessEnemyTargetList)
                    CommonLogHelper.LogImp.DebugLog(true, "GetAttackableEnemyByPriority ObjId={0} Radius={1} targetObjId={2}",
                        m_ownerShip.GetObjectId(), inRadius, target.GetObjectId());
                return lessEnemyTargetList[0];
            }
            else if(m_isRandPickLockTarget)
            {
                var random = m_ownerShip.GetSpaceCtx().GetRandom();
                // Next(count) yields 0 to count-1, giving each pooled candidate an equal chance.
                return lessEnemyTargetList[random.Next(lessEnemyTargetList.Count)];
            }
            return null;
        }

        /// <summary>
        /// Adds enemies first, then neutrals, each in IFF list order. Both use the availability,
        /// never-fight-player and radius filters but no PVP checks. Returns an empty list, never
        /// null, when nothing qualifies.
        /// </summary>
        public List<ILBSpaceTarget> GetAllAttackableEnemyOrNeutral(float radius)
        {
            var targetList = new List<ILBSpaceTarget>();
            {
                var lbiff = m_ownerShip.GetLBIFF();
                foreach (var tid in lbiff.GetEnemyList())
                {
                    ILBSpaceTarget spaceTarget = m_ownerShip.GetSpaceCtx().GetSpaceTargetById(tid);
                    if (spaceTarget == null)
                        continue;
                    if(!spaceTarget.IsAvailable4WeaponEquipTarget(true))
                        continue;
                    if(spaceTarget.IsPlayerShip() && m_ownerShip.GetLBFireControll().IsNeverFight2Player())
                        continue;
                    if (m_lbSpaceObject.CheckDistanceToTarget(spaceTarget, radius))
                    {
                        targetList.Add(spaceTarget);
                    }
                }
            }

            {
                var lbiff = m_ownerShip.GetLBIFF();
                foreach (var tid in lbiff.GetNeutralList())
                {
                    ILBSpaceTarget spaceTarget = m_ownerShip.GetSpaceCtx().GetSpaceTargetById(tid);
                    if (spaceTarget == null)
                        continue;
                    if(!spaceTarget.IsAvailable4WeaponEquipTarget(true))
                        continue;
                    if(spaceTarget.IsPlayerShip() && m_ownerShip.GetLBFireControll().IsNeverFight2Player())
                        continue;
                    if (m_lbSpaceObject.CheckDistanceToTarget(spaceTarget, radius))
                    {
                        targetList.Add(spaceTarget);
                    }
                }
            }
            return targetList;
        }

        /// <summary>
        /// ComparationForTargetListSort checks the three preference flags in a fixed order: player,
        /// then player-and-hired-captain, then no-player. If several are set, only the first set
        /// one takes effect. A change shows up at the next re-sort, not at once.
        /// </summary>
        public void SetIsPreferNoPlayerTarget(bool isPreferNoPlayerTarget)
        {
            m_isPreferNoPlayerTarget = isPreferNoPlayerTarget;
        }

        public void SetIsPreferPlayerTarget(bool isPreferPlayerTarget)
        {
            m_isPreferPlayerTarget = isPreferPlayerTarget;
        }

        public void SetIsPreferPlayerAndHiredCaptainTarget(bool isPreferPlayerAndHiredCaptainTarget)
        {
            m_isPreferPlayerAndHiredCaptainTarget = isPreferPlayerAndHiredCaptainTarget;
        }

        public void SetIsRandPickLockTarget(bool isRandPickLockTarget)
        {
            m_isRandPickLockTarget = isRandPickLockTarget;
        }

        public void SetIsPreferLessEnemyTarget(bool isPreferLessEnemyPlayer)
        {
            m_isPreferLessEnemyTarget = isPreferLessEnemyPlayer;
        }

        public void SetOnlyAttackLockTarget(bool isOnlyAttackLockTarget)
        {
            m_isOnlyAttackLockTarget = isOnlyAttackLockTarget;
        }

        /// <summary>
        /// Returns false for any owner that is not a player ship. Otherwise a target counts if it
        /// is a player ship, or a hired-captain ship whose captain has an owner player.
        /// </summary>
        public bool IsPVPTarget(ILBSpaceTarget target)
        {
            if(target == null)
                return false;
            if(!m_ownerShip.IsPlayerShip())
                return false;
            if (target.IsPlayerShip())
                return true;
            if (target.IsHiredCaptainShip())
            {
                if ((target as ILBInSpaceShip).GetLBCaptain().HasNoOwnerPlayer())
                    return false;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Checks the IFF enemy list itself rather than m_sortedEnemyObjIdList.
        /// </summary>
        public bool HasEnemyInView()
        {
            return m_ownerShip.GetLBIFF().GetEnemyList().Count != 0;
        }

        protected void SortEnemyList()
        {
            m_sortedEnemyObjIdList.Sort(ComparationForTargetListSort);
        }
        /// <summary>
        /// Comparer for the lock-count mode: ascending GetLockedMeNpcTargetCount, then ascending
        /// squared distance to the owner.
        /// </summary>
        public int ComparationForTargetListEnemyCountSort(ILBSpaceTarget t1, ILBSpaceTarget t2)
        {
            if (object.ReferenceEquals(t1, t2))
                return 0;
            var t1Val = t1.GetLockedMeNpcTargetCount();
            var t2Val = t2.GetLockedMeNpcTargetCount();
            if (t1Val < t2Val)
                return -1;
            else if (t1Val > t2Val)
                return 1;
            var t1Dist = Vector3D.SqrMagnitude((t1.GetLocation() - m_ownerShip.GetLocation()));
            var t2Dist = Vector3D.SqrMagnitude((t2.GetLocation() - m_ownerShip.GetLocation()));
            // Equal distances return 0, so List.Sort gives no guaranteed order between such
            // targets.
            return t1Dist < t2Dist ? -1 : (t1Dist > t2Dist ? 1 : 0);
        }

        // 升序排列。
        public int ComparationForTargetListSort(uint t1Id, uint t2Id)
        {
            // Resolves ids at sort time, so each target's current location and priority decide its
            // place.
            var t1 = m_ownerShip.GetSpaceCtx().GetSpaceTargetById(t1Id);
            var t2 = m_ownerShip.GetSpaceCtx().GetSpaceTargetById(t2Id);
            // Ids with no live target sort to the end, so stale entries never hide valid ones at
            // the front. When both are null, the call returns 0.
            if (t1 == null || t2 == null)
                return t1 == null ? (t2 == null ? 0 : 1) : -1;
            if (object.ReferenceEquals(t1, t2))
                return 0;
            // If the chosen flag does not separate the pair, control falls through to priority and
            // distance. Example with m_isPreferPlayerTarget: an NPC t1 against a player t2 returns
            // 1, so the player sorts first even with a lower priority.
            if (m_isPreferPlayerTarget)
            {
                if (!t1.IsPlayerShip() && t2.IsPlayerShip())
                    return 1;
                else if (t1.IsPlayerShip() && !t2.IsPlayerShip())
                    return -1;
            }
            else if (m_isPreferPlayerAndHiredCaptainTarget)
            {
                if (!t1.IsPlayerShip() && !t1.IsHiredCaptainShip())
                {
                    if (t2.IsPlayerShip()|| t2.IsHiredCaptainShip())
                        return 1;
                }
                if (t1.IsPlayerShip() || t1.IsHiredCaptainShip())
                {
                    if (!t2.IsPlayerShip() && !t2.IsHiredCaptainShip())
                        return -1;
                }
            }
            else if (m_isPreferNoPlayerTarget)
            {
                if (!t1.IsPlayerShip() && t2.IsPlayerShip())
                    return -1;
                else if (t1.IsPlayerShip() && !t2.IsPlayerShip())
                    return 1;
            }
            // Higher GetTargetPriority sorts first, the reverse of the distance rule below.
            var t1Val = t1.GetTargetPriority();
            var t2Val = t2.GetTargetPriority();
            if (t1Val > t2Val)
                return -1;
            if (t1Val < t2Val)
                return 1;
            // Squared lengths give the same order as true distances without a square root; two
            // targets at the same spot compare equal.
            var t1Dist = Vector3D.SqrMagnitude((t1.GetLocation() - m_ownerShip.GetLocation()));
            var t2Dist = Vector3D.SqrMagnitude((t2.GetLocation() - m_ownerShip.GetLocation()));
            return t1Dist < t2Dist ? -1 : (t1Dist > t2Dist ? 1 : 0);
        }

        /// <summary>
        /// Read-only views of the mode flags for callers.
        /// </summary>
        public bool IsPreferLessEnemyTarge
        {
            get { return m_isPreferLessEnemyTarget; }
        }

        public bool IsRandPickLockTarget
        {
            get { return m_isRandPickLockTarget; }
        }

        public bool IsOnlyAttackLockTarget
        {
            get { return m_isOnlyAttackLockTarget; }
        }

        protected ILBInSpaceShip m_ownerShip;
        protected ILogicBlockShipCompSpaceObject m_lbSpaceObject;
        /// <summary>
        /// Tick of the last SortEnemyList call; it is 0 until the first re-sort.
        /// </summary>
        protected uint m_lastEnemyListSortTickSeq = 0;
        /// <summary>
        /// Enemy object ids in last-sorted order, with ids added since then at the end. Entries can
        /// point at targets that no longer resolve; the sort moves these to the back and the
        /// queries skip them.
        /// </summary>
        protected List<uint> m_sortedEnemyObjIdList;
        protected bool m_isPreferLessEnemyTarget = false;
        protected bool m_isRandPickLockTarget = false;
        protected bool m_isPreferPlayerTarget = false;
        protected bool m_isPreferNoPlayerTarget = false;
        protected bool m_isPreferPlayerAndHiredCaptainTarget = false;
        protected bool m_isOnlyAttackLockTarget = false;
    }
}
