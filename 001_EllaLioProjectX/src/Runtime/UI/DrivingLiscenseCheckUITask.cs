/*
 * Runs a driving-license check screen for one passive skill at one level. The skill id and level
 * are read from the intent to build the skill object and its quest config, and every icon path the
 * screen needs is gathered for preloading. Three controllers on two scene layers show the quest
 * info, the license ability list and a ship-type limit panel. The check button sends a network
 * request and, on success, starts a strike for the returned quest instance; the strike-source
 * hooks at the end pause this task before other screens take over. An optional non-forced guide
 * highlights the check button after the window's show animation. A license-upgrade notification
 * from the player context reruns the update pipeline; that subscription is added on init and
 * resume and removed on pause and stop.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.Utils;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The task implements the strike-source interface, and QuestStrike passes the task itself to
    /// CommonStrikeUtil.StrikeForQuest; OnStrikeEnd and the two Before... hooks near the end of the
    /// class are the members this task offers to that strike flow.
    /// </summary>
    public class DrivingLiscenseCheckUITask : UITaskBase, global::EllaLio.ProjectX.Common.Client.CommonStrikeUtil.IStrikeSrcUITask
    {
        public DrivingLiscenseCheckUITask(string name)
            : base(name)
        {
        }
        /// <summary>
        /// Steps of the optional guide: Start is set when a guide quest param arrives in the
        /// intent, StartCheck is the step that highlights the check button, and None means no guide
        /// is running; GetNextGuideState moves between them.
        /// </summary>
        private enum GuideState{
            None,
            Start,
            StartCheck,
        }

        /// <summary>
        /// Returns the started task, or null if the UI manager could not start it.
        /// </summary>
        public static Task StartDrivingLiscenseCheckUITask(
            UIIntent intent,
            int id,
            int level,
            Action<bool> onEnd = null
            , IUIBackgroundManager backgroundManager = null
            )
        {
            // A returnable intent keeps the caller's intent, so OnBackButtonClick can later return
            // to it; id and level go under the keys that UpdateDataCache reads back as ints.
            UIIntentReturnable newIntent = new UIIntentReturnable(intent, TaskName);
            newIntent.SetParam(ParamKey_ID, id);
            newIntent.SetParam(ParamKey_Level, level);
            newIntent.SetParam(ParamKey_BackgroundManager, backgroundManager);

            UITaskBase uiTask = UIManager.Instance.StartUITask(newIntent, true, false, null, onEnd);
            // On failure the error is logged and onEnd(false) is called, so a caller waiting on
            // the callback still gets an answer.
            if (uiTask == null)
            {
                Debug.LogError("Start DrivingLiscenseCheckUITask failed!!");
                if (onEnd != null)
                {
                    onEnd(false);
                }
            }
            return uiTask;
        }

        protected override void OnStop()
        {
            // Listeners are removed so that a stopped task no longer receives button clicks or
            // controller events.
            m_mainCtrl.SetButtonClickListener("StartCheckButton", null);
            m_mainCtrl.SetButtonClickListener("CloseButton", null);
            m_mainCtrl.SetButtonClickListener("AllowInShipButton", null);
            m_mainCtrl.SetButtonClickListener("BackButton", null);

            m_mainCtrl.EventOnRecommendItemClick -= OnItemClick;
            m_mainCtrl.EventOnRewardItemClick -= OnItemClick;
            m_mainCtrl.EventOnLossWarningButtonClick -= OnLossWarningButtonClick;

            if (PlayerCtx != null)//double check for game logout while task end
            {
                PlayerCtx.EventOnDrivingLicenseUpgradeNtf -= OnDrivingLicenseUpgradeNtf;
            }
            
            base.OnStop();
        }

        protected override void OnPause()
        {
            // While paused, upgrade notifications must not rerun this task's pipeline; OnResume
            // subscribes again.
            PlayerCtx.EventOnDrivingLicenseUpgradeNtf -= OnDrivingLicenseUpgradeNtf;

            base.OnPause();
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (intent is UIIntentCustom)
            {
                // The background manager is read again from the resuming intent, which may differ
                // from the one used at start, and it is told this task is back by TaskName.
                m_backgroundManager = (intent as UIIntentCustom).GetClassParam<IUIBackgroundManager>(ParamKey_BackgroundManager);

                if (m_backgroundManager != null)
                {
                    m_backgroundManager.OnReEnterBackground(TaskName);
                }
            }

            if (MainLayer.State != SceneLayerBase.LayerState.InStack)//兼容任务恢复
            {
                // Same layer order as the first start: the main layer, then the ship-group layer
                // (index 1), which InitAllUIControllers pushes after the base creates the
                // controllers.
                SceneManager.Instance.PushLayer(MainLayer);
                SceneManager.Instance.PushLayer(m_layerArray[1]);
            }

            SceneManager.Instance.Enable3DLayerBlur(true);

            PlayerCtx.EventOnDrivingLicenseUpgradeNtf += OnDrivingLicenseUpgradeNtf;

            return base.OnResume(intent, onPipelineEnd);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // Returning true makes the base call UpdateDataCache on every pipeline, so a resume
            // with a new intent reads id and level again.
            return true;
        }

        protected override void UpdateDataCache()
        {
            UIIntentCustom intentCustom = m_currIntent as UIIntentCustom;
            if (intentCustom != null)
            {
                // Level is 1-based when indexing the quest id list: level 1 reads
                // DrivingLicenseQuestIdList[0], level 3 reads [2]; level 0 would give index -1 and
                // throw.
                m_lbskillInfo = new LBPassiveSkill(intentCustom.GetStructParam<int>(ParamKey_ID),
                    intentCustom.GetStructParam<int>(ParamKey_Level
                ));
                m_questConfigInfo = ConfigDataLoader.GetConfigDataQuestInfo(m_lbskillInfo.GetConfPassiveSkill().DrivingLicenseQuestIdList[m_lbskillInfo.GetLevel() - 1]);
                m_backgroundManager = intentCustom.GetClassParam<IUIBackgroundManager>(ParamKey_BackgroundManager);
            }

            // The guide step runs after the base cache update and looks at the same pipeline flags
            // to decide whether to read the guide param.
            base.UpdateDataCache();

            UpdateDataCache_NotForceUserGuide();
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// The paths gathered here are loaded before UpdateView, and the controllers receive them
        /// through m_dynamicResCacheDict; a missing path leaves its icon without a loaded sprite.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var resList = new List<string>();
            //General
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                // Common item icon resources are added only on the init pipeline, not on resume or
                // update pipelines.
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resList);
            }
            //FactionIcon
            var driveItemInfo = m_lbskillInfo.GetDrivingLicenseInfo();

            // Same quest config as m_questConfigInfo, looked up again here; it supplies the quest
            // icon, recommend items and rewards below.
            ConfigDataQuestInfo questInfo = ConfigDataLoader.GetConfigDataQuestInfo(m_lbskillInfo.GetConfPassiveSkill().DrivingLicenseQuestIdList[m_lbskillInfo.GetLevel() - 1]);
            string path = CommonUIUtil.GetFactionIconInDriving(driveItemInfo.GrandFaction);

            resList.Add(path);

            //Quest
            string questIconPath = CommonLogicUtil.GetIconSpriteResFullPath(
                "Assets/GameProject/RuntimeAssets/UI/FunUIImages/",
                questInfo.IconResPath);
            // Duplicate checks are done for the quest icon, ships, recommend items and rewards;
            // node, tech and faction icons are added without one, so the list may repeat a path.
            if (!string.IsNullOrEmpty(questIconPath) && !resList.Contains(questIconPath))
            {
                resList.Add(questIconPath);
            }
            //Icon
            for (int i = 0; i < driveItemInfo.MaxLevel; i++)
            {
                resList.Add(CommonUIUtil.GetLicenseNodeIcon(driveItemInfo.GrandFaction, driveItemInfo.Type, i + 1));
            }
            //Ship
            foreach (var shipId in driveItemInfo.DependsOnShips)
            {
                var iconPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Ship, shipId);

                if (!string.IsNullOrEmpty(iconPath) && !resList.Contains(iconPath))
                {
                    resList.Add(iconPath);
                }
            }
            //Tech
            foreach (var techInfo in m_lbskillInfo.GetConfPassiveSkillLevelConfInfo().DependTechList)
            {
                var confTechInfo = ConfigDataLoader.GetConfigDataTechInfo(techInfo.Id);
                var techIconPath = CommonLogicUtil.GetIconSpriteResFullPath(
                        "Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/",
                        confTechInfo.IconArtResString);
                resList.Add(techIconPath);
            }
            //GrandFaction
            foreach (var na in m_questConfigInfo.GrandFactionLimit)
            {
                resList.Add(CommonUIUtil.GetFactionIconInDriving(na));
            }
            //Card & Quest
            foreach (var item in questInfo.RecommendItemInfoList)
            {
                var iconPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(item.ItemType, item.ConfigId);
                
                if (!string.IsNullOrEmpty(iconPath) && !resList.Contains(iconPath))
                {
                    resList.Add(iconPath);
                }
            }

            foreach (var item in questInfo.RewardList)
            {
                var path1 = QuestUIHelper.GetQuestRewardIconResPathWithInfo(item);
                if (!string.IsNullOrEmpty(path1) && !resList.Contains(path1))
                {
                    resList.Add(path1);
                }
            }
            return resList;
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // The base has created the controllers by this point; the ship-group layer is pushed
            // on top of the main layer.
            SceneManager.Instance.PushLayer(m_layerArray[1]);

            if (m_uiCtrlArray.Length != 0)
            {
                // Indexes follow m_uiCtrlDescArray: 0 is the main controller, 1 the ability list,
                // 2 the ship-group panel.
                m_mainCtrl = m_uiCtrlArray[0] as DrivingLiscenseCheckUIController;
                m_drivingAbiltyCtrl = m_uiCtrlArray[1] as DrivingAbilityItemListUIController;
                m_allowInShipCtrl = m_uiCtrlArray[2] as AllowInShipGroupUIController;

                m_mainCtrl.SetButtonClickListener("StartCheckButton", OnCheckButtonClick);
                m_mainCtrl.SetButtonClickListener("CloseButton", OnCloseButtonClick);
                m_mainCtrl.SetButtonClickListener("BackButton", OnBackButtonClick);
                m_mainCtrl.SetButtonClickListener("m_skipButton", OnSkipButtonClick);
                m_mainCtrl.SetButtonClickListener("AllowInShipButton", OnAllowInShipTypeButtonClick);
                m_allowInShipCtrl.SetButtonClickListener("BGButton", OnBGButtonClick);
                m_mainCtrl.EventOnLossWarningButtonClick += OnLossWarningButtonClick;
                m_mainCtrl.EventOnRecommendItemClick += OnItemClick;
                m_mainCtrl.EventOnRewardItemClick += OnItemClick;
            }

            // Matched by the unsubscribe calls in OnPause and OnStop.
            PlayerCtx.EventOnDrivingLicenseUpgradeNtf += OnDrivingLicenseUpgradeNtf;
        }

        protected override void UpdateView()
        {
            // The controller and data updates run on every pipeline, including those started by
            // upgrade notifications.
            m_mainCtrl.UpdateDrivingQuestInfo(m_questConfigInfo, m_dynamicResCacheDict);
            m_mainCtrl.UpdateDrivingInfo(m_lbskillInfo, m_dynamicResCacheDict);

            //skills
            m_drivingAbiltyCtrl.UpdateDrivingAbilityItemList(m_lbskillInfo.GetDrivingLicenseInfo(), m_lbskillInfo.GetLevel(), m_drivingAbiltyCtrl.transform, m_dynamicResCacheDict);

            // The show animation, panel placement and guide trigger run only when the window first
            // opens or is resumed.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                UIProcess mainWindowShowProcess = m_mainCtrl.CreateMainWindowProcess(true, false, true, UIProcess.ProcessExecMode.Parallel);
                // The guide starts only after the show animation ends, so the highlight targets
                // the check button in its final place.
                PlayUIProcess(mainWindowShowProcess, true, (p, r) => 
                {
                    if (m_currGuideState == GuideState.Start)
                    {
                        ShowNotForceUserGuide();
                    }
                }, false);

                // The ship-type panel is placed at an anchor taken from the main controller each
                // time the window is shown.
                m_allowInShipCtrl.SetPostion(m_mainCtrl.GetShipAllowInInfoAnchorPosition());
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this,
                    UserGuideTriggerPoint.UserGuideTriggerPoint_EnterDrivingLicenseCheckUI);
            }
        }

        /// <summary>
        /// Sends the check request with the skill's config id and level; a network error ends
        /// silently, a nonzero ack shows the error tip, and zero starts a strike for the returned
        /// quest instance id.
        /// </summary>
        public void OnCheckButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            var dlQuestNetWork = new DrivingLiscenseCheckQuestNetWork(m_lbskillInfo.GetConfId(), m_lbskillInfo.GetLevel());
            
            dlQuestNetWork.EventOnStop += (Task task) =>
            {
                var networkResult = task as DrivingLiscenseCheckQuestNetWork;
                if (networkResult.IsNetworkError)
                {
                    return;
                }
                if (networkResult.AckResult != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(networkResult.AckResult, true);
                }
                else
                {
                    QuestStrike(networkResult.QuestInstanceId);
                }
            };
            dlQuestNetWork.Start(null, null);
        }

        private void QuestStrike(int questInstanceId)
        {
            // The background manager is passed on so the strike flow can keep using the same
            // background.
            CommonStrikeUtil.StrikeForQuest(this, questInstanceId, false, null, null
                , m_backgroundManager
                );
        }

        /// <summary>
        /// Plays the hide animation, then pauses and returns to the task held in the returnable
        /// intent; if the intent is not returnable, the task only pauses.
        /// </summary>
        public void OnBackButtonClick(UIControllerBase ctrl)
        {
            UIProcess closeProcess = m_mainCtrl.CreateMainWindowProcess(
                                          false, false, true, UIProcess.ProcessExecMode.Parallel);
            PlayUIProcess(closeProcess, true, (p, r) =>
            {
                Pause();

                UIIntentReturnable intentReturnable = m_currIntent as UIIntentReturnable;
                if (intentReturnable != null)
                {
                    UITaskBase uiTask = UIManager.Instance.ReturnUITask(
                        intentReturnable.PrevTaskIntent);
                    if (uiTask == null)
                    {
                        Debug.LogError("DrivingLiscenseCheckUITask::OnCloseButtonClick::Return To "
                            + intentReturnable.PrevTaskIntent.TargetTaskName + " Fail !");
                    }
                }
            }, false);
        }

        /// <summary>
        /// Unlike Back, Close goes to the basic UI task rather than the previous one.
        /// </summary>
        protected void OnCloseButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            UIProcess closeProcess = m_mainCtrl.CreateMainWindowProcess(
                                          false, false, true, UIProcess.ProcessExecMode.Parallel);
            PlayUIProcess(closeProcess, true, (p, r) =>
            {
                CommonUITaskHelper.ReturnToBasicUITask(null);
            }, false);
        }

        /// <summary>
        /// Opens the tech upgrade screen for the first dependent tech; an empty list does nothing.
        /// </summary>
        private void OnSkipButtonClick(UIControllerBase ctrl)
        {
            if (m_lbskillInfo.GetConfPassiveSkillLevelConfInfo().DependTechList.Count <= 0)
            {
                return;
            }

            if (TechUIHelper.StartTechUpgradeUIById(
                m_lbskillInfo.GetConfPassiveSkillLevelConfInfo().DependTechList[0].Id
                , CurrentIntent
                , m_backgroundManager
            ))
            {
                // The task pauses only when the tech screen actually started, so a failed start
                // leaves this screen active.
                Pause();
            }
        }

        /// <summary>
        /// Handles both recommend and reward item clicks: recommend items use the pivot position
        /// and show resources, while reward items use the input position and hide them.
        /// </summary>
        private void OnItemClick(UIControllerBase ctrl, bool isRecommondItem)
        {
            Debug.Log("DrivingLicenseInfoUITask::OnShipIconClick");

            if (!IsUIInputEnable)
            {
                return;
            }

            var item = (ctrl as CommonItemIconUIController).ItemData as ItemInfo;
            ShowItemSimpleInfoPanel(item
                , m_mainCtrl.GetItemSimpleInfoPosition(isRecommondItem) 
                , isRecommondItem
                , isRecommondItem ? ItemSimpleInfoUITask.PositionType.Pivot : ItemSimpleInfoUITask.PositionType.UseInput
            );
        }

        private void OnAllowInShipTypeButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            // The panel lists the ship types allowed by the quest's ShipTypeLimit.
            CommonUIStateEffectProcess process = m_allowInShipCtrl.ShowAllowInShipTypePanel(m_questConfigInfo.ShipTypeLimit);
            PlayUIProcess(process, true, null, false);
        }

        private void OnBGButtonClick(UIControllerBase ctrl)
        {
            // A click on the background plays the panel's effect process and hides the panel's
            // object after that process ends.
            CommonUIStateEffectProcess process = m_allowInShipCtrl.GetEffectProcess();
            PlayUIProcess(process, true, (UIProcess Process, bool bo) =>
            {
                m_allowInShipCtrl.gameObject.SetActive(false);
            }, false);
        }

        protected void OnLossWarningButtonClick(bool isDanger)
        {
            LossWarningWindowUITask.ShowLossWarningWindowUITask(isDanger
                , m_mainCtrl.GetLossWarningWindowDummyPos()
                , Vector2.zero, 0
                , LossWarningWindowUITask.LossWarningWindowPos.UseInput
            );
        }

        /// <summary>
        /// Works as a toggle: clicking the item whose panel is already open, matched by type and
        /// config id, clears the panel reference instead of opening a new one; a null item is
        /// ignored.
        /// </summary>
        protected void ShowItemSimpleInfoPanel(ItemInfo itemInfo
            , Vector3 pos, bool showResource
            , ItemSimpleInfoUITask.PositionType posType = ItemSimpleInfoUITask.PositionType.UseInput)
        {
            if (itemInfo == null)
            {
                return;
            }

            if (m_itemSimpleInfoUITask != null
                && m_itemSimpleInfoUITask.IsTheSameItem(itemInfo.m_type, itemInfo.m_configId))
            {
                CloseItemSimpleInfoPanel();
                return;
            }

            FakeLBStoreItem lbStoreItem = new FakeLBStoreItem(itemInfo);

            string style = "OnlyDetail";
            // Items without detail info get the "NoButton" style; the others get "OnlyDetail".
            if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(lbStoreItem))
            {
                style = "NoButton";
            }

            m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(
                lbStoreItem, m_currIntent, true, pos, style, posType, showResource,
                null, m_backgroundManager
                );
            if (m_itemSimpleInfoUITask != null)
            {
                // Other listeners are cleared first, so the new panel only notifies this task,
                // which pauses when the panel moves on to another task.
                m_itemSimpleInfoUITask.UnregisterAllEvent();
                m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
            }
        }

        protected void CloseItemSimpleInfoPanel()
        {
            // Only the stored reference is dropped, so the next item click starts a new panel.
            if (m_itemSimpleInfoUITask != null)
            {
                m_itemSimpleInfoUITask = null;
            }
        }

        protected void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            Pause();
        }

        /// <summary>
        /// Any upgrade notification reruns the pipeline, whatever its skill id and level; the data
        /// cache is rebuilt from the intent's id and level, not from these arguments.
        /// </summary>
        protected void OnDrivingLicenseUpgradeNtf(int skillID, int skillLevel)
        {
            StartUpdatePipeLine();
        }

        private ProjectXPlayerContext PlayerCtx
        {
            // The cast yields null when no ProjectX player context is present, which is why OnStop
            // checks it.
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }

        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }
        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }

        /// <summary>
        /// Same as StartDrivingLiscenseCheckUITask but also stores the guide quest info, which
        /// turns the guide on; it has no end callback and returns null if the start fails.
        /// </summary>
        public static DrivingLiscenseCheckUITask StartDrivingLiscenseCheckUITaskForNotForceGuide(
           UIIntent intent,
           int id,
           int level,
           LBProcessingQuestBase questInfo
            , IUIBackgroundManager backgroundManager = null
           )
        {
            UIIntentReturnable newIntent = new UIIntentReturnable(intent, TaskName);
            newIntent.SetParam(ParamKey_ID, id);
            newIntent.SetParam(ParamKey_Level, level);
            newIntent.SetParam(ParamKey_UserGuideQuestInfo, questInfo);
            newIntent.SetParam(ParamKey_BackgroundManager, backgroundManager);

            DrivingLiscenseCheckUITask uiTask = UIManager.Instance.StartUITask(newIntent, true) as DrivingLiscenseCheckUITask;
            return uiTask;
        }


        /// <summary>
        /// Start moves to StartCheck; StartCheck clears the guide and gives None, and None stays
        /// None, so the highlight step is reached once for each Start.
        /// </summary>
        private GuideState GetNextGuideState()
        {
            switch (m_currGuideState)
            {
                case GuideState.Start:
                    return GuideState.StartCheck;
                case GuideState.StartCheck:
                    ResetGuideState();
                    return GuideState.None;
                default:
                    break;
            }
            return GuideState.None;
        }

        private void UpdateDataCache_NotForceUserGuide()
        {

            // The guide param is read only when the window opens or resumes, not on update
            // pipelines.
            if (m_currPipeLineCtx.m_isInitPipeLine
                || m_currPipeLineCtx.m_isTaskResume
                )
            {
                m_userGuideQuestInfo = null;

                var intentCustom = m_currIntent as UIIntentCustom;

                if (intentCustom != null)
				{
					object param = null;
					if (intentCustom.TryGetParam (ParamKey_UserGuideQuestInfo, out param))
					{
						m_userGuideQuestInfo = param as LBProcessingQuestBase;
						// The param is set to null after reading, so a later resume with this
						// intent finds null and resets the guide instead of starting it again.
						intentCustom.SetParam (ParamKey_UserGuideQuestInfo, null);
					}

					if (m_userGuideQuestInfo != null)
					{
						m_currGuideState = GuideState.Start;
					}
					else
					{
						ResetGuideState ();
					}
				}
            }
        }

        private void ShowNotForceUserGuide()
        {
            // A running forced guide takes precedence, and the non-forced guide is dropped.
            if (UserGuideUITask.IsInUserGuide())
            {
                ResetGuideState();
                return;
            }
            m_currGuideState = GetNextGuideState();
            switch (m_currGuideState)
            {
                case GuideState.StartCheck:
                    // The check button's transform is highlighted through the repeatable guide
                    // task, using the main layer's camera.
                    RectTransform targetNew = m_mainCtrl.StartCheckButton.transform as RectTransform;
                    RepeatableUserGuideUITask.StartRepeatableUserGuideUITask
                        (MainLayer.LayerCamera, targetNew, OnClickReturn4NotForceUserGuide,true );
                    break;
                default:
                    break;
            }
            return;
        }
        private void OnClickReturn4NotForceUserGuide(bool result)
        {
            // A false result ends the guide; a true result leaves the state at StartCheck.
            if (result == false)
            {
                ResetGuideState();
            }
        }

        private void ResetGuideState()
        {
            m_currGuideState = GuideState.None;
            m_userGuideQuestInfo = null;
        }

        public void OnStrikeEnd(bool success)
        {
            // On success the task pauses unless already paused, and if the character is in space
            // the flow returns to the solar system UI; on failure nothing is done.
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (success)
            {
                if (State != Task.TaskState.Paused)
                {
                    Pause();
                }
                if (playerContext.GetLBCharacter().IsInSpace())
                {
                    CommonStrikeUtil.ReturnToSolarSystemUITask();
                }
            }
        }

        public void BeforeEnterSpaceStationUITask(Action onEnd)
        {
            // The task pauses before the callback is called, so the next screen starts while this
            // one is already paused.
            Pause();
            onEnd();
        }

        public void BeforeChooseShipForStrike(Action<UIIntent, bool> onEnd)
        {
            Pause();
            // The current intent is passed back so the ship selection flow knows which task
            // started it.
            onEnd(CurrentIntent, false);
        }

        #region UI CallBack logic        

        /// <summary>
        /// The skill, its quest config and the background manager are set in UpdateDataCache and
        /// read by the resource collection, the view and the click handlers.
        /// </summary>
        LBPassiveSkill m_lbskillInfo;
        ConfigDataQuestInfo m_questConfigInfo;
        /// <summary>
        /// Set when an item info panel is opened and used to detect a repeated click on the same
        /// item.
        /// </summary>
        ItemSimpleInfoUITask m_itemSimpleInfoUITask;
        IUIBackgroundManager m_backgroundManager;


        AllowInShipGroupUIController m_allowInShipCtrl;
        DrivingLiscenseCheckUIController m_mainCtrl;
        DrivingAbilityItemListUIController m_drivingAbiltyCtrl;



        /// <summary>
        /// Shared by both starters, OnResume and UpdateDataCache to store and read the background
        /// manager.
        /// </summary>
        public const string ParamKey_BackgroundManager = "BackgroundManager";
        /// <summary>
        /// Index 0 is the main layer and index 1 the ship-group layer, which InitAllUIControllers
        /// and OnResume push by that index.
        /// </summary>
        private LayerDesc[] m_layerDescArray = new LayerDesc[]
    {
            //Main asset and layer
            new LayerDesc()
            {                
                m_layerName = "DrivingLicenseCheckUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Commander_ABS/DrivingCheckUIPrefab.prefab",
                m_isUILayer = true,
            },
            new LayerDesc()
            {                
                m_layerName = "DrivingLicenseAllowInShipGroupUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/AllowInShipGroupUIPrefab.prefab",
                m_isUILayer = true,
            }
    };
        /// <summary>
        /// InitAllUIControllers casts the created controllers by position, so the order of these
        /// entries must stay in step with it.
        /// </summary>
        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc()
            {
                m_attachLayerName = "DrivingLicenseCheckUILayer",
                m_attachPath = "DrivingCheckUIPrefab",
                m_ctrlTypeDNName = new TypeDNName(
                    "Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DrivingLiscenseCheckUIController"),
                m_ctrlName = "DrivingLiscenseCheckUIController",
            },
             new UIControllerDesc()
            {
                m_attachLayerName = "DrivingLicenseCheckUILayer",
                m_attachPath = "DrivingCheckUIPrefab/DrivingAbility/ScrollView/Viewport/Content",
                m_ctrlTypeDNName = new TypeDNName(
                    "Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DrivingAbilityItemListUIController"),
                m_ctrlName = "DrivingAbilityItemListUIController",
            },
            new UIControllerDesc()
            {
                m_attachLayerName = "DrivingLicenseAllowInShipGroupUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName(
                    "Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.AllowInShipGroupUIController"),
                m_ctrlName = "AllowInShipGroupUIController",
            },
        };
        #endregion

        public const string TaskName = "DrivingLiscenseCheckUITask";


        /// <summary>
        /// Read back as int struct params in UpdateDataCache.
        /// </summary>
        public static string ParamKey_ID = "DrivingLisceneId";
        public static string ParamKey_Level = "DrivingLisceneLevel";
        private LBProcessingQuestBase m_userGuideQuestInfo;
        private GuideState m_currGuideState;
        /// <summary>
        /// Private because only StartDrivingLiscenseCheckUITaskForNotForceGuide sets this value,
        /// and UpdateDataCache_NotForceUserGuide clears it after reading.
        /// </summary>
        const string ParamKey_UserGuideQuestInfo = "UserGuideQuestInfo";
        private static Action<EllaLio.ZendaNex.Runtime.UI.UIProcess, System.Boolean> pst = null;
    }
}
