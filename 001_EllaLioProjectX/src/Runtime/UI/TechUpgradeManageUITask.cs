/*
 * Runs a tech-upgrade screen as a UI task with two modes. Normal mode shows either a per-category
 * level overview or the tech tree of one UI type; simple-info mode adds a panel for a single tech.
 * Config totals are cached once before the task starts. Each pipeline run recounts learnt levels
 * from the player context and reads the selected category, UI type and tech ids back from the
 * current intent. Click handlers and the public guide methods write those ids into the intent, set
 * pipeline mask flags and restart the update pipeline. Upgrade, cancel and speed-up actions either
 * send network tasks or play hide animations and hand off to other UI tasks.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TechUpgradeManageUITask : UITaskBase
    {
        /// <summary>
        /// Snapshot of one tech for the simple-info panel, built from config and the player's tech
        /// data. The panel state is chosen in a fixed order. An existing upgrade info gives
        /// Upgrade. Otherwise a learnt level equal to the max gives FullLevel. Otherwise the
        /// next-level check picks Normal or UnSatisfy. For example, with 5 levels and learnt level
        /// 5 the state is FullLevel; at level 3 with a failing check it is UnSatisfy.
        /// </summary>
        public class SimpleInfoTechUIInfo
        {
            public string m_techName;
            public string m_techIconPath;
            public int m_learnLv;
            public int m_maxLv;
            /// <summary>
            /// A non-null value selects the Upgrade panel state; its m_endTime is what the speed-up
            /// flow measures the remaining time against.
            /// </summary>
            public TechUpgradeInfo m_upgradeInfo;
            public SimplePanelState m_panelState;
            public ConfigDataTechInfo m_techConfigInfo;
            /// <summary>
            /// Set only when a non-null config was given; a null config leaves every field at its
            /// default.
            /// </summary>
            public bool m_inited;
            public SimpleInfoTechUIInfo(ConfigDataTechInfo techConfigInfo)
            {
                if (techConfigInfo != null)
                {
                    this.m_techConfigInfo = techConfigInfo;
                    // The calls below dereference this cast result, so the player context must be
                    // a ProjectXPlayerContext.
                    var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                    this.m_techName = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(this.m_techConfigInfo.NameStrKey);
                    this.m_techIconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", this.m_techConfigInfo.IconArtResString);
                    // The max level is the number of level entries in config, so a tech with 4
                    // level ids has m_maxLv 4.
                    this.m_maxLv = this.m_techConfigInfo.LevelInfoIdList.Count;
                    this.m_learnLv = 0;
                    var learntTech = playerContext.GetLBTech().GetTechById(this.m_techConfigInfo.ID);
                    // A tech the player has not learnt counts as level 0.
                    this.m_learnLv = learntTech != null ? learntTech.GetLevel() : 0;
                    this.m_upgradeInfo = playerContext.GetLBTech().GetUpgradeInfo(this.m_techConfigInfo.ID);
                    // The upgrade-info check comes first, so a tech with an upgrade info shows
                    // Upgrade even if its learnt level equals the max.
                    if (this.m_upgradeInfo != null)
                    {
                        this.m_panelState = SimplePanelState.Upgrade;
                    }
                    else if (this.m_learnLv == this.m_maxLv)
                    {
                        this.m_panelState = SimplePanelState.FullLevel;
                    }
                    else
                    {
                        int techUpgradeResult = 0;
                        // Checks the level after the learnt one. Only the returned bool is used;
                        // the out result code is not read.
                        bool checkResult = playerContext.GetLBTech().CheckTechUpgradeValid(this.m_techConfigInfo.ID, this.m_learnLv + 1, out techUpgradeResult);
                        if (checkResult)
                        {
                            this.m_panelState = SimplePanelState.Normal;
                        }
                        else
                        {
                            this.m_panelState = SimplePanelState.UnSatisfy;
                        }
                    }
                    this.m_inited = true;
                }
            }
        }


        /// <summary>
        /// Each value is cast to int and used as a mask bit on the current pipeline context.
        /// TechCategoryToggleChanged skips dynamic resource loading and makes the overview show
        /// immediately. NotPlayAnim makes UpdateView build its process without playing it.
        /// TechUITypeToggleChanged is set when a UI type is selected.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            TechCategoryToggleChanged,
            TechUITypeToggleChanged,
            NotPlayAnim,
        }

        /// <summary>
        /// Intent key for the IUIBackgroundManager; GetCacheDataFromIntent reads it back and it is
        /// passed on to the upgrade-info task.
        /// </summary>
        public const string ParamKey_BackgroundManager = "BackgroundManager";
        private TechUpgradeManageUIController m_mainCtrl;
        private IUIBackgroundManager m_backgroundManager;
        private TechUpgradeSimpleInfoUIController m_simpleInfoPanelCtrl;
        /// <summary>
        /// Selected category, UI type and tech ids; 0 means no selection. GetCacheDataFromIntent
        /// overwrites them from the intent on every data-cache update.
        /// </summary>
        private int m_selTechCategoryId;
        private int m_selTechUITypeId;
        private int m_selTechId;
        /// <summary>
        /// OnPause clears the selected tech id in the intent only while this is true. A pause that
        /// finds it false only sets it to true. The real-money currency flow sets it false before
        /// pausing, so the selection survives that one pause.
        /// </summary>
        private bool m_isClearIntentParam;
        /// <summary>
        /// Tech configs of the selected UI type, in config order; null when no UI type is selected.
        /// </summary>
        private List<ConfigDataTechInfo> m_currTechConfigInfoList;
        /// <summary>
        /// Maps each TechType to its UI type configs. It is seeded with an empty list for every
        /// enum value and then filled with UI types that have at least one tech.
        /// </summary>
        private Dictionary<EllaLio.ConfigData.TechType, List<ConfigDataTechUITypeInfo>> m_techCategoryToTechUITypeListInfoDict = new Dictionary<EllaLio.ConfigData.TechType, List<ConfigDataTechUITypeInfo>>();
        /// <summary>
        /// Total level count per category: the sum of LevelInfoIdList counts of its techs, computed
        /// once at init.
        /// </summary>
        private Dictionary<EllaLio.ConfigData.TechType, int> m_category2TotalTechLevelCountDict = new Dictionary<EllaLio.ConfigData.TechType, int>();
        /// <summary>
        /// Learnt level count per category, rebuilt in UpdateDataCache from the player's learnt
        /// techs.
        /// </summary>
        private Dictionary<EllaLio.ConfigData.TechType, int> m_category2LearntTechLevelCountDict = new Dictionary<EllaLio.ConfigData.TechType, int>();
        /// <summary>
        /// Total level count per UI type id; UI types with no techs have no entry.
        /// </summary>
        private Dictionary<int, int> m_techType2TotalTechLevelCountDict = new Dictionary<int, int>();
        /// <summary>
        /// True from the start of UpdateView until PostUpdateView. Most click handlers return early
        /// while it is set, so no new pipeline run starts mid-view.
        /// </summary>
        private bool m_isUpdatingView;

        /// <summary>
        /// A single UI layer loaded from the tech prefab; both controllers attach to it.
        /// </summary>
        private LayerDesc[] m_layerDescArray = { new LayerDesc("TechUpgradeManageUILayer", "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Tech/TechUpgradeManageUIPrefab.prefab") { m_isUILayer = true } };
        /// <summary>
        /// Order matters: InitAllUIControllers reads index 0 as the main controller and index 1 as
        /// the simple-info panel controller.
        /// </summary>
        private UIControllerDesc[] m_uiCtrlDescArray = {
            new UIControllerDesc("TechUpgradeManageUILayer", "TechUpgradeManageUIController") { m_attachPath = "./" },
            new UIControllerDesc("TechUpgradeManageUILayer", "TechUpgradeSimpleInfoUIController") { m_attachPath = "./SimpleInfoPanel" } };

        public const string Mode_Normal = "NormalMode";
        public const string Mode_SimpleInfo = "SimpleInfoMode";
        public const string TaskName = "TechUpgradeManageUITask";

        /// <summary>
        /// Intent parameter keys. GetCacheDataFromIntent reads the values stored under them back
        /// with (int) casts.
        /// </summary>
        public static string ParamKey_SelectedTechCategory = "SelectedTechCategory";
        public static string ParamKey_SelectedTechUIType = "SelectedTechType";
        public static string ParamKey_SelectedTechId = "SelectedTechId";
        /// <summary>
        /// Speed-up panel index that skips the confirmation shown when an item would exceed the
        /// remaining upgrade time; index 2 maps to the ItemId1 constant in
        /// GetSpeedUpItemIdWithIndex.
        /// </summary>
        private const int MinSpeedUpItemIndex = 2;

        public enum SimplePanelState
        {
            Upgrade,
            Normal,
            FullLevel,
            UnSatisfy,
        }

        /// <summary>
        /// The task name passed to the base comes from the type name, not from the name argument.
        /// </summary>
        public TechUpgradeManageUITask(string name)
            : base(typeof(TechUpgradeManageUITask).Name)
        {
        }

        /// <summary>
        /// Builds a returnable intent pointing back to mainUIIntent and resolves the category and
        /// UI type of techId. It stores those, plus the background manager, and starts the task.
        /// Only the derived category and UI type are set; the selected tech id param is not. An
        /// unknown techId leaves both at 0, so the screen opens on the overview. The method logs
        /// and returns null when the UI manager does not return this task type.
        /// </summary>
        public static TechUpgradeManageUITask StartTechUpgradeManageUITask(UIIntent mainUIIntent, int techId = 0, Action<bool> onPipeLineEnd = null, IUIBackgroundManager backgroundManager = null)
        {
            UIIntentReturnable uiIntent = new UIIntentReturnable(mainUIIntent, TaskName, Mode_Normal);
            int techType = 0;
            int techUIType = 0;
            GetTechCategoryAndTypeById(techId, out techType, out techUIType);
            uiIntent.SetParam(ParamKey_SelectedTechCategory, techType);
            uiIntent.SetParam(ParamKey_SelectedTechUIType, techUIType);
            uiIntent.SetParam(TechUpgradeManageUITask.ParamKey_BackgroundManager, backgroundManager);
            var uiTaskResult = UIManager.Instance.StartUITask(uiIntent, true, false, null, onPipeLineEnd) as TechUpgradeManageUITask;
            if (uiTaskResult == null)
            {
                Debug.Log("TechUpgradeManageUITask start fail");
            }
            return uiTaskResult;
        }

        /// <summary>
        /// The category comes from the tech config's Type. The UI type is the first UI type config,
        /// in dictionary enumeration order, whose TechIdList contains techId. For example, a tech
        /// of Type 1 listed in UI type 12 yields (1, 12). An unknown tech leaves both outputs 0. A
        /// known tech listed in no UI type yields its category with UI type 0.
        /// </summary>
        public static void GetTechCategoryAndTypeById(int techId, out int techTypeCategory, out int techUIType)
        {
            techTypeCategory = 0;
            techUIType = 0;
            var techConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechInfo(techId);
            if(techConfig != null)
            {
                techTypeCategory = (int)techConfig.Type;
                var  allTechUIType = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataTechUITypeInfo();
                foreach (var kvPair in allTechUIType)
                {
                    var typeInfo = kvPair.Value;
                    foreach (var currTechId in typeInfo.TechIdList)
                    {
                        if(currTechId == techId)
                        {
                            techUIType = typeInfo.ID;
                            return; 
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs once before the manager starts the task: it fills the config caches, then registers
        /// simple-info as a mode reachable from normal mode.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            InitlizeTechCategoryAndLevelCountInfo();
            this.RegisterModesDefine(Mode_Normal, new string[] { Mode_SimpleInfo });
        }

        /// <summary>
        /// Dictionary.Add throws on an existing key, so this must run only once per instance.
        /// </summary>
        protected void InitlizeTechCategoryAndLevelCountInfo()
        {
            // Every TechType value gets a zero total and an empty list first, so the indexer +=
            // and list Add below always find their key.
            foreach (var category in Enum.GetValues(typeof(TechType)))
            {
                m_category2TotalTechLevelCountDict.Add((TechType)category, 0);
                m_techCategoryToTechUITypeListInfoDict.Add((TechType)category, new List<ConfigDataTechUITypeInfo>());
            }
            var techUITypeDict = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataTechUITypeInfo();
            foreach (var techUITypePair in techUITypeDict)
            {
                var techIdList = techUITypePair.Value.TechIdList;
                // UI types without techs are skipped entirely and never appear in the overview's
                // type lists or the per-type totals.
                if (techIdList.Count == 0)
                {
                    continue;
                }

                m_techType2TotalTechLevelCountDict.Add(techUITypePair.Key, 0);
                var TechTypeNum = 0;
                foreach (var techId in techIdList)
                {
                    var techConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechInfo(techId);
                    TechTypeNum += techConfigInfo.LevelInfoIdList.Count;
                }
                // The same sum feeds the UI type total and its category total. For example, techs
                // with 3 and 5 levels add 8 to both.
                m_techType2TotalTechLevelCountDict[techUITypePair.Key] += TechTypeNum;
                m_category2TotalTechLevelCountDict[techUITypePair.Value.TechType] += TechTypeNum;
                m_techCategoryToTechUITypeListInfoDict[techUITypePair.Value.TechType].Add(techUITypePair.Value);
            }
        }

        /// <summary>
        /// Turns on blur of the 3D layer; OnPause and OnStop turn it off again.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The main layer can leave the scene layer stack while the task is paused, so it is
            // pushed back before the view is rebuilt.
            if (MainLayer.State != EllaLio.ZendaNex.Runtime.Scene.SceneLayerBase.LayerState.InStack)
            {
                EllaLio.ZendaNex.Runtime.Scene.SceneManager.Instance.PushLayer(MainLayer);
            }
            this.RegisterNetWorkEvent();
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Besides the blur and the notification unsubscribe, pausing decides whether the selected
        /// tech id is reset. If it is reset, the next resume opens without a selected tech panel.
        /// </summary>
        protected override void OnPause()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);
            if (this.m_isClearIntentParam)
            {
                // Assumes the current intent is a UIIntentCustom; the cast result is used without
                // a null check.
                var techIntent = this.m_currIntent as UIIntentCustom;
                techIntent.SetParam(ParamKey_SelectedTechId, 0);
            }
            else
            {
                this.m_isClearIntentParam = true;
            }
            this.UnRegisterNetWorkEvent();
            base.OnPause();
        }

        /// <summary>
        /// Undoes the listener bindings made in InitAllUIControllers, guarded on the main
        /// controller because the bindings are only made when both controllers exist.
        /// </summary>
        protected override void OnStop()
        {
            if (this.m_mainCtrl != null)
            {
                this.m_mainCtrl.SetButtonClickListener("BackButton", null);
                this.m_mainCtrl.SetButtonClickListener("FullLevelWndCancelButton", null);
                this.m_mainCtrl.TechTreeCtrl.EventOnTechNodeClick -= OnTechTreeNodeClick;
                m_mainCtrl.EventOnModelButtonClick -= OnModelButtonClick;
                m_simpleInfoPanelCtrl.EventOnBGButtonClick -= SimpleInfoPanel_OnBGButtonClick;
                m_simpleInfoPanelCtrl.EventOnSpeedUpButtonClick -= SimpleInfoPanel_OnSpeedUpButtonClick;
                m_simpleInfoPanelCtrl.EventOnDetailButtonClick -= SimpleInfoPanel_OnDetailButtonClick;
                m_simpleInfoPanelCtrl.EventOnStopButtonClick -= SimpleInfoPanel_OnStopButtonClick;
                m_simpleInfoPanelCtrl.EventOnUpgradeButtonClick -= SimpleInfoPanel_OnUpgradeButtonClick;
                m_simpleInfoPanelCtrl.EventOnUpgradInfoBGButtonClick -= SimpleInfoPanel_OnUpgradeInfoBGButtonClick;
                m_simpleInfoPanelCtrl.EventOnCloseButtonClick -= SimpleInfoPanel_OnUpgradeInfoBGButtonClick;
            }
            SceneManager.Instance.Enable3DLayerBlur(false);
            this.UnRegisterNetWorkEvent();
            base.OnStop();
        }

        /// <summary>
        /// Returning true makes every pipeline run call UpdateDataCache, so counts and selection
        /// always reflect the latest intent and player data.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// The mode is copied from the intent first, so handlers that change TargetMode take effect
        /// on the next pipeline run.
        /// </summary>
        protected override void UpdateDataCache()
        {
            m_currMode = m_currIntent.TargetMode;
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            m_category2LearntTechLevelCountDict.Clear();
            // Recounts learnt levels per category by summing the levels of learnt techs of that
            // category. For example, learnt techs at levels 2 and 3 in one category give 5.
            foreach (var category in Enum.GetValues(typeof(TechType)))
            {
                int currCategoryNum = 0;
                var learnTechList = playerContext.GetLBTech().GetTechList();
                foreach (var tech in learnTechList)
                {
                    if (tech.GetConfInfo().Type == (TechType)category)
                    {
                        currCategoryNum += tech.GetLevel();
                    }
                }
                m_category2LearntTechLevelCountDict[(TechType)category] = currCategoryNum;
            }
            // Must run before the tech list is built, because the list depends on the UI type id
            // it reads from the intent.
            GetCacheDataFromIntent();
            m_currTechConfigInfoList = null;
            if (this.m_selTechUITypeId != 0)
            {
                m_currTechConfigInfoList = this.GetAllTechInfoByTechType(this.m_selTechUITypeId);
            }
        }

        /// <summary>
        /// When the category-toggle mask is set for this run, dynamic resources are not loaded.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.TechCategoryToggleChanged))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Collects a duplicate-free list of sprite paths. It includes the category icons for every
        /// TechType and the icons of the techs in the selected UI type. If the selected tech has an
        /// upgrade info, it also adds the icon and rank and sub-rank frame paths of the three
        /// speed-up items.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var resPathList = new List<string>();
            foreach (var category in Enum.GetValues(typeof(TechType)))
            {
                var categoryConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechTypeInfo((int)category);
                var iconRes = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Tech/", categoryConfigInfo.IconRes);
                // Empty paths are skipped, and the Contains check keeps each path once.
                if (!string.IsNullOrEmpty(iconRes))
                {
                    if (!resPathList.Contains(iconRes))
                    {
                        resPathList.Add(iconRes);
                    }
                }
            }
            if (this.m_currTechConfigInfoList != null && this.m_currTechConfigInfoList.Count > 0)
            {
                foreach (var techInfo in this.m_currTechConfigInfoList)
                {
                    var iconRes = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", techInfo.IconArtResString);
                    if (!string.IsNullOrEmpty(iconRes))
                    {
                        if (!resPathList.Contains(iconRes))
                        {
                            resPathList.Add(iconRes);
                        }
                    }
                }
            }
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var upgradeInfo = playerContext.GetLBTech().GetUpgradeInfo(this.m_selTechId);
            if (upgradeInfo != null)
            {
                // Indices 0 to 2 are exactly the ones GetSpeedUpItemIdWithIndex maps to configured
                // item ids.
                for (int i = 0; i < 3; ++i)
                {
                    var itemId = GetSpeedUpItemIdWithIndex(i);
                    var itemConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(itemId);
                    var itemIconResPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", itemConfigInfo.IconResPath);
                    if (!string.IsNullOrEmpty(itemIconResPath))
                    {
                        if (!resPathList.Contains(itemIconResPath))
                        {
                            resPathList.Add(itemIconResPath);
                        }
                    }
                    var rankLevelInfo = ClientStoreItemBaseHelper.GetItemRankLevel(itemConfigInfo);
                    var rankLevelResFullPath = ClientStoreItemBaseHelper.GetItemRankLevelResFullPath(rankLevelInfo);
                    if (!string.IsNullOrEmpty(rankLevelResFullPath))
                    {
                        if (!resPathList.Contains(rankLevelResFullPath))
                        {
                            resPathList.Add(rankLevelResFullPath);
                        }
                    }
                    var subRankLevelInfo = ClientStoreItemBaseHelper.GetItemSubRankLevel(itemConfigInfo);
                    var subRankLevelResFullPath = ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPath(subRankLevelInfo);
                    if (!string.IsNullOrEmpty(subRankLevelResFullPath))
                    {
                        if (!resPathList.Contains(subRankLevelResFullPath))
                        {
                            resPathList.Add(subRankLevelResFullPath);
                        }
                    }
                }
            }
            return resPathList;
        }

        /// <summary>
        /// The base creates the controllers in UICtrlDescArray order; the bindings need both, hence
        /// the length check.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray.Length > 1)
            {
                this.m_mainCtrl = m_uiCtrlArray[0] as TechUpgradeManageUIController;
                this.m_simpleInfoPanelCtrl = m_uiCtrlArray[1] as TechUpgradeSimpleInfoUIController;
                this.m_mainCtrl.SetButtonClickListener("BackButton", OnBackButtonClick);
                // The dynamic resource cache is passed so the main controller can use sprites
                // loaded in CollectAllDynamicResForLoad.
                m_mainCtrl.InitTechUpgradeManageUI(this.m_techCategoryToTechUITypeListInfoDict, OnTechCategoryToggleClick, OnTechTypeToggleClick,this.m_dynamicResCacheDict);
                this.m_mainCtrl.TechTreeCtrl.EventOnTechNodeClick += this.OnTechTreeNodeClick;
                m_mainCtrl.EventOnModelButtonClick += OnModelButtonClick;
                m_simpleInfoPanelCtrl.EventOnBGButtonClick += SimpleInfoPanel_OnBGButtonClick;
                m_simpleInfoPanelCtrl.EventOnSpeedUpButtonClick += SimpleInfoPanel_OnSpeedUpButtonClick;
                m_simpleInfoPanelCtrl.EventOnDetailButtonClick += SimpleInfoPanel_OnDetailButtonClick;
                m_simpleInfoPanelCtrl.EventOnStopButtonClick += SimpleInfoPanel_OnStopButtonClick;
                m_simpleInfoPanelCtrl.EventOnUpgradeButtonClick += SimpleInfoPanel_OnUpgradeButtonClick;
                m_simpleInfoPanelCtrl.EventOnUpgradInfoBGButtonClick += SimpleInfoPanel_OnUpgradeInfoBGButtonClick;
                m_simpleInfoPanelCtrl.EventOnCloseButtonClick += SimpleInfoPanel_OnBGButtonClick;
                m_simpleInfoPanelCtrl.EventOnSpeedUpItemClick += SimpleInfoPanel_OnSpeedUpItemClick;
            }
            this.RegisterNetWorkEvent();
        }

        /// <summary>
        /// Builds one parallel UI process for the current mode. Normal mode hides the simple-info
        /// panel and shows the overview when no UI type is selected, or the tech tree otherwise.
        /// Simple-info mode shows the panel only when a tech id is selected. The main UI show
        /// process is added in every mode.
        /// </summary>
        protected override void UpdateView()
        {
            this.m_isUpdatingView = true;
            var mainProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
            switch (m_currMode)
            {
                case Mode_Normal:
                    m_simpleInfoPanelCtrl.gameObject.SetActive(false);
                    m_mainCtrl.UpdateTechCategoryAndTypeToggle(m_selTechCategoryId, m_selTechUITypeId);
                    if (this.m_selTechUITypeId == 0)
                    {
                        // The overview shows immediately when this run comes from a category
                        // toggle.
                        var overviewProcess = GetHideTechTreeAndShowTechOverViewProcess(IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.TechCategoryToggleChanged));
                        mainProcess.AddChild(overviewProcess);
                        m_mainCtrl.SetTechOverViewPanelData(this.m_category2LearntTechLevelCountDict, this.m_category2TotalTechLevelCountDict);
                        m_mainCtrl.ShowOrHideSystemDescriptionButton(false);
                    }
                    else
                    {
                        var techTreeProcess = GetHideOverviewAndShowTechTreeProcess();
                        mainProcess.AddChild(techTreeProcess);
                        m_mainCtrl.UpdateTechTreeInfo((TechType)this.m_selTechCategoryId, this.m_currTechConfigInfoList,this.m_dynamicResCacheDict);
                        m_mainCtrl.ShowOrHideSystemDescriptionButton(true);
                    }
                    break;
                case Mode_SimpleInfo:
                    if (m_selTechId != 0)
                    {
                        m_simpleInfoPanelCtrl.gameObject.SetActive(true);
                        EllaLio.ZendaNex.Runtime.UI.UIProcess simpleInfoPanelProcess = m_simpleInfoPanelCtrl.GetSimpleInfoPanelUIProcess(true, false);
                        mainProcess.AddChild(simpleInfoPanelProcess);
                        var techInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechInfo(m_selTechId);
                        // A new snapshot is built on each view update, so the panel state follows
                        // the latest player tech data.
                        SimpleInfoTechUIInfo techUIInfo = new SimpleInfoTechUIInfo(techInfo);
                        m_simpleInfoPanelCtrl.UpdateTechSimpleInfo(techUIInfo,this.m_dynamicResCacheDict);
                    }
                    break;
            }
            var techMainProcess = this.m_mainCtrl.GetMainUIProcess(true);
            mainProcess.AddChild(techMainProcess);
            // With NotPlayAnim set the process is built but not played, and UI input is left as it
            // is.
            if (!this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.NotPlayAnim))
            {
                // Input stays disabled until the animation completes, which blocks clicks during
                // the transition.
                this.EnableUIInput(false);
                PlayUIProcess(mainProcess, true, (process, result) => {
                    this.EnableUIInput(true);
                    // The enter-tech guide trigger fires only on the first pipeline run or on
                    // resume, and only in normal mode.
                    if (this.m_currPipeLineCtx.m_isInitPipeLine || this.m_currPipeLineCtx.m_isTaskResume)
                    {
                        if(m_currMode == Mode_Normal)
                        {
                            UserGuideUITask.ExecuteUserGuideTriggerPoint(this, ConfigData.UserGuideTriggerPoint.UserGuideTriggerPoint_EnterTechUI);
                        }
                    }
                    // The selected guide trigger fires after any animated run in normal mode with
                    // a UI type selected.
                    if (m_currMode == Mode_Normal && this.m_selTechUITypeId != 0)
                    {
                        UserGuideUITask.ExecuteUserGuideTriggerPoint(this, ConfigData.UserGuideTriggerPoint.UserGuideTriggerPoint_EnterTechUISelected);
                    }
                }, false);
            }
        }

        /// <summary>
        /// Clears the updating flag after the view is built so click handlers accept input again.
        /// </summary>
        protected override void PostUpdateView()
        {
            m_isUpdatingView = false;
            base.PostUpdateView();
        }

        /// <summary>
        /// Serial order: hide the tech tree first, only if the controller reports its hide
        /// animation is needed, and then show the overview.
        /// </summary>
        private CommonUIStateEffectProcess GetHideTechTreeAndShowTechOverViewProcess(bool isImmediate)
        {
            var processList = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial);
            if (m_mainCtrl.IsNeedPlayTechTreeHideAnim())
            {
                var techTreeProcess = m_mainCtrl.TechTreeCtrl.GetTechTreeUIProcess(false, true);
                processList.AddChild(techTreeProcess);
            }
            var overviewProcess = m_mainCtrl.OverviewPanelCtrl.GetOverviewUIProcess(true,isImmediate);
            processList.AddChild(overviewProcess);
            return processList;
        }

        /// <summary>
        /// Serial order: hide the overview immediately, then show the tech tree with animation.
        /// </summary>
        private CommonUIStateEffectProcess GetHideOverviewAndShowTechTreeProcess()
        {
            var processList = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial);
            var overviewProcess = m_mainCtrl.OverviewPanelCtrl.GetOverviewUIProcess(false, true);
            processList.AddChild(overviewProcess);
            var techTreeProcess = m_mainCtrl.TechTreeCtrl.GetTechTreeUIProcess(true, false);
            processList.AddChild(techTreeProcess);
            return processList;
        }

        /// <summary>
        /// Maps a speed-up panel index to a configured item id in reverse: index 0 reads the
        /// ItemId3 constant and index 2 reads ItemId1. Any other index returns 0.
        /// </summary>
        public static int GetSpeedUpItemIdWithIndex(int idx)
        {
            switch (idx)
            {
                case 0:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_TechUpgradeSpeedUpItemId3).Value;
                case 1:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_TechUpgradeSpeedUpItemId2).Value;
                case 2:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_TechUpgradeSpeedUpItemId1).Value;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Returns without touching the fields when the intent isn't a UIIntentCustom. A missing
        /// key resets its field to 0, so an earlier selection does not carry over.
        /// </summary>
        private void GetCacheDataFromIntent()
        {
            var uiIntentCustom = this.m_currIntent as UIIntentCustom;
            if (uiIntentCustom == null)
            {
                return;
            }
            object selTechCategoryId;
            if (uiIntentCustom.TryGetParam(ParamKey_SelectedTechCategory, out selTechCategoryId))
            {
                this.m_selTechCategoryId = (int)selTechCategoryId;
            }
            else
            {
                this.m_selTechCategoryId = 0;
            }
            object selTechUITypeId;
            if (uiIntentCustom.TryGetParam(ParamKey_SelectedTechUIType, out selTechUITypeId))
            {
                this.m_selTechUITypeId = (int)selTechUITypeId;
            }
            else
            {
                this.m_selTechUITypeId = 0;
            }
            object selTechId;
            if (uiIntentCustom.TryGetParam(ParamKey_SelectedTechId, out selTechId))
            {
                this.m_selTechId = (int)selTechId;
            }
            else
            {
                this.m_selTechId = 0;
            }
            this.m_backgroundManager = uiIntentCustom.GetClassParam<IUIBackgroundManager>(ParamKey_BackgroundManager);
        }

        /// <summary>
        /// Sends a speed-up request using one item. When the network task stops, input is
        /// re-enabled whatever the outcome. On a result of 0 while this task is still running, the
        /// pipeline is rerun with NotPlayAnim so the view refreshes without replaying animations. A
        /// non-zero result shows nothing here.
        /// </summary>
        private void SendSpeedUpWithItemNetworkReq(int itemId)
        {
            var networkTask = new TechUpgradeSpeedUpReqNetTask(this.m_selTechId, itemId, 1);
            networkTask.EventOnStop += (Task task) =>
            {
                this.EnableUIInput(true);
                var techSpeedUpTask = task as TechUpgradeSpeedUpReqNetTask;
                if (techSpeedUpTask.IsNetworkError)
                {
                    return;
                }
                if (techSpeedUpTask.TechUpgradeSpeedUpResult == 0)
                {
                    if(this.State == Task.TaskState.Running)
                    {
                        this.EnablePipelineStateMask(PipeLineStateMaskType.NotPlayAnim);
                        this.StartUpdatePipeLine(null, true, false, true, null);
                    }
                }
            };
            networkTask.Start();
        }

        /// <summary>
        /// Subscribes to tech-upgrade notifications; UnRegisterNetWorkEvent is its counterpart on
        /// pause and stop.
        /// </summary>
        private void RegisterNetWorkEvent()
        {
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if(playerContext != null)
            {
                playerContext.EventOnTechUpgradeNtf += OnTechUpgradeNtf;
            }
        }

        private void UnRegisterNetWorkEvent()
        {
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnTechUpgradeNtf -= OnTechUpgradeNtf;
            }
        }

        /// <summary>
        /// Returns the tech configs of one UI type in TechIdList order, skipping ids that have no
        /// tech config.
        /// </summary>
        public List<ConfigDataTechInfo> GetAllTechInfoByTechType(int techUIType)
        {
            List<ConfigDataTechInfo> techList = new List<ConfigDataTechInfo>();
            var techUITypeConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechUITypeInfo(techUIType);
            foreach (var techId in techUITypeConfigInfo.TechIdList)
            {
                var techConfingInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechInfo(techId);
                if (techConfingInfo != null)
                {
                    techList.Add(techConfingInfo);
                }
            }
            return techList;
        }

        /// <summary>
        /// Toggles the category from a model button. Clicking the selected category clears both
        /// category and UI type. Clicking another category sets it and leaves the UI type param as
        /// it is. The category-toggle mask skips resource loading and makes the overview show
        /// immediately.
        /// </summary>
        private void OnModelButtonClick(TechType category)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (m_isUpdatingView)
            {
                return;
            }
            var uiIntent = this.m_currIntent as UIIntentCustom;
            this.EnablePipelineStateMask(PipeLineStateMaskType.TechCategoryToggleChanged);
            if (m_selTechCategoryId == (int)category)
            {
                uiIntent.SetParam(ParamKey_SelectedTechCategory, 0);
                uiIntent.SetParam(ParamKey_SelectedTechUIType, 0);
            }
            else
            {
                uiIntent.SetParam(ParamKey_SelectedTechCategory, category);
            }
            m_mainCtrl.ShowToggleSelectEffect((int)category);
            this.StartUpdatePipeLine(uiIntent, false, false);
        }

        /// <summary>
        /// Same toggle as OnModelButtonClick, except that the UI type param is cleared on every
        /// click, so switching category always returns to the overview.
        /// </summary>
        private void OnCategoryToggleSelected(int category)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (m_isUpdatingView)
            {
                return;
            }
            var uiIntent = this.m_currIntent as UIIntentCustom;
            this.EnablePipelineStateMask(PipeLineStateMaskType.TechCategoryToggleChanged);
            if (m_selTechCategoryId == category)
            {
                uiIntent.SetParam(ParamKey_SelectedTechCategory, 0);
            }
            else
            {
                uiIntent.SetParam(ParamKey_SelectedTechCategory, category);
            }
            uiIntent.SetParam(ParamKey_SelectedTechUIType, 0);

            m_mainCtrl.ShowModelButtonClickAnim(category);
            this.StartUpdatePipeLine(uiIntent, false, false);
        }

        /// <summary>
        /// Ignored while input is disabled; otherwise starts the closing animation.
        /// </summary>
        private void OnBackButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            this.CloseUpgradePanel();
        }

        /// <summary>
        /// Hides the tech tree or the overview, whichever is shown, and then the main UI, in
        /// serial. When done it pauses this task and returns to the previous task's intent if the
        /// current intent is returnable.
        /// </summary>
        private void CloseUpgradePanel()
        {
            var resumeProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial);
            UIProcess nextProcess = null;
            if (this.m_selTechUITypeId != 0)
            {
                nextProcess = this.m_mainCtrl.TechTreeCtrl.GetTechTreeUIProcess(false);
            }
            else
            {
                nextProcess = this.m_mainCtrl.OverviewPanelCtrl.GetOverviewUIProcess(false);
            }
            resumeProcess.AddChild(nextProcess);
            var mainProcess = this.m_mainCtrl.GetMainUIProcess(false);
            resumeProcess.AddChild(mainProcess);
            PlayUIProcess(resumeProcess, true, (process, result) =>
            {
                Pause();
                UIIntentReturnable closeIntent = this.m_currIntent as UIIntentReturnable;
                if (closeIntent != null)
                {
                    UIManager.Instance.ReturnUITask(closeIntent.PrevTaskIntent);
                }
            });
        }

        private void OnTechCategoryToggleClick(TechCategoryToggleUIController categoryCtrl)
        {
            this.OnCategoryToggleSelected(categoryCtrl.TechCategoryId);
        }

        /// <summary>
        /// Reselecting the current UI type does nothing; any other id is written to the intent and
        /// the pipeline reruns.
        /// </summary>
        private void OnTechTypeToggleClick(int techTypeId)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (m_isUpdatingView)
            {
                return;
            }
            UnityEngine.Debug.Log("TechUpgradeManageUITask::OnTechTypeToggleClick");
            if (this.m_selTechUITypeId == techTypeId)
            {
                return;
            }
            var uiIntent = this.m_currIntent as UIIntentCustom;

            this.EnablePipelineStateMask(PipeLineStateMaskType.TechUITypeToggleChanged);
            uiIntent.SetParam(ParamKey_SelectedTechUIType, techTypeId);
            this.StartUpdatePipeLine(uiIntent, false, false);
        }

        private void OnTechTreeNodeClick(int techId)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            UnityEngine.Debug.Log("TechUpgradeManageUITask::OnTechTreeNodeClick");
            if (m_isUpdatingView)
            {
                return;
            }
            OnTechTreeNodeClickImp(techId);
        }

        /// <summary>
        /// Switches to simple-info mode and stores the tech id in the intent. It reruns the
        /// pipeline with a null intent so the current intent is kept, and forwards onEnd as the
        /// pipeline-end callback.
        /// </summary>
        private void OnTechTreeNodeClickImp(int techId, Action<bool> onEnd = null)
        {
            this.m_currIntent.TargetMode = Mode_SimpleInfo;
            UIIntentCustom uiIntentCustom = this.m_currIntent as UIIntentCustom;
            if (uiIntentCustom != null)
            {
                uiIntentCustom.SetParam(ParamKey_SelectedTechId, techId);
            }
            var onPipeLineEnd = onEnd;
            this.StartUpdatePipeLine(null, false, false, true, onPipeLineEnd);
        }

        /// <summary>
        /// Returns to normal mode. The panel hide animation plays first, then the pipeline reruns
        /// with NotPlayAnim so the rebuilt view does not animate a second time.
        /// </summary>
        private void SimpleInfoPanel_OnBGButtonClick() 
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            this.m_currIntent.TargetMode = Mode_Normal;
            var techProcess = this.m_simpleInfoPanelCtrl.GetSimpleInfoPanelUIProcess(false);
            this.PlayUIProcess(techProcess, true, (process, result) =>
            {
                this.EnablePipelineStateMask(PipeLineStateMaskType.NotPlayAnim);
                this.StartUpdatePipeLine();
            }, false);
        }

        /// <summary>
        /// Input is disabled at once and is re-enabled on every early exit or cancel path; after a
        /// send, the network callback re-enables it.
        /// </summary>
        private void SimpleInfoPanel_OnSpeedUpItemClick(int itemIdx)
        {
            Debug.Log("TechUpgradeInfoUITask OnSpeedUpItemClick: " + itemIdx);
            if (!IsUIInputEnable)
            {
                return;
            }
            EnableUIInput(false);
            int itemId = GetSpeedUpItemIdWithIndex(itemIdx);
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var speedUpItemCount = playerContext.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, itemId);
            if (speedUpItemCount == 0)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(ErrorCode.ErrCodeMotherShipItemCountNotEnough);
                EnableUIInput(true);
                return;
            }
            // Remaining upgrade time is the upgrade end time minus the current server time.
            TimeSpan timeSpan = playerContext.GetLBTech().GetUpgradeInfo(this.m_selTechId).m_endTime.Subtract(playerContext.GetCurrServerTime());
            var configInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(itemId);
            // The item's Param is compared with the remaining seconds. For example, with 120 s
            // left and Param 3600, index 0 asks for confirmation while index 2 sends at once.
            if (timeSpan.TotalSeconds < configInfo.Param && itemIdx!= MinSpeedUpItemIndex)
            {
                var leftTimeStr = StringFormatUtil.ConvertTimpSpanToString(timeSpan);
                string itemName = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configInfo.NameStrKey);

                string formatMsg = StringFormatUtil.GetStringInStringTableWithId(EllaLio.ConfigData.StringTableId.StringTableId_BaseRedeploy_SpeedUpRedeployWithItem);
                string tipMsg = string.Format(formatMsg, leftTimeStr, itemName);

                MsgBoxUITask.ShowMsgBox(tipMsg, () =>
                {
                    SendSpeedUpWithItemNetworkReq(itemId);
                }, () =>
                {
                    this.EnableUIInput(true);
                });
            }
            else 
            {
                SendSpeedUpWithItemNetworkReq(itemId);
            }
        }

        private void SimpleInfoPanel_OnDetailButtonClick(ConfigDataTechInfo techInfo)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            this.m_simpleInfoPanelCtrl.ShowOrHideTechDetailLevelPropInfo(true, techInfo);
        }

        /// <summary>
        /// Speeds up the selected tech's upgrade with real money, and does nothing when the tech
        /// has no upgrade info.
        /// </summary>
        private void SimpleInfoPanel_OnSpeedUpButtonClick(ConfigDataTechInfo techInfo)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            Debug.Log("SimpleInfoPanel_OnSpeedUpButtonClick()");
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var upgradeInfo = playerContext.GetLBTech().GetUpgradeInfo(this.m_selTechId);

            if (upgradeInfo != null)
            {
                int logicResult = 0;
                int upgradeCostMoney = 0;
                bool checkRes = playerContext.GetLBTech().CheckTechUpgradeSpeedUpByRealMoney(this.m_selTechId, out upgradeCostMoney, out logicResult);
                if (!checkRes)
                {
                    // On a lack of funds the player is offered the add-currency flow. If that flow
                    // reports success, m_isClearIntentParam is set false before pausing so the
                    // selected tech survives the pause. Other errors show a tip.
                    if (logicResult == (int)ErrorCodes.ItemNotEnough)
                    {
                        string tipMsg = StringFormatUtil.GetStringInStringTableWithId(EllaLio.ConfigData.StringTableId.StringTableId_GotoBlackMarket_LackOfRealMoney);
                        MsgBoxUITask.ShowMsgBox(tipMsg, () =>
                        {
                            CommonUITaskHelper.ToAddCurrency(ConfigData.CurrencyType.CurrencyType_RealMoney, CurrentIntent, (bool ret) => { if (ret) { m_isClearIntentParam = false; Pause(); } });
                        }, null);
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(logicResult);
                    }
                    return;
                }

                // Opens a confirmation task showing the cost. Its confirm callback sends the
                // request and only reports a non-zero result as an error tip.
                TechUpgradeSpeedUpWithRealMoneyUITask.StartTechUpgradeInfoUITask(upgradeCostMoney,
                     () =>
                    {
                        var netReq = new TechUpgradeSpeedUpWithRealMoneyReqNetTask(this.m_selTechId);
                        netReq.EventOnStop += (Task task) =>
                        {
                            var speedUpNetTask = task as TechUpgradeSpeedUpWithRealMoneyReqNetTask;
                            if (speedUpNetTask.IsNetworkError)
                            {
                                return;
                            }
                            if (speedUpNetTask.TechUpgradeSpeedUpWithMoneyResult != 0)
                            {
                                TipWindowUITask.ShowTipWindowWithErrorCode(speedUpNetTask.TechUpgradeSpeedUpWithMoneyResult);
                                return;
                            }
                        };
                        netReq.Start();
                    });
            }
        }

        /// <summary>
        /// Hides the main UI and the simple-info panel in parallel. It then sets normal mode and
        /// starts the speed-up task with the current intent, so returning shows normal mode.
        /// </summary>
        private void StartTechUpgradeSpeedUpUITask(ConfigDataTechInfo techInfo)
        {
            var processList = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
            var mainProcess = this.m_mainCtrl.GetMainUIProcess(false);
            var techInfoProcess = this.m_simpleInfoPanelCtrl.GetSimpleInfoPanelUIProcess(false, true);
            processList.AddChild(mainProcess, techInfoProcess);
            PlayUIProcess(processList, true, (process, result) => {
                this.m_currIntent.TargetMode = Mode_Normal;
                TechUpgradeSpeedUpUITask.StartTechUpgradeSpeedUpUITask(this.m_currIntent, techInfo.ID);
            }, false);
        }

        /// <summary>
        /// Same hide animation as the speed-up flow, then pauses this task and starts the cancel
        /// task for the tech. Normal mode is set first so returning to this task shows the tree
        /// rather than the panel.
        /// </summary>
        private void SimpleInfoPanel_OnStopButtonClick(ConfigDataTechInfo techInfo)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            var processList = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
            var mainProcess = this.m_mainCtrl.GetMainUIProcess(false);
            var techInfoProcess = this.m_simpleInfoPanelCtrl.GetSimpleInfoPanelUIProcess(false, true);
            processList.AddChild(mainProcess,techInfoProcess);
            PlayUIProcess(processList, true, (process, result) => {
                Pause();
                this.m_currIntent.TargetMode = Mode_Normal;
                TechUpgradeCancelUITask.StartTechCancelUITask(this.m_currIntent, techInfo.ID);
            }, false);
        }

        /// <summary>
        /// Ignored while input is disabled; otherwise starts the upgrade flow.
        /// </summary>
        private void SimpleInfoPanel_OnUpgradeButtonClick(ConfigDataTechInfo techInfo)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            SimpleInfoPanel_OnUpgradeButtonClickImp(techInfo);
        }

        /// <summary>
        /// Hides the main UI and the panel, pauses, and sets normal mode. It then starts the
        /// upgrade-info task with the background manager from the intent and forwards onEnd.
        /// </summary>
        private void SimpleInfoPanel_OnUpgradeButtonClickImp(ConfigDataTechInfo techInfo, Action<bool> onEnd = null)
        {
            var processList = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
            var mainProcess = this.m_mainCtrl.GetMainUIProcess(false);
            var techInfoProcess = this.m_simpleInfoPanelCtrl.GetSimpleInfoPanelUIProcess(false, true);
            processList.AddChild(mainProcess, techInfoProcess);
            PlayUIProcess(processList, true, (process, result) => {
                Pause();
                this.m_currIntent.TargetMode = Mode_Normal;
                TechUpgradeInfoUITask.StartTechUpgradeInfoUITask(this.m_currIntent, techInfo.ID, onEnd, m_backgroundManager);
            }, false);
        }

        /// <summary>
        /// Hides the tech detail level property info that the detail button shows.
        /// </summary>
        private void SimpleInfoPanel_OnUpgradeInfoBGButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            this.m_simpleInfoPanelCtrl.ShowOrHideTechDetailLevelPropInfo(false, null);
        }

        /// <summary>
        /// Any tech-upgrade notification reruns the pipeline while the task is running; the
        /// arguments are not used.
        /// </summary>
        private void OnTechUpgradeNtf(int techId, int techLevel, bool isByTime)
        {
            if (State == Task.TaskState.Running)
            {
                StartUpdatePipeLine();
            }
        }

        /// <summary>
        /// True when the given mask bit is set on the current pipeline context.
        /// </summary>
        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return this.m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        /// <summary>
        /// Sets the mask bit on the current pipeline context so the next run can test it.
        /// </summary>
        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            this.m_currPipeLineCtx.AddUpdateMask((int)state);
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
        /// Accessors used by user-guide code to find the camera and rect transforms of toggles and
        /// tech types.
        /// </summary>
        public UnityEngine.Camera GetLayerCamera()
        {
            return this.MainLayer.LayerCamera;
        }
        public UnityEngine.RectTransform GetWeaponCatagrayRectTrans()
        {
            return this.m_mainCtrl.GetCatagoryToggleTransByType(EllaLio.ConfigData.TechType.TechType_Weapon);
        }
        /// <summary>
        /// Returns the weapon-category tech type at index 2 in the main controller.
        /// </summary>
        public UnityEngine.RectTransform GetMissleToggleRectTrans()
        {
            return this.m_mainCtrl.GetTechTransInTechType(EllaLio.ConfigData.TechType.TechType_Weapon, 2);
        }
        public UnityEngine.RectTransform GetCatagarayRectTansform(EllaLio.ConfigData.TechType catagray)
        {
            return this.m_mainCtrl.GetCatagoryToggleTransByType(catagray);
        }
        public UnityEngine.RectTransform GetTypeRectTansform(EllaLio.ConfigData.TechType catagray, int index)
        {
            return this.m_mainCtrl.GetTechTransInTechType(catagray, index);
        }
        /// <summary>
        /// Guide-driven category selection. Unlike the toggle handlers, it sets the category
        /// directly without clearing it on reselection, and passes onEnd as the pipeline-end
        /// callback.
        /// </summary>
        public void ExpendCatagray(int catagray, Action<bool> onEnd)
        {
            var uiIntent = this.m_currIntent as UIIntentCustom;
            this.EnablePipelineStateMask(PipeLineStateMaskType.TechCategoryToggleChanged);
            uiIntent.SetParam(ParamKey_SelectedTechCategory, catagray);
            this.StartUpdatePipeLine(uiIntent, false, false,true,onEnd);
        }

        /// <summary>
        /// Picks the UI type at the given index within the selected category. When the category has
        /// no types, onEnd(false) is called and nothing changes. Otherwise the UI type is stored
        /// and the pipeline reruns with onEnd.
        /// </summary>
        public void SelectType(int index, Action<bool> onEnd)
        {
            var techUITypeId = 0;
            List <ConfigDataTechUITypeInfo> techUITypeInfos;
            if (this.m_techCategoryToTechUITypeListInfoDict.TryGetValue((TechType)m_selTechCategoryId, out techUITypeInfos) && techUITypeInfos != null && techUITypeInfos.Count > 0)
            {
                techUITypeId = techUITypeInfos[index].ID;
            }
            if (techUITypeId == 0)
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            var uiIntent = this.m_currIntent as UIIntentCustom;
            this.EnablePipelineStateMask(PipeLineStateMaskType.TechUITypeToggleChanged);
            uiIntent.SetParam(ParamKey_SelectedTechUIType, techUITypeId);
            this.StartUpdatePipeLine(uiIntent, false, false,true,onEnd);
        }

        /// <summary>
        /// Guide-driven tech click. It reports onEnd(false) and does nothing when the index is
        /// outside the current tech list, the tech has an upgrade info, or the tech is at its max
        /// level. Otherwise it opens the simple-info panel for that tech.
        /// </summary>
        public void ClickTechNodeByIndex(int index,Action<bool> onEnd)
        {
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext == null || index < 0 || index >= this.m_currTechConfigInfoList.Count)
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }

            var techInfo = this.m_currTechConfigInfoList[index];
            
            if (playerContext.GetLBTech().GetUpgradeInfo(techInfo.ID) != null)
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            var learnTech = playerContext.GetLBTech().GetTechById(techInfo.ID);
            if (learnTech != null && learnTech.GetLevel() == learnTech.GetConfInfo().LevelInfoIdList.Count)
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            this.OnTechTreeNodeClickImp(techInfo.ID, onEnd);

        }

        /// <summary>
        /// Starts the upgrade flow for the tech the simple-info panel currently holds, without the
        /// input-enabled check of the button handler.
        /// </summary>
        public void ClickUpdateButton(Action<bool> onEnd)
        {
            this.SimpleInfoPanel_OnUpgradeButtonClickImp(m_simpleInfoPanelCtrl.GetTechInfo(), onEnd);

        }
    }
}
