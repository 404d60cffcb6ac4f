/*
 * Shows a newly obtained ship with its info panel and a 3D model, either from a player ship object
 * or from a ship config id. One of the two static starters packs the ship or id into an intent
 * together with a matching mode. UpdateDataCache reads that parameter into mode-specific fields,
 * and the resource collectors build model and icon paths from those same fields. UpdateView then
 * takes the ship prefab from m_dynamicResCacheDict under the same model path, so the cache update
 * has to run before resource collection and view update. A background click plays the window's
 * close process, pauses the task and then runs the callback registered through
 * RegisterBGButtonEvent.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Runtime.SolarSystem;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class NewShipGetUITask : UITaskBase
    {
        /// <summary>
        /// The name argument is ignored, so the task always goes under its own type name, which is
        /// the same string the starters put in their intents.
        /// </summary>
        public NewShipGetUITask(string name) : base(typeof(NewShipGetUITask).Name)
        {
        }

        /// <summary>
        /// Starts the task in static-ship mode with the ship object as the parameter. The result is
        /// null, and a log line is written, when the manager's result is not a NewShipGetUITask,
        /// because of the as cast.
        /// </summary>
        public static NewShipGetUITask StartNewShipGetUITask(ILBStaticPlayerShip newShip)
        {
            UIIntentCustom intent = new UIIntentCustom("NewShipGetUITask", NewShipGetUITask.UIMode_StaticShip);
            intent.SetParam(NewShipGetUITask.ParamKey_StaticShip, newShip);

            NewShipGetUITask task = UIManager.Instance.StartUITask(intent) as NewShipGetUITask;
            if (task == null)
            {
                Debug.Log("NewShipGetUITask start fail");
            }

            return task;
        }

        /// <summary>
        /// Starts the task in ship-item mode with only a config id. The id is stored as a struct
        /// parameter and read back with GetStructParam&lt;int&gt;.
        /// </summary>
        public static NewShipGetUITask StartNewShipGetUITask(int shipConfigId)
        {
            UIIntentCustom intent = new UIIntentCustom("NewShipGetUITask", NewShipGetUITask.UIMode_ShipItem);
            intent.SetParam(NewShipGetUITask.ParamKey_ShipConfigId, shipConfigId);

            NewShipGetUITask task = UIManager.Instance.StartUITask(intent) as NewShipGetUITask;
            if (task == null)
            {
                Debug.Log("NewShipGetUITask start fail");
            }

            return task;
        }

        /// <summary>
        /// Clears the event before adding, so only the latest action runs. Calling this twice
        /// leaves just the second callback.
        /// </summary>
        public void RegisterBGButtonEvent(Action action)
        {
            EventOnBGButtonClick = null;
            EventOnBGButtonClick += action;
        }

        /// <summary>
        /// Declares the two mode strings that the starters put on their intents.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            this.RegisterModesDefine(
                NewShipGetUITask.UIMode_ShipItem,
                NewShipGetUITask.UIMode_StaticShip);
        }

        /// <summary>
        /// Drops the ship data but keeps the high-slot selection and fake item, which
        /// ClearContextOnPause also resets.
        /// </summary>
        protected override void OnPause()
        {
            m_newGetStaticShip = null;
            m_newGetShipConfigId = 0;
            m_newGetShipConfigInfo = null;
            base.OnPause();
        }

        protected override void ClearContextOnPause()
        {
            m_newGetStaticShip = null;
            m_newGetShipConfigId = 0;
            m_newGetShipConfigInfo = null;
            m_selHighSlotIndex = -1;
            m_currFakeItem = null;
            base.ClearContextOnPause();
        }

        /// <summary>
        /// Layers are re-pushed only if they left the stack, and input is turned back on before the
        /// base resume runs.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            this.InitLayerState();
            this.EnableUIInput(true);
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Removes the BGButton listener and the external callback, so a stopped task keeps no
        /// reference to its caller's action.
        /// </summary>
        protected override void OnStop()
        {
            this.CloseItemSimpleInfoPanel();
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("BGButton", null);
            }

            m_newGetStaticShip = null;
            m_newGetShipConfigId = 0;
            m_newGetShipConfigInfo = null;
            EventOnBGButtonClick = null;
            base.OnStop();
        }

        /// <summary>
        /// Always true, so every pipeline re-reads the intent and the ship data is never stale.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// A mode other than the two known ones leaves the cached fields as they are.
        /// </summary>
        protected override void UpdateDataCache()
        {
            if (m_currMode == NewShipGetUITask.UIMode_StaticShip)
            {
                this.UpdateDataCacheStaticShipMode();
            }
            else if(m_currMode == NewShipGetUITask.UIMode_ShipItem)
            {
                this.UpdateDataCacheShipItemMode();
            } 
        }

        protected void UpdateDataCacheStaticShipMode()
        {
            // The intent must be the UIIntentCustom built by the starters; any other intent type
            // makes the cast yield null.
            UIIntentCustom uiIntent = m_currIntent as UIIntentCustom;
            m_newGetStaticShip = uiIntent.GetClassParam<ILBStaticPlayerShip>(NewShipGetUITask.ParamKey_StaticShip);
        }

        protected void UpdateDataCacheShipItemMode()
        {
            UIIntentCustom uiIntent = m_currIntent as UIIntentCustom;
            m_newGetShipConfigId = uiIntent.GetStructParam<int>(NewShipGetUITask.ParamKey_ShipConfigId);
            // The config entry looked up here supplies the icon path and the art resource path
            // used later in ship-item mode.
            m_newGetShipConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(m_newGetShipConfigId);
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// Any mode other than static-ship takes the ship-item branch here, and the same holds in
        /// UpdateView and GetShipModelResPath.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            if (m_currMode == NewShipGetUITask.UIMode_StaticShip)
            {
                return this.CollectDynamicResForStaticShipMode();
            }
            else
            {
                return this.CollectDynamicResForShipItemMode();
            }
        }

        protected List<string> CollectDynamicResForStaticShipMode()
        {
            List<string> dynamicResToLoad = new List<string>();

            // The model path goes first, and GetShipModelAsset later looks up this exact key in
            // the resource cache.
            dynamicResToLoad.Add(this.GetShipModelResPath());

            string iconSpriteResPath = CommonLogicUtil.GetIconSpriteResFullPath(
                "Assets/GameProject/RuntimeAssets/UI/UIImages/Item/",
                m_newGetStaticShip.GetShipConfInfo().IconResPath);
            dynamicResToLoad.Add(iconSpriteResPath);

            // Shared item icon and info resources are only collected on the initial pipeline;
            // later pipelines list just the ship model and icon.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(dynamicResToLoad);
                StoreItemUIHelper.CollectCommonItemInfoCommonResPath(dynamicResToLoad);
            }
            return dynamicResToLoad;
        }

        protected List<string> CollectDynamicResForShipItemMode()
        {
            List<string> dynamicResToLoad = new List<string>();

            dynamicResToLoad.Add(this.GetShipModelResPath());

            string iconSpriteResPath = CommonLogicUtil.GetIconSpriteResFullPath(
                "Assets/GameProject/RuntimeAssets/UI/UIImages/Item/",
                m_newGetShipConfigInfo.IconResPath);
            dynamicResToLoad.Add(iconSpriteResPath);

            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(dynamicResToLoad);
                StoreItemUIHelper.CollectCommonItemInfoCommonResPath(dynamicResToLoad);
                string highSlotIconFrameAssetPath = "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/HighSlotGroupAddImage.png@HighSlotGroupAddImage";
                // The Contains check keeps the high-slot frame from being listed twice if the
                // shared helpers already added it.
                if (!string.IsNullOrEmpty(highSlotIconFrameAssetPath) && !dynamicResToLoad.Contains(highSlotIconFrameAssetPath))
                {
                    dynamicResToLoad.Add(highSlotIconFrameAssetPath);
                }
            }
            return dynamicResToLoad;
        }

        /// <summary>
        /// Pushes both layers once every dynamic resource has finished loading.
        /// </summary>
        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            this.InitLayerState();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Indexes 0 and 1 follow the order of m_uiCtrlDescArray: the main controller, then the
            // 3D model view controller.
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as NewShipGetUIController;
                m_itemModelViewCtrl = m_uiCtrlArray[1] as ThreeDModelViewController;
            }

            if (m_mainCtrl != null)
            {
                // The main controller gets the main layer's camera, and the background button is
                // bound to OnBGButtonClick.
                m_mainCtrl.InitUICamera(this.MainLayer.LayerCamera);
                m_mainCtrl.SetButtonClickListener(
                    "BGButton",
                    OnBGButtonClick);
            }
        }

        protected override void UpdateView()
        {
            if (m_currMode == NewShipGetUITask.UIMode_StaticShip)
            {
                this.UpdateViewStaticShipMode();
            }
            else
            {
                this.UpdateViewShipItemMode();
            }

            // The model view is activated and given the cached ship prefab, the screen rect from
            // the main controller and PrepareShipViewModel, which returns the bounds of the
            // displayed model.
            m_itemModelViewCtrl.gameObject.SetActive(true);
            m_itemModelViewCtrl.InitWith3DModelPrefab(
                this.GetShipModelAsset(),
                m_mainCtrl.Get3DModelViewScreenRect(),
                this.PrepareShipViewModel);

            this.PlayUIProcess(
                m_mainCtrl.CreateMainWindowProcess(true, false, true, UIProcess.ProcessExecMode.Parallel),
                true,
                null);

            // The sound only plays on the first start or on a resume, not on other view refreshes.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_Item_NewShipGet);
            }
        }

        protected void UpdateViewStaticShipMode()
        {
            m_mainCtrl.ShowNewShipInfo(
                m_newGetStaticShip,
                m_dynamicResCacheDict);
        }

        protected void UpdateViewShipItemMode()
        {
            m_mainCtrl.ShowNewShipInfo(
                m_newGetShipConfigId,
                m_dynamicResCacheDict);
        }

        /// <summary>
        /// The 3D model is cleared before the close process starts. The task pauses only once that
        /// process finishes, and the external callback runs after the pause.
        /// </summary>
        public void OnBGButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnBGButtonClick");
            if (m_itemModelViewCtrl != null)
            {
                m_itemModelViewCtrl.Clear3DModel();
            }

            this.PlayUIProcess(
                m_mainCtrl.CreateMainWindowProcess(false, false, true, UIProcess.ProcessExecMode.Parallel),
                true,
                (UIProcess process, bool result) =>
                {
                    this.Pause();
                    if (EventOnBGButtonClick != null)
                    {
                        EventOnBGButtonClick();
                    }
                });
        }

        /// <summary>
        /// Clicks are ignored while input is disabled. Only static-ship mode reacts, because slot
        /// groups come from the ship object, which ship-item mode does not have.
        /// </summary>
        public void OnShipHighSlotWeaponClick(int idx)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (m_currMode == NewShipGetUITask.UIMode_StaticShip)
            {
                this.ShowHighSlotItemSimpleInfoPanel(idx);
            }
        }

        /// <summary>
        /// Only drops the reference to the info task and resets the selection; nothing is done to
        /// the info task itself.
        /// </summary>
        private void CloseItemSimpleInfoPanel()
        {
            if (m_itemSimpleInfoUITask != null)
            {
                m_itemSimpleInfoUITask = null;
                m_selHighSlotIndex = -1;
                m_currFakeItem = null;
            }
        }

        /// <summary>
        /// Toggles the panel per slot. A click on slot 2 opens it and sets m_selHighSlotIndex to 2.
        /// A second click on slot 2 closes it, while a click on slot 3 builds a new fake item and
        /// starts a new info task. Empty or missing groups do nothing.
        /// </summary>
        private void ShowHighSlotItemSimpleInfoPanel(int slotIdx)
        {
            LBStaticWeaponEquipSlotGroup highSlotGroup = m_newGetStaticShip.GetLBWeaponEquip().GetHighSlotGroup(slotIdx);
            if (highSlotGroup == null || highSlotGroup.IsGroupEmpty())
            {
                return;
            }

            // The toggle needs m_currFakeItem to be set. Once the info task pauses, that field is
            // null, so the same slot opens the panel again instead of closing it.
            if (m_currFakeItem != null && slotIdx == m_selHighSlotIndex)
            {
                this.CloseItemSimpleInfoPanel();
                return;
            }

            m_currFakeItem = new FakeLBStoreItem(highSlotGroup.GetConfInfo<object>(), highSlotGroup.GetItemType(), highSlotGroup.GetItemIsBind());
            m_selHighSlotIndex = slotIdx;
            // The panel's bottom shows only a detail button, and no button at all when the item
            // has no detail info.
            string bottomButton = "OnlyDetail";
            if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(m_currFakeItem))
            {
                bottomButton = "NoButton";
            }

            // The panel is placed at the dummy's world position, which the UseInput position type
            // passes through.
            Vector3 dummyPos = m_mainCtrl.SimpleInfoDummy.transform.position;
            m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(
                    m_currFakeItem,
                    m_currIntent,
                    true,
                    dummyPos,
                    bottomButton,
                    ItemSimpleInfoUITask.PositionType.UseInput,
                    false,
                    null,
                    null,
                    false,
                    true,
                    true);

            if (m_itemSimpleInfoUITask != null)
            {
                // Clears any handlers from earlier users of the info task before this task
                // subscribes its own.
                m_itemSimpleInfoUITask.UnregisterAllEvent();
                m_itemSimpleInfoUITask.EventOnEnterAnotherTask += this.OnItemSimpleInfoUITaskEnterAnotherUITask;
                m_itemSimpleInfoUITask.EventOnPause += this.OnItemSimpleInfoUITaskPasue;
            }
        }

        /// <summary>
        /// Leaving the info panel for another task pauses this task as well.
        /// </summary>
        protected void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            this.Pause();
        }

        private void OnItemSimpleInfoUITaskPasue(Task task)
        {
            m_currFakeItem = null;
        }

        /// <summary>
        /// Both layers are checked before pushing, so a repeated call from resume or resource
        /// completion never pushes a layer twice. Tips and prompts are then raised above the new
        /// layers.
        /// </summary>
        protected void InitLayerState()
        {
            if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.MainLayer);
            }
            if (m_itemModelViewLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_itemModelViewLayer);
            }
            CommonUIUtil.BringTipWindowAndPromptToTop();
        }

        private string GetShipModelResPath()
        {
            if (m_currMode == NewShipGetUITask.UIMode_StaticShip)
            {
                return CommonLogicUtil.GetShipArtLOD0ResFullPath("Assets/GameProject/RuntimeAssets/Ships/", m_newGetStaticShip.GetShipConfInfo().ArtResource);
            }
            else
            {
                return CommonLogicUtil.GetShipArtLOD0ResFullPath("Assets/GameProject/RuntimeAssets/Ships/", m_newGetShipConfigInfo.ArtResource);
            }
        }

        /// <summary>
        /// If the path is not in the cache, the model found on an earlier call is returned, which
        /// is null if none was ever found.
        /// </summary>
        private GameObject GetShipModelAsset()
        {
            UnityEngine.Object shipModelAsset;
            string resPath = this.GetShipModelResPath();
            if (m_dynamicResCacheDict.TryGetValue(resPath, out shipModelAsset))
            {
                m_cachedShipModelGo = shipModelAsset as GameObject;
            }

            return m_cachedShipModelGo;
        }

        /// <summary>
        /// The bounds start with zero size at the root position and grow to cover the first
        /// SkinnedMeshRenderer, including one on an inactive child. Engine trails, flares and
        /// flames are switched off so the ship shows no engine effects.
        /// </summary>
        private Bounds PrepareShipViewModel(GameObject go)
        {
            Bounds bounds = new Bounds(
                go.transform.position,
                Vector3.zero);

            SkinnedMeshRenderer meshRenderer = go.GetComponentInChildren<SkinnedMeshRenderer>(true);
            if (meshRenderer != null)
            {
                bounds.Encapsulate(meshRenderer.bounds);
            }

            //隐藏推进引擎效果
            PrefabShipEngineEffectDesc prefabShipEngineEffectDesc = go.GetComponentInChildren<PrefabShipEngineEffectDesc>();
            if (prefabShipEngineEffectDesc != null)
            {
                foreach (TrailRenderer trailRenderer in prefabShipEngineEffectDesc.TrailList)
                {
                    trailRenderer.enabled = false;
                }

                foreach (Renderer rendererFlare in prefabShipEngineEffectDesc.FlareList)
                {
                    rendererFlare.enabled = false;
                }

                foreach (MeshRenderer meshRendererFlame in prefabShipEngineEffectDesc.FlameList)
                {
                    if(meshRendererFlame != null)
                    {
                        meshRendererFlame.enabled = false;
                    }
                    
                }
            }

            return bounds;
        }

        /// <summary>
        /// Computes the same bounds as PrepareShipViewModel but leaves engine effects as they are.
        /// </summary>
        private Bounds PrefabItemViewModel(GameObject go)
        {
            Bounds bounds = new Bounds(
                go.transform.position,
                Vector3.zero);

            SkinnedMeshRenderer meshRenderer = go.GetComponentInChildren<SkinnedMeshRenderer>(true);
            if (meshRenderer != null)
            {
                bounds.Encapsulate(meshRenderer.bounds);
            }

            return bounds;
        }

        /// <summary>
        /// Set only through RegisterBGButtonEvent and cleared in OnStop; it runs after the close
        /// process has paused the task.
        /// </summary>
        public event Action EventOnBGButtonClick;

        /// <summary>
        /// These keys must match between the starters and the UpdateDataCache readers.
        /// </summary>
        public const string ParamKey_StaticShip = "StaticShip";
        public const string ParamKey_ShipConfigId = "ShipConfigId";

        /// <summary>
        /// These mode strings are registered in InitlizeBeforeManagerStartIt and compared
        /// throughout to choose ship-object or config-id handling.
        /// </summary>
        public const string UIMode_StaticShip = "StaticShipMode";
        public const string UIMode_ShipItem = "ShipItemMode";

        private NewShipGetUIController m_mainCtrl;
        private ThreeDModelViewController m_itemModelViewCtrl;

        /// <summary>
        /// Static-ship mode fills only the ship field, and ship-item mode fills the id and config
        /// fields.
        /// </summary>
        private ILBStaticPlayerShip m_newGetStaticShip;
        private int m_newGetShipConfigId;
        private ConfigDataSpaceShipInfo m_newGetShipConfigInfo;
        /// <summary>
        /// Holds the last prefab found in the resource cache, so GetShipModelAsset can return it on
        /// later lookups that miss.
        /// </summary>
        private GameObject m_cachedShipModelGo;

        /// <summary>
        /// -1 means no high slot is selected. Together with m_currFakeItem it decides whether a
        /// slot click opens or closes the info panel.
        /// </summary>
        private int m_selHighSlotIndex;
        private ItemSimpleInfoUITask m_itemSimpleInfoUITask;
        private FakeLBStoreItem m_currFakeItem;

        /// <summary>
        /// Order matters: m_itemModelViewLayer reads m_layerArray[1], which matches the second
        /// entry here.
        /// </summary>
        private LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc{m_layerName = UIModuleDefine.MainLayerName, m_resPath=UIModuleDefine.MainLayerAssetPath},
            new LayerDesc { m_layerName = UIModuleDefine.ThreeDModelViewLayerName, m_resPath = UIModuleDefine.ThreeDModelViewLayerAssetPath},
        };

        /// <summary>
        /// Each controller names its layer by index, and InitAllUIControllers casts entries 0 and 1
        /// in this same order.
        /// </summary>
        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc{ m_ctrlName = UIModuleDefine.NewShipGetUIControllerName, m_ctrlPath=UIModuleDefine.NewShipGetUIControllerAssetPath, 
                m_layerDescIdx = (int)LayerDescIndexDefine.MainLayer  },
            new UIControllerDesc{ m_ctrlName = UIModuleDefine.ThreeDModelView3DModelUIControllerName, m_ctrlPath=UIModuleDefine.ThreeDModelView3DModelUIControllerAssetPath,
                m_layerDescIdx = (int)LayerDescIndexDefine.ThreeDModelView },
        };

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

        /// <summary>
        /// The 3D model view layer, which InitLayerState pushes alongside the main layer.
        /// </summary>
        private SceneLayerBase m_itemModelViewLayer
        {
            get
            {
                return m_layerArray[1];
            }
        }
    }
}
