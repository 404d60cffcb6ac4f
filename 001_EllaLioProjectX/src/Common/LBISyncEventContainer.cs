/*
 * Collects the synchronization output of one object over a processing step, to be read and then
 * reset by a consumer. Four kinds of state sit side by side: a bit set of simple status changes, a
 * list of hit records, an ordered list of event objects, and a holding list for events that must
 * come after the next ordinary event. Nearly every Raise method builds one event object and passes
 * it to AddSyncEvent. Readers call GetEventFlag, GetOnhitEventList and GetSynEventList, check
 * HasSyncEvent, and call Clear before the next batch starts.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Works as a per-batch accumulator: the Raise methods only append or set bits and never send
    /// or remove anything, so the same instance keeps growing until Clear runs.
    /// </summary>
    [System.Serializable]
    public class LBISyncEventContainer: ILBSyncEventContainer
    {
        /// <summary>
        /// Bit set of status changes. Raising one twice in a batch is the same as raising it once,
        /// and the order of raising is not kept, so EnterFight and LeaveFight can both be set in
        /// one batch with no record of which came first.
        /// </summary>
        protected SyncEventFlag m_eventFlag;
        /// <summary>
        /// Hit records are kept apart from m_eventList, so they never take part in the hold-on
        /// reordering that AddSyncEvent does.
        /// </summary>
        protected List<LBSyncEventOnHitInfo> m_onHitList;
        /// <summary>
        /// Ordered events for the current batch. GetSynEventList returns this same instance, not a
        /// copy, so a caller holding it also sees later additions and the emptying done by Clear.
        /// </summary>
        protected List<LBSyncEvent> m_eventList;
        /// <summary>
        /// Events deferred by AddSyncEvent with isHoldOnEvent set. The next ordinary AddSyncEvent,
        /// or GetSynEventList, moves them to the end of m_eventList. Clear does not empty this
        /// list, so held events carry over into the next batch.
        /// </summary>
        protected List<LBSyncEvent> m_holdOnList;

        /// <summary>
        /// All three lists are created here and afterwards are only cleared, never replaced, so the
        /// getters never return null. m_eventFlag starts at the enum's zero value.
        /// </summary>
        public LBISyncEventContainer()
        {
            m_onHitList = new List<LBSyncEventOnHitInfo>();
            m_eventList = new List<LBSyncEvent>();
            m_holdOnList = new List<LBSyncEvent>();
        }

        /// <summary>
        /// Entry point for callers that build the event themselves. The event is always queued as
        /// an ordinary event, never held.
        /// </summary>
        public void RaiseSynEvent(LBSyncEvent syncEvent)
        {
            AddSyncEvent(syncEvent);
        }

        /// <summary>
        /// target must be non-null because its object id is read without a check. The process
        /// object is stored in the event by reference. The railgun, plasma, cannon, missile and
        /// laser launches below follow the same pattern and have the same precondition.
        /// </summary>
        public void RaiseSynEventNormalAttackLaunch(ILBSpaceTarget target, LBSpaceProcessBulletGunLaunch process,
            uint groupCDEndTime)
        {
            AddSyncEvent(new LBSyncEventNormalAttackLaunch()
            {
                m_destObjectId = target.GetObjectId(),
                m_process = process,
                m_weaponGroupCDEndTime = groupCDEndTime,
            });
        }
        
        public void RaiseSynEventRailgunLaunch(ILBSpaceTarget target, LBSpaceProcessBulletGunLaunch process,
            uint groupCDEndTime)
        {
            AddSyncEvent(new LBSyncEventRailgunLaunch()
            {
                m_destObjectId = target.GetObjectId(),
                m_process = process,
                m_weaponGroupCDEndTime = groupCDEndTime,
            });
        }

        public void RaiseSynEventPlasmaLaunch(ILBSpaceTarget target, LBSpaceProcessBulletGunLaunch process,
            uint groupCDEndTime)
        {
            AddSyncEvent(new LBSyncEventPlasmaLaunch()
            {
                m_destObjectId = target.GetObjectId(),
                m_process = process,
                m_weaponGroupCDEndTime = groupCDEndTime,
            });
        }

        public void RaiseSynEventCannonLaunch(ILBSpaceTarget target, LBSpaceProcessBulletGunLaunch process, uint groupCDEndTime)
        {
            AddSyncEvent(new LBSyncEventCannonLaunch()
            {
                m_destObjectId = target.GetObjectId(),
                m_process = process,
                m_weaponGroupCDEndTime = groupCDEndTime,
            });
        }

        /// <summary>
        /// Super launches carry only the process object; they record no destination id and no group
        /// cooldown end time.
        /// </summary>
        public void RaiseSynEventSuperCannonLaunch(LBSpaceProcessSuperRailgunLaunch process)
        {
            AddSyncEvent(new LBSyncEventSuperRailgunLaunch()
            {
                m_process = process,
            });
        }

        public void RaiseSynEventSuperPlasmaLaunch(LBSpaceProcessSuperPlasmaLaunch process)
        {
            AddSyncEvent(new LBSyncEventSuperPlasmaLaunch()
            {
                m_process = process,
            });
        }
        
        public void RaiseSynEventMissileLaunch(ILBSpaceTarget target, LBSpaceProcessBulletGunLaunch process, uint groupCDEndTime)
        {
            AddSyncEvent(new LBSyncEventMissileLaunch()
            {
                m_destObjectId = target.GetObjectId(),
                m_process = process,
                m_weaponGroupCDEndTime = groupCDEndTime,
            });
        }

        public void RaiseSynEventSuperMissileLaunch(LBSpaceProcessSuperMissileLaunch process)
        {
            AddSyncEvent(new LBSyncEventSuperMissileLaunch()
            {
                m_process = process,
            });
        }

        public void RaiseSynEventSuperEquipAoeLaunch(LBSpaceProcessSuperEquipAoeLaunch process)
        {
            AddSyncEvent(new LBSyncEventSuperEquipAoeLaunch()
            {
                m_process = process,
            });
        }

        public void RaiseSynEventLaserLaunch(ILBSpaceTarget target, LBSpaceProcessLaserLaunch process,
            uint groupCDEndTime)
        {
            AddSyncEvent(new LBSyncEventLaserLaunch()
            {
                m_destObjectId = target.GetObjectId(),
                m_process = process,
                m_weaponGroupCDEndTime = groupCDEndTime
            });
        }

        public void RaiseSynEventSuperLaserLaunch(LBSpaceProcessSuperLaserLaunch process)
        {
            AddSyncEvent(new LBSyncEventSuperLaserLaunch()
            {
                m_process = process
            });
        }

        /// <summary>
        /// The as cast stores null in m_process when process is not a
        /// LBSpaceProcessDroneFighterLaunch, instead of throwing. The defender and sniper variants
        /// below do the same with their own subtypes.
        /// </summary>
        public void RaiseSynEventDroneFighterLaunch(ILBSpaceTarget target, LBSpaceProcessDroneLaunchBase process,
            uint groupCDEndTime)
        {
            AddSyncEvent(new LBSyncEventDroneFighterLaunch()
            {
                m_destObjectId = target.GetObjectId(),
                m_process = process as LBSpaceProcessDroneFighterLaunch,
                m_weaponGroupCDEndTime = groupCDEndTime
            });
        }

        /// <summary>
        /// The caller's list is stored by reference, so changing it after this call also changes
        /// what the event carries.
        /// </summary>
        public void RaiseSynEventSuperDroneFighterLaunch(List<LBSpaceProcessDroneFighterLaunch> processList)
        {
            AddSyncEvent(new LBSyncEventSuperDroneFighterLaunch()
            {
                m_processList = processList
            });
        }

        public void RaiseSynEventDroneDefenderLaunch(ILBSpaceTarget target, LBSpaceProcessDroneLaunchBase process,
            uint groupCDEndTime)
        {
            AddSyncEvent(new LBSyncEventDroneDefenderLaunch()
            {
                m_destObjectId = 0,
                m_process = process as LBSpaceProcessDroneDefenderLaunch,
                m_weaponGroupCDEndTime = groupCDEndTime
            });
        }

        public void RaiseSynEventDroneSniperLaunch(ILBSpaceTarget target, LBSpaceProcessDroneLaunchBase process,
            uint groupCDEndTime)
        {
            AddSyncEvent(new LBSyncEventDroneSniperLaunch()
            {
                m_destObjectId = target.GetObjectId(),
                m_process = process as LBSpaceProcessDroneSniperLaunch,
                m_weaponGroupCDEndTime = groupCDEndTime
            });
        }

        /// <summary>
        /// Only the index returned by GetGroupIndex is recorded, not the group object, so group
        /// must be non-null. The end event below works the same way.
        /// </summary>
        public void RaiseSynEventReloadAmmoStart(LBWeaponGroupBase group, uint starTime)
        {
            AddSyncEvent(new LBSyncEventReloadAmmoStart()
            {
                m_weaponGroupIndex = group.GetGroupIndex(),
                m_startTime = starTime,
            });
        }

        public void RaiseSynEventReloadAmmoEnd(LBWeaponGroupBase group, ItemInfo reloadAmmoItemInfo)
        {
            AddSyncEvent(new LBSyncEventReloadAmmoEnd()
            {
                m_weaponGroupIndex = group.GetGroupIndex(),
                m_reloadAmmoItemInfo = reloadAmmoItemInfo,
            });
        }

        /// <summary>
        /// Builds one hit record and adds it straight to m_onHitList without going through
        /// AddSyncEvent. Each true argument ORs its own bit into m_flag. For example, isHit and
        /// onShield true with the rest false gives isHit | isOnShield, and a miss with no surface
        /// flags sets none of these bits. The four surface arguments default to false.
        /// </summary>
        public void RaiseSynEventOnHit(uint srcObjId, bool isHit, bool isCritical, float damage,
            bool onShield = false, bool onArmor= false, bool onShieldEx= false, bool onArmorEx= false)
        {
            var info = new LBSyncEventOnHitInfo()
            {
                m_damage = damage,
                m_srcObjId = srcObjId,
            };

            if (isHit)
            {
                info.m_flag |= SyncEventOnHitFlag.isHit;
            }

            if (isCritical)
            {
                info.m_flag |= SyncEventOnHitFlag.isCritical;
            }
            
            if (onShield)
            {
                info.m_flag |= SyncEventOnHitFlag.isOnShield;
            }
            
            if (onArmor)
            {
                info.m_flag |= SyncEventOnHitFlag.isOnArmor;
            }
            
            if (onShieldEx)
            {
                info.m_flag |= SyncEventOnHitFlag.isOnShieldEx;
            }
            
            if (onArmorEx)
            {
                info.m_flag |= SyncEventOnHitFlag.isOnArmorEx;
            }

            // Records keep call order. Repeated hits from the same source stay as separate entries
            // and are not merged or summed.
            m_onHitList.Add(info);
        }

        /// <summary>
        /// This method and the Dead, EnterFight and LeaveFight methods only set a bit in
        /// m_eventFlag and create no event object, so they carry no data beyond the fact itself.
        /// </summary>
        public void RaiseSynEventShieldBroken()
        {
            m_eventFlag |= SyncEventFlag.ShieldBroken;
        }

        public void RaiseSynEventDead()
        {
            m_eventFlag |= SyncEventFlag.Dead;
        }

        /// <summary>
        /// A null target is allowed and gives destination id 0. The equip, super-equip and
        /// kill-target methods further down map null to 0 in the same way.
        /// </summary>
        public void RaiseSynEventLockTarget(ILBSpaceTarget target)
        {
            AddSyncEvent(new LBSyncEventLockTarget()
            {
                m_destObjectId = target != null ? target.GetObjectId() : 0
            });
        }

        public void RaiseSynEventEnterFight()
        {
            m_eventFlag |= SyncEventFlag.EnterFight;
        }

        public void RaiseSynEventLeaveFight()
        {
            m_eventFlag |= SyncEventFlag.LeaveFight;
        }

        public void RaiseSyncEventSuperGroupEnergyFull()
        {
            AddSyncEvent(new LBSynEventSuperGroupEnergyFull());
        }

        /// <summary>
        /// The destination is the source target of the destroyed fighter's process, so process and
        /// its GetSrcTarget result must both be non-null. The destroyed process is identified by
        /// its instance id and is not stored.
        /// </summary>
        public void RaiseSynEventDroneDestoryedByDefender(LBSpaceProcessDroneFighterLaunch process)
        {
            AddSyncEvent(new LBSyncEventDroneDestoryedByDefender()
            {
                m_destObjectId = process.GetSrcTarget().GetObjectId(),
                m_processDestoryedDroneLaunchId = process.GetInstanceId(),
            });
        }

        /// <summary>
        /// This is the only raise method here that passes isHoldOnEvent. The event is therefore
        /// placed in m_holdOnList and ends up after the next ordinary event, not in call order.
        /// </summary>
        public void RaiseSynEventDroneDefenderPreCalcAttackMissile(LBSpaceProcessDroneDefenderLaunch defenderProcess,
            LBSpaceProcessMissileLaunch missileProcess, List<LBSpaceProcessDroneDefenderLaunch.AttackChance> currOccupyedChanceList)
        {
            // The destination is the missile process's source target, and both processes are
            // referred to by instance id only.
            var syncEvent = new LBSyncEventDroneDefenderPreCalcAttackMissile()
            {
                m_destObjectId = missileProcess.GetSrcTarget().GetObjectId(),
                m_processDroneDefenderLaunchId = defenderProcess.GetInstanceId(),
                m_processMissileLaunchId = missileProcess.GetInstanceId(),
                m_attackChanceList = new List<LBSyncEventDroneDefenderPreCalcAttackMissile.AttackChance>()
            };
            // Each chance is copied field by field into the event's own AttackChance type, so the
            // event does not share the caller's list. An empty list gives an event whose
            // m_attackChanceList is empty.
            foreach (var e in currOccupyedChanceList)
            {
                syncEvent.m_attackChanceList.Add(new LBSyncEventDroneDefenderPreCalcAttackMissile.AttackChance()
                {
                    ChanceIndex = e.ChanceIndex,
                    DroneIndex = e.DroneIndex,
                    IsDestroyTarget = e.IsDestroyTarget,
                    TargetIndex = e.TargetIndex,
                });
            }
            AddSyncEvent(syncEvent, isHoldOnEvent: true);
        }

        public void RaiseSynEventSetInteraction(SceneInteractionType type, uint optTime, uint range, int message, SceneInteractionFlag flag, int interactionTemplateId, uint singlePlayerInteractionCountMax)
        {
            AddSyncEvent(new LBSynEventSetNpcInteraction()
            {
                m_interactionType = type,
                m_optTime = optTime,
                m_range = range,
                m_interactionMessage = message,
                m_falg = flag,
                m_interactionTemplateId = interactionTemplateId,
                m_singlePlayerInteractionCountMax = singlePlayerInteractionCountMax,
            });
        }

        public void RaiseSynEventClearInteraction()
        {
            AddSyncEvent(new LBSynEventClearNpcInteraction());
        }
        
        public void RaiseSynEventStartInteraction(uint objId, uint endTime)
        {
            AddSyncEvent(new LBSynEventStartNpcInteraction()
            {
                m_objectId = objId,
                m_endSolarSystemTime = endTime,
            });
        }
        
        /// <summary>
        /// The nullable ship values pass through unchanged, so a null stays distinct from a value
        /// of zero.
        /// </summary>
        public void RaiseSynEventStopInteraction(uint objId, int stopReason, float? shipShield, float? shipArmor, float? shipEnergy)
        {
            AddSyncEvent(new LBSynEventStopNpcInteraction()
            {
                m_objectId = objId,
                m_reason = stopReason,
                m_shipShield = shipShield,
                m_shipArmor = shipArmor,
                m_shipEnergy = shipEnergy,
            });
        }

        public void RaiseSynEventSetTargetNotice(ILBSpaceTarget target, TargetNoticeType noticeType)
        {
            AddSyncEvent(new LBSynEventSetTargetNotice()
            {
                m_objectId = target.GetObjectId(),
                m_noticeType = noticeType,
            });
        }

        public void RaiseSynEventClearTargetNotice(ILBSpaceTarget target)
        {
            AddSyncEvent(new LBSynEventClearTargetNotice()
            {
                m_objectId = target.GetObjectId(),
            });
        }

        /// <summary>
        /// source may be any ILBBufSource. Its object id is recorded only when it is also an
        /// ILBSpaceTarget; otherwise, and also when it is null, 0 is recorded. buf must be
        /// non-null.
        /// </summary>
        public void RaiseSyncEventAttachBuf(LBBufBase buf, ILBBufSource source)
        {
            var srcTarget = source as ILBSpaceTarget;
            
            AddSyncEvent(new LBSynEventAttachBuf()
            {
                m_configId = buf.ConfId, 
                m_instanceId = buf.InstanceId, 
                m_lifeEndTime = buf.GetLifeEndTimeAbs(),
                m_srcTargetId = srcTarget != null ? srcTarget.GetObjectId() : 0,
                m_instanceParam = buf.InstanceParam1
            });
        }

        /// <summary>
        /// Only the instance id is sent, so a detach is matched to its earlier attach through
        /// InstanceId.
        /// </summary>
        public void RaiseSyncEventDetachBuf(LBBufBase buf)
        {
            AddSyncEvent(new LBSynEventDetachBuf()
            {
                m_instanceId = buf.InstanceId
            });
        }

        /// <summary>
        /// The damage, like the heal value below, is stored as given. Its sign and range are not
        /// checked.
        /// </summary>
        public void RaiseSynEventOnDotDamage(uint bufInstanceId, float damage, BufType bufType)
        {
            AddSyncEvent(new LBSynEventOnDotDamage()
            {
                m_bufInstanceId = bufInstanceId,
                m_damage = damage,
                m_bufType = bufType,
            });
        }
        
        public void RaiseSynEventOnHotHeal(uint bufInstanceId, float healValue, BufType bufType)
        {
            AddSyncEvent(new LBSynEventOnHotHeal()
            {
                m_bufInstanceId = bufInstanceId,
                m_healValue = healValue,
                m_bufType = bufType,
            });
        }

        public void RaiseSynEventEquipAttachBufLaunch(ILBSpaceTarget target, LBSpaceProcessEquipAttachBufLaunch process, uint groupCDEndTime)
        {
            AddSyncEvent(new LBSynEventEquipAttachBufLaunch()
            {
                m_destObjectId = target != null ? target.GetObjectId() : 0, 
                m_process = process,
                m_equipGroupCDEndTime = groupCDEndTime,
            });
        }

        public void RaiseSynEventEquipBlinkLaunch(LBSpaceProcessEquipBlinkLaunch process, uint groupCDEndTime)
        {
            AddSyncEvent(new LBSynEventEquipBlinkLaunch()
            {
                m_process = process,
                m_equipGroupCDEndTime = groupCDEndTime,
            });
        }

        /// <summary>
        /// GetDestTarget is called twice, once for the null check and once for the id, so a missing
        /// destination gives 0. The channel-end and periodic-damage methods below do the same.
        /// </summary>
        public void RaiseSynEventEquipChannelLaunch(LBSpaceProcessEquipChannelLaunch process)
        {
            AddSyncEvent(new LBSynEventEquipChannelLaunch()
            {
                m_destObjectId = process.GetDestTarget() != null ? process.GetDestTarget().GetObjectId() : 0, 
                m_process = process,
            });
        }

        public void RaiseSynEventEquipChannelEnd(LBSpaceProcessEquipChannelLaunch process)
        {
            AddSyncEvent(new LBSynEventEquipChannelEnd()
            {
                m_destObjectId = process.GetDestTarget() != null ? process.GetDestTarget().GetObjectId() : 0,
            });
        }

        public void RaiseSyncEventEquipPeriodicDamageLaunch(LBSpaceProcessEquipPeriodicDamageLaunch process)
        {
            AddSyncEvent(new LBSyncEventEquipPeriodicDamageLaunch()
            {
                m_destObjectId = process.GetDestTarget() != null ? process.GetDestTarget().GetObjectId() : 0,
                m_process = process,
            });
        }

        public void RaiseSyncEventEquipPeriodicDamageEnd(LBSpaceProcessEquipPeriodicDamageLaunch process)
        {
            AddSyncEvent(new LBSyncEventEquipPeriodicDamageEnd()
            {
                m_destObjectId = process.GetDestTarget() != null ? process.GetDestTarget().GetObjectId() : 0,
            });
        }

        public void RaiseSynEventEquipBlinkEnd(ShipEquipSlotType equipSlotType, int equipSlotIndex, bool blinkSuccessful)
        {
            AddSyncEvent(new LBSynEventEquipBlinkEnd()
            {
                m_equipSlotType = equipSlotType,
                m_equipSlotIndex = equipSlotIndex,
                m_blinkSuccessful = blinkSuccessful,
            });
        }

        public void RaiseSynEventEquipInvisibleLaunch(LBSpaceProcessEquipInvisibleLaunch process, uint groupCDEndTime)
        {
            AddSyncEvent(new LBSynEventEquipInvisibleLaunch()
            {
                m_process = process,
                m_equipGroupCDEndTime = groupCDEndTime
            });
        }

        public void RaiseSynEventTacticalEquipCDEndTime(uint groupCDEndTime)
        {
            AddSyncEvent(new LBSynEventResetTacticalEquipGroupCD()
            {
                m_tacticalEquipGroupCDEndTime = groupCDEndTime
            });
        }

        public void RaiseSynEventEquipInvisibleEnd(ShipEquipSlotType equipSlotType, int equipSlotIndex)
        {
            AddSyncEvent(new LBSynEventEquipInvisibleEnd()
            {
                m_equipSlotType = equipSlotType,
                m_equipSlotIndex = equipSlotIndex,
            });
        }

        public void RaiseSyncEventDropBoxPickStart(ILBSpaceDropBox dropBox, uint pickEndTime)
        {
            AddSyncEvent(new LBSynEventDropBoxPickStart()
            {
                m_destBoxObjectId = dropBox.GetObjId(),
                m_pickEndTime = pickEndTime,
            });
        }

        /// <summary>
        /// The item list is stored by reference and is not copied.
        /// </summary>
        public void RaiseSyncEventDropBoxPickEnd(List<ShipStoreItemInfo> items)
        {
            AddSyncEvent(new LBSynEventDropBoxPickEnd()
            {
                m_itemList = items,
            });
        }

        public void RaiseSyncEventAnimEffect(NpcShipAnimEffectType effect, uint startTime, uint endTime, int openParam)
        {
            AddSyncEvent(new LBSyncEventNpcShipAnimEffect()
            {
                m_effect = effect,
                m_startTime = startTime,
                m_endTime = endTime,
                m_openParam = openParam,
            });
        }

        public void RaiseSyncEventSceneWingShipSettingChanged(SceneWingShipSetting setting)
        {
            AddSyncEvent(new LBSyncEventSceneWingShipSettingChanged()
            {
                m_setting = setting,
            });
        }

        public void RaiseSynEventWingShipSet(uint objId)
        {
            AddSyncEvent(new LBSyncEventWingShipSet()
            {
                m_objId = objId,
            });
        }

        public void RaiseSynEventWingShipUnset()
        {
            AddSyncEvent(new LBSyncEventWingShipUnSet());
        }

        /// <summary>
        /// Takes a System.DateTime, unlike the uint time values used by the other raise methods.
        /// The criminal-hunter reset below does the same.
        /// </summary>
        public void RaiseSyncEventResetJustCrime(System.DateTime endTime)
        {
            AddSyncEvent(new LBSyncEventResetJustCrime()
            {
                EndTime = endTime,
            });
        }

        public void RaiseSyncEventResetCriminalHunter(System.DateTime endTime)
        {
            AddSyncEvent(new LBSyncEventResetCriminalHunter()
            {
                EndTime = endTime,
            });
        }

        public void RaiseSyncEventJustCrimeTimeOut()
        {
            AddSyncEvent(new LBSyncEventJustCrimeTimeOut());
        }

        public void RaiseSyncEventCriminalHunterTimeOut()
        {
            AddSyncEvent(new LBSyncEventCriminalHunterTimeOut());
        }

        public void RaiseSyncEventIncCriminalLevel(float incValue)
        {
            AddSyncEvent(new LBSyncEventIncCriminalLevel()
            {
                IncValue = incValue,
            });
        }

        public void RaiseSyncEventOnNpcFactionInfoChanged(int factionId)
        {
            AddSyncEvent(new LBSyncEventNpcFactionInfoChanged()
            {
                FactionId = factionId,
            });
        }

        public void RaiseSyncEventReloadAllWeaponAmmo()
        {
            AddSyncEvent(new LBSyncEventReloadAllWeaponAmmo());
        }

        /// <summary>
        /// The ammo cost list is stored by reference.
        /// </summary>
        public void RaiseSyncEventWeaponAmmoReloadByPercent(List<ItemInfo> ammoCostList)
        {
            AddSyncEvent(new LBSyncEventWeaponAmmoReloadByPercent()
            {
                m_reloadAmmoList = ammoCostList
            });
        }

        /// <summary>
        /// Adds to the m_itemList that a new event already holds, so this overload works only if
        /// that list is non-null on construction. The event gets its own list, separate from the
        /// caller's.
        /// </summary>
        public void RaiseSyncEventShipItemStoreAddItem(ShipStoreItemInfo item)
        {
            var syncEvent = new LBSyncEventShipItemStoreAddItem();
            syncEvent.m_itemList.Add(item);
            AddSyncEvent(syncEvent);
        }

        public void RaiseSyncEventShipItemStoreRemoveItem(ShipStoreItemInfo item)
        {
            var syncEvent = new LBSyncEventShipItemStoreRemoveItem();
            syncEvent.m_itemList.Add(item);
            
            AddSyncEvent(syncEvent);
        }

        /// <summary>
        /// The list overloads replace m_itemList with the caller's own list. Unlike the single-item
        /// overloads, the event shares that list with the caller.
        /// </summary>
        public void RaiseSyncEventShipItemStoreAddItem(List<ShipStoreItemInfo> itemList)
        {
            var syncEvent = new LBSyncEventShipItemStoreAddItem()
            {
                m_itemList = itemList,
            };
            AddSyncEvent(syncEvent);
        }

        public void RaiseSyncEventShipItemStoreRemoveItem(List<ShipStoreItemInfo> itemList)
        {
            var syncEvent = new LBSyncEventShipItemStoreRemoveItem()
            {
                m_itemList = itemList,
            };
            AddSyncEvent(syncEvent);
        }

        public void RaiseSyncEmptyEventShipItemStore()
        {
            AddSyncEvent(new LBSyncEventEmptyShipItemStore());
        }

        public void RaiseSyncEventSetTargetHideInTargetList(ILBSpaceTarget target, bool isHide)
        {
            AddSyncEvent(new LBSynEventSetTargetHideInTargetList()
            {
                m_objectId = target.GetObjectId(),
                m_isHide = isHide,
            });
        }

        public void RaiseSyncEventSetTargetNotAttackable(ILBSpaceTarget target, bool isNotAttackable)
        {
            AddSyncEvent(new LBSynEventSetTargetNotAttackable()
            {
                m_objectId = target.GetObjectId(),
                m_isNotAttackable = isNotAttackable,
            });
        }

        /// <summary>
        /// Both cooldown lists are stored by reference.
        /// </summary>
        public void RaiseSynEventResetWeaponEquipGroupCD(List<uint> highSlotGroupCDEndTime, List<uint> middleSlotGroupCDEndTime)
        {
            AddSyncEvent(new LBSynEventResetWeaponEquipGroupCD()
            {
                m_highSlotGroupCDEndTime = highSlotGroupCDEndTime,
                m_middleSlotGroupCDEndTime = middleSlotGroupCDEndTime
            });
        }

        public void RaiseSynEventSuperEquipAttachBufLaunch(ILBSpaceTarget target,
            LBSpaceProcessEquipAttachBufLaunch process)
        {
            AddSyncEvent(new LBSynEventSuperEquipAttachBufLaunch()
            {
                m_destObjectId = target != null ? target.GetObjectId() : 0, 
                m_process = process,
            });
        }

        public void RaiseSynEventSuperEquipAntiJumpingForceShieldLaunch(ILBSpaceTarget target,
            LBSpaceProcessEquipAntiJumpingForceShieldAndAttachBufLaunch process)
        {
            AddSyncEvent(new LBSynEventSuperEquipAntiJumpingForceSieldLaunch()
            {
                m_destObjectId = target != null ? target.GetObjectId() : 0, 
                m_process = process,
            });
        }
        
        public void RaiseSynEventSuperEquipDurationEnd()
        {
            AddSyncEvent(new LBSynEventSuperEquipDurationEnd());
        }

        public void RaiseSynEventFlagShipTeleportTunnelLaunch(
            LBSpaceProcessEquipTransformToTeleportTunnelLaunch process)
        {
            AddSyncEvent(new LBSynEventSuperEquipTransformToTeleportTunnelLaunch()
            {
                m_process = process,
            });
        }

        public void RaiseSynEventSuperEquipAddEnergyAndAttachBufLaunch(ILBSpaceTarget target,
            LBSpaceProcessEquipAddEnergyAndAttachBufLaunch process)
        {
            // The ?. and ?? operators give the same null-to-0 mapping as the explicit conditionals
            // used above.
            AddSyncEvent(new LBSynEventSuperEquipAddEnergyAndAttachBufLaunch()
            {
                m_destObjectId = target?.GetObjectId() ?? 0,
                m_process = process,
            });
        }

        public void RaiseSynEventSuperEquipClearCDAndAttachBuffLaunch(ILBSpaceTarget target, LBSpaceProcessSuperEquipClearCDAndAttachBuffLaunch process)
        {
            AddSyncEvent(new LBSynEventSuperEquipClearCDAndAttachBuffLaunch()
            {
                m_destObjectId = target?.GetObjectId() ?? 0,
                m_process = process
            });
        }

        public void RaiseSynEventSuperEquipAddShieldAndAttachBufLaunch(ILBSpaceTarget target, 
            LBSpaceProcessEquipAddShieldAndAttachBufLaunch process)
        {
            AddSyncEvent(new LBSynEventSuperEquipAddShieldAndAttachBufLaunch()
            {
                m_destObjectId = target?.GetObjectId() ?? 0,
                m_process = process
            });
        }

        public void RaiseSynEventSuperEquipShipShield2ExtraShieldAndAttachBuffLaunch(ILBSpaceTarget target, 
            LBSpaceProcessEquipShipShield2ExtraShieldAndAttachBuffLaunch process)
        {
            AddSyncEvent(new LBSynEventSuperEquipShipShield2ExtraShieldAndAttachBuffLaunch()
            {
                m_destObjectId = target?.GetObjectId() ?? 0,
                m_process = process
            });
        }

        /// <summary>
        /// The value is passed through as given; nothing here checks its sign or clamps it.
        /// </summary>
        public void RaiseSynEventSuperEnergyModify(float superEnergyModifyValue)
        {
            AddSyncEvent(new LBSynEventSuperEnergyModify()
            {
                m_superEnergyModifyValue = superEnergyModifyValue,
            });
        }

        public void RaiseSyncEventSetShipShield(float shipShield)
        {
            AddSyncEvent(new LBSyncEventSetShipShield()
            {
                m_shipShield = shipShield,
            });
        }

        public void RaiseSyncEventSetEnergy(float energyValue)
        {
            AddSyncEvent(new LBSyncEventSetEnergy()
            {
                m_energyValue = energyValue,
            });
        }

        public void RaiseSyncEventKillOtherTarget(ILBSpaceTarget target)
        {
            AddSyncEvent(new LBSyncEventKillOtherTarget()
            {
                m_killTargetObjId = target?.GetObjectId() ?? 0,
            });
        }

        public void RaiseSyncEventStartJumping(bool isJumpingDisturbed)
        {
            AddSyncEvent(new LBSyncEventStartJumping()
            {
                m_isJumpingDisturbed = isJumpingDisturbed,
            });
        }

        public void RaiseSyncEventTacticalEquipTimeInfo(uint effectStartTime, uint effectEndTime)
        {
            AddSyncEvent(new LBSyncEventTacticalEquipEffectTime()
            {
                m_effectStartTime = effectStartTime,
                m_effectEndTime = effectEndTime,
            });
        }

        public void RaiseSyncEventBlinkInterrupted(int reason)
        {
            AddSyncEvent(new LBSyncEventBlinkInterrupted()
            {
                m_interruptReason = reason,
            });
        }

        public void RaiseSyncEventFlagShipTeleportStartCharging()
        {
            AddSyncEvent(new LBSyncEventFlagShipTeleportStartCharging());
        }

        public void RaiseSyncEventFlagShipTeleportChargingFail()
        {
            AddSyncEvent(new LBSyncEventFlagShipTeleportChargingFail());
        }

        public void RaiseSyncEventFlagShipTeleportChargingFinish()
        {
            AddSyncEvent(new LBSyncEventFlagShipTeleportChargingFinish());
        }

        public void RaiseSyncEventFlagShipTeleportProcessingFail()
        {
            AddSyncEvent(new LBSyncEventFlagShipTeleportProcessingFail());
        }

        /// <summary>
        /// The flag is an enum value, so the result is a copy and later raises do not change a
        /// value the caller has already read.
        /// </summary>
        public SyncEventFlag GetEventFlag()
        {
            return m_eventFlag;
        }

        /// <summary>
        /// Returns the live list. Clear empties it in place, so a reference held across Clear
        /// becomes empty.
        /// </summary>
        public List<LBSyncEventOnHitInfo> GetOnhitEventList()
        {
            return m_onHitList;
        }

        /// <summary>
        /// Moves any held events to the end before returning, so a reader sees them even when no
        /// ordinary event followed. For example, if held event H arrived after ordinary event A and
        /// nothing else, the result is [A, H]. The returned object is m_eventList itself.
        /// </summary>
        public List<LBSyncEvent> GetSynEventList()
        {
            if (m_holdOnList.Count != 0)
            {
                m_eventList.AddRange(m_holdOnList);
                m_holdOnList.Clear();
            }
            
            return m_eventList;
        }

        /// <summary>
        /// Checks the flag, the hit list and the event list in that order and returns true on the
        /// first non-empty one. m_holdOnList is not checked, so a batch whose only content is a
        /// held event reports false until an ordinary event or GetSynEventList has moved it.
        /// </summary>
        public bool HasSyncEvent()
        {
            if (m_eventFlag != 0)
                return true;

            if (m_onHitList.Count != 0)
                return true;

            if (m_eventList.Count != 0)
                return true;

            return false;
        }

        /// <summary>
        /// Each ordinary event is appended, and then all held events are appended after it, so held
        /// events follow the first ordinary event raised after them. For example, held H1, then
        /// ordinary A, then ordinary B gives [A, H1, B]. Held H1 and H2 followed by A gives [A, H1,
        /// H2], so the held events keep their own order.
        /// </summary>
        protected void AddSyncEvent(LBSyncEvent syncEvent, bool isHoldOnEvent = false)
        {
            if (isHoldOnEvent)
            {
                m_holdOnList.Add(syncEvent);
            }
            else
            {
                m_eventList.Add(syncEvent);

                // The holding list is emptied right after the move, so each held event is moved
                // once and never duplicated.
                if (m_holdOnList.Count != 0)
                {
                    m_eventList.AddRange(m_holdOnList);
                    m_holdOnList.Clear();
                }
            }
        }

        /// <summary>
        /// Resets the flag and empties the hit and event lists in place, so lists that callers got
        /// from the getters become empty too. m_holdOnList is not touched, so any events still held
        /// survive and appear in the next batch.
        /// </summary>
        public void Clear()
        {
            m_eventFlag = SyncEventFlag.None;
            m_onHitList.Clear();
            m_eventList.Clear();
        }
    }
}
