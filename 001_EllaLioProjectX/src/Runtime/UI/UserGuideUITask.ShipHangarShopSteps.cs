/*
 * Maps guide step names to hooks that drive the station's ship hangar, weapon equip, ship assign,
 * ship template and NPC shop guide steps, and defines the custom hooks. An entry may carry a
 * pre-check that returns a result type (execute, skip the group, or cannot execute), a setup hook
 * that picks the screen area the player may touch, and an end handler that performs the guided
 * click on the live UI task and reports the outcome through CheckUserGuideStepEndResult. Most
 * custom setup hooks turn on global UI input, clear isPassEventOnStepEnd and aim the area at a
 * rect resolved under the task's layer camera, falling back to the whole screen or to
 * DefaultPrepare4StepExec when that rect can't be found. One step hands off to a different task:
 * the hangar's empty-slot click reports against the assign task that the next step works on.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.Utils;
using SLua;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class UserGuideUITask : UserGuideUITaskBase
    {
        /// <summary>
        /// Keyed by the step name strings used in the Init methods; because entries are set through
        /// the indexer, a repeated name replaces the earlier entry instead of throwing.
        /// </summary>
        protected Dictionary <string, UserGuideStepFuncInfo > m_userGuideStepFuncDict = new Dictionary<string, UserGuideStepFuncInfo>();

        /// <summary>
        /// Presses the tactical view button on the solar system screen and reports success at once,
        /// since this click gives no callback. The direct cast throws if the target task is not a
        /// SolarSystemUITask.
        /// </summary>
        protected void OnUserGuideStepEnd_DrivingLicense_Destoyer_LV3_Step1(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            SolarSystemUITask solarSystemUITask = (SolarSystemUITask)targetTask;
            solarSystemUITask.ClickFunButtonTacticalViewButton();
            CheckUserGuideStepEndResult(true, targetTask, stepConfigInfo);
        }

        protected void OnUserGuideStepEnd_DrivingLicense_BattleCruiser_LV2_Step1(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            SolarSystemUITask solarSystemUITask = (SolarSystemUITask)targetTask;
            // The step ends only when the tab switch calls back, and its result is passed on, so a
            // failed switch is reported as a failure rather than as success.
            solarSystemUITask.SetCurrTargetListTableState(SolarSystemUITask.TargetListTableState.Friendly, delegate(bool res)
            {
                CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo); ;
            });
        }

        /// <summary>
        /// Several names share generic hooks: Station_ShipHangar_Step2, Station_EquipWeapon_Step1
        /// and Station_ShipAssign_C2_Step2 all just clear passed events and click the hangar
        /// button.
        /// </summary>
        protected void InitUserGuideStepFuncDict4ShipHangar()
        {
            // Group openers (this one and Station_ShipAssign_C2_Step1) also reset the station UI
            // to its normal state first, so the function menu button is there to click.
            m_userGuideStepFuncDict["Station_ShipHangar_Step1"] = new UserGuideStepFuncInfo()
            {
                Prepare4Step = Prepare4Step_ResetToStationUINormalState,
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickStationFunMenuButton,
            };

            m_userGuideStepFuncDict["Station_ShipHangar_Step2"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickShipHangarButton,
            };

            m_userGuideStepFuncDict["Station_EquipWeapon_Step1"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickShipHangarButton,
            };

            m_userGuideStepFuncDict["Station_EquipWeapon_Step2"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_Station_EquipWeapon_Step2,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickHighSlotButton,
            };

            m_userGuideStepFuncDict["Station_EquipWeapon_Step3"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickShipWeaponEquipReplaceButton,
            };

            m_userGuideStepFuncDict["Station_EquipWeapon_Step4"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_Station_EquipWeapon_Step4,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_EquipWeapon_Step4,
            };

            m_userGuideStepFuncDict["Station_EquipWeapon_Step5"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickWeaponEquipSetConfirmButton,
            };

            m_userGuideStepFuncDict["Station_ShipAssign_C2_Step1"] = new UserGuideStepFuncInfo()
            {
                Prepare4Step = Prepare4Step_ResetToStationUINormalState,
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickStationFunMenuButton,
            };

            m_userGuideStepFuncDict["Station_ShipAssign_C2_Step2"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickShipHangarButton,
            };

            // The one hangar step with its own pre-check, setup and end handler; its end reports
            // against the assign task that Step4 then targets.
            m_userGuideStepFuncDict["Station_ShipAssign_C2_Step3"] = new UserGuideStepFuncInfo()
            {
                Prepare4Step = Prepare4Step_Station_ShipAssign_C2_Step3,
                Prepare4StepExec = Prepare4StepExec_Station_ShipAssign_C2_Step3,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_ShipAssign_C2_Step3
            };

            m_userGuideStepFuncDict["Station_ShipAssign_C2_Step4"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_Station_ShipAssign_C2_Step4,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_ShipAssign_C2_Step4
            };

            m_userGuideStepFuncDict["Station_ShipAssign_C2_Step5"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickShipAssignConfirmButton,
            };

            m_userGuideStepFuncDict["Station_ShipTemplate_Step1"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickShipTemplateButton,
            };
            m_userGuideStepFuncDict["Station_ShipTemplate_Step2"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickShipTemplateConfirmButton,
            };

            m_userGuideStepFuncDict["Station_ShipTemplate_Step3"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickShipTemplateCloseButton,
            };
        }

        /// <summary>
        /// With no empty ship slot there is nothing to assign into, so SkipGroup is returned; for
        /// example, a hangar with every slot filled skips the rest of the C2 assign group. The `as`
        /// result is used without a null check, so the target must be a ShipHangarUITask.
        /// </summary>
        protected UserGuidePrepare4StepResultType Prepare4Step_Station_ShipAssign_C2_Step3(UITaskBase targetTask, int stepId)
        {
            ShipHangarUITask shipHangarUITask = targetTask as ShipHangarUITask;
            if (!shipHangarUITask.HasEmptyShipSlot())
            {
                return UserGuidePrepare4StepResultType.SkipGroup;
            }

            return UserGuidePrepare4StepResultType.Execute;
        }

        /// <summary>
        /// Highlights the first empty hangar space. Input is enabled and passed events are cleared,
        /// so the player's tap is not forwarded and the end handler performs the slot click itself.
        /// If the task is not a hangar, or the camera or space can't be found, the default setup
        /// runs instead.
        /// </summary>
        protected void Prepare4StepExec_Station_ShipAssign_C2_Step3(UITaskBase targetTask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            ShipHangarUITask shipHangarUITask = targetTask as ShipHangarUITask;
            if (shipHangarUITask != null)
            {
                EnableGlobalUIInputByUserGuide(true);
                stepInfo.isPassEventOnStepEnd = false;

                var layerCamera = shipHangarUITask.GetLayerCamera();
                var target = shipHangarUITask.GetFirstEmptyHangarSpace();
                if (layerCamera != null && target != null)
                {
                    stepInfo.SetOperationAreaInfo(layerCamera, target);
                    return;
                }
            }

            DefaultPrepare4StepExec(targetTask, stepConfigInfo, stepInfo);
        }

        protected void OnUserGuideStepEnd_Station_ShipAssign_C2_Step3(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            ShipHangarUITask shipHangarUITask = targetTask as ShipHangarUITask;
            shipHangarUITask.ClickFirstEmptyShipSlot(delegate (bool res)
            {
                // The slot click opens the assign screen, so the task is looked up by name and the
                // result is checked against it rather than the hangar, which makes it the target
                // for the next step.
                UITaskBase shipHangarAssignUITask = UIManager.Instance.FindUITaskWithName("ShipHangarAssignUITask", true);
                CheckUserGuideStepEndResult(res, shipHangarAssignUITask, stepConfigInfo);
            });
        }

        /// <summary>
        /// Same pattern as Step3, aimed at the first ship item on the assign screen; it is static
        /// because it uses no instance state.
        /// </summary>
        protected static void Prepare4StepExec_Station_ShipAssign_C2_Step4(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            ShipHangarAssignUITask shipHangarAssignUITask = targetUITask as ShipHangarAssignUITask;
            if (shipHangarAssignUITask != null)
            {
                EnableGlobalUIInputByUserGuide(true);
                stepInfo.isPassEventOnStepEnd = false;

                var layerCamera = shipHangarAssignUITask.GetLayerCamera();
                var target = shipHangarAssignUITask.GetFirstShipItemRect();
                if (layerCamera != null && target != null)
                {
                    stepInfo.SetOperationAreaInfo(layerCamera, target);
                    return;
                }
            }

            DefaultPrepare4StepExec(targetUITask, stepConfigInfo, stepInfo);
        }

        /// <summary>
        /// Clicks the first item in the assign list and reports the callback's result against the
        /// same task.
        /// </summary>
        protected void OnUserGuideStepEnd_Station_ShipAssign_C2_Step4(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            ShipHangarAssignUITask shipHangarAssignUITask = targetTask as ShipHangarAssignUITask;
            shipHangarAssignUITask.ClickFirstItem(delegate (bool res)
            {
                CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo);
            });
        }

        /// <summary>
        /// Unlike the ship-assign setups, input is enabled and passed events cleared before the
        /// type check, so both stay set even when the area falls back to the whole screen.
        /// </summary>
        protected static void Prepare4StepExec_Station_EquipWeapon_Step2(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);
            stepInfo.isPassEventOnStepEnd = false;

            ShipHangarUITask shipHangarUITask = targetUITask as ShipHangarUITask;
            if (shipHangarUITask != null)
            {
                var layerCamera = shipHangarUITask.GetLayerCamera();
                var target = shipHangarUITask.GetFirstHighSlotWeaponRect();
                if (layerCamera != null && target != null)
                {
                    stepInfo.SetOperationAreaInfo(layerCamera, target);
                    return;
                }
            }

            // When the hangar or its first high slot rect can't be resolved, the click area
            // becomes the whole screen (origin zero, size of the game screen) so the guide
            // never blocks the player. Unlike the ship-assign steps, this does not fall back to
            // DefaultPrepare4StepExec.
            stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(Screen.width, Screen.height));
        }

        /// <summary>
        /// Highlights the store weapon item whose config id GetItemConfigIdForStep8004 picks for
        /// the player's faction, so the highlighted area matches the item the end handler clicks.
        /// </summary>
        protected void Prepare4StepExec_Station_EquipWeapon_Step4(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);
            stepInfo.isPassEventOnStepEnd = false;

            WeaponEquipSetUITask weaponEquipSetUITask = targetUITask as WeaponEquipSetUITask;
            if (weaponEquipSetUITask != null)
            {
                var layerCamera = weaponEquipSetUITask.GetLayerCamera();
                int itemTID = GetItemConfigIdForStep8004();
                var target = weaponEquipSetUITask.GetStoreItemRectByConfig(StoreItemType.StoreItemType_Weapon, itemTID);
                if (layerCamera != null && target != null)
                {
                    stepInfo.SetOperationAreaInfo(layerCamera, target);
                    return;
                }
            }

            // Whole-screen area when the equip task, camera or item rect can't be found, as in
            // Step2.
            stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(Screen.width, Screen.height));
        }

        /// <summary>
        /// Recomputes the same faction-based id as the setup hook and clicks that weapon item; the
        /// step's result comes from the click callback.
        /// </summary>
        protected void OnUserGuideStepEnd_Station_EquipWeapon_Step4(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            WeaponEquipSetUITask weaponEquipSetUITask = targetTask as WeaponEquipSetUITask;
            var targetItemId = GetItemConfigIdForStep8004();
            weaponEquipSetUITask.ClickItemByConfig(StoreItemType.StoreItemType_Weapon, targetItemId, delegate(bool res)
            {
                 CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo);
            });
        }

        /// <summary>
        /// Maps the player character's motherland faction to a weapon config id. RS and USG return
        /// the same id, and any faction not listed gets the same id as NEF. The player context is
        /// cast with `as` and used directly, so a ProjectXPlayerContext must be in place.
        /// </summary>
        protected int GetItemConfigIdForStep8004()
        {
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            switch (pc.GetLBCharacter().GetMotherLand())
            {
                case GrandFaction.GrandFaction_NEF:
                    return 211121;
                case GrandFaction.GrandFaction_ECD:
                    return 411121;
                case GrandFaction.GrandFaction_OE:
                    return 311121;
                case GrandFaction.GrandFaction_RS:
                    return 111121;
                case GrandFaction.GrandFaction_USG:
                    return 111121;
                default:
                    return 211121;
            }
        }

        /// <summary>
        /// Ignores the passed task and finds the hangar by name. Once the hangar is found it
        /// returns without the default setup, whether or not an area was set; only a missing hangar
        /// falls back to DefaultPrepare4StepExec.
        /// </summary>
        protected void Prepare4StepExec_ShipHangar(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            var task= UIManager.Instance.FindUITaskWithName("ShipHangarUITask", true);
            ShipHangarUITask shipHangarUITask = task as ShipHangarUITask;
            if (shipHangarUITask != null)
            {
                EnableGlobalUIInputByUserGuide(true);
                stepInfo.isPassEventOnStepEnd = false;

                var layerCamera = shipHangarUITask.GetLayerCamera();
                var target = shipHangarUITask.GetFirstEmptyHangarSpace();
                if (layerCamera != null && target != null)
                {
                    stepInfo.SetOperationAreaInfo(layerCamera, target);
                }

                return;
            }

            DefaultPrepare4StepExec(targetUITask, stepConfigInfo, stepInfo);
        }

        /// <summary>
        /// Station_Shop_Step3 and Station_ShopLayer_Step1 register no end handler, only the shop
        /// setup; ShopLayer_Step1 also gates on the shop's buy mode.
        /// </summary>
        protected void InitUserGuideStepFuncDict4Shop()
        {
            m_userGuideStepFuncDict["Station_Shop_Step1"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_SelectShop,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickShop,
            };

            m_userGuideStepFuncDict["Station_Shop_Step2"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickNpcList_StartNPCShop,
            };

            m_userGuideStepFuncDict["Station_Shop_Step3"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_Station_NpcShopStaticUI,
            };

            m_userGuideStepFuncDict["Station_ShopLayer_Step1"] = new UserGuideStepFuncInfo()
            {
                Prepare4Step = Prepare4Step_Station_NpcShopStaticUI,
                Prepare4StepExec = Prepare4StepExec_Station_NpcShopStaticUI,
            };
        }

        /// <summary>
        /// Outside the shop's default buy mode the step returns CannotExecute; in buy mode the base
        /// DefaultPrepare4Step decides. The direct cast throws if the task is not an
        /// NpcShopMainUITask.
        /// </summary>
        protected UserGuidePrepare4StepResultType Prepare4Step_Station_NpcShopStaticUI(UITaskBase targetTask, int stepId)
        {
            NpcShopMainUITask npcShopMainUITask = (NpcShopMainUITask)targetTask;
            if (!npcShopMainUITask.IsDefultNpcShopBuyMode())
            {
                return UserGuidePrepare4StepResultType.CannotExecute;
            }
            else
            {
                return DefaultPrepare4Step(targetTask, stepId);
            }
        }

        protected void Prepare4StepExec_Station_NpcShopStaticUI(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            NpcShopMainUITask npcShopMainUITask = targetUITask as NpcShopMainUITask;
            // Adds the first shop item's path to the step's custom layer copy list, then still
            // runs the default setup, so this adds to the default behaviour rather than replacing
            // it. The step info must be a LogicUserGuideStepInfo or the cast throws.
            if (npcShopMainUITask != null)
            {
                ((LogicUserGuideStepInfo)stepInfo).m_customLayerCopyPathList.Add(npcShopMainUITask.GetFirstItemPathString());
            }

            DefaultPrepare4StepExec(targetUITask, stepConfigInfo, stepInfo);
        }

        protected void InitUserGuideStepFuncDict4SolarSystemUI()
        {
        }
    }
}
