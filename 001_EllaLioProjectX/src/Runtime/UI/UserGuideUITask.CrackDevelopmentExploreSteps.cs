/*
 * Registers the user-guide step handlers for three guided flows (unlocking Crack, the quest 2825
 * development plan, and the treasure-map exploration), each keyed by step name in
 * m_userGuideStepFuncDict. Each entry is a UserGuideStepFuncInfo holding up to three delegates:
 * Prepare4Step decides whether a step can run, Prepare4StepExec sets input and the highlighted
 * operation area, and OnUserGuideStepEnd performs the guided click. Most end handlers find the
 * relevant UI task through UIManager.Instance.FindUITaskWithName, call a guide-specific click
 * method on it, and pass the result to CheckUserGuideStepEndResult from the callback. A few static
 * helpers at the top answer trigger conditions: quest id matching, whether the space station UI
 * has finished showing, and item-store stock.
 */
using System;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class UserGuideUITask : UserGuideUITaskBase
    {
        #region 共用的检查代码
        
        // QuestId找到，且进度完成
        protected static bool CheckFixedQuestFinished(int questId, params object[] param)
        {
            // A null or empty argument array means no quest event was supplied, so the condition
            // fails rather than indexing into nothing.
            if (param == null || param.Length <= 0)
            {
                return false;
            }

            // Only param[0] is compared and the rest is ignored; the cast unboxes, so a value that
            // is not a boxed int throws InvalidCastException. Example: questId 2825 with param
            // {2825} gives true.
            return questId == (int)param[0];
        }

        // SpaceStationUITask是否显示完毕
        protected static bool CheckIsSpaceStationUITaskShowEnd()
        {
            // The as-cast yields null both when no task is found and when the found task is
            // another type, and both cases fall through to false.
            var sSUITask =
                UIManager.Instance.FindUITaskWithName(nameof(SpaceStationUITask), true) as SpaceStationUITask;
            if (sSUITask != null)
            {
                return sSUITask.IsUIShowEnd();
            }

            return false;
        }
        
        // 在道具仓库内查找是否存在一个道具 或 指定道具数量大于等于上限
        protected static bool CheckStoreHasAnyItem(string conditionParam)
        {
            // Expects alternating item id and required count, e.g. "1001|5|2002|1" splits into
            // four parts and checks item 1001 for 5 and item 2002 for 1. An empty string splits to
            // one part, which is odd, so it is logged and returns false.
            var param = conditionParam.Split('|');
            if (param.Length % 2 != 0)
            {
                UserGuideDebug("CheckStoreHasAnyItem error: param.Length % 2 != 0");
                return false;
            }

            // int.Parse throws FormatException or OverflowException on bad or out-of-range text;
            // the catch logs the message and treats the whole condition as unmet.
            try
            {
                for (var i = 0; i < param.Length; i += 2)
                {
                    var sItemId = param[i];
                    var sItemCount = param[i + 1];
                    // Pairs are ORed: the first id whose store count satisfies
                    // CheckItemStoreHasItem returns true, and later pairs are not parsed.
                    if (CheckItemStoreHasItem(int.Parse(sItemId), int.Parse(sItemCount)))
                    {
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return false;
            }

            return false;
        }
        
        #endregion
        
        #region 新采集
        /// <summary>
        /// Two-step Crack unlock: step 1 first resets the station UI to its normal state and then
        /// clicks the station function menu, and step 2 clicks the Crack button; both block
        /// pass-through of input events.
        /// </summary>
        protected void InitUserGuideStepFuncDict4Crack()
        {
            // 开启新采集步骤1
            m_userGuideStepFuncDict["Station_UnLockCrackUI_Step1"] =
                new UserGuideStepFuncInfo
                {
                    Prepare4Step = Prepare4Step_ResetToStationUINormalState,
                    Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                    OnUserGuideStepEnd = OnUserGuideStepEnd_ClickStationFunMenuButton,
                };       
            
            // 开启新采集步骤2
            m_userGuideStepFuncDict["Station_UnLockCrackUI_Step2"] =
                new UserGuideStepFuncInfo
                {
                    Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                    OnUserGuideStepEnd = OnUserGuideStepEnd_ClickCrackButton,
                };                
        }
        
        // 检查Crack仓库内是否存在可以完成的道具
        protected static UserGuidePrepare4StepResultType Prepare4Step_Station_CrackBox_Step1(
            UITaskBase targetTask, int stepId)
        {
            // If targetTask is not a CrackManagerUITask, the as-cast gives null and the step still
            // returns Execute; only an actual Crack manager with no crack box is reported as
            // CannotExecute.
            var crackManagerUITask = targetTask as CrackManagerUITask;

            if (crackManagerUITask != null && !crackManagerUITask.ExistCrackBox())
            {
                return UserGuidePrepare4StepResultType.CannotExecute;
            }

            return UserGuidePrepare4StepResultType.Execute;
        }
        
        // 点击第一个新机械的开启Button
        protected void OnUserGuideStepEnd_Station_CrackBox_Step1(UITaskBase targetTask,
            UserGuideStepInfo stepConfigInfo)
        {
            // A direct cast, so a targetTask of another type throws InvalidCastException here
            // instead of being skipped as in the preparation check above. The result is reported
            // against targetTask itself.
            var craftUITask = (CrackManagerUITask)targetTask;
            craftUITask.ClickFristCrackSlot(
                (res) => { CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo); });
        }

        #endregion

        #region 主线2825开发课题计划

        /// <summary>
        /// Registers the quest 2825 chain Step1 to Step6 plus Exploit_Main_Static1. Step1 reuses
        /// the shared station menu click, Steps 5 and 6 use the outside-click cancelling variant of
        /// the preparation, and Static1 has only a preparation delegate and no end handler.
        /// </summary>
        protected void InitUserGuideStepFuncDict4Development()
        {
            m_userGuideStepFuncDict["Exploit_Quest2825_Step1"] =
                new UserGuideStepFuncInfo
                {
                    Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                    OnUserGuideStepEnd = OnUserGuideStepEnd_ClickStationFunMenuButton
                }; 
            
            //点击空间站界面开发按钮 2  
            m_userGuideStepFuncDict["Exploit_Quest2825_Step2"] =
                new UserGuideStepFuncInfo
                {
                    Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                    OnUserGuideStepEnd = OnUserGuideStepEnd_Exploit_Quest2825_Step2
                }; 
            
            // 点击“芯片课题 计划”按钮，进入计划界面  3  
            m_userGuideStepFuncDict["Exploit_Quest2825_Step3"] =
                new UserGuideStepFuncInfo
                {
                    Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                    OnUserGuideStepEnd = OnUserGuideStepEnd_Exploit_Quest2825_Step3
                }; 
            
            // 从活动列表中选择“长线任务”活动 4  
            m_userGuideStepFuncDict["Exploit_Quest2825_Step4"] =
                new UserGuideStepFuncInfo
                {
                    Prepare4StepExec = Prepare4StepExec_Exploit_Quest2825_Step4,
                    OnUserGuideStepEnd = OnUserGuideStepEnd_Exploit_Quest2825_Step4
                }; 
            
            // 点击自动填充按钮，系统自动选择并添加投入的道具（挑选稀有度低的材料）到投入列表 6  
            m_userGuideStepFuncDict["Exploit_Quest2825_Step5"] =
                new UserGuideStepFuncInfo
                {
                    Prepare4StepExec = Prepare4StepExec_DisablePassEvent_CancelWithOutsideClick,
                    OnUserGuideStepEnd = OnUserGuideStepEnd_Exploit_Quest2825_Step5
                };
            
            // 点击启动按钮  7  
            m_userGuideStepFuncDict["Exploit_Quest2825_Step6"] =
                new UserGuideStepFuncInfo
                {
                    Prepare4StepExec = Prepare4StepExec_DisablePassEvent_CancelWithOutsideClick,
                    OnUserGuideStepEnd = OnUserGuideStepEnd_Exploit_Quest2825_Step6
                };
            
            //引导结束
            m_userGuideStepFuncDict["Exploit_Main_Static1"] =
                 new UserGuideStepFuncInfo
                 {
                    Prepare4StepExec = Prepare4StepExec_Exploit_Main_Static1,
                 }; 
        }
        
        // 点击空间站界面开发按钮
        protected void OnUserGuideStepEnd_Exploit_Quest2825_Step2(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            // The lookup result is used without a null check, so this step requires
            // MotherShipUITask to be open; otherwise the call below throws NullReferenceException.
            var motherShipUITask =
                UIManager.Instance.FindUITaskWithName(nameof(MotherShipUITask), true) as
                    MotherShipUITask;
            
            motherShipUITask.OnDevelopmentButtonClick_UserGuide((res) =>
            {
                // The callback looks MotherShipUITask up again and reports the result against it
                // rather than targetTask; Steps 3 to 6 below follow the same pattern, even when
                // the click happens on another UI task.
                var mother = UIManager.Instance.FindUITaskWithName(nameof(MotherShipUITask), true);
                CheckUserGuideStepEndResult(res, mother, stepConfigInfo);
            });
        }
        
        // 点击“芯片课题 计划”按钮，进入计划界面
        protected void OnUserGuideStepEnd_Exploit_Quest2825_Step3(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            // Requires DevelopmentSelectionUITask to be open; it is not null-checked before the
            // call.
            var ddUITask =
                UIManager.Instance.FindUITaskWithName(nameof(DevelopmentSelectionUITask), true) as
                    DevelopmentSelectionUITask;
            
            ddUITask.OnChipProjectButtonClick_UseGuide((res) =>
            {
                var mother = UIManager.Instance.FindUITaskWithName(nameof(MotherShipUITask), true);
                CheckUserGuideStepEndResult(res, mother, stepConfigInfo);
            });
        }

        /// <summary>
        /// Highlights the GrandFaction item in the development selection list as the operation
        /// area. Only when the task, its layer camera or that RectTransform is missing does it fall
        /// back to DefaultPrepare4StepExec.
        /// </summary>
        protected void Prepare4StepExec_Exploit_Quest2825_Step4(UITaskBase targetUITask,
            ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            // Input is enabled and isPassEventOnStepEnd cleared before the lookup, so both
            // settings also stay in effect when the default fallback runs.
            EnableGlobalUIInputByUserGuide(true);
            stepInfo.isPassEventOnStepEnd = false;
            
            var ddUITask =
                UIManager.Instance.FindUITaskWithName(nameof(DevelopmentSelectionUITask), true) as
                    DevelopmentSelectionUITask;
            if (ddUITask != null)
            {
                var camera = ddUITask.GetLayerCamera();
                var rectTrans = ddUITask.GetItemRectTransByGrandFaction();
                if (camera != null && rectTrans != null)
                {
                    stepInfo.SetOperationAreaInfo(camera, rectTrans);
                    // Returning here skips DefaultPrepare4StepExec, so the custom operation area
                    // is the only one applied.
                    return;
                }

            }

            DefaultPrepare4StepExec(targetUITask, stepConfigInfo, stepInfo);
        }
        
        // 从活动列表中选择“长线任务”活动
        protected void OnUserGuideStepEnd_Exploit_Quest2825_Step4(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            var ddUITask =
                UIManager.Instance.FindUITaskWithName(nameof(DevelopmentSelectionUITask), true) as
                    DevelopmentSelectionUITask;
            // Same unchecked DevelopmentSelectionUITask lookup as Step3; this click selects the
            // tertiary node the preparation step highlighted.
            ddUITask.DevelopmentTertiaryNodeUIControllerClick_UserGuide((res) =>
            {
                var mother = UIManager.Instance.FindUITaskWithName(nameof(MotherShipUITask), true);
                CheckUserGuideStepEndResult(res, mother, stepConfigInfo);
            });
        }        
        
        // 点击自动填充按钮，系统自动选择并添加投入的道具（挑选稀有度低的材料）到投入列表
        protected void OnUserGuideStepEnd_Exploit_Quest2825_Step5(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            // Steps 5 and 6 both act on DevelopmentManagerUITask, which must already be open; the
            // lookup is not null-checked.
            var dmUITask =
                UIManager.Instance.FindUITaskWithName(nameof(DevelopmentManagerUITask), true) as
                    DevelopmentManagerUITask;
            
            dmUITask.OnBasePanelAutoFillButtonClick_UserGuide((res) =>
            {
                var mother = UIManager.Instance.FindUITaskWithName(nameof(MotherShipUITask), true);
                CheckUserGuideStepEndResult(res, mother, stepConfigInfo);
            });
        }   
        
        protected void OnUserGuideStepEnd_Exploit_Quest2825_Step6(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            var dmUITask =
                UIManager.Instance.FindUITaskWithName(nameof(DevelopmentManagerUITask), true) as
                    DevelopmentManagerUITask;
            
            // Presses the launch button on the base panel after Step5's auto-fill; the result is
            // again reported against MotherShipUITask.
            dmUITask.OnBasePanelLaunchButtonClick_UserGuide((res) =>
            {
                var mother = UIManager.Instance.FindUITaskWithName(nameof(MotherShipUITask), true);
                CheckUserGuideStepEndResult(res, mother, stepConfigInfo);
            });
        }      
        
        protected void Prepare4StepExec_Exploit_Main_Static1(UITaskBase targetUITask,
            ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            // When DevelopmentSelectionUITask is open, the path returned by
            // SelectItemByGrandFaction_UserGuide is added to the custom layer copy list before the
            // default preparation runs. The cast of stepInfo to LogicUserGuideStepInfo throws if
            // stepInfo is another type.
            var ddUITask =
                UIManager.Instance.FindUITaskWithName(nameof(DevelopmentSelectionUITask), true) as
                    DevelopmentSelectionUITask;
            if (ddUITask != null)
            {
                ((LogicUserGuideStepInfo)stepInfo).m_customLayerCopyPathList.Add(
                    ddUITask.SelectItemByGrandFaction_UserGuide());
            }
            // Unlike Step4's preparation, the default preparation runs in both branches, with or
            // without the added copy path.
            DefaultPrepare4StepExec(targetUITask, stepConfigInfo, stepInfo);
        }
        #endregion

        #region 探索
        
        // 初始化探索部分的引导步骤表
        protected void InitUserGuideStepFuncDict4Explore()
        {
            // 引导藏宝图部分
            m_userGuideStepFuncDict["Station_TreasureMap_Step1"] =
                new UserGuideStepFuncInfo
                {
                    Prepare4Step = Prepare4Step_ResetToStationUINormalState,
                    Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                    OnUserGuideStepEnd = OnUserGuideStepEnd_ClickStationFunMenuButton,
                };
            
            // 点击仓库的button，进入InventoryUITask
            m_userGuideStepFuncDict["Station_TreasureMap_Step2"] =
                new UserGuideStepFuncInfo
                {
                    Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                    OnUserGuideStepEnd = OnUserGuideStepEnd_ClickItemStoreButton,
                }; 
            
            // 检查item store目前是否存在未激活的首个道具，进行滚动
            m_userGuideStepFuncDict["Station_TreasureMap_Step3"] =
                new UserGuideStepFuncInfo
                {
                    Prepare4Step = Prepare4Step_Station_TreasureMap_Step3,
                    Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                    OnUserGuideStepEnd = OnUserGuideStepEnd_ItemStoreOther,
                }; 
            
            // 点击解码器道具，进入ItemUseUITask
            m_userGuideStepFuncDict["Station_TreasureMap_Step4"] =
                new UserGuideStepFuncInfo
                {
                    Prepare4Step = null,
                    Prepare4StepExec = Prepare4StepExec_Station_TreasureMap_Step4,
                    OnUserGuideStepEnd = OnUserGuideStepEnd_SelectItem,
                }; 
            
            // 点击使用按钮
            m_userGuideStepFuncDict["Station_TreasureMap_Step5"] =
                new UserGuideStepFuncInfo
                {
                    Prepare4Step = null,
                    Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                    OnUserGuideStepEnd = OnUserGuideStepEnd_UseSoleItem,
                };
            
            // 点击解码按钮
            m_userGuideStepFuncDict["Station_TreasureMap_Step6"] =
                new UserGuideStepFuncInfo
                {
                    Prepare4Step = null,
                    Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                    OnUserGuideStepEnd = OnUserGuideStepEnd_StartRecover,
                }; 
            
            // 灰色遮罩，点击任意位置继续
            m_userGuideStepFuncDict["Station_TreasureMap_Step7"] =
                new UserGuideStepFuncInfo
                {
                    Prepare4Step = null,
                    Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                };
            
            // 解码器道具被放到探索界面的信号四号图
            m_userGuideStepFuncDict["Station_TreasureMap_Step8"] =
                new UserGuideStepFuncInfo
                {
                    Prepare4Step = null,
                    Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                    OnUserGuideStepEnd = OnUserGuideStepEnd_Assign,
                };
            // Step9 ends the treasure-map chain by closing the puzzle game. Step7 above registers
            // no OnUserGuideStepEnd, so it has no guided click of its own.
            m_userGuideStepFuncDict["Station_TreasureMap_Step9"] =
                new UserGuideStepFuncInfo
                {
                    Prepare4Step = null,
                    Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                    OnUserGuideStepEnd = OnUserGuideStepEnd_ClosePuzzleGame,
                };
         
        }
        
        protected UserGuidePrepare4StepResultType Prepare4Step_Station_TreasureMap_Step3(
            UITaskBase targetTask, int stepId)
        {
            // The scroll runs as a process started through PlayUserGuideProcessForPrepare. Execute
            // is returned at once, whatever the scroll's outcome.
            var processStart = StationItemStoreScroll(targetTask);
            PlayUserGuideProcessForPrepare(processStart, targetTask, stepId);
            return UserGuidePrepare4StepResultType.Execute;
        }
        
        protected UIProcess StationItemStoreScroll(UITaskBase targetTask)
        {
            // A serial process with a single executor: the process completes when ScrollToEnd
            // invokes onEnd.
            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial,
                new CustomUIProcess.UIProcessExecutor[]
                {
                    (onEnd) =>
                    {
                        var itemStoreUITask = targetTask as ItemStoreUITask;
                        if (itemStoreUITask != null)
                        {
                            itemStoreUITask.ScrollToEnd(onEnd);
                        }
                        else
                        {
                            // For any other task type, onEnd(false) is called at once so the
                            // process still completes instead of waiting on a callback that never
                            // comes.
                            onEnd(false);
                        }
                    }
                });
        }

        /// <summary>
        /// Highlights the first entry of the solar system's current target list. There is no
        /// default fallback: if the solar system task is missing, input is not re-enabled and no
        /// operation area is set.
        /// </summary>
        protected void Prepare4StepExec_GetFirstTargetFromCurrTargetList(UITaskBase targetTask,
            ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            var solarSystemUITask = GetSolarSystemUITask();
            if (solarSystemUITask != null)
            {
                EnableGlobalUIInputByUserGuide(true);
                var camera = solarSystemUITask.GetLayerCamera();
                var rectTrans = solarSystemUITask.GetFirstTargetFromCurrTargetList();
                // If either the camera or the RectTransform is null, input stays enabled but no
                // operation area is set for the step.
                if (camera != null && rectTrans != null)
                {
                    stepInfo.SetOperationAreaInfo(camera, rectTrans);
                }
            }
        }
        
        /// <summary>
        /// Acts only when targetTask is an ItemStoreUITask; for any other task this method changes
        /// nothing and does not fall back to DefaultPrepare4StepExec.
        /// </summary>
        protected void Prepare4StepExec_Station_TreasureMap_Step4(UITaskBase targetTask,
            ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            var itemStoreUITask = targetTask as ItemStoreUITask;
            if (itemStoreUITask != null)
            {
                EnableGlobalUIInputByUserGuide(true);
                // Clearing isPassEventOnStepEnd matches the other selection steps, so the tap that
                // ends the step is not also passed through to the UI underneath.
                stepInfo.isPassEventOnStepEnd = false;
                var camera = itemStoreUITask.GetLayerCamera();
                // Targets the first explore-ticket item, which Step3's scroll-to-end has brought
                // into view beforehand.
                var rectTrans = itemStoreUITask.GetFirstExploreTicketItem();
                if (camera != null && rectTrans != null)
                {
                    stepInfo.SetOperationAreaInfo(camera, rectTrans);
                }
            }
        }
        
        
        protected void OnUserGuideStepEnd_OpenStarMapAtSolar(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            var solarSystemUITask = GetSolarSystemUITask();
            // The solar system task is used without a null check, and the result is reported
            // against the original targetTask rather than a fresh lookup.
            solarSystemUITask.OnStarMapButtonClick(
                (res) => { CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo); }
            );
        }
        #endregion
    }
}
