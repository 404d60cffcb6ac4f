#if (UNITY_ANDROID || UNITY_IOS) && !UNITY_EDITOR
#define USE_MOBILE_BUILD
#endif
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class UserGuideUITask : UserGuideUITaskBase
    {

        protected UserGuideUITask.UserGuidePrepare4StepResultType Prepare4Step_Station_DelegateMineral_Step1(
         UITaskBase targetTask, int stepId)
        {
            if (((LogicBlockSignalClient)((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBSignal()).DelegateScanProbe.GetCurrentCount() == 0)
            {
                return UserGuideUITask.UserGuidePrepare4StepResultType.SkipGroup;
            }

            return UserGuideUITask.UserGuidePrepare4StepResultType.Execute;
        }

        protected UserGuideUITask.UserGuidePrepare4StepResultType Prepare4Step_Station_DelegateMineral_Step2(
         UITaskBase targetTask, int stepId)
        {
            if (((StarMapForSolarSystemUITask)targetTask).ExistDelegateSignalItem(SignalType.SignalType_DelegateMineral))
            {
                return UserGuideUITask.UserGuidePrepare4StepResultType.SkipStep;
            }

            if (((LogicBlockSignalClient)((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBSignal()).DelegateScanProbe.GetCurrentCount() == 0)
            {
                return UserGuideUITask.UserGuidePrepare4StepResultType.CannotExecute;
            }

            return UserGuideUITask.UserGuidePrepare4StepResultType.Execute;
        }

        protected UserGuideUITask.UserGuidePrepare4StepResultType Prepare4Step_Station_DelegateMineral_Step3(
         UITaskBase targetTask, int stepId)
        {
            if (((StarMapForSolarSystemUITask)targetTask).IsTabListOpen("DelegateSignalTab"))
            {
                return UserGuideUITask.UserGuidePrepare4StepResultType.SkipStep;
            }
            return UserGuideUITask.UserGuidePrepare4StepResultType.Execute;
        }

        protected UserGuideUITask.UserGuidePrepare4StepResultType Prepare4Step_Station_DelegateMineral_Step4(
            UITaskBase targetTask, int stepId)
        {
            if (!((StarMapForSolarSystemUITask)targetTask).ExistDelegateSignalItem(SignalType.SignalType_DelegateMineral))
            {
                UserGuideDebug("没有刷出挂机采矿信号");
                return UserGuideUITask.UserGuidePrepare4StepResultType.SkipGroup;
            }
            if (((StarMapForSolarSystemUITask)targetTask).IsInScanAnim())
            {
                UIProcess prepareUIProcess = CreateDelayTimeUIProcess(5);
                PlayUserGuideProcessForPrepare(prepareUIProcess, targetTask, stepId);
                return UserGuideUITask.UserGuidePrepare4StepResultType.ExecuteOnEvent;
            }
            return UserGuideUITask.UserGuidePrepare4StepResultType.Execute;
        }

        protected void Prepare4StepExec_Station_DelegateMineral_Step4(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);
            stepInfo.isPassEventOnStepEnd = false;
            stepInfo.isQuitStepWhenClickMaskArea = true;
            StarMapForSolarSystemUITask starMapUITask = targetUITask as StarMapForSolarSystemUITask;
            if (starMapUITask != null)
            {
                Camera layerCamera = starMapUITask.GetLayerCamera();
                RectTransform targetItemRect = starMapUITask.GetFristDelegateSignalItemRect(SignalType.SignalType_DelegateMineral);
                if (layerCamera != null && targetItemRect != null)
                {
                    stepInfo.SetOperationAreaInfo(layerCamera, targetItemRect);
                    return;
                }
            }
            stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(Screen.width, Screen.height));
        }

        protected void OnUserGuideStepEnd_Station_DelegateMineral_Step4(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            StarMapForSolarSystemUITask targetSolarSystemMapUITask = targetTask as StarMapForSolarSystemUITask;
            targetSolarSystemMapUITask.ClickFirstDelegateSignalItem(SignalType.SignalType_DelegateMineral,
                 (bool res) =>
                 {
                     CheckUserGuideStepEndResult(res, targetTask, stepInfo);

                 });
        }
    }
}
