#if UNITY_EDITOR
#define _UserGuideDebug_
#endif

using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ProjectX.Runtime.UI;
using UnityEngine;
using Image = UnityEngine.UI.Image;
using Button = UnityEngine.UI.Button;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// (Client)引导UI的逻辑(对应全部引导组)
    /// </summary>
    public partial class UserGuideUITask : UserGuideUITaskBase
    {
        protected void Prepare4StepExec_Station_DelegateMineral_Step5(UITaskBase targetUITask, ConfigData.ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);

            stepInfo.isPassEventOnStepEnd = false;
            stepInfo.isQuitStepWhenClickMaskArea = true;

            StarMapForSolarSystemUITask starMapUITask = targetUITask as StarMapForSolarSystemUITask;
            if (starMapUITask != null)
            {
                Camera cameraHandle = starMapUITask.GetLayerCamera();
                var signalItem = starMapUITask.GetFristDelegateSignalItemStikeButtonRect(EllaLio.ConfigData.SignalType.SignalType_DelegateMineral);
                if (cameraHandle != null && signalItem != null)
                {
                    stepInfo.SetOperationAreaInfo(cameraHandle, signalItem);
                    return;
                }
            }
            stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height));
        }

        protected void OnUserGuideStepEnd_Station_DelegateMineral_Step5(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            StarMapForSolarSystemUITask taskForSolarSystem = ((StarMapForSolarSystemUITask)targetTask);
            taskForSolarSystem.ClickFristDelegateSignalStikeButton(ConfigData.SignalType.SignalType_DelegateMineral, (res) => 
            {
                UITaskBase dialogTask = UIManager.Instance.FindUITaskWithName("SignalStrikeUITask", true);
                CheckUserGuideStepEndResult(res, dialogTask, stepInfo);
            } );
        }

        protected UserGuideUITask.UserGuidePrepare4StepResultType Prepare4Step_Station_DelegateFight_Step1(UITaskBase targetTask, int stepId)
        {
            LogicBlockSignalClient signalDC = (LogicBlockSignalClient)((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBSignal();
            if (signalDC.DelegateScanProbe.GetCurrentCount() == 0)
            {
                return UserGuidePrepare4StepResultType.SkipGroup;
            }
            return UserGuidePrepare4StepResultType.Execute;
        }

        protected UserGuideUITask.UserGuidePrepare4StepResultType Prepare4Step_Station_DelegateFight_Step2(UITaskBase targetTask, int stepId)
        {
            StarMapForSolarSystemUITask taskForSolarSystem = ((StarMapForSolarSystemUITask)targetTask);
            if (taskForSolarSystem.ExistDelegateSignalItem(EllaLio.ConfigData.SignalType.SignalType_DelegateFight))
                return UserGuidePrepare4StepResultType.SkipStep;

            LogicBlockSignalClient signalDC = (LogicBlockSignalClient)((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBSignal();
            if (signalDC.DelegateScanProbe.GetCurrentCount() == 0)
            {
                return UserGuidePrepare4StepResultType.CannotExecute;
            }
            return UserGuidePrepare4StepResultType.Execute;
        }

        protected UserGuideUITask.UserGuidePrepare4StepResultType Prepare4Step_Station_DelegateFight_Step3(UITaskBase targetTask, int stepId)
        {
            StarMapForSolarSystemUITask taskForSolarSystem = ((StarMapForSolarSystemUITask)targetTask);
            if (taskForSolarSystem.IsTabListOpen("DelegateSignalTab"))
                return UserGuidePrepare4StepResultType.SkipStep;

            return UserGuidePrepare4StepResultType.Execute;
        }

        protected UserGuideUITask.UserGuidePrepare4StepResultType Prepare4Step_Station_DelegateFight_Step4(UITaskBase targetTask, int stepId)
        {
            StarMapForSolarSystemUITask taskForSolarSystem = ((StarMapForSolarSystemUITask)targetTask);
            if (!taskForSolarSystem.ExistDelegateSignalItem(EllaLio.ConfigData.SignalType.SignalType_DelegateFight))
            {
                UserGuideDebug("没有刷出挂机战斗信号");
                return UserGuidePrepare4StepResultType.SkipGroup;
            }

            StarMapForSolarSystemUITask starMapForSolarSystemUITask = ((StarMapForSolarSystemUITask)targetTask);
            if (starMapForSolarSystemUITask.IsInScanAnim())
            {
                PlayUserGuideProcessForPrepare(CreateDelayTimeUIProcess(5.0f), targetTask, stepId);
                return UserGuidePrepare4StepResultType.ExecuteOnEvent;
            }

            return UserGuidePrepare4StepResultType.Execute;
        }

        protected void Prepare4StepExec_Station_DelegateFight_Step4(UITaskBase targetUITask, ConfigData.ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);

            stepInfo.isPassEventOnStepEnd = false;

            StarMapForSolarSystemUITask starMapUITask = targetUITask as StarMapForSolarSystemUITask;
            if (starMapUITask != null)
            {
                Camera cameraHandle = starMapUITask.GetLayerCamera();
                var signalItem = starMapUITask.GetFristDelegateSignalItemRect(EllaLio.ConfigData.SignalType.SignalType_DelegateFight);
                if (cameraHandle != null && signalItem != null)
                {
                    stepInfo.SetOperationAreaInfo(cameraHandle, signalItem);
                    return;
                }
            }
            stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height));
        }

        protected void OnUserGuideStepEnd_Station_DelegateFight_Step4(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            StarMapForSolarSystemUITask starMapForSolarSystemUITask = ((StarMapForSolarSystemUITask)targetTask);
            starMapForSolarSystemUITask.ClickFirstDelegateSignalItem(ConfigData.SignalType.SignalType_DelegateFight, (res) => { CheckUserGuideStepEndResult(res, targetTask, stepInfo); });
        }

        protected void Prepare4StepExec_Station_DelegateFight_Step5(UITaskBase targetUITask, ConfigData.ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);

            stepInfo.isPassEventOnStepEnd = false;

            StarMapForSolarSystemUITask starMapUITask = targetUITask as StarMapForSolarSystemUITask;
            if (starMapUITask != null)
            {
                Camera cameraHandle = starMapUITask.GetLayerCamera();
                var signalItem = starMapUITask.GetFristDelegateSignalItemStikeButtonRect(EllaLio.ConfigData.SignalType.SignalType_DelegateFight);
                if (cameraHandle != null && signalItem != null)
                {
                    stepInfo.SetOperationAreaInfo(cameraHandle, signalItem);
                    return;
                }
            }
            stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height));
        }

        protected void OnUserGuideStepEnd_Station_DelegateFight_Step5(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            StarMapForSolarSystemUITask taskForSolarSystem = ((StarMapForSolarSystemUITask)targetTask);
            taskForSolarSystem.ClickFristDelegateSignalStikeButton(ConfigData.SignalType.SignalType_DelegateFight, (res) => {
                UITaskBase dialogTask = UIManager.Instance.FindUITaskWithName("SignalStrikeUITask", true);
                CheckUserGuideStepEndResult(res, dialogTask, stepInfo);
            } );
        }

        protected UserGuideUITask.UserGuidePrepare4StepResultType Prepare4Step_Station_PVPSignal_Step1(UITaskBase targetTask, int stepId)
        {
            LogicBlockSignalClient signalDC = (LogicBlockSignalClient)((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBSignal();
            if (signalDC.PVPScanProbe.GetCurrentCount() == 0)
            {
                return UserGuidePrepare4StepResultType.SkipGroup;
            }
            return UserGuidePrepare4StepResultType.Execute;
        }

        protected UserGuideUITask.UserGuidePrepare4StepResultType Prepare4Step_Station_PVPSignal_Step2(UITaskBase targetTask, int stepId)
        {
            StarMapForSolarSystemUITask taskForSolarSystem = ((StarMapForSolarSystemUITask)targetTask);
            if (taskForSolarSystem.ExistPvpSignalItem())
                return UserGuidePrepare4StepResultType.SkipStep;

            LogicBlockSignalClient signalDC = (LogicBlockSignalClient)((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBSignal();
            if (signalDC.PVPScanProbe.GetCurrentCount() == 0)
            {
                return UserGuidePrepare4StepResultType.CannotExecute;
            }
            return UserGuidePrepare4StepResultType.Execute;
        }

        protected void OnUserGuideStepEnd_Station_PVPSignal_Step2(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            StarMapForSolarSystemUITask taskForSolarSystem = ((StarMapForSolarSystemUITask)targetTask);
            taskForSolarSystem.ClickPvpSignalButton((res) => { CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo); });
        }

        protected UserGuideUITask.UserGuidePrepare4StepResultType Prepare4Step_Station_PVPSignal_Step3(UITaskBase targetTask, int stepId)
        {
            StarMapForSolarSystemUITask taskForSolarSystem = ((StarMapForSolarSystemUITask)targetTask);
            if (taskForSolarSystem.IsTabListOpen("PvpSignalTab"))
                return UserGuidePrepare4StepResultType.SkipStep;

            return UserGuidePrepare4StepResultType.Execute;
        }

        protected void OnUserGuideStepEnd_Station_PVPSignal_Step3(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            StarMapForSolarSystemUITask taskForSolarSystem = ((StarMapForSolarSystemUITask)targetTask);
            taskForSolarSystem.ClickPvpSignalList(() => { CheckUserGuideStepEndResult(true, targetTask, stepConfigInfo); });
        }

        protected UserGuideUITask.UserGuidePrepare4StepResultType Prepare4Step_Station_PVPSignal_Step4(UITaskBase targetTask, int stepId)
        {
            StarMapForSolarSystemUITask taskForSolarSystem = ((StarMapForSolarSystemUITask)targetTask);
            if (!taskForSolarSystem.ExistPvpSignalItem())
            {
                UserGuideDebug("没有刷出入侵信号");
                return UserGuidePrepare4StepResultType.SkipGroup;
            }

            StarMapForSolarSystemUITask starMapForSolarSystemUITask = ((StarMapForSolarSystemUITask)targetTask);
            if (starMapForSolarSystemUITask.IsInScanAnim())
            {
                PlayUserGuideProcessForPrepare(CreateDelayTimeUIProcess(5.0f), targetTask, stepId);
                return UserGuidePrepare4StepResultType.ExecuteOnEvent;
            }

            return UserGuidePrepare4StepResultType.Execute;
        }

        protected void Prepare4StepExec_Station_PVPSignal_Step4(UITaskBase targetUITask, ConfigData.ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);

            stepInfo.isPassEventOnStepEnd = false;

            StarMapForSolarSystemUITask starMapUITask = targetUITask as StarMapForSolarSystemUITask;
            if (starMapUITask != null)
            {
                Camera cameraHandle = starMapUITask.GetLayerCamera();
                var signalItem = starMapUITask.GetFristPvpSignalItemRect();
                if (cameraHandle != null && signalItem != null)
                {
                    stepInfo.SetOperationAreaInfo(cameraHandle, signalItem);
                    return;
                }
            }
            stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height));
        }

        protected void OnUserGuideStepEnd_Station_PVPSignal_Step4(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            StarMapForSolarSystemUITask starMapForSolarSystemUITask = ((StarMapForSolarSystemUITask)targetTask);
            starMapForSolarSystemUITask.ClickFirstPvpSignalItem((res) => { CheckUserGuideStepEndResult(res, targetTask, stepInfo); });
        }

        protected void Prepare4StepExec_Station_PVPSignal_Step5(UITaskBase targetUITask, ConfigData.ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);

            StarMapForSolarSystemUITask starMapUITask = targetUITask as StarMapForSolarSystemUITask;
            if (starMapUITask != null)
            {
                Camera cameraHandle = starMapUITask.GetLayerCamera();
                var signalItem = starMapUITask.GetFristPvpSignalItemStikeButtonRect();
                if (cameraHandle != null && signalItem != null)
                {
                    stepInfo.SetOperationAreaInfo(cameraHandle, signalItem);
                    return;
                }
            }
            stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height));
        }

        protected UserGuideUITask.UserGuidePrepare4StepResultType Prepare4Step_Station_RandomQuest_Step1(UITaskBase targetTask, int stepId)
        {
            List<SignalInfo> signalInfos = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetSignalDC().GetEmergencySignalInfoList();
            if (signalInfos.Count == 0)
            {
                return UserGuidePrepare4StepResultType.SkipGroup;
            }
            return UserGuidePrepare4StepResultType.Execute;
        }

        protected UserGuideUITask.UserGuidePrepare4StepResultType Prepare4Step_Station_RandomQuest_Step3(UITaskBase targetTask, int stepId)
        {
            List<SignalInfo> signalInfos = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetSignalDC().GetEmergencySignalInfoList();
            if (signalInfos.Count == 0)
            {
                return UserGuidePrepare4StepResultType.CannotExecute;
            }
            CustomUIProcess process = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial);
            process.AddChild(CreateDelayTickUIProcess(5));
            process.AddChild(FocusOnNearestnEmergencySolarSystem());
            PlayUserGuideProcessForPrepare(process, targetTask, stepId);
            return UserGuidePrepare4StepResultType.ExecuteOnEvent;
        }

        protected UserGuideUITask.UserGuidePrepare4StepResultType Prepare4Step_Station_RandomQuest_Step5(UITaskBase targetTask, int stepId)
        {
            StarMapForSolarSystemUITask taskForSolarSystem = ((StarMapForSolarSystemUITask)targetTask);
            if (taskForSolarSystem.IsTabListOpen("QuestSignalTab"))
                return UserGuidePrepare4StepResultType.SkipStep;

            return UserGuidePrepare4StepResultType.Execute;
        }

        protected void OnUserGuideStepEnd_Station_RandomQuest_Step5(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            StarMapForSolarSystemUITask taskForSolarSystem = ((StarMapForSolarSystemUITask)targetTask);
            taskForSolarSystem.ClickQuestSignalTabButton(() => { CheckUserGuideStepEndResult(true, targetTask, stepInfo); });
        }

        protected void Prepare4StepExec_Station_RandomQuest_Step6(UITaskBase targetUITask, ConfigData.ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);

            StarMapForSolarSystemUITask starMapUITask = targetUITask as StarMapForSolarSystemUITask;
            if (starMapUITask != null)
            {
                Camera cameraHandle = starMapUITask.GetLayerCamera();
                var signalItem = starMapUITask.GetFirstEmergencyQuestSignalItemRect();
                if (cameraHandle != null && signalItem != null)
                {
                    stepInfo.SetOperationAreaInfo(cameraHandle, signalItem);
                    return;
                }
            }
            stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height));
        }

        protected UserGuideUITask.UserGuidePrepare4StepResultType Prepare4Step_Station_StrikeForDelagateMission(UITaskBase targetTask, int stepId)
        {
            SignalStrikeUITask signalStrikeUITask = targetTask as SignalStrikeUITask;
            if (signalStrikeUITask != null && signalStrikeUITask.CaptainCanBeQuickForm())
            {                
                return UserGuidePrepare4StepResultType.Execute;
            }
            return UserGuidePrepare4StepResultType.SkipGroup;
        }


        protected void InitUserGuideStepFuncDict4Station()
        {
            InitUserGuideStepFuncDict4Crack();
            InitUserGuideStepFuncDict4CaptainManage();
            InitUserGuideStepFuncDict4Produce();
            InitUserGuideStepFuncDict4StarMap();
            InitUserGuideStepFuncDict4Tech();
            InitUserGuideStepFuncDict4ShipHangar();
            InitUserGuideStepFuncDict4CharacterInfo();
            InitUserGuideStepFuncDict4HeadQuarter();
            InitUserGuideStepFuncDict4Shop();
            InitUserGuideStepFuncDict4Ranking();
            InitUserGuideStepFuncDict4Explore();
            InitUserGuideStepFuncDict4Activity();
            InitUserGuideStepFuncDict4Guild();
            InitUserGuideStepFuncDict4Auction();
            InitUserGuideStepFuncDict4Trade();
            InitUserGuideStepFuncDict4FactionCredit();
            InitUserGuideStepFuncDict4BranchStory();
            InitUserGuideStepFuncDict4Development();
            m_userGuideStepFuncDict["Station_Activity_Quest1002_Step1"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickStationMenuPanelActivityButton,
            };
            m_userGuideStepFuncDict["Station_Acitvity_FinishC1_Step1"] = new UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickStationMenuPanelActivityButton,
            };
        }
    }
}
