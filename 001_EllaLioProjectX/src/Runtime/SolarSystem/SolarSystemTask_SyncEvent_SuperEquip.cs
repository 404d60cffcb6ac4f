/*
 * Turns super equipment events into client effects and flagship sounds. Fire, AOE fire and energy
 * recovery first look up the ship's controllers and gather the equipment's dynamic resource paths
 * into an update pipeline context. They place the effect calls in the context's view action, which
 * StartUpdatePipeLine then takes over. Cancel, launch end and effect events act at once on the
 * super equip controller. Each handler picks effects by the equipment's function type, so a type
 * not named in a switch gets nothing. On flagships, fire also swaps the charging audio for the
 * loop audio through two cue lookup helpers.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.ClientSolarSystemNs;
using Debug = UnityEngine.Debug;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Runtime.SolarSystem;
using EllaLio.ProjectX.Common;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using System.Linq.Expressions;
using Random = UnityEngine.Random;
using EllaLio.ConfigData;
using System.Resources;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public partial class SolarSystemTask : MapSceneTaskBase, IClientSpaceShipEventListener,
        IClientSpaceObjectEventListener
    {
        #region OnSuperEquipAnim

        public void OnSuperEquipFire(ClientSpaceShip ship, LBSuperEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
            // A null ship or equipment ends the handler before any lookup.
            if (ship == null || equip == null)
                return;
            // The ship layer controller maps the ship's ObjId to its scene object; a result that
            // isn't a SpaceShipController ends the handler.
            SpaceShipController shipCtrl =
                m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId) as SpaceShipController;
            if (shipCtrl == null)
            {
                return;
            }
            // For a guild flagship, the charging cue is stopped before the loop cue starts, and
            // both are looked up in the equipment's SoundEffect list. This runs before the effect
            // gate below, so the sounds change even when no effect is created.
            if (ship.IsGuildFlagShip())
            {    
                StopSound4FlagShip(shipCtrl, ParamKey_SuperEquipChargingAudio, equip.GetConfInfo());
                PlaySound4FlagShip(shipCtrl, ParamKey_SuperEquipLoopAudio, equip.GetConfInfo());
            }
            // The target stays null when the process has no destination, or when its object id
            // doesn't resolve to a ship controller.
            SpaceShipController targetShipCtrl = null;
            if (process.GetDestTarget() != null)
            {
                targetShipCtrl =
                    m_shipLayerCtrl.GetSpaceObjectById(process.GetDestTarget().GetObjectId()) as SpaceShipController;
            }

            // IsCreateSpaceEffect decides, at Normal importance, whether effects for this source
            // and target pair are created at all.
            if(!IsCreateSpaceEffect(shipCtrl, targetShipCtrl, EffectImportantLevel.Normal))
                return;
            // A ship without an effect controller or a super equip controller shows nothing.
            ShipEffectController effectCtrl = shipCtrl.GetShipEffectCtrl();
            if (effectCtrl == null)
            {
                return;
            }

            ShipSuperEquipController shipSuperEquipctrl = shipCtrl.GetShipSuperEquipCtrl();
            if (shipSuperEquipctrl == null)
            {
                return;
            }

            // The dynamic resource paths collected for this equipment go into a fresh list, which
            // is handed to the pipeline context.
            List<string> superEquipResPathList=new List<string>();
            shipSuperEquipctrl.CollectAllSuperEquipDynamicResPath(equip, superEquipResPathList);

            SolarSystemTaskUpdatePipeLineCtx ctx = CreateCustomPipeCtx(superEquipResPathList);
            
            // The delegate captures equip, targetShipCtrl and the super equip controller, and runs
            // only when the pipeline invokes it, not here. Every type plays the fire effect; the
            // channel type adds extra effects 1 and 2, and the periodic type adds extra effect 2.
            ctx.m_updateViewAction = delegate()
            {
                shipSuperEquipctrl.PlaySuperEquipFireEffect(equip, targetShipCtrl);
                switch (equip.GetFunctionType())
                {
                    case SuperEquipFunctionType.SuperEquipFunctionType_ChannelMakeDamageAndAttachBuff:
                        shipSuperEquipctrl.PlaySuperEquipExtraEffect1(equip,targetShipCtrl);
                        shipSuperEquipctrl.PlaySuperEquipExtraEffect2(equip,targetShipCtrl);
                        break;                     
                    case SuperEquipFunctionType.SuperEquipFunctionType_PeriodicDamageAndRecovrgyEnergy:
                        shipSuperEquipctrl.PlaySuperEquipExtraEffect2(equip,targetShipCtrl);
                        break;
                    default:
                        break;
                }
            };
            
            // The context is handed over only after its view action is set.
            StartUpdatePipeLine(ctx);
      
        }

        public void OnSuperEquipCancel(ClientSpaceShip ship, LBSuperEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
            SpaceShipController shipCtrl = m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId) as SpaceShipController;

            if (shipCtrl == null) return;
            
            ShipSuperEquipController shipSuperEquipCtrl = shipCtrl.GetShipSuperEquipCtrl();

            if (shipSuperEquipCtrl == null) return;
            
            // Cancel stops effects by function type, immediately and without any effect-creation
            // gate or pipeline. Blink types stop their charge effect, the channel type stops extra
            // effects 1 and 2, and the periodic type stops extra effect 2.
            switch (equip.GetFunctionType())
            {
                case SuperEquipFunctionType.SuperEquipFunctionType_BlinkAndAttachBuf2Self:
                case SuperEquipFunctionType.SuperEquipFunctionType_BlinkAndAoeAttachBuf2Target:
                    shipSuperEquipCtrl.StopSuperEquipChargeEffect(equip);
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_ChannelMakeDamageAndAttachBuff:
                    shipSuperEquipCtrl.StopSuperEquipExtraEffect1();
                    shipSuperEquipCtrl.StopSuperEquipExtraEffect2();
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_PeriodicDamageAndRecovrgyEnergy:
                    shipSuperEquipCtrl.StopSuperEquipExtraEffect2();
                    break;
                default:
                    break;
            }
        }
        
        public void OnSuperEquipLaunchEnd(ClientSpaceShip ship, LBSuperEquipGroupBase equip,
            LBSpaceProcessEquipLaunchBase process)
        {
            // Launch end resolves the controllers the same way as cancel and also acts at once,
            // without the pipeline.
            SpaceShipController shipCtrl = m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId) as SpaceShipController;

            if (shipCtrl == null) return;

            ShipSuperEquipController shipSuperEquipCtrl = shipCtrl.GetShipSuperEquipCtrl();

            if (shipSuperEquipCtrl == null) return;

            // On a normal end, the blink types play extra effect 2 with no target instead of
            // stopping a charge effect. The channel and periodic types stop the same extra effects
            // as on cancel.
            switch (equip.GetFunctionType())
            {
                case SuperEquipFunctionType.SuperEquipFunctionType_BlinkAndAttachBuf2Self:
                case SuperEquipFunctionType.SuperEquipFunctionType_BlinkAndAoeAttachBuf2Target:
                    shipSuperEquipCtrl.PlaySuperEquipExtraEffect2(equip,null);
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_ChannelMakeDamageAndAttachBuff:
                    shipSuperEquipCtrl.StopSuperEquipExtraEffect1();
                    shipSuperEquipCtrl.StopSuperEquipExtraEffect2();
                    break;
                case SuperEquipFunctionType.SuperEquipFunctionType_PeriodicDamageAndRecovrgyEnergy:
                    shipSuperEquipCtrl.StopSuperEquipExtraEffect2();
                    break;
                default:
                    break;
            }
        }
        public void OnSuperEquipEffect(ClientSpaceShip ship, LBSuperEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process, string effectName)
        {
            SpaceShipController shipCtrl = m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId) as SpaceShipController;

            if (shipCtrl == null) return;

            ShipSuperEquipController shipSuperEquipCtrl = shipCtrl.GetShipSuperEquipCtrl();

            if (shipSuperEquipCtrl == null) return;

            // Only the two blink types react, playing extra effect 1 without a target; every other
            // function type is ignored.
            switch (equip.GetFunctionType())
            {
                case SuperEquipFunctionType.SuperEquipFunctionType_BlinkAndAttachBuf2Self:
                case SuperEquipFunctionType.SuperEquipFunctionType_BlinkAndAoeAttachBuf2Target:
                    shipSuperEquipCtrl.PlaySuperEquipExtraEffect1(equip,null);
                    break;
                default:
                    break;
            }
            
        }
        public void OnAoeSuperEquipProcessFire(ClientSpaceShip ship, LBSuperEquipGroupBase equip, StructProcessSuperEquipAoeLaunch process)
        {
            // Unlike the single-target fire handler, no IsCreateSpaceEffect check is made here.
            // The AOE effects are queued whenever the ship and its super equip controller exist.
            SpaceShipController shipCtrl =
                m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId) as SpaceShipController;

            if (shipCtrl == null)
                return;

            ShipSuperEquipController shipSuperEquipCtrl = shipCtrl.GetShipSuperEquipCtrl();

            if (shipSuperEquipCtrl == null)
                return;
            List<string> superEquipResPathList=new List<string>();

            shipSuperEquipCtrl.CollectAllSuperEquipDynamicResPath(equip, superEquipResPathList);
            SolarSystemTaskUpdatePipeLineCtx ctx = CreateCustomPipeCtx(superEquipResPathList);

            // Each type pairs one global effect on the caster with optional per-target effects.
            // AoeAndAttachBuf uses LaunchEffect, then ExtraEffect1 on each target. DamageRebound
            // uses ExtraEffect2, then ExtraEffect3 on each target. BlinkAndAoeAttachBuf2Target
            // uses ExtraEffect4 with no per-target effect.
            ctx.m_updateViewAction = delegate()
            {
                switch (equip.GetFunctionType())
                {
                    case SuperEquipFunctionType.SuperEquipFunctionType_AoeAndAttachBuf:
                        CreateSpaceGlobalEffectForSpaceShip(ship,
                            CommonLogicUtil.GetShipEffectArtResFullPath(equip.GetConfInfo().LaunchEffect));
                        // Target ids are resolved when the view action runs. An id that doesn't
                        // resolve to a ship controller, or a target without an effect controller,
                        // is skipped while the rest still play.
                        foreach (uint objId in process.m_targetList)
                        {
                            SpaceShipController targetCtrl =
                                m_shipLayerCtrl.GetSpaceObjectById(objId) as SpaceShipController;
                            if (targetCtrl == null)
                            {
                                continue;
                            }
                            ShipEffectController effectCtrl = targetCtrl.GetShipEffectCtrl();
                            if (effectCtrl == null)
                            {
                                continue;
                            }
                            effectCtrl.PlayCommonOnceEffect(equip.GetConfInfo().ExtraEffect1,targetCtrl);
                        }
                        break;
                    case SuperEquipFunctionType.SuperEquipFunctionType_DamageRebound:
                        CreateSpaceGlobalEffectForSpaceShip(ship,
                            CommonLogicUtil.GetShipEffectArtResFullPath(equip.GetConfInfo().ExtraEffect2));
                        foreach (uint objId in process.m_targetList)
                        {
                            SpaceShipController targetCtrl =
                                m_shipLayerCtrl.GetSpaceObjectById(objId) as SpaceShipController;
                            if (targetCtrl == null)
                            {
                                continue;
                            }

                            ShipEffectController effectCtrl = targetCtrl.GetShipEffectCtrl();
                            if (effectCtrl == null)
                            {
                                continue;
                            }
                            
                            effectCtrl.PlayCommonOnceEffect(equip.GetConfInfo().ExtraEffect3,targetCtrl);
                        }
                        break;
                    case SuperEquipFunctionType.SuperEquipFunctionType_BlinkAndAoeAttachBuf2Target:
                        CreateSpaceGlobalEffectForSpaceShip(ship,
                            CommonLogicUtil.GetShipEffectArtResFullPath(equip.GetConfInfo().ExtraEffect4));
                        break;
                    default:
                        break;
                }
            };
            
            StartUpdatePipeLine(ctx);
        }

        public void OnSuperEquipRecoveryEnergy(ClientSpaceShip ship, LBSuperEquipGroupBase equip,
            LBSpaceProcessEquipPeriodicDamageLaunch process)
        {
            // Energy recovery uses the same gate as the fire handler. It resolves the ship and an
            // optional target, checks IsCreateSpaceEffect at Normal importance, requires both
            // controllers, and then queues the effect through a pipeline context.
            SpaceShipController shipCtrl = m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId) as SpaceShipController;
            
            if (shipCtrl == null)
            {
                return;
            }

            SpaceShipController targetShipCtrl = null;
            if (process.GetDestTarget() != null)
            {
                targetShipCtrl =
                    m_shipLayerCtrl.GetSpaceObjectById(process.GetDestTarget().GetObjectId()) as SpaceShipController;
            }

            if(!IsCreateSpaceEffect(shipCtrl, targetShipCtrl, EffectImportantLevel.Normal))
                return;
            
            ShipEffectController effectCtrl = shipCtrl.GetShipEffectCtrl();
            if (effectCtrl == null)
            {
                return;
            }

            ShipSuperEquipController shipSuperEquipCtrl = shipCtrl.GetShipSuperEquipCtrl();
            if (shipSuperEquipCtrl == null)
            {
                return;
            }
            List<string> superEquipResPathList=new List<string>();

            shipSuperEquipCtrl.CollectAllSuperEquipDynamicResPath(equip, superEquipResPathList);

            SolarSystemTaskUpdatePipeLineCtx ctx = CreateCustomPipeCtx(superEquipResPathList);

            // Only the periodic-damage type plays anything: extra effect 1 toward the resolved
            // target, which may be null.
            ctx.m_updateViewAction = delegate()
            {
                switch (equip.GetFunctionType())
                {
                    case SuperEquipFunctionType.SuperEquipFunctionType_PeriodicDamageAndRecovrgyEnergy:
                        shipSuperEquipCtrl.PlaySuperEquipExtraEffect1(equip,targetShipCtrl);
                        break;
                    default:
                        break;
                }
            };
            
            StartUpdatePipeLine(ctx);

        }

        /// <summary>
        /// Finds the cue for a parameter key in the equipment's SoundEffect list and plays it on
        /// the ship. The cue loops only for the loop-audio key.
        /// </summary>
        private void PlaySound4FlagShip(SpaceShipController ctrl, string cueNameParamKey, ConfigDataShipSuperEquipInfo equip)
        {
            if (equip == null || ctrl == null)
                return;
            // cueName starts empty, so the emptiness check below also covers the case where no
            // entry matches.
            string cueName = string.Empty;
            bool loop = (cueNameParamKey == ParamKey_SuperEquipLoopAudio);
            // The first entry whose EffectName equals the key wins; later duplicates are never
            // read.
            foreach (var info in equip.SoundEffect)
            {
                if (info.EffectName == cueNameParamKey)
                {
                    cueName = info.CueName;
                    break;
                }
            }
            // No match, or a match with an empty cue name, logs an error and plays nothing.
            if (string.IsNullOrEmpty(cueName))
            {
                UnityEngine.Debug.LogError("SolarSystemTask_SyncEvent_SuperEquip::StopSound4FlagShip::cueName null, ParamKey = " + cueNameParamKey + ", SuperEquipConfId = " + equip.ID);
                return;
            }
            ctrl.PlaySound(cueName, PlaySoundOption.DodgeSameSound, loop);
        }

                
        /// <summary>
        /// Uses the same first-match lookup and error path as PlaySound4FlagShip, then stops the
        /// found cue on the ship.
        /// </summary>
        private void StopSound4FlagShip(SpaceShipController ctrl, string cueNameParamKey, ConfigDataShipSuperEquipInfo equip)
        {
            if (equip == null || ctrl == null)
                return;
            string cueName = string.Empty;
            bool loop = (cueNameParamKey == ParamKey_SuperEquipLoopAudio);
            foreach (var info in equip.SoundEffect)
            {
                if (info.EffectName == cueNameParamKey)
                {
                    cueName = info.CueName;
                    break;
                }
            }
            if (string.IsNullOrEmpty(cueName))
            {
                UnityEngine.Debug.LogError("SolarSystemTask_SyncEvent_SuperEquip::StopSound4FlagShip::cueName null, ParamKey = " + cueNameParamKey + ", SuperEquipConfId = " + equip.ID);
                return;
            }
            ctrl.StopSound(cueName);
        }
        
            #endregion

        /// <summary>
        /// Energy and cooldown notifications produce no visuals in this task.
        /// </summary>
        public void OnSuperGroupEnergyFull(ClientSpaceShip ship)
        {
        }

        public void OnSuperGroupEnergyChangeToEmpty(ClientSpaceShip ship)
        {
        }

        public void OnSuperEnergyModify(ClientSpaceShip ship, float modifyValue)
        {
        }

        public void OnResetWeaponEquipGroupCD(ClientSpaceShip ship)
        {
        }
    }
}
