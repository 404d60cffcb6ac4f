/*
 * Keeps the target list's rows in step with what the self ship sees, acting as the listener the
 * self ship calls back. Each row belongs to one of two groups, friendly or not, and each group
 * holds it three ways: a display list, a cache list and an id dictionary, which
 * PutTargetItemUIInfoInList and TakeTargetItemUIInfoOutOfLists update together. Rows enter through
 * AddTargetItemUIInfo, when the listener is registered and whenever a target enters view. They
 * leave through RemoveTargetItemUIInfo, which also clears the selected, locked and guide targets
 * that pointed at the row. The remaining callbacks either only set a tab-switch flag, toggle a
 * button effect, or have empty bodies.
 */
using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.SimSolarSystemNs;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The ship and space object events the solar system screen listens to. Only the self ship's
    /// events and the targets in the lists change the screen; weapon and equipment processes are
    /// drawn by the scene, so their events leave the screen alone.
    /// </summary>
    public partial class SolarSystemUITask
    {
        #region space object and view

        /// <summary>
        /// The self ship tells the screen what comes into and leaves its view; the targets it
        /// already sees are listed at once.
        /// </summary>
        private void RegisterSelfShipEvent()
        {
            // Without a self ship, no listener is added and no rows are made.
            if (SelfShip == null)
            {
                return;
            }
            // The current interest list is walked once. AddTargetItemUIInfo skips ids it already
            // holds, so a target that also arrives through OnEnterView is not listed twice.
            SelfShip.AddEventListener(this);
            foreach (ILBSpaceTarget target in SelfShip.GetLBAOI().GetCurrInterestTargetList())
            {
                // Seeding adds rows but raises no tab-switch flag, unlike OnEnterView. Targets
                // that are not ships are skipped inside AddTargetItemUIInfo.
                AddTargetItemUIInfo(target);
            }
        }

        /// <summary>
        /// Any object removed from space is looked up by id. Ids without a row, such as buildings
        /// or drop boxes, change nothing.
        /// </summary>
        public void OnRemovedFromSpace(ClientSpaceObject obj)
        {
            RemoveTargetItemUIInfo(obj.ObjId);
        }

        public void OnEnterView(ILBSpaceTarget target)
        {
            // The flag is raised even when no row was added, because AddTargetItemUIInfo returns
            // silently for non-ships, for the self ship and for duplicates.
            AddTargetItemUIInfo(target);
            UpdateTargetListInfluenceEventFlag_OnTargetAddToTargetList(target);
        }

        public void OnLeaveView(ILBSpaceTarget target)
        {
            RemoveTargetItemUIInfo(target.GetObjectId());
        }

        public void OnShipEnterScene(ILBSpaceTarget ship)
        {
            // Entering the scene only raises the tab-switch flag; the row itself comes from
            // OnEnterView.
            UpdateTargetListInfluenceEventFlag_OnTargetAddToTargetList(ship);
        }

        public void OnShipLeaveScene(ILBSpaceTarget ship)
        {
            RemoveTargetItemUIInfo(ship.GetObjectId());
        }

        public void OnDead(ClientSpaceShip ship)
        {
            // The self ship never gets a row, so its death leaves the lists alone. Any other
            // ship's death drops its row, selection and lock.
            if (ship == SelfShip)
            {
                return;
            }
            RemoveTargetItemUIInfo(ship.ObjId);
        }

        /// <summary>
        /// Invisibility changes nothing here: the row stays in its group.
        /// </summary>
        public void OnInvisibleStart(ILBSpaceTarget ship)
        {
        }

        public void OnInvisibleEnd(ILBSpaceTarget ship)
        {
        }

        /// <summary>
        /// A ship the server shows again counts as a new target for the tab switching.
        /// </summary>
        public void OnHideInTargetListChanged(ClientSpaceShip ship, bool isHide)
        {
            // Hiding keeps the row in its group; IsTargetItemVisibleInTargetList filters it out
            // through IsHideOnUITargetList. Only the change back to shown is flagged.
            if (!isHide)
            {
                UpdateTargetListInfluenceEventFlag_OnTargetAddToTargetList(ship);
            }
        }

        /// <summary>
        /// A ship turning friend or foe moves to the other list; the selection and lock on it
        /// stay.
        /// </summary>
        public void OnTargetEnterIFF(ILBSpaceTarget target, IFFState state)
        {
            // Ids with no row (not a ship, or not in view) are ignored, so their IFF change is not
            // stored anywhere in this screen.
            TargetItemUIInfo uiInfo = FindTargetItemUIInfo(target.GetObjectId());
            if (uiInfo == null)
            {
                return;
            }
            // Only crossing the Friend boundary moves a row. A change between two non-friend
            // states just updates the stored state, and the row stays in the hostile group.
            bool wasFriend = uiInfo.IFFStateToSelfShip == IFFState.Friend;
            uiInfo.IFFStateToSelfShip = state;
            if (wasFriend != (state == IFFState.Friend))
            {
                // The row is taken out before being put back, because Put appends to the lists and
                // would otherwise leave it in both groups. The same instance is reused, so
                // m_currentSelectTarget and m_currentLockedTarget still point at it.
                TakeTargetItemUIInfoOutOfLists(uiInfo);
                PutTargetItemUIInfoInList(uiInfo);
            }
        }

        public void OnTargetNoticeChanged(ClientSpaceShip ship, TargetNoticeType newTargetNotice)
        {
            UpdateTargetListInfluenceEventFlag_OnTargetNoticeChanged(ship, newTargetNotice);
        }

        public void OnLockTarget(ClientSpaceShip ship, ILBSpaceTarget target)
        {
            // Locks made by other ships are not shown on this screen.
            if (ship != SelfShip)
            {
                return;
            }
            // The old row's flag is cleared first, so that only the newly locked row is marked.
            if (m_currentLockedTarget != null)
            {
                m_currentLockedTarget.IsLocked = false;
            }
            // A target with no row, such as a building, leaves m_currentLockedTarget null.
            // GetCurrWeaponEquipAttackTarget then falls back to the selected target even for
            // hostile weapons.
            m_currentLockedTarget = target == null ? null : FindTargetItemUIInfo(target.GetObjectId());
            if (m_currentLockedTarget != null)
            {
                m_currentLockedTarget.IsLocked = true;
            }
        }

        public void OnLockedTargetLost(ClientSpaceShip ship)
        {
            // A lost lock for another ship, or when nothing is locked, is a no-op.
            if (ship != SelfShip || m_currentLockedTarget == null)
            {
                return;
            }
            m_currentLockedTarget.IsLocked = false;
            m_currentLockedTarget = null;
        }

        public void OnEnterFight(ClientSpaceShip ship)
        {
        }

        public void OnLeaveFight(ClientSpaceShip ship)
        {
        }

        /// <summary>
        /// The hostile or friendly row of an object id, null when neither list holds it.
        /// </summary>
        private TargetItemUIInfo FindTargetItemUIInfo(uint objId)
        {
            TargetItemUIInfo uiInfo;
            // The order of the two lookups does not matter: Put and Take keep each id in at most
            // one dictionary.
            if (m_noFriendlyTargetId2UIInfoDict.TryGetValue(objId, out uiInfo))
            {
                return uiInfo;
            }
            if (m_friendlyTargetId2UIInfoDict.TryGetValue(objId, out uiInfo))
            {
                return uiInfo;
            }
            return null;
        }

        /// <summary>
        /// A ship coming into view joins the friendly list when the self ship counts it as a
        /// friend, the hostile list otherwise.
        /// </summary>
        private void AddTargetItemUIInfo(ILBSpaceTarget target)
        {
            ClientSpaceShip ship = target as ClientSpaceShip;
            // Guards against non-ships, a missing self ship, the self ship itself and ids that
            // already have a row.
            if (ship == null || SelfShip == null || ship == SelfShip || FindTargetItemUIInfo(ship.ObjId) != null)
            {
                return;
            }
            // The IFF state is read once, when the row is made; later changes reach the row only
            // through OnTargetEnterIFF.
            IFFState iffState = SelfShip.GetLBIFF().GetIFFStateForTarget(ship);
            PutTargetItemUIInfoInList(new TargetItemUIInfo(ship, SelfShip, iffState));
        }

        private void PutTargetItemUIInfoInList(TargetItemUIInfo uiInfo)
        {
            // Every state other than Friend, including unknown ones, puts the row in the hostile
            // group.
            if (uiInfo.IFFStateToSelfShip == IFFState.Friend)
            {
                m_friendlyList.Add(uiInfo);
                m_friendlyListCache.Add(uiInfo);
                // The indexer is used rather than Dictionary.Add, so a repeated id replaces the
                // entry instead of throwing.
                m_friendlyTargetId2UIInfoDict[uiInfo.GetObjectID()] = uiInfo;
            }
            else
            {
                m_noFriendlyList.Add(uiInfo);
                m_noFriendlyListCache.Add(uiInfo);
                m_noFriendlyTargetId2UIInfoDict[uiInfo.GetObjectID()] = uiInfo;
            }
        }

        private void TakeTargetItemUIInfoOutOfLists(TargetItemUIInfo uiInfo)
        {
            // Both groups are cleared regardless of the row's stored state. From OnTargetEnterIFF
            // that state has already changed, so it no longer names the group that holds the row.
            m_noFriendlyTargetId2UIInfoDict.Remove(uiInfo.GetObjectID());
            m_friendlyTargetId2UIInfoDict.Remove(uiInfo.GetObjectID());
            m_noFriendlyList.Remove(uiInfo);
            m_noFriendlyListCache.Remove(uiInfo);
            m_friendlyList.Remove(uiInfo);
            m_friendlyListCache.Remove(uiInfo);
        }

        /// <summary>
        /// Drops a ship that is gone from the hostile and friendly lists, and the selection or
        /// lock on it.
        /// </summary>
        private void RemoveTargetItemUIInfo(uint objId)
        {
            // Ids without a row, such as buildings, drop boxes or the self ship, return here with
            // nothing changed.
            TargetItemUIInfo uiInfo = FindTargetItemUIInfo(objId);
            if (uiInfo == null)
            {
                return;
            }
            TakeTargetItemUIInfoOutOfLists(uiInfo);
            // The selected-target panel is redrawn at once rather than at the next
            // TargetDistanceUpdateIntervalMs tick, so it never shows a ship that is gone. The
            // check on m_mainCtrl covers events that arrive before InitAllUIControllers has run.
            if (m_currentSelectTarget == uiInfo)
            {
                m_currentSelectTarget = null;
                if (m_mainCtrl != null)
                {
                    UpdateSelectedTargetUI();
                }
            }
            // The lock is dropped without resetting IsLocked, since the row is no longer in either
            // list.
            if (m_currentLockedTarget == uiInfo)
            {
                m_currentLockedTarget = null;
            }
            // The UI manipulation guide loses its target here, so it never points at a removed
            // row.
            if (m_targetList_currUIManipulationTargetUIInfo == uiInfo)
            {
                m_targetList_currUIManipulationTargetUIInfo = null;
            }
        }

        #endregion

        #region move and jump

        /// <summary>
        /// Move callbacks and every jump callback except OnStartJumping leave the screen unchanged.
        /// </summary>
        public void OnSyncMoveState(ClientSpaceShip ship, SimSpaceShip.MoveCmd cmd)
        {
        }

        public void OnJumpPrepare(ClientSpaceShip ship)
        {
        }

        public void OnJumpPrepareEnd(ClientSpaceShip ship, bool isJumpingEnable)
        {
        }

        /// <summary>
        /// The wing ship button follows the jump: it is refreshed again when the jump ends.
        /// </summary>
        public void OnStartJumping(ClientSpaceShip ship)
        {
            // Jumps by other ships neither touch m_isJumpEnd nor refresh the wing ship button.
            if (ship == SelfShip)
            {
                m_isJumpEnd = false;
                UpdateWingShipButtonState();
            }
        }

        public void OnEnterHighSpeedJumping(ClientSpaceShip ship)
        {
        }

        #endregion

        #region hits, bufs and energy

        /// <summary>
        /// Hits, buffs and energy changes draw nothing here; the self ship's buff icons are redrawn
        /// on the selected-target timer in TickForSelectedTargetInfo instead.
        /// </summary>
        public void OnHitByCannonBullet(ClientSpaceShip ship, LBSpaceProcessBulletFly bulletFlyProcess)
        {
        }

        public void OnHitByNormalAttackBullet(ClientSpaceShip ship, LBSpaceProcessBulletFly bulletFlyProcess)
        {
        }

        public void OnHitByPlasmaBullet(ClientSpaceShip ship, LBSpaceProcessBulletFly bulletFlyProcess)
        {
        }

        public void OnHitByRailgunBullet(ClientSpaceShip ship, LBSpaceProcessBulletFly bulletFlyProcess)
        {
        }

        public void OnHitBySuperDrone(ClientSpaceShip ship, LBSpaceProcessDroneFighterLaunch process, int droneIndex)
        {
        }

        public void OnSyncEventOnHit(ClientSpaceShip ship, LBSyncEventOnHitInfo hitInfo)
        {
        }

        public void OnSyncEventBufDotDamage(ClientSpaceShip ship, uint srcObjectId, ulong bufInstance, float value, BufType bufType)
        {
        }

        public void OnShipShieldBroken(ClientSpaceShip ship)
        {
        }

        public void OnShipBuffAttached(ClientSpaceShip ship, LBBufBase buf, ILBBufSource bufSource)
        {
        }

        public void OnShipBuffAttachedFromWormhole(ClientSpaceShip ship, LBBufBase buf, bool isContinueBuf)
        {
        }

        public void OnShipBuffDetached(ClientSpaceShip ship, LBBufBase buf)
        {
        }

        public void OnRecoveryShipEnergy(ClientSpaceShip ship, uint cdEndTime)
        {
        }

        public void OnResetWeaponEquipGroupCD(ClientSpaceShip ship)
        {
        }

        public void OnSuperEnergyModify(ClientSpaceShip ship)
        {
        }

        /// <summary>
        /// The super weapon button glows while the self ship's super energy is full.
        /// </summary>
        public void OnSuperGroupEnergyFull(ClientSpaceShip ship)
        {
            // The null check covers energy events that arrive before the controllers are set up.
            if (ship == SelfShip && m_mainCtrl != null)
            {
                m_mainCtrl.CurrentSolarSystemWeaponEquipUICtrl.ShowHideSuperWeaponEnergyFullEffect(true);
            }
        }

        public void OnSuperGroupEnergyChangeToEmpty(ClientSpaceShip ship)
        {
            // This turns off the glow that OnSuperGroupEnergyFull turned on; events from other
            // ships do neither.
            if (ship == SelfShip && m_mainCtrl != null)
            {
                m_mainCtrl.CurrentSolarSystemWeaponEquipUICtrl.ShowHideSuperWeaponEnergyFullEffect(false);
            }
        }

        public void OnSuperWeaponAttackable(bool hasTarget)
        {
        }

        #endregion

        #region weapon and equip processes

        /// <summary>
        /// The weapon and equipment buttons are rebuilt from the ship's groups in UpdateView, not
        /// from these process events.
        /// </summary>
        public void OnWeaponLaunch(LBInSpaceWeaponEquipGroupBase weapon, LBSpaceProcessWeaponLaunchBase process)
        {
        }

        public void OnCannonWeaponGroupUnitCharge(ClientSpaceShip ship, LBWeaponGroupCannonClient weaponGroup, LBSpaceProcessBulletGunLaunch process, ushort unitIndex)
        {
        }

        public void OnCannonWeaponGroupUnitFire(ClientSpaceShip ship, LBWeaponGroupCannonClient weaponGroup, LBSpaceProcessBulletGunLaunch process, LBSpaceProcessBulletFly bulletFlyProcess, ushort unitIndex)
        {
        }

        public void OnCannonWeaponGroupLaunchProcessCancel(ClientSpaceShip ship, LBWeaponGroupCannonClient weaponGroup, LBSpaceProcessBulletGunLaunch process)
        {
        }

        public void OnMissileWeaponGroupUnitCharge(ClientSpaceShip ship, LBWeaponGroupMissileClient weaponGroup, LBSpaceProcessMissileLaunch process, ushort unitIndex)
        {
        }

        public void OnMissileWeaponGroupUnitFire(ClientSpaceShip ship, LBWeaponGroupMissileClient weaponGroup, LBSpaceProcessMissileLaunch process, LBSpaceProcessBulletFly bulletFlyProcess, ushort unitIndex)
        {
        }

        public void OnNormalAttackWeaponGroupUnitCharge(ClientSpaceShip ship, LBWeaponGroupNormalAttackClient weaponGroup, LBSpaceProcessBulletGunLaunch process, ushort unitIndex)
        {
        }

        public void OnNormalAttackWeaponGroupUnitFire(ClientSpaceShip ship, LBWeaponGroupNormalAttackClient weaponGroup, LBSpaceProcessBulletGunLaunch process, LBSpaceProcessBulletFly bulletFlyProcess, ushort unitIndex)
        {
        }

        public void OnNormalAttackWeaponGroupLaunchProcessCancel(ClientSpaceShip ship, LBWeaponGroupNormalAttackClient weaponGroup, LBSpaceProcessBulletGunLaunch process)
        {
        }

        public void OnPlasmaWeaponGroupUnitCharge(ClientSpaceShip ship, LBWeaponGroupPlasmaClient weaponGroup, LBSpaceProcessBulletGunLaunch process, ushort unitIndex)
        {
        }

        public void OnPlasmaWeaponGroupUnitFire(ClientSpaceShip ship, LBWeaponGroupPlasmaClient weaponGroup, LBSpaceProcessBulletGunLaunch process, LBSpaceProcessBulletFly bulletFlyProcess, ushort unitIndex)
        {
        }

        public void OnPlasmaWeaponGroupLaunchProcessCancel(ClientSpaceShip ship, LBWeaponGroupPlasmaClient weaponGroup, LBSpaceProcessBulletGunLaunch process)
        {
        }

        public void OnRailgunWeaponGroupUnitCharge(ClientSpaceShip ship, LBWeaponGroupRailgunClient weaponGroup, LBSpaceProcessBulletGunLaunch process, ushort unitIndex)
        {
        }

        public void OnRailgunWeaponGroupUnitFire(ClientSpaceShip ship, LBWeaponGroupRailgunClient weaponGroup, LBSpaceProcessBulletGunLaunch process, LBSpaceProcessBulletFly bulletFlyProcess, ushort unitIndex)
        {
        }

        public void OnRailgunWeaponGroupLaunchProcessCancel(ClientSpaceShip ship, LBWeaponGroupRailgunClient weaponGroup, LBSpaceProcessBulletGunLaunch process)
        {
        }

        public void OnSuperDroneStartCharge(ClientSpaceShip ship, LBSuperWeaponGroupDroneClient weaponGroup, LBSpaceProcessDroneFighterLaunch process, ushort unitIndex)
        {
        }

        public void OnSuperDroneStateChange(ClientSpaceShip ship, LBSpaceProcessDroneFighterLaunch process)
        {
        }

        public void OnSuperDroneReturn(ClientSpaceShip ship, LBSpaceProcessDroneFighterLaunch process)
        {
        }

        public void OnSuperDroneFlyReturnFinished(ClientSpaceShip ship, LBSpaceProcessDroneFighterLaunch process)
        {
        }

        public void OnSuperDroneSelfExplode(ClientSpaceShip ship, LBSpaceProcessDroneFighterLaunch process)
        {
        }

        public void OnEquipLaunch(ClientSpaceShip ship, LBEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
        }

        public void OnEquipCharge(ClientSpaceShip ship, LBEquipGroupBase equip, StructProcessEquipLaunchBase process)
        {
        }

        public void OnEquipFire(ClientSpaceShip ship, LBEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
        }

        public void OnEquipEffect(ClientSpaceShip ship, LBEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process, string effectName)
        {
        }

        public void OnEquipLaunchCancel(ClientSpaceShip ship, LBEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
        }

        public void OnEquipLaunchEnd(ClientSpaceShip ship, LBEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
        }

        public void OnTacticalEquipLaunch(ClientSpaceShip ship, LBTacticalEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
        }

        public void OnTacticalEquipCharge(ClientSpaceShip ship, LBTacticalEquipGroupBase equip, StructProcessEquipLaunchBase process)
        {
        }

        public void OnTacticalEquipFire(ClientSpaceShip ship, LBTacticalEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
        }

        public void OnTacticalEquipEffect(ClientSpaceShip ship, LBTacticalEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process, string effectName)
        {
        }

        public void OnTacticalEquipCancel(ClientSpaceShip ship, LBTacticalEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
        }

        public void OnTacticalEquipLaunchEnd(ClientSpaceShip ship, LBTacticalEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
        }

        #endregion
    }
}
