/*
 * Turns the tactical-equipment events of IClientSpaceShipEventListener into visual effects on ship
 * controllers in the solar-system scene. Most handlers look up the event's ship in m_shipLayerCtrl
 * as a SpaceShipController, get its ShipTacticalEquipController and the ship's tactical equip
 * group, and return early if any of these is missing. Handlers that start a new effect first
 * collect the equip's dynamic resource paths and wrap them in a context from CreateCustomPipeCtx.
 * The play call is stored in the context's m_updateViewAction, and StartUpdatePipeLine is given
 * the context. The global dynamic-properties path keeps shared fields (m_isInOnceTrigger,
 * m_propertiesProviderShipCtrl, m_tacticalEquipController, m_tacticalEquip, m_resList) between the
 * start call and its view action.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Runtime.SolarSystem.Weapon;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public partial class SolarSystemTask : MapSceneTaskBase, IClientSpaceShipEventListener, IClientSpaceObjectEventListener
    {
        #region IClientSpaceShipEventListener

        /// <summary>
        /// Plays the fire effect of the ship's tactical equip group, passing the launch process's
        /// destination as the target. targetShipCtrl stays null when the process is null, when it
        /// has no destination, or when the destination is not a SpaceShipController in the ship
        /// layer. In those cases the effect is played with a null target.
        /// </summary>
        public void OnTacticalEquipFire(ClientSpaceShip ship, LBTacticalEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
            // The lookup is by the logic ship's object id. Any result that is not a
            // SpaceShipController, null included, ends the handler before any work is done.
            var mSpaceObject = m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId);
            var shipCtrl = mSpaceObject as SpaceShipController;
            if (shipCtrl == null)
            {
                return;
            }

            SpaceShipController targetShipCtrl = null;
            if (process != null && process.GetDestTarget() != null)
            {
                targetShipCtrl =
                    m_shipLayerCtrl.GetSpaceObjectById(process.GetDestTarget().GetObjectId()) as
                        SpaceShipController;
            }

            // Both ships are passed to the Normal-importance check, so the decision to show the
            // effect can take the target into account. A false result skips both resource loading
            // and playback.
            if (!IsCreateSpaceEffect(shipCtrl, targetShipCtrl, EffectImportantLevel.Normal))
            {
                return;
            }
            
            var equipCtrl = shipCtrl.GetShipTacticalEquipCtrl();
            // The equip group comes from the ship's in-space weapon equip. The equip and process
            // parameters are only used to find the target.
            var tacticalEquip = ship.GetLBInSpaceWeaponEquip().GetTacticalEquipGroup();
            if (equipCtrl == null || tacticalEquip == null)
            {
                return;
            }
            
            // Each call builds its own list, which is handed to the pipe context. A shared field
            // would let two fire events overwrite each other's paths.
            var resList = new List<string>();
            equipCtrl.CollectAllTacticalEquipDynamicResPath(tacticalEquip, resList);

            var ctx = CreateCustomPipeCtx(resList);
            // The lambda captures equipCtrl, tacticalEquip and targetShipCtrl as they are at this
            // call. Later events cannot change what this action plays.
            ctx.m_updateViewAction = () =>
            {
                equipCtrl.PlayTacticalEquipFireEffect(tacticalEquip, targetShipCtrl);
            };
            StartUpdatePipeLine(ctx);
        }
        
        /// <summary>
        /// The cancel, launch-end and process-effect handlers call the equip controller directly.
        /// They run no IsCreateSpaceEffect check and no resource pipeline, and they pass the
        /// ClientSpaceShip itself along with the equip group.
        /// </summary>
        public void OnTacticalEquipCancel(ClientSpaceShip ship, LBTacticalEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
            var mSpaceObject = m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId);
            var shipCtrl = mSpaceObject as SpaceShipController;
            if (shipCtrl == null)
            {
                return;
            }
            
            ShipTacticalEquipController equipCtrl = shipCtrl.GetShipTacticalEquipCtrl();
            var tacticalEquip = ship.GetLBInSpaceWeaponEquip().GetTacticalEquipGroup();
            if (equipCtrl == null || tacticalEquip == null)
            {
                return;
            }
            
            equipCtrl.PlayTacticalEquipCancelEffect(ship, tacticalEquip);
        }

        /// <summary>
        /// Same lookup chain as the cancel handler; the end effect is played immediately for the
        /// ship's own equip group.
        /// </summary>
        public void OnTacticalEquipLaunchEnd(ClientSpaceShip ship, LBTacticalEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
            
            var mSpaceObject = m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId);
            var shipCtrl = mSpaceObject as SpaceShipController;
            if (shipCtrl == null)
            {
                return;
            }
            ShipTacticalEquipController equipCtrl = shipCtrl.GetShipTacticalEquipCtrl();
            var tacticalEquip = ship.GetLBInSpaceWeaponEquip().GetTacticalEquipGroup();
            if (equipCtrl == null || tacticalEquip == null)
            {
                return;
            }
            
            equipCtrl.PlayTacticalEquipEndEffect(ship, tacticalEquip);
        }

        /// <summary>
        /// effectName and process are not read, so every call plays the same process effect
        /// whatever name arrives.
        /// </summary>
        public void OnTacticalEquipEffect(ClientSpaceShip ship, LBTacticalEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process, string effectName)
        {
            var mSpaceObject = m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId);
            var shipCtrl = mSpaceObject as SpaceShipController;
            if (shipCtrl == null)
            {
                return;
            }

            ShipTacticalEquipController equipCtrl = shipCtrl.GetShipTacticalEquipCtrl();
            var tacticalEquip = ship.GetLBInSpaceWeaponEquip().GetTacticalEquipGroup();
            if (equipCtrl == null || tacticalEquip == null)
            {
                return;
            }
            equipCtrl.PlayTacticalEquipProcessEffect(ship, tacticalEquip);
        }

        /// <summary>
        /// Plays the extra effect for the equip parameter with no target. The resource paths,
        /// however, are collected from the ship's own equip group.
        /// </summary>
        public void OnTacticalEquipIncBuf_LastIncBufDetach(ClientSpaceShip ship, LBTacticalEquipGroupBase equip)
        {
            var mSpaceObject = m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId);
            var shipCtrl = mSpaceObject as SpaceShipController;
            if (shipCtrl == null)
            {
                return;
            }
            
            // A null target means only the source ship is weighed by the importance check.
            if (!IsCreateSpaceEffect(shipCtrl, null, EffectImportantLevel.Normal))
            {
                return;
            }
            
            var tacticalEquipCtrl = shipCtrl.GetShipTacticalEquipCtrl();
            var tacticalEquip = ship.GetLBInSpaceWeaponEquip().GetTacticalEquipGroup();
            if (tacticalEquipCtrl == null || tacticalEquip == null)
            {
                return;
            }
            
            var resList = new List<string>();
            tacticalEquipCtrl.CollectAllTacticalEquipDynamicResPath(tacticalEquip, resList);

            var ctx = CreateCustomPipeCtx(resList);
            ctx.m_updateViewAction = () =>
            {
                tacticalEquipCtrl.PlayTacticalEquipExtraEffect(equip, null);
            };
            StartUpdatePipeLine(ctx);
            
        }

        /// <summary>
        /// Guarded by m_isInOnceTrigger so only one provider-inited request is in flight at a time.
        /// The flag is set only when the pipeline starts, whose callback clears it again.
        /// </summary>
        public void OnTacticalEquipGlobalDynamicPropertiesProviderInited(ClientSpaceShip ownerShip, LBTacticalEquipGroupGlobalDynamicPropertiesProviderBase equipGroup)
        {
            
            // A call that arrives while an earlier request's view action has not yet run is
            // dropped, not queued. The dropped event is not replayed later.
            if (m_isInOnceTrigger)
            {
                return;
            }

            if (m_shipLayerCtrl == null)
            {
                return;
            }
            
            // These results go into fields, not locals, because the view action built in
            // OnTacticalEquipGlobalDynamicPropertiesProviderInitedPlayEffect reads them. Any call
            // that gets past the flag check overwrites them, even if a later check returns before
            // the effect starts.
            m_propertiesProviderShipCtrl = m_shipLayerCtrl.GetSpaceObjectById(ownerShip.ObjId) as SpaceShipController;
            if (m_propertiesProviderShipCtrl == null)
            {
                return;
            }

            m_tacticalEquipController = m_propertiesProviderShipCtrl.GetShipTacticalEquipCtrl();
            m_tacticalEquip = ownerShip.GetLBInSpaceWeaponEquip().GetTacticalEquipGroup();
            if (m_tacticalEquipController == null || m_tacticalEquip == null)
            {
                return;
            }

            if (m_tacticalEquipController == null || m_tacticalEquip == null)
            {
                Debug.LogWarning(
                    "OnTacticalEquipGlobalDynamicPropertiesProviderInited::m_tacticalEquipController == null");
                return;
            }

            // An effect that is already playing is not restarted. This check happens before the
            // flag is set, so it does not block the next event.
            if (m_tacticalEquipController.IsDynamicPropertiesProviderTacticalEquipEffectPlaying())
            {
                return;
            }

            // The current target comes from the player's selection or the locked target, as chosen
            // in GetCurrSelectTargetShipCtrl. It is used only for the importance check here;
            // target-based cases look it up again when the action runs.
            var targetShipCtrl = GetCurrSelectTargetShipCtrl(m_propertiesProviderShipCtrl);
            if (!IsCreateSpaceEffect(m_propertiesProviderShipCtrl, targetShipCtrl, EffectImportantLevel.Normal))
            {
                return;
            }
            
            // Every earlier return leaves the flag false. It is set only on the path that actually
            // reaches the pipeline.
            m_isInOnceTrigger = true;
            OnTacticalEquipGlobalDynamicPropertiesProviderInitedPlayEffect(equipGroup);
        }

        void OnTacticalEquipGlobalDynamicPropertiesProviderInitedPlayEffect(
            LBTacticalEquipGroupGlobalDynamicPropertiesProviderBase equipGroup)
        {
            // m_resList is one list reused by every request. Clearing it drops the previous
            // request's paths. Reuse is limited because m_isInOnceTrigger keeps
            // OnTacticalEquipGlobalDynamicPropertiesProviderInited from calling here again until
            // the view action has cleared the flag.
            m_resList.Clear();

            m_tacticalEquipController.CollectAllTacticalEquipDynamicResPath(m_tacticalEquip, m_resList);

            var ctx = CreateCustomPipeCtx(m_resList);
            ctx.m_updateViewAction = () =>
            {
                // The controller field is read again when the action runs, not when it was built.
                // If it is null by then, the flag is still cleared so later provider events are
                // not blocked.
                if (m_tacticalEquipController == null)
                {
                    m_isInOnceTrigger = false;
                    return;
                }
                
                // Dispatches on the configured function type. Each case downcasts equipGroup with
                // as, so a group whose class does not match its configured type passes null to the
                // play method. Types not listed play nothing but still fall through to the flag
                // reset.
                switch (equipGroup.GetConfInfo().FunctionType)
                {
                    // The speed-based, energy and shield cases pass the stored provider ship
                    // controller as their only ship argument.
                    case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexBySpeedOverPercent:
                    {
                        m_tacticalEquipController.PlayTacticalEquipGlobalDynamicPropertiesProviderBySpeedOverPercent(
                            equipGroup as LBTacticalEquipGroupPropertiesProviderBySpeedOverPercent,
                            m_propertiesProviderShipCtrl);
                    }
                        break;
                    case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalExBySelfSpeed:
                    {
                        m_tacticalEquipController.
                            PlayTacticalEquipClobalDynamicPropertiesProviderBySelfSpeedEffect(
                                equipGroup as LBTacticalEquipGroupPropertiesProviderBySpeed,
                                m_propertiesProviderShipCtrl);
                    }
                        break;
                    case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexBySpeedOverload:
                    {
                        m_tacticalEquipController.
                            PlayTacticalEquipClobalDynamicPropertiesProviderBySpeedOverloadEffect(
                                equipGroup as LBTacticalEquipGroupPropertiesProviderByOverloadSpeed,
                                m_propertiesProviderShipCtrl);
                    }
                        break;
                    case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexBySelfEnergy:
                    {
                        m_tacticalEquipController.
                            PlayTacticalEquipGlobalDynamicPropertiesProviderBySelfEnergyEffect(
                                equipGroup as LBTacticalEquipGroupPropertiesProviderByEnergy,
                                m_propertiesProviderShipCtrl);
                    }
                        break;
                    case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexBySelfShield:
                    {
                        m_tacticalEquipController.
                            PlayTacticalEquipGlobalDynamicPropertiesProviderBySelfShieldEffect(
                                equipGroup as LBTacticalEquipGroupPropertiesProviderBySelfShield,
                                m_propertiesProviderShipCtrl);
                    }
                        break;
                    // The distance and target-count cases pass the target selected at the time the
                    // action runs. They also pass GetCurrSelectTargetShipCtrl itself as a
                    // delegate, which the controller can call to fetch the target again for a
                    // given ship.
                    case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexByTargetDitance:
                    {
                        m_tacticalEquipController.
                            PlayTacticalEquipGlobalDynamicPropertiesProviderByTargetDistanceEffect(
                                equipGroup as LBTacticalEquipGroupPropertiesProviderByTargetDistance,
                                GetCurrSelectTargetShipCtrl(m_propertiesProviderShipCtrl),
                                GetCurrSelectTargetShipCtrl);
                    }
                        break;
                    case TacticalEquipFunctionType.TacticalEquipFunctionType_ProvideFinalexByLocalTargetCount:
                    {
                        m_tacticalEquipController.
                            PlayTacticalEquipGlobalDynamicPropertiesProviderByLocalTargetCountEffect(
                            equipGroup as LBTacticalEquipGroupPropertiesProviderByLocalTargetCount,
                            GetCurrSelectTargetShipCtrl(m_propertiesProviderShipCtrl),
                            GetCurrSelectTargetShipCtrl);
                    }
                        break;
                    default:
                        break;
                }

                // Reached after every case, including default, so the once-trigger guard is
                // released whenever the action completes normally.
                m_isInOnceTrigger = false;
            };
            StartUpdatePipeLine(ctx);
        }

        /// <summary>
        /// Returns the target controller for a source ship, or null. For the player's own ship it
        /// uses the UI's current selection, but only if that selection is a ship whose IFF state to
        /// the player ship is not Friend. For any other ship it uses the fire control's locked
        /// target. For example, a selected hostile ship yields its controller, while a selected
        /// friendly ship yields null.
        /// </summary>
        private SpaceShipController GetCurrSelectTargetShipCtrl(SpaceShipController srcShipCtrl)
        {
            // Here shipCtrl holds the controller's ClientSpaceObject, which is what gets compared
            // with PlayerContext.SelfShip below.
            var shipCtrl = srcShipCtrl.ClientSpaceObject;
            if (shipCtrl == null)
            {
                return null;
            }
            
            if (this.PlayerContext == null)
            {
                return null;
            }

            if (shipCtrl == this.PlayerContext.SelfShip)
            {
                var targetInfo = m_solarSystemUITask.CurrentSelectTarget;
                if (targetInfo != null && targetInfo.TargetTypeIsShip &&
                    targetInfo.IFFStateToSelfShip != IFFState.Friend)
                {
                    // The id is resolved through the ship layer, so a selected ship with no
                    // SpaceShipController in the layer also gives null.
                    return m_shipLayerCtrl.GetSpaceObjectById(targetInfo.ShipInfo.GetObjectId()) as SpaceShipController;
                }

                return null;
            }
            else
            {
                // Non-player ships take their target from their own fire control. Whatever the UI
                // has selected is ignored for them.
                var target = shipCtrl.GetLBFireControll().GetLockedTarget();
                if (target != null)
                {
                    return m_shipLayerCtrl.GetSpaceObjectById(target.GetObjectId()) as
                        SpaceShipController;
                }

                return null;
            }
        }

        /// <summary>
        /// Same flow as the last-detach handler: importance check with no target, resources from
        /// the ship's equip group, then the extra effect for the equip parameter with a null
        /// target.
        /// </summary>
        public void OnTacticalEquipIncBufRecoveryEnergyyByMakeDamage_RecoveryEnergy(ClientSpaceShip ship, LBTacticalEquipGroupBase equip)
        {
            var mSpaceObject = m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId);
            var shipCtrl = mSpaceObject as SpaceShipController;
            if (shipCtrl == null)
            {
                return;
            }
            
            if (!IsCreateSpaceEffect(shipCtrl, null, EffectImportantLevel.Normal))
            {
                return;
            }

            var tacticalEquipCtrl = shipCtrl.GetShipTacticalEquipCtrl();
            var tacticalEquip = ship.GetLBInSpaceWeaponEquip().GetTacticalEquipGroup();
            if (tacticalEquipCtrl == null || tacticalEquip == null)
            {
                return;
            }
            
            var resList = new List<string>();
            tacticalEquipCtrl.CollectAllTacticalEquipDynamicResPath(tacticalEquip, resList);

            var ctx = CreateCustomPipeCtx(resList);
            ctx.m_updateViewAction = () =>
            {
                tacticalEquipCtrl.PlayTacticalEquipExtraEffect(equip, null);
            };
            StartUpdatePipeLine(ctx);
        }

        /// <summary>
        /// No visual response is produced for this event. The other empty handlers below likewise
        /// ignore their arguments.
        /// </summary>
        public void OnTacticalEquip_ReduceCDByKillingHit_EquipEnterCD()
        {
            
        }

        /// <summary>
        /// On this killing-hit cooldown-reduction event the extra effect is played through the
        /// pipeline, with the same checks as the other extra-effect handlers.
        /// </summary>
        public void OnTacticalEquipGroupReduceCDByKillingHit_ReduceCD(ClientSpaceShip ship, LBTacticalEquipGroupBase equip)
        {
            var mSpaceObject = m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId);
            var shipCtrl = mSpaceObject as SpaceShipController;
            if (shipCtrl == null)
            {
                return;
            }
            
            if (!IsCreateSpaceEffect(shipCtrl, null, EffectImportantLevel.Normal))
            {
                return;
            }

            var tacticalEquipCtrl = shipCtrl.GetShipTacticalEquipCtrl();
            var tacticalEquip = ship.GetLBInSpaceWeaponEquip().GetTacticalEquipGroup();
            if (tacticalEquipCtrl == null || tacticalEquip == null)
            {
                return;
            }
            
            var resList = new List<string>();
            tacticalEquipCtrl.CollectAllTacticalEquipDynamicResPath(tacticalEquip, resList);

            var ctx = CreateCustomPipeCtx(resList);
            ctx.m_updateViewAction = () =>
            {
                tacticalEquipCtrl.PlayTacticalEquipExtraEffect(equip, null);
            };
            StartUpdatePipeLine(ctx);
        }

        public void OnTacticalEquip_ReduceCDByKillingHit_EquipCDComplete()
        {
            
        }

        public void OnTacticalEquip_OnEquipEffectStart(uint endTime, ClientSpaceShip ship)
        {
            
        }

        public void OnTacticalEquip_OnEquipEffectEnd(uint endTime, ClientSpaceShip ship)
        {
            
        }

        /// <summary>
        /// durTime is not read. On a killing-hit buff attach this replays the fire effect of the
        /// owner's equip group with no target, after the usual importance check.
        /// </summary>
        public void OnTacticalEquipAttachBufByKillingHit(float durTime, ClientSpaceShip ownShip, LBTacticalEquipGroupBase equip)
        {
            
            
            var mSpaceObject = m_shipLayerCtrl.GetSpaceObjectById(ownShip.ObjId);
            var shipCtrl = mSpaceObject as SpaceShipController;
            if (shipCtrl == null)
            {
                return;
            }
            
            if (!IsCreateSpaceEffect(shipCtrl, null, EffectImportantLevel.Normal))
            {
                return;
            }

            var equipCtrl = shipCtrl.GetShipTacticalEquipCtrl();
            var tacticalEquip = ownShip.GetLBInSpaceWeaponEquip().GetTacticalEquipGroup();
            if (equipCtrl == null || tacticalEquip == null)
            {
                return;
            }
            
            var resList = new List<string>();
            equipCtrl.CollectAllTacticalEquipDynamicResPath(tacticalEquip, resList);

            var ctx = CreateCustomPipeCtx(resList);
            ctx.m_updateViewAction = () =>
            {
                equipCtrl.PlayTacticalEquipFireEffect(tacticalEquip, null);
            };
            StartUpdatePipeLine(ctx);
        }

        public void OnTacticalEquipAttachBufByKillingHitEffectEnd()
        {
            
        }

        public void OnTacticalEquipAttachBuffByNotBeHitForAWhile(float durTime, float endTime)
        {
            
        }

        public void OnTacticalEquipAttachAddShiledExBufByCostEnergy(float buf, float shield, ClientSpaceShip ownerShip, LBTacticalEquipGroupBase equip)
        {
        }

        public void OnTacticalEquipAddShiledExBufByCostEnergyEffectEnd()
        {
        }

        public void OnTacticalEquipAddShiledAndBuffByArmor(ClientSpaceShip equip, uint buffEndTime)
        {
        }

        public void OnTacticalEquip_AttachBufByEnergyPercent(bool isShield, float value, int pid)
        {
            
        }

        public void OnTacticalEquip_AttachBuf2SelfByEnergyAndShieldPercent(bool shield, bool energy)
        {
            
        }

        public void OnTacticalEquip_AttachBufByShieldPercent(bool isTrigger)
        {
            
        }

        public void OnTacticalEquip_DetachBufByShieldPercent(bool isHigh)
        {
            
        }

        /// <summary>
        /// Toggles the target-shield-percent provider effect. If GetModifyFactor for the current
        /// target is non-zero, it starts the effect when not already playing and notifies the UI
        /// with true. If the factor is zero, it stops a playing effect and notifies the UI with
        /// false. With the 0.001 tolerance, a factor of 0.25 starts the effect, while 0.0005 is
        /// treated as zero.
        /// </summary>
        public void OnTacticalEquipPropertyProviderByTargetShieldPercent_Active(ClientSpaceShip ship, LBTacticalEquipGroupBase equip)
        {
            if (m_shipLayerCtrl == null)
            {
                return;
            }

            var mSpaceObject = m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId);
            var shipCtrl = mSpaceObject as SpaceShipController;
            if (shipCtrl == null)
            {
                return;
            }
            
            if (!IsCreateSpaceEffect(shipCtrl, null, EffectImportantLevel.Normal))
            {
                return;
            }
            
            var targetCtrl = GetCurrSelectTargetShipCtrl(shipCtrl);
            // With no current target, targetInst stays null and GetModifyFactor receives null.
            ILBSpaceTarget targetInst = null;
            if(targetCtrl != null)
            {
                targetInst = targetCtrl.ClientSpaceObject;
            }
            
            ShipTacticalEquipController tacticalEquipCtrl = shipCtrl.GetShipTacticalEquipCtrl();

            if (tacticalEquipCtrl == null || equip == null)
            {
                return;
            }

            // This is a hard cast, so equip must be a global dynamic-properties provider or an
            // InvalidCastException is thrown. The cast inside the view action is narrower still.
            var modifyFactor = ((LBTacticalEquipGroupGlobalDynamicPropertiesProviderBase)equip).GetModifyFactor(targetInst);
            if (Math.Abs(modifyFactor) > 0.001f)
            {
                // If the effect is already playing, the method returns before loading and before
                // the UI call, so the UI is not notified twice for one activation.
                if (tacticalEquipCtrl.IsDynamicPropertiesProviderTacticalEquipEffectPlaying())
                {
                    return;
                }
                var resList = new List<string>();
                // Unlike the other handlers, the resource paths come from the equip parameter, not
                // from the ship's equip group.
                tacticalEquipCtrl.CollectAllTacticalEquipDynamicResPath(equip, resList);

                var ctx = CreateCustomPipeCtx(resList);
                ctx.m_updateViewAction = () =>
                {
                    tacticalEquipCtrl.PlayTacticalEquipGlobalDynamicPropertiesProviderByTargetShieldPercent(
                        (LBTacticalEquipGroupPropertiesProviderByTargetShieldPercent)equip, targetCtrl);
                };
                StartUpdatePipeLine(ctx);
                // The UI is told right after the pipeline is started, not inside the view action.
                m_solarSystemUITask.OnTacticalEquip_AttachBufByShieldPercent(true);
            }
            else
            {
                // If nothing is playing, there is nothing to stop, and the UI is not sent a second
                // false.
                if (!tacticalEquipCtrl.IsDynamicPropertiesProviderTacticalEquipEffectPlaying())
                {
                    return;
                }
                tacticalEquipCtrl.StopTacticalEquipGroupGlobalDynamicPropertiesProviderEffect();
                m_solarSystemUITask.OnTacticalEquip_AttachBufByShieldPercent(false);
            }
        }

        /// <summary>
        /// Unlike the fire handler, this one runs no IsCreateSpaceEffect check, and cdEndTime is
        /// not read. Energy recovery replays the fire effect of the ship's equip group with no
        /// target.
        /// </summary>
        public void OnRecoveryShipEnergy(ClientSpaceShip ship, uint cdEndTime)
        {
            var mSpaceObject = m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId);
            var shipCtrl = mSpaceObject as SpaceShipController;
            if (shipCtrl == null)
            {
                return;
            }

            var tacticalEquipCtrl = shipCtrl.GetShipTacticalEquipCtrl();
            var tacticalEquip = ship.GetLBInSpaceWeaponEquip().GetTacticalEquipGroup();
            if (tacticalEquipCtrl == null || tacticalEquip == null)
            {
                return;
            }
            
            var resList = new List<string>();
            tacticalEquipCtrl.CollectAllTacticalEquipDynamicResPath(tacticalEquip, resList);

            var ctx = CreateCustomPipeCtx(resList);
            ctx.m_updateViewAction = () =>
            {
                tacticalEquipCtrl.PlayTacticalEquipFireEffect(tacticalEquip, null);
            };
            StartUpdatePipeLine(ctx);
        }

        public void OnNormalAttackWeaponGroupUnitCharge(ClientSpaceShip ship, LBWeaponGroupNormalAttackClient weaponGroup
            , LBSpaceProcessBulletGunLaunch process, ushort unitIndex)
        {
            // IsProcessCanLaunch fills both the shooter and destination controllers through its
            // out parameters and applies the Normal importance check. A false result ends the
            // handler before the weapon controller is touched.
            if (!IsProcessCanLaunch(ship, process.GetDestTarget(),
                out var shipCtrl, out var destTargetShipCtrl, EffectImportantLevel.Normal))
            {
                return;
            }

            var weaponCtrl = shipCtrl.GetShipWeaponController();
            // The trace target is set even when the ship is not displayed. Only the charge visual
            // below depends on DisplayActive.
            SetTraceTargetToWeaponCtrl(weaponCtrl, -1, destTargetShipCtrl);

            var chargeTime = weaponGroup.GetChargeTime();
           
            // The charge time is converted to float and divided by 1000 before the call, so a
            // charge time of 1500 becomes 1.5.
            var weaponChargeTime = (float)chargeTime;
            if (shipCtrl.DisplayActive)
            {
                // The bullet target handed to the weapon comes from
                // SpaceEffectManager.AllocBulletTarget for the destination controller, and
                // unitIndex selects which unit of the group charges.
                weaponCtrl.StartNormalWeaponCharge(unitIndex,
                    SpaceEffectManager.Instance.AllocBulletTarget(destTargetShipCtrl), weaponChargeTime / 1000f);
            }
        }


        #endregion IClientSpaceShipEventListener
    }
}
