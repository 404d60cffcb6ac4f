/*
 * Shows a guild flagship's 3D model in a hangar background scene layer, with a camera skybox taken
 * from a solar system's template config. Callers start or retarget it by writing a ship and a
 * solar system id into the UI intent. The update pipeline compares these with the cached values
 * and raises two change flags. It then collects the ship resources and the skybox path, loads them
 * into the dynamic resource cache, and in UpdateView hands the prefab and skybox material to the
 * single ShipModelOverviewUIController. The flags stay set until ClearContextOnUpdateViewEnd, so
 * each pipeline run rebuilds only what changed.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.SolarSystem;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildFlagShipHangarBGUITask : UITaskBase
    {
        /// <summary>
        /// Re-raised from the controller's long-press events through OnLongPressed and
        /// OnLongPressRelease, so outside code can subscribe on the task without touching the
        /// controller.
        /// </summary>
        public event Action EventOnLongPressd;
        public event Action EventOnLongPressReleased;

        /// <summary>
        /// The name argument is ignored; the task is always registered as TaskName, which the
        /// static pause and resume helpers rely on to find it. The ship flag starts true so the
        /// first pipeline run builds the model even when no ship is selected.
        /// </summary>
        public GuildFlagShipHangarBGUITask(string name)
            : base(GuildFlagShipHangarBGUITask.TaskName)
        {
            this.m_isSelectShipChanged = true;
        }

        /// <summary>
        /// Raises both change flags so the next pipeline run rebuilds the model and reapplies the
        /// skybox, even if the intent still holds the same ship and system id. The cached ship
        /// itself is kept.
        /// </summary>
        public void ClearShipModel()
        {
            if (this.m_mainCtrl != null)
            {
                this.m_mainCtrl.Clear3DModel();
            }

            this.m_isSelectShipChanged = true;
            this.m_isSelectHangarSolarSystemIdChanged = true;
        }

        /// <summary>
        /// The ship goes into the intent under the same key that GetCurrShipFromUIIntent reads
        /// back. The result is null if the started task is not of this type.
        /// </summary>
        public static GuildFlagShipHangarBGUITask StartGuildFlagShipHangarBGUITask(ILBStaticFlagShip ship, int solarSystemId, Action redirectPipLineOnLoadAllResCompleted)
        {
            UIIntentCustom intent = new UIIntentCustom(GuildFlagShipHangarBGUITask.TaskName, null);
            intent.SetParam(ParamKeySelectHangarShip, ship);
            intent.SetParam(GuildFlagShipHangarBGUITask.ParamKeySelectHangarSolarSystemId, solarSystemId);
            return UIManager.Instance.StartUITask(intent, false, false, redirectPipLineOnLoadAllResCompleted) as GuildFlagShipHangarBGUITask;
        }

        protected override void OnPause()
        {
            // Dropping the cached ship makes the next IsNeedUpdateDataCache see a different ship,
            // and makes UpdateDataCache set the IsStartOrResume mask, so resuming rebuilds the
            // model cleared below.
            this.m_currSelectShip = null;
            this.m_currShipResPath = string.Empty;
            if (this.m_mainCtrl != null)
            {
                this.m_mainCtrl.Clear3DModel();
            }

            base.OnPause();
        }

        protected override void OnStop()
        {
            this.m_currSelectShip = null;
            this.m_currShipResPath = string.Empty;
            if (this.m_mainCtrl != null)
            {
                this.m_mainCtrl.Clear3DModel();
            }

            base.OnStop();
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The background layer may have been popped while paused, so it is pushed back before
            // the base resume runs its pipeline.
            if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.MainLayer);
            }

            return base.OnResume(intent, onPipelineEnd);
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // Ships are compared by reference, so a different object describing the same ship
            // still counts as a change.
            ILBStaticShip selectShip = this.GetCurrShipFromUIIntent();
            if (this.m_currSelectShip != selectShip)
            {
                this.m_isSelectShipChanged = true;
            }

            int solarSystemId = this.GetHangarSolarSystemIdFromIntent();
            if (solarSystemId != this.m_currSelectHangarSolarSystemId)
            {
                this.m_isSelectHangarSolarSystemIdChanged = true;
            }

            // Flags are only ever set here, never cleared, so a change seen by an earlier run
            // survives until a view update completes.
            return this.m_isSelectShipChanged || this.m_isSelectHangarSolarSystemIdChanged;
        }

        protected override void UpdateDataCache()
        {
            // Checked before the ship is overwritten: a null cached ship means a first start or a
            // run after pause or stop, which is what the IsStartOrResume mask marks.
            if (this.m_currSelectShip == null)
            {
                this.EnablePipelineStateMask(PipeLineStateMaskType.IsStartOrResume);
            }

            this.m_currSelectShip = this.GetCurrShipFromUIIntent();
            this.m_currSelectHangarSolarSystemId = this.GetHangarSolarSystemIdFromIntent();
            // The lookup can return null when the system info is not loaded yet; SetSkyBoxResPath
            // then leaves the skybox path null and StartLoadDynamicRes fetches the info
            // asynchronously.
            GDBSolarSystemInfo solarSystem = this.PlayerCtx.GDBDataLoader.GetGDBSolarSystemInfo(this.m_currSelectHangarSolarSystemId);
            this.SetSkyBoxResPath(solarSystem);
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            // True when a ship is selected, a ship resource path is held, or the solar system
            // changed, so a change of system alone still triggers a load for its skybox.
            return this.m_currSelectShip != null || !string.IsNullOrEmpty(this.m_currShipResPath) || this.m_isSelectHangarSolarSystemIdChanged;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = this.CollectDynamicResForLoadFromShipList();
            // The skybox is added only when the system changed and its path resolved, so an
            // unchanged system does not reload its skybox.
            if (this.m_isSelectHangarSolarSystemIdChanged && !string.IsNullOrEmpty(this.m_currSolarSystemSkyBoxResPath))
            {
                resPathList.Add(this.m_currSolarSystemSkyBoxResPath);
            }

            return resPathList;
        }

        protected override void StartLoadDynamicRes()
        {
            // When the info is already cached, the skybox path set in UpdateDataCache is complete
            // and the plain base load is enough.
            GDBSolarSystemInfo solarSystem = this.PlayerCtx.GDBDataLoader.GetGDBSolarSystemInfo(this.m_currSelectHangarSolarSystemId);
            if (solarSystem == null)
            {
                // Raised before the asynchronous request and lowered only after the skybox load
                // ends, or right away when there is no skybox path. Each branch below then calls
                // OnLoadDynamicResCompleted itself.
                ++this.m_loadingDynamicResCorutineCount;
                this.PlayerCtx.GDBDataLoader.GetGDBSolarSystemInfoAsync(this.m_currSelectHangarSolarSystemId, delegate(GDBSolarSystemInfo ssInfo)
                {
                    solarSystem = ssInfo;
                    this.SetSkyBoxResPath(solarSystem);
                    // The base load is started once the system info arrives, so the skybox path
                    // collected for loading reflects the resolved system, and before the counter
                    // drops below, so the load is not taken as finished without the ship model.
                    base.StartLoadDynamicRes();
                    if (!string.IsNullOrEmpty(this.m_currSolarSystemSkyBoxResPath))
                    {
                        // The skybox is loaded separately into the same cache that UpdateView
                        // reads, keyed by its path.
                        HashSet<string> resSet = new HashSet<string>
                    {
                        this.m_currSolarSystemSkyBoxResPath
                    };

                        ResourceManager.Instance.StartLoadAssetsCorutine(resSet, this.m_dynamicResCacheDict, delegate
                        {
                            --this.m_loadingDynamicResCorutineCount;
                            this.OnLoadDynamicResCompleted();
                        }, false);
                    }
                    else
                    {
                        --this.m_loadingDynamicResCorutineCount;
                        this.OnLoadDynamicResCompleted();
                    }
                });
            }
            else
            {
                base.StartLoadDynamicRes();
            }
        }

        private List<string> CollectDynamicResForLoadFromShipList()
        {
            List<string> resPathList = new List<string>();
            // The ship must be an LBStaticFlagShipClient or the cast throws. The LOD0 art path is
            // added explicitly because GetShipModelAssetByShip later looks the model up by that
            // exact path.
            if (this.m_currSelectShip != null)
            {
                var lbStatic = ((LBStaticFlagShipClient)this.m_currSelectShip).GetLBResouce();
                lbStatic.CollectAllResources(resPathList);
                resPathList.Add(lbStatic.GetArtLOD0ResourcePath());
            }
            return resPathList;
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Only one controller is described in m_uiCtrlDescArray, so index 0 is the
            // ShipModelOverviewUIController attached at the layer root. If the cast fails,
            // m_mainCtrl stays null and no long-press events are relayed.
            if (this.m_uiCtrlArray.Length != 0)
            {
                this.m_mainCtrl = this.m_uiCtrlArray[0] as ShipModelOverviewUIController;
                if (this.m_mainCtrl != null)
                {
                    this.m_mainCtrl.EventOnLongPressd += this.OnLongPressed;
                    this.m_mainCtrl.EventOnLongPressReleased += this.OnLongPressRelease;
                }
            }
        }

        protected void InitLayerStateOnUpdateView()
        {
            // Same layer check as in OnResume, for use when a view update runs with the layer out
            // of the scene stack.
            if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.MainLayer);
            }
        }


        protected override void UpdateView()
        {
            // m_mainCtrl is used without a null check, so the controller must have been created by
            // InitAllUIControllers before any view update.
            if (this.m_isSelectShipChanged)
            {
                if (this.m_currSelectShip != null)
                {
                    // PrepareShipViewModel is passed as a callback that the controller calls with
                    // the model GameObject. Without a ship, the controller is initialised with no
                    // model.
                    this.m_mainCtrl.InitWith3DModelPrefab(ShipModelOverviewUIController.ShipModelOverviewMode.FlagShipHangarMode,
                        this.GetShipModelAssetByShip(this.m_currSelectShip), this.PrepareShipViewModel, false);
                }
                else
                {
                    this.m_mainCtrl.InitWith3DModelPrefab(ShipModelOverviewUIController.ShipModelOverviewMode.FlagShipHangarMode);
                }
            }

            if (this.m_isSelectHangarSolarSystemIdChanged)
            {
                UnityEngine.Object asset;
                // A null skybox path is replaced by an empty key for the lookup. When nothing is
                // found, asset stays null and the camera gets a null material.
                this.m_dynamicResCacheDict.TryGetValue(this.m_currSolarSystemSkyBoxResPath ?? string.Empty, out asset);
                this.m_mainCtrl.SetCameraSkyBox(asset as Material);
            }
        }

        protected override void ClearContextOnUpdateViewEnd()
        {
            // Runs after UpdateView has applied both changes, so clearing the flags here keeps
            // later runs from rebuilding the model or skybox until the intent changes again or
            // ClearShipModel is called.
            base.ClearContextOnUpdateViewEnd();
            this.m_isSelectShipChanged = false;
            this.m_isSelectHangarSolarSystemIdChanged = false;
        }

        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            // The enum's ordinal is passed as the int state: IsNeedResetRotation is 0 and
            // IsStartOrResume is 1.
            return this.m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            this.m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        protected void OnLongPressed()
        {
            // The null check covers the case where nothing has subscribed to the task's event.
            if (this.EventOnLongPressd != null)
            {
                this.EventOnLongPressd();
            }
        }

        protected void OnLongPressRelease()
        {
            if (this.EventOnLongPressReleased != null)
            {
                this.EventOnLongPressReleased();
            }
        }


        public static void PauseGuildFlagShipHangarBgTask()
        {
            // Does nothing when no task with TaskName is found.
            UITaskBase uiTask = UIManager.Instance.FindUITaskWithName(GuildFlagShipHangarBGUITask.TaskName, true);
            if (uiTask != null)
            {
                uiTask.Pause();
            }
        }


        public static void ResumeGuildFlagShipHangarBgTask()
        {
            UITaskBase uiTask = UIManager.Instance.FindUITaskWithName(GuildFlagShipHangarBGUITask.TaskName, true);
            if (uiTask != null)
            {
                uiTask.Resume(null);
            }
        }

        public void SetCurrSelectHangarShip(ILBStaticShip ship, int solarSystemId,
            bool needResetRotation = false)
        {
            // Without a current intent the task has not been started, and the call does nothing.
            // The intent must be a UIIntentCustom or the cast throws.
            if (this.m_currIntent != null)
            {
                UIIntentCustom currIntentCustom = (UIIntentCustom)this.m_currIntent;
                currIntentCustom.SetParam(GuildFlagShipHangarBGUITask.ParamKeySelectHangarShip, ship);
                currIntentCustom.SetParam(GuildFlagShipHangarBGUITask.ParamKeySelectHangarSolarSystemId,
                    solarSystemId);
                if (needResetRotation)
                {
                    // The mask is added before the pipeline starts so that this run carries the
                    // rotation reset.
                    this.EnablePipelineStateMask(PipeLineStateMaskType.IsNeedResetRotation);
                }

                // Reruns the pipeline with the edited intent. IsNeedUpdateDataCache then compares
                // the new ship and system id with the cached ones to decide what to reload.
                this.StartUpdatePipeLine(currIntentCustom);
            }
        }

        protected ILBStaticShip GetCurrShipFromUIIntent()
        {
            // The current intent must be a UIIntentCustom; otherwise the as-cast gives null and
            // the call throws. The same holds for the two getters below.
            return (this.m_currIntent as UIIntentCustom).GetClassParam<ILBStaticShip>(ParamKeySelectHangarShip);
        }

        protected string GetShipResPathFromIntent()
        {
            return (this.m_currIntent as UIIntentCustom).GetClassParam<string>(ParamKeySelectShipResPath);
        }

        protected int GetHangarSolarSystemIdFromIntent()
        {
            return (this.m_currIntent as UIIntentCustom).GetStructParam<int>(ParamKeySelectHangarSolarSystemId);
        }

        protected GameObject GetShipModelAssetByShip(ILBStaticShip lbShip)
        {
            // Uses the same LOD0 path that CollectDynamicResForLoadFromShipList queued, so this
            // returns null until that load has finished.
            var lbStatic = ((LBStaticFlagShipClient)lbShip).GetLBResouce();
            string shipResPath = lbStatic.GetArtLOD0ResourcePath();
            return this.GetShipModelAssetByResPath(shipResPath);
        }

        protected GameObject GetShipModelAssetByResPath(string shipResPath)
        {
            UnityEngine.Object asset;
            if (this.m_dynamicResCacheDict.TryGetValue(shipResPath, out asset))
            {
                return asset as GameObject;
            }

            return null;
        }

        protected GameObject GetWeaponAssetByResPath(string resPath)
        {
            UnityEngine.Object asset;
            if (this.m_dynamicResCacheDict.TryGetValue(resPath, out asset))
            {
                // The cached weapon asset is treated as a prefab carrying a
                // PrefabResourceContainer, and the model comes from its nested "WeaponLOD0Asset"
                // entry. The result is null when the path is not cached or there is no container.
                var container =  (asset as GameObject).GetComponent<PrefabResourceContainer>();
                if (container != null)
                {
                    return container.GetAsset<GameObject>("WeaponLOD0Asset");
                }
            }

            return null;
        }

        /// <summary>
        /// Called by the controller with the instantiated model. It freezes engine effects and
        /// animation, equips high-slot weapons, and returns the prefab scale with the bounds.
        /// Example: a root at the origin and skinned bounds centred at (0,0,5) with size (2,2,2)
        /// give a box from (-1,-1,0) to (1,1,6), centred at (0,0,3) with size (2,2,6).
        /// </summary>
        KeyValuePair<float, Bounds> PrepareShipViewModel(GameObject go)
        {
            // The box starts with zero size at the root position, so the root is always inside the
            // result even when the mesh is offset from it.
            Bounds shipBounds = new Bounds(go.transform.position, Vector3.zero);
            // The true argument includes inactive children, so the mesh bounds are used even when
            // the mesh object is disabled. The effect, animator and desc lookups below omit it and
            // only find active objects.
            SkinnedMeshRenderer skinnedMeshRenderer = go.GetComponentInChildren<SkinnedMeshRenderer>(true);
            if (skinnedMeshRenderer != null)
            {
                shipBounds.Encapsulate(skinnedMeshRenderer.bounds);
            }

            PrefabShipEngineEffectDesc engineEffectDesc = go.GetComponentInChildren<PrefabShipEngineEffectDesc>();
            if(engineEffectDesc!= null)
            {
                foreach (TrailRenderer trailRenderer in engineEffectDesc.TrailList)
                {
                    if (trailRenderer != null)
                    {
                        trailRenderer.enabled = false;
                    }
                }
                foreach (Renderer flare in engineEffectDesc.FlareList)
                {
                    if (flare != null)
                    {
                        flare.enabled = false;
                    }
                }
                foreach (MeshRenderer flame in engineEffectDesc.FlameList)
                {
                    if (flame != null)
                    {
                        flame.enabled = false;
                    }
                }
            }

            Animator animator = go.GetComponentInChildren<Animator>();
            if(animator != null)
            {
                animator.enabled = false;
            }

            // Defaults to 1 when the model has no PrefabShipDesc.
            float shipScale = 1;
            PrefabShipDesc shipDesc = go.GetComponentInChildren<PrefabShipDesc>();
            if (shipDesc != null)
            {
                shipScale = shipDesc.m_shipScale;
            }

            if (this.m_currSelectShip != null)
            {
                // Each high slot group index i gets its weapon model mounted at index i. An empty
                // or non-weapon slot yields an empty path, and the lookup then normally returns
                // null.
                int count = m_currSelectShip.GetLBWeaponEquip().GetHighSlotGroupCount();
                for (int i = 0; i < count; i++)
                {
                    LBStaticWeaponEquipSlotGroup lBStaticWeaponEquipSlotGroup = m_currSelectShip.GetLBWeaponEquip().GetHighSlotGroup(i);
                    string resPath = GetWeaponEquipArtResource(lBStaticWeaponEquipSlotGroup, m_currSelectShip.GetShipConfInfo().GrandFaction);
                    var asset = GetWeaponAssetByResPath(resPath);
                    m_mainCtrl.EquipWeaponToShip(asset, i);
                }
            }

            return new KeyValuePair<float, Bounds>(shipScale, shipBounds);
        }

        private string GetWeaponEquipArtResource(LBStaticWeaponEquipSlotGroup lbStaticGroup, GrandFaction grandFaction)
        {
            // A config id of 0 marks an empty slot. Only weapon items get an art path, built from
            // the weapons folder, the ship's grand faction and the weapon's ArtResString;
            // equipment and other types get an empty string.
            if (lbStaticGroup.GetItemConfId() == 0)
            {
                return string.Empty;
            }
            else if (lbStaticGroup.GetItemType() == StoreItemType.StoreItemType_Weapon)
            {
                return CommonLogicUtil.GetWeaponArtResFullPath("Assets/GameProject/RuntimeAssets/ShipParts/Weapons/", grandFaction, lbStaticGroup.GetConfInfo<ConfigDataWeaponInfo>().ArtResString);
            }
            else if (lbStaticGroup.GetItemType() == StoreItemType.StoreItemType_Equip)
            {
                return string.Empty;
            }

            return string.Empty;
        }

        private void SetSkyBoxResPath(GDBSolarSystemInfo solarSystemInfo)
        {
            // Reset first so a failed lookup leaves no skybox from a previous system. The path
            // stays null when the system info, its template config or its skybox config is
            // missing.
            this.m_currSolarSystemSkyBoxResPath = null;
            if (solarSystemInfo == null)
            {
                return;
            }
            ConfigDataGESolarSystemTemplateInfo config = ConfigDataHelper.ConfigDataLoader.GetConfigDataGESolarSystemTemplateInfo(solarSystemInfo.TemplateId);
            if (config != null)
            {
                    ConfigDataGEOtherResPathDataInfo skyBoxConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataGEOtherResPathDataInfo(config.SkyBoxResID);
                    this.m_currSolarSystemSkyBoxResPath = skyBoxConfig != null ? CommonLogicUtil.GetOtherArtResFullPath(
                            "Assets/GameProject/RuntimeAssets/", skyBoxConfig.ResPath) : null;
            }
        }

        public const string TaskName = "GuildFlagShipHangarBGUITask";

        private ShipModelOverviewUIController m_mainCtrl;


        /// <summary>
        /// Set when the intent's ship differs from m_currSelectShip, and cleared once the view is
        /// updated; it decides whether UpdateView rebuilds the 3D model.
        /// </summary>
        protected bool m_isSelectShipChanged;
        protected ILBStaticShip m_currSelectShip;
        /// <summary>
        /// Same life cycle as the ship flag; it decides whether the skybox is queued for loading
        /// and reapplied to the camera.
        /// </summary>
        protected bool m_isSelectHangarSolarSystemIdChanged;
        protected int m_currSelectHangarSolarSystemId;
        protected string m_currSolarSystemSkyBoxResPath;
        protected int m_updateWeaponGroupIndex;
    
        /// <summary>
        /// Emptied on pause and stop; a non-empty value alone is enough to make
        /// IsNeedLoadDynamicRes return true.
        /// </summary>
        protected string m_currShipResPath;

        public const string ParamKeySelectHangarShip = "SelectStaticShip";
        public const string ParamKeySelectShipResPath = "SelectShipResPath";
        public const string ParamKeySelectHangarSolarSystemId = "SelectHangarSolarSystemId";

        /// <summary>
        /// One non-UI scene layer holding the hangar background prefab, which the controller below
        /// attaches to.
        /// </summary>
        private UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[]
        {
            new UITaskBase.LayerDesc
            {
                m_layerName = "GuildFlagShipHangarBGUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/Ships/Guild_buildings/Guild_Shipyard_Indoor_ABS/GuildShipHangar_BG_Pfb.prefab",
                m_isUILayer = false
            }
        };

        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
     {
            new UITaskBase.UIControllerDesc
            {
                // The attach layer name must match m_layerName above, and "./" attaches the
                // controller to that layer's root.
                m_attachLayerName = "GuildFlagShipHangarBGUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ShipModelOverviewUIController"),
                m_ctrlName = "ShipModelOverviewUIController"
            }
     };

        /// <summary>
        /// Passed to the pipeline context by ordinal through EnablePipelineStateMask and
        /// IsPipelineStateMaskNeedUpdate.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            IsNeedResetRotation,
            IsStartOrResume
        }


        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                // Null when the game's player context is not a ProjectXPlayerContext, in which
                // case the data cache and resource steps would throw.
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        /// <summary>
        /// Read by the base task to build its layers; the controller array below is read the same
        /// way.
        /// </summary>
        protected override UITaskBase.LayerDesc[] LayerDescArray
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
    }
}
