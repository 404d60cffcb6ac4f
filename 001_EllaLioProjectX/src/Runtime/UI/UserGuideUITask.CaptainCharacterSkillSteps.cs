/*
 * Supplies the tutorial-step callbacks for the captain screens and the character profile, licence
 * and skill screens, and registers the character-related ones by step name in
 * m_userGuideStepFuncDict. Each registered step bundles up to three handlers. Prepare4Step decides
 * whether the step executes, is skipped with its group or cannot execute yet. Prepare4StepExec
 * enables guide input, turns off event pass-through and highlights a widget through its
 * RectTransform and layer camera. OnUserGuideStepEnd clicks that widget itself and reports the
 * asynchronous outcome through CheckUserGuideStepEndResult. The skill-type steps choose their
 * target toggle from the player's home faction.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class UserGuideUITask : UserGuideUITaskBase
    {
        /// <summary>
        /// Declared static with new, so it hides an inherited member of the same name. The result
        /// depends on whether the ship currently selected on the CaptainShipManageUITask has enough
        /// items to be activated.
        /// </summary>
        protected new static UserGuidePrepare4StepResultType Prepare4Step_Station_UnLockCaptainShip_CaptainShip_step3(UITaskBase targetTask, int stepId)
        {
            CaptainShipManageUITask targetUITask = targetTask as CaptainShipManageUITask;
            if (false == targetUITask.IsCurrSelectedShipHasEnoughItemForActivate())
            {
                // When the ship lacks the items, the whole step group is skipped rather than this
                // one step being blocked.
                return UserGuidePrepare4StepResultType.SkipGroup;
            }
            return UserGuidePrepare4StepResultType.Execute;
        }

        /// <summary>
        /// Unlike the ship check above, a missing feat book gives CannotExecute rather than
        /// SkipGroup.
        /// </summary>
        protected UserGuidePrepare4StepResultType Prepare4Step_Staion_CaptainLeraning_Step3(UITaskBase targetTask, int stepId)
        {
            if (true == (targetTask as CaptainUITask).IsExistFeatBook())
            {
                return UserGuidePrepare4StepResultType.Execute;
            }
            else
            {
                return UserGuidePrepare4StepResultType.CannotExecute;
            }
        }

        /// <summary>
        /// Performs the learning-button click on the captain screen. The step is judged only when
        /// the callback fires, with its bool result passed to CheckUserGuideStepEndResult.
        /// </summary>
        protected void OnUserGuideStepEnd_Staion_CaptainLeraning_Step3(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            (targetTask as CaptainUITask).ClickLearnigButton((bool res) =>
            {
                this.CheckUserGuideStepEndResult(res, targetTask, stepInfo);
            }
            );
        }

        /// <summary>
        /// Highlights the first feat book item when both the layer camera and that item's
        /// RectTransform can be found. Otherwise it falls back to the whole screen.
        /// </summary>
        protected void Prepare4StepExec_Staion_CaptainLeraning_Step4(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);
            var targetUITask_ = targetUITask as CaptainUITask;
            // Pass-through is turned off because OnUserGuideStepEnd_Staion_CaptainLeraning_Step4
            // triggers the feat book click itself through ClickFristFeatBook.
            stepInfo.isPassEventOnStepEnd = false;
            if (targetUITask_ != null)
            {
                Camera layerCamera = targetUITask_.GetLayerCamera();
                RectTransform operationAreaTransform = targetUITask_.GetFristFeatBookItem();
                if (layerCamera != null && null != operationAreaTransform)
                {
                    stepInfo.SetOperationAreaInfo(layerCamera, operationAreaTransform);
                    // The return keeps the full-screen fallback below from overwriting the
                    // widget-based area.
                    return;
                }
            }

            // Full-screen fallback measured from the origin using the current game screen size.
            stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height));
        }

        /// <summary>
        /// Clicks the first feat book on the captain screen and finishes the step once the click
        /// callback reports success or failure.
        /// </summary>
        protected void OnUserGuideStepEnd_Staion_CaptainLeraning_Step4(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            (targetTask as CaptainUITask).ClickFristFeatBook((bool res) =>
            {
                this.CheckUserGuideStepEndResult(res, targetTask, stepInfo);
            }
            );
        }

        /// <summary>
        /// Blocks background input on the CaptainManagerUITask, if one is found under that name,
        /// before the step runs. The step always executes, even when no such task exists.
        /// </summary>
        protected new static UserGuidePrepare4StepResultType DefaultPrepare4StepForCaptainUI(UITaskBase targetTask, int stepId)
        {
            CaptainManagerUITask captainUITask = UIManager.Instance.FindUITaskWithName("CaptainManagerUITask", true) as CaptainManagerUITask;
            if (captainUITask != null)
            {
                captainUITask.BlockBGInput(true);
            }
            return UserGuidePrepare4StepResultType.Execute;
        }

        /// <summary>
        /// Counterpart of DefaultPrepare4StepForCaptainUI. It runs the default step-end handling
        /// first and then lifts the background input block on the same named task.
        /// </summary>
        protected new static void DefaultOnStepEndForUnLockCaptain3DUI(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            DefaultOnUserGuideStepEnd(targetTask, stepInfo);
            CaptainManagerUITask captainUITask = UIManager.Instance.FindUITaskWithName("CaptainManagerUITask", true) as CaptainManagerUITask;
            if (captainUITask != null)
            {
                captainUITask.BlockBGInput(false);
            }
        }

        /// <summary>
        /// Clicks the wingman button on the captain screen. The click and the result report happen
        /// only when the target really is a CaptainUITask.
        /// </summary>
        protected void OnUserGuideStepEnd_CaptainWingManButtonClick(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            var targetUITask = targetTask as CaptainUITask;
            
            if (targetUITask != null)
            {
                targetUITask.OnCaptainWingManButtonClick((bool res) =>
                {
                    // Passes targetUITask, the cast CaptainUITask, which is the same object as
                    // targetTask.
                    CheckUserGuideStepEndResult(res, targetUITask, stepConfigInfo);
                }
                );
            }
        }


        /// <summary>
        /// Same shape as the wingman handler, driving the train button instead.
        /// </summary>
        protected void OnUserGuideStepEnd_CaptainTrainButtonClick(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            var targetUITask = targetTask as CaptainUITask;

            if (targetUITask != null)
            {
                targetUITask.OnCaptainTrainButtonClick((bool res) =>
                {
                    CheckUserGuideStepEndResult(res, targetUITask, stepConfigInfo);
                }
                );
            }
        }

        /// <summary>
        /// Same shape again, driving the ship button. The step completes only when its callback
        /// returns.
        /// </summary>
        protected void OnUserGuideStepEnd_CaptainShipButtonClick(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            var targetUITask = targetTask as CaptainUITask;

            if (targetUITask != null)
            {
                targetUITask.OnCaptainShipButtonClick((bool res) =>
                {
                    CheckUserGuideStepEndResult(res, targetUITask, stepConfigInfo);
                }
                );
            }
        }


        //新手指引 角色资料界面
        protected void InitUserGuideStepFuncDict4CharacterInfo()
        {
            // Fills m_userGuideStepFuncDict with handler bundles keyed by configured step names.
            // Assignment through the indexer means a repeated key replaces the earlier bundle.
            // Entries that leave Prepare4Step unassigned keep whatever UserGuideStepFuncInfo holds
            // by default.
            UserGuideStepFuncInfo userGuideStepFuncInfo;

            #region 角色详情 跳转技能界面
            //点击功能菜单
            userGuideStepFuncInfo = new UserGuideStepFuncInfo();
            // The first step of each chain resets the station UI to its normal state before it
            // opens the function menu. This gives the following steps a known starting screen.
            userGuideStepFuncInfo.Prepare4Step = this.Prepare4Step_ResetToStationUINormalState;
            userGuideStepFuncInfo.Prepare4StepExec = this.Prepare4StepExec_DisablePassEvent;
            userGuideStepFuncInfo.OnUserGuideStepEnd = this.OnUserGuideStepEnd_ClickStationFunMenuButton;
            m_userGuideStepFuncDict["Station_CharacterSkillGuideLink_Step1"] = userGuideStepFuncInfo;
            //角色档案
            userGuideStepFuncInfo = new UserGuideStepFuncInfo();
            userGuideStepFuncInfo.Prepare4StepExec = this.Prepare4StepExec_DisablePassEvent;
            userGuideStepFuncInfo.OnUserGuideStepEnd = this.OnUserGuideStepEnd_ClickStationCharacterInfoPanel;
            m_userGuideStepFuncDict["Station_CharacterSkillGuideLink_Step2"] = userGuideStepFuncInfo;
            //技能人才
            userGuideStepFuncInfo = new UserGuideStepFuncInfo();
            userGuideStepFuncInfo.Prepare4StepExec = this.Prepare4StepExec_DisablePassEvent;
            userGuideStepFuncInfo.OnUserGuideStepEnd = this.OnUserGuideStepEnd_ClickCharacterSkillButton;
            m_userGuideStepFuncDict["Station_CharacterSkillGuideLink_Step3"] = userGuideStepFuncInfo;
            //进攻类
            userGuideStepFuncInfo = new UserGuideStepFuncInfo();
            userGuideStepFuncInfo.Prepare4StepExec = this.Prepare4StepExec_Station_CharacterSkillGuide_Step1;
            userGuideStepFuncInfo.OnUserGuideStepEnd = this.OnStepEnd_Station_CharacterSkillGuide_Step1;
            // Link steps 4 and 5 reuse the handlers of Station_CharacterSkillGuide_Step1 and
            // Step2, so both guide chains drive the skill screen in the same way.
            m_userGuideStepFuncDict["Station_CharacterSkillGuideLink_Step4"] = userGuideStepFuncInfo;
            userGuideStepFuncInfo = new UserGuideStepFuncInfo();
            userGuideStepFuncInfo.Prepare4StepExec = this.Prepare4StepExec_Station_CharacterSkillGuide_Step2;
            userGuideStepFuncInfo.OnUserGuideStepEnd = this.OnStepEnd_Station_CharacterSkillGuide_Step2;
            m_userGuideStepFuncDict["Station_CharacterSkillGuideLink_Step5"] = userGuideStepFuncInfo;

            #endregion

            #region 技能界面
            //进攻类
            userGuideStepFuncInfo = new UserGuideStepFuncInfo();
            userGuideStepFuncInfo.Prepare4StepExec = this.Prepare4StepExec_Station_CharacterSkillGuide_Step1;
            userGuideStepFuncInfo.OnUserGuideStepEnd = this.OnStepEnd_Station_CharacterSkillGuide_Step1;
            m_userGuideStepFuncDict["Station_CharacterSkillGuide_Step1"] = userGuideStepFuncInfo;
            userGuideStepFuncInfo = new UserGuideStepFuncInfo();
            userGuideStepFuncInfo.Prepare4StepExec = this.Prepare4StepExec_Station_CharacterSkillGuide_Step2;
            userGuideStepFuncInfo.OnUserGuideStepEnd = this.OnStepEnd_Station_CharacterSkillGuide_Step2;
            m_userGuideStepFuncDict["Station_CharacterSkillGuide_Step2"] = userGuideStepFuncInfo;
            #endregion

            #region 驱逐舰定制新手指引
            userGuideStepFuncInfo = new UserGuideStepFuncInfo();
            // This step sets only Prepare4Step and Prepare4StepExec and has no step-end handler.
            userGuideStepFuncInfo.Prepare4Step = Prepare4Step_Station_DestroyerCheckGuide_Step4;
            userGuideStepFuncInfo.Prepare4StepExec = Prepare4StepExec_Station_DestroyerCheckGuide_Step4;
            m_userGuideStepFuncDict["Station_DestroyerCheckGuide_Step4"] = userGuideStepFuncInfo;

            //点击功能菜单
            userGuideStepFuncInfo = new UserGuideStepFuncInfo();
            userGuideStepFuncInfo.Prepare4Step = this.Prepare4Step_ResetToStationUINormalState;
            userGuideStepFuncInfo.Prepare4StepExec = this.Prepare4StepExec_DisablePassEvent;
            userGuideStepFuncInfo.OnUserGuideStepEnd = this.OnUserGuideStepEnd_ClickStationFunMenuButton;
            m_userGuideStepFuncDict["Station_DrivingLicence_Step1"] = userGuideStepFuncInfo;

            //角色档案
            userGuideStepFuncInfo = new UserGuideStepFuncInfo();
            userGuideStepFuncInfo.Prepare4StepExec = this.Prepare4StepExec_DisablePassEvent;
            userGuideStepFuncInfo.OnUserGuideStepEnd = this.OnUserGuideStepEnd_ClickStationCharacterInfoPanel;
            m_userGuideStepFuncDict["Station_DrivingLicence_Step2"] = userGuideStepFuncInfo;

            //执照按钮
            userGuideStepFuncInfo = new UserGuideStepFuncInfo();
            userGuideStepFuncInfo.Prepare4StepExec = this.Prepare4StepExec_DisablePassEvent;
            userGuideStepFuncInfo.OnUserGuideStepEnd = this.OnUserGuideStepEnd_ClickStationDrivingLicence;
            m_userGuideStepFuncDict["Station_DrivingLicence_Step3"] = userGuideStepFuncInfo;

            //驱逐舰按钮
            userGuideStepFuncInfo = new UserGuideStepFuncInfo();
            // Shares the preparation handlers of Station_DestroyerCheckGuide_Step4 and adds a
            // click on the destroyer entry of the licence screen.
            userGuideStepFuncInfo.Prepare4Step = Prepare4Step_Station_DestroyerCheckGuide_Step4;
            userGuideStepFuncInfo.Prepare4StepExec = Prepare4StepExec_Station_DestroyerCheckGuide_Step4;
            userGuideStepFuncInfo.OnUserGuideStepEnd = this.OnUserGuideStepEnd_ClickDrivingLicenceDestroyer;
            m_userGuideStepFuncDict["Station_DrivingLicence_Step4"] = userGuideStepFuncInfo;
            #endregion

            // The property-point chain starts the same way as the other chains: it resets the
            // station UI and clicks the function menu.
            userGuideStepFuncInfo = new UserGuideStepFuncInfo();
            userGuideStepFuncInfo.Prepare4Step = this.Prepare4Step_ResetToStationUINormalState;
            userGuideStepFuncInfo.Prepare4StepExec = this.Prepare4StepExec_DisablePassEvent;
            userGuideStepFuncInfo.OnUserGuideStepEnd = this.OnUserGuideStepEnd_ClickStationFunMenuButton;
            m_userGuideStepFuncDict["Station_PropertyPoint_Step1"] = userGuideStepFuncInfo;

            //角色档案
            userGuideStepFuncInfo = new UserGuideStepFuncInfo();
            userGuideStepFuncInfo.Prepare4StepExec = this.Prepare4StepExec_DisablePassEvent;
            userGuideStepFuncInfo.OnUserGuideStepEnd = this.OnUserGuideStepEnd_ClickStationCharacterInfoPanel;
            m_userGuideStepFuncDict["Station_PropertyPoint_Step2"] = userGuideStepFuncInfo;

            // The chip-slot unlock chain registers only the two shared opening steps, the function
            // menu and then the character profile.
            userGuideStepFuncInfo = new UserGuideStepFuncInfo();
            userGuideStepFuncInfo.Prepare4Step = this.Prepare4Step_ResetToStationUINormalState;
            userGuideStepFuncInfo.Prepare4StepExec = this.Prepare4StepExec_DisablePassEvent;
            userGuideStepFuncInfo.OnUserGuideStepEnd = this.OnUserGuideStepEnd_ClickStationFunMenuButton;
            m_userGuideStepFuncDict["Station_UnLockChipSlot_Step1"] = userGuideStepFuncInfo;

            //角色档案
            userGuideStepFuncInfo = new UserGuideStepFuncInfo();
            userGuideStepFuncInfo.Prepare4StepExec = this.Prepare4StepExec_DisablePassEvent;
            userGuideStepFuncInfo.OnUserGuideStepEnd = this.OnUserGuideStepEnd_ClickStationCharacterInfoPanel;
            m_userGuideStepFuncDict["Station_UnLockChipSlot_Step2"] = userGuideStepFuncInfo;
        }

        /// <summary>
        /// Highlights the attack-category toggle on CharacterSkillUITask. This matches the category
        /// that OnStepEnd_Station_CharacterSkillGuide_Step1 later opens.
        /// </summary>
        protected void Prepare4StepExec_Station_CharacterSkillGuide_Step1(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            var characterSkillUITask = targetUITask as CharacterSkillUITask;
            if (characterSkillUITask != null)
            {
                EnableGlobalUIInputByUserGuide(true);
                // The paired step-end handler opens the category itself, so pass-through stays
                // off.
                stepInfo.isPassEventOnStepEnd = false;

                Camera layerCamera = characterSkillUITask.GetLayerCamera();
                //技能类型ID = PropertyCategory.PropertyCategory_Attack
                RectTransform operationAreaTransform = characterSkillUITask.GetCategoryToggleRect(PropertyCategory.PropertyCategory_Attack);
                if (layerCamera != null && null != operationAreaTransform)
                {
                    stepInfo.SetOperationAreaInfo(layerCamera, operationAreaTransform);
                    return;
                }
            }
            // Reached when the target is not a CharacterSkillUITask, or when the camera or toggle
            // is missing. The base default preparation then takes over.
            UserGuideUITask.DefaultPrepare4StepExec(targetUITask, stepConfigInfo, stepInfo);
        }

        protected void OnStepEnd_Station_CharacterSkillGuide_Step1(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            CharacterSkillUITask characterSkillUITask = targetTask as CharacterSkillUITask;
            if (characterSkillUITask != null)
            {
                // Opens the attack category node and finishes the step from the callback result.
                characterSkillUITask.OpenCategoryNode(PropertyCategory.PropertyCategory_Attack, (bool res) =>
                {
                    this.CheckUserGuideStepEndResult(res, targetTask, stepInfo);
                }
                );
            }
        }

        /// <summary>
        /// Highlights the skill-type toggle for the player's faction. It looks the toggle up by
        /// position using GetCharacterSkillTypeIndexForStep22102.
        /// </summary>
        protected void Prepare4StepExec_Station_CharacterSkillGuide_Step2 (UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            var characterSkillUITask = targetUITask as CharacterSkillUITask;
            if (characterSkillUITask != null)
            {
                EnableGlobalUIInputByUserGuide(true);
                stepInfo.isPassEventOnStepEnd = false;

                Camera layerCamera = characterSkillUITask.GetLayerCamera();
                // The index must point at the same toggle that
                // OnStepEnd_Station_CharacterSkillGuide_Step2 clicks by id. For example, a NEF
                // character gives index 1 here and id 2 there.
                int targetSkillTypeIndex = GetCharacterSkillTypeIndexForStep22102();
                RectTransform operationAreaTransform = characterSkillUITask.GetSkillTypeToggleRectByIndex(targetSkillTypeIndex);
                if (layerCamera != null && null != operationAreaTransform)
                {
                    stepInfo.SetOperationAreaInfo(layerCamera, operationAreaTransform);
                    return;
                }
            }
            UserGuideUITask.DefaultPrepare4StepExec(targetUITask, stepConfigInfo, stepInfo);
        }

        protected void OnStepEnd_Station_CharacterSkillGuide_Step2(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            CharacterSkillUITask characterSkillUITask = targetTask as CharacterSkillUITask;
            if (characterSkillUITask != null)
            {
                // Clicks by type id rather than index, so the id and index mappings must be
                // changed together.
                int targetSkillTypeId = GetCharacterSkillTypeIdForStep22102();
                characterSkillUITask.ClickSkillTypeToggle(targetSkillTypeId, (bool res) =>
                {
                    this.CheckUserGuideStepEndResult(res, targetTask, stepInfo);
                }
                );
            }
        }


        /// <summary>
        /// Maps the player character's home faction to a skill type id: ECD gives 4, NEF 2, OE 3
        /// and RS 1. Any other faction falls back to 2, the same as NEF.
        /// </summary>
        protected int GetCharacterSkillTypeIdForStep22102()
        {
            // Reads the character from the global player context, which is cast to
            // ProjectXPlayerContext.
            var lbCharacter = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBCharacter();
            switch (lbCharacter.GetMotherLand())
            {
                case GrandFaction.GrandFaction_ECD:
                    return 4;
                case GrandFaction.GrandFaction_NEF:
                    return 2;
                case GrandFaction.GrandFaction_OE:
                    return 3;
                case GrandFaction.GrandFaction_RS:
                    return 1;
                default:
                    return 2;
            }
        }

        /// <summary>
        /// Gives the zero-based toggle position for the same faction. In each case, including the
        /// default, it is exactly one less than the id from GetCharacterSkillTypeIdForStep22102,
        /// e.g. ECD gives 3 against id 4.
        /// </summary>
        protected int GetCharacterSkillTypeIndexForStep22102()
        {
            var lbCharacter = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBCharacter();
            switch (lbCharacter.GetMotherLand())
            {
                case GrandFaction.GrandFaction_ECD:
                    return 3;
                case GrandFaction.GrandFaction_NEF:
                    return 1;
                case GrandFaction.GrandFaction_OE:
                    return 2;
                case GrandFaction.GrandFaction_RS:
                    return 0;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// A static variant of the Step1 and Step2 preparations that targets the first skill node,
        /// at index 0. Because it is static, it calls EnableGlobalUIInputByUserGuide through the
        /// class name.
        /// </summary>
        protected new static void Prepare4StepExec_Station_CharacterSkillGuide_Step3(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            var characterSkillUITask = targetUITask as CharacterSkillUITask;
            if (characterSkillUITask != null)
            {
                UserGuideUITask.EnableGlobalUIInputByUserGuide(true);
                stepInfo.isPassEventOnStepEnd = false;

                Camera layerCamera = characterSkillUITask.GetLayerCamera();
                // Index 0 selects the first skill node in the list currently shown, whatever that
                // node is.
                RectTransform operationAreaTransform = characterSkillUITask.GetSkillNodeRectByIndex(0);
                if (layerCamera != null && null != operationAreaTransform)
                {
                    stepInfo.SetOperationAreaInfo(layerCamera, operationAreaTransform);
                    return;
                }
            }
            // Used when the target is not a skill screen or the node cannot be found.
            UserGuideUITask.DefaultPrepare4StepExec(targetUITask, stepConfigInfo, stepInfo);
        }
    }
}
