using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The beginner hints of the solar system screen: after a while without the expected action
    /// a frame points at the control to use (a noticed target in the list, a high-slot weapon
    /// while a target is locked, the default booster while closing in or moving away).
    /// </summary>
    public partial class SolarSystemUITask
    {
        /// <summary>
        /// How long one hint stays on screen before another may be chosen (ms of space time).
        /// </summary>
        private const uint m_uiManipulationLifeTimeMs = 5000u;

        private uint GetCurrUIManipulationLifeTime()
        {
            return m_uiManipulationLifeTimeMs;
        }

        /// <summary>
        /// Picks the first hint whose waiting time has run out, in the order target list, high
        /// slot, booster, and frames its control. Nothing starts when the control is not there.
        /// </summary>
        private void TryToTriggerNewUIManipulation(uint currTime)
        {
            if (m_targetList_currNoSelectedOrLockedTargetTimeLength >= m_targetList_noSelectedOrLockedTargetTimeLengthForTrigger)
            {
                SolarSystemTargetItemUIController targetCtrl = m_mainCtrl.CurrentSolarSystemTargetListUICtrl.GetFirstTargetUICtrlWithTargetNotice();
                if (targetCtrl != null)
                {
                    m_targetList_currUIManipulationTargetUIInfo = targetCtrl.CurrentItemUIInfo;
                    StartUIManipulation(SolarSystemUIManipulationType.TargetList, targetCtrl.transform as RectTransform, SolarSystemUIManipulationSharp.Rect, currTime);
                    return;
                }
            }
            if (m_highSlot_currLockedTargetTimeLength >= m_highSlot_lockedTargetTimeLengthForTrigger)
            {
                SolarSystemWeaponEquipItemUIController weaponCtrl = GetFirstLaunchableHighSlotWeaponCtrl();
                if (weaponCtrl != null)
                {
                    m_highSlot_currUIManipulationWeaponGroupCtrl = weaponCtrl;
                    StartUIManipulation(SolarSystemUIManipulationType.HighSlotWeapon, weaponCtrl.transform as RectTransform, SolarSystemUIManipulationSharp.Circle, currTime);
                    return;
                }
            }
            if (m_booster_currCloseOrAwayFromTargetTimeLength >= m_booster_closeOrAwayFromTargetTimeLengthForTrigger && m_isDefaultBoosterLaunchable)
            {
                RectTransform boosterTrans = m_mainCtrl.CurrentSolarSystemWeaponEquipUICtrl.DefaultBoosterButtonRect;
                if (boosterTrans != null)
                {
                    StartUIManipulation(SolarSystemUIManipulationType.Booster, boosterTrans, SolarSystemUIManipulationSharp.Circle, currTime);
                }
            }
        }

        private void StartUIManipulation(SolarSystemUIManipulationType type, RectTransform targetTrans, SolarSystemUIManipulationSharp sharp, uint currTime)
        {
            m_currUIManipulationType = type;
            m_currUIManipulationStartTime = currTime;
            m_mainCtrl.CurrentUIManipulationGuideUICtrl.SetUIManipulationGuideUIEffect(targetTrans, sharp);
        }

        /// <summary>
        /// The high-slot button of the first weapon group that could fire at the target now.
        /// </summary>
        private SolarSystemWeaponEquipItemUIController GetFirstLaunchableHighSlotWeaponCtrl()
        {
            List<SolarSystemWeaponEquipItemUIController> highSlotUICtrlList = m_mainCtrl.CurrentSolarSystemWeaponEquipUICtrl.HighSlotUICtrlList;
            foreach (SolarSystemWeaponEquipItemUIController ctrl in highSlotUICtrlList)
            {
                bool isLaunchable;
                if (ctrl.GetWeaponEquipInfo() != null
                    && m_isHighSlotWeaponLaunchableDict.TryGetValue(ctrl.GetWeaponEquipInfo(), out isLaunchable)
                    && isLaunchable)
                {
                    return ctrl;
                }
            }
            return null;
        }

        /// <summary>
        /// Ends the hint on screen; the waiting time of its kind starts again from 0.
        /// </summary>
        private void StopCurrUIManipulation()
        {
            if (m_currUIManipulationType == SolarSystemUIManipulationType.Max)
            {
                return;
            }
            switch (m_currUIManipulationType)
            {
                case SolarSystemUIManipulationType.TargetList:
                    m_targetList_currNoSelectedOrLockedTargetTimeLength = 0;
                    m_targetList_currUIManipulationTargetUIInfo = null;
                    break;
                case SolarSystemUIManipulationType.HighSlotWeapon:
                    m_highSlot_currLockedTargetTimeLength = 0;
                    m_highSlot_currUIManipulationWeaponGroupCtrl = null;
                    break;
                case SolarSystemUIManipulationType.Booster:
                    m_booster_currCloseOrAwayFromTargetTimeLength = 0;
                    break;
            }
            m_currUIManipulationType = SolarSystemUIManipulationType.Max;
            m_mainCtrl.CurrentUIManipulationGuideUICtrl.UnsetUIManipulationGuideUIEffect();
        }

        /// <summary>
        /// Ends the hint as soon as the player did what it points at: picked or locked the
        /// target, let go of the locked target, or stopped closing in or moving away.
        /// </summary>
        private void TickForCurrUIManipulationType()
        {
            switch (m_currUIManipulationType)
            {
                case SolarSystemUIManipulationType.TargetList:
                    if (m_currentLockedTarget != null
                        || (CurrentSelectTarget != null && IsSimilarTargetsForUIManipulation(CurrentSelectTarget, m_targetList_currUIManipulationTargetUIInfo)))
                    {
                        StopCurrUIManipulation();
                    }
                    break;
                case SolarSystemUIManipulationType.HighSlotWeapon:
                    if (m_currentLockedTarget == null)
                    {
                        StopCurrUIManipulation();
                    }
                    break;
                case SolarSystemUIManipulationType.Booster:
                    if (!SelfShip.SimObject.IsAccelerateAwayFromTarget() && !SelfShip.SimObject.IsAccelerateCloseToTarget())
                    {
                        StopCurrUIManipulation();
                    }
                    break;
            }
        }

        /// <summary>
        /// Two rows count as the same target for a hint when they are one object, or ships of
        /// one hull seen with one standing.
        /// </summary>
        private bool IsSimilarTargetsForUIManipulation(TargetItemUIInfo targetA, TargetItemUIInfo targetB)
        {
            if (targetA == null || targetB == null)
            {
                return false;
            }
            if (targetA == targetB || targetA.GetObjectID() == targetB.GetObjectID())
            {
                return true;
            }
            if (targetA.ShipInfo == null || targetB.ShipInfo == null)
            {
                return false;
            }
            EllaLio.ConfigData.ConfigDataSpaceShipInfo shipConfA = targetA.ShipInfo.GetShipConfInfo();
            EllaLio.ConfigData.ConfigDataSpaceShipInfo shipConfB = targetB.ShipInfo.GetShipConfInfo();
            return shipConfA != null && shipConfB != null && shipConfA.ID == shipConfB.ID
                && targetA.ViewState == targetB.ViewState;
        }

        /// <summary>
        /// A neutral target turned hostile no longer fits the target list hint pointing at it.
        /// </summary>
        private void UIManipulationStopEvent_OnNeutralTargetChangeToEnemy(uint targetObjId)
        {
            if (m_currUIManipulationType == SolarSystemUIManipulationType.TargetList
                && m_targetList_currUIManipulationTargetUIInfo != null
                && m_targetList_currUIManipulationTargetUIInfo.GetObjectID() == targetObjId)
            {
                StopCurrUIManipulation();
            }
        }
    }
}
