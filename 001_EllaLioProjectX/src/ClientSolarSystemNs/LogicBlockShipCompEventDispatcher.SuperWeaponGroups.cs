/*
 * Connects a ship's super weapon groups to the ship's event listeners. Each Dispatch method
 * subscribes this dispatcher's callbacks to one group's events: plasma, missile, laser or drone.
 * Each callback walks m_ownerShip.EventListenerList in order and forwards the event to the
 * matching IClientSpaceShipEventListener method, with the owning ship added as the first argument.
 * m_ownerShip and its listener list must be set before any subscribed event fires, because every
 * callback reads them when it runs.
 */
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using System.Collections.Generic;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    public partial class LogicBlockShipCompEventDispatcher
    {
        #region SuperWeaponGroup

        #region Plasma

        /// <summary>
        /// Subscribes with +=, so it should run once per group; calling it twice on the same group
        /// would attach every handler twice and each listener would get every event twice.
        /// </summary>
        protected void DispatchEventsForPlasmaSuperWeaponGroup(LBSuperWeaponGroupPlasmaClient weaponGroup)
        {
            weaponGroup.EventOnLaunchCancel += CallbackForSuperPlasmaEventOnLaunchCancel;
            weaponGroup.EventOnUnitFire += CallbackForSuperPlasmaEventOnUnitFire;
            weaponGroup.EventOnUnitStartCharge += CallbackForSuperPlasmaEventOnUnitStartCharge;
            // The launch event goes to the shared CallbackForWeaponLaunch handler, which is also
            // used by the missile and laser groups, not to a plasma-specific callback.
            weaponGroup.EventOnWeaponLaunch += CallbackForWeaponLaunch;
        }

        /// <summary>
        /// Tells listeners that a plasma launch process was cancelled; the process is passed as the
        /// shared LBSpaceProcessSuperWeaponLaunchBase type, not as a plasma-specific type.
        /// </summary>
        protected void CallbackForSuperPlasmaEventOnLaunchCancel(LBSuperWeaponGroupPlasmaClient weaponGroup, LBSpaceProcessSuperWeaponLaunchBase launchProcess)
        {
            // Listeners are notified one after another in list order; an empty list means the
            // event is dropped with no effect.
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                // The as-cast gives null for an entry that does not implement
                // IClientSpaceShipEventListener, so the call below needs every entry in the list
                // to implement it; the same rule holds for every callback in this class.
                var shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnSuperPlasmaWeaponGroupLaunchProcessCancel(m_ownerShip, weaponGroup, launchProcess);
            }
        }

        /// <summary>
        /// Forwards one plasma unit's shot, along with the bullet-fly process created for it;
        /// unitIndex names which unit in the group fired.
        /// </summary>
        protected void CallbackForSuperPlasmaEventOnUnitFire(LBSuperWeaponGroupPlasmaClient weaponGroup, LBSpaceProcessSuperWeaponLaunchBase launchProcess, LBSpaceProcessBulletFly bulletFlyProcess, ushort unitIndex)
        {
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                var shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnSuperPlasmaWeaponGroupUnitFire(m_ownerShip, weaponGroup, launchProcess, bulletFlyProcess, unitIndex);
            }
        }

        /// <summary>
        /// Forwards the start of a plasma unit's charge; the event is named StartCharge, but the
        /// listener method called is ...UnitCharge.
        /// </summary>
        protected void CallbackForSuperPlasmaEventOnUnitStartCharge(LBSuperWeaponGroupPlasmaClient weaponGroup, LBSpaceProcessSuperWeaponLaunchBase launchProcess, ushort unitIndex)
        {
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                var shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnSuperPlasmaWeaponGroupUnitCharge(m_ownerShip, weaponGroup, launchProcess, unitIndex);
            }
        }

        #endregion Plasma

        #region Missile

        /// <summary>
        /// Works the same way as the plasma hookup, but the handlers take the missile launch
        /// process type LBSpaceProcessSuperMissileLaunch.
        /// </summary>
        protected void DispatchEventsForMissileSuperWeaponGroup(LBSuperWeaponGroupMissileClient weaponGroup)
        {
            weaponGroup.EventOnLaunchCancel += CallbackForSuperMissileEventOnLaunchCancel;
            weaponGroup.EventOnUnitFire += CallbackForSuperMissileEventOnUnitFire;
            weaponGroup.EventOnUnitStartCharge += CallbackForSuperMissileEventOnUnitStartCharge;
            // Missile launches also go to the shared CallbackForWeaponLaunch.
            weaponGroup.EventOnWeaponLaunch += CallbackForWeaponLaunch;
        }

        /// <summary>
        /// Forwards cancellation of a missile launch process to each listener, together with the
        /// ship and the group.
        /// </summary>
        protected void CallbackForSuperMissileEventOnLaunchCancel(LBSuperWeaponGroupMissileClient weaponGroup, LBSpaceProcessSuperMissileLaunch launchProcess)
        {
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                var shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnSuperMissileWeaponGroupLaunchProcessCancel(m_ownerShip, weaponGroup, launchProcess);
            }
        }

        /// <summary>
        /// Forwards one missile unit firing; like plasma, the projectile is passed as an
        /// LBSpaceProcessBulletFly.
        /// </summary>
        protected void CallbackForSuperMissileEventOnUnitFire(LBSuperWeaponGroupMissileClient weaponGroup, LBSpaceProcessSuperMissileLaunch launchProcess, LBSpaceProcessBulletFly bulletFlyProcess, ushort unitIndex)
        {
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                var shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnSuperMissileWeaponGroupUnitFire(m_ownerShip, weaponGroup, launchProcess, bulletFlyProcess, unitIndex);
            }
        }

        /// <summary>
        /// Forwards the start of a missile unit's charge, naming the unit by unitIndex.
        /// </summary>
        protected void CallbackForSuperMissileEventOnUnitStartCharge(LBSuperWeaponGroupMissileClient weaponGroup, LBSpaceProcessSuperMissileLaunch launchProcess, ushort unitIndex)
        {
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                var shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnSuperMissileWeaponGroupUnitCharge(m_ownerShip, weaponGroup, launchProcess, unitIndex);
            }
        }

        #endregion Missile

        #region Laser

        /// <summary>
        /// The laser group is the only one here with a fifth event: a single shot can be cancelled
        /// on its own, separately from the whole launch.
        /// </summary>
        protected void DispatchEventsForLaserSuperWeaponGroup(LBSuperWeaponGroupLaserClient weaponGroup)
        {
            weaponGroup.EventOnLaunchCancel += CallbackForSuperLaserEventOnLaunchCancel;
            weaponGroup.EventOnUnitFire += CallbackForSuperLaserEventOnUnitFire;
            weaponGroup.EventOnUnitStartCharge += CallbackForSuperLaserEventOnUnitStartCharge;
            // Handles cancellation of one laser shot, which is separate from EventOnLaunchCancel
            // for the whole launch.
            weaponGroup.EventOnSingleFireCancel += CallbackForSuperLaserEventOnSingleFireCancel;
            weaponGroup.EventOnWeaponLaunch += CallbackForWeaponLaunch;
        }

        /// <summary>
        /// Forwards cancellation of the whole laser launch process.
        /// </summary>
        protected void CallbackForSuperLaserEventOnLaunchCancel(LBSuperWeaponGroupLaserClient weaponGroup, LBSpaceProcessSuperLaserLaunch launchProcess)
        {
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                var shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnSuperLaserWeaponGroupLaunchProcessCancel(m_ownerShip, weaponGroup, launchProcess);
            }
        }

        /// <summary>
        /// Unlike plasma and missile, a laser unit's fire carries an
        /// LBSpaceProcessSuperLaserSingleFire process for that shot instead of a bullet-fly
        /// process.
        /// </summary>
        protected void CallbackForSuperLaserEventOnUnitFire(LBSuperWeaponGroupLaserClient weaponGroup, LBSpaceProcessSuperLaserLaunch launchProcess,
                                                            LBSpaceProcessSuperLaserSingleFire laserSingleFireProcess, ushort unitIndex)
        {
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                var shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnSuperLaserWeaponGroupUnitFire(m_ownerShip, weaponGroup, launchProcess, laserSingleFireProcess, unitIndex);
            }
        }

        /// <summary>
        /// Forwards the start of a laser unit's charge, naming the unit by unitIndex.
        /// </summary>
        protected void CallbackForSuperLaserEventOnUnitStartCharge(LBSuperWeaponGroupLaserClient weaponGroup, LBSpaceProcessSuperLaserLaunch launchProcess, ushort unitIndex)
        {
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                var shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnSuperLaserWeaponGroupUnitCharge(m_ownerShip, weaponGroup, launchProcess, unitIndex);
            }
        }

        /// <summary>
        /// Forwards the end of a single laser shot; only the shot's process is passed, not the
        /// launch process.
        /// </summary>
        protected void CallbackForSuperLaserEventOnSingleFireCancel(LBSuperWeaponGroupLaserClient weaponGroup, LBSpaceProcessSuperLaserSingleFire laserSingleFireProcess)
        {
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                var shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnSuperLaserWeaponGroupSingleFireProcessCancel(m_ownerShip, weaponGroup, laserSingleFireProcess);
            }
        }

        #endregion Laser

        #region Drone

        /// <summary>
        /// The drone group subscribes seven events but no launch-cancel or shared weapon-launch
        /// event; launches are reported through EventOnDroneFighterLaunch instead.
        /// </summary>
        protected void DispatchEventsForDroneSuperWeaponGroup(LBSuperWeaponGroupDroneClient weaponGroup)
        {
            weaponGroup.EventOnUnitFire += CallbackForSuperDroneEventOnUnitFire;
            weaponGroup.EventOnUnitStartCharge += CallbackForSuperDroneEventOnUnitStartCharge;
            // Drone state change, self explode, fly-return finished, fighter launch and fighter
            // fire describe single fighters, so their handlers get no weapon group argument.
            weaponGroup.EventOnDroneStateChange += CallbackForSuperDroneEventOnDroneStateChange;
            weaponGroup.EventOnDroneSelfExplode += CallbackForSuperDroneEventOnDroneSelfExplode;
            weaponGroup.EventOnDroneFlyReturnFinished += CallbackForSuperDroneEventOnDroneFlyReturnFinished;
            weaponGroup.EventOnDroneFighterLaunch += CallbackForSuperDroneEventOnDroneFighterLaunch;
            weaponGroup.EventOnDroneFighterFire += CallbackForSuperDroneEventOnDroneFighterFire;
        }

        /// <summary>
        /// Forwards a drone unit firing; here the process passed is the fighter launch process, not
        /// a bullet-fly process.
        /// </summary>
        protected void CallbackForSuperDroneEventOnUnitFire(LBSuperWeaponGroupDroneClient weaponGroup, LBSpaceProcessDroneFighterLaunch launchProcess, ushort unitIndex)
        {
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                var shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnSuperDroneUnitFire(m_ownerShip, weaponGroup, launchProcess, unitIndex);
            }
        }

        /// <summary>
        /// Forwards the start of a drone unit's charge to OnSuperDroneStartCharge.
        /// </summary>
        protected void CallbackForSuperDroneEventOnUnitStartCharge(LBSuperWeaponGroupDroneClient weaponGroup, LBSpaceProcessDroneFighterLaunch launchProcess, ushort unitIndex)
        {
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                var shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnSuperDroneStartCharge(m_ownerShip, weaponGroup, launchProcess, unitIndex);
            }
        }

        /// <summary>
        /// Only the fighter's launch process is passed on; a listener that needs the new state must
        /// read it from that process.
        /// </summary>
        protected void CallbackForSuperDroneEventOnDroneStateChange(LBSpaceProcessDroneFighterLaunch launchProcess)
        {
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                var shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnSuperDroneStateChange(m_ownerShip, launchProcess);
            }
        }

        /// <summary>
        /// Forwards a drone fighter's self-explosion, identified only by its launch process.
        /// </summary>
        protected void CallbackForSuperDroneEventOnDroneSelfExplode(LBSpaceProcessDroneFighterLaunch launchProcess)
        {
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                var shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnSuperDroneSelfExplode(m_ownerShip, launchProcess);
            }
        }

        /// <summary>
        /// Forwards the end of a drone fighter's return flight, identified only by its launch
        /// process.
        /// </summary>
        protected void CallbackForSuperDroneEventOnDroneFlyReturnFinished(LBSpaceProcessDroneFighterLaunch launchProcess)
        {
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                var shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnSuperDroneFlyReturnFinished(m_ownerShip, launchProcess);
            }
        }

        /// <summary>
        /// Passes the whole list of launch processes in one call, so a launch of several fighters
        /// reaches each listener once, not once per fighter.
        /// </summary>
        protected void CallbackForSuperDroneEventOnDroneFighterLaunch(List<LBSpaceProcessDroneFighterLaunch> launchProcessList)
        {
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                var shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnSuperDroneFighterLaunch(m_ownerShip, launchProcessList);
            }
        }

        /// <summary>
        /// Identifies the firing drone with an int droneIndex, while the other callbacks in this
        /// class use a ushort unitIndex.
        /// </summary>
        protected void CallbackForSuperDroneEventOnDroneFighterFire(LBSpaceProcessDroneFighterLaunch launchProcess, int droneIndex)
        {
            foreach (IClientSpaceObjectEventListener eventListener in m_ownerShip.EventListenerList)
            {
                var shipEventListener = eventListener as IClientSpaceShipEventListener;
                shipEventListener.OnSuperDroneFighterFire(m_ownerShip, launchProcess, droneIndex);
            }
        }

        #endregion Drone

        #endregion SuperWeaponGroup
    }
}
