/*
 * Drives a screen that lists the player's hired captains, keeps one of them selected, and lets the
 * player sort the list by quality or by level. Each refresh runs the base task's update pipeline,
 * which calls these hooks in turn: IsNeedUpdateDataCache, UpdateDataCache, IsNeedLoadDynamicRes,
 * CollectAllDynamicResForLoad, then UpdateView. Input handlers and player-context acknowledgements
 * first set flags in the current pipeline context and then restart the pipeline, so each pass
 * redraws only what those flags ask for. The selected captain travels as a parameter on the
 * current intent, and UpdateDataCache copies it back into m_selectedCaptain. A null
 * m_selectedCaptain marks a first load, such as after a pause, when icons are loaded again.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime.Scene;
using UnityEngine;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CaptainListUITask: UITaskBase
    {
        /// <summary>
        /// Equals typeof(CaptainListUITask).Name, the name the constructor hands to the base class.
        /// </summary>
        public const string TaskName = "CaptainListUITask";

        /// <summary>
        /// The task always registers under its own type name, so the string passed in here has no
        /// effect on that name.
        /// </summary>
        public CaptainListUITask(string name)
        : base(typeof(CaptainListUITask).Name)
        {
        }

        public void BringLayerToTop()
        {
            SceneManager.Instance.BringLayerToTop(this.MainLayer as UISceneLayer);
        }

        /// <summary>
        /// 设置列表显示或隐藏
        /// </summary>
        /// <param name="show"></param>
        public void SetShowState(bool show)
        {
            m_mainCtrl.ShowOrHideCaptainList(show);
        }


        /// <summary>
        /// Sets no pipeline flag before restarting, so UpdateView ends up in its last branch and
        /// redraws the whole list.
        /// </summary>
        public void UpdateCaptainLevel(ulong captainInsId)
        {
            Debug.Log("CaptainListUITask OnCaptainLevelUpNtf");
            StartUpdatePipeLine();
        }

        public RectTransform GetCaptainItemRect(LBStaticHiredCaptain captain)
        {
            return GetCaptainItemRect(captain.GetInstanceId());
        }

        public RectTransform GetCaptainItemRect(ulong captainInsId)
        { 
            return m_mainCtrl.GetCaptainItemRect(captainInsId);
        }

        /// <summary>
        /// Clearing the selection parameter makes UpdateDataCache read null from the intent and
        /// fall back to the first captain in sorted order. The refresh flag also makes it raise
        /// EventOnCaptainSelectionChanged with that captain.
        /// </summary>
        public void RefreshCaptainList()
        {
            var uiIntent = this.CurrentIntent as  UIIntentCustom;
            uiIntent.SetParam(ParamKey_SelectedCaptain, null);
            EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshCaptainList);
            StartUpdatePipeLine(uiIntent);
        }


        #region StateFunction

        /// <summary>
        /// 主界面副卡信息更新
        /// </summary>
        public void UpdateSingleCaptain(LBStaticHiredCaptain captain)
        {
            // If the captain is not in the cached list, IndexOf gives -1, and that value goes to
            // the controller unchanged.
            if(m_mainCtrl != null)
                m_mainCtrl.UpdateSingleCaptainState(m_captainInfoCacheList.IndexOf(captain));
        }


        /// <summary>
        /// Player-context events are subscribed here and in OnResume, and dropped in OnPause and
        /// OnStop, so a pause and resume never leaves two subscriptions.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            RegisterPlayerContextEvent();
            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// Clearing the selection makes the next UpdateDataCache after resume treat the pass as a
        /// first load, which turns on the start/resume and dynamic-resource flags.
        /// </summary>
        protected override void OnPause()
        {
            UnregisteredPlayerContextEvent();  
            m_selectedCaptain = null;
            base.OnPause();
        }

        /// <summary>
        /// Puts the layer back on the scene stack before the base resume runs its pipeline.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            RegisterPlayerContextEvent();
            InitLayerStateOnResume();
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Detaches the same handlers InitAllUIControllers attached, so the controller holds no
        /// callbacks into this task once it has stopped.
        /// </summary>
        protected override void OnStop()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.EventOnCaptainUIItemClick -= OnCaptainItemClick;
                m_mainCtrl.SetToggleValueChangedListener("QualitySort", null);
                m_mainCtrl.SetToggleValueChangedListener("LevelSort", null);
            }
            UnregisteredPlayerContextEvent();  
            m_selectedCaptain = null;
            m_captainInfoCacheList.Clear();
            m_captainInfoCacheList = null;
            base.OnStop();
        }

        /// <summary>
        /// The refresh flag forces IsNeedUpdateDataCache to return true, so a new intent always
        /// rebuilds and re-sorts the list.
        /// </summary>
        public override bool OnNewIntent(UIIntent intent, Action<bool> onPipelineEnd)
        {
            EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshCaptainList);
            return base.OnNewIntent(intent, onPipelineEnd);
        }
        #endregion

        private void InitLayerStateOnResume()
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
        }

        /// <summary>
        /// Returns true on a first load, when m_selectedCaptain is null, or when any of the four
        /// listed flags is set. With none of these, the cached list and wingman ids from the last
        /// pass are reused.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            if (m_selectedCaptain == null
                || IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshCaptainList)
                || IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateCaptainSelectState)
                || IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsCaptainSortTypeChanged)
                || IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsCaptainWingManStateChange))
            {
                return true;
            }
            return false;
        }

        protected override void UpdateDataCache()
        {
            // The wingman ids have to be filled before GetCaptainInfoSortedList runs, because the
            // comparer ranks wingmen by their position in this list.
            m_wingManIdList.Clear();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            for (int i = 0; i < playerCtx.GetLBHiredCaptainManagement().GetWingManList().Length; i++)
            {
                m_wingManIdList.Add(playerCtx.GetLBHiredCaptainManagement().GetWingManList()[i]);
            }
            
            // 首次加载或者刷新，更新当前选中角色状态
            if (m_selectedCaptain == null)
            {
                // The check reads the selection left by the previous pass, before the intent
                // overwrites it below, so only a first load or a pass after a pause reaches here.
                EnablePipelineStateMask(PipeLineStateMaskType.IsStartOrResume);
                EnablePipelineStateMask(PipeLineStateMaskType.IsNeedLoadDynamicRes);
            }

            // Becomes null when the intent has no usable captain parameter. The fallback below
            // then picks the first captain.
            m_selectedCaptain = GetCurrCaptainFromUIIntent();             

            // 获得列表
            GetCaptainInfoSortedList();

            // When the list is empty, the selection stays null, so the next pipeline pass counts
            // as a first load again.
            if (m_selectedCaptain == null && m_captainInfoCacheList.Count > 0)
            {
                m_selectedCaptain = m_captainInfoCacheList[0];
            }

            // The event fires on list refreshes only, so it reports the selection made here, which
            // may be the fallback first captain.
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshCaptainList)
                && EventOnCaptainSelectionChanged != null)
            {
                EventOnCaptainSelectionChanged(m_selectedCaptain);
            }            
        }

        /// <summary>
        /// An empty list skips loading. Otherwise icons load only when UpdateDataCache turned on
        /// the dynamic-resource flag, which happens on a first load.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            if (m_captainInfoCacheList.Count == 0)
                return false;
            
            return IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsNeedLoadDynamicRes);
        }

        /// <summary>
        /// Builds one square-icon path per captain from its talker resource entry. The common item
        /// and profession icons are added only on the initial pipeline pass.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();
            foreach (var captain in m_captainInfoCacheList)
            {
                int resId = captain.GetResId();
                ConfigDataNpcTalkerResInfo talkerResInfo =
                    ConfigDataHelper.ConfigDataLoader.
                    GetConfigDataNpcTalkerResInfo(resId);
                string spriteResPath = CommonLogicUtil.GetSquareIconSpriteResFullPath(
                    "Assets/GameProject/RuntimeAssets/UI/UIImages/Character/",talkerResInfo.ResPath);
                // Captains that share an icon add its path once, and empty paths are skipped.
                if (!string.IsNullOrEmpty(spriteResPath)
                        && !resPathList.Contains(spriteResPath))
                {
                    resPathList.Add(spriteResPath);
                }
            }
            
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);
                NpcUIHelper.CollectProfessionTypeIconResPath(resPathList);
            }
            return resPathList;
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray.Length > 0)
            {
                // The first controller is taken as the main one, which matches the single entry in
                // m_uiCtrlDescArray.
                m_mainCtrl = m_uiCtrlArray[0] as CaptainListUIController;
            }
            if(m_mainCtrl != null)
            {
                m_mainCtrl.SetToggleValueChangedListener("QualitySort", OnQualitySortToggleChanged);
                m_mainCtrl.SetToggleValueChangedListener("LevelSort", OnLevelSortToggleChanged);
                m_mainCtrl.EventOnCaptainUIItemClick += OnCaptainItemClick;
            }
        }

        /// <summary>
        /// 更新角色头像状态等
        /// </summary>   
        protected override void UpdateView()
        {
            // With no captains, this returns early, so the list is not shown, the guide trigger
            // does not fire and the sort toggles are not reset.
            if (m_captainInfoCacheList.Count == 0)
            {
                return;
            }

            // 获得当前选中id
            int currSelId = 0;
            // Stays 0 when nothing is selected. It becomes -1 if the selected captain is no longer
            // in the list.
            if (m_selectedCaptain != null)
                currSelId = m_captainInfoCacheList.IndexOf(m_selectedCaptain);

            // A first load or a new sort order redraws the whole list and scrolls so the selection
            // stays in view. For example, a selection at index 10 starts the list at index 3.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsStartOrResume)
                || IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsCaptainSortTypeChanged))
            {
                // 从选择的索引往上7个开始显示
                int suitableStartIndex = GetSuitableCaptainListStartIndexFromCurrSelectIndex(currSelId); 
                
                m_mainCtrl.UpdateCaptainInfoList(m_captainInfoCacheList, m_wingManIdList
                    , m_dynamicResCacheDict, currSelId, suitableStartIndex);
            }
            else if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateCaptainSelectState))
            {
                // A change of selection only updates the items' selected state, without rebuilding
                // the list.
                m_mainCtrl.UpdateSingleCaptainItemSelected(currSelId);
            }
            else
            {
                // 从选择的索引往上7个开始显示
                int suitableStartIndex = GetSuitableCaptainListStartIndexFromCurrSelectIndex(currSelId); 
                // 等级变化等情况下，刷新整个列表
                m_mainCtrl.UpdateCaptainInfoList(m_captainInfoCacheList, m_wingManIdList
                    , m_dynamicResCacheDict, currSelId, suitableStartIndex);
            }

            // Runs only on the initial pass or on a resume pass, so the guide trigger and the
            // toggle reset are not repeated on every refresh.
            if(m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this,
                UserGuideTriggerPoint.UserGuideTriggerPoint_CaptainListUI);

                SetShowState(true);
                m_mainCtrl.ResetSortToggleState(m_currCaptainSortType);
            }
        }

#region PipeLineStateMask
        /// <summary>
        /// Each value is cast to int and stored as a flag in the current pipeline context, so the
        /// numeric order of these members is what the context records.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            IsNeedLoadDynamicRes,
            IsStartOrResume,
            IsRefreshCaptainList,
            IsUpdateCaptainSelectState,
            IsCaptainSortTypeChanged,
            IsCaptainLevelUp,
            IsCaptainWingManStateChange,
        }

        /// <summary>
        /// Reads a flag set on the current pipeline context by EnablePipelineStateMask.
        /// </summary>
        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int) state);
        }

        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int) state);
        }

#endregion

        /// <summary>
        /// Ignores clicks while UI input is disabled, clicks outside the cached list, and clicks on
        /// the captain already selected.
        /// </summary>
        private void OnCaptainItemClick(int idx)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            if (idx < 0 || idx >= m_captainInfoCacheList.Count)
            {
                Debug.LogError("Captain index out of range");
                return;
            }

            // Compares by reference. The new choice goes into the intent so that UpdateDataCache
            // picks it up, and the select-state flag makes UpdateView change only the highlight.
            if (m_selectedCaptain != m_captainInfoCacheList[idx])
            {                
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateCaptainSelectState);
                var uiIntent = m_currIntent as UIIntentCustom;
                uiIntent.SetParam(ParamKey_SelectedCaptain, m_captainInfoCacheList[idx]);
                StartUpdatePipeLine(uiIntent);

                // The event gets m_selectedCaptain. It holds the clicked captain only if the
                // pipeline has already run UpdateDataCache by the time StartUpdatePipeLine
                // returns.
                if (EventOnCaptainSelectionChanged != null)
                {
                    EventOnCaptainSelectionChanged(m_selectedCaptain);
                }
            }
        }

        /// <summary>
        /// 等级排序按钮状态变化处理
        /// </summary>
        private void OnLevelSortToggleChanged(UIControllerBase ctrl, bool selected)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            // Acts only when the toggle turns on. A toggle turning off does not change the sort.
            if (selected)
            {
                m_currCaptainSortType = CaptainSortType.CaptainLevel;
                OnCaptainSortTypeChanged();
            }
        }

        /// <summary>
        /// 品级排序按钮状态变化处理
        /// </summary>
        private void OnQualitySortToggleChanged(UIControllerBase ctrl, bool selected)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            if (selected)
            {
                m_currCaptainSortType = CaptainSortType.CaptainQuality;
                OnCaptainSortTypeChanged();
            }
        }

        /// <summary>
        /// 排序方式改变后，刷新界面
        /// </summary>
        private void OnCaptainSortTypeChanged()
        {
            // This flag makes IsNeedUpdateDataCache re-sort the list and makes UpdateView do a
            // full redraw that keeps the selection in view.
            EnablePipelineStateMask(PipeLineStateMaskType.IsCaptainSortTypeChanged);
            StartUpdatePipeLine();
        }

        /// <summary>
        /// 用食物获得经验回调
        /// </summary>
        private void OnCaptainAddExpByItem(int result, ulong capInsId, int expAdd, int upLevel)
        {
            Debug.Log("CaptainListUITask OnCaptainAddExpByItem ");
            // Only a level gain changes the list. Reusing the sort-changed flag re-sorts it, since
            // level order and display may both change.
            if (upLevel > 0) // 升级刷新界面
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsCaptainSortTypeChanged);
                StartUpdatePipeLine();
            }
        }
        /// <summary>
        /// 设置副官结果
        /// </summary>
        private void OnCaptainSetWingManAck(int rst)
        {
            Debug.Log("CaptainListUITask OnCaptainSetWingManAck ");
            // A result of 0 triggers the refresh. The current selection is written back to the
            // intent so that UpdateDataCache keeps it rather than falling back to the first
            // captain.
            if (rst == 0)
            {
                var uiIntent = m_currIntent as UIIntentCustom;
                // The wingman flag forces the data refresh that reloads the wingman ids and
                // re-sorts. UpdateView then takes its last branch and redraws the full list.
                uiIntent.SetParam(ParamKey_SelectedCaptain, m_selectedCaptain);
                EnablePipelineStateMask(PipeLineStateMaskType.IsCaptainWingManStateChange);
                StartUpdatePipeLine(uiIntent);
            }
        }

        /// <summary>
        /// 获得排序的后的角色列表
        /// </summary>
        private void GetCaptainInfoSortedList()
        {
            // The management object is cast to the client type, because GetCaptainList is called
            // on that type.
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockHiredCaptainManagementClient captainMag =
                playerCtx.GetLBHiredCaptainManagement() as LogicBlockHiredCaptainManagementClient;

            m_captainInfoCacheList.Clear();
            m_captainInfoCacheList.AddRange(captainMag.GetCaptainList());
            List<LBStaticHiredCaptain> sortedList = new List<LBStaticHiredCaptain>(m_captainInfoCacheList);

            // The comparer reads m_wingManIdList, m_currCaptainSortType and
            // m_captainInfoCacheList, so the wingman ids must be filled before this call, as
            // UpdateDataCache does, and the list must hold its contents while sorting, so a copy
            // is sorted and then written back.
            sortedList.Sort(CaptainInfoComparer);
            m_captainInfoCacheList.Clear();
            m_captainInfoCacheList.AddRange(sortedList);
        }

        /// <summary>
        /// 角色列表排序
        /// </summary>
        private int CaptainInfoComparer(LBStaticHiredCaptain capA, LBStaticHiredCaptain capB)
        {
            // A null entry sorts after any non-null one.
            if (capA == null)
                return 1;

            if (capB == null)
                return -1;

            // A wingman sorts ahead of a non-wingman, and two wingmen keep wingman-list order. For
            // example, positions 0 and 2 give -2, so A comes first.
            var aWing = m_wingManIdList.IndexOf(capA.GetInstanceId());
            var bWing = m_wingManIdList.IndexOf(capB.GetInstanceId());
            // 副官始终在前面
            if (aWing != -1 || bWing != -1)
            {
                if (aWing != -1 && bWing != -1)
                {
                    // 都在出战列表，则按出战顺序排列
                    return aWing - bWing;
                }
                else  if (aWing != -1)
                    return -1;
                else
                    return 1;
            }

            // 探险中始终在前面
            bool adele = capA.IsInDelegateMission();
            // After wingmen come captains on a delegate mission, then captains working at a
            // station, and only then the chosen sort order.
            bool bdele = capB.IsInDelegateMission();
            if (adele && !bdele)
                return -1;
            else if (!adele && bdele)
                return 1;

            // 工作中始终在前面
            bool aStationWorking = capA.IsInStationWorking();
            bool bStationWorking = capB.IsInStationWorking();
            if (aStationWorking && !bStationWorking)
            {
                return -1;
            }
            else if (!aStationWorking && bStationWorking)
            {
                return 1;
            }

            int tmpA = 0;
            int tmpB = 0;
            // Both orders are descending. For example, levels 30 and 25 give 25 - 30 = -5, so the
            // level-30 captain comes first.
            switch (m_currCaptainSortType)
            {
                case CaptainSortType.CaptainQuality:
                    // When ranks tie, the two captains compare by their index in
                    // m_captainInfoCacheList. That list still holds GetCaptainList order during
                    // the sort, so ties keep that order.
                    if (capB.GetSubRank() != capA.GetSubRank())
                        return (int)capB.GetSubRank() - (int)capA.GetSubRank();
                    else
                        tmpA = m_captainInfoCacheList.IndexOf(capA);
                    tmpB = m_captainInfoCacheList.IndexOf(capB);
                    return tmpA - tmpB;
                case CaptainSortType.CaptainLevel:  
                    if (capB.GetLevel() != capA.GetLevel())
                        return capB.GetLevel() - capA.GetLevel();
                    else
                        tmpA = m_captainInfoCacheList.IndexOf(capA);
                    tmpB = m_captainInfoCacheList.IndexOf(capB);
                    return tmpA - tmpB;
                default:
                    break;
            }
            // Reached only with the WingMan sort type, which has no case here, so captains that
            // tie on the state checks compare as equal.
            return 0;
        }

        /// <summary>
        /// Only the two toggle handlers set m_currCaptainSortType, and they assign CaptainQuality
        /// or CaptainLevel.
        /// </summary>
        public enum CaptainSortType
        {
            CaptainQuality,
            CaptainLevel,
            WingMan,
        }


        /// <summary>
        /// Returns null when the intent is not a UIIntentCustom, when the key is missing, or when
        /// the stored value is not a captain, such as the null that RefreshCaptainList stores.
        /// </summary>
        protected LBStaticHiredCaptain GetCurrCaptainFromUIIntent()
        {
            var uiIntentCustom = m_currIntent as UIIntentCustom;
            if(uiIntentCustom == null)
            {
                return null;
            }
            
            object captain;
            if (uiIntentCustom.TryGetParam(ParamKey_SelectedCaptain, out captain))
            {
                LBStaticHiredCaptain npc = captain as LBStaticHiredCaptain;
                return npc;
            }
            return null;
        }


        /// <summary>
        /// Starts the list 7 entries above the selection, clamped at 0. For example, 10 gives 3,
        /// and 4 or -1 gives 0.
        /// </summary>
        protected int GetSuitableCaptainListStartIndexFromCurrSelectIndex(int selectIndex)
        {
            int tmp = selectIndex - 7;
            if (tmp < 0)
                tmp = 0;
            return tmp;
        }

        /// <summary>
        /// Subscribes the experience and wingman acknowledgement handlers so that they restart the
        /// pipeline.
        /// </summary>
        protected void RegisterPlayerContextEvent()
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnHiredCaptainAddExpByItemAck += OnCaptainAddExpByItem;
            playerCtx.EventOnHiredCaptainSetWingManAck += OnCaptainSetWingManAck;
        }

        /// <summary>
        /// Checks the context for null before unsubscribing.
        /// </summary>
        protected void UnregisteredPlayerContextEvent()
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnHiredCaptainAddExpByItemAck -= OnCaptainAddExpByItem;
                playerCtx.EventOnHiredCaptainSetWingManAck -= OnCaptainSetWingManAck;
            }
        }

        /// <summary>
        /// Returns the item of the first idle captain that is not a wingman, in the current sorted
        /// order, or null if there is none.
        /// </summary>
        public RectTransform GetCaptainIconRect()
        {
            foreach (var captain in m_captainInfoCacheList)
            {
                if (captain.GetCaptainState() == ProjectX.Common.NpcCaptainState.Idle &&
                    !m_wingManIdList.Contains(captain.GetInstanceId()))
                {
                    return GetCaptainItemRect(captain);
                }
            }
            return null;
        }

        public Camera GetLayerCamera()
        {
            return this.MainLayer.LayerCamera;
        }

        /// <summary>
        /// The base task reads these descriptors to load the layer prefab and attach the controller
        /// to it.
        /// </summary>
        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }
        
        public LBStaticHiredCaptain CurrentSelectedCaptain
        {
            get
            {
                return m_selectedCaptain;
            }
        }
        
        /// <summary>
        /// Raised on list refreshes in UpdateDataCache and on item clicks.
        /// </summary>
        public event Action<LBStaticHiredCaptain> EventOnCaptainSelectionChanged;

        /// <summary>
        /// The intent parameter key under which the selected captain is passed in and read back.
        /// </summary>
        public static string ParamKey_SelectedCaptain = "SelectedCaptain";

        LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc()
            {
                m_layerName = "CaptainListUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Captain/CaptainListUIPrefab.prefab",
                m_isUILayer = true
            },
        };
        UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc()
            {
                // Has to match the m_layerName of the layer descriptor so the controller attaches
                // to that layer.
                m_attachLayerName = "CaptainListUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CaptainListUIController"),
                m_ctrlName = "CaptainListUIController"
            },
        };

        /// <summary>
        /// Holds the captains in sorted display order. Indices into it are the item indices the
        /// controller reports and receives.
        /// </summary>
        List<LBStaticHiredCaptain> m_captainInfoCacheList = new List<LBStaticHiredCaptain>();
        /// <summary>
        /// Starts as quality order. UpdateView passes it to ResetSortToggleState on initial and
        /// resume passes.
        /// </summary>
        CaptainSortType m_currCaptainSortType = CaptainSortType.CaptainQuality;
        /// <summary>
        /// Null means no pass has run since start or the last pause, and UpdateDataCache relies on
        /// that to detect a first load.
        /// </summary>
        LBStaticHiredCaptain m_selectedCaptain = null;
        /// <summary>
        /// Wingman instance ids in wingman order. The comparer reads this order and passes it to
        /// the controller.
        /// </summary>
        List<ulong> m_wingManIdList = new List<ulong>();


        /// <summary>
        /// Null until InitAllUIControllers finds a CaptainListUIController.
        /// </summary>
        CaptainListUIController m_mainCtrl = null;
    }
}
