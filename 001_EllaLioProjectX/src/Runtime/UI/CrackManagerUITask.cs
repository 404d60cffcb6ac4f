/*
 * Runs the crack screen, where boxes wait in slots, crack over time and are opened for rewards. It
 * builds one UI layer with a main controller and a store controller, and starts a companion
 * CrackBGTask that shows the slot's box model and platform. It moves between normal, store and
 * crack-result modes by setting the intent's TargetMode and rerunning the update pipeline. Button
 * clicks, server request tasks, player-context notifications and background-task events set fields
 * such as m_isSpeedUP and m_isOpeningBox and add PipeLineStateMaskType bits. UpdateDataCache,
 * CollectAllDynamicResForLoad and UpdateView then read those fields and bits. Slot indices count
 * cracked boxes first and queued boxes after them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    ///<summary>
    ///合成主UITask
    ///</summary>
    public class CrackManagerUITask : EllaLio.ZendaNex.Runtime.UI.UITaskBase
    {
        /// <summary>
        /// UpdateDataCache reads this key as a bool on start or resume and then sets it back to
        /// false on the intent, so a later resume with the same intent does not restart the guide.
        /// StartCrackUITaskWithRepteableGuide is the entry point that sets it to true.
        /// </summary>
        public static string ParameKey_IsInRepeatUserGuide = "IsInRepeatUserGuide";

        /// <summary>
        /// Each value is cast to int and passed to m_currPipeLineCtx through
        /// EnablePipelineStateMask and IsPipelineStateMaskNeedUpdate. A set bit tells the next
        /// pipeline run which part of the data or view to refresh. The values run from 0
        /// (BoxSortTypeChange) to 5 (IsShowAnimation), so reordering them changes the bits used.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            BoxSortTypeChange = 0,
            SelectedBoxChanged,
            AddToCrackList,
            OnSelectedSlotChanged,
            CrackSlotChanged,
            IsShowAnimation
        }

        public CrackManagerUITask(string name) : base(name)
        {
            // With m_isUp true, CrackBoxInfoComparer sorts ascending until the store's sort button
            // changes the direction.
            m_isUp = true;
            // -1 means no box item is selected. UpdateSelecteSlot maps this to slot 0.
            m_currSelectedItemIdx = -1;

            // LayerDescArray returns this array to the base class. m_layerArray[0] is the layer
            // that InitLayerState pushes back onto the scene stack.
            m_layerDescArray = new LayerDesc[1]
            {
                new LayerDesc()
                {
                    m_layerName = "CrackManagerUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Crack/CrackUIPrefab.prefab",
                    m_isUILayer = true,
                },
            };

            // Order matters here. InitAllUIControllers casts m_uiCtrlArray[0] to
            // CrackManagerUIController and m_uiCtrlArray[1] to CrackStoreUIController by position.
            // The store controller is attached to the ItemStoreWnd child of the same layer.
            m_uiCtrlDescArray = new UIControllerDesc[2]
            {
                new UIControllerDesc()
                {
                    m_attachLayerName = "CrackManagerUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CrackManagerUIController"),
                    m_ctrlName = "CrackManagerUIController"
                },
                new UIControllerDesc()
                {
                    m_attachLayerName = "CrackManagerUILayer",
                    m_attachPath = "./ItemStoreWnd",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CrackStoreUIController"),
                    m_ctrlName = "CrackStoreUIController"
                }
            };
        }


        public static EllaLio.ZendaNex.Runtime.UI.UITaskBase StartCrackUITask(EllaLio.ZendaNex.Runtime.UI.UIIntent mainUIIntent, Action<bool> onEnd = null)
        {
            // The caller's intent is wrapped in a UIIntentReturnable so that OnBackButtonClick can
            // return to PrevTaskIntent. The task always starts in normal mode.
            var intent = new UIIntentReturnable(mainUIIntent, TaskName);
            intent.TargetMode = TaskMode_Normal;

            // onEnd is forwarded to the UI manager. A null result is only logged and is returned
            // to the caller as it is.
            var task = UIManager.Instance.StartUITask(intent, true, false, null, onEnd);
            if (task == null)
            {
                Debug.Log("CrackManagerUITask start fail");
            }

            return task;
        }


        ///<summary>
        /// 从后台加号直接进入合成页面
        ///</summary>
        public static EllaLio.ZendaNex.Runtime.TaskNs.Task StartCrackUITaskWithAddCrackBox(EllaLio.ZendaNex.Runtime.UI.UIIntent mainUIIntent, EllaLio.ProjectX.Common.Client.ILBStoreItemClient item)
        {
            // The store item rides on the intent under ParamKey_CrackAddBox. On start or resume,
            // UpdateDataCache copies it into m_selCrackBox and sets the AddToCrackList bit, so the
            // first UpdateView sends the add-to-queue request at once.
            UIIntentReturnable intent = new UIIntentReturnable(mainUIIntent, TaskName);
            intent.TargetMode = TaskMode_Normal;
            intent.SetParam(ParamKey_CrackAddBox, item);

            EllaLio.ZendaNex.Runtime.UI.UITaskBase task = UIManager.Instance.StartUITask(intent, true, false);
            if (task == null)
            {
                Debug.Log("CrackManagerUITask start fail");
            }

            return task;
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();

            // Registers the store and crack-result modes together with the normal mode. These are
            // the three TargetMode values that this task switches between.
            RegisterModesDefine(TaskMode_Normal, new string[] { TaskMode_Store, TaskMode_CrackResult });
        }

        protected override bool OnStart(EllaLio.ZendaNex.Runtime.UI.UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The background task is started before base.OnStart so that its resources load
            // alongside this task's. IsLoadAllResCompleted also waits for its load flag.
            StartCrackBGTask();

            bool retValue = base.OnStart(intent, onPipelineEnd);
            // Requests the main-window show animation in the first UpdateView. That animation's
            // end callback checks the repeatable guide and fires the enter-crack-UI guide trigger.
            EnablePipelineStateMask(PipeLineStateMaskType.IsShowAnimation);

            RegistCrackBoxOpenTestEvent();

            return retValue;
        }

        protected override void OnPause()
        {
            // The four background-task handlers are detached here because OnResume calls
            // StartCrackBGTask again for a paused background task, and that call attaches them
            // again. Without detaching, each event would reach its handler twice.
            // EventOnStartCrackEnd and EventOnEmptyToWaitEnd share one handler.
            if (m_crackBGTask != null)
            {
                m_crackBGTask.Pause();
                m_crackBGTask.EventOnPlatformMoveEnd -= OnCrackBGPlatformMoveEnd;
                m_crackBGTask.EventOnCrackBoxOpenAnimationEnd -= OnCrackBoxOpenAnimationEnd;
                m_crackBGTask.EventOnStartCrackEnd -= OnCrackBGPlatformStarteEnd;
                m_crackBGTask.EventOnEmptyToWaitEnd -= OnCrackBGPlatformStarteEnd;
            }
            // Clearing m_isCrackBGTaskResouceLoadComplete makes the resume pipeline wait for the
            // restarted background task to finish loading. Clearing the speed-up and opening flags
            // drops any box opening that was in progress.
            ClearCacheData();
            UnRegistCrackBoxOpenTestEvent();

            base.OnPause();
        }

        protected override bool OnResume(EllaLio.ZendaNex.Runtime.UI.UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The layer may have left the scene stack while paused, so it is pushed back before
            // base.OnResume runs the pipeline.
            InitLayerState();

            EnablePipelineStateMask(PipeLineStateMaskType.IsShowAnimation);

            bool retValue = base.OnResume(intent, onPipelineEnd);

            // Only a paused background task is restarted. StartCrackBGTask recomputes the
            // background mode from the current m_currSlotIdx, because slots may have changed while
            // this task was paused.
            if(m_crackBGTask.State == Task.TaskState.Paused)
            {
                StartCrackBGTask();
            }

            RegistCrackBoxOpenTestEvent();

            return retValue;
        }

        protected override void OnStop()
        {
            // Detaches the same four handlers that StartCrackBGTask attached, then stops the
            // background task so that it ends with this task.
            m_crackBGTask.EventOnPlatformMoveEnd -= OnCrackBGPlatformMoveEnd;
            m_crackBGTask.EventOnCrackBoxOpenAnimationEnd -= OnCrackBoxOpenAnimationEnd;
            m_crackBGTask.EventOnStartCrackEnd -= OnCrackBGPlatformStarteEnd;
            m_crackBGTask.EventOnEmptyToWaitEnd -= OnCrackBGPlatformStarteEnd;
            m_crackBGTask.Stop();

            if(m_mainCtrl != null)
            {
                // Each listener and event that InitAllUIControllers bound is cleared here with the
                // same keys. A new name added there also needs to be added here.
                m_mainCtrl.SetButtonClickListener("BackButton", null);
                m_mainCtrl.SetButtonClickListener("CrackStateOpenButton", null);
                m_mainCtrl.SetButtonClickListener("CrackStateOpenButtonWirhMoney", null);
                m_mainCtrl.SetButtonClickListener("UnlockConfirmButton", null);
                m_mainCtrl.SetButtonClickListener("UnlockReturnButton", null);
                m_mainCtrl.SetButtonClickListener("CrackingBoxInfoWndReturnButton", null);
                m_mainCtrl.SetButtonClickListener("CrackingBoxInfoWndSpeedUpButton", null);
                m_mainCtrl.SetButtonClickListener("CrackReportBGButton", null);

                m_mainCtrl.EventOnCrackSlotButtonClick -= OnCrackSlotButtonClick;
                m_mainCtrl.EventOnCrackSlotCloseButtonClick -= OnCrackSlotCloseButtonClick;
                m_mainCtrl.EventOnCreackReportItemClick -= OnCrackReportItemClick;
                m_storeCtrl.SetButtonClickListener("CloseButton", null);
                m_storeCtrl.EventOnCrackBoxSort -= OnSortTypeChanged;
                m_storeCtrl.EventOnCrackBoxItemClick -= OnCrackBoxClick;

                m_storeCtrl.EventOnAddCrackBoxClick -= OnAddToCrackListButtonClick;
                m_storeCtrl.EventOnShareButtonClick -= OnShareButtonClick;
            }

            // Removes the crack-complete handler added by RegisterPlayerContextEvent. The null
            // check covers a player context that is not a ProjectXPlayerContext.
            UnregisterPlayerContextEvent();
            ClearCacheData();
            UnRegistCrackBoxOpenTestEvent();

            base.OnStop();
        }

        protected void ClearCacheData()
        {
            // Clears the cached store box list and resets the per-visit flags. UpdateDataCache
            // rebuilds the list on the next start or resume.
            if (m_crackBoxList != null)
            {
                m_crackBoxList.Clear();
                m_crackBoxList = null;
            }
            m_enterCrackFristShowCompleteAnim = false;
            m_isCrackBGTaskResouceLoadComplete = false;
            m_isSpeedUP = false;
            m_isKeepPlatformStateWhenSpeedUp = false;
            m_isOpeningBox = false;
        }

        protected void RegisterPlayerContextEvent()
        {
            ProjectXPlayerContext playerContext = (EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext);
            // Called once, when InitAllUIControllers first binds the controllers. It is removed
            // only in OnStop, so crack completions keep arriving while the task is paused;
            // OnCrackCompleteNtf ignores them unless the task is running.
            playerContext.EventOnCrackCompleteNtf += OnCrackCompleteNtf;
        }

        protected void UnregisterPlayerContextEvent()
        {
            ProjectXPlayerContext playerContext = EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnCrackCompleteNtf -= OnCrackCompleteNtf;
            }
        }
        
        //Layer的状态栈中必须有CrackManagerUITask的Layer
        private void InitLayerState()
        {
            // Logs and returns if no layer was created, because only m_layerArray[0] is checked
            // below.
            if(m_layerArray == null || m_layerArray.Length < 1)
            {
                Debug.LogError("CrackManagerUITask error: m_layerArray == null || m_layerArray.Length < 1");
                return;
            }

            // The layer is pushed only when it is not InStack, so repeated resumes never push it
            // twice.
            if (m_layerArray[0].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[0]);
            }
        }


        protected override void InitAllUIControllers()
        {
            // Compares against the two descriptors so that both casts below have an entry to read.
            base.InitAllUIControllers();
            if(m_uiCtrlArray == null || m_uiCtrlArray.Length < m_uiCtrlDescArray.Length)
            {
                Debug.LogError("CrackManagerUITask InitAllUIControllers error: m_uiCtrlArray == null || m_uiCtrlArray.Length < m_uiCtrlDescArray.Length");
                return;
            }

            // Binding happens only while m_mainCtrl is still null, that is, on the first call.
            // Later calls keep the existing listeners, so each handler is registered once per task
            // life, and OnStop removes them.
            if (m_mainCtrl == null)
            {
                m_mainCtrl = m_uiCtrlArray[0] as CrackManagerUIController;
                m_storeCtrl = m_uiCtrlArray[1] as CrackStoreUIController;
                m_mainCtrl.SetButtonClickListener("BackButton", OnBackButtonClick);
                m_mainCtrl.SetButtonClickListener("CrackStateOpenButton", OnCrackStateOpenButtonClick);
                m_mainCtrl.SetButtonClickListener("CrackStateOpenButtonWirhMoney", OnCrackStateOpenButtonWithMoneyClick);
                m_mainCtrl.SetButtonClickListener("UnlockConfirmButton", OnUnlockSlotConfirmButtonClick);
                m_mainCtrl.SetButtonClickListener("UnlockReturnButton", OnUnlockSlotReturnButtonClick);
                m_mainCtrl.SetButtonClickListener("CrackingBoxInfoWndReturnButton", OnCrackingBoxInfoWndReturnButtonClick);
                m_mainCtrl.SetButtonClickListener("CrackingBoxInfoWndSpeedUpButton", OnCrackingBoxInfoWndSpeedUpButtonClick);
                m_mainCtrl.SetButtonClickListener("CrackReportBGButton", OnCrackReportWndBGButtonClick);

                m_mainCtrl.EventOnCrackSlotButtonClick += OnCrackSlotButtonClick;
                m_mainCtrl.EventOnCrackSlotCloseButtonClick += OnCrackSlotCloseButtonClick;
                m_mainCtrl.EventOnCreackReportItemClick += OnCrackReportItemClick;
                m_storeCtrl.SetButtonClickListener("CloseButton", OnStorePanelCloseButtonClick);
                m_storeCtrl.EventOnCrackBoxSort += OnSortTypeChanged;
                m_storeCtrl.EventOnCrackBoxItemClick += OnCrackBoxClick;

                m_storeCtrl.EventOnAddCrackBoxClick += OnAddToCrackListButtonClick;
                m_storeCtrl.EventOnShareButtonClick += OnShareButtonClick;

                RegisterPlayerContextEvent();
            }
        }

        protected override void PostOnLoadAllResCompleted()
        {
            // On start or resume, the background task is told that this task's resources are
            // loaded. The main layer is then brought to the top of the scene stack before the base
            // handling runs.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                m_crackBGTask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
            }

            SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
            base.PostOnLoadAllResCompleted();
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // The box list is rebuilt only when the sort changed, the slots changed, or the task
            // is starting or resuming. Store selection, mode switches and result display reuse the
            // cached m_crackBoxList.
            return IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.BoxSortTypeChange)
                || IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.CrackSlotChanged)
                || m_currPipeLineCtx.m_isInitPipeLine
                || m_currPipeLineCtx.m_isTaskResume;
        }

        protected override void UpdateDataCache()
        {
            if(m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                // The add-box and guide parameters are read only when the current intent is a
                // UIIntentCustom; any other intent skips them.
                UIIntentCustom intent = m_currIntent as UIIntentCustom;
                if (intent != null)
                {
                    ILBStoreItemClient addItem = intent.GetClassParam<ILBStoreItemClient>(ParamKey_CrackAddBox);
                    if(addItem != null)
                    {
                        // This stores the box to add and requests the AddToCrackList step.
                        // UpdateView then calls OnAddToCrackList before any other normal-mode
                        // refresh.
                        m_selCrackBox = addItem;
                        EnablePipelineStateMask(PipeLineStateMaskType.AddToCrackList);
                    }

                    m_isInRepeatUserGuide = intent.GetStructParam<bool>(ParameKey_IsInRepeatUserGuide);
                    intent.SetParam(ParameKey_IsInRepeatUserGuide, false);
                    // Restarts the repeatable guide at step 0 on each start or resume.
                    m_currStep = 0;
                }
            }

            // The old list is cleared before it is replaced. The new list comes from the item
            // store filtered to crack boxes and sorted by the current sort type and direction.
            if (m_crackBoxList != null)
            {
                m_crackBoxList.Clear();
            }
                
            List<Func<ILBStoreItemClient, bool>> sortRuleList = new List<Func<ILBStoreItemClient, bool>>()
            {
                FilterForCurrentCrackBoxType
            };
            m_crackBoxList = LbItemStoreClient.GetFilteredItemList(sortRuleList);
            m_crackBoxList.Sort(CrackBoxInfoComparer);
        }

        /// <summary>
        /// Keeps only items of type StoreItemType_CrackBox and returns false for every other store
        /// item.
        /// </summary>
        private bool FilterForAllCrackBox(ILBStoreItemClient item)
        {
            if (item.GetItemType() != StoreItemType.StoreItemType_CrackBox)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Applies the same test as FilterForAllCrackBox. UpdateDataCache passes this one to
        /// GetFilteredItemList as the only filter.
        /// </summary>
        private bool FilterForCurrentCrackBoxType(ILBStoreItemClient item)
        {
            if (item.GetItemType() != StoreItemType.StoreItemType_CrackBox)
            {
                return false;
            }

            return true;
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            // Icons are loaded on start or resume, and on every run in crack-result mode so that
            // reward icons are in m_dynamicResCacheDict before ShowCrackBoxResultWnd uses them.
            return m_currPipeLineCtx.m_isInitPipeLine
                || m_currPipeLineCtx.m_isTaskResume 
                || m_currMode == TaskMode_CrackResult;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            // Collects icon paths from three sources: the store box list, the boxes already
            // cracked or in the queue, and, in result mode, the rewards. The Contains check keeps
            // each path once, and empty paths are skipped.
            List<string> retList = new List<string>();

            foreach (var item in m_crackBoxList)
            {
                string iconPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(item.GetItemType(), item.GetConfigInfo<object>());
                if (!string.IsNullOrEmpty(iconPath) && !retList.Contains(iconPath))
                {
                    retList.Add(iconPath);
                }
            }

            //正在合成和等待合成的物品ICON提前加载
            CrackSlotInfo CrackSlotInfo = LBCrackClient.GetCrackSlotInfo();
            List<int> crackedBoxList = LBCrackClient.GetCrackedBoxList();
            List<int> itemIndexList = new List<int>();
            itemIndexList.AddRange(crackedBoxList);
            itemIndexList.AddRange(CrackSlotInfo.m_inQueueItemIndexList);
            foreach (int idx in itemIndexList)
            {
                LBStoreItem item = LbItemStoreClient.GetItemByIndex(idx);
                string iconPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(item.GetItemType(), item.GetConfigInfo<object>());
                if (!string.IsNullOrEmpty(iconPath) && !retList.Contains(iconPath))
                {
                    retList.Add(iconPath);
                }
            }

            //Item图标预加载
            if(m_currMode == TaskMode_CrackResult)
            {
                if (m_crackResultItemInfoList != null && m_crackResultItemInfoList.Count > 0)
                {
                    foreach (StoreItemUpdateInfo updateInfo in m_crackResultItemInfoList)
                    {
                        // A reward entry uses m_item when it is present and falls back to
                        // m_bindItem.
                        StoreItemInfo info = updateInfo.m_item != null ? updateInfo.m_item : updateInfo.m_bindItem;

                        int configId = info.m_itemInfo.m_configId;
                        StoreItemType itemType = info.m_itemInfo.m_type;
                        string iconPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(itemType, configId);
                        if (!string.IsNullOrEmpty(iconPath) && !retList.Contains(iconPath))
                        {
                            retList.Add(iconPath);
                        }
                    }
                }
            }

            // The common item icon and info resources are added only on the first pipeline run,
            // not on resume.
            if(m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(retList);
                StoreItemUIHelper.CollectCommonItemInfoCommonResPath(retList);
            }

            return retList;
        }

        protected override void UpdateView()
        {
            switch (m_currMode)
            {
                case TaskMode_Normal:
                    {
                        // OnCrackCompleteNtf sets this flag, and it is consumed once here. The
                        // info window is closed, the slot is recomputed from the selected item,
                        // and both slot bits are added so that the checks below refresh the slot
                        // list and the selected slot in this same run.
                        if (m_isCrackedBoxComplete)
                        {
                            m_isCrackedBoxComplete = false;
                            HideCrackinfoWnd();
                            UpdateSelecteSlot();
                            EnablePipelineStateMask(PipeLineStateMaskType.CrackSlotChanged);
                            EnablePipelineStateMask(PipeLineStateMaskType.OnSelectedSlotChanged);
                        }
                        // The early return skips the rest of this run, including the show
                        // animation. OnAddToCrackList sends a request, and only its success starts
                        // the run that refreshes the slots.
                        if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.AddToCrackList))
                        {
                            OnAddToCrackList(m_selCrackBox);
                            return;
                        }

                        if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.CrackSlotChanged))
                        {
                            m_mainCtrl.UpdateCrackSlotListInfo(m_dynamicResCacheDict);
                        }
                        if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.OnSelectedSlotChanged))
                        {
                            UpdateSeletedSlotInfo();
                        }

                        // On start or resume, the slot list is drawn and the selected slot is
                        // filled in with isChangeBg false, because StartCrackBGTask has already
                        // set up the background for that slot.
                        if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
                        {
                            m_mainCtrl.UpdateCrackSlotListInfo(m_dynamicResCacheDict);
                            UpdateSeletedSlotInfo(false);
                        }
                    }
                    break;
                case TaskMode_CrackResult:
                    {
                        // m_isOpeningBox is set by SendBoxGetRewardReq or ShowGetRewardTestWnd
                        // before the switch to result mode. It is cleared only when the report
                        // window's show process ends. Without it, for example after ClearCacheData
                        // on pause, the panel is only shown with no animation.
                        if (m_isOpeningBox)
                        {
                            m_mainCtrl.ShowCrackBoxResultWnd(m_crackResultItemInfoList, m_dynamicResCacheDict);
                            PlayUIProcess(
                                m_mainCtrl.CreateCrackReportWindowProcess(true, false, true, UIProcess.ProcessExecMode.Serial),
                                true,
                                (p, r) =>
                                {
                                    m_isOpeningBox = false;
                                }
                            );
                        }
                        else
                        {
                            m_mainCtrl.ShowOrHidePanelWithOutAnim(true);
                        }
                    }
                    break;
                case TaskMode_Store:
                    {
                        // Only one store update runs per pass. A selection change refreshes the
                        // detail view, and an index of -1 (the box is not in the list) falls back
                        // to 0. A sort change redraws from index 0. Otherwise the store is
                        // opening, so it restores the saved scroll start and plays the show
                        // animation.
                        if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.SelectedBoxChanged))
                        {
                            int selectedIdx = m_crackBoxList.IndexOf(m_selCrackBox);
                            m_storeCtrl.UpdateSelectedItemInfo(m_crackBoxList, m_dynamicResCacheDict, selectedIdx < 0 ? 0 : selectedIdx);
                        }
                        else if(IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.BoxSortTypeChange))
                        {
                            m_storeCtrl.UpdateCrackBoxList(m_crackBoxList, m_dynamicResCacheDict, 0, m_selCrackBox);

                        }
                        else
                        {
                            m_storeCtrl.UpdateCrackBoxList(m_crackBoxList, m_dynamicResCacheDict, m_startIndex, m_selCrackBox);
                            PlayUIProcess(
                                m_storeCtrl.CreateMainWindowProcess(true, false, true, UIProcess.ProcessExecMode.Parallel),
                                true, 
                                (p,r)=>
                                {
                                    StartRepeatableUserGuideWhenPositionRight();
                                }
                            );
                        } 
                    }
                    break;
            }
                     
            // Captured in a local because the animation callback below runs later, when
            // m_currPipeLineCtx may describe a different run.
            bool istaskStartOrResume = m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume;
            if( istaskStartOrResume)
            {
                m_mainCtrl.UpdateWaitForCrackTime(); 
                
            }

            // After the main window's show animation, the repeatable guide is checked. The
            // enter-crack-UI trigger point fires only for the start or resume run that requested
            // it.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShowAnimation))
            {
                PlayUIProcess(m_mainCtrl.CreateMainWindowProcess(
                        true,
                        false,
                        true,
                        UIProcess.ProcessExecMode.Parallel
                    ),
                    true,
                    (p, r) =>
                    {
                        StartRepeatableUserGuideWhenPositionRight();

                        if(istaskStartOrResume)
                        {
                            UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterCrackUI);
                        }
                    }
                );
            }
        }

        protected override void ClearContextOnUpdateViewEnd()
        {
            base.ClearContextOnUpdateViewEnd();
            // m_isSelectedSlotNewItem is set by OnAddToCrackList and affects only the one view
            // update that follows it.
            m_isSelectedSlotNewItem = false;
        }

        protected override bool IsLoadAllResCompleted()
        {
            // Both loads must be done. OnLoadAllResCompletedInCrackBGTask calls
            // OnLoadAllResCompleted when the background task finishes last, so whichever load ends
            // second continues the pipeline.
            return base.IsLoadAllResCompleted() && m_isCrackBGTaskResouceLoadComplete;
        }

        private void OnBackButtonClick(EllaLio.ZendaNex.Runtime.UI.UIControllerBase ctrl)
        {
            Debug.Log("CrackManagerUITask OnBackButtonClick");

            // The state panel is hidden and the main window plays its hide animation. Only when
            // that animation ends does the task pause and return to the intent saved by the entry
            // methods.
            m_mainCtrl.HideCrackStatePanel(true);
            PlayUIProcess(
                m_mainCtrl.CreateMainWindowProcess(
                    false,
                    false,
                    true,
                    UIProcess.ProcessExecMode.Parallel
                ),
                true,
                (p, r) =>
                {
                    Pause();
                    UIIntentReturnable intent = m_currIntent as UIIntentReturnable;
                    UIManager.Instance.ReturnUITask(intent.PrevTaskIntent);
                }
            );
        }

        private void OnCrackStateOpenButtonClick(EllaLio.ZendaNex.Runtime.UI.UIControllerBase ctrl)
        {
            Debug.LogWarning("CrackManagerUITask OnCrackStateOpenButtonClick 1");
            if(!IsUIInputEnable)
            {
                return;
            }

            // Requests the reward for m_currSelectedItemIdx, the item of the selected cracked
            // slot.
            SendBoxGetRewardReq();
        }

        private void OnCrackStateOpenButtonWithMoneyClick(EllaLio.ZendaNex.Runtime.UI.UIControllerBase ctrl)
        {
            // Opens the box info window for the selected slot. Its speed-up button leads to
            // OnCrackingBoxInfoWndSpeedUpButtonClick.
            m_mainCtrl.ShowCrackingBoxInfoWnd(m_currSlotIdx, m_dynamicResCacheDict);
            PlayUIProcess(
                m_mainCtrl.CreateBoxInfoWindowProcess(
                    true,
                    false,
                    true,
                    UIProcess.ProcessExecMode.Parallel
                ),
                true
            );
        }

        private void OnCrackSlotButtonClick(int idx)
        {
            Debug.LogWarning(string.Format("CrackManagerUITask OnCrackSlotButtonClick ClickSlot:{0}", idx));

            if (!IsUIInputEnable)
            {
                return;
            }

            // Clicking the slot that is already selected does nothing, so the background is not
            // rebuilt for no reason.
            if(m_currSlotIdx == idx)
            {
                return;
            }

            OnCrackSlotButtonClickImp(idx);
        }

        /// <summary>
        /// Branches on the slot state reported by the controller. onEnd is passed by
        /// ClickFristCrackSlot for guide use and is called with false when the click ends in an
        /// error tip.
        /// </summary>
        private void OnCrackSlotButtonClickImp(int idx, Action<bool> onEnd = null)
        {
            switch (m_mainCtrl.GetSeletedSlotState(idx))
            {
                case CrackSlotUIController.SlotState.Cracked:
                case CrackSlotUIController.SlotState.Cracking:
                case CrackSlotUIController.SlotState.WaitForCrack:
                {
                    // For an occupied slot, selecting it and setting OnSelectedSlotChanged makes
                    // UpdateView call UpdateSeletedSlotInfo, which picks the item index and
                    // updates the background.
                    m_currSlotIdx = idx;
                    EnablePipelineStateMask(PipeLineStateMaskType.OnSelectedSlotChanged);
                    StartUpdatePipeLine(null, true, false, true, onEnd);
                    break;
                }
                case CrackSlotUIController.SlotState.Empty:
                {
                    // An empty slot opens the store. Store mode's default branch in UpdateView
                    // draws the list and plays the store show animation.
                    CurrentIntent.TargetMode = TaskMode_Store;
                    PlayUIProcess(
                        m_storeCtrl.m_crackBoxListCtrl.CreateUIShowOrHideProcess(true, false)
                    );
                    StartUpdatePipeLine(CurrentIntent, true, false, true, onEnd);
                    break;
                }
                case CrackSlotUIController.SlotState.Locked:
                {
                    int slotCount;
                    int errCode;
                    // slotCount comes from this check. When the check passes, or fails with a code
                    // not handled below, the method falls through and shows the paid unlock
                    // window.
                    if (!LBCrackClient.CheckCrackSlotExtend(idx, out slotCount, out errCode))
                    {
                        switch (errCode)
                        {
                            case (int)ErrorCodes.CrackQueueAddBox_LockedExpectEmpty:
                                {
                                    #region 开启队列 点击的不是当前开启槽弹出提示框

                                    ConfigDataErrorCodeTip errorTip = EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataErrorCodeTip(errCode);
                                    string errorTipStr = EllaLio.ProjectX.Common.ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(errorTip.ValueStrKey);

                                    // The tip text is used as the format string with the slot
                                    // number shown from 1, so clicking idx 2 formats the text with
                                    // 3.
                                    var tipStr = string.Format(errorTipStr, idx + 1);
                                    TipWindowUITask.ShowTipWindow(tipStr);

                                    if (onEnd != null)
                                    {
                                        onEnd(false);
                                    }
                                    return;
                                    #endregion 
                                }
                            case (int)ErrorCodes.CrackQueueAddBox_SlotEndBeLocked:
                                {
                                    #region 开启队列状态下点击的栏位尚未开启时弹出提示框

                                    ConfigDataErrorCodeTip errorTip = EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataErrorCodeTip(errCode);
                                    string errorTipStr = EllaLio.ProjectX.Common.ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(errorTip.ValueStrKey);

                                    // Here the tip text is shown as it is, with " index:" and the
                                    // 1-based slot number appended.
                                    var tipStr = string.Format("{0} index:{1}", errorTipStr, idx + 1);
                                    TipWindowUITask.ShowTipWindow(tipStr);

                                    if (onEnd != null)
                                    {
                                        onEnd(false);
                                    }
                                    return;
                                    #endregion 
                                }

                        }
                    }
                    // m_currSlotIdx now points at the locked slot. OnUnlockSlotReturnButtonClick
                    // restores it from the selected item if the player backs out.
                    m_currSlotIdx = idx;
                    m_mainCtrl.ShowUnlockSlotByRealMoneyWnd(slotCount, idx);
                    PlayUIProcess(
                        m_mainCtrl.CreateUnLockSlotWindowProcess(
                            true,
                            false,
                            true,
                            UIProcess.ProcessExecMode.Parallel                            
                        ),
                         true,
                        (p,r)=>
                        {
                            if(onEnd!=null)
                            {
                                onEnd(r);
                            }
                        }
                    );
                    break;
                }
            }
        }

        private void OnUnlockSlotConfirmButtonClick(EllaLio.ZendaNex.Runtime.UI.UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            // Requests the extension for the slot saved by OnCrackSlotButtonClickImp. A network
            // error ends the callback with no message.
            CrackSlotExtendReqNetTask task = new CrackSlotExtendReqNetTask(m_currSlotIdx);
            task.EventOnStop += (taskNotUse)=> 
            {

                // The stop event's argument is ignored, and the captured task is read for the
                // results.
                CrackSlotExtendReqNetTask t = task;
                if (t.IsNetworkError)
                {
                    return;
                }

                // On success, the window is hidden, the slot is recomputed from the selected item,
                // and both slot bits are set so the new slot list and selection are drawn.
                if(t.CrackSlotExtendResult == 0)
                {
                    HideUnlockSlotByRealMoneyWnd();
                    UpdateSelecteSlot();
                    EnablePipelineStateMask(PipeLineStateMaskType.CrackSlotChanged);
                    EnablePipelineStateMask(PipeLineStateMaskType.OnSelectedSlotChanged);
                    StartUpdatePipeLine(null, false, false, true);
                }
                else if(t.CrackSlotExtendResult == (int)ErrorCodes.CrackSlotExtendReq_MoneyNotEnough)
                {
                    // When real money is short, the unlock window hides at once and a message box
                    // offers to add currency. Its other button replays the unlock window. The task
                    // pauses only when the currency flow reports true.
                    HideUnlockSlotByRealMoneyWnd(true);

                    string msgStr = StringFormatUtil.GetStringInStringTableWithId(
                        StringTableId.StringTableId_GotoBlackMarket_LackOfRealMoney, new object[0]);
                    MsgBoxUITask.ShowMsgBox(
                        msgStr,
                        () =>
                        {
                            CommonUITaskHelper.ToAddCurrency(
                                CurrencyType.CurrencyType_RealMoney, 
                                CurrentIntent,
                                (ret) =>
                                {
                                    if (ret)
                                    {
                                        Pause();
                                    }
                                }
                            );
                        },
                        () =>
                        {
                            PlayUIProcess(m_mainCtrl.CreateUnLockSlotWindowProcess(
                                    true,
                                    true,
                                    true,
                                    UIProcess.ProcessExecMode.Parallel
                                )
                            );
                        }
                    );
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(t.CrackSlotExtendResult, true);
                }

            };
            task.Start();
        }

        private void OnUnlockSlotReturnButtonClick(EllaLio.ZendaNex.Runtime.UI.UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            // Hides the window and restores m_currSlotIdx from m_currSelectedItemIdx, undoing the
            // locked slot index set by the click.
            HideUnlockSlotByRealMoneyWnd();
            UpdateSelecteSlot();

        }

        private void OnCrackSlotCloseButtonClick(int idx)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            int currCrackCount = LBCrackClient.GetCrackedBoxList().Count;
            // Slot indices put cracked boxes first, so subtracting the cracked count gives the
            // queue position. With 2 cracked boxes, slot 3 maps to queue entry 1.
            int itemIdx = LBCrackClient.GetCrackSlotInfo().m_inQueueItemIndexList[idx - currCrackCount];
            int errorCode = 0;

            // The local check shows an error box and stops before any request is sent.
            if (!LBCrackClient.CheckCrackQueueRemoveBox(itemIdx, out errorCode))
            {
                MsgBoxUITask.ShowMsgBoxWithErrorCode(errorCode, null);
                return;
            }

            CrackQueueRemoveBoxReqNetTask task = new CrackQueueRemoveBoxReqNetTask(itemIdx);
            task.EventOnStop += (taskNotUse) =>
            {
                CrackQueueRemoveBoxReqNetTask t = task;
                if (t == null || t.IsNetworkError)
                {
                    return;
                }
                if (t.CrackQueueRemoveBoxResult == 0)
                {
                    m_mainCtrl.UpdateWaitForCrackTime();
                    // The removed item was the selection, so -1 makes UpdateSelecteSlot fall back
                    // to slot 0.
                    m_currSelectedItemIdx = -1;
                    UpdateSelecteSlot();
                    EnablePipelineStateMask(PipeLineStateMaskType.CrackSlotChanged);
                    EnablePipelineStateMask(PipeLineStateMaskType.OnSelectedSlotChanged);
                    StartUpdatePipeLine(null, false, false, true);
                }
            };
            task.Start();
        }

        private void OnCrackBoxClick(int idx)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            // idx indexes the sorted m_crackBoxList as the store controller shows it.
            m_selCrackBox = m_crackBoxList[idx];
            EnablePipelineStateMask(PipeLineStateMaskType.SelectedBoxChanged);
            StartUpdatePipeLine(null, false, false, true);
        }

        private void OnAddToCrackListButtonClick(EllaLio.ProjectX.Common.Client.ILBStoreItemClient boxItem)
        {
            // The store hides first. After that, the task switches to normal mode with
            // AddToCrackList set, so UpdateView calls OnAddToCrackList with this box.
            PlayUIProcess(
                m_storeCtrl.CreateMainWindowProcess(false, false, true, UIProcess.ProcessExecMode.Parallel),
                true,
                (p,r)=>
                {
                    CurrentIntent.TargetMode = TaskMode_Normal;
                    m_selCrackBox = boxItem;
                    EnablePipelineStateMask(PipeLineStateMaskType.AddToCrackList);
                    StartUpdatePipeLine(CurrentIntent, false, false, true);
                }
            );

        }

        private void OnSortTypeChanged(CrackStoreUIController.BoxSortState state)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            this.m_currSortType = state;
            // The controller returns the new sort direction. The in-place sort updates the list
            // now, and the BoxSortTypeChange bit makes UpdateDataCache rebuild it and sort it
            // again.
            m_isUp = m_storeCtrl.SetSortButtonSlected(state);
            m_crackBoxList.Sort(CrackBoxInfoComparer);
            EnablePipelineStateMask(PipeLineStateMaskType.BoxSortTypeChange);
            StartUpdatePipeLine(null, true, false, true);
        }

        private void OnCrackingBoxInfoWndReturnButtonClick(EllaLio.ZendaNex.Runtime.UI.UIControllerBase ctrl)
        {
            // The window is hidden only if it is showing, as HideCrackinfoWnd checks.
            HideCrackinfoWnd();
        }

        private void OnCrackingBoxInfoWndSpeedUpButtonClick(EllaLio.ZendaNex.Runtime.UI.UIControllerBase ctrl)
        {
            Debug.Log("CrackManagerUITask OnCrackingBoxInfoWndSpeedUpButtonClick");

            if (!IsUIInputEnable)
            {
                return;
            }

            int DiamondPrice;
            int crackRemainTime;
            int errCode;

            ProjectXPlayerContext playerContext = EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The local check yields the price, the remaining time and an error code, and only the
            // error code is used here. A money shortage offers a top-up, and other codes show a
            // tip.
            if (!playerContext.GetLBCrack().CheckCrackSpeedUpByRealMoney(m_currSelectedItemIdx, out DiamondPrice, out crackRemainTime, out errCode))
            {
                if (errCode == (int)ErrorCodes.RealMoneyNotEnough)
                {
                    HideCrackinfoWnd(true);

                    string msgStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GotoBlackMarket_LackOfRealMoney, new object[0]);
                    MsgBoxUITask.ShowMsgBox(
                        msgStr,
                        () => 
                        {
                            CommonUITaskHelper.ToAddCurrency(CurrencyType.CurrencyType_RealMoney, CurrentIntent, (ret) =>
                            {
                                if (ret)
                                {
                                    Pause();
                                }
                            });
                        },
                        () =>
                        {
                            // Dismissing the top-up message reopens the box info window that was
                            // hidden at once above.
                            PlayUIProcess(
                                m_mainCtrl.CreateBoxInfoWindowProcess(
                                    true,
                                    true,
                                    true,
                                    UIProcess.ProcessExecMode.Parallel
                                )
                            );
                        }
                    );
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(errCode, true);
                }

                return;
            }

            HideCrackinfoWnd();

            // Speeding up a waiting box keeps the platform where it is. In that case
            // SendBoxGetRewardReq starts the open animation itself instead of waiting for
            // OnCrackBGPlatformMoveEnd.
            m_isKeepPlatformStateWhenSpeedUp = m_mainCtrl.GetSeletedSlotState(m_currSlotIdx) == CrackSlotUIController.SlotState.WaitForCrack;
            m_isSpeedUP = true;
            CrackSpeedUpByRealMoneyReqNetTask task = new CrackSpeedUpByRealMoneyReqNetTask(m_currSelectedItemIdx);
            task.EventOnStop += (taskNotUse) =>
            {
                CrackSpeedUpByRealMoneyReqNetTask t = task;
                if (t.IsNetworkError)
                {
                    return;
                }

                // On success, the slot is re-derived and the reward request is sent straight away,
                // so a speed-up goes directly into opening the box.
                if (t.CrackSpeedUpByRealMoneyResult == (int)ErrorCodes.OK)
                {
                    UpdateSelecteSlot();
                    SendBoxGetRewardReq();
                }
                else
                {
                    // Both speed-up flags are cleared on failure. If a crack-complete notification
                    // arrived meanwhile, a pipeline run is started to consume
                    // m_isCrackedBoxComplete.
                    m_isSpeedUP = false;
                    m_isKeepPlatformStateWhenSpeedUp = false;
                    TipWindowUITask.ShowTipWindowWithErrorCode(t.CrackSpeedUpByRealMoneyResult, true);
                    if (m_isCrackedBoxComplete)
                    {
                        StartUpdatePipeLine(null, false, false, true);
                    }
                }
            };
            task.Start();          
        }

        private void OnCrackReportWndBGButtonClick(EllaLio.ZendaNex.Runtime.UI.UIControllerBase ctrl)
        {
            Debug.Log("CrackManagerUITask OnCrackReportWndBGButtonClick");

            if (!IsUIInputEnable)
            {
                return;
            }

            // While an item info panel is open, or during the tick in which it paused, the
            // background click is ignored so that it only closes the panel.
            if (m_isSimpleUITaskOpen)
            {
                return;
            }

            HideCrackReportWnd((p,r)=>
            {
                m_mainCtrl.ShowMainUI();
            });

            // Leaving the result clears the rewards and the selection. Normal mode then redraws
            // the slots, selects a slot again and replays the main show animation.
            m_crackResultItemInfoList = null;
            m_currSelectedItemIdx = -1;
            m_currSlotIdx = -1;

            CurrentIntent.TargetMode = TaskMode_Normal;
            EnablePipelineStateMask(PipeLineStateMaskType.CrackSlotChanged);
            EnablePipelineStateMask(PipeLineStateMaskType.OnSelectedSlotChanged);
            EnablePipelineStateMask(PipeLineStateMaskType.IsShowAnimation);

            // Stops both reward sounds so that they do not carry on after the report closes.
            PlayLogicalSoundUtil.StopSound(LogicalSoundResTableID.LogicalSoundResTableID_Crack_GetItem);
            PlayLogicalSoundUtil.StopSound(LogicalSoundResTableID.LogicalSoundResTableID_Crack_GetItemRare);
            StartUpdatePipeLine(CurrentIntent, false, false, true);
        }

        private void OnCrackReportItemClick(int index)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (m_crackResultItemInfoList == null)
            {
                return;
            }

            // A negative index is not checked, so callers must pass an index from 0 up.
            if (index >= m_crackResultItemInfoList.Count)
            {
                return;
            }

            ShowItemSimpleInfoPanel(m_crackResultItemInfoList[index], index);
        }


        protected void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            // The report panel is hidden with no animation when the info panel leads to another
            // task. Only ItemDetailInfoUITask also drops the saved reference.
            m_mainCtrl.ShowOrHidePanelWithOutAnim(false);

            if (taskName == "ItemDetailInfoUITask")
            {
                m_itemSimpleInfoUITask = null;
            }
        }

        private void OnItemSimpleInfoUITaskPasue(Task task)
        {
            // Clearing the flag one tick later keeps a background click handled in the same tick
            // as the pause from also closing the report.
            ExecAfterTicks(() =>
            {
                m_isSimpleUITaskOpen = false;
            }, 1);
        }

        private void OnCrackBGPlatformMoveEnd()
        {
            // Ends the first-show animation started in StartCrackBGTask and gives back the input
            // that was disabled there.
            if (m_enterCrackFristShowCompleteAnim)
            {
                Debug.Log("ShowCrackedAnimWhenEnterUI--End");
                m_enterCrackFristShowCompleteAnim = false;
                EnableUIInput(true, true);
            }

            // A speed-up that moved the platform starts the open animation here. Otherwise the
            // state panel follows m_isOpeningBox and normal mode refreshes.
            if (m_isSpeedUP && !m_isKeepPlatformStateWhenSpeedUp)
            {
                m_crackBGTask.StartOpenBoxAnimation();
            }
            else
            {
                m_mainCtrl.HideCrackStatePanel(m_isOpeningBox);
                if(m_currMode == TaskMode_Normal)
                {
                    StartUpdatePipeLine(null, false, false, true);
                }
            }
        }

        private void OnCrackBGPlatformStarteEnd()
        {
            // Both the start-crack and empty-to-wait events end here. The state panel stays hidden
            // during a speed-up.
            m_mainCtrl.HideCrackStatePanel(m_isSpeedUP);
            if (m_currMode == TaskMode_Normal)
            {
                StartUpdatePipeLine(null, false, false, true);
            }
        }

        private void OnCrackBoxOpenAnimationEnd()
        {
            Debug.LogWarning("OnCrackBoxOpenAnimationEnd");
            // Clearing m_isInCommonWay lets ShowGetRewardTestWnd handle later reward acks again.
            m_isInCommonWay = false;

            // Gives back the input that SendBoxGetRewardReq disabled when the reward came back,
            // and switches to result mode to show it.
            EnableUIInput(true, true);
            CurrentIntent.TargetMode = TaskMode_CrackResult;
            m_isSpeedUP = false;
            m_isKeepPlatformStateWhenSpeedUp = false;

            m_mainCtrl.HideCrackStatePanel(true);
            StartUpdatePipeLine(CurrentIntent, false, false, true);
        }

        private void OnStorePanelCloseButtonClick(EllaLio.ZendaNex.Runtime.UI.UIControllerBase ctrl)
        {
            Debug.Log("CrackManagerUITask OnStorePanelCloseButtonClick");

            PlayUIProcess(
                m_storeCtrl.CreateMainWindowProcess(false, false, true, UIProcess.ProcessExecMode.Parallel),
                true,
                (p,r)=>
                {
                    CurrentIntent.TargetMode = TaskMode_Normal;
                    // Saves the store list's scroll start so that the next store opening restores
                    // it in UpdateView.
                    m_startIndex = m_storeCtrl.GetStartIndex();
                    StartUpdatePipeLine(CurrentIntent, true, false, true);
                }
            );
        }

        private void OnShareButtonClick(EllaLio.ProjectX.Common.Client.ILBStoreItemClient selItem)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            // Shares the selected box by item type and config id.
            ChatLinkSendUITask.SendItemChatLink(selItem.GetItemType(), ClientStoreItemBaseHelper.GetItemConfigId(selItem.GetItemType(),selItem.GetConfigInfo<object>()));
        }

        /// <summary>
        /// Chooses the background mode for m_currSlotIdx, clamped to at least 0. With 1 cracked and
        /// 2 queued boxes, slot 0 gives Cracked, slot 1 gives Cracking, slot 2 gives
        /// WaitForCracked, and slot 3 gives NoCrackBox.
        /// </summary>
        private void StartCrackBGTask()
        {
            UIIntentCustom intent = new UIIntentCustom("CrackBGTask");
            string boxModelResPath = string.Empty;
            ProjectXPlayerContext playerContext = (EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext);

            m_currSlotIdx = m_currSlotIdx < 0 ? 0 : m_currSlotIdx;

            var crackSlotInfo = LBCrackClient.GetCrackSlotInfo();
            var crackedBoxIndexList = LBCrackClient.GetCrackedBoxList();
            if (playerContext.GetLBCrack().GetCrackedBoxList().Count > m_currSlotIdx)
            {
                LBStoreItem boxItem = playerContext.GetLBItemStore().GetItemByIndex(crackedBoxIndexList[m_currSlotIdx]);
                ConfigDataCrackBoxInfo boxInfo = boxItem.GetConfigInfo<ConfigDataCrackBoxInfo>();
                boxModelResPath = GetCrackBoxModelResPath(boxInfo);

                intent.TargetMode = "Cracked";
                intent.SetParam(CrackBGTask.ParamKey_CrackBoxResPath, boxModelResPath);

                // A state of 0 means this cracked slot has not shown its open animation yet. Input
                // stays off until OnCrackBGPlatformMoveEnd sees m_enterCrackFristShowCompleteAnim.
                bool isFristCracked = LBCrackClient.GetCrackedBoxStateList()[m_currSlotIdx] == 0;

                if (isFristCracked)
                {
                    Debug.Log("ShowCrackedAnimWhenEnterUI--Start");
                    m_enterCrackFristShowCompleteAnim = true;
                    EnableUIInput(false, false);
                    intent.SetParam(CrackBGTask.ParamKey_IsShowPlatAnimation, true);
                    if (m_mainCtrl != null)
                    {
                        m_mainCtrl.HideCrackStatePanel(true);
                    }

                    playerContext.SendBoxCracedAnimationStart(crackedBoxIndexList[m_currSlotIdx]);
                }
            }
            else if (crackSlotInfo.m_inQueueItemIndexList.Count > 0 && m_currSlotIdx < crackedBoxIndexList.Count + crackSlotInfo.m_inQueueItemIndexList.Count)
            {
                LBStoreItem boxItem = playerContext.GetLBItemStore().GetItemByIndex(crackSlotInfo.m_inQueueItemIndexList[m_currSlotIdx- crackedBoxIndexList.Count]);
                ConfigDataCrackBoxInfo boxInfo = boxItem.GetConfigInfo<ConfigDataCrackBoxInfo>();
                boxModelResPath = GetCrackBoxModelResPath(boxInfo);

                // The first queued slot, right after the cracked ones, is the one cracking. Later
                // queued slots wait.
                intent.TargetMode = (m_currSlotIdx == crackedBoxIndexList.Count) ? ("Cracking") : ("WaitForCracked");
            }
            else
            {
                intent.TargetMode = "NoCrackBox";
            }

            intent.SetParam(CrackBGTask.ParamKey_CrackBoxResPath, boxModelResPath);

            // The callback sets the background load flag. The handlers are attached after the
            // start call, and OnPause and OnStop remove them.
            m_crackBGTask = UIManager.Instance.StartUITask(
                intent,
                false,
                false,
                OnLoadAllResCompletedInCrackBGTask,
                null
            ) as CrackBGTask;
            m_crackBGTask.EventOnPlatformMoveEnd += OnCrackBGPlatformMoveEnd;
            m_crackBGTask.EventOnCrackBoxOpenAnimationEnd += OnCrackBoxOpenAnimationEnd;

            m_crackBGTask.EventOnStartCrackEnd += OnCrackBGPlatformStarteEnd;
            m_crackBGTask.EventOnEmptyToWaitEnd += OnCrackBGPlatformStarteEnd;
        }

        public string GetCrackBoxModelResPath(ConfigDataCrackBoxInfo boxInfo)
        {
            string crackBoxModelResPath = string.Empty;
            // A null config gives an empty path.
            if(boxInfo != null)
            {
                crackBoxModelResPath = CommonLogicUtil.GetCrackBoxArtResFullPath("Assets/GameProject/RuntimeAssets/UI/", boxInfo.ArtResource);
            }

            Debug.Log(string.Format("Load Box ModelResPath:{0}", crackBoxModelResPath));

            return crackBoxModelResPath;
        }

        private void OnLoadAllResCompletedInCrackBGTask()
        {
            m_isCrackBGTaskResouceLoadComplete = true;
            if(IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }

        private void CloseItemSimpleInfoPanel()
        {
            // Only the saved reference is cleared, so a later click on the same item starts a new
            // panel.
            if (m_itemSimpleInfoUITask != null)
            {
                m_itemSimpleInfoUITask = null;
            }
        }

        private void ShowItemSimpleInfoPanel(StoreItemUpdateInfo itemUpdateInfo, int index)
        {
            StoreItemInfo item = itemUpdateInfo.m_item != null ? itemUpdateInfo.m_item : itemUpdateInfo.m_bindItem;
            ItemInfo itemInfo = item.m_itemInfo;
            if (itemInfo == null)
            {
                return;
            }

            // Clicking the item whose panel is already open acts as a toggle and clears the
            // reference.
            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(itemInfo.m_type, itemInfo.m_configId))
            {
                CloseItemSimpleInfoPanel();
                return;
            }

            m_isSimpleUITaskOpen = true;
            FakeLBStoreItem fakeItem = new FakeLBStoreItem(itemInfo);
            string mode = "OnlyDetail";
            // Items without detail info open the panel in NoButton mode.
            if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(fakeItem))
            {
                mode = "NoButton";
            }

            Vector3 posPanel;
            Vector3 posPanelNorLeft = m_mainCtrl.GetItemSimpleInfoPanelPos();
            float PosPanelY = posPanelNorLeft.y;
            Vector3 posItem = m_mainCtrl.GetCrackReportItemPositionByIndex(index);
            Vector2 sizeItem = m_mainCtrl.GetCrackReportItemSizeByIndex(index);

            // The first four reward items, indices 0 to 3, put the panel half an item width to the
            // right. The others put it to the left. With an item at x 100 and width 80, index 2
            // gives x 140.
            if ( index < 4)
            {
                posPanel = new Vector3(posItem.x + sizeItem.x * 0.5f, PosPanelY, posItem.z);
                m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(fakeItem, m_currIntent, false, posPanel, mode, ItemSimpleInfoUITask.PositionType.OnRight);
            }
            else
            {
                posPanel = new Vector3(posItem.x - sizeItem.x * 0.5f, PosPanelY, posItem.z);
                m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(fakeItem, m_currIntent, false, posPanel, mode, ItemSimpleInfoUITask.PositionType.OnLeft);
            }

            if (m_itemSimpleInfoUITask != null)
            {
                // The removal before the addition keeps exactly one pause handler attached.
                m_itemSimpleInfoUITask.UnregisterAllEvent();
                m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;

                m_itemSimpleInfoUITask.EventOnPause -= OnItemSimpleInfoUITaskPasue;
                m_itemSimpleInfoUITask.EventOnPause += OnItemSimpleInfoUITaskPasue;
            }
        }

        /// <summary>
        /// Derives m_currSelectedItemIdx from m_currSlotIdx by slot state: the cracked list
        /// position, the queue head, or the queue position after the cracked count. An empty slot
        /// sets both to -1. isChangeBg false leaves the background to StartCrackBGTask.
        /// </summary>
        private void UpdateSeletedSlotInfo(bool isChangeBg = true)
        {
            m_currSlotIdx = m_currSlotIdx < 0 ? 0 : m_currSlotIdx;
            List<int> CrackedBoxList = LBCrackClient.GetCrackedBoxList();
            CrackSlotInfo CrackSlotInfo = LBCrackClient.GetCrackSlotInfo();

            if (isChangeBg)
            {
                // The fade is skipped only when a box was just added and slot 0 is selected.
                if (!m_isSelectedSlotNewItem || m_currSlotIdx != 0)
                {
                    PlayUIProcess(m_mainCtrl.GetBackGroudStateUIProcess("FadeInout", false, true), true);
                }
            }

            switch (m_mainCtrl.GetSeletedSlotState(m_currSlotIdx))
            {
                case CrackSlotUIController.SlotState.Cracked:
                    {
                        m_currSelectedItemIdx = CrackedBoxList[m_currSlotIdx];
                        LBStoreItem item = LbItemStoreClient.GetItemByIndex(m_currSelectedItemIdx);
                        ConfigDataCrackBoxInfo boxInfo = item.GetConfigInfo<ConfigDataCrackBoxInfo>();
                        string artResPath = GetCrackBoxModelResPath(boxInfo);
                        if (isChangeBg)
                        {
                            bool isFristCracked = LBCrackClient.GetCrackedBoxStateList()[m_currSlotIdx] == 0;//当前槽为第一次打开
                            // During a speed-up of a waiting box, the platform keeps its waiting
                            // state.
                            if (!m_isKeepPlatformStateWhenSpeedUp)
                            {
                                UpdateCrackBG(artResPath, "Cracked", m_isSelectedSlotNewItem, isFristCracked);
                            }

                            #region 当前槽为第一次打开

                            if (isFristCracked)
                            {
                                (EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext).SendBoxCracedAnimationStart(m_currSelectedItemIdx);
                            }
                            #endregion 
                        }

                        m_mainCtrl.UpdateCrackStateInfo(boxInfo, CrackSlotUIController.SlotState.Cracked);
                        if (m_isSelectedSlotNewItem)
                        {
                            m_mainCtrl.HideCrackStatePanel(true);
                        }
                    }

                    break;
                case CrackSlotUIController.SlotState.Cracking:
                    {
                        // The cracking box is always the head of the queue.
                        m_currSelectedItemIdx = CrackSlotInfo.m_inQueueItemIndexList[0];
                        LBStoreItem item = LbItemStoreClient.GetItemByIndex(m_currSelectedItemIdx);
                        ConfigDataCrackBoxInfo boxInfo = item.GetConfigInfo<ConfigDataCrackBoxInfo>();
                        string artResPath = GetCrackBoxModelResPath(boxInfo);
                        if (isChangeBg)
                        {
                            UpdateCrackBG(artResPath, "Cracking", m_isSelectedSlotNewItem);
                        }
                            
                        m_mainCtrl.UpdateCrackStateInfo(boxInfo, CrackSlotUIController.SlotState.Cracking);
                        if (m_isSelectedSlotNewItem)
                        {
                            m_mainCtrl.HideCrackStatePanel(true);
                        }
                    }

                    break;
                case CrackSlotUIController.SlotState.WaitForCrack:
                    {
                        m_currSelectedItemIdx = CrackSlotInfo.m_inQueueItemIndexList[m_currSlotIdx - CrackedBoxList.Count];
                        LBStoreItem item = LbItemStoreClient.GetItemByIndex(m_currSelectedItemIdx);
                        ConfigDataCrackBoxInfo boxInfo = item.GetConfigInfo<ConfigDataCrackBoxInfo>();
                        string artResPath = GetCrackBoxModelResPath(boxInfo);
                        if (isChangeBg)
                        {
                            UpdateCrackBG(artResPath, "WaitForCracked", m_isSelectedSlotNewItem);
                        }
                        
                        m_mainCtrl.UpdateCrackStateInfo(boxInfo, CrackSlotUIController.SlotState.WaitForCrack);
                        if (m_isSelectedSlotNewItem)
                        {
                            m_mainCtrl.HideCrackStatePanel(true);
                        }
                    }

                    break;
                case CrackSlotUIController.SlotState.Empty:
                    {
                        // Both indices are set to -1, so SetSlectedSlot below gets -1 and the next
                        // StartCrackBGTask clamps it to 0.
                        m_currSlotIdx = -1;
                        m_currSelectedItemIdx = -1;
                        if (isChangeBg)
                        {
                            UpdateCrackBG(null, "NoCrackBox");
                        }
                        m_mainCtrl.HideCrackStatePanel(true);
                    }
                    break;
            }

            m_mainCtrl.SetSlectedSlot(m_currSlotIdx);
        }

        private void UpdateCrackBG(string modelResPath, string taskMode, bool isNew = false, bool isFristCracked = false)
        {
            // While the first-show animation runs, background updates are dropped so they do not
            // interrupt it.
            if (!m_enterCrackFristShowCompleteAnim)
            {
                m_crackBGTask.UpdateCrackBG(modelResPath, taskMode, isNew, isFristCracked);
            }
        }
        /// <summary>
        /// Maps m_currSelectedItemIdx back to a slot. With cracked [7] and queue [3, 9], item 9
        /// gives 1 + 1 = 2. An item that cannot be found gives slot 0 and clears the new-item flag.
        /// </summary>
        private void UpdateSelecteSlot()
        {
            List<int> crackedBoxList = LBCrackClient.GetCrackedBoxList();
            List<int> crackQueue = LBCrackClient.GetCrackSlotInfo().m_inQueueItemIndexList;

            //Check in cracked box list
            int idx = crackedBoxList.IndexOf(m_currSelectedItemIdx);
            if (idx >= 0)
            {
                m_currSlotIdx = idx;
                return;
            }

            //Check in waiting box list
            idx = crackQueue.IndexOf(m_currSelectedItemIdx);
            if (idx >= 0)
            {
                m_currSlotIdx = idx + crackedBoxList.Count;
                return;
            }

            m_currSlotIdx = 0;
            m_isSelectedSlotNewItem = false;
        }

        /// <summary>
        /// Compares by store index, packed size or sub-rank, depending on m_currSortType. The sign
        /// of the difference is flipped when m_isUp is false, which makes the sort descending.
        /// </summary>
        private int CrackBoxInfoComparer(ILBStoreItemClient BoxA, ILBStoreItemClient BoxB)
        {
            var valueA = 0;
            var valueB = 0;

            switch (m_currSortType)
            {
                case CrackStoreUIController.BoxSortState.Common:
                    {
                        valueA = BoxA.GetStoreItemIndex();
                        valueB = BoxB.GetStoreItemIndex();
                    }
                    break;
                case CrackStoreUIController.BoxSortState.Size:
                    {
                        valueA = (int)BoxA.GetConfigInfo<ConfigDataCrackBoxInfo>().PackedSize;
                        valueB = (int)BoxB.GetConfigInfo<ConfigDataCrackBoxInfo>().PackedSize;
                    }
                    break;
                case CrackStoreUIController.BoxSortState.Rank:
                    {
                        valueA = (int)BoxA.GetConfigInfo<ConfigDataCrackBoxInfo>().SubRank;
                        valueB = (int)BoxB.GetConfigInfo<ConfigDataCrackBoxInfo>().SubRank;
                    }
                    break;
            }

            return m_isUp ? (valueA - valueB) : (valueB - valueA);
        }

        private void OnAddToCrackList(EllaLio.ProjectX.Common.Client.ILBStoreItemClient boxItem)
        {
            int boxIndex = boxItem.GetStoreItemIndex();
            // The box is cleared at once, so the pending add is consumed by this call whether or
            // not it succeeds.
            m_selCrackBox = null;

            int srvErrorCode = 0;
            if (!LBCrackClient.CheckCrackQueueAddBox(boxIndex, out srvErrorCode))
            {
                MsgBoxUITask.ShowMsgBoxWithErrorCode(srvErrorCode);
                return;
            }

            CrackQueueAddBoxReqNetTask task = new CrackQueueAddBoxReqNetTask(boxIndex);
            task.EventOnStop += (taskNotUse) =>
            {
                CrackQueueAddBoxReqNetTask t = task;
                if (t == null || t.IsNetworkError)
                {
                    return;
                }
                if (t.CrackQueueAddBoxResult == (int)ErrorCodes.OK)
                {
                    m_mainCtrl.UpdateWaitForCrackTime();

                    // The new box becomes the selection, and the new-item flag makes
                    // UpdateSeletedSlotInfo hide the state panel and pass isNew to the background.
                    m_isSelectedSlotNewItem = true;
                    m_currSelectedItemIdx = t.ItemIndex;
                    UpdateSelecteSlot();
                    EnablePipelineStateMask(PipeLineStateMaskType.CrackSlotChanged);
                    EnablePipelineStateMask(PipeLineStateMaskType.OnSelectedSlotChanged);
                    
                    CurrentIntent.TargetMode = TaskMode_Normal;
                    StartUpdatePipeLine(CurrentIntent, false, false, true);
                }
            };
            task.Start();
        }

        ///<summary>
        ///获取画布组件
        ///</summary>
        private UnityEngine.CanvasGroup GetCanvasGroup()
        {
            // Looked up once from the main layer and cached.
            if (m_canvasGroup == null && MainLayer != null)
            {
                m_canvasGroup = MainLayer.GetComponent<CanvasGroup>();
            }
            return m_canvasGroup;
        }

        private void SendBoxGetRewardReq()
        {
            int srvErrorCode = 0;
            if (!LBCrackClient.CheckCrackedBoxGetReward(m_currSelectedItemIdx, out srvErrorCode))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(srvErrorCode, true);

                // A failed check during a speed-up also consumes any pending crack completion, and
                // both speed-up flags are then cleared.
                if (m_isCrackedBoxComplete && m_isSpeedUP)
                {
                    StartUpdatePipeLine(null, false, false, true);
                }

                m_isSpeedUP = false;
                m_isKeepPlatformStateWhenSpeedUp = false;
                return;
            }
            Debug.LogWarning("OnCrackStateOpenButtonClick 2");

            m_isOpeningBox = true;
            // m_isInCommonWay makes ShowGetRewardTestWnd skip the player-context ack that this
            // request produces in normal mode.
            m_isInCommonWay = true;
            CrackBoxGetRewardReqNetTask task = new CrackBoxGetRewardReqNetTask(m_currSelectedItemIdx);
            task.EventOnStop += (taskNotUse) =>
            {
                CrackBoxGetRewardReqNetTask t = task;
                if (t.IsNetworkError)
                {
                    return;
                }

                if (t.CrackBoxGetRewardResult == (int)ErrorCodes.OK)
                {
                    Debug.LogWarning("OnCrackStateOpenButtonClick 3");
                    EnableUIInput(false, false);
                    m_mainCtrl.HideCrackStatePanel(true);
                    m_crackResultItemInfoList = t.CrackBoxRewardInfoList;

                    // The open animation starts here unless a speed-up moved the platform, in
                    // which case OnCrackBGPlatformMoveEnd starts it.
                    if (!m_isSpeedUP || m_isKeepPlatformStateWhenSpeedUp)
                    {
                        m_crackBGTask.StartOpenBoxAnimation();
                    }
                }
                else
                {
                    m_isSpeedUP = false;
                    m_isKeepPlatformStateWhenSpeedUp = false;
                    m_isOpeningBox = false;
                    if (m_isCrackedBoxComplete)
                    {
                        StartUpdatePipeLine(null, false, false, true);
                    }
                }

            };
            task.Start();
        }

        private void HideUnlockSlotByRealMoneyWnd(bool isImmediate = false)
        {
            // isImmediate passes straight through as the second process argument, which is true
            // for the money-shortage paths.
            PlayUIProcess(
                m_mainCtrl.CreateUnLockSlotWindowProcess(
                    false,
                        isImmediate,
                    true,
                    UIProcess.ProcessExecMode.Parallel
                )
            );
        }

        private void HideCrackinfoWnd(bool isImmediate = false)
        {
            if (m_mainCtrl.IsCrackBoxInfoPanelShow())
            {
                PlayUIProcess(
                    m_mainCtrl.CreateBoxInfoWindowProcess(
                        false,
                        isImmediate,
                        true,
                        UIProcess.ProcessExecMode.Parallel
                    )
                );
            }
        }

        private void HideCrackReportWnd(Action<UIProcess, bool> onEnd)
        {

            PlayUIProcess(
                m_mainCtrl.CreateCrackReportWindowProcess(false,
                    false,
                    true,
                    UIProcess.ProcessExecMode.Parallel
                ), 
                true,
                onEnd  
            );

        }

        private void OnCrackCompleteNtf(int boxIndex)
        {
            // Notifications that arrive while the task is paused or stopping are ignored.
            if (State != Task.TaskState.Running)
            {
                return;
            }

            m_mainCtrl.UpdateWaitForCrackTime();
            m_isCrackedBoxComplete = true;
            if (m_currMode == TaskMode_Normal)
            {
                // During a normal box opening, the refresh waits. The flag stays set until a later
                // UpdateView consumes it.
                if (!m_isOpeningBox || m_isSpeedUP)
                {
                    StartUpdatePipeLine(null, false, false, true);
                }
            }
        }

        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        #region For Test

        private void RegistCrackBoxOpenTestEvent()
        {
            // Subscribes to the player context's reward ack. OnStart and OnResume add it, and
            // OnPause and OnStop remove it.
            PlayerCtx.EventOnCrackedBoxGetRewardAck += ShowGetRewardTestWnd;
        }

        private void UnRegistCrackBoxOpenTestEvent()
        {
            PlayerCtx.EventOnCrackedBoxGetRewardAck -= ShowGetRewardTestWnd;
        }

        private void ShowGetRewardTestWnd(int result, List<StoreItemUpdateInfo> rewardList)
        {
            // Skips the ack that this screen requested itself while it is in normal mode. Acks
            // from elsewhere show their rewards in result mode.
            if(m_isInCommonWay && m_currMode == TaskMode_Normal)
            {
                return;
            }

            if(result!= (int)ErrorCodes.OK)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(result,true);
                return;
            }

            Debug.LogWarning("ShowGetRewardTest");
            m_mainCtrl.HideCrackStatePanel(true);
            m_crackResultItemInfoList = rewardList;
            CurrentIntent.TargetMode = TaskMode_CrackResult;
            m_mainCtrl.HideCrackStatePanel(true);
            m_isOpeningBox = true;
            StartUpdatePipeLine(CurrentIntent, false, false, true);
        }

        #endregion

        #region Properties

        private ProjectXPlayerContext PlayerCtx
        {
            // Each access reads the player context again from GameManager.
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }


        private LogicBlockItemStoreClient LbItemStoreClient
        {
            get { return PlayerCtx.GetLBItemStore() as LogicBlockItemStoreClient; }
        }

        private LogicBlockCrackClient LBCrackClient
        {
            get { return PlayerCtx.GetLBCrack() as LogicBlockCrackClient; }
        }


        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        #endregion

        #region 入口

        /// <summary>
        /// Same as StartCrackUITask but with the guide flag set, and it returns nothing.
        /// </summary>
        public static void StartCrackUITaskWithRepteableGuide(EllaLio.ZendaNex.Runtime.UI.UIIntent mainUIIntent)
        {
            var intent = new UIIntentReturnable(mainUIIntent, TaskName);
            intent.TargetMode = TaskMode_Normal;
            intent.SetParam(ParameKey_IsInRepeatUserGuide, true);

            var task = UIManager.Instance.StartUITask(intent, true, false);
            if (task == null)
            {
                Debug.Log("CrackManagerUITask start fail");
            }
        }
        #endregion

        #region 可重复引导

        public void StartRepeatableUserGuideWhenPositionRight()
        {
            // Polls every 10 ticks until the slot group has reached its tween's target position.
            // It stops the guide when the regular user guide is active. Steps other than 0 count
            // as being in position.
            if (!m_isInRepeatUserGuide)
            {
                return;
            }

            if(UserGuideUITask.IsInUserGuide())
            {
                StopRepeatableUserGuide();
                return;
            }

            bool isPositionRight = true;

            switch (m_currStep)
            {
                case 0:
                    {
                        if (m_destPositionTween == null)
                        {
                            m_destPositionTween = m_mainCtrl.CrackSlotGroup.GetComponent<UnityEngine.UI.TweenPos2>();
                        }
                        isPositionRight = (m_mainCtrl.CrackSlotGroup.transform as RectTransform).anchoredPosition3D == m_destPositionTween.to;
                        break;
                    }
            }

            if(isPositionRight)
            {
                StartRepeatableUserGuide();
                m_destPositionTween = null;
            }
            else
            {
                ExecAfterTicks(() =>
                {
                    StartRepeatableUserGuideWhenPositionRight();
                }, 10);
            }
        }

        public void StartRepeatableUserGuide()
        {
            RectTransform cachedRectTransform = null;
            Camera camera = GetLayerCamera();
            switch (m_currStep)
            {
                case 0:
                    {
                        // Step 0 points at the first free slot when one is left. With 1 cracked
                        // box, 1 queued box and 4 available slots, that is slot 2.
                        if(m_currMode != TaskMode_Normal)
                        {
                            StopRepeatableUserGuide();
                            return;
                        }

                        var crackSlotInfo = LBCrackClient.GetCrackSlotInfo();
                        var crackedBoxIndexList = LBCrackClient.GetCrackedBoxList();
                        if (crackedBoxIndexList.Count + crackSlotInfo.m_inQueueItemIndexList.Count < crackSlotInfo.m_availableSlotCount)
                        {
                            cachedRectTransform = m_mainCtrl.GetSlotRectByIndex(crackedBoxIndexList.Count + crackSlotInfo.m_inQueueItemIndexList.Count);
                        }
                        else
                        {
                            StopRepeatableUserGuide();
                        }
                    }

                    break;
                case 1:
                    {
                        // Step 1 points at the store's add button only when there are boxes to
                        // add.
                        if(m_crackBoxList.Count > 0)
                        {
                            cachedRectTransform = m_storeCtrl.GetAddToListButtonRect();
                        }
                    }
                    break;
                case 2:
                    {

                    }
                    break;
                default:
                    {
                    }
                    break;
            }

            // Steps 2 and later have no target, so the guide ends here.
            if(cachedRectTransform == null)
            {
                StopRepeatableUserGuide();
                return;
            }

            RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(
                camera,
                cachedRectTransform,
                (isClick) => 
                {
                    // A click moves on to the next step, which the following UpdateView callbacks
                    // show. A dismissal ends the guide.
                    if (!isClick)
                    {
                        StopRepeatableUserGuide();
                    }
                    else
                    {
                        ++m_currStep;
                    }
                },
                true
            );
        }

        private void StopRepeatableUserGuide()
        {
            // Resets the step and turns the guide off until the next entry that sets the flag.
            m_currStep = 0;
            m_isInRepeatUserGuide = false;
        }
        #endregion

        #region 引导接口
        /// <summary>
        /// Guide interface. It needs m_crackBoxList, so it is valid only after UpdateDataCache has
        /// run.
        /// </summary>
        public bool ExistCrackBox()
        {
            return m_crackBoxList.Count > 0;
        }

        public Camera GetLayerCamera()
        {
            return MainLayer.LayerCamera;
        }
        public void ClickFristCrackSlot(Action<bool> onEnd)
        {
            // Goes through the slot-click logic without the input and same-slot checks, and passes
            // onEnd through.
            OnCrackSlotButtonClickImp(0, onEnd);
        }

        #endregion
        private CanvasGroup m_canvasGroup;

        private CrackStoreUIController.BoxSortState m_currSortType;
        /// <summary>
        /// True while a reward request sent from this screen is in flight or animating.
        /// </summary>
        private bool m_isInCommonWay = false;
        private bool m_isUp = false;
        private CrackBGTask m_crackBGTask;

        private CrackManagerUIController m_mainCtrl;
        private CrackStoreUIController m_storeCtrl;

        /// <summary>
        /// Set by the background task's load callback and cleared by ClearCacheData.
        /// IsLoadAllResCompleted also requires it.
        /// </summary>
        private bool m_isCrackBGTaskResouceLoadComplete = false;

        //cache data
        private List<ILBStoreItemClient> m_crackBoxList = null;

        private List<StoreItemUpdateInfo> m_crackResultItemInfoList;

        private ILBStoreItemClient m_selCrackBox = null;
        /// <summary>
        /// Store scroll start, saved when the store closes.
        /// </summary>
        private int m_startIndex = 0;
        /// <summary>
        /// Index across cracked and then queued slots. -1 marks an empty selection.
        /// </summary>
        private int m_currSlotIdx = 0;

        private int m_currSelectedItemIdx = -1;
        private bool m_isSelectedSlotNewItem = false;
        /// <summary>
        /// Set during a paid speed-up and cleared when the open animation ends or a request fails.
        /// </summary>
        private bool m_isSpeedUP;
        private bool m_isKeepPlatformStateWhenSpeedUp;
        /// <summary>
        /// True from the reward request until the result window's show animation ends.
        /// </summary>
        private bool m_isOpeningBox;
        private bool m_isSimpleUITaskOpen;
        private bool m_enterCrackFristShowCompleteAnim;

        /// <summary>
        /// Set by crack-complete notifications and consumed by the next normal-mode UpdateView.
        /// </summary>
        private bool m_isCrackedBoxComplete;

        private ItemSimpleInfoUITask m_itemSimpleInfoUITask;

        private LayerDesc[] m_layerDescArray;

        private UIControllerDesc[] m_uiCtrlDescArray;

        public const string ParamKey_CrackResultItemList = "CrackResultItemList";
        public const string ParamKey_CrackAddBox = "CrackAddBox";

        /// <summary>
        /// The values of the three TargetMode strings that UpdateView switches on.
        /// </summary>
        public const string TaskMode_Normal = "NoramlMode";
        public const string TaskMode_CrackResult = "CrackResultMode";
        public const string TaskMode_Store = "StoreMode";

        public const string TaskName = "CrackManagerUITask";

        //可重复引导
        private int m_currStep = 0;
        private UnityEngine.UI.TweenPos2 m_destPositionTween;
        private bool m_isInRepeatUserGuide = false;
    }
}
