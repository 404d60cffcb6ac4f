/*
 * Tracks, on the client side, the attack chances that a ship's drone defenders have been assigned
 * against incoming missiles, and fires them once their time comes. Server sync events add chances
 * to a time-ordered queue; Tick drains the due ones, raises EventOnDefenderAttackMissile and
 * cancels the destroyed missile's flight. A chance whose missile launch process is not yet known
 * on arrival is also held in a second list. That list is filled in by OnPostServerSyncEvent after
 * the server sync batch completes. A separate handler only looks up a destroyed fighter-drone
 * launch and raises EventOnDefenderDestoryDroneFighter.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockShipCompDroneFireControllClient : LogicBlockShipCompDroneFireControllBase
    {
        #region Events

        public event Action<LBSpaceProcessDroneDefenderLaunch.AttackChance> EventOnDefenderAttackMissile;

        public event Action<LBSpaceProcessDroneFighterLaunch> EventOnDefenderDestoryDroneFighter;

        #endregion Events

        /// <summary>
        /// Kept sorted by ComparationForOccupyedAttackChanceListSort, latest AbsTime first, so the
        /// next chance due is always the last element and Tick can pop from the end.
        /// </summary>
        protected List<LBSpaceProcessDroneDefenderLaunch.AttackChance> m_occupyedChanceList;
        /// <summary>
        /// Chances whose AttackedMissileProcess was null when assigned; they wait here until
        /// OnPostServerSyncEvent resolves them, then the list is emptied.
        /// </summary>
        protected List<LBSpaceProcessDroneDefenderLaunch.AttackChance> m_postChanceList;

        public LogicBlockShipCompDroneFireControllClient()
        {
            m_occupyedChanceList = new List<LBSpaceProcessDroneDefenderLaunch.AttackChance>();
            m_postChanceList = new List<LBSpaceProcessDroneDefenderLaunch.AttackChance>();
        }

        public override bool PostInitialize()
        {
            var ret = base.PostInitialize();
            
            // The as-cast assumes the owner's sync event component is the client type; if it is
            // not, syncEvent is null and the subscription throws.
            var syncEvent = m_ownerShip.GetLBSyncEvent() as LogicBlockShipCompSyncEventClient;
            syncEvent.EventOnPostServerSyncEvent += OnPostServerSyncEvent;

            return ret;
        }

        public void OnSyncEventDroneDefenderPreCalcAttackMissile(LBSyncEventDroneDefenderPreCalcAttackMissile syncEvent)
        {
            var processContainer = m_ownerShip.GetLBProcessContainer();
            var defenderProcess = processContainer.GetProcessByInstanceId(syncEvent.m_processDroneDefenderLaunchId) as LBSpaceProcessDroneDefenderLaunch;
            if (defenderProcess == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, string.Format("DroneFireControll.OnSyncEventDroneDefenderPreCalcAttackMissile, can not find defenderProcess id = {0}", syncEvent.m_processDroneDefenderLaunchId.ToString()));
                return;
            }

            var targetShip = m_ownerShip.GetSpaceCtx().GetSpaceTargetById(syncEvent.m_destObjectId);
            if (targetShip == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, string.Format("DroneFireControll.OnSyncEventDroneDefenderPreCalcAttackMissile, can not find targetShip id = {0}", syncEvent.m_destObjectId.ToString()));
                return;
            }

            // Not null-checked: the missile launch may not exist yet on this client, and such
            // chances are retried after the sync batch.
            var missileProcess = targetShip.GetProcessByInstanceId(syncEvent.m_processMissileLaunchId) as LBSpaceProcessMissileLaunch;

            foreach (var attackChance in syncEvent.m_attackChanceList)
            {
                // A chance the defender process does not know is skipped, and the rest of the list
                // still applies.
                var chance = defenderProcess.GetAttackChance(attackChance.DroneIndex, attackChance.ChanceIndex);
                if (chance == null)
                {
                    CommonLogHelper.LogImp.DebugLog(true, string.Format("DroneFireControll.OnSyncEventDroneDefenderPreCalcAttackMissile, not exists chance on defenderProcess"));
                    continue;
                }

                chance.AttackedMissileProcess = missileProcess;
                chance.SrcTarget = targetShip;
                chance.ProcessMissileLaunchId = syncEvent.m_processMissileLaunchId;
                chance.TargetIndex = attackChance.TargetIndex;
                chance.IsDestroyTarget = attackChance.IsDestroyTarget;
                // 标记攻击
                defenderProcess.RemoveIdleAttackChance(chance);
                m_occupyedChanceList.Add(chance);

                // Since this was just set from missileProcess, it is null exactly when the launch
                // lookup above failed.
                if (chance.AttackedMissileProcess == null)
                {
                    m_postChanceList.Add(chance);
                }
            }

            // Sorting once after the whole batch restores the ordering Tick relies on.
            m_occupyedChanceList.Sort(ComparationForOccupyedAttackChanceListSort);
        }

        public void OnSyncEventDroneDefenderDestoryEnergyDrone(LBSyncEventDroneDestoryedByDefender syncEvent)
        {
            var targetShip = m_ownerShip.GetSpaceCtx().GetSpaceTargetById(syncEvent.m_destObjectId);
            if (targetShip == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, string.Format("DroneFireControll.OnSyncEventDroneDefenderDestoryEnergyDrone, can not find targetShip id = {0}", syncEvent.m_destObjectId.ToString()));
                return;
            }

            // The process is looked up as a fighter-drone launch on the target ship, not as a
            // missile launch.
            var missileProcess = targetShip.GetProcessByInstanceId(syncEvent.m_processDestoryedDroneLaunchId) as LBSpaceProcessDroneFighterLaunch;
            if (missileProcess == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, string.Format("DroneFireControll.OnSyncEventDroneDefenderDestoryEnergyDrone, can not find missileProcess id = {0}", syncEvent.m_processDestoryedDroneLaunchId.ToString()));
                return;
            }

            {
                if (EventOnDefenderDestoryDroneFighter != null)
                {
                    EventOnDefenderDestoryDroneFighter(missileProcess);
                }
            }
        }

        public override void Tick(uint currTime)
        {
            base.Tick(currTime);

            // Walks from the earliest chance at the end backwards; removing at i does not shift
            // the elements still to be visited.
            for (var i = m_occupyedChanceList.Count - 1; i >= 0; i--)
            {
                var chance = m_occupyedChanceList[i];
                if (chance.AbsTime <= currTime)
                {
                    m_occupyedChanceList.RemoveAt(i);

                    OnDefenderAttackMissile(chance);
                }
                else
                {
                    // Everything before index i is due later, so the scan can stop at the first
                    // chance not yet due.
                    break;
                }
            }
        }

        protected void OnDefenderAttackMissile(LBSpaceProcessDroneDefenderLaunch.AttackChance chance)
        {
            if (EventOnDefenderAttackMissile != null)
            {
                EventOnDefenderAttackMissile(chance);
            }

            // Listeners are told about every attack, but the flight is cancelled only when the
            // attack destroys its target and the missile launch was resolved.
            if (chance.IsDestroyTarget && chance.AttackedMissileProcess != null)
            {
                var flyProcess = chance.AttackedMissileProcess.GetMissileFlyProcess(chance.TargetIndex);
                m_ownerShip.GetSpaceCtx().CancelProcess(flyProcess);

            }
        }

        /// <summary>
        /// Orders by AbsTime descending. For AbsTime 200 and 100, the 200 chance sorts to index 0
        /// and the 100 chance to index 1. A Tick at 150 then pops only the 100 chance.
        /// </summary>
        protected int ComparationForOccupyedAttackChanceListSort(LBSpaceProcessDroneDefenderLaunch.AttackChance elem1, LBSpaceProcessDroneDefenderLaunch.AttackChance elem2)
        {
            if (elem1.AbsTime < elem2.AbsTime)
            {
                return 1;
            }
            else if (elem1.AbsTime > elem2.AbsTime)
            {
                return -1;
            }
            else
            {
                // On equal times, drone index and then chance index sort descending, so the lowest
                // drone and chance fire first.
                return elem2.DroneIndex == elem1.DroneIndex ? (elem2.ChanceIndex - elem1.ChanceIndex) : (elem2.DroneIndex - elem1.DroneIndex);
            }
        }

        protected void OnPostServerSyncEvent()
        {
            foreach (LBSpaceProcessDroneDefenderLaunch.AttackChance postChance in m_postChanceList)
            {
                // Retries the missile lookup now that the whole server sync batch has been
                // applied.
                LBSpaceProcessMissileLaunch missileLaunch = postChance.SrcTarget.GetProcessByInstanceId(postChance.ProcessMissileLaunchId) as LBSpaceProcessMissileLaunch;
                if (missileLaunch == null)
                {
                    CommonLogHelper.LogImp.ErrorLog(true, string.Format("DroneFireControll.OnSyncEventDroneDefenderPreCalcAttackMissile, can not find missileProcess id = {0}", postChance.ProcessMissileLaunchId.ToString()));
                    continue;
                }

                postChance.AttackedMissileProcess = missileLaunch;
            }

            // Cleared even if lookups failed; an unresolved chance still fires, but Tick will not
            // cancel any missile flight for it.
            m_postChanceList.Clear();
        }
    }
}
