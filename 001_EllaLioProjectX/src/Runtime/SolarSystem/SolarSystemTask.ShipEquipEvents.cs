/*
 * Turns interaction, hate-list, equipment, super-equipment and flagship-teleport events into
 * visual effects, animations, sounds, camera changes and sail-report records. Most effect handlers
 * follow one pattern: find the source ship's controller, resolve an optional target controller,
 * ask IsCreateSpaceEffect whether the effect should be made, gather the resource paths, then play
 * the effect in the pipeline context's m_updateViewAction once StartUpdatePipeLine runs it.
 * Interaction effects are stored in m_shipObjId2InteractionEffectDict by ship object id, so
 * OnInteractionStart and OnInteractionEnd must pair up for the same ship. The flagship-teleport
 * handlers lock camera scale and rotation and global UI input under FlagShipTeleportLockName on
 * charge start, and the fail handlers release them.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.Utils;
using Dest.Math;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public partial class SolarSystemTask : MapSceneTaskBase, IClientSpaceShipEventListener, IClientSpaceObjectEventListener
    {
        /// <summary>
        /// Starts a looping channel effect from the interacting ship to its target, but only when
        /// the target is an in-space ship whose interaction template names a LoopChannelEffect.
        /// Each early return leaves nothing in the effect dictionary, so OnInteractionEnd will
        /// later log that no effect was found.
        /// </summary>
        public void OnInteractionStart(ClientSpaceShip ship, uint targetObjId, uint durationTime)
        {
            {
                Debug.LogWarning("OnInteractionStart");
                // The interaction speech line is played only for the local player's own ship,
                // before any of the target checks.
                if (ship == m_selfShipClientObj)
                {
                    PlayLogicalSoundUtil.PlaySpeech(LogicalSoundResTableID.LogicalSoundResTableID_AudioVoice_InteractWithTarget, 1f);
                }
                // The target is looked up through the local ship's space context, so it must be
                // known there; a target that is not an ILBInSpaceShip ends the handler.
                var targetShip = PlayerContext.SelfShip.GetSpaceCtx().GetSpaceTargetById(targetObjId) as ILBInSpaceShip;
                if (targetShip == null)
                {
                    return;
                }

                var interactionTemplate = targetShip.GetLBInteraction().GetInteractionTemplate();
                if (interactionTemplate == null)
                {
                    return;
                }

                string effectPath = interactionTemplate.LoopChannelEffect;
                if (string.IsNullOrEmpty(effectPath))
                {
                    return;
                }

                // The controller lookups run one tick later inside ExecAfterTicks, and the lambda
                // captures ship, targetObjId and targetShip. If either controller is gone by then,
                // nothing is created.
                ExecAfterTicks(() =>
                {
                    var sourceShipCtrl = m_shipLayerCtrl.GetSpaceObjectById(ship.GetObjectId()) as SpaceShipController;
                    if (sourceShipCtrl == null)
                    {
                        return;
                    }
                    var destShipCtrl = m_shipLayerCtrl.GetSpaceObjectById(targetObjId) as SpaceShipController;
                    if (destShipCtrl == null)
                    {
                        return;
                    }
                    // The local ship's own interaction gets Special importance and every other
                    // ship gets Low, which IsCreateSpaceEffect uses to decide whether the effect
                    // is created.
                    var importantLevel = (sourceShipCtrl == m_selfShipCtrl) ? EffectImportantLevel.Special : EffectImportantLevel.Low;
                    if (!IsCreateSpaceEffect(sourceShipCtrl, destShipCtrl, importantLevel))
                    {
                        Debug.Log(string.Format("OnInteractionStart skip CreateSpaceEffect"));
                        return;
                    }

                    // Only the single art path for the loop channel effect is loaded before the
                    // effect is played.
                    var effectResList = new List<string> { CommonLogicUtil.GetShipEffectArtResFullPath(effectPath) };
                    var shipEffectCtrl = sourceShipCtrl.GetShipEffectCtrl();
                    var ctx = CreateCustomPipeCtx(effectResList);
                    
                    // The guard means a ship already holding an interaction effect is skipped,
                    // because Dictionary.Add would throw on a duplicate key.
                    ctx.m_updateViewAction = () =>
                    {
                        Debug.LogWarning("OnInteractionStart.UpdateViewAction");
                        if (m_shipObjId2InteractionEffectDict.ContainsKey(ship.GetObjectId()))
                        {
                            return;
                        }
                        Debug.Log(string.Format("OnInteractionStart.UpdateViewAction InteractionTime: {0}(ms)", targetShip.GetLBInteraction().GetInteractionTime()));
                        // The interaction time is in milliseconds and is passed as seconds, so
                        // 2500 ms gives a 2.5 s loop.
                        var effectBase = shipEffectCtrl.PlayCommonLoopChannelEffect(effectPath, destShipCtrl, targetShip.GetLBInteraction().GetInteractionTime() / 1000f);
                        m_shipObjId2InteractionEffectDict.Add(ship.GetObjectId(), effectBase);
                    };
                    StartUpdatePipeLine(ctx);
                }, 1);

            }
        }
        /// <summary>
        /// Ends a ship's interaction effect. The dictionary entry is removed whatever the stop
        /// reason, so a later start for the same ship can add a new one.
        /// </summary>
        public void OnInteractionEnd(ClientSpaceShip ship, uint targetNpcObjId, int stopReason)
        {
            var sourceShipCtrl = m_shipLayerCtrl.GetSpaceObjectById(ship.GetObjectId()) as SpaceShipController;
            if (sourceShipCtrl == null)
            {
                Debug.LogWarning(string.Format("SolarSystemTask::OnInteractionEnd.sourceShipCtrl == null, objId: {0}", ship.GetObjectId()));
                return;
            }

            SpaceShipEffectBase effectBase;
            if (!m_shipObjId2InteractionEffectDict.TryGetValue(ship.GetObjectId(), out effectBase))
            {
                Debug.LogWarning(string.Format("SolarSystemTask::OnInteractionEnd EffectCtrl Not find, objId: {0}", ship.GetObjectId()));
                return;
            }
            m_shipObjId2InteractionEffectDict.Remove(ship.GetObjectId());
            // With a stop reason of 0 the entry is already removed but StopCommonLoopEffect is not
            // called, so the effect is left to end on its own duration.
            if (stopReason == 0)
            {
                return;
            }
            var shipEffectCtrl = sourceShipCtrl.GetShipEffectCtrl();
            shipEffectCtrl.StopCommonLoopEffect(effectBase);
        }

        /// <summary>
        /// Records the start of a PvP fight in the sail report the first time a player ship joins
        /// the local ship's hate list. Events for other ships are ignored.
        /// </summary>
        public void OnTargetAdd2HateList(ClientSpaceShip ship, ILBSpaceTarget target)
        {
            if (ship.ObjId != m_selfShipClientObj.ObjId)
            {
                return;
            }

            LogicBlockSailReportClient sailReportClient = PlayerContext.GetLBSailReport();
            // m_isMeetTheFirstPvpTargetInFight makes the fight count and report event happen once.
            // While it is true, later player targets record nothing.
            if (target.IsPlayerShip() && !m_isMeetTheFirstPvpTargetInFight)
            {
                sailReportClient.AddTotalEnterFightCount();
                sailReportClient.StartRecordSailReportEvent(m_GDBSolarSystemInfo.Id, SailReportEventType.SailReportEventType_PvpFight,
                    string.Empty);
                m_isMeetTheFirstPvpTargetInFight = true;
            }
        }

        public void OnBlinkInterrupted(ClientSpaceShip ship, int reason)
        {
        }

        /// <summary>
        /// Returns true until the user-guide step group FirstMeetSpaceGateUserGuideGroupId is
        /// marked completed.
        /// </summary>
        protected bool IsNeedPlayFirstMeetStarGateCutScene()
        {
            if (((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBUserGuide().IsStepGroupAlreadyCompleted(FirstMeetSpaceGateUserGuideGroupId))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Plays the first-star-gate cut scene behind a screen fade, but only when the local ship
        /// is near a star gate. If no gate is near or the player context is not a
        /// ProjectXPlayerContext, it returns without calling onEnd.
        /// </summary>
        protected void PlayFirstMeetStarGateCutScene(Action onEnd)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            bool isMeetStarGate = false;
            if (playerCtx != null)
            {
                var starGateList = playerCtx.CurrClientSolarSystem.GetStarGateList();
                // Every gate in the current solar system is checked. The loop does not stop at the
                // first match, and one gate in range is enough.
                foreach (var starGate in starGateList)
                {
                    double distance = Vector3D.Distance(new Vector3D(starGate.LocationX, starGate.LocationY, starGate.LocationZ), playerCtx.SelfShip.Location);
                    // A gate counts as met when its distance from the local ship is under 100000
                    // in the same units as Vector3D location.
                    if (distance < 100000d)
                    {
                        isMeetStarGate = true;
                    }
                }
            }

            if (!isMeetStarGate)
            {
                return;
            }

            // The guide step is skipped before the fade starts, so it is marked done even while
            // the cut scene is still playing.
            UserGuideUITask.SkipStep(FirstMeetSpaceGateUserGuideStepId, true);
            ScreenFadeInOutUITask.StartFadeOut(
                false,
                () =>
                {
                    // Auto-hide is paused under the "CutScene" key for as long as the animation
                    // plays and resumed with the same key in the end callback, before onEnd runs.
                    PauseAutoHide("CutScene");
                    CutScenePlayerUITask.StartPlayCutSceneAnimation(GetMeetFirstSpaceGateCutSceneAssetPath(), () =>
                    {
                        ResumeAutoHide("CutScene");
                        if (onEnd != null)
                        {
                            onEnd();
                        }
                    });
                },
                true,
                false);
        }

        /// <summary>
        /// Picks the cut-scene prefab from the player's home grand faction, with one prefab for
        /// each of the four listed factions.
        /// </summary>
        protected string GetMeetFirstSpaceGateCutSceneAssetPath()
        {
            switch (PlayerContext.GetLBCharacter().GetMotherLand())
            {
                case GrandFaction.GrandFaction_NEF:
                    {
                        return "Assets/GameProject/RuntimeAssets/CutScenes_ABS/Other/Cutscene_N_Stargate_001.prefab";
                    }
                case GrandFaction.GrandFaction_RS:
                    {
                        return "Assets/GameProject/RuntimeAssets/CutScenes_ABS/Other/Cutscene_R_Stargate_001.prefab";
                    }
                case GrandFaction.GrandFaction_OE:
                    {
                        return "Assets/GameProject/RuntimeAssets/CutScenes_ABS/Other/Cutscene_O_Stargate_001.prefab";
                    }
                case GrandFaction.GrandFaction_ECD:
                    {
                        return "Assets/GameProject/RuntimeAssets/CutScenes_ABS/Other/Cutscene_U_Stargate_001.prefab";
                    }
                // Any other faction gets the same prefab as GrandFaction_NEF.
                default:
                    return "Assets/GameProject/RuntimeAssets/CutScenes_ABS/Other/Cutscene_N_Stargate_001.prefab";
            }
        }

        /// <summary>
        /// Gives a shake chance from 0 to 1 for a hit on the local ship.
        /// </summary>
        private float GetCameraShakeProbabilityWithDamage(float dmg)
        {
            var shipArmor = m_selfShipClientObj.GetLBBasicCtx().GetArmorMax();
            var shipShield = m_selfShipClientObj.GetLBBasicCtx().GetShieldMax();
            var ship = shipArmor + shipShield;
            // The ratio uses maximum armor and shield, not current values, so a given hit gives
            // the same chance however damaged the ship already is.
            var damageRatio = dmg / ship;

            var probabilityConst = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_DamageThreshholdForCameraShake).Value;
            // The configured constant is read as a percent to get the
            // threshold ratio. At or above the threshold, shake is certain. Below it, the chance
            // is linear, so a ratio of 0.1 against a threshold of 0.2 gives 0.5. If armor plus
            // shield is zero, the ratio becomes infinite and the result is 1.
            var damageConst = probabilityConst / 100f;

            if (damageRatio >= damageConst)
            {
                return 1;
            }
            return damageRatio / damageConst;
        }
        
        public void OnEquipLaunch(ClientSpaceShip ship, LBEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
        }

        /// <summary>
        /// Plays the equipment's ChargeEffect while it charges. If the config has no charge effect
        /// or the source ship has no controller, nothing happens.
        /// </summary>
        public void OnEquipCharge(ClientSpaceShip ship, LBEquipGroupBase equip, StructProcessEquipLaunchBase process)
        {
            {
                string effectConfName = equip.GetConfInfo().ChargeEffect;
                if (string.IsNullOrEmpty(effectConfName))
                {
                    return;
                }
                var sourceShipCtrl = m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId) as SpaceShipController;
                if (sourceShipCtrl == null)
                {
                    return;
                }
                SpaceShipController targetShipCtrl = null;
                // Here the process gives the destination as an object id, and 0 means there is no
                // target, so targetShipCtrl stays null and the effect is played with no target.
                if (process.GetDestTarget() != 0)
                {
                    targetShipCtrl = m_shipLayerCtrl.GetSpaceObjectById(process.GetDestTarget()) as SpaceShipController;
                }

                // Charge effects use Normal importance for every ship, including the local one.
                if (!IsCreateSpaceEffect(sourceShipCtrl, targetShipCtrl, EffectImportantLevel.Normal))
                {
                    return;
                }
                var shipEffectCtrl = sourceShipCtrl.GetShipEffectCtrl();
                var resList = new List<string>();
                shipEffectCtrl.CollectAllDynamicResPathByEffectName(effectConfName, resList);
                // Every dynamic resource the named effect needs is collected first, so the
                // pipeline can load them before m_updateViewAction plays the effect.
                var ctx = CreateCustomPipeCtx(resList);
                ctx.m_updateViewAction = () =>
                {
                    // The dynamic resources are unlocked when the view action runs, just before
                    // the effect is played.
                    UnlockDynamicResList(ctx);
                    ShipNamedEffectType shipNamedEffectType;
                    if (shipEffectCtrl.TryGetShipNameEffectType(effectConfName, out shipNamedEffectType))
                    {
                        shipEffectCtrl.PlayNamedEffect(shipNamedEffectType, targetShipCtrl);
                    }
                    else
                    {
                        // Effects that do not map to a ShipNamedEffectType are played as a common
                        // loop for the charge time, converted from milliseconds to seconds: 1500
                        // ms gives 1.5 s.
                        shipEffectCtrl.PlayCommonLoopEffect(effectConfName, targetShipCtrl, process.GetChargeTime() / 1000f);
                    }
                };
                StartUpdatePipeLine(ctx);
            }
        }

        /// <summary>
        /// Plays the equipment's LaunchEffect when it fires, using the same lookup, importance
        /// check and resource loading as OnEquipCharge, but with a one-shot effect.
        /// </summary>
        public void OnEquipFire(ClientSpaceShip ship, LBEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
            {
                string effectConfName = equip.GetConfInfo().LaunchEffect;
                if (string.IsNullOrEmpty(effectConfName))
                {
                    return;
                }
                var sourceShipCtrl = m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId) as SpaceShipController;
                if (sourceShipCtrl == null)
                {
                    return;
                }
                SpaceShipController targetShipCtrl = null;
                // In this process type the destination is an object rather than an id, so null
                // means there is no target.
                if (process.GetDestTarget() != null)
                {
                    targetShipCtrl = m_shipLayerCtrl.GetSpaceObjectById(process.GetDestTarget().GetObjectId()) as SpaceShipController;
                }

                if (!IsCreateSpaceEffect(sourceShipCtrl, targetShipCtrl, EffectImportantLevel.Normal))
                {
                    return;
                }
                var shipEffectCtrl = sourceShipCtrl.GetShipEffectCtrl();
                if (shipEffectCtrl == null)
                {
                    return;
                }
                var resList = new List<string>();
                shipEffectCtrl.CollectAllDynamicResPathByEffectName(effectConfName, resList);
                var ctx = CreateCustomPipeCtx(resList);
                ctx.m_updateViewAction = () =>
                {
                    DynamicResCacheItem cacheItem;
                    // If the first collected resource is already cached and is a global effect
                    // object, the effect is created as a space-wide effect for the ship instead of
                    // on the ship's effect controller. A miss in the cache falls through to the
                    // ship-local path.
                    if (resList.Count > 0 && m_dynamicResCacheDict.TryGetValue(resList[0], out cacheItem) && cacheItem != null && cacheItem.m_res != null && IsGlobalEffectObject((GameObject)cacheItem.m_res))
                    {
                        CreateSpaceGlobalEffectForSpaceShip(ship, CommonLogicUtil.GetShipEffectArtResFullPath(effectConfName));
                    }
                    else
                    {
                        ShipNamedEffectType shipNamedEffectType;
                        if (shipEffectCtrl.TryGetShipNameEffectType(effectConfName, out shipNamedEffectType))
                        {
                            shipEffectCtrl.PlayNamedEffect(shipNamedEffectType, targetShipCtrl);
                        }
                        else
                        {
                            // Unnamed launch effects play once, unlike the looped charge effects.
                            shipEffectCtrl.PlayCommonOnceEffect(effectConfName, targetShipCtrl);
                        }
                    }
                };
                StartUpdatePipeLine(ctx);
            }
        }

        /// <summary>
        /// Handles cancelled launches for two equipment types only. A blink executor stops its
        /// charge-start named effect, choosing the guild variant on guild flagships, and
        /// invisibility equipment plays the charging-interrupt effect. All other types do nothing.
        /// </summary>
        public void OnEquipLaunchCancel(ClientSpaceShip ship, LBEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
            var selfShipCtrl = m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId) as SpaceShipController;
            if (selfShipCtrl == null)
            {
                return;
            }
            var shipEffectCtrl = selfShipCtrl.GetShipEffectCtrl();
            EquipType t = equip.GetEquipType();
            if (t == EquipType.EquipType_BlinkExecutor)
            {
                shipEffectCtrl.StopNamedEffect(ship.IsGuildFlagShip()
                    ? ShipNamedEffectType.ShipNamedEffectType_BlinkChargeStartGuild
                    : ShipNamedEffectType.ShipNamedEffectType_BlinkChargeStart);
            }
            else if (t == EquipType.EquipType_Invisibility)
            {
                shipEffectCtrl.PlayNamedEffect(ShipNamedEffectType.ShipNamedEffectType_ShipInvisibleCharingInterrupt, null);
            }
        }

        /// <summary>
        /// When a blink executor's launch ends, the charge-end named effect is played, using the
        /// guild variant on guild flagships. All other equipment types do nothing here.
        /// </summary>
        public void OnEquipLaunchEnd(ClientSpaceShip ship, LBEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
            var selfShipCtrl = m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId) as SpaceShipController;
            if (selfShipCtrl == null)
            {
                return;
            }
            var shipEffectCtrl = selfShipCtrl.GetShipEffectCtrl();
            EquipType t = equip.GetEquipType();
            if (t == EquipType.EquipType_BlinkExecutor)
            {
                var startValue = ship.IsGuildFlagShip() ? ShipNamedEffectType.ShipNamedEffectType_BlinkChargeEndGuild : ShipNamedEffectType.ShipNamedEffectType_BlinkChargeEnd;
                ShipNamedEffectType shipOnceType = startValue;
                shipEffectCtrl.PlayNamedEffect(shipOnceType, null);
            }
        }

        /// <summary>
        /// The effect event plays the blink-charging named effect for blink executors only, and
        /// effectName is not used.
        /// </summary>
        public void OnEquipEffect(ClientSpaceShip ship, LBEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process, string effectName)
        {
            var selfShipCtrl = m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId) as SpaceShipController;
            if (selfShipCtrl == null)
            {
                return;
            }
            var shipEffectCtrl = selfShipCtrl.GetShipEffectCtrl();
            EquipType t = equip.GetEquipType();
            if (t == EquipType.EquipType_BlinkExecutor)
            {
                var startValue = ship.IsGuildFlagShip() ? ShipNamedEffectType.ShipNamedEffectType_BlinkCharging_Guild : ShipNamedEffectType.ShipNamedEffectType_BlinkCharging;
                ShipNamedEffectType shipOnceType = startValue;
                shipEffectCtrl.PlayNamedEffect(shipOnceType, null);
            }
        }

        /// <summary>
        /// Starts the teleport charge only for the local flagship: it hides the tactical view line,
        /// clears the camera's manual-operation cooldown, locks scale and rotation, and moves the
        /// camera to the jump view over 1.5.
        /// </summary>
        public void OnFlagShipTeleportStartCharging(ILBInSpaceFlagShip ship)
        {
            if (ship.GetObjectId() == m_selfShipClientObj.GetObjectId())
            {
                ShowTacticalViewLine(false, false, 0f, 0f);
                m_shipLayerCtrl.m_cameraInputCtrl.ClearCameraManualOperationCD();
                m_shipLayerCtrl.m_cameraInputCtrl.LockScale = true;
                m_shipLayerCtrl.m_cameraInputCtrl.LockRotation = true;
                // The watch state is reset to Normal so the jump view starts from the default
                // watch mode.
                m_currWatchState = SolarSystemShipCameraWatchState.Normal;
                m_shipLayerCtrl.m_shipCameraOperationCtrl.SetCameraToJumpView(m_selfShipCtrl, 1.5f);
                // Global UI input is turned off under FlagShipTeleportLockName. The two fail
                // handlers below turn it back on under the same name.
                UIManager.Instance.GlobalUIInputEnable(FlagShipTeleportLockName, false);
                m_selfShipCtrl.StartPlayShipAnimation(FlagShipJumpingChargingStart, true, true);
                PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_FlagShipTeleportStartCharging, null, 1f);
            }
        }

        public void OnFlagShipTeleportChargingFinish(ILBInSpaceFlagShip ship)
        {
        }

        /// <summary>
        /// Undoes the charge-start setup for the local flagship when charging fails: it plays the
        /// fail animation, restores the camera, re-enables UI input and swaps the charging sound
        /// for the fail sound.
        /// </summary>
        public void OnFlagShipTeleportChargingFail(ILBInSpaceFlagShip ship)
        {
            if (ship.GetObjectId() == m_selfShipClientObj.GetObjectId())
            {
                m_selfShipCtrl.StartPlayShipAnimation(FlagShipJumpingChargingFailEnd, true, true);
                
                // While a scene animation controls the camera, the camera locks are left on and
                // the camera is not sent back to the self view.
                if (m_shipLayerCtrl.m_shipCameraOperationCtrl.CurrCameraState != SolarSystemCameraOperationController.SolarSystemCameraState.SceneAnimation)
                {
                    m_shipLayerCtrl.m_cameraInputCtrl.LockScale = false;
                    m_shipLayerCtrl.m_cameraInputCtrl.LockRotation = false;
                    m_shipLayerCtrl.m_shipCameraOperationCtrl.SetCameraWatchSelf(m_selfShipCtrl, false, false, EnterSolarSystemType.FromSpace, false, null);
                }
                // UI input is re-enabled whatever the camera state, so the lock taken at charge
                // start is always released on failure.
                UIManager.Instance.GlobalUIInputEnable(FlagShipTeleportLockName, true);
                PlayLogicalSoundUtil.StopSound(LogicalSoundResTableID.LogicalSoundResTableID_FlagShipTeleportStartCharging);
                PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_FlagShipTeleportChargingFail, null, 1f);
            }
        }

        /// <summary>
        /// Handles a failure during teleport processing exactly as OnFlagShipTeleportChargingFail
        /// handles a charging failure, with the same animation, camera, input and sound steps.
        /// </summary>
        public void OnFlagShipTeleportProcessingFail(ILBInSpaceFlagShip ship)
        {
            if (ship.GetObjectId() == m_selfShipClientObj.GetObjectId())
            {
                m_selfShipCtrl.StartPlayShipAnimation(FlagShipJumpingChargingFailEnd, true, true);
                
                if (m_shipLayerCtrl.m_shipCameraOperationCtrl.CurrCameraState != SolarSystemCameraOperationController.SolarSystemCameraState.SceneAnimation)
                {
                    m_shipLayerCtrl.m_cameraInputCtrl.LockScale = false;
                    m_shipLayerCtrl.m_cameraInputCtrl.LockRotation = false;
                    m_shipLayerCtrl.m_shipCameraOperationCtrl.SetCameraWatchSelf(m_selfShipCtrl, false, false, EnterSolarSystemType.FromSpace, false, null);
                }
                UIManager.Instance.GlobalUIInputEnable(FlagShipTeleportLockName, true);
                PlayLogicalSoundUtil.StopSound(LogicalSoundResTableID.LogicalSoundResTableID_FlagShipTeleportStartCharging);
                PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_FlagShipTeleportChargingFail, null, 1f);
            }
        }

        /// <summary>
        /// Starts a flagship's super-equipment loop animation once its animator is initialized,
        /// retrying every 5 ticks while m_restAutoTryStartFlagShipLoopAnimCount is above zero. For
        /// example, a count of 3 allows three retries over about 15 ticks and then stops quietly.
        /// </summary>
        private void TryStartFlagShipLoopAnim(uint objId)
        {
            var shipCtrl = m_shipLayerCtrl.GetSpaceObjectById(objId) as SpaceShipController;
            if (shipCtrl == null)
            {
                Debug.LogError(string.Format("SolarSystemTask::TryStartFlagShipAnim objId shipCtrl: {0} not find", objId));
                // A missing controller or animator ends the retries by setting the counter to
                // zero, so no scheduled call keeps polling.
                m_restAutoTryStartFlagShipLoopAnimCount = 0;
                return;
            }

            if (shipCtrl.LODDispatch == null || shipCtrl.LODDispatch.CurrLODController == null || shipCtrl.LODDispatch.CurrLODController.m_shipAnimator == null)
            {
                Debug.LogError(string.Format("SolarSystemTask::TryStartFlagShipAnim LODDispatch || CurrLODController || m_shipAnimator null"));
                m_restAutoTryStartFlagShipLoopAnimCount = 0;
                return;
            }

            var shipAnimator = shipCtrl.LODDispatch.CurrLODController.m_shipAnimator;
            if (!shipAnimator.isInitialized)
            {
                if (m_restAutoTryStartFlagShipLoopAnimCount > 0)
                {
                    // The counter is decremented when the retry is scheduled, not when it runs.
                    ExecAfterTicks(() =>
                        {
                            TryStartFlagShipLoopAnim(objId);
                        }
                        , 5);
                    --m_restAutoTryStartFlagShipLoopAnimCount;
                }
            }
            else
            {
                // Once the animator is ready, the loop animation starts even if the ship cannot be
                // found in the space context afterwards. In that case the audio swap below is
                // skipped.
                shipCtrl.StartPlayShipAnimation(SuperEquipLoopAnimTriggerName, true, true);
                var target = m_selfShipClientObj.GetSpaceCtx().GetSpaceTargetById(objId) as ClientSpaceShip;
                if (target == null)
                {
                    return;
                }
                var group = target.GetLBInSpaceWeaponEquip().GetSuperEquipGroup();
                if (group != null)
                {
                    // The charging audio started in OnSuperEquipCharge is stopped before the loop
                    // audio starts, so the two do not overlap.
                    StopSound4FlagShip(shipCtrl, ParamKey_SuperEquipChargingAudio, group.GetConfInfo());
                    PlaySound4FlagShip(shipCtrl, ParamKey_SuperEquipLoopAudio, group.GetConfInfo());
                }
                // A successful start sets the counter to zero so no further retries run.
                m_restAutoTryStartFlagShipLoopAnimCount = 0;
            }
        }

        public void OnSuperEquipLaunch(ClientSpaceShip ship, LBSuperEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
        }

        /// <summary>
        /// Starts super-equipment charging visuals. Null ship or equipment, or a missing source
        /// controller, returns with nothing played.
        /// </summary>
        public void OnSuperEquipCharge(ClientSpaceShip ship, LBSuperEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process)
        {
            {
                if (ship == null || equip == null)
                {
                    return;
                }
                var sourceShipCtrl = m_shipLayerCtrl.GetSpaceObjectById(ship.ObjId) as SpaceShipController;
                if (sourceShipCtrl == null)
                {
                    return;
                }
                // Guild flagships start the charging animation and audio before the effect
                // importance check, so they play even when the charge effect itself is skipped.
                if (ship.IsGuildFlagShip())
                {
                    sourceShipCtrl.StartPlayShipAnimation(SuperEquipChargingAnimTriggerName, true, true);
                    PlaySound4FlagShip(sourceShipCtrl, ParamKey_SuperEquipChargingAudio, equip.GetConfInfo());
                }

                SpaceShipController targetShipCtrl = null;
                if (process.GetDestTarget() != null)
                {
                    targetShipCtrl = m_shipLayerCtrl.GetSpaceObjectById(process.GetDestTarget().GetObjectId()) as SpaceShipController;
                }
                if (!IsCreateSpaceEffect(sourceShipCtrl, targetShipCtrl, EffectImportantLevel.Normal))
                {
                    return;
                }
                var shipSuperEquipCtrl = sourceShipCtrl.GetShipSuperEquipCtrl();
                if (shipSuperEquipCtrl == null)
                {
                    return;
                }
                var resList = new List<string>();
                shipSuperEquipCtrl.CollectAllSuperEquipDynamicResPath(equip, resList);
                // The super-equipment resources are loaded through the pipeline like other
                // effects, and they are unlocked in the view action before the charge effect
                // plays.
                var ctx = CreateCustomPipeCtx(resList);
                ctx.m_updateViewAction = () =>
                {
                    UnlockDynamicResList(ctx);
                    // The charge time is divided by 1000 to give the effect its duration in
                    // seconds.
                    shipSuperEquipCtrl.PlaySuperEquipChargeEffect(equip, targetShipCtrl, equip.GetChargeTime() / 1000);
                };
                StartUpdatePipeLine(ctx);
            }
        }
    }
}
