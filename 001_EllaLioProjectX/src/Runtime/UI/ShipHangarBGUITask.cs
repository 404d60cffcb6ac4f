/*
 * Shows a 3D ship model behind hangar and captain screens, and picks what to show from a mode
 * string on the task's intent. Public setters such as SetCurrSelectHangarShip write a ship or a
 * resource path into the current UIIntentCustom. They then set its TargetMode and call
 * StartUpdatePipeLine. The overridden hooks check whether the selection changed, gather the hangar
 * scene and ship resources to load, and pass the loaded prefab to the
 * ShipModelOverviewUIController. The selected ship, the selected path and m_isSelectShipChanged
 * are shared across those hooks. Pausing or stopping empties the selection, so the next selection
 * is handled as a start or resume and resets the model's rotation.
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

namespace EllaLio.ProjectX.Runtime.UI {
    /// <summary>
    /// 飞船框底的Task，用状态栈管理3D模型的显示行为
    /// </summary>
    public class ShipHangarBGUITask : UITaskBase {
        /// <summary>
        /// Intent parameter keys: the hangar ship object, a ship prefab path for the captain modes,
        /// and a weapon high-slot group index.
        /// </summary>
        public static string ParamKey_SelectHangarShip = "SelectStaticShip";
        public static string ParamKey_SelectShipResPath = "SelectShipResPath";
        public static string ParamKey_UpdateGroupIndex = "GroupIndex";

        /// <summary>
        /// Re-raised from the controller's long-press event by OnLongPressed, so listeners
        /// subscribe to the task instead of the controller.
        /// </summary>
        public event Action EventOnLongPressd;

        public event Action EventOnLongPressReleased;

        /// <summary>
        /// The task name comes from the type name, which equals TaskName, so the static
        /// Pause/Resume helpers can find this task with FindUITaskWithName.
        /// </summary>
        public ShipHangarBGUITask(string name)
            : base(typeof(ShipHangarBGUITask).Name) {
        }

        /// <summary>
        /// Setting the flag without clearing m_currSelectShip keeps a ShipHangarMode UpdateView
        /// from returning early on an unchanged flag, so the model can be rebuilt for the same
        /// ship.
        /// </summary>
        public void ClearShipModel() {
            if (m_mainCtrl != null) {
                m_mainCtrl.Clear3DModel();
            }
            m_isSelectShipChanged = true;
        }

        public override void InitlizeBeforeManagerStartIt() {
            base.InitlizeBeforeManagerStartIt();
            // ShipHangarMode is passed on its own and the other three mode strings as an array;
            // UpdateWeaponGroup is the only one that needs a ship already selected.
            RegisterModesDefine(
                ShipHangarMode,
                new string[] {
                    UpdateWeaponGroup, CaptainManageMode, CaptainShipManageMode,
                });
        }

        protected override void OnPause() {
            // Emptying the selection makes the next UpdateDataCache see a null ship or empty path
            // and set IsStartOrResume, which in turn forces a rotation reset.
            m_currSelectShip = null;
            m_currShipResPath = string.Empty;
            if (m_mainCtrl != null) {
                m_mainCtrl.Clear3DModel();
            }
            base.OnPause();
        }

        protected override void OnStop() {
            // Same clearing as OnPause, so a task started again behaves like a first show.
            m_currSelectShip = null;
            m_currShipResPath = string.Empty;
            if (m_mainCtrl != null) {
                m_mainCtrl.Clear3DModel();
            }
            base.OnStop();
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd) {
            // The 3D layer is pushed only when it is not already in the scene stack, so resuming
            // twice does not push it twice.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack) {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Returns true only when the intent holds something new for the current mode; each true in
        /// a ship or path case also sets m_isSelectShipChanged for UpdateView.
        /// </summary>
        protected override bool IsNeedUpdateDataCache() {
            switch (m_currMode) {
                case ShipHangarMode: {
                        var ship = this.GetCurrShipFromUIIntent();
                        // Reference comparison: the same ship object passed again is not a change,
                        // even after its data changed.
                        if (m_currSelectShip != ship) {
                            m_isSelectShipChanged = true;
                            return true;
                        }
                    }
                    break;
                case UpdateWeaponGroup:
                    {
                        // A weapon group update always refreshes, because the group index is new
                        // on each call and the ship is unchanged.
                        return true;
                    }
                case CaptainManageMode:
                case CaptainShipManageMode: {
                        var shipResPath = this.GetShipResPathFromIntent();
                        // String != compares by value, so an equal path from a new string does not
                        // count as a change. A missing parameter reads as empty; for example,
                        // stored "" against a missing key is not a change.
                        if (shipResPath != m_currShipResPath) {
                            m_isSelectShipChanged = true;
                            return true;
                        }
                    }
                    break;
            }
            return false;
        }

        protected override void UpdateDataCache() {
            switch (m_currMode) {
                case ShipHangarMode: {
                        // A null previous ship means the first selection since start, pause or
                        // stop, so the start/resume mask is set before the new ship is stored.
                        if (m_currSelectShip == null) {
                            EnablePipelineStateMask(PipeLineStateMaskType.IsStartOrResume);
                        }
                        m_currSelectShip = this.GetCurrShipFromUIIntent();
                    }
                    break;
                case UpdateWeaponGroup: {
                        // Reads the index that UpdateCurrSelectHangarShipWeaponGroup stored. The
                        // cast assumes the intent is a UIIntentCustom.
                        m_updateWeaponGroupIndex = (m_currIntent as UIIntentCustom).GetStructParam<int>(ParamKey_UpdateGroupIndex);
                    }
                    break;
                case CaptainManageMode:
                case CaptainShipManageMode: {
                        // Same first-selection check as the hangar case, using an empty path in
                        // place of a null ship.
                        if (string.IsNullOrEmpty(m_currShipResPath)) {
                            EnablePipelineStateMask(PipeLineStateMaskType.IsStartOrResume);
                        }
                        m_currShipResPath = this.GetShipResPathFromIntent();
                    }
                    break;
            }
        }

        /// <summary>
        /// Sets the hangar scene's prefab path on the single layer description before the base
        /// class collects it. The path comes from the current space station's art name, and a fixed
        /// prefab is used with an error log when that name is empty.
        /// </summary>
        protected override List<LayerDesc> CollectAllStaticResDescForLoad() {
            var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (string.IsNullOrEmpty(projectXPlayerContext.CurrClentSpaceStationContext.ResInfo.ShipHangarArtResName)) {
                Debug.LogError("ShipHangarBGTask CollectAllStaticResDescForLoad error: CurrClentSpaceStationContext.ResInfo.ShipHangarArtResName is null");
                m_layerDescArray[0].m_layerResPath = "Assets/GameProject/RuntimeAssets/Scenes/N_Buildings_ABS/N_SpaceStationShowRoom_001/N_SpaceStationShowRoom_001_Pfb.prefab";
            }
            else {
                m_layerDescArray[0].m_layerResPath = CommonLogicUtil.GetSpaceStationArtResFullPath(
                    "Assets/GameProject/RuntimeAssets/Scenes/",
                    projectXPlayerContext.CurrClentSpaceStationContext.ResInfo.ShipHangarArtResName);
            }

            return base.CollectAllStaticResDescForLoad();
        }

        protected override bool IsNeedLoadDynamicRes() {
            // Dynamic loading is skipped when neither a ship nor a path is selected; UpdateView
            // then shows an empty model.
            return m_currSelectShip != null || !string.IsNullOrEmpty(m_currShipResPath);
        }

        protected override List<string> CollectAllDynamicResForLoad() {
            List<string> resList;

            resList = CollectDynamicResForLoadFromShipList();

            return resList;
        }

        /// <summary>
        /// Collects load paths for the current mode. Ship modes list everything the ship's resource
        /// object collects, plus its LOD0 art path. Captain modes list only the selected prefab
        /// path.
        /// </summary>
        private List<string> CollectDynamicResForLoadFromShipList() {
            List<string> resList = new List<string>();
            switch (m_currMode) {
                case UpdateWeaponGroup:
                case ShipHangarMode: {
                        if (m_currSelectShip != null) {
                            // The cast assumes the selected ship is the client implementation;
                            // GetShipModelAssetByShip makes the same assumption.
                            var lbResouce = (m_currSelectShip as LBStaticPlayerShipClient).GetLBResouce();
                            lbResouce.CollectAllResources(resList);
                            // The LOD0 path is added explicitly because GetShipModelAssetByShip
                            // looks up exactly this path in the loaded cache.
                            resList.Add(lbResouce.GetArtLOD0ResourcePath());
                        }
                    }
                    break;
                case CaptainManageMode:
                case CaptainShipManageMode: {
                        resList.Add(m_currShipResPath);
                    }
                    break;
            }
            return resList;
        }

        protected override void InitAllUIControllers() {
            base.InitAllUIControllers();

            // The only controller description is ShipModelOverviewUIController, so index 0 is the
            // main controller. Its long-press events are forwarded through this task's events.
            if (m_uiCtrlArray.Length > 0) {
                m_mainCtrl = m_uiCtrlArray[0] as ShipModelOverviewUIController;
                m_mainCtrl.EventOnLongPressd += OnLongPressed;
                m_mainCtrl.EventOnLongPressReleased += OnLongPressRelease;
            }
        }

        /// <summary>
        /// Same layer push as OnResume.
        /// </summary>
        protected void InitLayerStateOnUpdateView() {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack) {
                SceneManager.Instance.PushLayer(MainLayer);
            }
        }

        /// <summary>
        /// Builds or updates the model for the current mode. Captain modes rebuild on every pass;
        /// the hangar mode rebuilds only when the selection flag is set.
        /// </summary>
        protected override void UpdateView() {
            switch (m_currMode) {
                case ShipHangarMode: {
                        if (m_isSelectShipChanged == false) {
                            return;
                        }
                        else {
                            if (m_currSelectShip != null) {
                                var isStartOrResume = IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsStartOrResume);
                                // Rotation resets when a caller asked for it or on the first show
                                // after start or resume. For example,
                                // SetCurrSelectHangarShip(ship, false) right after a pause still
                                // resets, because UpdateDataCache set IsStartOrResume.
                                var needResetRotation = IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsNeedResetRotation) || isStartOrResume;
                                // PrepareShipViewModel is a callback the controller runs on the
                                // model instance; it returns scale and bounds and fits weapons.
                                m_mainCtrl.InitWith3DModelPrefab(ShipModelOverviewUIController.ShipModelOverviewMode.ShipHangarMode, GetShipModelAssetByShip(m_currSelectShip), PrepareShipViewModel, needResetRotation, isStartOrResume);
                                m_mainCtrl.BlockInput(false);
                            }
                            else {
                                // No ship: the controller gets no prefab and no callback, which
                                // shows an empty view.
                                m_mainCtrl.InitWith3DModelPrefab(ShipModelOverviewUIController.ShipModelOverviewMode.ShipHangarMode, null, null);
                            }
                        }
                    };
                    break;
                case UpdateWeaponGroup: {
                        // Changes only the weapon at one group index on the model already shown,
                        // instead of rebuilding the ship. It needs m_currSelectShip, which
                        // UpdateCurrSelectHangarShipWeaponGroup checks before starting the
                        // pipeline.
                        var lbStaticGroup = m_currSelectShip.GetLBWeaponEquip().GetHighSlotGroup(m_updateWeaponGroupIndex);
                        var artResPath = GetWeaponEquipArtResource(
                            lbStaticGroup,
                            m_currSelectShip.GetShipConfInfo().GrandFaction);

                        // Returns null when the slot is empty or the art was not loaded, and that
                        // null is passed to the controller.
                        var weaponGo = GetWeaponAssetByResPath(artResPath);
                        m_mainCtrl.EquipWeaponToShip(weaponGo, m_updateWeaponGroupIndex);
                    }
                    break;
                case CaptainManageMode: {
                        if (!string.IsNullOrEmpty(m_currShipResPath)) {
                            var isStartOrResume = IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsStartOrResume);
                            var needResetRotation = IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsNeedResetRotation) || isStartOrResume;
                            m_mainCtrl.InitWith3DModelPrefab(ShipModelOverviewUIController.ShipModelOverviewMode.CaptainManageMode, GetShipModelAssetByResPath(m_currShipResPath), PrepareShipViewModel, needResetRotation, isStartOrResume);
                            // Captain manage mode shows the model with input blocked; the other
                            // two modes enable input.
                            m_mainCtrl.BlockInput(true);
                        }
                        else {
                            m_mainCtrl.InitWith3DModelPrefab(ShipModelOverviewUIController.ShipModelOverviewMode.CaptainManageMode, null, null);
                        }
                    }
                    break;
                case CaptainShipManageMode: {
                        if (!string.IsNullOrEmpty(m_currShipResPath)) {
                            var isStartOrResume = IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsStartOrResume);
                            var needResetRotation = IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsNeedResetRotation) || isStartOrResume;
                            m_mainCtrl.InitWith3DModelPrefab(ShipModelOverviewUIController.ShipModelOverviewMode.CaptainShipManageMode, GetShipModelAssetByResPath(m_currShipResPath), PrepareShipViewModel, needResetRotation, isStartOrResume);
                            m_mainCtrl.BlockInput(false);
                        }
                        else {
                            m_mainCtrl.InitWith3DModelPrefab(ShipModelOverviewUIController.ShipModelOverviewMode.CaptainShipManageMode, null, null);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Clearing the flag after each view pass means the next pass redraws the hangar ship only
        /// if a data check or ClearShipModel sets it again.
        /// </summary>
        protected override void ClearContextOnUpdateViewEnd() {
            base.ClearContextOnUpdateViewEnd();

            m_isSelectShipChanged = false;
        }

        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state) {
            // The enum value is cast to int as the mask key for the current pipeline context; the
            // masks belong to that context, not to the task.
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        protected void EnablePipelineStateMask(PipeLineStateMaskType state) {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        protected void OnLongPressed() {
            if (EventOnLongPressd != null) {
                EventOnLongPressd();
            }
        }

        protected void OnLongPressRelease() {
            if (EventOnLongPressReleased != null) {
                EventOnLongPressReleased();
            }
        }

        public static void PauseShipHangarBgTask() {
            // Both static helpers do nothing when no task with TaskName is found.
            UITaskBase bgTask = UIManager.Instance.FindUITaskWithName(TaskName, true);
            if (bgTask != null) {
                bgTask.Pause();
            }
        }

        public static void ResumeShipHangarBgTask() {
            UITaskBase bgTask = UIManager.Instance.FindUITaskWithName(TaskName, true);
            if (bgTask != null) {
                // Resumes with no intent or callback; OnResume pushes the layer again.
                bgTask.Resume(null, null);
            }
        }

        /// <summary>
        /// Only takes effect once the task has an intent. It rewrites that same intent in place to
        /// hangar mode with the new ship, then restarts the pipeline.
        /// </summary>
        public void SetCurrSelectHangarShip(ILBStaticPlayerShip ship, bool needResetRotation = false) {
            if (m_currIntent != null) {
                var currIntent = m_currIntent as UIIntentCustom;
                currIntent.TargetMode = ShipHangarMode;
                currIntent.SetParam(ShipHangarBGUITask.ParamKey_SelectHangarShip, ship);
                if (needResetRotation) {
                    EnablePipelineStateMask(PipeLineStateMaskType.IsNeedResetRotation);
                }
                StartUpdatePipeLine(currIntent);
            }
        }

        public void UpdateCurrSelectHangarShipWeaponGroup(int groupIndex) {
            // Weapon groups belong to the selected ship, so nothing happens before a ship is
            // chosen.
            if (m_currSelectShip == null) { return; }
            if (m_currIntent != null) {
                var currIntent = m_currIntent as UIIntentCustom;
                currIntent.TargetMode = UpdateWeaponGroup;
                currIntent.SetParam(ShipHangarBGUITask.ParamKey_UpdateGroupIndex, groupIndex);
                StartUpdatePipeLine(currIntent);
            }
        }

        /// <summary>
        /// Unlike the hangar setter, this uses CurrentIntent without a null check and always asks
        /// for a rotation reset.
        /// </summary>
        public void UpdateCaptainManageBGShip(string shipResPath) {
            CurrentIntent.TargetMode = CaptainManageMode;
            (CurrentIntent as UIIntentCustom).SetParam(ShipHangarBGUITask.ParamKey_SelectShipResPath, shipResPath);
            EnablePipelineStateMask(PipeLineStateMaskType.IsNeedResetRotation);
            StartUpdatePipeLine(CurrentIntent);
        }

        public void UpdateCaptainShipManageBGShip(string shipResPath = null) {
            CurrentIntent.TargetMode = CaptainShipManageMode;

            // A null or empty argument keeps the path already stored in the intent, so only the
            // mode switches. IsNeedUpdateDataCache then finds no path change.
            if (!string.IsNullOrEmpty(shipResPath)) {
                (CurrentIntent as UIIntentCustom).SetParam(ShipHangarBGUITask.ParamKey_SelectShipResPath, shipResPath);
            }

            EnablePipelineStateMask(PipeLineStateMaskType.IsNeedResetRotation);
            StartUpdatePipeLine(CurrentIntent);
        }

        public void BlockInput(bool islock) {
            if (m_mainCtrl != null) {
                m_mainCtrl.BlockInput(islock);
            }
        }

        /// <summary>
        /// Resets the camera for the current display mode. UpdateWeaponGroup has no case, so
        /// nothing happens in that mode.
        /// </summary>
        public void ResetShipModelView() {
            switch (m_currMode) {
                case ShipHangarMode: {
                        m_mainCtrl.ResetCameraOffsetAndRotation(ShipModelOverviewUIController.ShipModelOverviewMode.ShipHangarMode, true, false);
                    }
                    break;
                case CaptainManageMode: {
                        m_mainCtrl.ResetCameraOffsetAndRotation(ShipModelOverviewUIController.ShipModelOverviewMode.CaptainManageMode, true, false);
                    }
                    break;
                case CaptainShipManageMode: {
                        m_mainCtrl.ResetCameraOffsetAndRotation(ShipModelOverviewUIController.ShipModelOverviewMode.CaptainShipManageMode, true, false);
                    }
                    break;
            }
        }

        protected ILBStaticPlayerShip GetCurrShipFromUIIntent() {
            var customIntent = m_currIntent as UIIntentCustom;
            // Returns null when the key is missing or the value is not an ILBStaticPlayerShip.
            if (customIntent.TryGetParam(ShipHangarBGUITask.ParamKey_SelectHangarShip, out object ship)) {
                var currSelectShip = ship as ILBStaticPlayerShip;
                return currSelectShip;
            }
            return null;
        }

        protected string GetShipResPathFromIntent() {
            var customIntent = m_currIntent as UIIntentCustom;
            // Returns empty when the key is missing and null when the value is not a string.
            // Callers test with IsNullOrEmpty, so both mean no selection.
            if (customIntent.TryGetParam(ShipHangarBGUITask.ParamKey_SelectShipResPath, out object shipPath)) {
                var shipResPath = shipPath as string;
                return shipResPath;
            }
            return string.Empty;
        }

        protected GameObject GetShipModelAssetByShip(ILBStaticPlayerShip lbShip) {
            var lbShipClient = lbShip as LBStaticPlayerShipClient;
            var lbResource = lbShipClient.GetLBResouce();
            var artResPath = lbResource.GetArtLOD0ResourcePath();
            return GetShipModelAssetByResPath(artResPath);
        }

        /// <summary>
        /// Looks only in the base class's dynamic resource cache and never loads anything. A path
        /// that was not collected and loaded returns null.
        /// </summary>
        protected GameObject GetShipModelAssetByResPath(string shipResPath) {
            UnityEngine.Object resource = null;
            if (m_dynamicResCacheDict.TryGetValue(shipResPath, out resource)) {
                return resource as GameObject;
            }
            return null;
        }

        protected GameObject GetWeaponAssetByResPath(string resPath) {
            UnityEngine.Object resource = null;
            if (m_dynamicResCacheDict.TryGetValue(resPath, out resource)) {
                var weaponPrefabGO = resource as GameObject;
                // The weapon prefab is a container: the model is the asset stored under the
                // "WeaponLOD0Asset" key of its PrefabResourceContainer. A null cached object would
                // throw here.
                var container = weaponPrefabGO.GetComponent<PrefabResourceContainer>();
                if (container != null) {
                    return container.GetAsset<GameObject>("WeaponLOD0Asset");
                }
            }
            return null;
        }

        /// <summary>
        /// Run on the instantiated model. It measures bounds and switches off engine trails,
        /// flares, flames and the animator for a still display. In ship modes it also attaches a
        /// weapon for every high-slot group, then returns the ship scale with the bounds.
        /// </summary>
        private KeyValuePair<float, Bounds> PrepareShipViewModel(GameObject go) {
            // Bounds start as a zero-size box at the model's position, so Encapsulate grows it to
            // cover both that point and the renderer.
            Bounds bounds = new Bounds(go.transform.position, Vector3.zero);
            // GetComponentInChildren returns the first match only, including inactive objects.
            // Only one skinned mesh adds to the bounds; with none, the bounds stay a point.
            var renderers = go.GetComponentInChildren<SkinnedMeshRenderer>(true);
            if (renderers != null) {
                bounds.Encapsulate(renderers.bounds);
            }

            var engineEffectDesc = go.GetComponentInChildren<PrefabShipEngineEffectDesc>();
            if (engineEffectDesc != null) {
                foreach (TrailRenderer renderer in engineEffectDesc.TrailList) {
                    renderer.enabled = false;
                }
                foreach (Renderer renderer in engineEffectDesc.FlareList) {
                    renderer.enabled = false;
                }
                foreach (MeshRenderer renderer in engineEffectDesc.FlameList) {
                    renderer.enabled = false;
                }
            }

            var animator = go.GetComponentInChildren<Animator>();
            if (animator != null) {
                animator.enabled = false;
            }

            // Defaults to 1 when the model has no PrefabShipDesc.
            float shipScale = 1f;
            var shipDesc = go.GetComponentInChildren<PrefabShipDesc>();
            if (shipDesc != null) {
                shipScale = shipDesc.m_shipScale;
            }

            // Captain modes use only a prefab path and may have no m_currSelectShip, so weapons
            // are fitted only in the ship modes.
            if (m_currMode == ShipHangarMode || m_currMode == UpdateWeaponGroup) {
                int groupCount = m_currSelectShip.GetLBWeaponEquip().GetHighSlotGroupCount();
                // One weapon per high-slot group, by group index. For example, a ship with 3
                // groups calls EquipWeaponToShip with 0, 1 and 2, passing null for empty slots.
                for (int i = 0; i < groupCount; i++) {
                    var lbStaticGroup = m_currSelectShip.GetLBWeaponEquip().GetHighSlotGroup(i);
                    var artResPath = GetWeaponEquipArtResource(
                        lbStaticGroup,
                        m_currSelectShip.GetShipConfInfo().GrandFaction);
                    var weaponGo = GetWeaponAssetByResPath(artResPath);
                    m_mainCtrl.EquipWeaponToShip(weaponGo, i);
                }
            }

            return new KeyValuePair<float, Bounds>(shipScale, bounds);
        }

        /// <summary>
        /// Returns an art path only for a weapon item; empty slots (config id 0), equipment and any
        /// other item type give an empty string, which finds nothing in the cache.
        /// </summary>
        private string GetWeaponEquipArtResource(LBStaticWeaponEquipSlotGroup lbStaticGroup, GrandFaction grandFaction) {
            if (lbStaticGroup.GetItemConfId() == 0) {
                return string.Empty;
            }

            if (lbStaticGroup.GetItemType() == StoreItemType.StoreItemType_Weapon) {
                // The full path is built from the weapons folder, the ship's grand faction and the
                // weapon config's art string.
                return CommonLogicUtil.GetWeaponArtResFullPath(
                    "Assets/GameProject/RuntimeAssets/ShipParts/Weapons/",
                    grandFaction,
                    lbStaticGroup.GetConfInfo<ConfigDataWeaponInfo>().ArtResString);
            }
            else if (lbStaticGroup.GetItemType() == StoreItemType.StoreItemType_Equip) {
                return string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// Keys for the pipeline context's update masks. Set through EnablePipelineStateMask and
        /// read back in UpdateView.
        /// </summary>
        protected enum PipeLineStateMaskType {
            IsNeedResetRotation = 0,
            IsStartOrResume = 1,
        }

        public const string ShipHangarMode = "ShipHangarShipMode";
        public const string UpdateWeaponGroup = "UpdateWeaponGroup";
        public const string CaptainManageMode = "CaptainManageMode";
        public const string CaptainShipManageMode = "CaptainShipManageMode";
        /// <summary>
        /// Another name for the same mode string, so both constants select the same mode.
        /// </summary>
        public const string TaskModeCaptainShipManageMode = CaptainShipManageMode;

        // The 3D scene; CollectAllStaticResDescForLoad sets its path from the station's art.
        private LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc
            {
                m_layerName = "ShipHangarBGUILayer",
                m_isUILayer = false
            }
        };

        /// <summary>
        /// One controller attached at the root of the hangar layer, created from the type named
        /// here. InitAllUIControllers uses it as m_mainCtrl.
        /// </summary>
        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc
            {
                m_attachLayerName = "ShipHangarBGUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ShipModelOverviewUIController"),
                m_ctrlName = "ShipModelOverviewUIController"
            }
        };

        private ShipModelOverviewUIController m_mainCtrl;
        /// <summary>
        /// Set by IsNeedUpdateDataCache or ClearShipModel and cleared by
        /// ClearContextOnUpdateViewEnd.
        /// </summary>
        protected bool m_isSelectShipChanged;
        /// <summary>
        /// Used by the two ship modes; nulled on pause and stop.
        /// </summary>
        protected ILBStaticPlayerShip m_currSelectShip;
        protected int m_updateWeaponGroupIndex;
        /// <summary>
        /// Used by the two captain modes; emptied on pause and stop.
        /// </summary>
        protected string m_currShipResPath;
        public const string TaskName = "ShipHangarBGUITask";

        protected override LayerDesc[] LayerDescArray {
            get {
                return m_layerDescArray;
            }
        }

        protected override UIControllerDesc[] UICtrlDescArray {
            get {
                return m_uiCtrlDescArray;
            }
        }
    }
}
