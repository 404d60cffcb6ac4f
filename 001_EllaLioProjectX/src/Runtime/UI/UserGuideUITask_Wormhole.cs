#if (UNITY_ANDROID || UNITY_IOS) && !UNITY_EDITOR
#define USE_MOBILE_BUILD
#endif
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class UserGuideUITask : UserGuideUITaskBase
    {
        protected UserGuideUITask.UserGuidePrepare4StepResultType Prepare4Step_Station_WormHole_Step5(UITaskBase targetTask, int stepId)
        {
            StarMapForStarfieldUITask targetUITask = targetTask as StarMapForStarfieldUITask;
            if(targetUITask != null)
            {
                targetUITask.SetDropDownState();
            }
            return UserGuideUITask.UserGuidePrepare4StepResultType.Execute;
        }

        protected void Prepare4StepExec_Station_WormHole_Step5(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);
            stepInfo.isPassEventOnStepEnd = false;

            StarMapForStarfieldUITask starMapUITask = targetUITask as StarMapForStarfieldUITask;
            if (starMapUITask != null)
            {
                Camera layerCamera = starMapUITask.GetLayerCamera();
                RectTransform targetItemRect = starMapUITask.GetBrushRectByType(GEBrushType.GEBrushType_WormHoleDistribution);
                if (layerCamera != null && targetItemRect != null)
                {
                    stepInfo.SetOperationAreaInfo(layerCamera, targetItemRect);
                    return;
                }
            }
            stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(Screen.width, Screen.height));
        }

        protected void OnUserGuideStepEnd_Station_WormHole_Step5(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            StarMapForStarfieldUITask starMapUITask = targetTask as StarMapForStarfieldUITask;
            starMapUITask.ClickBruchType(GEBrushType.GEBrushType_WormHoleDistribution,
                 (bool res) =>
                 {
                     CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo);
                 });
        }

        protected UserGuideUITask.UserGuidePrepare4StepResultType Prepare4Step_Station_WormHole_Step6(UITaskBase targetTask, int stepId)
        {
            UIProcess prepareUIProcess=FocusOnNearestWormholeSolarSystem();
            PlayUserGuideProcessForPrepare(prepareUIProcess, targetTask, stepId);
            return UserGuideUITask.UserGuidePrepare4StepResultType.ExecuteOnEvent;
        }

        protected void Prepare4StepExec_Station_WormHole_Step9(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);
            stepInfo.isPassEventOnStepEnd = false;

            StarMapForSolarSystemUITask starMapUITask = targetUITask as StarMapForSolarSystemUITask;
            if (starMapUITask != null)
            {
                Camera layerCamera = starMapUITask.GetLayerCamera();
                RectTransform targetItemRect = starMapUITask.GetWormholeItemRect();
                if (layerCamera != null && targetItemRect != null)
                {
                    stepInfo.SetOperationAreaInfo(layerCamera, targetItemRect);
                    return;
                }
            }
            stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(Screen.width, Screen.height));
        }

        protected void OnUserGuideStepEnd_Station_WormHole_Step9(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            StarMapForSolarSystemUITask targetSolarSystemMapUITask = targetTask as StarMapForSolarSystemUITask;

            targetSolarSystemMapUITask.ClickWormholeMenuItem(
                (bool res) =>
                {
                    CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo);
                });
        }

        protected void Prepare4StepExec_Station_WormHole_Step10(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);
            stepInfo.isPassEventOnStepEnd = false;

            StarMapForSolarSystemUITask starMapUITask = targetUITask as StarMapForSolarSystemUITask;
            if (starMapUITask != null)
            {
                Camera layerCamera = starMapUITask.GetLayerCamera();
                RectTransform targetItemRect = starMapUITask.GetJumpToWormholeRect();
                if (layerCamera != null && targetItemRect != null)
                {
                    stepInfo.SetOperationAreaInfo(layerCamera, targetItemRect);
                    return;
                }
            }
            stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(Screen.width, Screen.height));
        }

        protected void OnUserGuideStepEnd_Station_WormHole_Step10(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            StarMapForSolarSystemUITask targetSolarSystemMapUITask = targetTask as StarMapForSolarSystemUITask;

            targetSolarSystemMapUITask.ClickJumpToWormholeButton();
            DefaultOnUserGuideStepEnd(targetTask, stepConfigInfo);
        }  
    }
}
