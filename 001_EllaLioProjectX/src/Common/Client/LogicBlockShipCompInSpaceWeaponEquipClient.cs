/*
 * Client-side ship component that restores saved state into its in-space weapon and equip groups
 * and applies sync events to them. PostInitialize copies saved super energy and per-slot
 * ready-for-launch times into those groups, then builds an ordered list of high-slot weapon and
 * middle-slot equip groups. Each Tick compares every listed group's ready time with the current
 * time, tracks cooling groups in a bit mask and raises events on entering cooldown and when the
 * last one ends. Most handlers fetch one group by slot index or as the super or tactical group,
 * cast it to a client type and forward the event.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The group collections this class works on are used here but not declared here, so they are
    /// inherited from the base class. These are the high-slot weapon groups, the equip groups, the
    /// super weapon/equip group, the default tactical group and the normal-attack group.
    /// </summary>
    public class LogicBlockShipCompInSpaceWeaponEquipClient : 
                    LogicBlockShipCompInSpaceWeaponEquipBase
    {
        /// <summary>
        /// Set by SetBlinkEndTime and returned by GetBlinkEndTime; no other member of this class
        /// reads or writes it.
        /// </summary>
        protected uint m_blinkEndTime;
        /// <summary>
        /// Bit i stands for entry i of m_inSpaceWeaponEquipGroupList. TickForWeaponEquipCDState
        /// sets the bit when that group's ready time first lies in the future and clears it once
        /// the time has passed, so the mask lets the tick report changes of state instead of the
        /// state on every tick.
        /// </summary>
        protected uint m_weaponEquipCDStateMask;                //weaopn在CD时置1
        /// <summary>
        /// Ordered list used only for cooldown tracking: qualifying high-slot weapon groups first,
        /// then middle-slot equip groups. It is null until PostInitialize builds it, and a group's
        /// position in this list is its bit index in m_weaponEquipCDStateMask.
        /// </summary>
        protected List<LBInSpaceWeaponEquipGroupBase> m_inSpaceWeaponEquipGroupList;

        public LogicBlockShipCompInSpaceWeaponEquipClient()
            : base()
        {
        }

        /// <summary>
        /// Runs the base initialization first and returns false at once if it fails, so no restore
        /// or list building happens on a component whose base setup failed. Otherwise it restores
        /// saved state when the ship's data container provides it, builds
        /// m_inSpaceWeaponEquipGroupList and returns true.
        /// </summary>
        public override bool PostInitialize()
        {
            if (false == base.PostInitialize())
            {
                return false;
            }

            // 上一次登录时保存的信息: 超级武器能量等, 如果有的话, 设置给武器实例
            IInSpacePlayerShipDataContainer shipDataInSpace = 
                    m_ownerShip.GetShipDataContainer() as IInSpacePlayerShipDataContainer;
            // When the ship's data container is not the in-space player kind, the whole restore
            // step is skipped and the groups keep their current energy and ready times; the
            // cooldown list below is still built.
            if (shipDataInSpace != null)
            {
                if(m_superWeaponEquipGroup != null)
                {
                    // Clearing before adding makes the saved value replace the current energy
                    // instead of adding to it. For example, with a current energy of 30 and a
                    // saved energy of 50, the result is 50 rather than 80.
                    m_superWeaponEquipGroup.ClearEnergy();
                    m_superWeaponEquipGroup.AddEnergy(shipDataInSpace.GetSuperWeaponEnergy());                   
                }

                // Entry i of the saved list belongs to high-slot group i. A null list leaves every
                // time as it is. A shorter list leaves the trailing groups unchanged, and entries
                // beyond the group count are ignored.
                List<uint> highSlotRFLTimeList = shipDataInSpace.GetHigSlotWeaponReadyForLaunchTime();
                if (highSlotRFLTimeList != null)
                {
                    for (int i = 0; i < m_highSlotWeaponGroupList.Count; ++i)
                    {
                        // Slots that have no saved entry are skipped instead of ending the loop.
                        // Once this test is true it stays true for every later i, so the remaining
                        // iterations do nothing.
                        if (highSlotRFLTimeList.Count <= i)
                        {
                            continue;
                        }

                        m_highSlotWeaponGroupList[i].SetReadyForLaunchTime(highSlotRFLTimeList[i]);
                    }
                }

                // Equip groups use the same positional mapping as the high slots, with one
                // addition: the entry just after the last equip group belongs to the default
                // tactical group.
                List<uint> equipRFLTimeList = shipDataInSpace.GetEquipGroupReadyForLaunchTime();
                if (equipRFLTimeList != null)
                {
                    for (int i = 0; i < m_equipGroupList.Count; ++i)
                    {
                        if (equipRFLTimeList.Count <= i)
                        {
                            continue;
                        }

                        m_equipGroupList[i].SetReadyForLaunchTime(equipRFLTimeList[i]);
                    }

                    // Example: with 3 equip groups and a saved list of 4 times, entries 0 to 2 go
                    // to the equip groups and entry 3 goes to the tactical group. With a list of
                    // only 3 times, the tactical group keeps its current ready time.
                    if (equipRFLTimeList.Count > m_equipGroupList.Count)
                    {
                        m_defaultTacticalEquipGroup.SetReadyForLaunchTime(equipRFLTimeList[m_equipGroupList.Count]);
                    }              
                }
            }

            // A fresh list is created here. The order in which groups are appended, high slots
            // first and then middle slots, fixes the bit index each group gets in the cooldown
            // mask.
            m_inSpaceWeaponEquipGroupList = new List<LBInSpaceWeaponEquipGroupBase>();
            foreach (var v in m_highSlotWeaponGroupList)
            {
                // High-slot groups without a static definition are left out, and so are those
                // whose static slot type is anything other than High.
                if (v.GetStaticWeaponEquipGroup() == null)
                {
                    continue;
                }
                if (v.GetStaticWeaponEquipGroup().GetSlotType() == ShipEquipSlotType.ShipEquipSlotType_High)
                {
                    m_inSpaceWeaponEquipGroupList.Add(v);
                }
            }
            foreach (var v in m_equipGroupList)
            {
                // Only equip groups of the Middle slot type join the cooldown tracking; equip
                // groups of other slot types are not listed.
                if (v.GetEquipSlotType() == ShipEquipSlotType.ShipEquipSlotType_Middle)
                {
                    m_inSpaceWeaponEquipGroupList.Add(v);
                }
            }
            return true;
        }

        /// <summary>
        /// Each factory override builds the client-side variant of a group through
        /// InSpaceWeaponEquipGroupFactoryClient and passes the owning ship along with it.
        /// </summary>
        protected override LBInSpaceWeaponEquipGroupBase CreateInSpaceGroup(LBStaticWeaponEquipSlotGroup staticGroup)
        {
            return InSpaceWeaponEquipGroupFactoryClient.CreateInSpaceGroup(m_ownerShip, staticGroup);
        }

        protected override LBSuperWeaponGroupBase CreateSuperWeaponGroup()
        {
            return InSpaceWeaponEquipGroupFactoryClient.CreateSuperWeaponGroup(m_ownerShip);
        }

        protected override LBSuperEquipGroupBase CreateSuperEquipGroup()
        {
            return InSpaceWeaponEquipGroupFactoryClient.CreateSuperEquipGroup(m_ownerShip);
        }

        protected override LBTacticalEquipGroupBase CreateTacticalEquipGroup()
        {
            return InSpaceWeaponEquipGroupFactoryClient.CreateTacticalEquipGroup(m_ownerShip);
        }

        /// <summary>
        /// Returns null when no static normal-attack group is configured. In that case
        /// OnSyncEventNormalAttackLaunch later finds no client normal-attack group, logs an error
        /// and drops the event.
        /// </summary>
        protected override LBInSpaceWeaponEquipGroupBase CreateNormalAttackGroup()
        {
            if (m_staticNormalAttackGroup != null)
            {
                return InSpaceWeaponEquipGroupFactoryClient.CreateNormalAttackGroup(m_ownerShip, m_staticNormalAttackGroup);
            }

            return null;
        }

        /// <summary>
        /// The base update runs first and the cooldown-state scan second. The scan therefore reads
        /// ready times as they stand after the base tick for the same currTime.
        /// </summary>
        public override void Tick(uint currTime)
        {
            base.Tick(currTime);
            TickForWeaponEquipCDState(currTime);
        }

        /// <summary>
        /// Moves the ammo loaded in a slot group back into the ship's item store. The store insert
        /// comes first: if AddItemAutoOverlay returns false, the method returns false and leaves
        /// both the group's ammo and the ship data untouched. As a result, the group is unloaded
        /// only after the store has accepted the ammo.
        /// </summary>
        public bool RemoveAmmoFromSlotGroup(LBWeaponGroupBase group, AmmoStoreItemInfo ammoInfo)
        {
            // The item store is cast to the client store type, which is the type that provides
            // AddItemAutoOverlay.
            LogicBlockShipCompItemStoreClient itemStore = m_ownerShip.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient;
            LBShipStoreItemClient item;

            // The ammo's type, config id, count, store index and instance id are passed as
            // recorded in ammoInfo. The item returned through the out parameter is not used
            // afterwards.
            if (itemStore.AddItemAutoOverlay(
                ammoInfo.m_ammoType,
                ammoInfo.m_ammoConfigId,
                ammoInfo.m_ammoCount,
                ammoInfo.m_index,
                true,
                ammoInfo.m_instanceId
               , out item
                ) == false)
            {
                return false;
            }

            // Clears the ammo record kept in the ship data container under this group's slot
            // index. It writes StoreItemType_Max with zero values, and StoreItemType_Max is the
            // same type that OnSyncEventAmmoReloadByPercent treats as an empty entry.
            m_shipDC.UpdateSlotGroupAmmoInfo(
                    group.GetStaticWeaponEquipGroup().GetGroupIndex(),
                    StoreItemType.StoreItemType_Max,
                    0,
                    0);

            // The group's own ammo state is cleared last, after the store and the ship data
            // already reflect the removal.
            group.UnloadAmmo();
            return true;
        }

        #region SyncEvents

        /// <summary>
        /// Forwards a normal-attack launch and its cooldown end time to the normal-attack group. If
        /// that group is missing or is not the client normal-attack type, an error is logged and
        /// the event is dropped.
        /// </summary>
        internal void OnSyncEventNormalAttackLaunch(LBSyncEventNormalAttackLaunch launchEvent)
        {
            LBWeaponGroupNormalAttackClient g = m_normalAttackGroup as LBWeaponGroupNormalAttackClient;
            if (g == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false, string.Format("OnSyncEventNormalAttackLaunch failed! The normalAttackWeaponGroup is not exist!"));
                return;
            }
            g.OnSyncEventLaunch(launchEvent.m_process, launchEvent.m_weaponGroupCDEndTime);
        }

        /// <summary>
        /// High-slot launch handlers share one pattern. Each looks up the group by the weapon group
        /// index carried in the launch process, casts it to the weapon type named by the event, and
        /// forwards the process together with the cooldown end time. A missing slot and a slot
        /// holding a different weapon type both make the cast null; both end in a logged error with
        /// nothing applied.
        /// </summary>
        internal void OnSyncEventRailgunLaunch(LBSyncEventRailgunLaunch launchEvent)
        {
            LBWeaponGroupRailgunClient g = GetHighSlotWeaponGroupByIndex(launchEvent.m_process.GetWeaponGroupIndex()) as LBWeaponGroupRailgunClient;
            if (g == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false, string.Format("OnSyncEventRailgunLaunch failed! The Railgun weapon group of index = {0} is not exist!",
                                                               launchEvent.m_process.GetWeaponGroupIndex().ToString()));
                return;
            }
            g.OnSyncEventLaunch(launchEvent.m_process, launchEvent.m_weaponGroupCDEndTime);
        }

        /// <summary>
        /// Super-weapon launch handlers use the single super weapon group instead of an index and
        /// forward only the process. If the super weapon is of another kind, the cast is null and
        /// the event is logged and dropped.
        /// </summary>
        internal void OnSyncEventSuperRailgunLaunch(LBSyncEventSuperRailgunLaunch launchEvent)
        {
            LBSuperWeaponGroupRailgunClient g = GetSuperWeaponGroup() as LBSuperWeaponGroupRailgunClient;
            if (g == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false, string.Format("OnSyncEventSuperRailgunLaunch failed! The super Railgun weapon is not exist!"));
                return;
            }
            g.OnSyncEventLaunch(launchEvent.m_process);
        }

        /// <summary>
        /// Uses the same index lookup and type check as the railgun handler, applied to plasma
        /// groups.
        /// </summary>
        internal void OnSyncEventPlasmaLaunch(LBSyncEventPlasmaLaunch launchEvent)
        {
            LBWeaponGroupPlasmaClient g = GetHighSlotWeaponGroupByIndex(launchEvent.m_process.GetWeaponGroupIndex()) as LBWeaponGroupPlasmaClient;
            if (g == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false, string.Format("OnSyncEventPlasmaLaunch failed! The plasma weapon group of index = {0} is not exist!",
                                                               launchEvent.m_process.GetWeaponGroupIndex().ToString()));
                return;
            }
            g.OnSyncEventLaunch(launchEvent.m_process, launchEvent.m_weaponGroupCDEndTime);
        }

        /// <summary>
        /// Same as the other super-weapon handlers, for a super plasma weapon.
        /// </summary>
        internal void OnSyncEventSuperPlasmaLaunch(LBSyncEventSuperPlasmaLaunch launchEvent)
        {
            LBSuperWeaponGroupPlasmaClient g = GetSuperWeaponGroup() as LBSuperWeaponGroupPlasmaClient;
            if (g == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false, string.Format("OnSyncEventSuperPlasmaLaunch failed! The super Plasma weapon is not exist!"));
                return;
            }
            g.OnSyncEventLaunch(launchEvent.m_process);
        }

        /// <summary>
        /// Same index lookup and type check, for cannon groups; the index goes into the log message
        /// without a ToString call.
        /// </summary>
        internal void OnSyncEventCannonLaunch(LBSyncEventCannonLaunch launchEvent)
        {
            LBWeaponGroupCannonClient g = GetHighSlotWeaponGroupByIndex(launchEvent.m_process.GetWeaponGroupIndex()) as LBWeaponGroupCannonClient;
            if (g == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false, string.Format("OnSyncEventCannonLaunch failed! The cannon weapon group of index = {0} is not exist!",
                                                               launchEvent.m_process.GetWeaponGroupIndex()));
                return;
            }
            g.OnSyncEventLaunch(launchEvent.m_process, launchEvent.m_weaponGroupCDEndTime);
        }

        /// <summary>
        /// Same index lookup and type check, for missile groups.
        /// </summary>
        internal void OnSyncEventMissileLaunch(LBSyncEventMissileLaunch launchEvent)
        {
            LBWeaponGroupMissileClient g = GetHighSlotWeaponGroupByIndex(launchEvent.m_process.GetWeaponGroupIndex()) as LBWeaponGroupMissileClient;
            if (g == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false, string.Format("OnSyncEventMissileLaunch failed! The missile weapon group of index = {0} is not exist!",
                                                               launchEvent.m_process.GetWeaponGroupIndex().ToString()));
                return;
            }
            g.OnSyncEventLaunch(launchEvent.m_process, launchEvent.m_weaponGroupCDEndTime);
        }

        /// <summary>
        /// Same as the other super-weapon handlers, for a super missile weapon.
        /// </summary>
        internal void OnSyncEventSuperMissileLaunch(LBSyncEventSuperMissileLaunch launchEvent)
        {
            LBSuperWeaponGroupMissileClient g = GetSuperWeaponGroup() as LBSuperWeaponGroupMissileClient;
            if (g == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false, string.Format("OnSyncEventSuperMissileLaunch failed! The super Missile weapon is not exist!"));
                return;
            }
            g.OnSyncEventLaunch(launchEvent.m_process);
        }

        /// <summary>
        /// Same index lookup and type check, for laser groups.
        /// </summary>
        internal void OnSyncEventLaserLaunch(LBSyncEventLaserLaunch launchEvent)
        {
            LBWeaponGroupLaserClient g = GetHighSlotWeaponGroupByIndex(launchEvent.m_process.GetWeaponGroupIndex()) as LBWeaponGroupLaserClient;
            if (g == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false, string.Format("OnSyncEventLaserLaunch failed! The laser weapon group of index = {0} is not exist!",
                                                               launchEvent.m_process.GetWeaponGroupIndex().ToString()));
                return;
            }
            g.OnSyncEventLaunch(launchEvent.m_process, launchEvent.m_weaponGroupCDEndTime);
        }

        /// <summary>
        /// Same as the other super-weapon handlers, for a super laser weapon.
        /// </summary>
        internal void OnSyncEventSuperLaserLaunch(LBSyncEventSuperLaserLaunch launchEvent)
        {
            LBSuperWeaponGroupLaserClient g = GetSuperWeaponGroup() as LBSuperWeaponGroupLaserClient;
            if (g == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false, string.Format("OnSyncEventSuperLaserLaunch failed! The super Laser weapon is not exist!"));
                return;
            }
            g.OnSyncEventLaunch(launchEvent.m_process);
        }

        /// <summary>
        /// After the index lookup, the drone group must also report the attacker drone type. If the
        /// client's group holds a different drone type than the server launched, both types are
        /// logged and the event is dropped.
        /// </summary>
        internal void OnSyncEventDroneFighterLaunch(LBSyncEventDroneFighterLaunch launchEvent)
        {
            LBWeaponGroupDroneClient g = GetHighSlotWeaponGroupByIndex(launchEvent.m_process.GetWeaponGroupIndex()) as LBWeaponGroupDroneClient;
            if (g == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false, string.Format("OnSyncEventDroneFighterLaunch failed! The drone weapon group of index = {0} is not exist!",
                                                               launchEvent.m_process.GetWeaponGroupIndex().ToString()));
                return;
            }

            if (g.GetDroneType() != DroneType.DroneType_Attacker)
            {
                CommonLogHelper.LogImp.ErrorLog(false, string.Format("OnSyncEventDroneFighterLaunch failed! drone type is {0} on Client, but it is {1} on Server",
                                                                     g.GetDroneType().ToString(), DroneType.DroneType_Attacker.ToString()));
                return;
            }

            // Only a group that passed both the lookup and the type check receives the fighter
            // launch with its cooldown end time.
            g.OnSyncEventFighterLaunch(launchEvent.m_process, launchEvent.m_weaponGroupCDEndTime);
        }

        /// <summary>
        /// Same as the fighter handler, except that it requires a defender drone and forwards to
        /// the defender launch.
        /// </summary>
        internal void OnSyncEventDroneDefenderLaunch(LBSyncEventDroneDefenderLaunch launchEvent)
        {
            LBWeaponGroupDroneClient g = GetHighSlotWeaponGroupByIndex(launchEvent.m_process.GetWeaponGroupIndex()) as LBWeaponGroupDroneClient;
            if (g == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false, string.Format("OnSyncEventDroneDefenderLaunch failed! The drone weapon group of index = {0} is not exist!",
                                                               launchEvent.m_process.GetWeaponGroupIndex().ToString()));
                return;
            }

            if (g.GetDroneType() != DroneType.DroneType_Defender)
            {
                CommonLogHelper.LogImp.ErrorLog(false, string.Format("OnSyncEventDroneDefenderLaunch failed! drone type is {0} on Client, but it is {1} on Server",
                                                                     g.GetDroneType().ToString(), DroneType.DroneType_Defender.ToString()));
                return;
            }

            g.OnSyncEventDefenderLaunch(launchEvent.m_process, launchEvent.m_weaponGroupCDEndTime);
        }

        /// <summary>
        /// Looks up the drone group by index and forwards the sniper launch with its cooldown end
        /// time.
        /// </summary>
        internal void OnSyncEventDroneSniperLaunch(LBSyncEventDroneSniperLaunch launchEvent)
        {
            LBWeaponGroupDroneClient g = GetHighSlotWeaponGroupByIndex(launchEvent.m_process.GetWeaponGroupIndex()) as LBWeaponGroupDroneClient;
            if (g == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false, string.Format("OnSyncEventDroneSniperLaunch failed! The drone weapon group of index = {0} is not exist!",
                                                               launchEvent.m_process.GetWeaponGroupIndex().ToString()));
                return;
            }
            g.OnSyncEventSniperLaunch(launchEvent.m_process, launchEvent.m_weaponGroupCDEndTime);
        }

        /// <summary>
        /// The super drone launch carries a list of processes rather than one, and the whole list
        /// is handed to the super drone group.
        /// </summary>
        internal void OnSyncEventSuperDroneFighterLaunch(LBSyncEventSuperDroneFighterLaunch launchEvent)
        {
            LBSuperWeaponGroupDroneClient g = GetSuperWeaponGroup() as LBSuperWeaponGroupDroneClient;
            if (g == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false, string.Format("OnSyncEventSuperDroneFighterLaunch failed! The super Drone weapon is not exist!"));
                return;
            }
            g.OnSyncEventFighterLaunch(launchEvent.m_processList);
        }

        // 武器Ready
        public void OnSyncHighSlotWeaponReadyForLaunchTime(List<uint> readyForLaunchTimeList)
        {
            // Applies ready-for-launch times with the same mapping PostInitialize uses: entry i
            // goes to high-slot group i. Groups beyond the end of the list keep their time, and
            // extra entries are ignored. The list's Count is read directly, so the list must not
            // be null.
            for (int i = 0; i < m_highSlotWeaponGroupList.Count; ++i)
            {
                if (readyForLaunchTimeList.Count <= i)
                {
                    continue;
                }

                m_highSlotWeaponGroupList[i].SetReadyForLaunchTime(readyForLaunchTimeList[i]);
            }
        }

        // 设备Ready
        public void OnSyncEquipGroupReadyForLaunchTime(List<uint> readyForLaunchTimeList)
        {
            // Equip groups get times by position in the same way. The entry at position
            // m_equipGroupList.Count, when present, goes to the default tactical group. For
            // example, with 2 equip groups and 3 entries, entry 2 sets the tactical group's time.
            for (int i = 0; i < m_equipGroupList.Count; ++i)
            {
                if (readyForLaunchTimeList.Count <= i)
                {
                    continue;
                }
                m_equipGroupList[i].SetReadyForLaunchTime(readyForLaunchTimeList[i]);
            }

            if (readyForLaunchTimeList.Count > m_equipGroupList.Count)
            {
                m_defaultTacticalEquipGroup.SetReadyForLaunchTime(readyForLaunchTimeList[m_equipGroupList.Count]);
            }           
        }

        /// <summary>
        /// Only a tactical group of the AttachBuffByNotBeHitForAWhile kind uses the effect end
        /// time. With no tactical group, or with a tactical group of any other kind, the event is
        /// ignored.
        /// </summary>
        internal void OnSyncEventTacticalEquipTimeInfo(LBSyncEventTacticalEquipEffectTime timeInfoEvent)
        {
            if (m_defaultTacticalEquipGroup != null)
            {
                switch(m_defaultTacticalEquipGroup.GetEquipFunctionType())
                {
                    case TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBuffByNotBeHitForAWhile:
                        {
                            LBTacticalEquipGroupAttachBuffByNotBeHitForAWhileClient tempGroup = 
                                    m_defaultTacticalEquipGroup as LBTacticalEquipGroupAttachBuffByNotBeHitForAWhileClient;
                            tempGroup.OnSyncEventTimeInfo(timeInfoEvent.m_effectEndTime);
                        }
                        break;
                    default:
                        break;
                }
                
            }
        }

        /// <summary>
        /// A drone destroyed by a defender is identified only by its launch process instance id.
        /// The handler first finds that process on the ship, reads the weapon group index from it,
        /// and then notifies the drone group that owns the process. If either the process or the
        /// drone group is not found, an error is logged and nothing is applied.
        /// </summary>
        internal void OnSyncEventDroneDestoryedByDefender(LBSyncEventDroneDestoryedByDefender syncEvent)
        {
            LBSpaceProcessDroneFighterLaunch droneLaunchProcess = m_ownerShip.GetProcessByInstanceId(syncEvent.m_processDestoryedDroneLaunchId) as LBSpaceProcessDroneFighterLaunch;
            if (droneLaunchProcess == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false, string.Format("OnSyncEventDroneDestoryedByDefender failed, can not find droneFighterLaunchProcess insId = {0}", syncEvent.m_processDestoryedDroneLaunchId.ToString()));
                return;
            }

            LBWeaponGroupDroneClient g = GetHighSlotWeaponGroupByIndex(droneLaunchProcess.GetWeaponGroupIndex()) as LBWeaponGroupDroneClient;
            if (g == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false, string.Format("OnSyncEventDroneDestoryedByDefender failed! The drone weapon group of index = {0} is not exist!",
                                                                droneLaunchProcess.GetWeaponGroupIndex().ToString()));
                return;
            }
            // The same process instance id that was used to find the group is passed on to it.
            g.OnSyncEventDroneDestroyByDefender(syncEvent.m_processDestoryedDroneLaunchId);
        }

        /// <summary>
        /// Reload start is accepted only for ordinary weapons, and a missing group and a
        /// non-ordinary group share one error message. The group's weapon category picks the client
        /// type that receives the start time. Categories other than the five listed here ignore the
        /// event.
        /// </summary>
        internal void OnSyncEventReloadAmmoStart(LBSyncEventReloadAmmoStart syncEvent)
        {
            LBWeaponGroupBase group = GetHighSlotWeaponGroupByIndex(syncEvent.m_weaponGroupIndex);
            if (group == null || !group.IsOrdinaryWeapon())
            {
                CommonLogHelper.LogImp.ErrorLog(false, string.Format("OnSyncEventReloadAmmoStart failed! The group of index = {0} is not exist!",
                                                               syncEvent.m_weaponGroupIndex.ToString()));
                return;
            }

            // Each weapon category maps to its own client class, so the cast is chosen by the
            // category the group reports.
            switch (group.GetWeaponCategory())
            {
                case WeaponCategory.WeaponCategory_Railgun:
                    (group as LBWeaponGroupRailgunClient).OnSyncEventReloadAmmoStart(syncEvent.m_startTime);
                    break;
                case WeaponCategory.WeaponCategory_Plasma:
                    (group as LBWeaponGroupPlasmaClient).OnSyncEventReloadAmmoStart(syncEvent.m_startTime);
                    break;
                case WeaponCategory.WeaponCategory_Cannon:
                    (group as LBWeaponGroupCannonClient).OnSyncEventReloadAmmoStart(syncEvent.m_startTime);
                    break;
                case WeaponCategory.WeaponCategory_Missile:
                    (group as LBWeaponGroupMissileClient).OnSyncEventReloadAmmoStart(syncEvent.m_startTime);
                    break;
                case WeaponCategory.WeaponCategory_Laser:
                    (group as LBWeaponGroupLaserClient).OnSyncEventReloadAmmoStart(syncEvent.m_startTime);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Mirrors the reload-start handler with the same lookup and ordinary-weapon check, but
        /// forwards the reloaded ammo item info from the event to the category's client group.
        /// </summary>
        internal void OnSyncEventReloadAmmoEnd(LBSyncEventReloadAmmoEnd syncEvent)
        {
            LBWeaponGroupBase group = GetHighSlotWeaponGroupByIndex(syncEvent.m_weaponGroupIndex);
            if (group == null || !group.IsOrdinaryWeapon())
            {
                CommonLogHelper.LogImp.ErrorLog(false, string.Format("OnSyncEventReloadAmmoEnd failed! The group of index = {0} is not exist!",
                                                               syncEvent.m_weaponGroupIndex.ToString()));
                return;
            }

            switch (group.GetWeaponCategory())
            {
                case WeaponCategory.WeaponCategory_Railgun:
                    (group as LBWeaponGroupRailgunClient).OnSyncEventReloadAmmoEnd(syncEvent.m_reloadAmmoItemInfo);
                    break;
                case WeaponCategory.WeaponCategory_Plasma:
                    (group as LBWeaponGroupPlasmaClient).OnSyncEventReloadAmmoEnd(syncEvent.m_reloadAmmoItemInfo);
                    break;
                case WeaponCategory.WeaponCategory_Cannon:
                    (group as LBWeaponGroupCannonClient).OnSyncEventReloadAmmoEnd(syncEvent.m_reloadAmmoItemInfo);
                    break;
                case WeaponCategory.WeaponCategory_Missile:
                    (group as LBWeaponGroupMissileClient).OnSyncEventReloadAmmoEnd(syncEvent.m_reloadAmmoItemInfo);
                    break;
                case WeaponCategory.WeaponCategory_Laser:
                    (group as LBWeaponGroupLaserClient).OnSyncEventReloadAmmoEnd(syncEvent.m_reloadAmmoItemInfo);
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Reload by percent carries one ammo entry per high slot, matched by position. A slot is
        /// skipped when its group is missing or is not an ordinary weapon, or when the list has no
        /// entry at that position.
        /// </summary>
        internal void OnSyncEventAmmoReloadByPercent(LBSyncEventWeaponAmmoReloadByPercent syncEvent)
        {
            for (int i = 0; i < m_highSlotWeaponGroupList.Count; ++i)
            {
                LBWeaponGroupBase group = m_highSlotWeaponGroupList[i];
                if (group == null || !group.IsOrdinaryWeapon())
                {
                    continue;
                }
                if (i >= syncEvent.m_reloadAmmoList.Count)
                {
                    continue;
                }
                ItemInfo reloadAmmoInfo = syncEvent.m_reloadAmmoList[i];
                // An entry with config id 0 or type StoreItemType_Max counts as empty. For
                // example, with 3 high slots and entries [ammo, empty, ammo], slots 0 and 2 are
                // reloaded and slot 1 is left as it is.
                if (reloadAmmoInfo.m_configId == 0 || reloadAmmoInfo.m_type == StoreItemType.StoreItemType_Max)
                {
                    continue;
                }

                ReloadAmmoImplForWeaponGroup(group,
                                             reloadAmmoInfo.m_type,
                                             reloadAmmoInfo.m_configId,
                                             reloadAmmoInfo.m_count,
                                             OperateLogItemChangeType.None,
                                             null);
            }

            // Listeners receive the full list as it arrived, including the entries skipped above.
            // They are called only after all reloads are done, so they see the updated groups.
            if (EventOnWeaponAmmoReloadByPercent != null)
            {
                EventOnWeaponAmmoReloadByPercent(syncEvent.m_reloadAmmoList);
            }
        }

        /// <summary>
        /// Both super-energy notifications only raise their events and change no group state here;
        /// the full notification ignores its event argument.
        /// </summary>
        internal void OnSyncEventSuperGroupEnergyAddToFull(LBSynEventSuperGroupEnergyFull syncEvent)
        {
            if (EventOnSuperGroupEnergyAddToFull != null)
            {
                EventOnSuperGroupEnergyAddToFull();
            }
        }

        internal void OnSyncEventSuperGroupEnergyChangeToEmpty()
        {
            if (EventOnSuperGroupEnergyChangeToEmpty != null)
            {
                EventOnSuperGroupEnergyChangeToEmpty();
            }
        }

        /// <summary>
        /// Adds the event's modify value to the super weapon/equip group. It then notifies the
        /// tactical group, but only when that group is the kind that recovers super energy on
        /// killing hits; other tactical kinds are not told.
        /// </summary>
        public void OnSyncEventSuperEnergyModify(LBSynEventSuperEnergyModify syncEvent)
        {
            LBSynEventSuperEnergyModify modifyEvent = syncEvent;
            GetSuperWeaponEquipGroup().AddEnergy(modifyEvent.m_superEnergyModifyValue);

            var tacticalGroup = m_defaultTacticalEquipGroup as LBTacticalEquipGroupRecoverySuperEnergyByKillingHitClient;
            if(tacticalGroup != null)
            {
                tacticalGroup.OnSyncEventSuperEnergyModify();
            }
        }

        #region SyncEvents SuperEquip
        /// <summary>
        /// Super equip attach-buff launches are dispatched on the super equip group's function type
        /// to one of four client types. Any other function type ignores the event.
        /// </summary>
        internal void OnSyncEventSuperEquipAttachBufLaunch(LBSynEventSuperEquipAttachBufLaunch syncEvent)
        {
            LBSuperEquipGroupBase equip = GetSuperEquipGroup();
            switch (equip.GetFunctionType())
            {
                case SuperEquipFunctionType.SuperEquipFunctionType_AttachBuf2Self:
                    (equip as LBSuperEquipGroupAttachBuf2SelfClient).OnSyncEventLaunch(syncEvent.m_process);
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_AttachBuf2Enemy:
                    (equip as LBSuperEquipGroupAttachBuf2EnemyClient).OnSyncEventLaunch(syncEvent.m_process);
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_AddShieldWhenEnergyCosting:
                    (equip as LBSuperEquipGroupAddShieldWhenEnergyCostingClient).OnSyncEventLaunch(syncEvent.m_process);
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_AddExtraShieldByCurrEnergy:
                    (equip as LBSuperEquipGroupAddExtraShieldByCurrEnergyClient).OnSyncEventLaunch(syncEvent.m_process);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// This handler and the several that follow each expect the super equip group to be one
        /// specific client type, reached with an as-cast, and forward the launch process to it.
        /// </summary>
        internal void OnSyncEventSuperEquipAntiJumpingForceSieldLaunch(LBSynEventSuperEquipAntiJumpingForceSieldLaunch syncEvent)
        {
            LBSuperEquipGroupAntiJumpingForceShieldAndAttachBufClient antiUnmoveEquipGroup =
                    GetSuperEquipGroup() as LBSuperEquipGroupAntiJumpingForceShieldAndAttachBufClient;
            antiUnmoveEquipGroup.OnSyncEventLaunch(syncEvent.m_process);
        }

        /// <summary>
        /// Teleport-tunnel launches go to the flag-ship teleport tunnel super equip group.
        /// </summary>
        internal void OnSyncEventSuperEquipTransformToTeleportTunnelLaunch(LBSynEventSuperEquipTransformToTeleportTunnelLaunch syncEvent)
        {
            LBSuperEquipGroupFlagShipTeleportTunnelClient flagGroup =
                    GetSuperEquipGroup() as LBSuperEquipGroupFlagShipTeleportTunnelClient;
            flagGroup.OnSyncEventLaunch(syncEvent.m_process);
        }

        /// <summary>
        /// Forwards the add-energy-and-attach-buff launch process to its super equip client group.
        /// </summary>
        internal void OnSyncEventSuperEquipAddEnergyAndAttachBufLaunch(LBSynEventSuperEquipAddEnergyAndAttachBufLaunch syncEvent)
        {
            LBSuperEquipGroupAddEnergyAndAttachBufClient addEnergy =
                    GetSuperEquipGroup() as LBSuperEquipGroupAddEnergyAndAttachBufClient;
            addEnergy.OnSyncEventLaunch(syncEvent.m_process);
        }

        /// <summary>
        /// Forwards the clear-cooldown-and-attach-buff launch process to its super equip client
        /// group.
        /// </summary>
        internal void OnSyncEventSuperEquipClearCDAndAttachBuffLaunch(LBSynEventSuperEquipClearCDAndAttachBuffLaunch syncEvent)
        {
            LBSuperEquipGroupClearCDAndAttachBuffClient clearCD =
                    GetSuperEquipGroup() as LBSuperEquipGroupClearCDAndAttachBuffClient;
            clearCD.OnSyncEventLaunch(syncEvent.m_process);
        }

        /// <summary>
        /// Channel launches serve two function types: channel damage and energy translated from the
        /// target's damage. OnSyncEventSuperEquipChannelEnd handles the end of the same two types;
        /// other function types ignore both events.
        /// </summary>
        internal void OnSyncEventSuperEquipChannelLaunch(LBSynEventEquipChannelLaunch syncEvent)
        {
            LBSuperEquipGroupBase equip = GetSuperEquipGroup();
            switch (equip.GetFunctionType())
            {
                case SuperEquipFunctionType.SuperEquipFunctionType_ChannelMakeDamageAndAttachBuff:
                    ((LBSuperEquipGroupChannelClient)equip).OnSyncEventLaunch(syncEvent.m_process);
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_TranslateEnergyFromDamageOfTarget:
                    ((LBSuperEquipGroupTranslateEnergyFromDamageOfTargetClient)equip).OnSyncEventLaunch(syncEvent.m_process);
                    break;              
                default:
                    break;
            }
        }

        /// <summary>
        /// Periodic damage has separate launch and end events. The launch handler forwards the
        /// process, and the end handler below reads nothing from its event.
        /// </summary>
        internal void OnSyncEventSuperEquipPeriodicDamageLaunch(LBSyncEventEquipPeriodicDamageLaunch syncEvent)
        {
            LBSuperEquipGroupPeriodicMakeDamageAndAddEnergyClient equip = 
                GetSuperEquipGroup() as LBSuperEquipGroupPeriodicMakeDamageAndAddEnergyClient;
            equip.OnSyncEventLaunch(syncEvent.m_process);
        }

        /// <summary>
        /// Ends periodic damage on the same client group type that the launch handler used.
        /// </summary>
        internal void OnSyncEventSuperEquipPeriodicDamageEnd(LBSyncEventEquipPeriodicDamageEnd syncEvent)
        {
            LBSuperEquipGroupPeriodicMakeDamageAndAddEnergyClient equip =
                GetSuperEquipGroup() as LBSuperEquipGroupPeriodicMakeDamageAndAddEnergyClient;
            equip.OnSyncEventEnd();
        }

        /// <summary>
        /// Forwards the add-shield-and-attach-buff launch process to its super equip client group.
        /// </summary>
        internal void OnSyncEventSuperEquipAddShieldAndAttachBufLaunch(LBSynEventSuperEquipAddShieldAndAttachBufLaunch syncEvent)
        {
            LBSuperEquipGroupAddShieldAndAttachBufClient addShieldGroup = 
                    GetSuperEquipGroup() as LBSuperEquipGroupAddShieldAndAttachBufClient;
            addShieldGroup.OnSyncEventLaunch(syncEvent.m_process);
        }

        /// <summary>
        /// Aoe launches serve three function types. The blink-and-aoe kind receives its aoe half
        /// here, while its blink half arrives through OnSyncEventEquipBlinkLaunch.
        /// </summary>
        internal void OnSyncEventSuperEquipAoeLaunch(LBSyncEventSuperEquipAoeLaunch launchEvent)
        {
            LBSuperEquipGroupBase equip = GetSuperEquipGroup();
            switch (equip.GetFunctionType())
            {
                case SuperEquipFunctionType.SuperEquipFunctionType_AoeAndAttachBuf:
                    ((LBSuperEquipGroupAoeAndAttachBufClient)equip).OnSyncEventLaunch(launchEvent.m_process);
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_DamageRebound:
                    ((LBSuperEquipGroupDamageReboundClient)equip).OnSyncEventLaunch4ReboundDamage(launchEvent.m_process);
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_BlinkAndAoeAttachBuf2Target:
                    ((LBSuperEquipGroupBlinkAndAoeAttachBuf2TargetClient)equip).OnSyncEventLaunchForAoe(launchEvent.m_process);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The cast result is checked here: if the super equip group is of another type, an error
        /// is logged and the event is dropped.
        /// </summary>
        internal void OnSyncEventSuperEquipShipShield2ExtraShieldAndAttachBuff2SelfLaunch(LBSynEventSuperEquipShipShield2ExtraShieldAndAttachBuffLaunch launchEvent)
        {
            LBSuperEquipGroupShipShield2ExtraShieldAndAttachBuff2SelfClient equip =
                GetSuperEquipGroup() as LBSuperEquipGroupShipShield2ExtraShieldAndAttachBuff2SelfClient;
            if (equip == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false
                                                , string.Format("OnSyncEventSuperEquipShipShield2ExtraShieldAndAttachBuff2SelfLaunch failed! The super equip aoe is not exist!")
                                                );
                return;
            }
            equip.OnSyncEventLaunch(launchEvent.m_process);
        }

        #endregion SyncEvents SuperEquip

        /// <summary>
        /// Finds the equip group by the slot type and slot index carried in the process. It then
        /// dispatches on the group's equip function type to one of ten client types, each receiving
        /// the process and the cooldown end time. Other function types ignore the event.
        /// </summary>
        internal void OnSyncEventEquipAttachBufLaunch(LBSynEventEquipAttachBufLaunch syncEvent)
        {
            LBEquipGroupBase equip = GetEquipGroupByIndex(syncEvent.m_process.GetEquipSlotType(), syncEvent.m_process.GetWeaponGroupIndex());
            switch (equip.GetEquipFunctionType())
            {
                case EquipFunctionType.EquipFunctionType_AttachBuf2Self:
                    (equip as LBEquipGroupAttachBuf2SelfClient).OnSyncEventLaunch(syncEvent.m_process, syncEvent.m_equipGroupCDEndTime);
                    break;
                case EquipFunctionType.EquipFunctionType_AttachBuf2EnemyTarget:
                    (equip as LBEquipGroupAttachBuf2EnemyTargetClient).OnSyncEventLaunch(syncEvent.m_process, syncEvent.m_equipGroupCDEndTime);
                    break;
                case EquipFunctionType.EquipFunctionType_AttachBuf2NoenemyTarget:
                    (equip as LBEquipGroupAttachBuf2NoenemyTargetClient).OnSyncEventLaunch(syncEvent.m_process, syncEvent.m_equipGroupCDEndTime);
                    break;
                case EquipFunctionType.EquipFunctionType_AttachBuf2TeamMamber:
                    (equip as LBEquipGroupAttachBuf2TeamMamberClient).OnSyncEventLaunch(syncEvent.m_process, syncEvent.m_equipGroupCDEndTime);
                    break;
                case EquipFunctionType.EquipFunctionType_AttachBuf2EnemyListAround:
                    (equip as LBEquipGroupAttachBuf2EnemyListAroundClient).OnSyncEventLaunch(syncEvent.m_process, syncEvent.m_equipGroupCDEndTime);
                    break;
                case EquipFunctionType.EquipFunctionType_AttachBuf2EnemyListAroundAndClearInvisible:
                    (equip as LBEquipGroupAttachBuf2EnemyListAroundAndClearInvisibleClient).OnSyncEventLaunch(syncEvent.m_process, syncEvent.m_equipGroupCDEndTime);
                    break;
                case EquipFunctionType.EquipFunctionType_AttachBuf2AroundFriend:
                    (equip as LBEquipGroupAttachBuf2AroundFriendClient).OnSyncEventLaunch(syncEvent.m_process, syncEvent.m_equipGroupCDEndTime);
                    break;
                case EquipFunctionType.EquipFunctionType_AttachBuf2Around:
                    (equip as LBEquipGroupAttachBuf2AroundClient).OnSyncEventLaunch(syncEvent.m_process, syncEvent.m_equipGroupCDEndTime);
                    break;
                case EquipFunctionType.EquipFunctionType_ClearCD4HightSlot:
                    (equip as LBEquipGroupClearCD4HightSlotClient).OnSyncEventLaunch(syncEvent.m_process, syncEvent.m_equipGroupCDEndTime);
                    break;
                case EquipFunctionType.EquipFunctionType_StartAllWeaponEquipGroupCD:
                    (equip as LBEquipGroupStartAllWeaponEquipGroupCDClient).OnSyncEventLaunch(syncEvent.m_process, syncEvent.m_equipGroupCDEndTime);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Blink launches are routed by the slot type in the process. The super slot dispatches on
        /// the super group's function type, and the default tactical slot is ignored. Any other
        /// slot is looked up by slot type and index, and acts only if it is a blink equip group.
        /// </summary>
        internal void OnSyncEventEquipBlinkLaunch(LBSynEventEquipBlinkLaunch syncEvent)
        {
            switch (syncEvent.m_process.GetEquipSlotType())
            {
                case ShipEquipSlotType.ShipEquipSlotType_Super:
                    {
                        // This direct cast requires the super slot to hold a super equip group
                        // rather than a super weapon group.
                        LBSuperEquipGroupBase superGroup = (LBSuperEquipGroupBase)m_superWeaponEquipGroup;
                        switch (superGroup.GetFunctionType())
                        {
                            case SuperEquipFunctionType.SuperEquipFunctionType_BlinkAndAttachBuf2Self:
                                {
                                    LBSuperEquipGroupBlinkAndAttachBufClient group = (LBSuperEquipGroupBlinkAndAttachBufClient)m_superWeaponEquipGroup;
                                    if (group != null)
                                    {
                                        group.OnSyncEventLaunch(syncEvent.m_process);
                                    }
                                }
                                break;
                            // For the blink-and-aoe kind, the blink half is forwarded here, while
                            // its aoe half comes through OnSyncEventSuperEquipAoeLaunch.
                            case SuperEquipFunctionType.SuperEquipFunctionType_BlinkAndAoeAttachBuf2Target:
                                {
                                    LBSuperEquipGroupBlinkAndAoeAttachBuf2TargetClient group = (LBSuperEquipGroupBlinkAndAoeAttachBuf2TargetClient)m_superWeaponEquipGroup;
                                    if (group != null)
                                    {
                                        group.OnSyncEventLaunchForBlink(syncEvent.m_process);
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                case ShipEquipSlotType.ShipEquipSlotType_DefaultTactical:
                    break;
                default:
                    // If the looked-up group is not a blink equip group, the as-cast is null and
                    // the event is ignored without a log.
                    LBEquipGroupBase slotGroup = GetEquipGroupByIndex(syncEvent.m_process.GetEquipSlotType(), syncEvent.m_process.GetWeaponGroupIndex());
                    LBEquipGroupBlinkClient equipGroup = slotGroup as LBEquipGroupBlinkClient;
                    if (equipGroup != null)
                    {
                        equipGroup.OnSyncEventLaunch(syncEvent.m_process, syncEvent.m_equipGroupCDEndTime);
                    }
                    break;
            }
        }

        /// <summary>
        /// Blink completion follows the same routing as the blink launch, but reads the slot type
        /// and index from the event itself rather than from a process. It passes on whether the
        /// blink succeeded.
        /// </summary>
        internal void OnSynEventEquipBlinkEnd(LBSynEventEquipBlinkEnd syncEvent)
        {
            switch (syncEvent.m_equipSlotType)
            {
                case ShipEquipSlotType.ShipEquipSlotType_Super:
                    {
                        LBSuperEquipGroupBase superGroup = (LBSuperEquipGroupBase)m_superWeaponEquipGroup;
                        switch (superGroup.GetFunctionType())
                        {
                            case SuperEquipFunctionType.SuperEquipFunctionType_BlinkAndAttachBuf2Self:
                                {
                                    LBSuperEquipGroupBlinkAndAttachBufClient group = (LBSuperEquipGroupBlinkAndAttachBufClient)m_superWeaponEquipGroup;
                                    if (group != null)
                                    {
                                        group.OnSyncEventOnBlinkComplete(syncEvent.m_blinkSuccessful);
                                    }
                                }
                                break;
                            case SuperEquipFunctionType.SuperEquipFunctionType_BlinkAndAoeAttachBuf2Target:
                                {
                                    LBSuperEquipGroupBlinkAndAoeAttachBuf2TargetClient group = (LBSuperEquipGroupBlinkAndAoeAttachBuf2TargetClient)m_superWeaponEquipGroup;
                                    if (group != null)
                                    {
                                        group.OnSyncEventOnBlinkComplete(syncEvent.m_blinkSuccessful);
                                    }
                                } 
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                case ShipEquipSlotType.ShipEquipSlotType_DefaultTactical:
                    break;
                default:
                    LBEquipGroupBase slotGroup = GetEquipGroupByIndex(syncEvent.m_equipSlotType, syncEvent.m_equipSlotIndex);
                    LBEquipGroupBlinkClient equipGroup = slotGroup as LBEquipGroupBlinkClient;
                    if (equipGroup != null)
                    {
                        equipGroup.OnSyncEventOnBlinkComplete(syncEvent.m_blinkSuccessful);
                    }
                    break;
            }
        }

        /// <summary>
        /// Ends a channel on the target object id given by the event, for the same two function
        /// types the channel launch handles. Other super equip types ignore the event.
        /// </summary>
        internal void OnSyncEventSuperEquipChannelEnd(LBSynEventEquipChannelEnd syncEvent)
        {
            LBSuperEquipGroupBase equip = GetSuperEquipGroup();
            switch (equip.GetFunctionType())
            {
                case SuperEquipFunctionType.SuperEquipFunctionType_ChannelMakeDamageAndAttachBuff:
                    ((LBSuperEquipGroupChannelClient)equip).OnSyncEventChannelEnd(syncEvent.m_destObjectId);
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_TranslateEnergyFromDamageOfTarget:
                    ((LBSuperEquipGroupTranslateEnergyFromDamageOfTargetClient)equip).OnSyncEventChannelEnd(syncEvent.m_destObjectId);
                    break;
                default:
                    break;
            }
        }
        #region SyncEvents Tactical
        /// <summary>
        /// Invisibility launches are routed by slot type. The super slot is ignored, and the
        /// default tactical slot dispatches on two tactical function types. Any other slot looks up
        /// its equip group by slot type and index, and acts only on an invisible equip group.
        /// </summary>
        internal void OnSyncEventEquipInvisibleLaunch(LBSynEventEquipInvisibleLaunch syncEvent)
        {
            switch (syncEvent.m_process.GetEquipSlotType())
            {
                case ShipEquipSlotType.ShipEquipSlotType_Super:
                    break;
                case ShipEquipSlotType.ShipEquipSlotType_DefaultTactical:
                    {
                        // Tactical groups of other function types ignore the invisibility launch.
                        TacticalEquipFunctionType funtionType = m_defaultTacticalEquipGroup.GetEquipFunctionType();
                        if (funtionType == TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBufAndInvisibleByArmorPercent)
                        {
                            LBTacticalEquipGroupAttachBufAndInvisibleByArmorPercentClient group = (LBTacticalEquipGroupAttachBufAndInvisibleByArmorPercentClient)m_defaultTacticalEquipGroup;
                            if (group != null)
                            {
                                group.OnSyncEventLaunch(syncEvent.m_process, syncEvent.m_equipGroupCDEndTime);
                            }
                        }
                        else if (funtionType == TacticalEquipFunctionType.TacticalEquipFunctionType_InvisibleAndCleanPlasmaCDAndAttachBufByArmorPercent)
                        {
                            LBTacticalEquipGroupInvisibleAndCleanPlasmaCDAndAttachBufByArmorPercentClient group =
                                (LBTacticalEquipGroupInvisibleAndCleanPlasmaCDAndAttachBufByArmorPercentClient)m_defaultTacticalEquipGroup;
                            if (group != null)
                            {
                                group.OnSyncEventLaunch(syncEvent.m_process, syncEvent.m_equipGroupCDEndTime);
                            }
                        }
                    }
                    break;
                default:
                    LBEquipGroupBase slotGroup = GetEquipGroupByIndex(syncEvent.m_process.GetEquipSlotType(), syncEvent.m_process.GetWeaponGroupIndex());
                    LBEquipGroupInvisibleClient equipGroup = slotGroup as LBEquipGroupInvisibleClient;
                    if (equipGroup != null)
                    {
                        equipGroup.OnSyncEventLaunch(syncEvent.m_process, syncEvent.m_equipGroupCDEndTime);
                    }
                    break;
            }
        }

        /// <summary>
        /// Invisibility end uses the same routing as the launch, with slot type and index taken
        /// from the event. The tactical and equip groups receive only the end notice, with no
        /// further data.
        /// </summary>
        internal void OnSynEventEquipInvisibleEnd(LBSynEventEquipInvisibleEnd syncEvent)
        {
            switch (syncEvent.m_equipSlotType)
            {
                case ShipEquipSlotType.ShipEquipSlotType_Super:
                    break;
                case ShipEquipSlotType.ShipEquipSlotType_DefaultTactical:
                    {
                        TacticalEquipFunctionType funtionType = m_defaultTacticalEquipGroup.GetEquipFunctionType();
                        if (funtionType == TacticalEquipFunctionType.TacticalEquipFunctionType_AttachBufAndInvisibleByArmorPercent)
                        {
                            LBTacticalEquipGroupAttachBufAndInvisibleByArmorPercentClient group = (LBTacticalEquipGroupAttachBufAndInvisibleByArmorPercentClient)m_defaultTacticalEquipGroup;
                            if (group != null)
                            {
                                group.OnSyncEventOnInvisibleEnd();
                            }
                        }
                        else if (funtionType == TacticalEquipFunctionType.TacticalEquipFunctionType_InvisibleAndCleanPlasmaCDAndAttachBufByArmorPercent)
                        {
                            LBTacticalEquipGroupInvisibleAndCleanPlasmaCDAndAttachBufByArmorPercentClient group =
                                (LBTacticalEquipGroupInvisibleAndCleanPlasmaCDAndAttachBufByArmorPercentClient)m_defaultTacticalEquipGroup;
                            if (group != null)
                            {
                                group.OnSyncEventOnInvisibleEnd();
                            }
                        }
                    }
                    break;
                default:
                    LBEquipGroupBase slotGroup = GetEquipGroupByIndex(syncEvent.m_equipSlotType, syncEvent.m_equipSlotIndex);
                    LBEquipGroupInvisibleClient equipGroup = slotGroup as LBEquipGroupInvisibleClient;
                    if (equipGroup != null)
                    {
                        equipGroup.OnSyncEventOnInvisibleEnd();
                    }
                    break;
            }
        }
        #endregion SyncEvents
        #endregion SyncEvents


        /// <summary>
        /// Duration end applies only to the anti-jumping force shield and teleport tunnel super
        /// equips. With no super equip group, or with another function type, nothing happens.
        /// </summary>
        internal void OnSynEventSuperEquipDurationEnd(LBSynEventSuperEquipDurationEnd syncEvent)
        {
            LBSuperEquipGroupBase equip = GetSuperEquipGroup();
            if (equip != null)
            {
                switch (equip.GetFunctionType())
                {
                    case SuperEquipFunctionType.SuperEquipFunctionType_AntiJumpingForceShield:
                        (equip as LBSuperEquipGroupAntiJumpingForceShieldAndAttachBufClient).OnSyncEventSuperEquipEnd();
                        break;
                    case SuperEquipFunctionType.SuperEquipFunctionType_TransformToTeleportTunnel:
                        (equip as LBSuperEquipGroupFlagShipTeleportTunnelClient).OnSyncEventSuperEquipEnd();
                        break;
                    default:
                        break;
                }
            }
        }

        // 武器与设备都进CD
        internal void OnSynEventResetWeaponEquipGroupCD(List<uint> highSlotGroupCDEndTime,
                                                        List<uint> middleSlotGroupCDEndTime)
        {
            // Resets cooldowns for the high-slot weapon groups and the launchable equip groups
            // from two lists matched by position. A list shorter than its groups leaves the
            // remaining groups' times unchanged, and extra entries are ignored. The index advances
            // for every group, so it stays aligned with list positions even for groups that
            // receive no time.
            int index = 0;
            foreach (LBWeaponGroupBase group in GetHighSlotWeaponGroupList())
            {
                if (index < highSlotGroupCDEndTime.Count)
                {
                    group.SetReadyForLaunchTime(highSlotGroupCDEndTime[index]);
                }
                ++index;
            }

            index = 0;
            // Equip times are matched against GetLaunchableEquipGroupList rather than
            // m_equipGroupList, so positions follow that list's order.
            foreach (LBEquipGroupBase group in GetLaunchableEquipGroupList())
            {
                if (index < middleSlotGroupCDEndTime.Count)
                {
                    group.SetReadyForLaunchTime(middleSlotGroupCDEndTime[index]);
                }
                ++index;
            }

            // Raised once, after both lists have been applied, so listeners see the new ready
            // times.
            if (EventOnResetWeaponEquipGroupCD != null)
            {
                EventOnResetWeaponEquipGroupCD();
            }
        }

        // 战术装备进CD
        internal void OnSynEventResetTacticalEquipGroupCD(uint groupCDEndTime)
        {
            // Sets the tactical group's ready time before any kind-specific notice. Two kinds are
            // also told about the new cooldown: recovery of ship energy on killing hits, and
            // cooldown reduction on weapon or equip launch. Other kinds only get the ready time.
            LBTacticalEquipGroupBase tacticalGroup = GetTacticalEquipGroup();
            if (tacticalGroup != null)
            {
                tacticalGroup.SetReadyForLaunchTime(groupCDEndTime);

                switch(tacticalGroup.GetEquipFunctionType())
                {
                    case TacticalEquipFunctionType.TacticalEquipFunctionType_RecoveryShipEnergyByKillingHit:
                        {
                            (tacticalGroup as LBTacticalEquipGroupRecoveryEnergyByKillingHitClient).OnSyncEventGroupCD(groupCDEndTime);
                        }
                        break;
                    case TacticalEquipFunctionType.TacticalEquipFunctionType_ReduceCDByWeaponEquipLaunch:
                        {
                            (tacticalGroup as LBTacticalEquipGroupReduceCDByWeaponEquipLaunchClient).OnSyncEventGroupCD(groupCDEndTime);
                        }
                        break;
                }              
            }
        }

        /// <summary>
        /// Raised by OnSyncEventSuperGroupEnergyAddToFull; it carries no data.
        /// </summary>
        public event Action EventOnSuperGroupEnergyAddToFull;

        /// <summary>
        /// Raised by OnSyncEventSuperGroupEnergyChangeToEmpty; it carries no data.
        /// </summary>
        public event Action EventOnSuperGroupEnergyChangeToEmpty;

        /// <summary>
        /// Raised by OnSynEventResetWeaponEquipGroupCD after all new cooldown times have been set.
        /// </summary>
        public event Action EventOnResetWeaponEquipGroupCD;

        /// <summary>
        /// Raised by OnSyncEventAmmoReloadByPercent with the reload list exactly as received.
        /// </summary>
        public event Action<List<ItemInfo>> EventOnWeaponAmmoReloadByPercent;

        #region WeaponEquipCDState

        /// <summary>
        /// Scans m_inSpaceWeaponEquipGroupList once per tick and reports changes of state. A group
        /// whose bit is clear but whose ready time is still ahead gets its bit set, and
        /// EventOnWeaponEquipEnterCD is raised for it. A group whose bit is set and whose ready
        /// time has arrived gets its bit cleared.
        /// </summary>
        protected void TickForWeaponEquipCDState(uint currTime)
        {
            // Does nothing until PostInitialize has built the list, or when no group qualified for
            // it.
            if (m_inSpaceWeaponEquipGroupList != null && m_inSpaceWeaponEquipGroupList.Count > 0)
            {
                int index = 0;
                bool hasWeaponEquipInCD = false;
                bool hasFreshState = false;
                foreach (var v in m_inSpaceWeaponEquipGroupList)
                {
                    bool isWeaponEquipInCD = IsWeaponEquipInCDState(index);
                    // A ready time equal to currTime already counts as finished.
                    bool isWeaponEquipCDCompleted = v.GetReadyForLauchTime() <= currTime;                                     
                    if (isWeaponEquipInCD)
                    {
                        if (isWeaponEquipCDCompleted)
                        {
                            ClearWeaponEquipCDStateMask(index);
                            hasFreshState = true;
                        }
                    }
                    else
                    {
                        // A group that started and finished cooling between two ticks is never
                        // seen as cooling here. It sets no bit and raises no enter event.
                        if (!isWeaponEquipCDCompleted)
                        {
                            SetWeaponEquipCDStateMask(index);

                            if (EventOnWeaponEquipEnterCD != null)
                            {
                                EventOnWeaponEquipEnterCD(v);
                            }
                        }
                    }

                    // This flag follows the ready time itself, not the mask, so a group that
                    // entered cooldown on this same tick also counts as still cooling.
                    if (isWeaponEquipCDCompleted == false)
                    {
                        hasWeaponEquipInCD = true;
                    }

                    index++;
                }

                // Completion is reported only on a tick that cleared at least one bit and found no
                // group still cooling. Example: groups A ready at 100 and B at 200, mask 0. A tick
                // at 50 sets both bits and raises two enter events. At 150, A's bit clears but B
                // still cools, so nothing fires. At 250, B's bit clears and the event fires; a
                // tick at 300 clears nothing and fires nothing.
                if(hasFreshState)
                {
                    if (!hasWeaponEquipInCD)
                    {
                        if (EventOnAllWeaponEquipCDComplete != null)
                        {
                            EventOnAllWeaponEquipCDComplete();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ORs in the bit for index; for example, index 3 ORs in 8. Calls with an index of 64 or
        /// more leave the mask unchanged.
        /// </summary>
        protected void SetWeaponEquipCDStateMask(int index)
        {
            if (index < 64)
            {
                m_weaponEquipCDStateMask |= (1u << index);
            }
        }

        /// <summary>
        /// Clears the bit for index with a complemented mask; for example, index 3 turns 0b1010
        /// into 0b0010. An index of 64 or more leaves the mask unchanged.
        /// </summary>
        protected void ClearWeaponEquipCDStateMask(int index)
        {
            if (index < 64)
            {
                m_weaponEquipCDStateMask &= ~(1u << index);
            }
        }

        /// <summary>
        /// Reports whether the bit for index is set, and returns false for an index of 64 or more.
        /// </summary>
        protected bool IsWeaponEquipInCDState(int index)
        {
            if (index < 64)
            {
                return (m_weaponEquipCDStateMask & (1L << index)) != 0;
            }
            
            return false;
        }

        /// <summary>
        /// Raised by the cooldown scan once for each group that enters cooldown, with that group as
        /// the argument.
        /// </summary>
        public event Action<LBInSpaceWeaponEquipGroupBase> EventOnWeaponEquipEnterCD;

        /// <summary>
        /// Raised by the cooldown scan when the last cooling group in the tracked list finishes.
        /// </summary>
        public event Action EventOnAllWeaponEquipCDComplete;

        #endregion WeaponEquipCDState

        /// <summary>
        /// Only stores the given value; nothing else in this class acts on it.
        /// </summary>
        public void SetBlinkEndTime(uint endTime)
        {
            m_blinkEndTime = endTime;
        }

        public uint GetBlinkEndTime()
        {
            return m_blinkEndTime;
        }       
    }
}
