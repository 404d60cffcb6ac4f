/*
 * Connects each of the ship's weapon groups to the ship's event listeners.
 * RegEventsForWeaponGroups walks the high-slot group list and then the optional normal-attack
 * group, and picks a subscription method by weapon category. Each subscription method attaches
 * handlers to the group's events. When a group later raises a launch-cancel, unit-fire,
 * unit-charge or reload event, the attached handler relays it to each entry in
 * m_ownerShip.EventListenerList, passing m_ownerShip as the source. Launch and charge events go to
 * listener methods specific to the category, while reload events go to listener methods shared by
 * all categories. Handlers are added with +=, so registering the same group twice makes each event
 * reach the listeners twice.
 */
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime;
using UnityEngine;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    public partial class LogicBlockShipCompEventDispatcher
    {
        /// <summary>
        /// Subscribes handlers on every weapon group the equipment reports, high-slot groups first
        /// and the normal-attack group last. Every path returns true, so the result never signals
        /// that a group was left without handlers.
        /// </summary>
        protected bool RegEventsForWeaponGroups()
        {
            // When the list is empty the loop does nothing, and only the normal-attack group, if
            // one exists, gets handlers.
            List<LBWeaponGroupBase> weaponGroupList = m_lbInSpaceWeaponEquip.GetHighSlotWeaponGroupList();
            foreach (LBWeaponGroupBase weaponGroup in weaponGroupList)
            {
                // The category alone picks the subscription method. A group whose category matches
                // none of the six cases below falls through the switch and gets no handlers, so
                // none of its events reach a listener.
                switch (weaponGroup.GetWeaponCategory())
                {
                    case WeaponCategory.WeaponCategory_Railgun:
                        // The as-cast gives the subscription method the client type it takes as a
                        // parameter. The category-to-type pairing in each case is what makes that
                        // cast land on the right type.
                        DispatchEventsForRailgunWeaponGroup(weaponGroup as LBWeaponGroupRailgunClient);
                        break;

                    case WeaponCategory.WeaponCategory_Plasma:
                        DispatchEventsForPlasmaWeaponGroup(weaponGroup as LBWeaponGroupPlasmaClient);
                        break;

                    case WeaponCategory.WeaponCategory_Cannon:
                        DispatchEventsForCannonWeaponGroup(weaponGroup as LBWeaponGroupCannonClient);
                        break;

                    case WeaponCategory.WeaponCategory_Missile:
                        DispatchEventsForMissileWeaponGroup(weaponGroup as LBWeaponGroupMissileClient);
                        break;

                    case WeaponCategory.WeaponCategory_Laser:
                        DispatchEventsForLaserWeaponGroup(weaponGroup as LBWeaponGroupLaserClient);
                        break;

                    case WeaponCategory.WeaponCategory_Drone:
                        DispatchEventsForDroneWeaponGroup(weaponGroup as LBWeaponGroupDroneClient);
                        break;
                }
            }

            // The normal-attack group is not part of the high-slot list, so it is fetched
            // separately. When the equipment has none, the null check skips it and registration
            // still returns true.
            LBWeaponGroupBase normalAttackWeaponGroup = m_lbInSpaceWeaponEquip.GetNormalAttackWeaponGroup();
            if (normalAttackWeaponGroup != null)
            {
                DispatchEventsForNormalAttackWeaponGroup(
                    normalAttackWeaponGroup as LBWeaponGroupNormalAttackClient);
            }

            return true;
        }

        /// <summary>
        /// Adds six handlers. Three relay to listener methods specific to normal attack, two handle
        /// reload start and end, and the last is the shared CallbackForWeaponLaunch. Unlike the
        /// railgun, plasma, cannon and missile subscriptions, it adds no launch-cycle-start
        /// handler, so this path delivers no cycle-start events from this group.
        /// </summary>
        protected void DispatchEventsForNormalAttackWeaponGroup(LBWeaponGroupNormalAttackClient weaponGroup)
        {
            weaponGroup.EventOnLaunchCancel +=
                CallbackForNormalAttackEventOnLaunchCancel;
            weaponGroup.EventOnUnitFire +=
                CallbackForNormalAttackEventOnUnitFire;
            weaponGroup.EventOnUnitStartCharge +=
                CallbackForNormalAttackEventOnUnitStartCharge;
            weaponGroup.EventOnReloadAmmoStart +=
                CallbackForNormalAttackReloadAmmoStart;
            weaponGroup.EventOnReloadAmmoEnd +=
                CallbackForNormalAttackReloadAmmoEnd;
            // The normal-attack, railgun, plasma, cannon and missile subscriptions all attach this
            // same handler, so weapon-launch events from each of those categories arrive at one
            // method.
            weaponGroup.EventOnWeaponLaunch +=
                CallbackForWeaponLaunch;
        }

        /// <summary>
        /// Relays a cancelled launch to every ship listener. The group is cast to the normal-attack
        /// client type so that listeners receive the typed group together with the cancelled
        /// launchProcess.
        /// </summary>
        protected void CallbackForNormalAttackEventOnLaunchCancel(
            LBWeaponGroupBase weaponGroup, LBSpaceProcessBulletGunLaunch launchProcess)
        {
            LBWeaponGroupNormalAttackClient normalAttackWeaponGroup =
                weaponGroup as LBWeaponGroupNormalAttackClient;
            // Each entry is treated as an IClientSpaceShipEventListener. Every listener on the
            // owner ship is therefore required to implement that interface, because the call is
            // made on the cast result without a check. Listeners are called in list order.
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener eventListenerEx =
                    eventListener as IClientSpaceShipEventListener;
                eventListenerEx.OnNormalAttackWeaponGroupLaunchProcessCancel(
                    m_ownerShip, normalAttackWeaponGroup, launchProcess);
            }
        }

        /// <summary>
        /// Relays one unit's shot. launchProcess, bulletFlyProcess and the ushort unitIndex all
        /// pass through unchanged. For example, with three listeners on the ship, a single unit
        /// fire produces three OnNormalAttackWeaponGroupUnitFire calls, one per listener, in list
        /// order.
        /// </summary>
        protected void CallbackForNormalAttackEventOnUnitFire(
            LBWeaponGroupBase weaponGroup, LBSpaceProcessBulletGunLaunch launchProcess,
            LBSpaceProcessBulletFly bulletFlyProcess, ushort unitIndex)
        {
            LBWeaponGroupNormalAttackClient normalAttackWeaponGroup =
                weaponGroup as LBWeaponGroupNormalAttackClient;
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener eventListenerEx =
                    eventListener as IClientSpaceShipEventListener;
                eventListenerEx.OnNormalAttackWeaponGroupUnitFire(
                    m_ownerShip, normalAttackWeaponGroup, launchProcess, bulletFlyProcess, unitIndex);
            }
        }

        /// <summary>
        /// Relays the start of a unit's charge along with its launch process and unit index. The
        /// flow matches the fire relay, except that no bullet-flight process is involved.
        /// </summary>
        protected void CallbackForNormalAttackEventOnUnitStartCharge(
            LBWeaponGroupBase weaponGroup, LBSpaceProcessBulletGunLaunch launchProcess,
            ushort unitIndex)
        {
            LBWeaponGroupNormalAttackClient normalAttackWeaponGroup =
                weaponGroup as LBWeaponGroupNormalAttackClient;
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener eventListenerEx =
                    eventListener as IClientSpaceShipEventListener;
                eventListenerEx.OnNormalAttackWeaponGroupUnitCharge(
                    m_ownerShip, normalAttackWeaponGroup, launchProcess, unitIndex);
            }
        }

        /// <summary>
        /// Reload handlers skip the cast and call the listener methods shared by all categories. A
        /// listener can tell a normal-attack reload from a railgun or cannon reload only by
        /// examining the group it receives.
        /// </summary>
        protected void CallbackForNormalAttackReloadAmmoStart(LBWeaponGroupBase weaponGroup)
        {
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener eventListenerEx =
                    eventListener as IClientSpaceShipEventListener;
                eventListenerEx.OnReloadAmmoStart(m_ownerShip, weaponGroup);
            }
        }

        /// <summary>
        /// reloadAmmoInfo is forwarded exactly as received. This relay never reads it, so whatever
        /// the group passes is what listeners see.
        /// </summary>
        protected void CallbackForNormalAttackReloadAmmoEnd(
            LBWeaponGroupBase weaponGroup, ItemInfo reloadAmmoInfo)
        {
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener eventListenerEx =
                    eventListener as IClientSpaceShipEventListener;
                eventListenerEx.OnReloadAmmoFinished(m_ownerShip, weaponGroup, reloadAmmoInfo);
            }
        }

        /// <summary>
        /// Adds seven handlers to a railgun group. These are the same six kinds as for normal
        /// attack plus the shared launch-cycle-start handler. The three launch and charge handlers
        /// route to railgun-specific listener methods.
        /// </summary>
        protected void DispatchEventsForRailgunWeaponGroup(LBWeaponGroupRailgunClient weaponGroup)
        {
            weaponGroup.EventOnLaunchCancel +=
                CallbackForRailgunEventOnLaunchCancel;
            weaponGroup.EventOnUnitFire +=
                CallbackForRailgunEventOnUnitFire;
            weaponGroup.EventOnUnitStartCharge +=
                CallbackForRailgunEventOnUnitStartCharge;
            weaponGroup.EventOnReloadAmmoStart +=
                CallbackForRailgunReloadAmmoStart;
            weaponGroup.EventOnReloadAmmoEnd +=
                CallbackForRailgunReloadAmmoEnd;
            weaponGroup.EventOnWeaponLaunch +=
                CallbackForWeaponLaunch;
            // CallBackForHighSlotWeaponLaunchCycleStart is shared by the railgun, plasma, cannon
            // and missile subscriptions, so cycle starts from these high-slot categories all meet
            // in one handler.
            weaponGroup.EventOnLaunchCycleStart +=
                CallBackForHighSlotWeaponLaunchCycleStart;
        }

        /// <summary>
        /// Casts to the railgun client type and relays the cancelled launch through
        /// OnRailgunWeaponGroupLaunchProcessCancel. Each listener receives the owner ship, the
        /// typed group and the process.
        /// </summary>
        protected void CallbackForRailgunEventOnLaunchCancel(
            LBWeaponGroupBase weaponGroup, LBSpaceProcessBulletGunLaunch launchProcess)
        {
            LBWeaponGroupRailgunClient railgunWeaponGroup =
                weaponGroup as LBWeaponGroupRailgunClient;
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener eventListenerEx =
                    eventListener as IClientSpaceShipEventListener;
                eventListenerEx.OnRailgunWeaponGroupLaunchProcessCancel(
                    m_ownerShip, railgunWeaponGroup, launchProcess);
            }
        }

        /// <summary>
        /// Relays a railgun unit's shot. The launch, flight process and unit index pass through
        /// unchanged to each listener in turn.
        /// </summary>
        protected void CallbackForRailgunEventOnUnitFire(
            LBWeaponGroupBase weaponGroup, LBSpaceProcessBulletGunLaunch launchProcess,
            LBSpaceProcessBulletFly bulletFlyProcess, ushort unitIndex)
        {
            LBWeaponGroupRailgunClient railgunWeaponGroup =
                weaponGroup as LBWeaponGroupRailgunClient;
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener eventListenerEx =
                    eventListener as IClientSpaceShipEventListener;
                eventListenerEx.OnRailgunWeaponGroupUnitFire(
                    m_ownerShip, railgunWeaponGroup, launchProcess, bulletFlyProcess, unitIndex);
            }
        }

        /// <summary>
        /// Relays the start of a railgun unit's charge with its launch process and unit index. The
        /// call order follows the listener list.
        /// </summary>
        protected void CallbackForRailgunEventOnUnitStartCharge(
            LBWeaponGroupBase weaponGroup, LBSpaceProcessBulletGunLaunch launchProcess,
            ushort unitIndex)
        {
            LBWeaponGroupRailgunClient railgunWeaponGroup =
                weaponGroup as LBWeaponGroupRailgunClient;
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener eventListenerEx =
                    eventListener as IClientSpaceShipEventListener;
                eventListenerEx.OnRailgunWeaponGroupUnitCharge(
                    m_ownerShip, railgunWeaponGroup, launchProcess, unitIndex);
            }
        }

        /// <summary>
        /// Its body matches the other reload-start handlers. Changing what listeners receive when a
        /// reload starts means changing every copy the same way, or categories will behave
        /// differently.
        /// </summary>
        protected void CallbackForRailgunReloadAmmoStart(LBWeaponGroupBase weaponGroup)
        {
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener eventListenerEx =
                    eventListener as IClientSpaceShipEventListener;
                eventListenerEx.OnReloadAmmoStart(m_ownerShip, weaponGroup);
            }
        }

        /// <summary>
        /// Relays the end of a railgun reload with the ammo info untouched, using the same shared
        /// listener method as the other categories.
        /// </summary>
        protected void CallbackForRailgunReloadAmmoEnd(
            LBWeaponGroupBase weaponGroup, ItemInfo reloadAmmoInfo)
        {
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener eventListenerEx =
                    eventListener as IClientSpaceShipEventListener;
                eventListenerEx.OnReloadAmmoFinished(m_ownerShip, weaponGroup, reloadAmmoInfo);
            }
        }

        /// <summary>
        /// Adds the same seven kinds of handler as the railgun subscription. The launch and charge
        /// handlers route to plasma-specific listener methods, while the reload, weapon-launch and
        /// cycle-start handlers are shared.
        /// </summary>
        protected void DispatchEventsForPlasmaWeaponGroup(LBWeaponGroupPlasmaClient weaponGroup)
        {
            weaponGroup.EventOnLaunchCancel +=
                CallbackForPlasmaEventOnLaunchCancel;
            weaponGroup.EventOnUnitFire +=
                CallbackForPlasmaEventOnUnitFire;
            weaponGroup.EventOnUnitStartCharge +=
                CallbackForPlasmaEventOnUnitStartCharge;
            weaponGroup.EventOnReloadAmmoStart +=
                CallbackForPlasmaReloadAmmoStart;
            weaponGroup.EventOnReloadAmmoEnd +=
                CallbackForPlasmaReloadAmmoEnd;
            weaponGroup.EventOnWeaponLaunch +=
                CallbackForWeaponLaunch;
            weaponGroup.EventOnLaunchCycleStart +=
                CallBackForHighSlotWeaponLaunchCycleStart;
        }

        /// <summary>
        /// Casts to the plasma client type and relays the cancelled launch to each listener along
        /// with the owner ship.
        /// </summary>
        protected void CallbackForPlasmaEventOnLaunchCancel(
            LBWeaponGroupBase weaponGroup, LBSpaceProcessBulletGunLaunch launchProcess)
        {
            LBWeaponGroupPlasmaClient plasmaWeaponGroup =
                weaponGroup as LBWeaponGroupPlasmaClient;
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener eventListenerEx =
                    eventListener as IClientSpaceShipEventListener;
                eventListenerEx.OnPlasmaWeaponGroupLaunchProcessCancel(
                    m_ownerShip, plasmaWeaponGroup, launchProcess);
            }
        }

        /// <summary>
        /// Relays a plasma unit's shot, passing the launch, flight process and unit index through
        /// unchanged.
        /// </summary>
        protected void CallbackForPlasmaEventOnUnitFire(
            LBWeaponGroupBase weaponGroup, LBSpaceProcessBulletGunLaunch launchProcess,
            LBSpaceProcessBulletFly bulletFlyProcess, ushort unitIndex)
        {
            LBWeaponGroupPlasmaClient plasmaWeaponGroup =
                weaponGroup as LBWeaponGroupPlasmaClient;
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener eventListenerEx =
                    eventListener as IClientSpaceShipEventListener;
                eventListenerEx.OnPlasmaWeaponGroupUnitFire(
                    m_ownerShip, plasmaWeaponGroup, launchProcess, bulletFlyProcess, unitIndex);
            }
        }

        /// <summary>
        /// Relays the start of a plasma unit's charge to each listener in list order.
        /// </summary>
        protected void CallbackForPlasmaEventOnUnitStartCharge(
            LBWeaponGroupBase weaponGroup, LBSpaceProcessBulletGunLaunch launchProcess,
            ushort unitIndex)
        {
            LBWeaponGroupPlasmaClient plasmaWeaponGroup =
                weaponGroup as LBWeaponGroupPlasmaClient;
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener eventListenerEx =
                    eventListener as IClientSpaceShipEventListener;
                eventListenerEx.OnPlasmaWeaponGroupUnitCharge(
                    m_ownerShip, plasmaWeaponGroup, launchProcess, unitIndex);
            }
        }

        /// <summary>
        /// Shared reload-start relay for plasma. The group goes out as the base type without a
        /// cast.
        /// </summary>
        protected void CallbackForPlasmaReloadAmmoStart(LBWeaponGroupBase weaponGroup)
        {
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener eventListenerEx =
                    eventListener as IClientSpaceShipEventListener;
                eventListenerEx.OnReloadAmmoStart(m_ownerShip, weaponGroup);
            }
        }

        /// <summary>
        /// Relays the end of a plasma reload with its ammo info to the shared listener method.
        /// </summary>
        protected void CallbackForPlasmaReloadAmmoEnd(
            LBWeaponGroupBase weaponGroup, ItemInfo reloadAmmoInfo)
        {
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener eventListenerEx =
                    eventListener as IClientSpaceShipEventListener;
                eventListenerEx.OnReloadAmmoFinished(m_ownerShip, weaponGroup, reloadAmmoInfo);
            }
        }

        /// <summary>
        /// Adds the same seven kinds of handler as the railgun and plasma subscriptions. The launch
        /// and charge handlers route to cannon-specific listener methods.
        /// </summary>
        protected void DispatchEventsForCannonWeaponGroup(LBWeaponGroupCannonClient weaponGroup)
        {
            weaponGroup.EventOnLaunchCancel +=
                CallbackForCannonEventOnLaunchCancel;
            weaponGroup.EventOnUnitFire +=
                CallbackForCannonEventOnUnitFire;
            weaponGroup.EventOnUnitStartCharge +=
                CallbackForCannonEventOnUnitStartCharge;
            weaponGroup.EventOnReloadAmmoStart +=
                CallbackForCannonReloadAmmoStart;
            weaponGroup.EventOnReloadAmmoEnd +=
                CallbackForCannonReloadAmmoEnd;
            weaponGroup.EventOnWeaponLaunch +=
                CallbackForWeaponLaunch;
            weaponGroup.EventOnLaunchCycleStart +=
                CallBackForHighSlotWeaponLaunchCycleStart;
        }

        /// <summary>
        /// Casts to the cannon client type and relays the cancelled launch process to each ship
        /// listener.
        /// </summary>
        protected void CallbackForCannonEventOnLaunchCancel(
            LBWeaponGroupBase weaponGroup, LBSpaceProcessBulletGunLaunch launchProcess)
        {
            LBWeaponGroupCannonClient cannonWeaponGroup =
                weaponGroup as LBWeaponGroupCannonClient;
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener eventListenerEx =
                    eventListener as IClientSpaceShipEventListener;
                eventListenerEx.OnCannonWeaponGroupLaunchProcessCancel(
                    m_ownerShip, cannonWeaponGroup, launchProcess);
            }
        }

        /// <summary>
        /// Relays a cannon unit's shot. The launch, flight process and unit index reach each
        /// listener unchanged.
        /// </summary>
        protected void CallbackForCannonEventOnUnitFire(
            LBWeaponGroupBase weaponGroup, LBSpaceProcessBulletGunLaunch launchProcess,
            LBSpaceProcessBulletFly bulletFlyProcess, ushort unitIndex)
        {
            LBWeaponGroupCannonClient cannonWeaponGroup =
                weaponGroup as LBWeaponGroupCannonClient;
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener eventListenerEx =
                    eventListener as IClientSpaceShipEventListener;
                eventListenerEx.OnCannonWeaponGroupUnitFire(
                    m_ownerShip, cannonWeaponGroup, launchProcess, bulletFlyProcess, unitIndex);
            }
        }

        /// <summary>
        /// Relays the start of a cannon unit's charge with its launch process and unit index.
        /// </summary>
        protected void CallbackForCannonEventOnUnitStartCharge(
            LBWeaponGroupBase weaponGroup, LBSpaceProcessBulletGunLaunch launchProcess,
            ushort unitIndex)
        {
            LBWeaponGroupCannonClient cannonWeaponGroup =
                weaponGroup as LBWeaponGroupCannonClient;
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener eventListenerEx =
                    eventListener as IClientSpaceShipEventListener;
                eventListenerEx.OnCannonWeaponGroupUnitCharge(
                    m_ownerShip, cannonWeaponGroup, launchProcess, unitIndex);
            }
        }

        /// <summary>
        /// Shared reload-start relay for cannon. Listeners get the base-typed group.
        /// </summary>
        protected void CallbackForCannonReloadAmmoStart(LBWeaponGroupBase weaponGroup)
        {
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener eventListenerEx =
                    eventListener as IClientSpaceShipEventListener;
                eventListenerEx.OnReloadAmmoStart(m_ownerShip, weaponGroup);
            }
        }

        /// <summary>
        /// Relays the end of a cannon reload. The ammo info is forwarded unread to the shared
        /// listener method.
        /// </summary>
        protected void CallbackForCannonReloadAmmoEnd(
            LBWeaponGroupBase weaponGroup, ItemInfo reloadAmmoInfo)
        {
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                IClientSpaceShipEventListener eventListenerEx =
                    eventListener as IClientSpaceShipEventListener;
                eventListenerEx.OnReloadAmmoFinished(m_ownerShip, weaponGroup, reloadAmmoInfo);
            }
        }

        /// <summary>
        /// Adds seven handlers to a missile group, following the same pattern as the other
        /// high-slot categories. The launch-cycle-start and weapon-launch handlers are the shared
        /// ones.
        /// </summary>
        protected void DispatchEventsForMissileWeaponGroup(LBWeaponGroupMissileClient weaponGroup)
        {
            weaponGroup.EventOnLaunchCancel +=
                CallbackForMissileEventOnLaunchCancel;
            weaponGroup.EventOnUnitFire +=
                CallbackForMissileEventOnUnitFire;
            weaponGroup.EventOnUnitStartCharge +=
                CallbackForMissileEventOnUnitStartCharge;
            weaponGroup.EventOnReloadAmmoStart +=
                CallbackForMissileReloadAmmoStart;
            weaponGroup.EventOnReloadAmmoEnd +=
                CallbackForMissileReloadAmmoEnd;
            weaponGroup.EventOnWeaponLaunch +=
                CallbackForWeaponLaunch;
            // With this line, each high-slot subscription in this file ends by attaching the
            // shared cycle-start handler, which the normal-attack subscription leaves out.
            weaponGroup.EventOnLaunchCycleStart +=
                CallBackForHighSlotWeaponLaunchCycleStart;
        }
    }
}
