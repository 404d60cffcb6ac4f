/*
 * Drives a store screen where the player picks a production blueprint (self mode) or a guild
 * production template (guild mode), then hands the chosen id back to the screen that opened it.
 * Callers start it through the static starters, which pack the preselection, bind and freezing
 * flags into a returnable intent. Each pipeline pass reads those params, builds the category and
 * type tables and the filtered item cache, loads icon resources, and has the controller draw
 * toggles and the item list. Update masks on the pipeline context choose which parts of a pass
 * run. Clicking an item opens an info panel, and its choose event closes this screen and returns
 * the id. A 3D background task runs alongside and must finish loading before resources count as
 * complete, and a repeatable guide can walk the player through category, type and item.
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
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// UI task whose fields hold the selection state (category, type, blueprint id, bind and
    /// freezing flags) shared by the pipeline steps, the toggle and click handlers, and the return
    /// path to the previous screen.
    /// </summary>
    public class ProduceItemStoreUITask : UITaskBase
    {
        /// <summary>
        /// Gate checked by both toggle handlers. ClearContext turns it off while it hides and
        /// deselects the toggles, so callbacks raised by those calls are ignored, and then turns it
        /// back on.
        /// </summary>
        protected bool m_isTriggerToggleEvent;
        /// <summary>
        /// Set through SetOrignalBlueprint. It is returned instead of the current selection when
        /// the screen closes without a choice. It is also compared with the returned id to decide
        /// whether an assist captain is suggested.
        /// </summary>
        protected int m_orignalBlueprintId;
        /// <summary>
        /// Category id currently shown. It is always derived from the type, through config in
        /// selected mode or through m_blueprintTypeToCategoryDict when a type toggle is clicked.
        /// </summary>
        protected int m_selectedCategory;
        /// <summary>
        /// Type id currently shown. Every data-cache pass filters the item list by this value.
        /// </summary>
        protected int m_selectedType;
        /// <summary>
        /// Blueprint or template id currently selected. Zero means none, which makes UpdateView
        /// skip the list highlight.
        /// </summary>
        protected int m_seletedBlueprintId;
        /// <summary>
        /// Bind flag of the selected item. It comes from the intent or from the chosen item, and is
        /// passed back to the produce screen on return.
        /// </summary>
        protected bool m_isBind;
        /// <summary>
        /// Freezing flag of the selected item, kept and returned the same way as m_isBind.
        /// </summary>
        protected bool m_isFreezing;
        /// <summary>
        /// Read from the intent in self mode only. When true, the background Show effect plays
        /// without transition. OnNewIntent sets it on every new intent.
        /// </summary>
        protected bool m_isImmediate;
        /// <summary>
        /// True while a specific item is preselected. UpdateView then opens that item's info panel
        /// and re-selects its category and type toggles. Picking a type toggle clears it.
        /// </summary>
        protected bool m_isSelectedMode;

        /// <summary>
        /// Items listed for the selected type. It is cleared and refilled on every data-cache pass
        /// and is also the source of the icon paths to load.
        /// </summary>
        protected List<ILBStoreItemClient> m_productionItemCache;
        protected ProduceItemStoreUIController m_mainCtrl;
        /// <summary>
        /// The open item info panel, or null. It is cleared when the panel is closed from here or
        /// when the panel pauses.
        /// </summary>
        protected ItemSimpleInfoUITask m_itemSimpleInfoUITask;
        /// <summary>
        /// Shared 3D background task, found by name or started by StartBgUITask and cached here
        /// afterwards.
        /// </summary>
        protected ProduceThreeDBGUITask m_produceThreeDBGUITask;
        /// <summary>
        /// True only when this task itself started the background task. PostOnLoadAllResCompleted
        /// uses it to finish the background's pipeline and then clears it.
        /// </summary>
        protected bool m_isStartBgTask;
        /// <summary>
        /// False while a background task started here is still loading. IsLoadAllResCompleted waits
        /// on it.
        /// </summary>
        protected bool m_isProduceThreeDbguiTaskResourceLoadComplete;

        /// <summary>
        /// Player's item store, taken once in the constructor. Self mode queries it for owned
        /// blueprints.
        /// </summary>
        protected LogicBlockItemStoreClient m_lbItemStore;
        /// <summary>
        /// Category ids in config iteration order, each listed once. They are rebuilt on init or
        /// resume.
        /// </summary>
        protected List<int> m_blueprintCategoryList;
        /// <summary>
        /// Maps a category to its type ids. In self mode a type is listed only when the player owns
        /// at least one item of it, so a category can map to an empty list.
        /// </summary>
        protected Dictionary<int, List<int>> m_blueprintCategoryToTypeInfoDict;
        /// <summary>
        /// Maps each valid type id to its category, including types with no items.
        /// OnItemTypeToggleSelectedImp uses it to derive the category of a clicked type.
        /// </summary>
        protected Dictionary<int, int> m_blueprintTypeToCategoryDict;

        /// <summary>
        /// Intent parameter keys. The data-cache step reads each present key and overwrites it with
        /// a neutral value, so a later pass does not apply it again.
        /// </summary>
        public static string ParamKey_IsSelectedMode = "IsSelectedMode";
        public static string ParamKey_SelectedBlueprintId = "SelectedBlueprintId";
        public static string ParamKey_BindState = "BindState";
        public static string ParamKey_FreezingState = "FreezingState";
        public static string ParamKey_IsImmediate = "IsImmediate";

        /// <summary>
        /// Mode names registered in InitlizeBeforeManagerStartIt. m_currMode holds one of them and
        /// picks the self or guild branch throughout.
        /// </summary>
        public const string UIMode_SelfProduce = "SelfProduce";
        public const string UIMode_GuildProduce = "GuildProduce";

        private LayerDesc[] m_layerDescArray;
        private UIControllerDesc[] m_uiCtrlDescArray;
        public const string TaskName = "ProduceItemStoreUITask";

        /// <summary>
        /// Steps of the repeatable guide. GetNextGuideState moves Start to ChooseCategory, then to
        /// ChooseType, and then back to None.
        /// </summary>
        private enum GuideState
        {
            None = 0,
            Start,
            ChooseCategory,
            ChooseType
        }

        /// <summary>
        /// Flags passed as uint to the pipeline context's AddUpdateMask and IsNeedUpdate. They pick
        /// which work each pass does.
        /// </summary>
        public enum PipeLineMaskType
        {
            /// <summary>
            /// Added whenever a pass is started here. While IsNeedUpdate reports it,
            /// OnItemTypeToggleSelectedImp refuses to start another pass.
            /// </summary>
            UpdatePipeLineing = 1,
            /// <summary>
            /// Full rebuild: tables, intent params, toggles and the background Show effect. It is
            /// added on start, resume and new intent.
            /// </summary>
            InitOrResume = 2,
            /// <summary>
            /// Added on a type switch. It makes the pass reload icons and refresh the type toggles.
            /// </summary>
            ToggleSwitch = 3,
        }

        /// <summary>
        /// Builds the empty caches, takes the item store from the player context, and describes one
        /// layer and one controller. InitAllUIControllers binds the controller only if the created
        /// controller count matches this description.
        /// </summary>
        public ProduceItemStoreUITask(string name)
            : base(name)
        {
            m_isTriggerToggleEvent = true;

            m_productionItemCache = new List<ILBStoreItemClient>();

            m_lbItemStore = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBItemStore() as LogicBlockItemStoreClient;

            m_blueprintCategoryList = new List<int>();
            m_blueprintCategoryToTypeInfoDict = new Dictionary<int, List<int>>();
            m_blueprintTypeToCategoryDict = new Dictionary<int, int>();

            m_layerDescArray = new LayerDesc[]
            {
                new LayerDesc()
                {
                    m_layerName = "ProduceItemStoreUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Manufacture/ProduceItemStoreUIPrefab.prefab",
                    m_isUILayer = true,
                },
            };

            m_uiCtrlDescArray = new UIControllerDesc[]
            {
                new UIControllerDesc()
                {
                    m_attachLayerName = "ProduceItemStoreUILayer",
                    m_attachPath = "ProduceItemStoreUIPrefab",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ProduceItemStoreUIController"),
                    m_ctrlName = "ProduceItemStoreUIController"
                },
            };
        }

        /// <summary>
        /// A nonzero techId turns on selected mode and preselects that id. For example, techId 0
        /// opens the store with nothing preselected, while techId 12 opens the panel for item 12.
        /// The returnable intent keeps mainUIIntent so that closing can go back to it. The method
        /// returns null, after a log line, if the manager does not start the task.
        /// </summary>
        public static ProduceItemStoreUITask StartProduceItemStoreUITask(string mode, UIIntent mainUIIntent, int techId = 0, bool isBind = false, bool isFreezing = false, Action<bool> onPipeLineEnd = null)
        {
            UIIntentReturnable uiNewIntent = new UIIntentReturnable(mainUIIntent, TaskName, mode);
            uiNewIntent.SetParam(ParamKey_IsSelectedMode, techId != 0);
            uiNewIntent.SetParam(ParamKey_SelectedBlueprintId, techId);
            uiNewIntent.SetParam(ParamKey_BindState, isBind);
            uiNewIntent.SetParam(ParamKey_FreezingState, isFreezing);

            // onPipeLineEnd is forwarded as the manager's pushing callback and is not stored by
            // this task.
            var uiTask = UIManager.Instance.StartUITask(uiNewIntent, true, onPipeLinePushing: onPipeLineEnd) as ProduceItemStoreUITask;
            if (uiTask == null)
            {
                Debug.Log("ProduceItemStoreUITask start fail");
            }
            return uiTask;
        }

        /// <summary>
        /// Must be called before the user closes the screen if the caller wants its current
        /// blueprint handed back on a plain close. Otherwise the field keeps its previous value.
        /// </summary>
        public void SetOrignalBlueprint(int blueprintId)
        {
            m_orignalBlueprintId = blueprintId;
        }

        /// <summary>
        /// Requests the background task before the first pass so that its loading flag is set
        /// before resource completion is checked. Both UpdatePipeLineing and InitOrResume are
        /// added, so the first pass builds the tables and toggles and plays the Show effect.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The context is stored here, and every other override and handler reads
            // m_currPipeLineCtx, so OnStart must run before them.
            m_currPipeLineCtx = GetPipeLineCtx();
            SceneManager.Instance.Enable3DLayerBlur(true);
            StartBgUITask(intent);
            m_currPipeLineCtx.AddUpdateMask((uint)PipeLineMaskType.UpdatePipeLineing);
            m_currPipeLineCtx.AddUpdateMask((uint)PipeLineMaskType.InitOrResume);
            return StartUpdatePipeLine(intent, onPipelineEnd: onPipelineEnd);
        }

        /// <summary>
        /// Marks the new intent to show the background immediately and forces a full rebuild before
        /// the base handles it. The intent must be a UIIntentCustom, because its result is used
        /// without a null check.
        /// </summary>
        public override bool OnNewIntent(UIIntent intent, Action<bool> onPipelineEnd)
        {
            var customeIntent = intent as UIIntentCustom;
            customeIntent.SetParam(ParamKey_IsImmediate, true);
            m_currPipeLineCtx.AddUpdateMask((uint)PipeLineMaskType.InitOrResume);
            return base.OnNewIntent(intent, onPipelineEnd);
        }

        /// <summary>
        /// Undoes what OnPause did. It re-pushes the layer if it left the stack, restarts or
        /// resumes the background, and shows again the category toggle container that ClearContext
        /// hid. It also re-registers the guild-leave handler before the base runs the pipeline.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            InitLayerStateOnResume();
            StartBgUITask(intent);
            SceneManager.Instance.Enable3DLayerBlur(true);
            m_currPipeLineCtx.AddUpdateMask((uint)PipeLineMaskType.UpdatePipeLineing);
            m_currPipeLineCtx.AddUpdateMask((uint)PipeLineMaskType.InitOrResume);
            m_mainCtrl.m_categoryToggleTempObj.transform.parent.gameObject.SetActive(true);

            RegisterNetWorkEvent();

            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Turns the blur off, clears the selection state and hides the toggles so the next resume
        /// rebuilds from the intent. The guild-leave handler is dropped while the task is paused.
        /// </summary>
        protected override void OnPause()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);
            ClearContext();
            UnRegisterNetWorkEvent();
            base.OnPause();
        }

        /// <summary>
        /// Drops the guild-leave handler. Removing a handler that is not attached has no effect on
        /// a C# event, so this is harmless after a pause.
        /// </summary>
        protected override void OnStop()
        {
            UnRegisterNetWorkEvent();
            base.OnStop();
        }

        /// <summary>
        /// Registers the two modes so that an intent can target either of them.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            RegisterModesDefine(UIMode_SelfProduce, UIMode_GuildProduce);
        }

        /// <summary>
        /// Binds the controller, UI events and network event only when the base created exactly as
        /// many controllers as described, which is one. Otherwise m_mainCtrl stays null.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray != null && m_uiCtrlArray.Length == m_uiCtrlDescArray.Length)
            {
                m_mainCtrl = m_uiCtrlArray[0] as ProduceItemStoreUIController;
                RegisterUIEvent();
                RegisterNetWorkEvent();
            }
        }

        /// <summary>
        /// Always true, so every pass rebuilds the data cache, including toggle switches.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// Dispatches on the current mode. An unknown mode leaves the cache as it was.
        /// </summary>
        protected override void UpdateDataCache()
        {
            switch (m_currMode)
            {
                case UIMode_SelfProduce:
                    UpdateDataCahceForSelfProduce();
                    break;
                case UIMode_GuildProduce:
                    UpdateDataCahceForGuildProduce();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// On init or resume, it first rebuilds the category tables, the guide state and the intent
        /// params, then in selected mode derives the type and category from config. Every pass then
        /// refills the cache with store blueprints of m_selectedType. For example, a preselected
        /// blueprint whose type is 7, where type 7 sits in category 2, gives type 7 and category 2,
        /// and only type-7 blueprints are listed.
        /// </summary>
        protected void UpdateDataCahceForSelfProduce()
        {
            if (m_currPipeLineCtx.IsNeedUpdate((uint)PipeLineMaskType.InitOrResume))
            {
                InitDataCacheForSelfProduce();
                UpdateDataCache_NotForceUserGuide();
                // Params are read after the tables are rebuilt. The selected id read here feeds
                // the config lookups below.
                GetParamFormIntentForSelfProduce();
                if (m_isSelectedMode)
                {
                    // The preselected id must exist in the blueprint config, and its type must
                    // exist in the type config, because their fields are read directly.
                    ConfigDataProduceBlueprintInfo produceBluepringInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataProduceBlueprintInfo(m_seletedBlueprintId);
                    m_selectedType = (int)produceBluepringInfo.BlueprintType;
                    ConfigDataBlueprintTypeInfo blueprintTypeInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBlueprintTypeInfo(m_selectedType);
                    m_selectedCategory = (int)blueprintTypeInfo.Category;
                }
            }

            //更新数据
            m_productionItemCache.Clear();
            // The predicate keeps only produce-blueprint items whose blueprint type equals the
            // current selection.
            List<Func<ILBStoreItemClient, bool>> filterFunList = new List<Func<ILBStoreItemClient, bool>>();
            filterFunList.Add((ILBStoreItemClient item) =>
            {
                if (item.GetItemType() == StoreItemType.StoreItemType_ProduceBlueprint)
                {
                    ConfigDataProduceBlueprintInfo bluePrintInfo = item.GetConfigInfo<ConfigDataProduceBlueprintInfo>();
                    if ((int)bluePrintInfo.BlueprintType == m_selectedType)
                    {
                        return true;
                    }
                }
                return false;
            });

            m_productionItemCache.AddRange(m_lbItemStore.GetFilteredItemList(filterFunList));
        }

        /// <summary>
        /// The guild list is not taken from the player's store. It holds one placeholder item per
        /// configured template of the selected type, with count 0 and bind and freezing off, so
        /// every template is shown.
        /// </summary>
        protected void UpdateDataCahceForGuildProduce()
        {
            if (m_currPipeLineCtx.IsNeedUpdate((uint)PipeLineMaskType.InitOrResume))
            {
                InitDataCacheForGuildProduce();
                // Init has already defaulted to the first category and its first type. The
                // preselection read here replaces that default only in selected mode.
                GetParamFormIntentForGuildProduce();
                if (m_isSelectedMode)
                {
                    ConfigDataGuildProduceTempleteInfo templeteInfo =
                        ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildProduceTempleteInfo(m_seletedBlueprintId);
                    // The template id must exist in the template config, because its fields are
                    // read directly.
                    m_selectedType = templeteInfo.TempleteType;
                    m_selectedCategory = (int)templeteInfo.TempleteCategory;
                }
            }

            //更新数据
            m_productionItemCache.Clear();
            var templateDic = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataGuildProduceTempleteInfo();
            foreach (var kv in templateDic)
            {
                if (kv.Value.TempleteType != m_selectedType)
                {
                    continue;
                }

                ItemInfo itemInfo = new ItemInfo()
                {
                    m_type = StoreItemType.StoreItemType_GuildProduceTemplete,
                    m_configId = kv.Value.ID,
                    m_count = 0,
                    m_isBind = false,
                    m_isFreezing = false
                };
                // FakeLBStoreItem wraps the ItemInfo so the controller can treat templates like
                // store items.
                m_productionItemCache.Add(new FakeLBStoreItem(itemInfo));
            }
        }

        /// <summary>
        /// Each present key is copied into its field and then overwritten in the intent with false
        /// or 0, so the intent keeps the key but a later read yields no selection. For example, an
        /// intent from StartProduceItemStoreUITask with techId 5 sets selected mode on and id 5,
        /// and afterwards holds false and 0. ShowItemSimpleInfoImp writes these keys again, so a
        /// later resume reopens the shown item.
        /// </summary>
        protected void GetParamFormIntentForSelfProduce()
        {
            var customIntent = m_currIntent as UIIntentCustom;
            if (customIntent != null)
            {
                object param;
                if (customIntent.TryGetParam(ParamKey_IsSelectedMode, out param))
                {
                    m_isSelectedMode = (bool)param;
                    customIntent.SetParam(ParamKey_IsSelectedMode, false);
                }
                if (customIntent.TryGetParam(ParamKey_SelectedBlueprintId, out param))
                {
                    m_seletedBlueprintId = (int)param;
                    customIntent.SetParam(ParamKey_SelectedBlueprintId, 0);
                }
                if (customIntent.TryGetParam(ParamKey_BindState, out param))
                {
                    m_isBind = (bool)param;
                    customIntent.SetParam(ParamKey_BindState, false);
                }
                if (customIntent.TryGetParam(ParamKey_FreezingState, out param))
                {
                    m_isFreezing = (bool)param;
                    customIntent.SetParam(ParamKey_FreezingState, false);
                }
                if (customIntent.TryGetParam(ParamKey_IsImmediate, out param))
                {
                    m_isImmediate = (bool)param;
                    customIntent.SetParam(ParamKey_IsImmediate, false);
                }
            }
        }

        /// <summary>
        /// The guild version reads only the selection keys. It ignores bind, freezing and
        /// immediate, and forces bind and freezing off. m_isImmediate therefore keeps its earlier
        /// value in guild mode.
        /// </summary>
        protected void GetParamFormIntentForGuildProduce()
        {
            var customIntent = m_currIntent as UIIntentCustom;
            if (customIntent != null)
            {
                object param;
                if (customIntent.TryGetParam(ParamKey_IsSelectedMode, out param))
                {
                    m_isSelectedMode = (bool)param;
                    customIntent.SetParam(ParamKey_IsSelectedMode, false);
                }
                if (customIntent.TryGetParam(ParamKey_SelectedBlueprintId, out param))
                {
                    m_seletedBlueprintId = (int)param;
                    customIntent.SetParam(ParamKey_SelectedBlueprintId, 0);
                }

                // These resets run only when the current intent is a UIIntentCustom.
                m_isBind = false;
                m_isFreezing = false;
            }
        }

        /// <summary>
        /// Icons are reloaded only when the listed set can change, that is on a type switch or on
        /// init or resume. Other passes reuse m_dynamicResCacheDict.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            if (m_currPipeLineCtx.IsNeedUpdate((uint)PipeLineMaskType.ToggleSwitch) ||
                m_currPipeLineCtx.IsNeedUpdate((uint)PipeLineMaskType.InitOrResume))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gathers icon paths from each cached item's config of the kind the current mode expects.
        /// Items whose config is not of that kind, or whose path is empty, are skipped. Common item
        /// icon resources are added even when the cache is empty.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var prefabResPathList = new List<string>();
            if (m_productionItemCache != null && m_productionItemCache.Count > 0)
            {
                switch (m_currMode)
                {
                    case UIMode_SelfProduce:
                        {
                            foreach (var item in m_productionItemCache)
                            {
                                var produceBlueprintCfg = item.GetConfigInfo<ConfigDataProduceBlueprintInfo>();
                                if (produceBlueprintCfg != null)
                                {
                                    string itemResFullPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(item.GetItemType(), produceBlueprintCfg);
                                    if (!string.IsNullOrEmpty(itemResFullPath))
                                    {
                                        prefabResPathList.Add(itemResFullPath);
                                    }
                                }
                            }
                            break;
                        }
                    case UIMode_GuildProduce:
                        {
                            foreach (var item in m_productionItemCache)
                            {
                                var produceBlueprintCfg = item.GetConfigInfo<ConfigDataGuildProduceTempleteInfo>();
                                if (produceBlueprintCfg != null)
                                {
                                    string itemResFullPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(item.GetItemType(), produceBlueprintCfg);
                                    if (!string.IsNullOrEmpty(itemResFullPath))
                                    {
                                        prefabResPathList.Add(itemResFullPath);
                                    }
                                }
                            }
                            break;
                        }
                    default:
                        break;
                }
            }
            StoreItemUIHelper.CollectCommonItemIconCommonResPath(prefabResPathList);
            return prefabResPathList;
        }

        /// <summary>
        /// Init or resume builds the toggles with per-category item counts. Selected mode opens the
        /// preselected item's panel and selects its category and type toggles. A type switch
        /// refreshes the type toggle states. Every pass then refreshes the list and its highlight
        /// and plays the show effects in parallel.
        /// </summary>
        protected override void UpdateView()
        {
            if (m_currPipeLineCtx.IsNeedUpdate((uint)PipeLineMaskType.InitOrResume))
            {
                var blueprintCategoryDic = GetCategory2BlueprintCountDic(m_currMode);
                // The controller receives the mode, tables, counts and loaded icons, plus the two
                // toggle callbacks that send user input back to this task.
                m_mainCtrl.CreateAllToggles(m_currMode, blueprintCategoryDic, m_blueprintCategoryList, m_blueprintCategoryToTypeInfoDict, m_dynamicResCacheDict, OnCategoryToggleSelected, OnItemTypeToggleSelected);
            }

            if (m_isSelectedMode)
            {
                ItemInfo itemInfo = new ItemInfo();
                itemInfo.m_configId = m_seletedBlueprintId;
                // The item kind follows the mode: a produce blueprint in self mode, a guild
                // template otherwise.
                itemInfo.m_type = m_currMode == UIMode_SelfProduce ? StoreItemType.StoreItemType_ProduceBlueprint : StoreItemType.StoreItemType_GuildProduceTemplete;
                itemInfo.m_isBind = m_isBind;
                itemInfo.m_isFreezing = m_isFreezing;
                // If the panel already shows this same item, ShowItemSimpleInfoPanel closes it
                // instead of reopening it.
                ShowItemSimpleInfoPanel(itemInfo, m_mainCtrl.m_simpleInfoDummy.transform.position);

            }

            if (m_isSelectedMode || m_currPipeLineCtx.IsNeedUpdate((uint)PipeLineMaskType.InitOrResume))
            {
                // Runs in selected mode and on every rebuild, so freshly built toggles open on the
                // current category with the current type selected.
                OpenCategoryToggleNode(m_selectedCategory);
                m_mainCtrl.SetProduceTypeToggleSelectState(m_selectedCategory, m_selectedType, true);
            }

            if (m_currPipeLineCtx.IsNeedUpdate((uint)PipeLineMaskType.ToggleSwitch))
            {
                m_mainCtrl.UpdateProduceTypeToggleSelectState(m_selectedType);
            }

            // The second argument is true only in self mode. The same loaded icon cache is passed
            // so list cells can use the icons loaded earlier.
            m_mainCtrl.UpdateItemStoreInfo(m_productionItemCache, m_currMode == UIMode_SelfProduce, m_dynamicResCacheDict);

            // Highlights the selected entry with the bind and freezing state kept in the fields.
            if (m_seletedBlueprintId != 0)
            {
                m_mainCtrl.UpdateItemListSelect(m_seletedBlueprintId, m_isBind, m_isFreezing);
            }

            var processList = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);

            // Captured now, so the completion callback acts on this pass's value even though it
            // runs after the effects finish.
            bool isInitOrResume = m_currPipeLineCtx.IsNeedUpdate((uint)PipeLineMaskType.InitOrResume);
            if (isInitOrResume)
            {
                // The background Show effect plays only on init or resume. Toggle switches play
                // only the list effect.
                processList.AddChild(GetBgPanelShowProcess(m_isImmediate));
            }

            //列表滚动区域
            var uiStateEffectItemStoreListShow = m_mainCtrl.m_itemStoreListCtrl.CreateUIShowOrHideProcess(true);
            processList.AddChild(uiStateEffectItemStoreListShow);

            // After the effects, the first open in self mode may advance the guide and fires the
            // store-entry guide trigger point.
            PlayUIProcess(processList, true, (currProcess, isCompleted) =>
            {
                //自己生产升级界面的首次打开
                if (isInitOrResume && m_currMode == UIMode_SelfProduce)
                {
                    // The guide advances here only from Start, to ChooseCategory. Later steps
                    // advance from the category toggle handler and from item clicks.
                    if (m_currGuideState == GuideState.Start)
                    {
                        ShowNotForceUserGuide();
                    }

                    UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterProduceBlueprintItemStore);
                }
            }, false);
        }

        /// <summary>
        /// When this task started the background during its init pipeline, the background's
        /// redirected pipeline is finished here once all resources are loaded. Then this layer is
        /// brought to the top, followed by the info panel, so the info panel ends up topmost.
        /// </summary>
        protected override void PostOnLoadAllResCompleted()
        {
            if (m_isStartBgTask && m_currPipeLineCtx.m_isInitPipeLine && m_isStartBgTask)
            {
                m_produceThreeDBGUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
                // Cleared so the background's pipeline is finished only once.
                m_isStartBgTask = false;
            }

            //把自己移动到顶层
            if (this.MainLayer != null && MainLayer.State == SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
            }
            //把选择界面移动到顶层
            if (m_itemSimpleInfoUITask != null)
            {
                m_itemSimpleInfoUITask.BringToTop();
            }

            base.PostOnLoadAllResCompleted();
        }


        /// <summary>
        /// Ignored while input is disabled or during ClearContext. It switches the category node
        /// while keeping the current type marked, then blocks input for 10 ticks, so taps within
        /// that window are dropped. At the end of those ticks the guide advances if it is waiting
        /// at ChooseCategory.
        /// </summary>
        protected void OnCategoryToggleSelected(ProduceItemStoreCategoryToggleUIController ctrl)
        {
            if (!IsUIInputEnable || !m_isTriggerToggleEvent)
                return;

            Debug.Log("ProduceItemStoreUITask::OnCategoryToggleSelected::Trigger");

            ctrl.SwitchToggleState(m_selectedType);
            EnableUIInput(false);
            ExecAfterTicks(() =>
              {
                  if (m_currGuideState == GuideState.ChooseCategory)
                  {
                      ShowNotForceUserGuide();
                  }
                  EnableUIInput(true);
              }, 10);
        }

        /// <summary>
        /// Selecting the type that is already shown does nothing. Any other type starts a new pass.
        /// </summary>
        protected void OnItemTypeToggleSelected(int type)
        {
            if (!IsUIInputEnable || !m_isTriggerToggleEvent)
                return;

            Debug.Log("ProduceItemStoreUITask::OnItemTypeToggleSelected::Trigger");

            if (m_selectedType == type)
                return;

            OnItemTypeToggleSelectedImp(type);
        }

        /// <summary>
        /// Starts a pass with ToggleSwitch set, leaves selected mode, and derives the category from
        /// m_blueprintTypeToCategoryDict. The type must be a key there, or the lookup throws. If a
        /// pass is still marked as running, nothing changes and onEnd receives false.
        /// </summary>
        private void OnItemTypeToggleSelectedImp(int type, Action<bool> onEnd = null)
        {
            if (!m_currPipeLineCtx.IsNeedUpdate((uint)PipeLineMaskType.UpdatePipeLineing))
            {
                m_isSelectedMode = false;//激活切换类型Toggle时，表示跳出选择制定类型模式
                m_selectedType = type;
                m_selectedCategory = m_blueprintTypeToCategoryDict[m_selectedType];
                m_currPipeLineCtx.AddUpdateMask((uint)PipeLineMaskType.ToggleSwitch);
                m_currPipeLineCtx.AddUpdateMask((uint)PipeLineMaskType.UpdatePipeLineing);
                StartUpdatePipeLine(null, onPipelineEnd: onEnd);
            }
            else
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
            }
        }

        /// <summary>
        /// During the guide's ChooseType step, clicking while a different category or type is shown
        /// ends the guide. The click then records the id, opens or toggles off the panel, and
        /// highlights the entry using the clicked item's own bind and freezing flags. m_isBind and
        /// m_isFreezing change only when choose is pressed.
        /// </summary>
        protected void OnItemClick(ILBStoreItemClient item)
        {
            if (!IsUIInputEnable)
                return;

            Debug.Log("ProduceItemStoreUITask::OnItemClick");

            if (m_currGuideState == GuideState.ChooseType)
            {
                if (m_selectedCategory != (int)m_userGuideSelectCategory || m_selectedType != (int)m_userGuideSelectType)
                {
                    ResetGuideState();
                }
            }

            // The config id is derived from the item's kind and config, so the same handler works
            // for blueprints and guild templates.
            int itemConfigId = ClientStoreItemBaseHelper.GetItemConfigId(item.GetItemType(), item.GetConfigInfo<object>());
            m_seletedBlueprintId = itemConfigId;
            ItemInfo itemInfo = new ItemInfo();
            itemInfo.m_configId = itemConfigId;
            itemInfo.m_type = m_currMode == UIMode_SelfProduce ? StoreItemType.StoreItemType_ProduceBlueprint : StoreItemType.StoreItemType_GuildProduceTemplete;
            itemInfo.m_isBind = item.IsBind();
            itemInfo.m_isFreezing = item.IsFreezing();
            ShowItemSimpleInfoPanel(itemInfo, m_mainCtrl.m_simpleInfoDummy.transform.position);

            m_mainCtrl.UpdateItemListSelect(itemConfigId, itemInfo.m_isBind, itemInfo.m_isFreezing);

        }



        /// <summary>
        /// A plain close passes isChoose false, so the previous screen gets m_orignalBlueprintId
        /// back.
        /// </summary>
        protected void OnCloseButtonClick()
        {
            Debug.Log("ProduceItemStoreUITask::OnCloseButtonClick");

            if (!IsUIInputEnable)
                return;

            OnCloseButtonClickImp(false);
        }

        /// <summary>
        /// Plays the Close effect, and optionally the panel close, in parallel. Afterwards it
        /// pauses this task and returns the result according to the mode. isChoose picks the id.
        /// For example, with original 3 and selection 8, choosing returns 8 and closing returns 3.
        /// </summary>
        private void OnCloseButtonClickImp(bool isChoose = true, bool isCloseItemSimpleInfo = true, Action<bool> onEnd = null)
        {
            var uiPlayingEffectInfo = new UIPlayingEffectInfo(m_mainCtrl.m_commonUIStateCtrl, "Close", false, true);
            var processList = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, uiPlayingEffectInfo);

            if (isCloseItemSimpleInfo)
            {
                processList.AddChild(GetItemSimpleInfoCloseProcess());
            }

            PlayUIProcess(processList, true, (currProcess, isCompleted) =>
            {
                // The id and flags are copied before Pause, because OnPause runs ClearContext,
                // which zeroes m_seletedBlueprintId, m_isBind and m_isFreezing.
                int retBlueprintId = isChoose ? m_seletedBlueprintId : m_orignalBlueprintId;
                bool isBind = m_isBind;
                bool isFreezing = m_isFreezing;
                Pause();
                // Only a returnable intent knows where to go back. With any other intent the task
                // just stays paused.
                var returnableIntent = m_currIntent as UIIntentReturnable;
                if (returnableIntent != null)
                {
                    switch (m_currMode)
                    {
                        case UIMode_GuildProduce:
                            Return2GuildProduceUITask(returnableIntent, retBlueprintId, isChoose, onEnd);
                            break;
                        case UIMode_SelfProduce:
                            Return2SelfProduceUITask(returnableIntent, retBlueprintId, isBind, isFreezing, onEnd);
                            break;
                        default:
                            break;
                    }
                }
            }, false);
        }

        /// <summary>
        /// Subscribes to the guild-leave notification, if the player context is present.
        /// </summary>
        private void RegisterNetWorkEvent()
        {
            if (PlayerCtx != null)
            {
                PlayerCtx.EventGuildLeaveNtf += OnGuildLeaveNtf;
            }
        }

        /// <summary>
        /// Unsubscribes the same handler, if the player context is present.
        /// </summary>
        private void UnRegisterNetWorkEvent()
        {
            if (PlayerCtx != null)
            {
                PlayerCtx.EventGuildLeaveNtf -= OnGuildLeaveNtf;
            }
        }

        /// <summary>
        /// Acts only in guild mode. It plays the close effects, pauses this task and the running
        /// background task, shows the guild-leave tip and resets the space station UI. No id is
        /// handed back.
        /// </summary>
        private void OnGuildLeaveNtf()
        {
            if (m_currMode == UIMode_GuildProduce)
            {
                var uiPlayingEffectInfo = new UIPlayingEffectInfo(m_mainCtrl.m_commonUIStateCtrl, "Close", false, true);
                var processList = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, uiPlayingEffectInfo);

                processList.AddChild(GetItemSimpleInfoCloseProcess());
                PlayUIProcess(processList, true, (currProcess, isCompleted) =>
                {
                    Pause();

                    UITaskBase uiTask = UIManager.Instance.FindUITaskWithName(ProduceThreeDBGUITask.TaskName);
                    if (uiTask != null && uiTask.State == Task.TaskState.Running)
                    {
                        uiTask.Pause();
                    }

                    TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildLeave));
                    SpaceStationUITask.ResetSpaceStationUIToNormalState(null);

                }, false);
            }
        }

        /// <summary>
        /// Wraps closing the info panel as a parallel process. The process ends when the window
        /// reports that it is closed, or at once if no panel is open.
        /// </summary>
        protected CustomUIProcess GetItemSimpleInfoCloseProcess()
        {
            var executor = new CustomUIProcess.UIProcessExecutor((onEnd) =>
            {
                CloseItemSimpleInfoUIPanel(() =>
                {
                    if (onEnd != null)
                    {
                        onEnd(true);
                    }
                });
            });

            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, executor);
        }

        /// <summary>
        /// Plays the Show state on the common state controller. isImmediate skips the transition.
        /// </summary>
        protected CommonUIStateEffectProcess GetBgPanelShowProcess(bool isImmediate = false)
        {
            var uiPlayingEffectInfo = new UIPlayingEffectInfo(m_mainCtrl.m_commonUIStateCtrl, "Show", isImmediate, true);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, uiPlayingEffectInfo);
        }

        /// <summary>
        /// If the previous task is ProduceUITask, the result is written into its intent and the
        /// task returns to it. A non-custom intent is replaced by a UIIntentCustom with the same
        /// task and mode. Otherwise ProduceUITask is started fresh in auto-set mode on top of the
        /// previous intent. If that start fails, this task resumes and onEnd receives false.
        /// </summary>
        protected void Return2SelfProduceUITask(UIIntentReturnable intent, int blueprintId, bool isBind, bool isFreezing, Action<bool> onEnd)
        {
            //返回蓝图选择界面
            if (intent.PrevTaskIntent.TargetTaskName == ProduceUITask.TaskName)
            {
                var uiOneTimeIntent = intent.PrevTaskIntent as UIIntentCustom;
                if (uiOneTimeIntent != null)
                {
                    uiOneTimeIntent.SetParam(ProduceUITask.ParamKey_BlueprintId, blueprintId);
                    uiOneTimeIntent.SetParam(ProduceUITask.ParamKey_ResetSelectProduceLine, false);
                    uiOneTimeIntent.SetParam(ProduceUITask.ParamKey_SelectBluePrintBindState, isBind);
                    uiOneTimeIntent.SetParam(ProduceUITask.ParamKey_SelectBluePrintFreezingState, isFreezing);
                    // An assist captain is suggested only when the selection differs from the
                    // original. The suggestion is the captain with the highest effect for the new
                    // blueprint.
                    if (blueprintId != m_orignalBlueprintId)
                    {
                        //条件满足时，把Buff最高的机师设置为辅助机师
                        uiOneTimeIntent.SetParam(ProduceUITask.ParamKey_AssistCaptainInsId, TechUpgradeChooseCaptainUITask.GetMaxEffectCaptainForProduce(blueprintId));
                    }
                }
                else
                {
                    uiOneTimeIntent = new UIIntentCustom(intent.PrevTaskIntent.TargetTaskName, intent.PrevTaskIntent.TargetMode);
                    uiOneTimeIntent.SetParam(ProduceUITask.ParamKey_BlueprintId, blueprintId);
                    uiOneTimeIntent.SetParam(ProduceUITask.ParamKey_ResetSelectProduceLine, false);
                    uiOneTimeIntent.SetParam(ProduceUITask.ParamKey_SelectBluePrintBindState, isBind);
                    if (blueprintId != m_orignalBlueprintId)
                    {
                        uiOneTimeIntent.SetParam(ProduceUITask.ParamKey_AssistCaptainInsId, TechUpgradeChooseCaptainUITask.GetMaxEffectCaptainForProduce(blueprintId));
                    }
                    // The new intent replaces PrevTaskIntent, so the return below carries the new
                    // params.
                    intent.PrevTaskIntent = uiOneTimeIntent;
                }

                UIManager.Instance.ReturnUITask(intent.PrevTaskIntent, onEnd);
            }
            else
            {
                // A null mode is passed for ProduceUITask, so the manager picks its default.
                UIIntentReturnable uiNewIntent = new UIIntentReturnable(intent.PrevTaskIntent, ProduceUITask.TaskName, null);
                uiNewIntent.SetParam(ProduceUITask.ParamKey_BlueprintId, blueprintId);
                uiNewIntent.SetParam(ProduceUITask.ParamKey_IsAutoSetBlueprintMode, true);
                uiNewIntent.SetParam(ProduceUITask.ParamKey_SelectBluePrintBindState, isBind);
                var uiTask = UIManager.Instance.StartUITask(uiNewIntent, true, onPipeLinePushing: onEnd);
                if (uiTask == null)
                {
                    Debug.LogError("ProdcueItemStoreUITask::Start ProduceUITask Fail");
                    Resume(null, null);
                    if (onEnd != null)
                    {
                        onEnd.Invoke(false);
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same return path for GuildProduceUITask, passing the template id. When the
        /// previous task is something else, a choice starts GuildProduceUITask in auto-set template
        /// mode. A plain close pauses the background task and returns to the previous intent.
        /// </summary>
        protected void Return2GuildProduceUITask(UIIntentReturnable intent, int templeteId, bool isChoose, Action<bool> onEnd)
        {
            //返回蓝图选择界面
            if (intent.PrevTaskIntent.TargetTaskName == GuildProduceUITask.TaskName)
            {
                var uiOneTimeIntent = intent.PrevTaskIntent as UIIntentCustom;
                if (uiOneTimeIntent != null)
                {
                    uiOneTimeIntent.SetParam(GuildProduceUITask.ParamKey_TempleteId, templeteId);
                    uiOneTimeIntent.SetParam(GuildProduceUITask.ParamKey_ResetSelectProduceLine, false);
                }
                else
                {
                    uiOneTimeIntent = new UIIntentCustom(intent.PrevTaskIntent.TargetTaskName, intent.PrevTaskIntent.TargetMode);
                    uiOneTimeIntent.SetParam(GuildProduceUITask.ParamKey_TempleteId, templeteId);
                    uiOneTimeIntent.SetParam(GuildProduceUITask.ParamKey_ResetSelectProduceLine, false);
                    intent.PrevTaskIntent = uiOneTimeIntent;
                }

                UIManager.Instance.ReturnUITask(intent.PrevTaskIntent, onEnd);
            }
            else if (isChoose)
            {
                UIIntentReturnable uiNewIntent = new UIIntentReturnable(intent.PrevTaskIntent, GuildProduceUITask.TaskName, null);
                uiNewIntent.SetParam(GuildProduceUITask.ParamKey_TempleteId, templeteId);
                uiNewIntent.SetParam(GuildProduceUITask.ParamKey_IsAutoSetProduceTempleteMode, true);
                UIManager.Instance.StartUITask(uiNewIntent, true, onPipeLinePushing: onEnd);
            }
            else
            {
                m_produceThreeDBGUITask.Pause();
                UIManager.Instance.ReturnUITask(intent.PrevTaskIntent, onEnd);
            }
        }

        /// <summary>
        /// Pushes the main layer back onto the scene stack only if it is not already there, so
        /// resuming never stacks it twice.
        /// </summary>
        protected void InitLayerStateOnResume()
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.MainLayer);
            }
        }

        /// <summary>
        /// Groups each valid blueprint type config under its category. A type is recorded under its
        /// category only when the store holds at least one blueprint of it. For example, if types 4
        /// and 5 are in category 1 and only type-5 blueprints are owned, the result is category
        /// list [1], dictionary {1:[5]} and type map {4:1, 5:1}.
        /// </summary>
        protected void InitDataCacheForSelfProduce()
        {
            m_blueprintCategoryList.Clear();
            m_blueprintCategoryToTypeInfoDict.Clear();
            m_blueprintTypeToCategoryDict.Clear();

            var blueprintTypeDic = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataBlueprintTypeInfo();

            if (blueprintTypeDic != null)
            {
                foreach (var kv in blueprintTypeDic)
                {
                    ConfigDataBlueprintTypeInfo blueprintTypeInfo = kv.Value;
                    if (blueprintTypeInfo.Category == BlueprintCategory.BlueprintCategory_Invalid)
                    {
                        continue;
                    }
                    int category = (int)blueprintTypeInfo.Category;
                    // The existence check keeps one entry per category in first-seen order, and
                    // creates that category's type list at the same time.
                    if (!m_blueprintCategoryList.Exists((e) => e == category))
                    {
                        //记录Category类型列表
                        m_blueprintCategoryList.Add(category);
                        m_blueprintCategoryToTypeInfoDict.Add(category, new List<int>());
                    }
                    // The indexer is used rather than Add, so a repeated type id overwrites its
                    // entry instead of throwing.
                    m_blueprintTypeToCategoryDict[blueprintTypeInfo.ID] = category;

                    var cacheItemTypeList = m_blueprintCategoryToTypeInfoDict[category];
                    //过滤出当前的蓝图种类中的物品列表
                    var filterFunList = new List<Func<ILBStoreItemClient, bool>>() { (item) =>
                         {
                             //目前的物品类型就只有蓝图数据
                             if(item.GetItemType() == StoreItemType.StoreItemType_ProduceBlueprint)
                             {
                                 var produceBlueprintInfo = item.GetConfigInfo< ConfigDataProduceBlueprintInfo>();
                                 if (produceBlueprintInfo != null && (int)produceBlueprintInfo.BlueprintType == blueprintTypeInfo.ID)
                                 {
                                     return true;
                                 }
                             }
                             return false;
                         }};
                    // The store is queried once per type config entry, each time with a predicate
                    // bound to that type's id.
                    var list = m_lbItemStore.GetFilteredItemList(filterFunList);
                    if (list != null && list.Count > 0)
                    {
                        cacheItemTypeList.Add(blueprintTypeInfo.ID);
                    }
                }
            }
        }

        /// <summary>
        /// Lists every valid template type under its category without checking ownership. It then
        /// defaults the selection to the first category's first type in config iteration order. If
        /// every type is invalid, the previous selection is left unchanged.
        /// </summary>
        protected void InitDataCacheForGuildProduce()
        {
            //初始化种类
            m_blueprintCategoryList.Clear();
            m_blueprintCategoryToTypeInfoDict.Clear();
            m_blueprintTypeToCategoryDict.Clear();
            var templateTypeDic = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataGuildProduceTypeInfo();
            if (templateTypeDic != null)
            {
                foreach (var kv in templateTypeDic)
                {
                    ConfigDataGuildProduceTypeInfo templateTypeInfo = kv.Value;
                    // The category stored in config is compared as an int against the invalid enum
                    // value.
                    if (templateTypeInfo.Category == (int)GuildProduceCategory.GuildProduceCategory_Invalid)
                    {
                        continue;
                    }
                    int category = (int)templateTypeInfo.Category;
                    if (!m_blueprintCategoryList.Exists((e) => e == category))
                    {
                        //记录Category类型列表
                        m_blueprintCategoryList.Add(category);
                        m_blueprintCategoryToTypeInfoDict.Add(category, new List<int>());
                    }
                    m_blueprintTypeToCategoryDict[templateTypeInfo.ID] = category;

                    var cacheItemTypeList = m_blueprintCategoryToTypeInfoDict[category];
                    cacheItemTypeList.Add(templateTypeInfo.ID);
                }

                //默认选中的种类
                if (m_blueprintCategoryList.Count > 0)
                {
                    m_selectedCategory = m_blueprintCategoryList[0];
                    var typeInfoIdList = m_blueprintCategoryToTypeInfoDict[m_selectedCategory];
                    if (typeInfoIdList != null && typeInfoIdList.Count > 0)
                    {
                        m_selectedType = typeInfoIdList[0];
                    }
                }
            }
        }

        /// <summary>
        /// In self mode it sums item counts of all owned blueprints per category. For example,
        /// stacks of 3 and 2 in category 1 and a stack of 4 in category 2 give {1:5, 2:4}. Every
        /// owned blueprint's type must exist in the type config. Guild mode returns an empty map.
        /// </summary>
        protected Dictionary<int, int> GetCategory2BlueprintCountDic(string mode)
        {
            Dictionary<int, int> category2countDic = new Dictionary<int, int>();
            switch (mode)
            {
                case UIMode_SelfProduce:
                    {
                        List<Func<ILBStoreItemClient, bool>> filterFunList = new List<Func<ILBStoreItemClient, bool>>();
                        filterFunList.Add((ILBStoreItemClient item) =>
                        {
                            if (item.GetItemType() == StoreItemType.StoreItemType_ProduceBlueprint)
                            {
                                return true;
                            }
                            return false;
                        });
                        var list = m_lbItemStore.GetFilteredItemList(filterFunList);
                        foreach (var item in list)
                        {
                            var produceBlueprintCfg = item.GetConfigInfo<ConfigDataProduceBlueprintInfo>();
                            var blueprintTypeInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBlueprintTypeInfo((int)produceBlueprintCfg.BlueprintType);
                            int category = (int)blueprintTypeInfo.Category;
                            int count = item.GetItemCount();
                            // The first stack seen for a category sets its count, and later stacks
                            // add to it.
                            category2countDic[category] = category2countDic.ContainsKey(category) ? category2countDic[category] + count : count;
                        }
                        break;
                    }
                case UIMode_GuildProduce:
                default:
                    break;
            }
            return category2countDic;
        }

        /// <summary>
        /// Called from InitAllUIControllers once the controller exists. It routes list clicks and
        /// the close button to this task.
        /// </summary>
        protected void RegisterUIEvent()
        {
            m_mainCtrl.EventOnItemClick += OnItemClick;
            m_mainCtrl.EventOnCloseButtonClick += OnCloseButtonClick;
        }

        #region  HelperMethod
        /// <summary>
        /// A null item is ignored. If the open panel already shows the same kind and id, this call
        /// closes it, so a second click on an item hides its panel.
        /// </summary>
        private void ShowItemSimpleInfoPanel(ItemInfo itemInfo, Vector3 pos)
        {
            if (itemInfo == null)
            {
                return;
            }
            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(itemInfo.m_type, itemInfo.m_configId))
            {
                CloseItemSimpleInfoUIPanel(null);
            }
            else
            {
                ShowItemSimpleInfoImp(itemInfo, pos);
            }
        }

        /// <summary>
        /// Writes the shown item back into the intent as a preselection, so a later resume reads it
        /// and reopens the panel. It then starts the info task, using the guide variant during
        /// ChooseType, and clears the panel's earlier listeners before attaching this task's three
        /// handlers.
        /// </summary>
        private void ShowItemSimpleInfoImp(ItemInfo itemInfo, Vector3 pos, Action<bool> onEnd = null)
        {
            var uiIntent = m_currIntent as UIIntentCustom;
            if (uiIntent != null)
            {
                uiIntent.SetParam(ParamKey_IsSelectedMode, true);
                uiIntent.SetParam(ParamKey_SelectedBlueprintId, itemInfo.m_configId);
                uiIntent.SetParam(ParamKey_BindState, itemInfo.m_isBind);
                uiIntent.SetParam(ParamKey_FreezingState, itemInfo.m_isFreezing);
            }


            FakeLBStoreItem tempItem = new FakeLBStoreItem(itemInfo);
            // Operation name passed to the info panel. It is the same for both the guide and
            // normal start.
            string operationName = "PreviewAndChoose";
            if (m_currGuideState == GuideState.ChooseType)
            {
                m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoForNotForceGuide(tempItem, m_currIntent, true, pos, operationName, ItemSimpleInfoUITask.PositionType.UseInput, false, onEnd, CreateProduceBGUIBackgroupManager());
            }
            else
            {
                m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(tempItem, m_currIntent, true, pos, operationName, ItemSimpleInfoUITask.PositionType.UseInput, false, onEnd, CreateProduceBGUIBackgroupManager());
            }

            if (m_itemSimpleInfoUITask != null)
            {
                m_itemSimpleInfoUITask.UnregisterAllEvent();
                m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
                m_itemSimpleInfoUITask.EventOnChooseButtonClick += OnItemSimpleInfoUITaskChooseButtonClick;
                m_itemSimpleInfoUITask.EventOnPause += OnItemSimpleInfoUIPause;
            }
        }

        /// <summary>
        /// Asks the panel to close and drops the reference at once. If no panel is open, onEnd runs
        /// immediately, so callers waiting on it always continue.
        /// </summary>
        private void CloseItemSimpleInfoUIPanel(Action onEnd)
        {
            if (m_itemSimpleInfoUITask != null)
            {
                m_itemSimpleInfoUITask.CloseItemSimpleInfoWindow(onEnd);
                m_itemSimpleInfoUITask = null;
            }
            else
            {
                if (onEnd != null)
                {
                    onEnd();
                }
            }
        }

        /// <summary>
        /// When the panel opens another screen, this task pauses too. OnPause then clears its
        /// state.
        /// </summary>
        protected void OnItemSimpleInfoUITaskEnterAnotherUITask(String taskName)
        {
            Pause();
        }

        /// <summary>
        /// Ignored while input is disabled. Otherwise it runs the choose logic with no completion
        /// callback.
        /// </summary>
        protected void OnItemSimpleInfoUITaskChooseButtonClick(ILBStoreItemClient item)
        {
            Debug.Log("ProduceItemStoreUITask::OnItemSimpleInfoUITaskChooseButtonClick");

            if (!IsUIInputEnable)
                return;

            OnItemSimpleInfoUITaskChooseButtonClickImp(item);
        }

        /// <summary>
        /// Dispatches on the mode. An unknown mode does nothing.
        /// </summary>
        private void OnItemSimpleInfoUITaskChooseButtonClickImp(ILBStoreItemClient item, Action<bool> onEnd = null)
        {
            switch (m_currMode)
            {
                case UIMode_GuildProduce:
                    OnItemSimpleInfoChooseButtonClick4Guild(item, onEnd);
                    break;
                case UIMode_SelfProduce:
                    OnItemSimpleInfoChooseButtonClick4Self(item, onEnd);
                    break;
            }
        }

        /// <summary>
        /// The blueprint is usable only if every tech in DependTechList exists for the player at
        /// the required level or higher. An empty list passes. For example, a requirement of level
        /// 3 when the player has level 2 shows the TechNotSatisfied tip and reports false. When
        /// usable, it stores id, bind and freezing and closes with isChoose true, without adding
        /// the panel-close step.
        /// </summary>
        private void OnItemSimpleInfoChooseButtonClick4Self(ILBStoreItemClient item, Action<bool> onEnd)
        {
            var blueprint = item.GetConfigInfo<ConfigDataProduceBlueprintInfo>();
            bool isCanUse = true;
            foreach (var tech in blueprint.DependTechList)
            {
                var techObj = PlayerCtx.GetLBTech().GetTechById(tech.Id);
                if (techObj == null || techObj.GetLevel() < tech.Level)
                {
                    isCanUse = false;
                    break;
                }
            }

            if (isCanUse)
            {
                m_seletedBlueprintId = blueprint.ID;
                m_isBind = item.IsBind();
                m_isFreezing = item.IsFreezing();
                OnCloseButtonClickImp(isCloseItemSimpleInfo: false, onEnd: onEnd);
            }
            else
            {
                //不满足条件弹出提示框
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.Error_LBStoreItem_Produce_TechNotSatisfied);
                if (onEnd != null)
                {
                    onEnd(false);
                }
            }
        }

        /// <summary>
        /// The guild logic block checks the template's unlock condition. On failure, the tip shows
        /// the error code it reports. On success, the template id is stored, bind and freezing are
        /// forced off, and the screen closes with isChoose true.
        /// </summary>
        private void OnItemSimpleInfoChooseButtonClick4Guild(ILBStoreItemClient item, Action<bool> onEnd)
        {
            var templete = item.GetConfigInfo<ConfigDataGuildProduceTempleteInfo>();
            LogicBlockGuildClient lbClient = PlayerCtx.GetLBGuild();
            int errorCode = 0;
            if (!lbClient.CheckProduceTempleteUnlockCondition(templete, out errorCode))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                return;
            }

            m_seletedBlueprintId = templete.ID;
            m_isBind = false;
            m_isFreezing = false;
            OnCloseButtonClickImp(isCloseItemSimpleInfo: false, onEnd: onEnd);
        }

        /// <summary>
        /// Unsubscribes itself, drops the panel reference and clears the list highlight by passing
        /// id -1. The task argument is cast to ItemSimpleInfoUITask.
        /// </summary>
        protected void OnItemSimpleInfoUIPause(Task task)
        {
            (task as ItemSimpleInfoUITask).EventOnPause -= OnItemSimpleInfoUIPause;
            m_itemSimpleInfoUITask = null;
            m_mainCtrl.UpdateItemListSelect(-1, false, false);
        }

        /// <summary>
        /// Runs on pause. It hides the toggles and resets every selection field to zero or false,
        /// so the next resume takes its state only from the intent params.
        /// </summary>
        protected void ClearContext()
        {
            m_isTriggerToggleEvent = false;

            //关闭型号下拉菜单
            m_mainCtrl.m_categoryToggleTempObj.transform.parent.gameObject.SetActive(false);
            m_mainCtrl.ClearProduceCategoryToggleSelectedState();

            m_isTriggerToggleEvent = true;

            //清空缓存
            m_productionItemCache.Clear();

            m_seletedBlueprintId = 0;
            m_selectedCategory = 0;
            m_selectedType = 0;
            m_isBind = false;
            m_isFreezing = false;
            m_isSelectedMode = false;
        }


        /// <summary>
        /// Looks up an existing background task by name once and caches it. If none exists, it
        /// starts one in the incoming intent's mode, or the current mode when the intent is null,
        /// and marks its resources as pending until OnProduceBGUITaskAllResourceLoadComplete runs.
        /// An existing task that is not running is resumed, and its resources count as loaded.
        /// </summary>
        protected void StartBgUITask(UIIntent uitaskIntent)
        {
            // Defaults to loaded. Only a newly started background task turns it back to false
            // below.
            m_isProduceThreeDbguiTaskResourceLoadComplete = true;
            if (m_produceThreeDBGUITask == null)
            {
                m_produceThreeDBGUITask = UIManager.Instance.FindUITaskWithName(ProduceThreeDBGUITask.TaskName) as ProduceThreeDBGUITask;
            }
            if (m_produceThreeDBGUITask == null)
            {
                m_isStartBgTask = true;
                m_isProduceThreeDbguiTaskResourceLoadComplete = false;
                string mode = m_currMode;
                if (uitaskIntent != null)
                {
                    mode = uitaskIntent.TargetMode;
                }
                m_produceThreeDBGUITask = ProduceThreeDBGUITask.StartProduce3DBackgroundUITask(ProduceLineState.Normal, 0, mode == UIMode_GuildProduce, OnProduceBGUITaskAllResourceLoadComplete);
            }
            else if (m_produceThreeDBGUITask.State != Task.TaskState.Running)
            {
                m_produceThreeDBGUITask.Resume(null, null);
            }
        }

        /// <summary>
        /// The background may finish loading after this task's own resources. In that case this
        /// callback triggers the completion step that would otherwise not run.
        /// </summary>
        protected void OnProduceBGUITaskAllResourceLoadComplete()
        {
            m_isProduceThreeDbguiTaskResourceLoadComplete = true;
            if (IsLoadAllResCompleted() == true)
            {
                OnLoadAllResCompleted();
            }
        }
        /// <summary>
        /// Resources count as complete only when the base's resources and the background task's
        /// resources are both loaded.
        /// </summary>
        protected override bool IsLoadAllResCompleted()
        {
            return base.IsLoadAllResCompleted() && m_isProduceThreeDbguiTaskResourceLoadComplete;
        }

        /// <summary>
        /// Gives the info panel a background manager bound to the background task's intent.
        /// m_produceThreeDBGUITask must already be set by StartBgUITask.
        /// </summary>
        private ProduceBGUIBackgroupManager CreateProduceBGUIBackgroupManager()
        {
            ProduceBGUIBackgroupManager backGroupManager = new ProduceBGUIBackgroupManager();
            backGroupManager.SetManagerIntent(m_produceThreeDBGUITask.CurrIntent);
            return backGroupManager;
        }
        #endregion



        /// <summary>
        /// Read from the game manager on every access instead of being cached, and cast with as.
        /// </summary>
        protected ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }
        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        /// <summary>
        /// Opens self mode with the repeatable guide on, naming the item whose category and type
        /// the guide should point at. UpdateDataCache_NotForceUserGuide reads these params on an
        /// init or resume pipeline.
        /// </summary>
        public static ProduceItemStoreUITask StartProduceStoreUITaskForNotForceGuide(UIIntent returnToIntent, StoreItemType type, int configID)
        {
            var uiIntent = new UIIntentReturnable(returnToIntent, ProduceItemStoreUITask.TaskName, ProduceItemStoreUITask.UIMode_SelfProduce);
            uiIntent.SetParam(ParamKey_IsInRepeatbleUserGuide, true);
            uiIntent.SetParam(ParamKey_GuideItemType, type);
            uiIntent.SetParam(ParamKey_GuideItemConfig, configID);
            var uiTask = UIManager.Instance.StartUITask(uiIntent, true) as ProduceItemStoreUITask;

            return uiTask;
        }


        #region UserGuideFunc

        /// <summary>
        /// Guide intent keys and state. The target category and type come from the guided item, and
        /// the bind and freezing copies are filled by ClickItemIcon for the later choose.
        /// </summary>
        private const string ParamKey_IsInRepeatbleUserGuide = "IsInRepeatbleUserGuide";
        private bool m_isInRepeatableUserGuide;
        private const string ParamKey_GuideItemType = "ItemType";
        private const string ParamKey_GuideItemConfig = "ItemConfig";
        private BlueprintCategory m_userGuideSelectCategory;
        private BlueprintType m_userGuideSelectType;
        private GuideState m_currGuideState;
        private bool m_userGuideItemIsBind;
        private bool m_userGuideItemIsFreezing;

        /// <summary>
        /// None stays None. Reaching past ChooseType resets the guide targets as well as returning
        /// None.
        /// </summary>
        private GuideState GetNextGuideState()
        {
            switch (m_currGuideState)
            {
                case GuideState.Start:
                    return GuideState.ChooseCategory;
                case GuideState.ChooseCategory:
                    return GuideState.ChooseType;
                case GuideState.ChooseType:
                    ResetGuideState();
                    return GuideState.None;
            }
            return GuideState.None;
        }

        /// <summary>
        /// Runs only on an init or resume pipeline. A true guide flag in the intent starts the
        /// guide at Start and derives the target category and type from the guided item's kind and
        /// id. Otherwise the guide is reset.
        /// </summary>
        private void UpdateDataCache_NotForceUserGuide()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                var intent = m_currIntent as UIIntentCustom;
                if (intent != null)
                {
                    m_isInRepeatableUserGuide = intent.GetStructParam<bool>(ParamKey_IsInRepeatbleUserGuide);

                    if (m_isInRepeatableUserGuide)
                    {
                        m_currGuideState = GuideState.Start;
                        var type = intent.GetStructParam<StoreItemType>(ParamKey_GuideItemType);
                        int configId = intent.GetStructParam<int>(ParamKey_GuideItemConfig);
                        m_userGuideSelectCategory = ClientStoreItemBaseHelper.GetBlueprintCategoryFormItemTypeInfo(type, configId);
                        m_userGuideSelectType = ClientStoreItemBaseHelper.GetBlueprintTypeFromItemTypeInfo(type, configId);
                    }
                    else
                    {
                        ResetGuideState();
                    }
                }
            }
        }

        /// <summary>
        /// A running forced guide cancels this one. Otherwise the guide advances one step. At
        /// ChooseCategory it highlights the target category toggle, and a false result from that
        /// highlight ends the guide. At ChooseType it scrolls to and highlights the target type,
        /// but only if that type is listed under its category. In self mode only owned types are
        /// listed, so an unowned type ends the guide.
        /// </summary>
        private void ShowNotForceUserGuide()
        {
            if (UserGuideUITask.IsInUserGuide())
            {
                ResetGuideState();
                return;
            }

            //按照流程加序显示
            m_currGuideState = GetNextGuideState();

            switch (m_currGuideState)
            {
                case GuideState.ChooseCategory:
                    RectTransform btnTransform = GetCategoryToggleRect((int)m_userGuideSelectCategory);
                    RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(MainLayer.LayerCamera, btnTransform, OnClickReturn4NotForceUserGuide);
                    break;
                case GuideState.ChooseType:
                    //检查循环引导此时是否还能继续
                    bool idChoose = false;
                    List<int> subTypeInfoIdList;
                    if (m_blueprintCategoryToTypeInfoDict.TryGetValue((int)m_userGuideSelectCategory, out subTypeInfoIdList))
                    {
                        foreach (var typeInfoId in subTypeInfoIdList)
                        {
                            if (typeInfoId == (int)m_userGuideSelectType)
                            {
                                idChoose = true;
                            }
                        }
                    }

                    if (!idChoose)
                    {
                        ResetGuideState();
                    }
                    else
                    {
                        m_mainCtrl.SetMenuItemScrollToViewBottom(m_userGuideSelectCategory, m_userGuideSelectType);

                        RectTransform transform = GetTypeToggleRectById((int)m_userGuideSelectType);
                        RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(MainLayer.LayerCamera, transform);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A false result from the category highlight ends the guide. A true result leaves the
        /// state for the toggle handler to advance.
        /// </summary>
        private void OnClickReturn4NotForceUserGuide(bool result)
        {
            if (!result)
                ResetGuideState();
        }

        /// <summary>
        /// Clears the step and both targets to their invalid values, which stops every later guide
        /// check.
        /// </summary>
        private void ResetGuideState()
        {
            m_currGuideState = GuideState.None;
            m_userGuideSelectCategory = BlueprintCategory.BlueprintCategory_Invalid;
            m_userGuideSelectType = BlueprintType.BlueprintType_Invalid;
        }

        public Camera GetLayerCamera()//主要用于重复的用户新手引导所在的相机
        {
            return MainLayer.LayerCamera;
        }

        /// <summary>
        /// Returns the open state of the first toggle with this category, or false when none
        /// matches or the list is empty.
        /// </summary>
        public bool IsCategoryToggleOpen(int category)
        {
            if (m_mainCtrl.m_categoryToggleCtrlList != null && m_mainCtrl.m_categoryToggleCtrlList.Count > 0)
            {
                foreach (var toggleCtrl in m_mainCtrl.m_categoryToggleCtrlList)
                {
                    if (toggleCtrl.Category == category)
                    {
                        return toggleCtrl.IsToggleOpen();
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Switches the node only when it is closed, so repeated calls never collapse it. onEnd
        /// receives true on a match and false when no toggle has that category.
        /// </summary>
        public void OpenCategoryToggleNode(int category, Action<bool> onEnd = null)
        {
            if (m_mainCtrl.m_categoryToggleCtrlList != null && m_mainCtrl.m_categoryToggleCtrlList.Count > 0)
            {
                foreach (var toggleCtrl in m_mainCtrl.m_categoryToggleCtrlList)
                {
                    if (toggleCtrl.Category == category)
                    {
                        //需判断是否已经打开
                        if (toggleCtrl.IsToggleOpen() == false)
                        {
                            toggleCtrl.SwitchToggleState();
                        }
                        if (onEnd != null)
                        {
                            onEnd(true);
                            return;
                        }
                    }
                }
            }

            if (onEnd != null)
                onEnd(false);
        }

        /// <summary>
        /// Returns isOn of the first type toggle with this type in any category, or false when none
        /// exists.
        /// </summary>
        public bool IsTypeToggleSelected(int type)
        {
            if (m_mainCtrl.m_categoryToggleCtrlList != null && m_mainCtrl.m_categoryToggleCtrlList.Count > 0)
            {
                foreach (var toggleCtrl in m_mainCtrl.m_categoryToggleCtrlList)
                {
                    foreach (var typeToggleCtrl in toggleCtrl.m_itemTypeToggleList)
                    {
                        if (typeToggleCtrl.m_type == type)
                        {
                            return typeToggleCtrl.TypeToggle.isOn;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Guide entry for picking a type. It starts the switch through the same path as a user
        /// click, then turns the toggle on only if the context no longer reports UpdatePipeLineing
        /// afterwards.
        /// </summary>
        public void SelectedTypeToggle(int type, Action<bool> onEnd)
        {
            OnItemTypeToggleSelectedImp(type, onEnd);
            if (!m_currPipeLineCtx.IsNeedUpdate((uint)PipeLineMaskType.UpdatePipeLineing))
            {
                SetTypeToggleState(type);
            }
        }

        /// <summary>
        /// Turns on the first type toggle with this type and stops searching.
        /// </summary>
        private void SetTypeToggleState(int type)
        {
            if (m_mainCtrl.m_categoryToggleCtrlList != null && m_mainCtrl.m_categoryToggleCtrlList.Count > 0)
            {
                foreach (var toggleCtrl in m_mainCtrl.m_categoryToggleCtrlList)
                {
                    foreach (var typeToggleCtrl in toggleCtrl.m_itemTypeToggleList)
                    {
                        if (typeToggleCtrl.m_type == type)
                        {
                            typeToggleCtrl.TypeToggle.isOn = true;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks the scroll rect's objects alongside the controller's cached item list by the same
        /// index. It returns the first active object whose blueprint id matches, or null.
        /// </summary>
        public RectTransform GetProduceItemRectById(int blueprintId)
        {
            var itemCtrlObjList = m_mainCtrl.m_itemStoreListCtrl.ItemStoreListScrollRect.GetAllGameObjectListInContext();
            if (m_mainCtrl.m_itemStoreListCache != null && m_mainCtrl.m_itemStoreListCache.Count > 0)
            {
                //目前只有一个Item类型则不做其他操作
                for (int i = 0; i < itemCtrlObjList.Count; i++)
                {
                    var item = m_mainCtrl.m_itemStoreListCache[i];
                    if (item.GetItemType() == StoreItemType.StoreItemType_ProduceBlueprint)
                    {
                        if (item.GetConfigInfo<ConfigDataProduceBlueprintInfo>().ID == blueprintId)
                        {
                            if (itemCtrlObjList[i].activeInHierarchy == true)
                            {
                                return itemCtrlObjList[i].transform as RectTransform;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first type toggle's rect with this type, or null. The guide uses it as a
        /// highlight target.
        /// </summary>
        public RectTransform GetTypeToggleRectById(int type)
        {
            if (m_mainCtrl.m_categoryToggleCtrlList != null && m_mainCtrl.m_categoryToggleCtrlList.Count > 0)
            {
                foreach (var toggleCtrl in m_mainCtrl.m_categoryToggleCtrlList)
                {
                    foreach (var typeToggleCtrl in toggleCtrl.m_itemTypeToggleList)
                    {
                        if (typeToggleCtrl.m_type == type)
                        {
                            return typeToggleCtrl.transform as RectTransform;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the category toggle's rect for this category, or null when no toggle matches.
        /// </summary>
        public RectTransform GetCategoryToggleRect(int category)
        {
            if (m_mainCtrl.m_categoryToggleCtrlList != null && m_mainCtrl.m_categoryToggleCtrlList.Count > 0)
            {
                foreach (var toggleCtrl in m_mainCtrl.m_categoryToggleCtrlList)
                {
                    if (toggleCtrl.Category == category)
                    {
                        return toggleCtrl.CategoryToggle.transform as RectTransform;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// True when the store holds at least one produce blueprint with this config id.
        /// </summary>
        public bool ExistAppointItem(int id)
        {
            List<Func<ILBStoreItemClient, bool>> filterFunList = new List<Func<ILBStoreItemClient, bool>>();
            filterFunList.Add((ILBStoreItemClient item) =>
            {
                if (item.GetItemType() == StoreItemType.StoreItemType_ProduceBlueprint)
                {
                    var produceCfg = item.GetConfigInfo<ConfigDataProduceBlueprintInfo>();
                    if (produceCfg.ID == id)
                    {
                        return true;
                    }
                }
                return false;
            });

            var list = m_lbItemStore.GetFilteredItemList(filterFunList);
            return list.Count > 0 ? true : false;
        }

        /// <summary>
        /// Guide path for pressing choose. It closes any info panel found by name, then runs the
        /// choose logic for the current mode on a placeholder blueprint that carries the bind and
        /// freezing flags recorded by ClickItemIcon.
        /// </summary>
        public void ClickItemSimpleInfoUITaskChooseButton(int id, Action<bool> onEnd)
        {
            var itemSimpleInfoUITask = UIManager.Instance.FindUITaskWithName(ItemSimpleInfoUITask.TaskName);
            if (itemSimpleInfoUITask != null)
            {
                (itemSimpleInfoUITask as ItemSimpleInfoUITask).CloseItemSimpleInfoWindow(null);
            }

            ItemInfo itemInfo = new ItemInfo() { m_configId = id, m_type = StoreItemType.StoreItemType_ProduceBlueprint, m_isBind = m_userGuideItemIsBind, m_isFreezing = m_userGuideItemIsFreezing };
            OnItemSimpleInfoUITaskChooseButtonClickImp(new FakeLBStoreItem(itemInfo), onEnd);

        }

        /// <summary>
        /// Guide path for tapping an item. It opens the panel directly, without the same-item close
        /// check, and the panel item carries default bind and freezing flags. The controller then
        /// highlights the item and reports its real flags into the guide fields for the later
        /// choose.
        /// </summary>
        public void ClickItemIcon(int id, Action<bool> onEnd)
        {
            ItemInfo itemInfo = new ItemInfo();
            itemInfo.m_configId = id;
            itemInfo.m_type = StoreItemType.StoreItemType_ProduceBlueprint;
            ShowItemSimpleInfoImp(itemInfo, m_mainCtrl.m_simpleInfoDummy.transform.position, onEnd);
            m_mainCtrl.UpdateItemListSelect_UserGuide(id, out m_userGuideItemIsBind, out m_userGuideItemIsFreezing);
        }

        #endregion

    }
}
