/*
 * Drives the tactical equipment effect on the self ship panel from equipment events, and also
 * refreshes the wing ship button. InitTacticalEquipView must run first: it points
 * m_tacticalEquipData at the two static state arrays, hands the equipment group to the self ship
 * UI controller and shows the growing state. Each event handler then calls ShowTacticalEffectFull
 * when a buf, effect or cooldown end makes the equipment active, and ShowTacticalEffectGrow when
 * that stops. Those two helpers push a state array and a number to the same controller. Every
 * handler that takes a ship and does something acts only when that ship is SelfShip.
 */
using System;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The tactical equipment effect on the self ship panel: it grows while its equipment builds
    /// up and lights fully while the equipment's buf or effect is on.
    /// </summary>
    public partial class SolarSystemUITask
    {
        /// <summary>
        /// The four state bytes of SolarSystemTacticalEquipEffectUIController (bottom, centre,
        /// number, flicker; 0 hides a group, n picks its n-th state). Growing: dark bottom, bright
        /// line, number, no flicker. Full: bright bottom and centre, number, looping flicker.
        /// </summary>
        private static readonly byte[] TacticalEffectGrowState = new byte[] { 1, 1, 1, 0 };
        /// <summary>
        /// Both arrays are static and m_tacticalEquipData only holds references to them, so
        /// changing an element through growState or fullState would change it for every task
        /// instance.
        /// </summary>
        private static readonly byte[] TacticalEffectFullState = new byte[] { 2, 3, 1, 2 };

        /// <summary>
        /// Sets the equipment icon and starts the effect in its growing state.
        /// </summary>
        private void InitTacticalEquipView()
        {
            // The Show helpers read their states from m_tacticalEquipData, so these assignments
            // must come before the first ShowTacticalEffectGrow call below.
            m_tacticalEquipData.growState = TacticalEffectGrowState;
            m_tacticalEquipData.fullState = TacticalEffectFullState;
            // Invariable is the only member of TacticalNumberChangeType, so this is the one value
            // the field can hold here.
            m_numberChangeType = TacticalNumberChangeType.Invariable;
            // The self ship's tactical equipment group is passed with the dynamic resource cache
            // so the controller can set up the equipment's info and icon.
            LBTacticalEquipGroupBase tacticalEquipGroup = SelfShip.GetLBInSpaceWeaponEquip().GetTacticalEquipGroup();
            m_mainCtrl.CurrentSolarSystemSelfShipUICtrl.InitTacticalEquipUIInfo(tacticalEquipGroup, m_dynamicResCacheDict);
            // Passing 0 and 0 starts the effect in its growing state with no progress shown.
            ShowTacticalEffectGrow(0f, 0f);
        }

        private void EnableTacticalEquipInfoState(bool enable)
        {
            // Forwards the flag unchanged to the self ship UI controller.
            m_mainCtrl.CurrentSolarSystemSelfShipUICtrl.SetTacticalEquipState(enable);
        }

        private void UnLockTacticalEquipInfoState(Action onEnd)
        {
            // The info state is enabled before onEnd runs, so the callback already sees it
            // unlocked; a null onEnd is simply skipped.
            EnableTacticalEquipInfoState(true);
            if (onEnd != null)
            {
                onEnd();
            }
        }

        private void ShowTacticalEffectFull(float cur, float total)
        {
            // When the main controller does not exist yet, the event is dropped and nothing is
            // stored, so the effect stays in whatever state it last showed.
            if (m_mainCtrl == null)
            {
                return;
            }
            // The state array is applied before the number, and the same pair of calls is used in
            // the grow helper.
            m_mainCtrl.CurrentSolarSystemSelfShipUICtrl.UpdateTacticalEffectState(m_tacticalEquipData.fullState, true);
            m_mainCtrl.CurrentSolarSystemSelfShipUICtrl.UpdateTacticalEffectNumber(cur, total);
        }

        private void ShowTacticalEffectGrow(float cur, float total)
        {
            if (m_mainCtrl == null)
            {
                return;
            }
            m_mainCtrl.CurrentSolarSystemSelfShipUICtrl.UpdateTacticalEffectState(m_tacticalEquipData.growState, true);
            m_mainCtrl.CurrentSolarSystemSelfShipUICtrl.UpdateTacticalEffectNumber(cur, total);
        }

        /// <summary>
        /// endTime is not used; only the owning ship decides whether the effect lights.
        /// </summary>
        public void OnTacticalEquip_OnEquipEffectStart(uint endTime, ClientSpaceShip ship)
        {
            if (ship == SelfShip)
            {
                ShowTacticalEffectFull(0f, 0f);
            }
        }

        public void OnTacticalEquip_OnEquipEffectEnd(uint endTime, ClientSpaceShip ship)
        {
            if (ship == SelfShip)
            {
                ShowTacticalEffectGrow(0f, 0f);
            }
        }

        public void OnTacticalEquipAttachBufByKillingHit(float endTime, ClientSpaceShip ownerShip, LBTacticalEquipGroupBase equip)
        {
            if (ownerShip == SelfShip)
            {
                ShowTacticalEffectFull(0f, 0f);
            }
        }

        /// <summary>
        /// This end event carries no ship, so it resets the effect whichever ship the event came
        /// from.
        /// </summary>
        public void OnTacticalEquipAttachBufByKillingHitEffectEnd()
        {
            ShowTacticalEffectGrow(0f, 0f);
        }

        public void OnTacticalEquipAttachBufBySupperEnergyFullEffectStart()
        {
            ShowTacticalEffectFull(0f, 0f);
        }

        public void OnTacticalEquipAttachBufBySupperEnergyFullEffectEnd()
        {
            ShowTacticalEffectGrow(0f, 0f);
        }

        public void OnTacticalEquipAttachBuff2SelfByCriticalEffectStart(float durTime, LBTacticalEquipGroupBase equipGroup)
        {
            ShowTacticalEffectFull(0f, 0f);
        }

        /// <summary>
        /// The number shows the extra shield as a share of the ship's maximum shield.
        /// </summary>
        public void OnTacticalEquipAttachAddShiledExBufByCostEnergy(float buf, float shield, ClientSpaceShip ownerShip, LBTacticalEquipGroupBase equip)
        {
            // This handler bypasses the Show helpers so it can pass the single-value number
            // overload with the shield value instead of a cur and total pair.
            if (ownerShip != SelfShip || m_mainCtrl == null)
            {
                return;
            }
            m_mainCtrl.CurrentSolarSystemSelfShipUICtrl.UpdateTacticalEffectState(m_tacticalEquipData.fullState, true);
            m_mainCtrl.CurrentSolarSystemSelfShipUICtrl.UpdateTacticalEffectNumber(shield);
        }

        public void OnTacticalEquipAddShiledExBufByCostEnergyEffectEnd()
        {
            ShowTacticalEffectGrow(0f, 0f);
        }

        public void OnTacticalEquipAddShiledAndBuffByArmor(ClientSpaceShip equip, uint buffEndTime)
        {
            if (equip == SelfShip)
            {
                ShowTacticalEffectFull(0f, 0f);
            }
        }

        public void OnTacticalEquipAttachBuffByNotBeHitForAWhile(float durTime, float endTime)
        {
            ShowTacticalEffectFull(0f, 0f);
        }

        /// <summary>
        /// Each nearby death adds a ply: the effect grows until the plies reach their maximum.
        /// </summary>
        public void OnTrcticalEquipIncByNearByDead_AttachBuff(int plies, int maxPlies, bool isFull, uint bufEndTime)
        {
            // The choice rests on the isFull flag, not on comparing the counts. For example, 3 of
            // 5 plies with isFull false shows grow with 3 and 5, and 5 of 5 with isFull true shows
            // full with 5 and 5; the ints are widened to float.
            if (isFull)
            {
                ShowTacticalEffectFull(plies, maxPlies);
            }
            else
            {
                ShowTacticalEffectGrow(plies, maxPlies);
            }
        }

        public void OnTacticalEquipIncByNearByDead_IncDetachBuff()
        {
            ShowTacticalEffectGrow(0f, 0f);
        }

        public void OnTacticalEquipIncByNearByDead_TargetDead(ClientSpaceShip ship, ILBSpaceTarget target)
        {
        }

        public void OnTacticalEquip_AttachBufByShieldPercent(bool type)
        {
            ShowTacticalEffectFull(0f, 0f);
        }

        public void OnTacticalEquip_DetachBufByShieldPercent(bool type)
        {
            ShowTacticalEffectGrow(0f, 0f);
        }

        /// <summary>
        /// The number shows the value of the property the attached buf changes.
        /// </summary>
        public void OnTacticalEquip_AttachBufByEnergyPercent(bool isShield, float value, int pid)
        {
            // Unlike the ship-bearing handlers, this one does not check the ship, only that the
            // main controller exists.
            if (m_mainCtrl == null)
            {
                return;
            }
            m_mainCtrl.CurrentSolarSystemSelfShipUICtrl.UpdateTacticalEffectState(m_tacticalEquipData.fullState, true);
            m_mainCtrl.CurrentSolarSystemSelfShipUICtrl.UpdateTacticalEffectNumber(value);
        }

        /// <summary>
        /// Lit while either the low-shield or the low-energy buf is on.
        /// </summary>
        public void OnTacticalEquip_AttachBuf2SelfByEnergyAndShieldPercent(bool shield, bool energy)
        {
            // For example, shield true and energy false shows full, and only both false returns
            // the effect to grow.
            if (shield || energy)
            {
                ShowTacticalEffectFull(0f, 0f);
            }
            else
            {
                ShowTacticalEffectGrow(0f, 0f);
            }
        }

        /// <summary>
        /// The order is the reverse of the buf handlers: entering cooldown shows grow, and the end
        /// of the cooldown shows full.
        /// </summary>
        public void OnTacticalEquip_ReduceCDByKillingHit_EquipEnterCD()
        {
            ShowTacticalEffectGrow(0f, 0f);
        }

        public void OnTacticalEquip_ReduceCDByKillingHit_EquipCDComplete()
        {
            ShowTacticalEffectFull(0f, 0f);
        }

        public void OnTacticalEquipGroupAttachBufByDodge_AttachBuf(uint endTime, ClientSpaceShip ship, LBTacticalEquipGroupBase equip)
        {
            if (ship == SelfShip)
            {
                ShowTacticalEffectFull(0f, 0f);
            }
        }

        public void OnTacticalEquipIncBuf_LastIncBufDetach(ClientSpaceShip ship, LBTacticalEquipGroupBase equip)
        {
            if (ship == SelfShip)
            {
                ShowTacticalEffectGrow(0f, 0f);
            }
        }

        public void OnTacticalEquipPropertyProviderByTargetShieldPercent_Active(ClientSpaceShip ship, LBTacticalEquipGroupBase equip)
        {
            if (ship == SelfShip)
            {
                ShowTacticalEffectFull(0f, 0f);
            }
        }

        public void OnTacticalEquipGroupReduceCDByKillingHit_ReduceCD(ClientSpaceShip ship, LBTacticalEquipGroupBase equip)
        {
        }

        public void OnTacticalEquipGroupReduceCDByWeaponEquipLaunch_ReduceCD(ClientSpaceShip ship, LBTacticalEquipGroupBase equip)
        {
        }

        public void OnTacticalEquipIncBufRecoveryEnergyyByMakeDamage_RecoveryEnergy(ClientSpaceShip ship, LBTacticalEquipGroupBase equip)
        {
        }

        public void OnTacticalEquipIncBufRecoveryShieldOnDetach_RecoveryShield(ClientSpaceShip ship, LBTacticalEquipGroupBase equipGroup)
        {
        }

        public void OnTacticalEquipGlobalDynamicPropertiesProviderInited(ClientSpaceShip ownerShip, LBTacticalEquipGroupGlobalDynamicPropertiesProviderBase equipGroup)
        {
        }

        #region wing ship button

        /// <summary>
        /// The wing ship button is usable while the self ship is not jumping.
        /// </summary>
        private void UpdateWingShipButtonState()
        {
            // Both the main controller and the self ship are needed, because the next line reads
            // the wing ship controller from SelfShip.
            if (m_mainCtrl == null || SelfShip == null)
            {
                return;
            }
            // A wing ship counts as present whenever the wing ship controller reports a current
            // one.
            bool hasWingShip = SelfShip.GetLBWingShipCtrl().GetCurrWingShip() != null;
            // Both flags go to the function buttons controller, which decides the button's final
            // state from them.
            m_mainCtrl.CurrentSolarSystemFunButtonsUICtrl.SetWingShipButtonState(hasWingShip, m_isJumpEnd);
        }

        private void UnLockWingmanButtonState(Action onEnd)
        {
            // As with the tactical info unlock, the button is enabled before onEnd runs, and a
            // null onEnd is skipped.
            EnableWingmanButtonState(true);
            if (onEnd != null)
            {
                onEnd();
            }
        }

        #endregion
    }
}
