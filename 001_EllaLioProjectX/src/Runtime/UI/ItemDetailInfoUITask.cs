/*
 * Shows a detail panel for one store item, built from three layers: a main info panel, a shared
 * tabbed detail panel, and a 3D model view used only for ship items. A static show helper picks
 * the task name, packs the item, background manager, tech-button flag and main intent into an
 * intent, and starts the task. InitDataFormUIIntent unpacks that intent on every start and resume,
 * and UpdateView fills the panels from it and from the loaded dynamic resources. Start and resume
 * turn on 3D-layer blur, switch render fog off if it was on, and hide space objects; pause undoes
 * all three. Closing plays a Close process on both panels, and once both report hidden the task
 * pauses and goes back to the previous or main task.
 */
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Runtime.SolarSystem;

namespace EllaLio.ProjectX.Runtime.UI 
{
    /// <summary>
    /// Layers and controllers are matched by array index: m_layerArray and m_uiCtrlArray follow the
    /// order of the two descriptor arrays below, so reordering either array breaks
    /// InitControllerAndRegisterEvents and the layer properties at the end of the class.
    /// </summary>
    public class ItemDetailInfoUITask : EllaLio.ZendaNex.Runtime.UI.UITaskBase
    {
        /// <summary>
        /// Default task name; ShowItemDetailUI replaces it with the in-space task name when the
        /// player character is in space, and OnResume passes it to the background manager.
        /// </summary>
        public const string TaskName = "ItemDetailInfoUITask";

        /// <summary>
        /// Intent parameter keys; ShowItemDetailUI writes them and InitDataFormUIIntent reads them
        /// back, so a key changed on one side must change on the other.
        /// </summary>
        public static string ParamKey_BackgroundManager = "BackgroundManager";
        public static string ParamKey_BaseItem = "BaseItem";
        public static string ParamKey_CompareItem = "CompareItem";
        public static string ParamKey_ShowGoTechButton = "ShowGoTechButton";
        public static string ParamKey_MainIntent = "MainIntent";

        public static string ParamKey_HasFog = "HasFog";

        /// <summary>
        /// Index 0 becomes MainLayer, index 1 the common detail layer and index 2 the 3D model
        /// layer; only the model layer is a non-UI layer.
        /// </summary>
        protected LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[] 
        {
            new LayerDesc()
            {
                m_layerName = "ItemDetailInfoUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/ItemStore/ItemDetailInfoPanelUIPrefab.prefab",
                m_isUILayer = true
            },
            new LayerDesc()
            {
                m_layerName = "CommonItemDetailInfoUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/ItemStore/CommonItemDetailInfoUIPrefab.prefab",
                m_isUILayer = true
            },
            new LayerDesc()
            {
                m_layerName = "ItemModelView3DLayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/UI3DModeViewPrefab.prefab",
                m_isUILayer = false
            }, 
        };
        /// <summary>
        /// Each controller attaches to the layer with the matching name; the order here gives
        /// m_uiCtrlArray slots 0, 1 and 2 read in InitControllerAndRegisterEvents.
        /// </summary>
        protected UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
        {
            new UITaskBase.UIControllerDesc()
            {
                m_attachLayerName = "ItemDetailInfoUILayer",
                m_attachPath = "ItemDetailInfoPanelUIPrefab",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ItemDetailInfoUIController"),
                m_ctrlName = "ItemDetailInfoUIController",
            },
            new UITaskBase.UIControllerDesc()
            {
                m_attachLayerName = "CommonItemDetailInfoUILayer",
                m_attachPath = "CommonItemDetailInfoUIPrefab",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CommonItemDetailInfoUIController"),
                m_ctrlName = "CommonItemDetailInfoUIController",
            },
            new UITaskBase.UIControllerDesc()
            {
                m_attachLayerName = "ItemModelView3DLayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ThreeDModelViewController"),
                m_ctrlName = "ThreeDModelViewController",
            },
        };

        protected ItemDetailInfoUIController m_mainCtrl = null;
        protected CommonItemDetailInfoUIController m_commonDetailInfoCtrl = null;
        protected ThreeDModelViewController m_itemModelViewCtrl = null;

        /// <summary>
        /// Fog state sampled in InitDataFormUIIntent before OnStart or OnResume turns fog off, so
        /// OnPause can turn it back on only when it was on to begin with.
        /// </summary>
        protected bool m_currFogEnabled = false;

        protected IUIBackgroundManager m_backgroundManager = null;
        protected ILBStoreItemClient m_storeItem = null;
        protected ILBStoreItemClient m_storeItemCompare = null;
        /// <summary>
        /// Both hide flags are cleared by UpdateView and set again by the Close-process callbacks;
        /// OnAllUIPanelHide runs only once both are true again.
        /// </summary>
        protected bool m_isItemDetailInfoPanelHide = true;
        protected bool m_isCommonItemDetailInfoPanelHide = true;
        /// <summary>
        /// Set by InitDataFormUIIntent on every start or resume and cleared when a view update
        /// ends; while false, UpdateView skips the main panel and 3D model and only refreshes the
        /// common panel, as after a tab change.
        /// </summary>
        protected bool m_isRefreshAll = false;
        protected bool m_isShowGoTechButton = false;

        /// <summary>
        /// Task restarted on close when the current intent is not returnable; null means closing
        /// only pauses this task.
        /// </summary>
        protected UIIntent m_mainIntent = null;

        public ItemDetailInfoUITask(string name) : base(name)
        {

        }

        /// <summary>
        /// The intent must be read first: InitDataFormUIIntent samples the fog state, and if fog
        /// were turned off before that, the flag would read false and OnPause would never restore
        /// fog.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            this.InitDataFormUIIntent(intent);

            SceneManager.Instance.Enable3DLayerBlur(true);

            if(this.m_currFogEnabled == true)
            {
                SceneManager.Instance.SetCurrRenderSettingFogEnable(false);
            }

            var projectXPlayerContext = ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (projectXPlayerContext != null)
            {
                projectXPlayerContext.SetSpaceObjectVisible(false);
            }

            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// Re-reads the intent, so the item, comparison item and refresh flag come from the
        /// resuming intent. Input is re-enabled here because OnAllUIPanelHide disabled it before
        /// pausing.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            this.InitDataFormUIIntent(intent);

            if (this.m_backgroundManager != null)
            {
                this.m_backgroundManager.OnReEnterBackground(TaskName);
            }

            // Pushes back any of the task's layers that are not in the scene stack, as after
            // loading.
            this.InitLayerStateOnResume();
            this.EnableUIInput(true);

            SceneManager.Instance.Enable3DLayerBlur(true);

            if (this.m_currFogEnabled == true)
            {
                SceneManager.Instance.SetCurrRenderSettingFogEnable(false);
            }

            var projectXPlayerContext = ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (projectXPlayerContext != null)
            {
                projectXPlayerContext.SetSpaceObjectVisible(false);
            }

            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Undoes what OnStart and OnResume set: the 3D model is cleared, blur is off, fog comes
        /// back only if it was on when the intent was read, and space objects are shown again.
        /// </summary>
        protected override void OnPause()
        {
            if(m_itemModelViewCtrl != null)
            {
                m_itemModelViewCtrl.Clear3DModel();
            }

            SceneManager.Instance.Enable3DLayerBlur(false);

            if (this.m_currFogEnabled == true)
            {
                SceneManager.Instance.SetCurrRenderSettingFogEnable(true);
            }

            var projectXPlayerContext = ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (projectXPlayerContext != null)
            {
                projectXPlayerContext.SetSpaceObjectVisible(true);
            }

            base.OnPause();
        }

        /// <summary>
        /// Same pushes as InitLayerStateOnLoadAllResCompleted; the state checks keep a layer from
        /// being pushed twice, and the 3D model layer is pushed only for ship items.
        /// </summary>
        protected void InitLayerStateOnResume()
        {
            if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.MainLayer);
            }

            if (this.m_commonDetailInfoLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.m_commonDetailInfoLayer);
            }

            if (IsItemShow3DModel() == true)
            {
                if (this.m_itemModelViewLayer.State != SceneLayerBase.LayerState.InStack)
                {
                    SceneManager.Instance.PushLayer(this.m_itemModelViewLayer);
                }
            }
        }

        /// <summary>
        /// Removes the CloseButton listener and both event handlers added in
        /// InitControllerAndRegisterEvents, then clears the model, turns off blur and shows space
        /// objects again.
        /// </summary>
        protected override void OnStop()
        {
            if (this.m_mainCtrl != null)
            {
                this.m_mainCtrl.SetButtonClickListener("CloseButton", null);
            }
            if (this.m_commonDetailInfoCtrl != null)
            {
                this.m_commonDetailInfoCtrl.EventOnDetailInfoUITabChanged -= this.OnItemDetailUITabChanged;
                this.m_commonDetailInfoCtrl.EventOnGotoTechButtonClick -= this.OnGotoTechButtonClick;
            }

            if (this.m_itemModelViewCtrl != null)
            {
                this.m_itemModelViewCtrl.Clear3DModel();
            }

            SceneManager.Instance.Enable3DLayerBlur(false);

            var projectXPlayerContext = ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (projectXPlayerContext != null)
            {
                projectXPlayerContext.SetSpaceObjectVisible(true);
            }

            base.OnStop();
        }

        /// <summary>
        /// Runs once all resources are loaded; pushes the two UI layers and, for ship items only,
        /// the 3D model layer, skipping any layer already in the stack.
        /// </summary>
        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.MainLayer);
            }

            if (this.m_commonDetailInfoLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.m_commonDetailInfoLayer);
            }

            if (IsItemShow3DModel() == true)
            {
                if (this.m_itemModelViewLayer.State != SceneLayerBase.LayerState.InStack)
                {
                    SceneManager.Instance.PushLayer(this.m_itemModelViewLayer);
                }
            }
        }

        /// <summary>
        /// Returning true makes the base pipeline call CollectAllDynamicResForLoad before the view
        /// is updated.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// Builds the list of asset paths to load; UpdateView and GetShipModelAsset later look the
        /// loaded assets up in m_dynamicResCacheDict by these same paths. For a ship with a super
        /// equip and a tactical module, the list holds the LOD0 model path, the super equip icon,
        /// the tactical module icon, the item icon, then whatever the dependence and tech-icon
        /// helper adds.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();

            if (IsItemShow3DModel() == true)
            {
                // An empty LOD0 path is not added, so a ship without a model path simply finds
                // nothing in the cache later.
                var shipArtLOD0Path = ClientStoreItemBaseHelper.GetShipArtLOD0ResPath(this.m_storeItem);
                if (string.IsNullOrEmpty(shipArtLOD0Path) == false)
                {
                    resPathList.Add(shipArtLOD0Path);
                }
            }

            //获取技能资源
            if (m_storeItem.GetItemType() == StoreItemType.StoreItemType_Ship)
            {
                // A super equip icon takes precedence; the super weapon icon is added only when
                // the ship has no super equip info.
                var superEquipInfo = ClientStoreItemShipHelper.GetSuperEquipInfo(m_storeItem);
                if (superEquipInfo != null)
                {
                    resPathList.Add(CommonLogicUtil.GetIconSpriteResFullPath(
                        "Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", superEquipInfo.IconResPath));
                }
                else
                {
                    var superWeaponInfo = ClientStoreItemShipHelper.GetSuperWeaponInfo(m_storeItem);
                    if (superWeaponInfo != null)
                    {
                        resPathList.Add(CommonLogicUtil.GetIconSpriteResFullPath(
                            "Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", superWeaponInfo.IconResPath));
                    }
                }

                //获取战术模块资源
                var tacticalModuleInfo = ClientStoreItemShipHelper.GetTacticalEquipInfo(this.m_storeItem);
                if (tacticalModuleInfo != null)
                {
                    resPathList.Add(CommonLogicUtil.GetIconSpriteResFullPath(
                        "Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", tacticalModuleInfo.IconResPathInStation));
                }
            }

            // The item icon is added for every item type, ships included.
            var iconSpriteResPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(this.m_storeItem);
            resPathList.Add(iconSpriteResPath);
            StoreItemUIHelper.CollectItemDepenceAndRelativeTechIcon(m_storeItem.GetItemType(), 
                                                                    m_storeItem.GetConfigInfo<object>(), resPathList);

            //执行预加载流程时读入一些图
            if (this.m_currPipeLineCtx.m_isInitPipeLine == true)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);
            }

            return resPathList;
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            this.InitControllerAndRegisterEvents();
        }

        /// <summary>
        /// Slots 0, 1 and 2 follow m_uiCtrlDescArray; the main controller is resolved first because
        /// the common controller is placed at the main controller's tab dummy position.
        /// </summary>
        protected void InitControllerAndRegisterEvents()
        {
            if (this.m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = this.m_uiCtrlArray[0] as ItemDetailInfoUIController;
                m_commonDetailInfoCtrl = this.m_uiCtrlArray[1] as CommonItemDetailInfoUIController;
                m_itemModelViewCtrl = this.m_uiCtrlArray[2] as ThreeDModelViewController;
            }

            if (this.m_mainCtrl != null)
            {
                this.m_mainCtrl.InitUICamera(this.MainLayer.LayerCamera);
                // The background button and the close button both start the same close sequence.
                this.m_mainCtrl.SetButtonClickListener("BGButton", this.OnBackButtonClick);
                this.m_mainCtrl.SetButtonClickListener("CloseButton", this.OnBackButtonClick);
            }

            if (this.m_commonDetailInfoCtrl != null)
            {
                this.m_commonDetailInfoCtrl.SetPosition(this.m_mainCtrl.GetTabsUILayerDummyPosition());
                this.m_commonDetailInfoCtrl.EventOnDetailInfoUITabChanged += this.OnItemDetailUITabChanged;
                this.m_commonDetailInfoCtrl.EventOnGotoTechButtonClick += this.OnGotoTechButtonClick;
            }
        }

        /// <summary>
        /// m_isDuringUpdateView stays set until ClearContextOnUpdateViewEnd, so tab-change events
        /// raised while the common controller is being filled do not start a second update
        /// pipeline.
        /// </summary>
        protected override void UpdateView()
        {
            m_isDuringUpdateView = true;

            if(m_isRefreshAll == true)
            {
                m_mainCtrl.UpdateItemDetailInfo(this.m_storeItem, this.m_dynamicResCacheDict);

                if (IsItemShow3DModel() == true)
                {
                    // The model view is switched on and off per item, so a non-ship item shown
                    // after a ship does not leave the previous model view active.
                    m_itemModelViewCtrl.gameObject.SetActive(true);
                    // The model prefab comes from the resource cache, the screen rect from the
                    // main panel's layout, and PrepareShipViewModel is passed as the callback that
                    // measures the model's bounds.
                    m_itemModelViewCtrl.InitWith3DModelPrefab(this.GetShipModelAsset(),
                        this.m_mainCtrl.Get3DModelViewScreenRect(), this.PrepareShipViewModel);
                }
                else
                {
                    m_itemModelViewCtrl.gameObject.SetActive(false);
                }
            }

            RectTransform itemInfoDummyRect = this.m_mainCtrl.GetItemDummyRect();
            RectTransform itemInfoPropertyDummyRect2 = this.m_mainCtrl.GetItemPropertyDummyRect();

            // The Show process is started on the common panel each time, on full and partial
            // refreshes alike.
            this.PlayUIProcess(this.m_commonDetailInfoCtrl.GetMainUIProcess("Show"));

            // m_isRefreshAll tells the common controller whether this is a full refresh or a
            // tab-change refresh; the dummy rects from the main panel give it its anchoring
            // positions.
            this.m_commonDetailInfoCtrl.UpdateItemDetailInfo(this.m_storeItem, this.m_dynamicResCacheDict,
                                                             this.m_storeItemCompare, itemInfoDummyRect,
                                                             itemInfoPropertyDummyRect2, m_isRefreshAll,
                                                             CommonItemDetailInfoUIController.DetailInfoTabType.None, m_isShowGoTechButton);

            // Both panels count as shown from here on, so each must report hidden again before
            // OnAllUIPanelHide can run.
            m_isItemDetailInfoPanelHide = false;
            m_isCommonItemDetailInfoPanelHide = false;
        }

        /// <summary>
        /// Ignored while input is disabled, which includes the close sequence, and while a view
        /// update is running. Otherwise it starts an update pipeline; since m_isRefreshAll is false
        /// by then, only the common panel is refreshed.
        /// </summary>
        private void OnItemDetailUITabChanged(CommonItemDetailInfoUIController.DetailInfoTabType tabType)
        {
            Debug.Log("OnItemDetailUITabChanged");

            if (this.IsUIInputEnable == false)
                return;

            if (m_isDuringUpdateView == true)
                return;

            this.StartUpdatePipeLine(null, true);
        }

        /// <summary>
        /// This task pauses only when the helper reports that the tech upgrade UI was started;
        /// otherwise the detail panel stays open.
        /// </summary>
        private void OnGotoTechButtonClick(int techId)
        {
            if (TechUIHelper.StartTechUpgradeUIById(techId, this.CurrentIntent, this.m_backgroundManager) == true)
            {
                this.Pause();
            }
        }

        /// <summary>
        /// Clears both per-update flags before the base cleanup, so the next tab change is accepted
        /// and refreshes only the common panel.
        /// </summary>
        protected override void ClearContextOnUpdateViewEnd()
        {
            this.m_isDuringUpdateView = false;
            this.m_isRefreshAll = false;
            base.ClearContextOnUpdateViewEnd();
        }

        /// <summary>
        /// Keeps the last model found; if the LOD0 path is not in the cache this time, the
        /// previously cached object is returned.
        /// </summary>
        protected UnityEngine.GameObject m_cachedShipModelGo = null;
        private UnityEngine.GameObject GetShipModelAsset()
        {
            UnityEngine.Object asset;
            var shipArtLOD0Path = ClientStoreItemBaseHelper.GetShipArtLOD0ResPath(this.m_storeItem);
            if (this.m_dynamicResCacheDict.TryGetValue(shipArtLOD0Path, out asset))
            {
                m_cachedShipModelGo = asset as GameObject;
            }
            return m_cachedShipModelGo;
        }

        /// <summary>
        /// Bounds start as a zero-size box at the root position and grow by the first
        /// SkinnedMeshRenderer found, inactive children included; other renderers are not counted.
        /// Engine trail, flare and flame renderers are switched off so the preview shows no engine
        /// effects, and null entries in those lists are skipped.
        /// </summary>
        private UnityEngine.Bounds PrepareShipViewModel(UnityEngine.GameObject go)
        {
            UnityEngine.Bounds renderBounds = new UnityEngine.Bounds(go.transform.position, UnityEngine.Vector3.zero);
            UnityEngine.SkinnedMeshRenderer smr = go.GetComponentInChildren<UnityEngine.SkinnedMeshRenderer>(true);

            if (smr != null)
            {
                renderBounds.Encapsulate(smr.bounds);
            }

            var effectDesc = go.GetComponentInChildren<PrefabShipEngineEffectDesc>();
            if (effectDesc != null)
            {
                foreach (var trailRender in effectDesc.TrailList)
                {
                    if (trailRender != null)
                    {
                        trailRender.enabled = false;
                    }
                }
                foreach (var flareRender in effectDesc.FlareList)
                {
                    if (flareRender != null)
                    {
                        flareRender.enabled = false;
                    }
                }
                foreach (var flameRender in effectDesc.FlameList)
                {
                    if (flameRender != null)
                    {
                        flameRender.enabled = false;
                    }
                }

            }
            return renderBounds;
        }

        /// <summary>
        /// Unpacks everything the view needs and sets m_isRefreshAll, so each start or resume does
        /// a full refresh.
        /// </summary>
        protected void InitDataFormUIIntent(UIIntent uiIntent)
        {
            UIIntentCustom customIntent = uiIntent as UIIntentCustom;
            m_storeItem = customIntent.GetClassParam<ILBStoreItemClient>(ParamKey_BaseItem);
            m_storeItemCompare = customIntent.GetClassParam<ILBStoreItemClient>(ParamKey_CompareItem);
            m_isRefreshAll = true;
            m_isShowGoTechButton = customIntent.GetStructParam<bool>(ParamKey_ShowGoTechButton);
            m_currFogEnabled = EllaLio.ZendaNex.Runtime.Scene.SceneManager.Instance.GetCurrRenderSettingFogEnable();

            m_mainIntent = customIntent.GetClassParam<UIIntent>(ParamKey_MainIntent);

            // For a produce blueprint the panel shows the product instead: the item is replaced by
            // a FakeLBStoreItem built from the blueprint's product type, product id and bind flag.
            // If the blueprint config is missing, the blueprint item itself is shown.
            if (m_storeItem.GetItemType() == StoreItemType.StoreItemType_ProduceBlueprint)
            {
                var produceBlueprintInfo = m_storeItem.GetConfigInfo<ConfigDataProduceBlueprintInfo>();
                if (produceBlueprintInfo != null)
                {
                    m_storeItem = new FakeLBStoreItem(
                                        produceBlueprintInfo.ProductType,
                                        produceBlueprintInfo.ProductId,
                                        produceBlueprintInfo.IsBindOnPick,
                                        false,
                                        1
                                    );
                }
            }

            m_backgroundManager = customIntent.GetClassParam<IUIBackgroundManager>(ParamKey_BackgroundManager);

            // The comparison item is cleared on the intent after reading, so a later resume with
            // the same intent shows no comparison.
            customIntent.SetParam(ParamKey_CompareItem, null);
        }

        /// <summary>
        /// Plays Close on both panels; each completion callback marks its own panel hidden, so the
        /// close finishes only after both processes have ended. Clicks while input is disabled are
        /// ignored, which blocks a second close sequence.
        /// </summary>
        private void OnBackButtonClick(UIControllerBase controllerBase)
        {
            if (this.IsUIInputEnable == false)
            {
                return;
            }
            if(this.m_mainCtrl != null)
            {
                this.PlayUIProcess(m_mainCtrl.GetUIProcess("Close"), true, (p, b) =>
                {
                    this.OnItemDetailInfoUIPanelHide();
                });
            }
            if(this.m_commonDetailInfoCtrl != null)
            {
                this.PlayUIProcess(m_commonDetailInfoCtrl.GetMainUIProcess("Close"), true, (p, b) =>
                {
                    this.OnCommonItemDetailUIPanelHide();
                });
            }
        }

        bool m_isDuringUpdateView = false;

        /// <summary>
        /// Returns to the main intent's task on close; if mainIntent is null, ShowItemDetailUI
        /// falls back to a plain custom intent.
        /// </summary>
        public static ItemDetailInfoUITask ShowItemDetailUIUseRetuenableIntent(
                    ILBStoreItemClient itemInfo, UIIntent mainIntent = null, IUIBackgroundManager backgroundManager = null,
                    bool showGoTechButton = true)
        {
            return ShowItemDetailUI(itemInfo, mainIntent, backgroundManager, showGoTechButton, true);
        }

        /// <summary>
        /// Stores mainIntent as a parameter, and OnAllUIPanelHide restarts it on close instead of
        /// returning.
        /// </summary>
        public static ItemDetailInfoUITask ShowItemDetailUIUseCustomIntent(
                    ILBStoreItemClient itemInfo, UIIntent mainIntent, IUIBackgroundManager backgroundManager = null,
                    bool showGoTechButton = true)
        {
            return ShowItemDetailUI(itemInfo, mainIntent, backgroundManager, showGoTechButton, false);
        }

        /// <summary>
        /// When the player character is in space, the in-space task name is used and the fog flag
        /// is forced to false; otherwise the current fog setting is recorded.
        /// </summary>
        private static ItemDetailInfoUITask ShowItemDetailUI(
            ILBStoreItemClient itemInfo, UIIntent mainIntent, IUIBackgroundManager backgroundManager,
            bool showGoTechButton, bool isReturnable)
        {
            var taskName = TaskName;
            bool hasFog = EllaLio.ZendaNex.Runtime.Scene.SceneManager.Instance.GetCurrRenderSettingFogEnable();
            var ProjectXPlayerContext = ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ProjectXPlayerContext != null && ProjectXPlayerContext.GetLBCharacter().IsInSpace() == true)
            {
                taskName = "ItemDetailInfoInSpaceUITask";
                hasFog = false;
            }

            UIIntentCustom intent;
            // A returnable intent carries the previous task, and that task is the target when the
            // panel closes. A plain custom intent has no previous task, so the main intent is
            // stored as a parameter and restarted instead.
            // Without a main intent there is nothing to return to: the task is only paused on close.
            if (isReturnable == true && mainIntent != null)
            {
                intent = new UIIntentReturnable(mainIntent, taskName);
            }
            else
            {
                intent = new UIIntentCustom(taskName);
                intent.SetParam(ParamKey_MainIntent, mainIntent);
            }
            intent.SetParam(ParamKey_BaseItem, itemInfo);
            intent.SetParam(ParamKey_HasFog, hasFog);
            intent.SetParam(ParamKey_BackgroundManager, backgroundManager);
            intent.SetParam(ParamKey_ShowGoTechButton, showGoTechButton);

            // Returns null if the started task is not an ItemDetailInfoUITask.
            return UIManager.Instance.StartUITask(intent) as ItemDetailInfoUITask;
        }

        /// <summary>
        /// Only ship items get the 3D model layer, the model resource and the model view.
        /// </summary>
        private bool IsItemShow3DModel()
        {
            return m_storeItem.GetItemType() == StoreItemType.StoreItemType_Ship;
        }

        private UnityEngine.Bounds PrefabItemViewModel(UnityEngine.GameObject go)
        {
            UnityEngine.Bounds renderBounds = new UnityEngine.Bounds(go.transform.position, UnityEngine.Vector3.zero);
            UnityEngine.SkinnedMeshRenderer smr = go.GetComponentInChildren<UnityEngine.SkinnedMeshRenderer>(true);
            if (smr != null)
            {
                renderBounds.Encapsulate(smr.bounds);
            }
            return renderBounds;
        }

        /// <summary>
        /// 当ItemDetailInfoUIPanel界面隐藏时
        /// </summary>
        protected void OnItemDetailInfoUIPanelHide()
        {
            // Each hide callback sets its own flag and then checks both, so whichever Close
            // process ends second triggers OnAllUIPanelHide.
            m_isItemDetailInfoPanelHide = true;

            if (m_isItemDetailInfoPanelHide == true && m_isCommonItemDetailInfoPanelHide == true)
            {
                this.OnAllUIPanelHide();
            }
        }

        /// <summary>
        /// 当CommonItemDetailInfoUIPanel界面隐藏时
        /// </summary>
        protected void OnCommonItemDetailUIPanelHide()
        {
            m_isCommonItemDetailInfoPanelHide = true;

            if (m_isItemDetailInfoPanelHide == true && m_isCommonItemDetailInfoPanelHide == true)
            {
                this.OnAllUIPanelHide();
            }
        }

        /// <summary>
        /// Input is disabled first so clicks during the return are ignored. A returnable intent
        /// goes back to its previous task; otherwise the stored main intent is started again; with
        /// neither, the task is only paused.
        /// </summary>
        protected void OnAllUIPanelHide()
        {
            this.EnableUIInput(false);

            this.Pause();

            UIIntentReturnable uiIntent = this.m_currIntent as UIIntentReturnable;
            if (uiIntent != null)
            {
                UIManager.Instance.ReturnUITask(uiIntent.PrevTaskIntent);
            }
            else if (this.m_mainIntent != null)
            {
                UIManager.Instance.StartUITask(m_mainIntent, false);
            }
        }

        /// <summary>
        /// Descriptor arrays handed to the base task, which builds m_layerArray and m_uiCtrlArray
        /// in the same order.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return this.m_layerDescArray;
            }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return this.m_uiCtrlDescArray;
            }
        }

        /// <summary>
        /// Null until the layers have been created; the first layer is the main info panel.
        /// </summary>
        protected override EllaLio.ZendaNex.Runtime.Scene.SceneLayerBase MainLayer
        {
            get
            {
                return (this.m_layerArray != null && this.m_layerArray.Length > 0) ? this.m_layerArray[0] : null;
            }
        }

        /// <summary>
        /// Second layer, the common detail panel; indexed directly, so it is valid only once the
        /// layers exist.
        /// </summary>
        protected EllaLio.ZendaNex.Runtime.Scene.SceneLayerBase m_commonDetailInfoLayer
        {
            get
            {
                return this.m_layerArray[1];
            }
        }

        /// <summary>
        /// Third layer, the 3D model view, pushed only for ship items.
        /// </summary>
        private EllaLio.ZendaNex.Runtime.Scene.SceneLayerBase m_itemModelViewLayer
        {
            get
            {
                return this.m_layerArray[2];
            }
        }
    }
}
