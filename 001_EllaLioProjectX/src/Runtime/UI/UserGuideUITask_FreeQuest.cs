#if (UNITY_ANDROID || UNITY_IOS) && !UNITY_EDITOR
#define USE_MOBILE_BUILD
#endif
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class UserGuideUITask : UserGuideUITaskBase
    {
        protected UserGuideUITask.UserGuidePrepare4StepResultType Prepare4Step_Station_FreeQuest_Step5(UITaskBase targetTask, int stepId)
        {
            StarMapForSolarSystemUITask targetUITask = targetTask as StarMapForSolarSystemUITask;
            if (!targetUITask.ExistAnyAcceptedFreeQuest())
            {
                return UserGuidePrepare4StepResultType.SkipGroup;
            }
            if (!targetUITask.IsTabListOpen("QuestTab"))
            {
                return UserGuidePrepare4StepResultType.SkipGroup;
            }
            return UserGuidePrepare4StepResultType.Execute;
        }

        protected void Prepare4StepExec_Station_FreeQuest_Step5(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);
            stepInfo.isPassEventOnStepEnd = false;

            StarMapForSolarSystemUITask starMapUITask = targetUITask as StarMapForSolarSystemUITask;
            if (starMapUITask != null)
            {
                Camera layerCamera = starMapUITask.GetLayerCamera();
                RectTransform targetItemRect = starMapUITask.GetFristAcceptFreeQuestItemRect(QuestType.QuestType_None);
                if (layerCamera != null && targetItemRect != null)
                {
                    stepInfo.SetOperationAreaInfo(layerCamera, targetItemRect);
                    return;
                }
            }
            stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(Screen.width, Screen.height));
        }

        protected void OnUserGuideStepEnd_Station_FreeQuest_Step5(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            StarMapForSolarSystemUITask targetSolarSystemMapUITask = targetTask as StarMapForSolarSystemUITask;

            targetSolarSystemMapUITask.ClickFirstAcceptFreeQuestItem(
                (bool res) =>
                {
                    CheckUserGuideStepEndResult(res, targetTask, stepInfo);
                });
        }

        protected void Prepare4StepExec_Station_FreeQuest_Step6(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);
            stepInfo.isPassEventOnStepEnd = false;

            StarMapForSolarSystemUITask starMapUITask = targetUITask as StarMapForSolarSystemUITask;
            if (starMapUITask != null)
            {
                Camera layerCamera = starMapUITask.GetLayerCamera();
                RectTransform targetItemRect = starMapUITask.GetFristAcceptFreeQuestItemStrikeButtonRect();
                if (layerCamera != null && targetItemRect != null)
                {
                    stepInfo.SetOperationAreaInfo(layerCamera, targetItemRect);
                    return;
                }
            }
            stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(Screen.width, Screen.height));
        }

        protected void OnUserGuideStepEnd_Station_FreeQuest_Step6(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            StarMapForSolarSystemUITask targetSolarSystemMapUITask = targetTask as StarMapForSolarSystemUITask;
            targetSolarSystemMapUITask.ClickFristAcceptFreeQuestItemStrikeButton();
        }

        protected void OnUserGuideStepEnd_OpenStarField(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            RegisterUITaskNofityForStepEnd(
              "StarMapForStarfieldUITask", "OnInitShowEnd",
              stepConfigInfo);
            ConfigDataQuestInfo questInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(m_baseRedeployQuest);
            int solarSystemId = QuestUIHelper.GetQuestCompleteSolarSystemId(questInfo);
            StarMapForSolarSystemUITask targetSolarSystemMapUITask = targetTask as StarMapForSolarSystemUITask;

            if (targetSolarSystemMapUITask != null)
            {
                targetSolarSystemMapUITask.EnterStarfieldUserGuide(solarSystemId);
            }
        }

        protected void OnUserGuideStepEnd_EnterSolar(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {

            ConfigDataQuestInfo questInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(m_baseRedeployQuest);
            int solarSystemId = QuestUIHelper.GetQuestCompleteSolarSystemId(questInfo);
            StarMapForStarfieldUITask targetStarfieldUITask = targetTask as StarMapForStarfieldUITask;

            if (targetStarfieldUITask != null)
            {
                targetStarfieldUITask.OnSSNodePopMenu_EnterStarMapForSSButtonClickImp(solarSystemId, (bool res) => 
                {
                    StarMapForSolarSystemUITask targetUITask = UIManager.Instance.FindUITaskWithName(
                        "StarMapForSolarSystemUITask", true) as StarMapForSolarSystemUITask;
                    CheckUserGuideStepEndResult(res, targetUITask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// The quest the base redeploy guide leads to: the quest that a condition of the current
        /// guide group's steps names (accepted, not finished, waiting for completion), taken from
        /// the group's first step that names one; 0 when no step of the group names a quest.
        /// </summary>
        private int m_baseRedeployQuest
        {
            get
            {
                if (m_currStepInfo == null)
                {
                    return 0;
                }
                ConfigDataUserGuideStepInfo currStepConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataUserGuideStepInfo(m_currStepInfo.m_stepId);
                if (currStepConfig == null)
                {
                    return 0;
                }
                var stepIdList = new System.Collections.Generic.List<int>(ConfigDataHelper.ConfigDataLoader.GetAllConfigDataUserGuideStepInfo().Keys);
                stepIdList.Sort();
                foreach (int stepId in stepIdList)
                {
                    ConfigDataUserGuideStepInfo stepConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataUserGuideStepInfo(stepId);
                    if (stepConfig.GroupId != currStepConfig.GroupId || stepConfig.ConditionList == null)
                    {
                        continue;
                    }
                    foreach (UserGuideConditionInfo condition in stepConfig.ConditionList)
                    {
                        switch (condition.ConditionType)
                        {
                            case UserGuideConditionType.UserGuideConditionType_AcceptQuest:
                            case UserGuideConditionType.UserGuideConditionType_QuestNotFinished:
                            case UserGuideConditionType.UserGuideConditionType_IsQuestWaitForComplete:
                            case UserGuideConditionType.UserGuideConditionType_IsQuestAcceptOrComplete:
                                return condition.Param1;
                        }
                    }
                }
                return 0;
            }
        }

        protected void OnUserGuideStepEnd_Station_BaseRedeploy_RedeployButtonClick(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {            
            StarMapForSolarSystemUITask targetUITask = targetTask as StarMapForSolarSystemUITask;
            if (targetUITask != null)
            {
                targetUITask.OnSpaceStationBaseDeployButtonClick(
                (bool res) =>
                {
                    BaseRedeployUITask targetTask1 = UIManager.Instance.FindUITaskWithName(
                        "BaseRedeployUITask", true) as BaseRedeployUITask;
                    CheckUserGuideStepEndResult(res, targetTask1, stepInfo);
                });
            }            
        }

        protected void OnUserGuideStepEnd_Station_BaseRedeploy_RedeployConfirm(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            BaseRedeployUITask targetUITask = targetTask as BaseRedeployUITask;
            if (targetUITask != null)
            {
                targetUITask.OnBaseRedeployStartRedeployDialogConfirmButtonClick(
                (bool res) =>
                {
                    CheckUserGuideStepEndResult(res, targetTask, stepInfo);
                });
            }            
        }

        protected static void Prepare4StepExec_Station_BaseRedeploy_RedeployButton(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);
            StarMapForSolarSystemUITask starMapUITask = UIManager.Instance.FindUITaskWithName("StarMapForSolarSystemUITask", true) as StarMapForSolarSystemUITask;
            if (starMapUITask != null)
            {
                Camera layerCamera = starMapUITask.GetLayerCamera();
                RectTransform targetItemRect = starMapUITask.GetSpaceStationBaseDeployButtonArea();
                if (layerCamera != null && targetItemRect != null)
                {
                    stepInfo.SetOperationAreaInfo(layerCamera, targetItemRect);
                    return;
                }
            }
            stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(Screen.width, Screen.height));
        }

        protected static void Prepare4StepExec_Station_BaseRedeploy_SelectStation(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);

            StarMapForSolarSystemUITask starMapUITask = targetUITask as StarMapForSolarSystemUITask;
            if (starMapUITask != null)
            {
                Camera layerCamera = starMapUITask.GetLayerCamera();
                RectTransform targetItemRect = starMapUITask.GetSpaceStationItemRect();
                if (layerCamera != null && targetItemRect != null)
                {
                    stepInfo.SetOperationAreaInfo(layerCamera, targetItemRect);
                    return;
                }
            }
            stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(Screen.width, Screen.height));
        }

        protected void OnUserGuideStepEnd_Station_BaseRedeploy_ClickStation(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            StarMapForSolarSystemUITask targetUITask = targetTask as StarMapForSolarSystemUITask;
            if (targetUITask != null)
            {
                targetUITask.EnableScrollView(true);
                targetUITask.ClickStationItem((bool res) =>
                {
                    CheckUserGuideStepEndResult(res, targetUITask, stepInfo); 
                });
            }
        }

        protected static UserGuideUITask.UserGuidePrepare4StepResultType Prepare4Step_Space_UnLockEmergencySingal_Step5(UITaskBase targetTask, int stepId)
        {
            StarMapForSolarSystemUITask targetUITask = targetTask as StarMapForSolarSystemUITask;
            if (targetUITask != null)
            {
                RectTransform targetItemRect = targetUITask.GetFirstFreeQuestSignalItemRect(QuestType.QuestType_None);
                if (targetItemRect == null)
                {
                    return UserGuidePrepare4StepResultType.SkipGroup;
                }
            }
            return UserGuidePrepare4StepResultType.Execute;
        }
    }
}
