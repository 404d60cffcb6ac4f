namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.Scene;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.Common.Client;
    using EllaLio.ProjectX.PlayerContext;
    using EllaLio.Utils;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public partial class UserGuideUITask : UserGuideUITaskBase
    {
        protected void StartUserGuideStep(int stepId, UITaskBase targetTarget)
        {
            UserGuideDebug(string.Format("User Guide StartUserGuideStep:{0}, ticks: {1}", stepId, Timer.m_currTick));

            ConfigDataUserGuideStepInfo stepConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataUserGuideStepInfo(stepId);

            // 触发点
            if (stepConfigInfo.IsTrigerPoint)
            {
                // The trigger id is offset by the group id. For example, group 5 gives 11005.
                int triggerID = 11000 + stepConfigInfo.GroupId;
                SDK.SDKHelper.SDKDebug(triggerID.ToString(), string.Empty);
            }

            // A DelayTime of 0 starts the step at once. Any other value defers the start through
            // the delayed action, with the config and target captured by the closure.
            if (stepConfigInfo.DelayTime != 0)
            {
                this.PostDelayTimeExecuteAction(delegate
                {
                    this.StartUserGuideStepInternal(stepConfigInfo, targetTarget);
                }, stepConfigInfo.DelayTime);
            }
            else
            {
                this.StartUserGuideStepInternal(stepConfigInfo, targetTarget);
            }
        }

        protected void StartUserGuideStepInternal(ConfigDataUserGuideStepInfo stepConfigInfo, UITaskBase targetTarget)
        {
            UserGuideDebug(string.Format("StartUserGuideStepInternal stepId = {0}, groupId = {1}", stepConfigInfo.ID, stepConfigInfo.GroupId));

            UserGuideStepInfo logicStepInfo = CreateUserGuideStepInfoFromStepId(targetTarget, stepConfigInfo.ID);

            var prepare4Step = GetPrepare4StepExecFuncByStepName(stepConfigInfo.UserGuideStepName);
            // The prepare routine runs before the step is handed over, so the operation area and
            // input state are set when execution begins.
            prepare4Step(targetTarget, stepConfigInfo, logicStepInfo);

            var endAction = GetEndFuncByStepName(stepConfigInfo.UserGuideStepName);
            var userGuideTask = GetUserGuideUITask();
            userGuideTask.StartUserGuideTaskForExecute(logicStepInfo, endAction);
        }

        #region 各种委托函数实现

        protected void InitUserGuideStepFuncDict()
        {
            this.InitUserGuideStepFuncDict4SolarSystemUI();
            this.InitUserGuideStepFuncDict4Scene();
            this.InitUserGuideStepFuncDict4Station();
            this.InitUserGuideStepFuncDict4Quest();
        }

        protected UserGuidePrepare4StepResultType Prepare4Step(UITaskBase targetUITask, int stepId)
        {
            // The step function table is filled lazily the first time it is found empty.
            if (m_userGuideStepFuncDict.Count == 0)
                InitUserGuideStepFuncDict();

            UserGuidePrepare4StepResultType result;
            // The default preparation always yields Execute, so this check passes. That Execute is
            // what is returned when the step name has no prepare function of its own.
            if (!IsDefaultUserGuidePrepareSuccess(targetUITask, stepId, out result))
                return result;

            ConfigDataUserGuideStepInfo stepConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataUserGuideStepInfo(stepId);

            Func<UITaskBase, int, UserGuidePrepare4StepResultType> prepare4StepFunc = GetPrepare4StepFuncByStepName(stepConfigInfo.UserGuideStepName);

            // A step without a registered prepare function is treated as ready to execute.
            if (prepare4StepFunc != null)
                return prepare4StepFunc(targetUITask, stepId);
            else
                return result;
        }

        /// <summary>
        /// 默认的Step准备函数
        /// </summary>
        protected UserGuidePrepare4StepResultType DefaultPrepare4Step(UITaskBase targetUITask, int stepId)
        {
            UserGuidePrepare4StepResultType result = UserGuidePrepare4StepResultType.Execute;
            return result;
        }


        protected bool IsDefaultUserGuidePrepareSuccess(UITaskBase targetUITask, int stepId, out UserGuidePrepare4StepResultType result)
        {
            result = DefaultPrepare4Step(targetUITask, stepId);
            if (result == UserGuidePrepare4StepResultType.Execute || result == UserGuidePrepare4StepResultType.ExecuteOnEvent)
                return true;
            return false;

        }

        protected static UserGuidePrepare4StepResultType CheckUserGuideStep(UITaskBase targetUITask, int stepId, params object[] param)
        {
            // 1. 检查是否可以跳过GROUP
            var skipResult = CheckIsUserGuideStepNeedSkip(targetUITask, stepId, param);
            // The skip check comes first and wins. Any other result from it falls through to the
            // start checks.
            if (skipResult == UserGuidePrepare4StepResultType.SkipGroup)
                return UserGuidePrepare4StepResultType.SkipGroup;

            // 2. 检查StepId是否是可以开始的Step
            return CheckUserGuideStepCanStart(targetUITask, stepId, param);
        }

        protected static UserGuidePrepare4StepResultType CheckUserGuideStepCanStart(UITaskBase targetUITask, int stepId, params object[] param)
        {
            // 1. 状态合理性检查
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockUserGuideClient lbUserGuideClient = pc.GetLBUserGuide() as LogicBlockUserGuideClient;

            bool groupCompleted;
            int groupId;
            // CheckStep also reports whether the group has completed. The completion request is
            // sent even when the step itself is rejected below.
            bool checkResult = lbUserGuideClient.CheckStep(stepId, out groupCompleted, out groupId);
            if (groupCompleted)
            {
                UserGuideGroupCompletedReqNetTask userGuideGroupCompletedReqNetTask = new UserGuideGroupCompletedReqNetTask(groupId, stepId, 0);
                userGuideGroupCompletedReqNetTask.Start();
            }
            if (!checkResult)
            {
                return UserGuidePrepare4StepResultType.CannotExecute;
            }
            // 2. ConfigData中配置条件的Step是否满足条件
            ConfigDataUserGuideStepInfo stepConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataUserGuideStepInfo(stepId);
            // Both the normal and the extra condition lists must hold in full for the step to
            // start.
            if (!CheckConfigConditionListAnd(targetUITask, stepConfigInfo.ConditionList, param)
                || !CheckExtraConfigConditionListAnd(targetUITask, stepConfigInfo.ExtraConditionList, param))
            {
                return UserGuidePrepare4StepResultType.CannotExecute;
            }
            if (!CheckIsStepGroupEqualCurrGroup(stepId))
            {
                return UserGuidePrepare4StepResultType.CannotExecute;
            }
            return UserGuidePrepare4StepResultType.Execute;
        }

        protected static bool CheckIsStepGroupEqualCurrGroup(int stepId)
        {
            UserGuideUITask userGuideTask = GetUserGuideUITask();
            // With no guide task found, or no group in progress (id 0), a step from any group is
            // allowed to start.
            if (userGuideTask == null || userGuideTask.CurrUserGuideGroupId == 0)
                return true;

            ConfigDataUserGuideStepInfo stepConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataUserGuideStepInfo(stepId);

            bool isEqual = userGuideTask.CurrUserGuideGroupId == stepConfigInfo.GroupId;
            // Returns false when the step is already the current step, so a step that is running
            // cannot be started a second time on top of itself.
            if (!isEqual)
            {
                UserGuideDebug(string.Format("CheckUserGuideStepCanStart Error: step {0} can't start, because curr groupId:{1} != step group id {2}", stepId, userGuideTask.CurrUserGuideGroupId, stepConfigInfo.GroupId));
                return false;
            }

            // From here the group matches, so the only remaining rule is that the step must differ
            // from the one in progress.
            isEqual = userGuideTask.CurrUserGuideStepId != stepId;
            return isEqual;
        }

        protected static UserGuidePrepare4StepResultType CheckIsUserGuideStepNeedSkip(UITaskBase targetUITask, int stepId, params object[] param)
        {
            // 1. 判断Group是否已经完成，根据Server返回的数据
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            UserGuidePrepare4StepResultType result = UserGuidePrepare4StepResultType.None;

            ConfigDataUserGuideStepInfo stepConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataUserGuideStepInfo(stepId);
            // A group that is already completed yields None rather than SkipGroup. The caller then
            // goes on to the start checks.
            if (pc.GetLBUserGuide().IsStepGroupAlreadyCompleted(stepConfigInfo.GroupId))
            {
                return result;
            }

            // 2. 判断跳过条件，只要有一个满足条件，Group就应该跳掉
            if (stepConfigInfo.SkipConditionList == null || stepConfigInfo.SkipConditionList.Count == 0)
                return result;

            // A match on any single skip condition is enough to skip the whole group.
            if (CheckConfigConditionListOr(targetUITask, stepConfigInfo.SkipConditionList, param))
            {
                UserGuideDebug(string.Format("UserGuideGroup id = {0} will Skip, for fit skip condition!!", stepConfigInfo.GroupId));
                result = UserGuidePrepare4StepResultType.SkipGroup;
            }
            return result;
        }
        
        protected static void DefaultPrepare4StepExec(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            // Input is re-enabled whenever a step is prepared with the default routine.
            EnableGlobalUIInputByUserGuide(true);

            if (!string.IsNullOrEmpty(stepConfigInfo.OpAreaHierarchyPath))
            {
                var layerCamera = SceneManager.Instance.GetLayerCameraFromSceneByPath(stepConfigInfo.OpAreaHierarchyPath);
                RectTransform rectTrans = SceneManager.Instance.GetRectTransformFromSceneByPath(stepConfigInfo.OpAreaHierarchyPath);
                // The configured area is used only when both its camera and its RectTransform
                // resolve.
                if (layerCamera != null && rectTrans != null)
                {
                    stepInfo.SetOperationAreaInfo(layerCamera, rectTrans);
                    return;
                }
            }

            // As a fallback, the operation area covers the whole screen, sized from
            // Screen.width and Screen.height. This is used when the path is empty or cannot be found.
            stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(Screen.width, Screen.height));
        }

        protected static void DefaultOnUserGuideStepEnd(UITaskBase targetUITask, UserGuideStepInfo stepInfo)
        {
            UserGuideDebug(string.Format("User Guide Step{0} End", stepInfo.m_stepId));

            ConfigDataUserGuideStepInfo configInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataUserGuideStepInfo(stepInfo.m_stepId);
            // A NextStepId of 0 ends the chain. Otherwise the next step goes through the normal
            // launch checks instead of starting directly.
            if (configInfo.NextStepId != 0)
            {
                UserGuideUITask.TryLaunchUserGuideStep(targetUITask, configInfo.NextStepId);
            }
        }

        protected static bool DefaultOnUITaskNofity(int stepId, UITaskBase targetUITask, string notifyType, string notifyDesc)
        {
            return true;
        }

        #endregion 各种委托函数实现

        #region 对当前编辑组的跳转Step操作

        protected void QuitCurrUserGuideStep(UITaskBase targetTask)
        {
            // The group config decides whether quitting skips the step or breaks the step and
            // clears the group.
            if (CurrUserGuideGroupConfigInfo.SkipWhenStepQuit)
                SkipCurrStep(true, targetTask);
            else
                BreakCurrStep();
        }

        protected void QuitCurrUserGuideGroup(UITaskBase targetTask)
        {
            // Without SkipWhenStepQuit, quitting the group does the same as quitting a step: it
            // breaks it.
            if (CurrUserGuideGroupConfigInfo.SkipWhenStepQuit)
                SkipCurrGroup(targetTask);
            else
                BreakCurrStep();
        }


        protected void SkipCurrStep(bool isSkipGroup, UITaskBase targetUITask)
        {
            // The id is read first because ClearCurrUserGuideStepInfo resets CurrUserGuideStepId
            // to 0.
            int currStepId = CurrUserGuideStepId;
            ClearCurrUserGuideStepInfo(isSkipGroup);
            SkipStep(currStepId, isSkipGroup, targetUITask);
        }

        protected void SkipCurrGroup(UITaskBase targetUITask)
        {
            // A group is skipped through its save point step. If the group has none, nothing is
            // cleared and the current state stays as it is.
            ConfigDataUserGuideStepInfo stepConfigInfo = GetSavePointUserGuideStepByGroupId(CurrUserGuideGroupId);
            if (stepConfigInfo == null)
                return;

            ClearCurrUserGuideStepInfo(true);
            SkipStep(stepConfigInfo.ID, true, targetUITask);
        }

        /// <summary>
        /// 打断当前应该显示和执行的Step，并清除当前的UserGuideGroup。
        /// </summary>
        protected void BreakCurrStep()
        {
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var lbUserGuideClient = pc.GetLBUserGuide() as LogicBlockUserGuideClient;
            // The group is cleared in the logic block first, then the local step and group state
            // are cleared.
            lbUserGuideClient.ClearCurrGroup();

            ClearCurrUserGuideStepInfo(true);
        }
        
        #endregion 对当前编辑组的跳转Step操作


        #region 编辑流程

        protected void RegisterUITaskNofityForPrepare(string taskName, string taskNofityDesc)
        {
            // Player input stays blocked while waiting for the notify. It is re-enabled when the
            // matching notify arrives or when the step info is cleared.
            EnableGlobalUIInputByUserGuide(false);
            UserGuideDebug(string.Format("注册 UITaskNofity ForPrepare desc：  {0}", taskNofityDesc));
            // Only one wait is tracked at a time. A new registration overwrites the name and text
            // of any earlier one.
            CurrWaitForNotifyTaskName = taskName;
            CurrWaitForNotifyDesc = taskNofityDesc;
            UIManager.Instance.EventOnUITaskNotify += OnUITaskNotifyForPrepare;
        }

        protected void OnUITaskNotifyForPrepare(UITaskBase target, string notifyType, string notifyDesc)
        {
            // Both the task name and the notify text must match. Other notifies are ignored and
            // the handler stays registered.
            if (CurrWaitForNotifyTaskName == target.Name && CurrWaitForNotifyDesc == notifyDesc)
            {
                EnableGlobalUIInputByUserGuide(true);
                UserGuideDebug(string.Format("响应 UITaskNofity ForPrepare desc： {0}", notifyDesc));

                // The handler is removed and the wait fields are cleared before the step starts. A
                // new wait registered while the step starts is then not wiped out.
                UIManager.Instance.EventOnUITaskNotify -= OnUITaskNotifyForPrepare;
                CurrWaitForNotifyTaskName = string.Empty;
                CurrWaitForNotifyDesc = string.Empty;

                StartUserGuideStep(CurrUserGuideStepId, target);
            }
        }

        protected void RegisterUITaskNofityForStepEnd(string taskName, string taskNofityDesc, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(false);
            UserGuideDebug(string.Format("注册 UITaskNofity ForStepEnd desc：  {0}", taskNofityDesc));
            CurrWaitForNotifyTaskName = taskName;
            CurrWaitForNotifyDesc = taskNofityDesc;
            // The step info is kept so that the end handler can run for this step once the notify
            // arrives.
            CurrWaitForNotifyStepInfo = stepInfo;
            UIManager.Instance.EventOnUITaskNotify += OnUITaskNotifyForStepEnd;
        }

        protected void OnUITaskNotifyForStepEnd(UITaskBase target, string notifyType, string notifyDesc)
        {
            if (CurrWaitForNotifyTaskName == target.Name && CurrWaitForNotifyDesc == notifyDesc)
            {
                EnableGlobalUIInputByUserGuide(true);
                UserGuideDebug(string.Format("响应 UITaskNofity ForStepEnd desc： {0}", notifyDesc));

                UIManager.Instance.EventOnUITaskNotify -= OnUITaskNotifyForStepEnd;
                CurrWaitForNotifyTaskName = string.Empty;
                CurrWaitForNotifyDesc = string.Empty;

                // The default end routine runs here no matter which end function the step name
                // maps to.
                DefaultOnUserGuideStepEnd(target, CurrWaitForNotifyStepInfo);
                CurrWaitForNotifyStepInfo = null;
            }
        }

        #endregion 编辑流程

        protected static UserGuideUITask GetUserGuideUITask()
        {
            UITaskBase findTask = UIManager.Instance.FindUITaskWithName(UserGuideUITask.TaskName, true);
            return findTask as UserGuideUITask;
        }

        protected static int GetCurrUserGuideStepId()
        {
            UserGuideUITask userGuideTask = UIManager.Instance.FindUITaskWithName(UserGuideUITask.TaskName, true) as UserGuideUITask;
            // Returns 0 when the guide task cannot be found, the same value used for "no current
            // step".
            if (userGuideTask == null)
                return 0;
            return userGuideTask.CurrUserGuideStepId;
        }

        #region 对_userGuideStepFuncDict字典列表的函数

        protected Func<UITaskBase, int, UserGuidePrepare4StepResultType> GetPrepare4StepFuncByStepName(string stepName)
        {
            UserGuideStepFuncInfo stepFuncInfo = GetUserGuideStepFuncInfo(stepName);
            if (stepFuncInfo != null && stepFuncInfo.Prepare4Step != null)
                return stepFuncInfo.Prepare4Step;
            // A null return means no step-specific prepare check. Prepare4Step then falls back to
            // Execute.
            return null;
        }

        protected Action<UITaskBase, ConfigDataUserGuideStepInfo, UserGuideStepInfo> GetPrepare4StepExecFuncByStepName(string stepName)
        {
            UserGuideStepFuncInfo stepFuncInfo = GetUserGuideStepFuncInfo(stepName);
            if (stepFuncInfo != null && stepFuncInfo.Prepare4StepExec != null)
                return stepFuncInfo.Prepare4StepExec;
            // Step names without their own exec function use the default preparation, which sets
            // the input and the operation area.
            return DefaultPrepare4StepExec;
        }

        protected Action<UITaskBase, UserGuideStepInfo> GetEndFuncByStepName(string stepName)
        {
            UserGuideStepFuncInfo stepFuncInfo = GetUserGuideStepFuncInfo(stepName);
            if (stepFuncInfo != null && stepFuncInfo.OnUserGuideStepEnd != null)
                return stepFuncInfo.OnUserGuideStepEnd;
            // Step names without their own end function move on to NextStepId through the default
            // handler.
            return DefaultOnUserGuideStepEnd;
        }

        protected UserGuideStepFuncInfo GetUserGuideStepFuncInfo(string stepName)
        {
            UserGuideStepFuncInfo stepFuncInfo;
            if (m_userGuideStepFuncDict.TryGetValue(stepName, out stepFuncInfo))
                return stepFuncInfo;
            return null;
        }

        protected static UserGuideStepInfo CreateUserGuideStepInfoFromStepId(UITaskBase targetUITask, int stepId)
        {
            ConfigDataUserGuideStepInfo stepConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataUserGuideStepInfo(stepId);
            // A missing config entry is logged, and null is returned instead of a step info.
            if (stepConfigInfo == null)
            {
                UserGuideDebug("Get GetConfigDataUserGuideStepInfo Fail: id " + stepId);
                return null;
            }

            LogicUserGuideStepInfo stepInfo = new LogicUserGuideStepInfo();
            stepInfo.m_stepId = stepConfigInfo.ID;
            stepInfo.m_useNPCChat = stepConfigInfo.UseNPCChat;
            stepInfo.m_npcChatDummyIndex = stepConfigInfo.NPCChatDummyIndex;
            stepInfo.m_npcChatOffset = new Vector2(stepConfigInfo.NpcChatOffsetX, stepConfigInfo.NpcChatOffsetY);
            stepInfo.isShowOperationAreaEffect = stepConfigInfo.ShowOpreationAreaEffect;
            stepInfo.OpreationAreaEffectMode = stepConfigInfo.OpreationAreaEffectMode;
            stepInfo.isStepEndByOpreatorAreaClick = stepConfigInfo.EndStepWithOperatorAreaClick;
            stepInfo.isShowMaskPanel = stepConfigInfo.ShowMaskPanel;
            stepInfo.m_customLayerAssetPath = stepConfigInfo.CustomLayerAssetPath;
            stepInfo.m_targetTask = targetUITask;
            // The path list is copied item by item, so the step info holds its own list rather
            // than the config's list.
            stepInfo.m_customLayerCopyPathList = new List<string>();
            foreach (var item in stepConfigInfo.CustomLayerCopyPathList)
                stepInfo.m_customLayerCopyPathList.Add(item);

            stepInfo.isShowOperationNotice = stepConfigInfo.ShowOpreationNoticeEffect;
            stepInfo.m_autoStopTime = stepConfigInfo.AutoStopTime;
            stepInfo.m_pageList = new List<UserGuideStepInfo.IPageInfo>();
            foreach (var item in stepConfigInfo.PageList)
            {
                PageInfo eachPageInfo = new PageInfo();
                // A page shows NPC dialogue only when both the dialogue id and the talker id are
                // non-zero. Otherwise the page carries no dialogue.
                if (item.DialogID != 0 && item.NpcTalkerId != 0)
                {
                    eachPageInfo.m_isShowNPCDialog = true;
                    eachPageInfo.m_dialogStr = NPCChatHelper.GetDialogContent(item.DialogID, null, 0, null);
                    eachPageInfo.m_npcName = NPCChatHelper.GetNpcNameByNpcDNId(0, 0, item.NpcTalkerId, 0);
                    eachPageInfo.m_dialogAudioPath = NPCChatHelper.GetDialogAudioResPathById(item.DialogID);
                    eachPageInfo.m_isRemoteNPC = NPCChatHelper.GetIsRemoteNpc(item.DialogID);
                    // NPC chat mode uses the head icon. The other mode uses the body icon and also
                    // loads the answer text.
                    if (stepInfo.m_useNPCChat)
                    {
                        eachPageInfo.m_npcIconPath = NPCChatHelper.GetNpcHeadIconPathByNpcDNId(0, 0, item.NpcTalkerId, 0);
                    }
                    else
                    {
                        eachPageInfo.m_npcIconPath = NPCChatHelper.GetNpcBodyIconPathByNpcDNId(0, 0, item.NpcTalkerId, 0);
                        eachPageInfo.m_dialogChooseAnswerStr = NPCChatHelper.GetDialogAnswer(item.DialogID);
                    }
                }
                else
                {
                    eachPageInfo.m_isShowNPCDialog = false;
                }

                stepInfo.m_pageList.Add(eachPageInfo);
            }
            return stepInfo;
        }

        protected static ConfigDataUserGuideStepInfo GetSavePointUserGuideStepByGroupId(int groupId)
        {
            var idToInfo = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataUserGuideStepInfo();
            foreach (var item in idToInfo)
            {
                // The first save point found in enumeration order is used. A group is expected to
                // have one.
                if (item.Value.GroupId == groupId && item.Value.IsSavePoint)
                    return item.Value;
            }
            return null;
        }

        #endregion 对_userGuideStepFuncDict字典列表的函数   

        #region 其他字段及方法

        protected void ClearCurrUserGuideStepInfo(bool isClearGroupInfo = false)
        {
            UserGuideDebug("UserGuideUItask, ClearCurrUserGuideStepInfo");
            // 判定是否已经到Group的结尾
            bool isGroupStop = IsLastStepInGroup(CurrUserGuideStepId);

            // An explicit group clear or reaching the last step of the group ends the group and
            // pauses this task. Otherwise only the guide panel is hidden, and the group stays
            // current for its next step.
            if (isClearGroupInfo || isGroupStop)
            {
                UserGuideDebug(string.Format("UserGuide group id = {0} stopped", CurrUserGuideGroupId));
                CurrUserGuideGroupId = 0;
                CurrUserGuideGroupConfigInfo = null;
                Pause();
            }
            else
            {
                this.m_mainCtrl.ShowUserGuidePanel(false);
            }

            // Either handler may be registered, so both are removed. The stored task name is the
            // only sign that a wait is pending.
            if (!string.IsNullOrEmpty(CurrWaitForNotifyTaskName))
            {
                UIManager.Instance.EventOnUITaskNotify -= OnUITaskNotifyForPrepare;
                UIManager.Instance.EventOnUITaskNotify -= OnUITaskNotifyForStepEnd;
                CurrWaitForNotifyTaskName = string.Empty;
                CurrWaitForNotifyDesc = string.Empty;
                CurrWaitForNotifyStepInfo = null;
            }
            m_currStepInfo = null;
            m_currPageIndex = 0;
            m_dragBeginStartPosition = Vector2.zero;
            m_isCurrStepDragEnd = false;
            m_onEndAction = null;
            CurrUserGuideStepId = 0;
            CurrUserGuideStepConfigInfo = null;

            // DateTime.MinValue resets the auto-stop deadline for the next step.
            m_autoStopOutTime = DateTime.MinValue;

            // Input is always turned back on at the end, so a clear during a notify wait cannot
            // leave the UI blocked.
            EnableGlobalUIInputByUserGuide(true);
        }

        #endregion 其他字段及方法
    }
}
