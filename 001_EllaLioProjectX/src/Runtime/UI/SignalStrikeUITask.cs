/*
 * Drives the screen where the player picks hired captains to send on a delegated signal mission. A
 * static entry point builds an intent carrying the signal, and OnStart and OnResume read it back
 * into fields. The base task's pipeline then runs the overridden hooks that rebuild the captain
 * cache, collect icons to load, bind controllers and draw the view. Selecting a captain, changing
 * the sort, toggling the only-selected filter or using quick form changes the cache or the
 * selected id list, raises a pipeline mask and calls StartUpdatePipeLine, so the same hooks redraw
 * the screen. Confirming runs client-side checks before a strike request is sent. Closing the
 * screen and a successful strike both pause the task and then invoke the single end callback.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// UI task with a main layer and a dialog layer; its state lives in the private fields at the
    /// end of the class and is cleared on pause and stop.
    /// </summary>
    public class SignalStrikeUITask : UITaskBase
    {
        /// <summary>
        /// Reasons for a pipeline run, passed as ints to the current pipeline context by
        /// EnablePipelineStateMask and read back with IsPipelineStateMaskNeedUpdate, so each hook
        /// can tell why it is running and skip work.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            /// <summary>
            /// Raised only by UpdateDataCache on the initial or resume run, so captain icons are
            /// collected for loading only then.
            /// </summary>
            IsNeedLoadDynamicRes = 0,
            IsResumeTask,
            IsCaptainSortTypeChanged,
            IsOnlyShowSelectedChanged,
            /// <summary>
            /// Raised by manual selection and by all three quick form paths; with the filter off it
            /// makes UpdateView refresh only the selection state instead of the whole list.
            /// </summary>
            IsCaptainSelectionChanged,
        }

        /// <summary>
        /// Values are cast to and from the sort dropdown index (Attack = 0, Collecting = 1) in
        /// OnCaptainSortTypeChanged and UpdateView, so their order must match the dropdown. The
        /// transport comparer has no entry here and is used only by the transport quick form.
        /// </summary>
        protected enum CaptainSortType
        {
            Attack,
            Collecting,
        }

        /// <summary>
        /// Intent parameter keys: StartSignalStrikeUITask sets only the signal key, while
        /// GetParamDataFromUIIntent reads both.
        /// </summary>
        public static string ParamKey_DelegateSignal = "DelegateSignal";
        public static string ParamKey_MainUIIntent = "MainUIIntent";

        /// <summary>
        /// Same string as typeof(SignalStrikeUITask).Name, which the constructor passes to the
        /// base, so the intent and the task carry one name.
        /// </summary>
        public const string TaskName = "SignalStrikeUITask";

        /// <summary>
        /// The base name always comes from the type name, whatever is passed in.
        /// </summary>
        public SignalStrikeUITask(string name)
            : base(name: typeof(SignalStrikeUITask).Name)
        {
        }

        /// <summary>
        /// Both overrides hand the base the fixed description arrays declared below.
        /// </summary>
        protected override EllaLio.ZendaNex.Runtime.UI.UITaskBase.LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        protected override EllaLio.ZendaNex.Runtime.UI.UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }

        /// <summary>
        /// Position matters: index 0 is the main layer and index 1 the dialog layer, and
        /// InitLayerStateOnResume and InitLayerStateOnLoadAllResCompleted address m_layerArray by
        /// these positions.
        /// </summary>
        private EllaLio.ZendaNex.Runtime.UI.UITaskBase.LayerDesc[] m_layerDescArray =
        {
            new EllaLio.ZendaNex.Runtime.UI.UITaskBase.LayerDesc
            {
                m_layerName = "SignalStrike_MainUI", // MainUI这一层
                m_sortingOrder = 0,
                m_resPath = "GameProject/RuntimeAssets/UI/Prefabs/Layers/LayerSignalStrike_MainUI.prefab",
            },
            new EllaLio.ZendaNex.Runtime.UI.UITaskBase.LayerDesc
            {
                m_layerName = "SignalStrike_DialogUI",
                m_sortingOrder = 0,
                m_resPath = "GameProject/RuntimeAssets/UI/Prefabs/Layers/LayerSignalStrike_DialogUI.prefab",
                m_isAllowMutiInstance = false,
                m_isPushStack = true,
            },
        };

        /// <summary>
        /// Position matters: InitAllUIControllers casts m_uiCtrlArray[0] to the main controller and
        /// m_uiCtrlArray[1] to the allow-in-ship controller, so these entries must stay in this
        /// order.
        /// </summary>
        private EllaLio.ZendaNex.Runtime.UI.UITaskBase.UIControllerDesc[] m_uiCtrlDescArray =
        {
            new EllaLio.ZendaNex.Runtime.UI.UITaskBase.UIControllerDesc
            {
                m_ctrlName = "SignalStrikeUIController",
                m_ctrlTypeName = "SignalStrikeUIController",
                m_layerName = "SignalStrike_MainUI",
                m_subPath = "SignalStrikeUI/SignalStrikeUIPrefab.prefab",
                m_isPooled = false
            },
            new EllaLio.ZendaNex.Runtime.UI.UITaskBase.UIControllerDesc
            {
                m_ctrlName = "AllowInShipUIController",
                m_ctrlTypeName = "AllowInShipGroupUIController",
                m_layerName = "SignalStrike_DialogUI",
                m_subPath = "SignalStrikeUI/AllowInShipUIPrefab.prefab",
                m_isPooled = false
            },
        };

        /// <summary>
        /// Entry point for callers: packs the signal into a custom intent, starts the task through
        /// the UI manager, then attaches the end callback once the task object exists.
        /// </summary>
        public static void StartSignalStrikeUITask(LBSignalDelegateBase lbSignal, Action<bool> onPipeLineEnd, Action actionOnTaskEnd)
        {
            UIIntentCustom uiIntentCustom = new UIIntentCustom(TaskName);
            uiIntentCustom.SetParam(ParamKey_DelegateSignal, lbSignal);

            // The as-cast yields null both when StartUITask returns null and when it returns some
            // other task type; in either case the error is logged and no end action is attached.
            SignalStrikeUITask task = UIManager.Instance.StartUITask(uiIntentCustom, onPipeLineEnd: onPipeLineEnd) as SignalStrikeUITask;

            if (task == null)
            {
                Debug.LogError("Start SignalStrikeUITask fail");
                return;
            }

            task.SetTaskEndAction(actionOnTaskEnd);
        }

        /// <summary>
        /// Clearing first leaves exactly one handler, or none when taskEndAction is null, so
        /// repeated calls replace the callback instead of stacking it.
        /// </summary>
        public void SetTaskEndAction(Action taskEndAction)
        {
            EventOnTaskEnd = null;
            EventOnTaskEnd += taskEndAction;
        }

        public event Action EventOnTaskEnd;

        /// <summary>
        /// True only while the task is running and at least one cached captain passes
        /// CanBeSelected; an empty cache list gives false.
        /// </summary>
        public bool CaptainCanBeQuickForm()
        {
            if (State != ZendaNex.Runtime.TaskNs.Task.TaskState.Running)
            {
                return false;
            }

            foreach (LBStaticHiredCaptain captain in m_captainInfoCacheList)
            {
                if (CanBeSelected(captain))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Parameters are read before the base start so that m_delegateSignal and the sort type are
        /// set for the pipeline hooks.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            GetParamDataFromUIIntent(intent);

            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// ClearDataCache also sets EventOnTaskEnd to null, which is why the close and strike
        /// handlers copy the callback before calling Pause.
        /// </summary>
        protected override void OnPause()
        {
            ClearDataCache();
            base.OnPause();
        }

        /// <summary>
        /// The resume mask is raised first so that IsNeedUpdateDataCache and UpdateDataCache treat
        /// this run like an initial one, clearing the selection and reloading icons.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            EnablePipelineStateMask(PipeLineStateMaskType.IsResumeTask);

            InitLayerStateOnResume();

            GetParamDataFromUIIntent(intent);

            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Unbinds the main controller listeners installed in InitAllUIControllers, after the
        /// caches have been cleared.
        /// </summary>
        protected override void OnStop()
        {
            ClearDataCache();

            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("CloseButton", null);
                m_mainCtrl.SetButtonClickListener("QuickFormButton", null);
                m_mainCtrl.SetButtonClickListener("ConfirmButton", null);
                m_mainCtrl.SetButtonClickListener("TipsCancelButton", null);
                m_mainCtrl.SetButtonClickListener("TipsConfirmButton", null);
                m_mainCtrl.SetButtonClickListener("SignalTimeDetailButton", null);
                m_mainCtrl.SetButtonClickListener("HitTipWindowsBGButton", null);
                m_mainCtrl.SetToggleValueChangedListener("OnlyShowChosenToggle", null);
                m_mainCtrl.EventOnDropdownChanged -= OnCaptainSortTypeChanged;
                m_mainCtrl.EventOnCaptainItemSelectionButtonClick -= OnCaptainItemSelectionButtonClicked;
                m_mainCtrl.EventOnAllowInShipButtonClick -= OnAllowInShipGroupButtonClick;
            }

            base.OnStop();
        }

        /// <summary>
        /// Pushes each layer only when it is not already InStack, so resuming does not push a layer
        /// twice.
        /// </summary>
        private void InitLayerStateOnResume()
        {
            if (MainLayer.State != ZendaNex.Runtime.Scene.SceneLayerBase.LayerState.InStack)
                ZendaNex.Runtime.Scene.SceneManager.Instance.PushLayer(MainLayer);
            if (m_layerArray[1].State != ZendaNex.Runtime.Scene.SceneLayerBase.LayerState.InStack)
                ZendaNex.Runtime.Scene.SceneManager.Instance.PushLayer(m_layerArray[1]);
        }


        /// <summary>
        /// Any active filter forces a cache rebuild on every run: the filtered list holds only
        /// selected captains, so each selection change must rebuild it.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine ||
                IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsResumeTask) ||
                IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsCaptainSortTypeChanged) ||
                IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsOnlyShowSelectedChanged) ||
                m_isOnlyShowSelected)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the ship count limit and the sorted captain list from the signal, the player
        /// context and the current sort and filter state.
        /// </summary>
        protected override void UpdateDataCache()
        {
            // On an initial or resume run the selection starts empty and icons must be loaded for
            // the fresh list.
            if (m_currPipeLineCtx.m_isInitPipeLine || IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsResumeTask))
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsNeedLoadDynamicRes);
                m_selectedCaptainInsIdList.Clear();
            }

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsCaptainSortTypeChanged))
            {
                // A new sort order invalidates the old position, so the scroll anchor returns to
                // the top.
                m_currentSelectionIndex = 0;
            }

            m_currentSignalShipCountLimit = m_delegateSignal.GetConfInfo().ShipCountLimit;
            //修正配置后数值回退
            if (m_currentSignalShipCountLimit == 0)
            {
                m_currentSignalShipCountLimit = 5;
            }

            ProjectXPlayerContext PlayerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            int lbDelegateMissionShipCountMax = PlayerCtx.GetLBSignal().CalcDelegateMissionShipCountMax();
            // Example: a configured 0 becomes 5, then a player maximum of 3 caps it at 3; a
            // configured 2 with the same maximum stays 2.
            if (m_currentSignalShipCountLimit > lbDelegateMissionShipCountMax)
            {
                m_currentSignalShipCountLimit = lbDelegateMissionShipCountMax;
            }

            ProjectXPlayerContext playCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockHiredCaptainManagementClient captainManger = playCtx.GetLBHiredCaptainManagement() as LogicBlockHiredCaptainManagementClient;

            // Must come after the selection is cleared above, because the only-selected filter
            // reads m_selectedCaptainInsIdList while building the list.
            GetCaptainInfoSortedList();
        }

        /// <summary>
        /// Loading is requested only when UpdateDataCache raised the mask on an initial or resume
        /// run.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsNeedLoadDynamicRes);
        }

        /// <summary>
        /// For every cached captain, collects three icon paths: the portrait from the NPC talker
        /// config, the ship's large icon and the faction background. Empty paths are skipped and
        /// duplicates kept out, so captains sharing a ship or faction add one entry.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resList = new List<string>();

            foreach (LBStaticHiredCaptain captain in m_captainInfoCacheList)
            {
                //紫颜色描边头像
                int resId = captain.GetResId();
                // The NPC talker config for the captain's resource id gives the portrait path,
                // which is joined to the character icon folder.
                ConfigDataNpcTalkerResInfo talkerResInfo = EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(resId);
                string spriteFullPath = CommonLogicUtil.GetSquareIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", talkerResInfo.ResPath);
                if (!string.IsNullOrEmpty(spriteFullPath) && !resList.Contains(spriteFullPath))
                {
                    resList.Add(spriteFullPath);
                }

                //飞船图片
                LBStaticHiredCaptain.ShipInfo shipInfo = captain.GetCurrShip();
                // The current ship is cast to the client ship type to reach its resource data and
                // its large icon path.
                LBStaticHiredCaptainShipClient hiredCaptainShipClient = shipInfo.m_ship as LBStaticHiredCaptainShipClient;
                string shipLargeItemIconFullPath = hiredCaptainShipClient.GetLBResouce().GetShipLargeIconArtResourcePath();
                if (!string.IsNullOrEmpty(shipLargeItemIconFullPath) && !resList.Contains(shipLargeItemIconFullPath))
                {
                    resList.Add(shipLargeItemIconFullPath);
                }

                //飞船种族图标
                ConfigDataSpaceShipInfo spaceShipInfo = LBStaticHiredCaptain.GetConfigDataSpaceShipInfoByNpcCaptainShipId(shipInfo.m_npcCaptainShipId);
                // The background icon is chosen by the ship config's grand faction.
                string shipBGIconPath = StoreItemUIHelper.GetShipBGIconPathByFaction(spaceShipInfo.GrandFaction);
                if (!string.IsNullOrEmpty(shipBGIconPath) && !resList.Contains(shipBGIconPath))
                {
                    resList.Add(shipBGIconPath);
                }
            }

            // Shared item and profession icons are needed only once per start or resume, not on
            // every captain reload.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resList);
                NpcUIHelper.CollectProfessionTypeIconResPath(resList);
            }

            return resList;
        }

        /// <summary>
        /// Pushes the main layer, then the dialog layer, in that order once all resources are
        /// loaded.
        /// </summary>
        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            ZendaNex.Runtime.Scene.SceneManager.Instance.PushLayer(m_layerArray[0]);
            ZendaNex.Runtime.Scene.SceneManager.Instance.PushLayer(m_layerArray[1]);
        }

        /// <summary>
        /// The base creates the controllers from m_uiCtrlDescArray; they are then cast by position
        /// and bound to this task's handlers.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as SignalStrikeUIController;
                m_allowInShipGroupUIController = m_uiCtrlArray[1] as AllowInShipGroupUIController;
                // The allow-in-ship panel is placed at a fixed position of (390, 100) each time
                // controllers are initialised.
                m_allowInShipGroupUIController.SetPostion(new Vector2(390f, 100f));
            }

            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("CloseButton", OnCloseButtonClick);
                m_mainCtrl.SetButtonClickListener("QuickFormButton", OnQuickFormButtonClick);
                m_mainCtrl.SetButtonClickListener("ConfirmButton", OnConfirmButtonClick);
                m_mainCtrl.SetButtonClickListener("TipsCancelButton", OnTipsCancelButtonClick);
                m_mainCtrl.SetButtonClickListener("TipsConfirmButton", OnTipsConfirmButtonClick);
                m_mainCtrl.SetButtonClickListener("SignalTimeDetailButton", OnSignalTimeDetailButtonClick);
                m_mainCtrl.SetButtonClickListener("HitTipWindowsBGButton", OnHitTipWindowsBGButtonClick);
                m_mainCtrl.SetToggleValueChangedListener("OnlyShowChosenToggle", OnOnlyShowSelectedToggleChanged);
                m_mainCtrl.EventOnDropdownChanged += OnCaptainSortTypeChanged;
                m_mainCtrl.EventOnCaptainItemSelectionButtonClick += OnCaptainItemSelectionButtonClicked;
                m_mainCtrl.EventOnAllowInShipButtonClick += OnAllowInShipGroupButtonClick;
            }

            if (m_allowInShipGroupUIController != null)
            {
                m_allowInShipGroupUIController.SetButtonClickListener("BGButton", OnBGButtonClick);
            }
        }

        /// <summary>
        /// On an initial or resume run, fires the user guide trigger and syncs the dropdown with
        /// the sort type chosen from the signal. It then redraws either the selection marks only or
        /// the whole list, and plays the main UI process.
        /// </summary>
        protected override void UpdateView()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterSignalStrikeUI);
                m_mainCtrl.SetSortType((int)m_currCaptainSortType);
            }

            // A selection change with the filter off keeps the list as it is, so only the marks
            // and the count against the limit need redrawing; with the filter on the list itself
            // changed, so the full refresh below runs.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsCaptainSelectionChanged) && m_isOnlyShowSelected == false)
            {
                m_mainCtrl.UpdateStrikeShipSelectionState(m_delegateSignal, m_selectedCaptainInsIdList, m_currentSignalShipCountLimit);
            }
            else
            {
                // The list is drawn starting a few rows above the last clicked captain; see
                // GetSuitableCaptainListStartIndexWithSelection.
                int startIndex = GetSuitableCaptainListStartIndexWithSelection(m_currentSelectionIndex);
                m_mainCtrl.UpdateSignalStrikeInfo(m_delegateSignal, m_captainInfoCacheList, m_selectedCaptainInsIdList, m_currentSignalShipCountLimit, m_dynamicResCacheDict, startIndex);
            }

            PlayUIProcess(m_mainCtrl.CreateMainUIProcess(true, false, false, UIProcess.ProcessExecMode.Parallel));
        }

        /// <summary>
        /// Both helpers only cast the enum to int for the pipeline context; the context holds the
        /// mask for the current run.
        /// </summary>
        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        /// <summary>
        /// Toggles a captain in or out of the selection by list index, enforcing the ship count
        /// limit, then reruns the pipeline to redraw.
        /// </summary>
        private void OnCaptainItemSelectionButtonClicked(int idx)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (idx >= m_captainInfoCacheList.Count)
            {
                Debug.LogError("Captain index out of range");
                return;
            }

            // The index is stored before the selectability check, so clicking an unselectable
            // captain still moves the scroll anchor used by the next full refresh.
            m_currentSelectionIndex = idx;
            LBStaticHiredCaptain capInfo = m_captainInfoCacheList[idx];
            if (!CanBeSelected(capInfo))
            {
                return;
            }

            // Selection is keyed by instance id, so it survives the list being re-sorted or
            // filtered.
            if (m_selectedCaptainInsIdList.Contains(capInfo.GetInstanceId()))
            {
                m_selectedCaptainInsIdList.Remove(capInfo.GetInstanceId());
            }
            else
            {
                // Example: with a limit of 3 and three captains selected, clicking a fourth shows
                // the limit tip and changes nothing, while clicking one of the three removes it.
                if (m_selectedCaptainInsIdList.Count >= m_currentSignalShipCountLimit)
                {
                    ClientConfigDataLoader ConfigDataLoader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
                    string content = EllaLio.ProjectX.Common.ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(ConfigDataLoader.GetConfigDataStringTable(191).ValueStrKey);
                    TipWindowUITask.ShowTipWindow(content);
                    return;
                }
                m_selectedCaptainInsIdList.Add(capInfo.GetInstanceId());
            }

            EnablePipelineStateMask(PipeLineStateMaskType.IsCaptainSelectionChanged);
            StartUpdatePipeLine();
        }

        /// <summary>
        /// idx is the dropdown position cast straight to CaptainSortType; choosing the sort already
        /// in use does nothing.
        /// </summary>
        private void OnCaptainSortTypeChanged(int idx)
        {
            if (idx != (int)m_currCaptainSortType)
            {
                m_currCaptainSortType = (CaptainSortType)idx;

                EnablePipelineStateMask(PipeLineStateMaskType.IsCaptainSortTypeChanged);
                StartUpdatePipeLine();
            }
        }

        /// <summary>
        /// Plays the main UI process with its closing flags, and only after it completes pauses the
        /// task and calls the end callback.
        /// </summary>
        private void OnCloseButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnCloseButtonClick");
            PlayUIProcess(m_mainCtrl.CreateMainUIProcess(false, false, true, UIProcess.ProcessExecMode.Parallel), true, (p, r) =>
            {
                // Pause clears EventOnTaskEnd through ClearDataCache, so the callback is copied
                // first or it would never run.
                var cb = EventOnTaskEnd;
                Pause();

                if (cb != null) cb();
            });
        }

        /// <summary>
        /// Fills the selection automatically with the comparer that fits the signal type; any other
        /// signal type leaves the selection unchanged.
        /// </summary>
        private void OnQuickFormButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnQuickFormButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }

            switch (m_delegateSignal.GetSignalType())
            {
                case SignalType.SignalType_DelegateFight:
                    QuickFormForDelegateFight();
                    break;
                case SignalType.SignalType_DelegateMineral:
                    QuickFormForDelegateMineral();
                    break;
                case SignalType.SignalType_DelegateTransport:
                    QuickFormForDelegateTransport();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Checks, in order, the player's mission count cap, an empty selection, the completion
        /// time limit and, for mineral signals, cargo capacity. Each failure shows a tip and stops;
        /// when all pass, the strike request is sent.
        /// </summary>
        private void OnConfirmButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnConfirmButtonClick");

            if (!IsUIInputEnable)
            {
                return;
            }

			ProjectXPlayerContext playCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The player may already run as many delegate missions as CalcDelegateMissionCountMax
            // allows, in which case no new one can start.
            if (playCtx.GetLBDelegateMission().GetMissionList().Count >= playCtx.GetLBDelegateMission().CalcDelegateMissionCountMax())
            {
                string errorMsg = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DelegateMissionStrike_DelegateMissionFleetMax);
                TipWindowUITask.ShowTipWindow(errorMsg);
                return;
            }

            if (m_selectedCaptainInsIdList.Count == 0)
            {
                string errorMsg = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DelegateMissionStrike_NoCaptainIsChosen);
                TipWindowUITask.ShowTipWindow(errorMsg);
                return;
            }

            // Selected captains are gathered in the cached list's order, from their ids, to
            // compute the completion time.
            List<LBStaticHiredCaptain> selectedCaptainList = new List<LBStaticHiredCaptain>();
            foreach (LBStaticHiredCaptain captain in m_captainInfoCacheList)
            {
                if (m_selectedCaptainInsIdList.Contains(captain.GetInstanceId()))
                {
                    selectedCaptainList.Add(captain);
                }
            }

            // If the mission would take longer than the allowed maximum, the tip depends on
            // whether more ships could still be added.
            double timeLife = LBDelegateMission.CalcCompleteTime(selectedCaptainList, m_delegateSignal);
            if (timeLife > LBDelegateMission.CalcDelegateMissionCompleteTimeMax())
            {
                // Below the ship limit the player is told to add captains; at the limit only
                // stronger captains help, so the tip names the ability the signal type needs.
                if (m_selectedCaptainInsIdList.Count < m_currentSignalShipCountLimit)
                {
                    string errorMsg = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DelegateMissionStrike_NeedMoreCaptain);
                    TipWindowUITask.ShowTipWindow(errorMsg);
                }
                else
                {
                    switch (m_delegateSignal.GetSignalType())
                    {
                        case SignalType.SignalType_DelegateFight:
                            {
                                string errorMsg = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DelegateMissionStrike_NeedMoreFightAbility);
                                TipWindowUITask.ShowTipWindow(errorMsg);
                                break;
                            }
                        case SignalType.SignalType_DelegateMineral:
                            {
                                string errorMsg = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DelegateMissionStrike_NeedMoreCollectAbility);
                                TipWindowUITask.ShowTipWindow(errorMsg);
                                break;
                            }
                        case SignalType.SignalType_DelegateTransport:
                            {
                                string errorMsg = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DelegateMissionStrike_NeedMoreTransportAbility);
                                TipWindowUITask.ShowTipWindow(errorMsg);
                                break;
                            }
                        default:
                            break;
                    }
                }

                return;
            }

            // Example: two captains with store space 300 and 200 give 500; 100 units of a mineral
            // with packed size 6 request 600, so the tips window appears.
            if (m_delegateSignal.GetSignalType() == SignalType.SignalType_DelegateMineral)
            {
                float carrySizeMax = 0;
                foreach (LBStaticHiredCaptain captain in selectedCaptainList)
                {
                    carrySizeMax += captain.GetShipItemStoreSpaceMax();
                }

                ConfigDataMineralTypeInfo mineralInfo = EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataMineralTypeInfo((m_delegateSignal as LBSignalDelegateMineral).GetMineralType());
                float requestSize = (m_delegateSignal as LBSignalDelegateMineral).GetMineralCount() * mineralInfo.PackedSize;
                if (carrySizeMax < requestSize)
                {
                    ClientConfigDataLoader ConfigDataLoader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
                    string content = EllaLio.ProjectX.Common.ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(ConfigDataLoader.GetConfigDataStringTable(197).ValueStrKey);

                    // Low capacity does not block the strike: the tips window lets the player
                    // cancel or confirm, and TipsConfirmButton sends the request anyway.
                    PlayUIProcess(m_mainCtrl.ShowTipsWindow(true, content));

                    return;
                }
            }

            StartSignaleStrikeNetTask();
        }

        /// <summary>
        /// Switching the filter resets the scroll anchor and reruns the pipeline;
        /// IsNeedUpdateDataCache then rebuilds the list with or without the selected-only filter.
        /// </summary>
        private void OnOnlyShowSelectedToggleChanged(UIControllerBase ctrl, bool isSelected)
        {
            Debug.Log("OnOnlyShowSelectedToggleChanged");
            if (m_isOnlyShowSelected != isSelected)
            {
                m_currentSelectionIndex = 0;
                m_isOnlyShowSelected = isSelected;

                EnablePipelineStateMask(PipeLineStateMaskType.IsOnlyShowSelectedChanged);
                StartUpdatePipeLine();
            }
        }

        /// <summary>
        /// Plays the allow-in-ship panel's effect process and hides the panel's object only once
        /// that process ends.
        /// </summary>
        private void OnBGButtonClick(UIControllerBase ctrl)
        {
            CommonUIStateEffectProcess process = m_allowInShipGroupUIController.GetEffectProcess();
            PlayUIProcess(process, true, (Process, bo) =>
            {
                m_allowInShipGroupUIController.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// The tips panel object is deactivated after its hide process finishes, not before.
        /// </summary>
        private void OnTipsCancelButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnTipsCancelButtonClick");

            PlayUIProcess(m_mainCtrl.ShowTipsWindow(false), true, (p, r) =>
            {
                m_mainCtrl.TipsWindowPanel.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// The second confirmation after the capacity warning skips the checks in
        /// OnConfirmButtonClick and sends the request directly.
        /// </summary>
        private void OnTipsConfirmButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnTipsConfirmButtonClick");

            if (!IsUIInputEnable)
            {
                return;
            }

            StartSignaleStrikeNetTask();
        }

        /// <summary>
        /// UI input is turned off for the duration of the request so that no second strike or
        /// selection change can be made.
        /// </summary>
        private void StartSignaleStrikeNetTask()
        {
            EnableUIInput(false);
            DelegateMissionStrikeReqNetTask reqTask = new DelegateMissionStrikeReqNetTask(m_delegateSignal.GetInstanceId(), m_selectedCaptainInsIdList);
            // Runs when the request task stops, whether it succeeded or failed.
            reqTask.EventOnStop += task =>
            {
                var errorTask = task as DelegateMissionStrikeReqNetTask;
                if (errorTask.IsNetworkError)
                {
                    return;
                }

                // A StartReqResult of 0 is success: the screen closes, the task pauses, the end
                // callback runs, then a departure tip is shown.
                if (errorTask != null && errorTask.StartReqResult == 0)
                {
                    PlayUIProcess(m_mainCtrl.CreateMainUIProcess(false, false, true, UIProcess.ProcessExecMode.Parallel), true, (p, r) =>
                     {
                         // Copied before Pause for the same reason as in OnCloseButtonClick.
                         var cb = EventOnTaskEnd;
                         Pause();
                         if (cb != null) cb();

                         ClientConfigDataLoader ConfigDataLoader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
                         if (ConfigDataLoader == null) return;
                         string content = EllaLio.ProjectX.Common.ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(ConfigDataLoader.GetConfigDataStringTable(219).ValueStrKey);
                         //提示 出发执行
                         TipWindowUITask.ShowTipWindow(content);
                     });
                }
                else
                {
                    // On failure input is re-enabled so the player can adjust the selection, and
                    // the error code is shown in a tip.
                    Debug.LogError("DelegateMissionStrikeReqNetTask return error:" + errorTask.StartReqResult);
                    EnableUIInput(true);
                    TipWindowUITask.ShowTipWindowWithErrorCode(errorTask.StartReqResult);
                }
            };
            reqTask.Start();
        }

        /// <summary>
        /// Opens the panel listing the ship types this signal accepts, the same list used to filter
        /// captains in GetCaptainInfoSortedList.
        /// </summary>
        private void OnAllowInShipGroupButtonClick()
        {
            CommonUIStateEffectProcess process = m_allowInShipGroupUIController.ShowAllowInShipTypePanel(m_delegateSignal.GetValidShipTypeList());
            PlayUIProcess(process);
        }

        /// <summary>
        /// Show and hide of the time detail tip use the same process builder, differing only in the
        /// first flag.
        /// </summary>
        private void OnSignalTimeDetailButtonClick(UIControllerBase controllerBase)
        {
            PlayUIProcess(m_mainCtrl.CreateHitTipUIProcess(true, false, true, UIProcess.ProcessExecMode.Parallel));
        }

        private void OnHitTipWindowsBGButtonClick(UIControllerBase controllerBase)
        {
            PlayUIProcess(m_mainCtrl.CreateHitTipUIProcess(false, false, true, UIProcess.ProcessExecMode.Parallel));
        }

        /// <summary>
        /// Reads the signal and main UI intent from a custom intent; a missing key leaves the
        /// field's previous value, and a non-custom intent changes nothing.
        /// </summary>
        protected void GetParamDataFromUIIntent(ZendaNex.Runtime.UI.UIIntent intent)
        {
            UIIntentCustom intentCustom = intent as UIIntentCustom;
            if (intentCustom == null)
                return;

            object param;
            if (intentCustom.TryGetParam(ParamKey_DelegateSignal, out param))
            {
                m_delegateSignal = param as LBSignalDelegateBase;
            }
            if (intentCustom.TryGetParam(ParamKey_MainUIIntent, out param))
            {
                m_mainUIIntent = param as UIIntent;
            }

            // The default sort follows the signal: mineral signals sort by collecting and fight
            // signals by attack, while other types keep the current sort type.
            if (m_delegateSignal == null) { return; }
            if (m_delegateSignal is LBSignalDelegateMineral)
            {
                m_currCaptainSortType = CaptainSortType.Collecting;
            }
            else if (m_delegateSignal is LBSignalDelegateFight)
            {
                m_currCaptainSortType = CaptainSortType.Attack;
            }
        }

        /// <summary>
        /// Builds m_captainInfoCacheList in three filters, then sorts it with the current comparer.
        /// </summary>
        private void GetCaptainInfoSortedList()
        {
            ProjectXPlayerContext playCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockHiredCaptainManagementClient captainManger = playCtx.GetLBHiredCaptainManagement() as LogicBlockHiredCaptainManagementClient;

            List<LBStaticHiredCaptain> tempList = new List<LBStaticHiredCaptain>();
            // Captains acting as wingmen are left out.
            foreach (LBStaticHiredCaptain captain in captainManger.GetCaptainList())
            {
                if (!captainManger.IsCaptainWingMan(captain))
                {
                    tempList.Add(captain);
                }
            }

            List<LBStaticHiredCaptain> qualifiedList = new List<LBStaticHiredCaptain>();
            foreach (LBStaticHiredCaptain captain in tempList)
            {
                // Only captains whose current ship type matches the signal's valid ship type list
                // remain.
                if (CommonLogicUtil.IsMatchShipTypeLimitForHiredCaptainShip(m_delegateSignal.GetValidShipTypeList(), captain.GetCurrShipType()))
                {
                    qualifiedList.Add(captain);
                }
            }

            m_captainInfoCacheList.Clear();

            // With the filter on, only qualified captains whose ids are selected stay; a selected
            // id with no qualifying captain simply does not appear.
            if (m_isOnlyShowSelected)
            {
                foreach (LBStaticHiredCaptain captainInfo in qualifiedList)
                {
                    if (m_selectedCaptainInsIdList.Contains(captainInfo.GetInstanceId()))
                    {
                        m_captainInfoCacheList.Add(captainInfo);
                    }
                }
            }
            else
            {
                m_captainInfoCacheList.AddRange(qualifiedList);
            }

            // The comparer's last tie-break reads positions in m_captainInfoCacheList, so a copy
            // is sorted and then written back.
            List<LBStaticHiredCaptain> sortedList = new List<LBStaticHiredCaptain>(m_captainInfoCacheList);
            sortedList.Sort(CaptainInfoComparer);
            m_captainInfoCacheList.Clear();
            m_captainInfoCacheList.AddRange(sortedList);
        }

        /// <summary>
        /// Picks the comparer for the current sort type; an unknown value returns 0 and treats all
        /// captains as equal.
        /// </summary>
        private int CaptainInfoComparer(LBStaticHiredCaptain capA, LBStaticHiredCaptain capB)
        {
            switch (m_currCaptainSortType)
            {
                case CaptainSortType.Attack:
                    return CaptainInfoComparerForFight(capA, capB);
                case CaptainSortType.Collecting:
                    return CaptainInfoComparerForCollecting(capA, capB);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Negative means capA comes first, so larger values sort earlier. Firepower differences no
        /// larger than Mathf.Epsilon count as a tie. Example: firepower 120 against 100 returns -1
        /// and puts capA first.
        /// </summary>
        private int CaptainInfoComparerForFight(LBStaticHiredCaptain capA, LBStaticHiredCaptain capB)
        {
            //1.负责武器火力 根据火力大小
            //2.火力一样  根据舰长等级 高的优先
            //3.舰长等级一样  根据舰船品阶 高的优先
            //4.ID 顺序 靠前优先

            float firepowerA = capA.GetShipDamageCapabilityValue();
            float firepowerB = capB.GetShipDamageCapabilityValue();

            if (Mathf.Abs(firepowerA - firepowerB) > Mathf.Epsilon)
            {
                return firepowerA > firepowerB ? -1 : 1;
            }

            ConfigDataSpaceShipInfo spaceShipInfo1 = LBStaticHiredCaptain.GetConfigDataSpaceShipInfoByNpcCaptainShipId(capA.GetCurrShip().m_npcCaptainShipId);
            ConfigDataSpaceShipInfo spaceShipInfo2 = LBStaticHiredCaptain.GetConfigDataSpaceShipInfoByNpcCaptainShipId(capB.GetCurrShip().m_npcCaptainShipId);
            if (capA.GetLevel() != capB.GetLevel())
            {
                // Example: capA level 12 and capB level 10 give 10 - 12 = -2, so capA comes first.
                return capB.GetLevel() - capA.GetLevel();
            }

            if (spaceShipInfo2.Rank != spaceShipInfo1.Rank)
            {
                return spaceShipInfo2.Rank - spaceShipInfo1.Rank;
            }

            // The final tie keeps the order of m_captainInfoCacheList, so equal captains do not
            // swap; each IndexOf is a linear search through that list.
            int capIndexA = m_captainInfoCacheList.IndexOf(capA);
            int capIndexB = m_captainInfoCacheList.IndexOf(capB);

            return capIndexA - capIndexB;
        }

        /// <summary>
        /// Store space is compared for exact equality, unlike the epsilon test on the float values
        /// in the other comparers.
        /// </summary>
        private int CaptainInfoComparerForTransport(LBStaticHiredCaptain capA, LBStaticHiredCaptain capB)
        {
            //1.根据货舱大小
            //2.根据舰长等级 高的优先
            //3.根据舰船品阶 高的优先
            //4.ID 顺序 靠前优先

            float storeSpaceA = capA.GetShipItemStoreSpaceMax();
            float storeSpaceB = capB.GetShipItemStoreSpaceMax();

            if (storeSpaceA != storeSpaceB)
            {
                return storeSpaceA > storeSpaceB ? -1 : 1;
            }

            if (capA.GetLevel() != capB.GetLevel())
            {
                return capB.GetLevel() - capA.GetLevel();
            }

            ConfigDataSpaceShipInfo spaceShipInfo1 = LBStaticHiredCaptain.GetConfigDataSpaceShipInfoByNpcCaptainShipId(capA.GetCurrShip().m_npcCaptainShipId);
            ConfigDataSpaceShipInfo spaceShipInfo2 = LBStaticHiredCaptain.GetConfigDataSpaceShipInfoByNpcCaptainShipId(capB.GetCurrShip().m_npcCaptainShipId);
            if (spaceShipInfo2.Rank != spaceShipInfo1.Rank)
            {
                return spaceShipInfo2.Rank - spaceShipInfo1.Rank;
            }

            int capIndexA = m_captainInfoCacheList.IndexOf(capA);
            int capIndexB = m_captainInfoCacheList.IndexOf(capB);

            return capIndexA - capIndexB;
        }

        /// <summary>
        /// Same sign convention as the fight comparer, with collection ability compared within
        /// Mathf.Epsilon, then the integer store size from the ship's basic context.
        /// </summary>
        private int CaptainInfoComparerForCollecting(LBStaticHiredCaptain capA, LBStaticHiredCaptain capB)
        {
            //1.采集能力大的优先
            //2.货舱能力大的优先
            //3.根据舰长等级 高的优先
            //4.根据舰船品阶 高的优先
            //5.ID 顺序 靠前优先

            LogicBlockShipCompStaticBasicCtxClient basicCtxA = (capA.GetCurrShip().m_ship as LBStaticHiredCaptainShipClient).GetLBStaticBasicCtx();
            float collectEffA = capA.GetShipCollectionAbilityValue();
            LogicBlockShipCompStaticBasicCtxClient basicCtxB = (capB.GetCurrShip().m_ship as LBStaticHiredCaptainShipClient).GetLBStaticBasicCtx();
            float collectEffB = capB.GetShipCollectionAbilityValue();

            if (Mathf.Abs(collectEffA - collectEffB) > Mathf.Epsilon)
            {
                return collectEffA > collectEffB ? -1 : 1;
            }

            int storeEffA = basicCtxA.GetShipItemStoreSizeValue();
            int storeEffB = basicCtxB.GetShipItemStoreSizeValue();

            if (storeEffA != storeEffB)
            {
                // Example: store sizes 40 for capA and 60 for capB return 20, so capB comes first.
                return storeEffB - storeEffA;
            }

            if (capA.GetLevel() != capB.GetLevel())
            {
                return capB.GetLevel() - capA.GetLevel();
            }

            ConfigDataSpaceShipInfo spaceShipInfo1 = LBStaticHiredCaptain.GetConfigDataSpaceShipInfoByNpcCaptainShipId(capA.GetCurrShip().m_npcCaptainShipId);
            ConfigDataSpaceShipInfo spaceShipInfo2 = LBStaticHiredCaptain.GetConfigDataSpaceShipInfoByNpcCaptainShipId(capB.GetCurrShip().m_npcCaptainShipId);
            if (spaceShipInfo2.Rank != spaceShipInfo1.Rank)
            {
                return spaceShipInfo2.Rank - spaceShipInfo1.Rank;
            }

            int capIndexA = m_captainInfoCacheList.IndexOf(capA);
            int capIndexB = m_captainInfoCacheList.IndexOf(capB);

            return capIndexA - capIndexB;
        }

        /// <summary>
        /// Starts the visible list three rows above the selected index, clamped at 0. Example:
        /// index 5 gives 2, and index 1 gives 0.
        /// </summary>
        protected int GetSuitableCaptainListStartIndexWithSelection(int selectIndex)
        {
            int startIndex = selectIndex - 3;
            if (startIndex < 0)
            {
                startIndex = 0;
            }
            return startIndex;
        }

        /// <summary>
        /// Greedy pick from the cached list: sort a copy by fight ability, clear the selection and
        /// take captains from the top, skipping any that need repair or are already in a mission,
        /// until the ship limit is reached.
        /// </summary>
        private void QuickFormForDelegateFight()
        {
            List<LBStaticHiredCaptain> onlyValidCaptainInfoList = new List<LBStaticHiredCaptain>();
            // Sorting a copy keeps m_captainInfoCacheList in its order, which the comparer's index
            // tie-break reads during this sort.
            onlyValidCaptainInfoList.AddRange(m_captainInfoCacheList);
            //用战斗能力的排序方式，先找最高战斗能力的
            onlyValidCaptainInfoList.Sort(CaptainInfoComparerForFight);

            // While the only-selected filter is on, the cache holds only already-selected
            // captains, so quick form can pick only among them.
            m_selectedCaptainInsIdList.Clear();
            for (int i = 0; i < onlyValidCaptainInfoList.Count; i++)
            {
                if (m_selectedCaptainInsIdList.Count >= m_currentSignalShipCountLimit)
                {
                    break;
                }
                // Example with a limit of 3 and sorted A (needs repair), B, C, D, E: the loop
                // selects B, C and D, then stops at the limit.
                if (onlyValidCaptainInfoList[i].GetCurrShip().m_needRepair ||
                    onlyValidCaptainInfoList[i].IsInDelegateMission())
                {
                    continue;
                }
                m_selectedCaptainInsIdList.Add(onlyValidCaptainInfoList[i].GetInstanceId());
            }

            EnablePipelineStateMask(PipeLineStateMaskType.IsCaptainSelectionChanged);
            StartUpdatePipeLine();
        }

        /// <summary>
        /// Same greedy pick as QuickFormForDelegateFight, ordered by the collecting comparer.
        /// </summary>
        private void QuickFormForDelegateMineral()
        {
            List<LBStaticHiredCaptain> onlyValidCaptainInfoList = new List<LBStaticHiredCaptain>();
            onlyValidCaptainInfoList.AddRange(m_captainInfoCacheList);
            //用采集能力的排序方式，先找最高采集能力的
            onlyValidCaptainInfoList.Sort(CaptainInfoComparerForCollecting);

            m_selectedCaptainInsIdList.Clear();
            for (int i = 0; i < onlyValidCaptainInfoList.Count; i++)
            {
                if (m_selectedCaptainInsIdList.Count >= m_currentSignalShipCountLimit)
                {
                    break;
                }
                if (onlyValidCaptainInfoList[i].GetCurrShip().m_needRepair ||
                    onlyValidCaptainInfoList[i].IsInDelegateMission())
                {
                    continue;
                }
                m_selectedCaptainInsIdList.Add(onlyValidCaptainInfoList[i].GetInstanceId());
            }

            EnablePipelineStateMask(PipeLineStateMaskType.IsCaptainSelectionChanged);
            StartUpdatePipeLine();
        }

        /// <summary>
        /// Same greedy pick ordered by cargo space; the skip test here is CanBeSelected, the same
        /// condition the other two quick forms write out inline.
        /// </summary>
        private void QuickFormForDelegateTransport()
        {
            List<LBStaticHiredCaptain> onlyValidCaptainInfoList = new List<LBStaticHiredCaptain>();
            onlyValidCaptainInfoList.AddRange(m_captainInfoCacheList);
            //用货运能力的排序方式，先找最大货舱的
            onlyValidCaptainInfoList.Sort(CaptainInfoComparerForTransport);

            m_selectedCaptainInsIdList.Clear();
            for (int i = 0; i < onlyValidCaptainInfoList.Count; i++)
            {
                if (m_selectedCaptainInsIdList.Count >= m_currentSignalShipCountLimit)
                {
                    break;
                }

                if (CanBeSelected(onlyValidCaptainInfoList[i]))
                {
                    m_selectedCaptainInsIdList.Add(onlyValidCaptainInfoList[i].GetInstanceId());
                }
            }

            EnablePipelineStateMask(PipeLineStateMaskType.IsCaptainSelectionChanged);
            StartUpdatePipeLine();
        }

        /// <summary>
        /// A captain is selectable when its current ship needs no repair and the captain is not
        /// already on a delegate mission.
        /// </summary>
        private static bool CanBeSelected(LBStaticHiredCaptain captain)
        {
            return !captain.GetCurrShip().m_needRepair && !captain.IsInDelegateMission();
        }

        /// <summary>
        /// Resets the list, the selection, the filter and the end callback; the sort type, signal,
        /// ship limit and scroll anchor keep their values.
        /// </summary>
        protected void ClearDataCache()
        {
            m_captainInfoCacheList.Clear();
            m_selectedCaptainInsIdList.Clear();
            m_isOnlyShowSelected = false;
            EventOnTaskEnd = null;
        }

        /// <summary>
        /// Chooses the comparer used when the cache is sorted; set from the signal type on start or
        /// resume and from the dropdown.
        /// </summary>
        private CaptainSortType m_currCaptainSortType = CaptainSortType.Attack;
        private LBSignalDelegateBase m_delegateSignal = null;
        private UIIntent m_mainUIIntent;

        /// <summary>
        /// Both controllers are assigned from m_uiCtrlArray by position in InitAllUIControllers.
        /// </summary>
        private SignalStrikeUIController m_mainCtrl = null;
        private AllowInShipGroupUIController m_allowInShipGroupUIController = null;
        /// <summary>
        /// Filtered, sorted captains the view displays; rebuilt in UpdateDataCache and read by the
        /// comparers' tie-break.
        /// </summary>
        private List<LBStaticHiredCaptain> m_captainInfoCacheList = new List<LBStaticHiredCaptain>();
        /// <summary>
        /// Instance ids of the chosen captains in the order they were added; this list is sent with
        /// the strike request.
        /// </summary>
        private List<ulong> m_selectedCaptainInsIdList = new List<ulong>();
        private bool m_isOnlyShowSelected = false;
        /// <summary>
        /// Maximum ships for this signal, from config with a fallback of 5 and capped by the
        /// player's delegate mission ship maximum.
        /// </summary>
        private int m_currentSignalShipCountLimit;
        /// <summary>
        /// Index of the last clicked captain, used only to choose where the redrawn list starts.
        /// </summary>
        private int m_currentSelectionIndex = 0;

    }
}
