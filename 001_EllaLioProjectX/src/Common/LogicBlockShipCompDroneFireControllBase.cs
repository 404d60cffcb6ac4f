/*
 * Pairs the ship's defender drone waves against enemy fighter launch processes on each tick. When
 * any enemy fighter is listed, each available defender wave spends its timed-out idle attack
 * chances on one fighter at a time, and takes a new target when a hit reports the defender
 * finished. Cancel events from registered processes remove them from their lists. Enemy fighters
 * are also pruned while a target is chosen.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common{

    [Serializable]
    public class LogicBlockShipCompDroneFireControllBase {

        protected ILBInSpaceShip m_ownerShip;
        /// <summary>
        /// Own defender waves, added by RegisterDefender and removed by UnregisterDefender or by
        /// their cancel event.
        /// </summary>
        protected List<LBSpaceProcessDroneDefenderLaunch> m_defenderList;
        protected List<LBSpaceProcessDroneFighterLaunch> m_enemyFighterList;

        public LogicBlockShipCompDroneFireControllBase() {
            m_defenderList = new List<LBSpaceProcessDroneDefenderLaunch>();
            m_enemyFighterList = new List<LBSpaceProcessDroneFighterLaunch>();
        }

        public virtual bool Initialize(ILBInSpaceShip ownerShip) {
            m_ownerShip = ownerShip;
            return true;
        }

        public virtual bool PostInitialize() {
            return true;
        }

        public virtual void RegisterDefender(LBSpaceProcessDroneDefenderLaunch process) {
            m_defenderList.Add(process);
            // Cancel handlers are attached here and detached in
            // UnregisterDefender.
            process.EventOnProcessCancel += OnProcessDroneDefenderLaunchCancel;
        }

        public virtual void UnregisterDefender(LBSpaceProcessDroneDefenderLaunch process) {
            m_defenderList.Remove(process);
            process.EventOnProcessCancel -= OnProcessDroneDefenderLaunchCancel;
        }

        /// <summary>
        /// Enemy fighters leave this list through the cancel handler or through pruning in
        /// GetEnemyFighter4DefenderAgainst.
        /// </summary>
        public void RegisterEnemyFighter(LBSpaceProcessDroneFighterLaunch process) {
            m_enemyFighterList.Add(process);
            process.EventOnProcessCancel += OnEnemyProcessDroneFighterLaunchCancel;
        }

        public virtual void Tick(uint currTime) {
            TickDefenderAgainstFighter(currTime);
        }

        protected virtual void TickDefenderAgainstFighter(uint currTime) {
            // With no enemy fighter listed, no defender wave is visited, so no attack chance is
            // removed on this tick.
            if (m_enemyFighterList.Count == 0)
                return;

            //defenders tick
            foreach (var defenderWave in m_defenderList) {
                TickSingleDefenderWave(defenderWave, currTime);
            }
        }

        protected virtual void TickSingleDefenderWave(LBSpaceProcessDroneDefenderLaunch defenderProcess, uint currTime) {
            if (!defenderProcess.IsAvaliable4AgainstFighter())
                return;

            // The target is chosen once before the loop and may be null. In that case every
            // timed-out chance is still removed, but none is used.
            var releasedFighter = GetEnemyFighter4DefenderAgainst();
            while (true) {
                //pop one attack chance
                var attackChance = defenderProcess.GetTimeOutIdleChance(currTime);
                if (attackChance == null)
                    break;

                // Each popped chance is removed whether or not a fighter is hit.
                defenderProcess.RemoveIdleAttackChance(attackChance);

                if (releasedFighter != null) {
                    //check to attack one target
                    attackChance.AttackedDroneFighterProcess = releasedFighter;
                    // A true result makes the remaining chances of this wave go to a newly chosen
                    // fighter.
                    bool isDefenderFinished = releasedFighter.OnHitByDefender(defenderProcess, attackChance);

                    //get new target if last one is destroyed
                    if (isDefenderFinished) {
                        releasedFighter = GetEnemyFighter4DefenderAgainst();
                    }
                }

            }

        }

        /// <summary>
        /// Scans from the front and returns the first fighter available now. Entries not available
        /// in future are dropped without advancing the index, and entries after the returned one
        /// are not checked. For [A not in future, B in future but not now, C now], A is removed and
        /// C is returned, leaving [B, C].
        /// </summary>
        protected LBSpaceProcessDroneFighterLaunch GetEnemyFighter4DefenderAgainst() {
            if (m_enemyFighterList.Count == 0)
                return null;

            LBSpaceProcessDroneFighterLaunch releasedFighter = null;
            for (int i = 0; i < m_enemyFighterList.Count;) {
                var item = m_enemyFighterList[i];
                if (! item.IsAvaliable4DefenderInFruture()) {
                    //the avaliable time is too far away to auto defender
                    //so just remove it e.g. time out dead
                    m_enemyFighterList.Remove(item);
                    continue;
                }

                if (releasedFighter == null) {
                    if (item.IsAvaliable4Defender()) {
                        releasedFighter = item;
                        break;
                    }
                }
                i++;
            }

            return releasedFighter;
        }

        /// <summary>
        /// The cancelled process is cast back to the list's type before removal.
        /// </summary>
        void OnProcessDroneDefenderLaunchCancel(LBSpaceProcess process) {
            m_defenderList.Remove(process as LBSpaceProcessDroneDefenderLaunch);
        }

        void OnEnemyProcessDroneFighterLaunchCancel(LBSpaceProcess process) {
            m_enemyFighterList.Remove(process as LBSpaceProcessDroneFighterLaunch);
        }
    }

}
