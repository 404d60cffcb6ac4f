/*
 * Builds, tracks and tears down the contents of the ship layer of the solar system scene. Each
 * space object is built by CreateSpaceObject under a root for its kind, which GetKindRoot makes on
 * first use, and is registered by ObjId in two dictionaries that RemoveSpaceObject and Release
 * keep in step. Visibility works at three levels: whole roots through SetGameObjectActive, single
 * objects through SetDisplayActive, and single renderers through a list of the renderers this
 * class turned off itself. Tactical view rings are built hidden, shown after an optional delay,
 * and follow a watch location that all ring sets share. UpdateTacticalViewLocation must run every
 * frame for delayed rings to appear and for rings to follow that location.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.TaskNs;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// The ship layer of the solar system scene: the space objects near the own ship (ships,
    /// stations, star gates, moons, simple and scene objects, drop boxes), keyed by ObjId, each kind
    /// under its own root so a kind can be hidden at once; the roots of bullets and global effects
    /// and the caches of the effect manager; the camera rig (input, operation, transform); the
    /// scene animations; and the rings of the tactical views around the watch location.
    /// </summary>
    public class SolarSystemShipLayerController : PrefabControllerBase
    {
        /// <summary>
        /// The input controller is bound from this object itself, while both camera controllers
        /// below are bound from the same CameraPlatformRoot child.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public SolarSystemCameraInputController m_cameraInputCtrl;

        [AutoBind("./CameraPlatformRoot", AutoBindAttribute.InitState.NotInit, false)]
        public SolarSystemCameraTransformController m_shipCameraTransformCtrl;

        [AutoBind("./CameraPlatformRoot", AutoBindAttribute.InitState.NotInit, false)]
        public SolarSystemCameraOperationController m_shipCameraOperationCtrl;

        /// <summary>
        /// Parent of every per-kind root when it is bound; SetVisible hides all space objects at
        /// once through it.
        /// </summary>
        [AutoBind("./SpaceObjectList", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_spaceObjectList;

        [AutoBind("./BulletObjectList", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_bulletObjectList;

        [AutoBind("./GlobalEffectList", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_globalEffectList;

        /// <summary>
        /// If binding leaves any of these four cache roots null, OnBindFiledsCompleted creates a
        /// child under this name.
        /// </summary>
        [AutoBind("./CacheBulletObjectList", AutoBindAttribute.InitState.NotInit, true)]
        public Transform m_cacheBulletObjectList;

        [AutoBind("./CacheSlotEffectList", AutoBindAttribute.InitState.NotInit, true)]
        public Transform m_cacheSlotEffectList;

        [AutoBind("./CacheShipEffectList", AutoBindAttribute.InitState.NotInit, true)]
        public Transform m_cacheShipEffectList;

        [AutoBind("./CacheSpaceGlobalEffectList", AutoBindAttribute.InitState.NotInit, true)]
        public Transform m_cacheSpaceGlobalEffectList;

        /// <summary>
        /// The material the tactical view rings are drawn with and the mark that shows each
        /// ring's distance.
        /// </summary>
        public const string TacticalViewLineMaterialResPath = "Assets/GameProject/RuntimeAssets/UI/Material_ABS/SolarSystemLineMat.mat";
        /// <summary>
        /// Allocated through the dynamic asset provider when rings are built; with no provider,
        /// rings keep the LineRenderer default material and get no marks.
        /// </summary>
        public const string TacticalViewMarkNumberResPath = "Assets/GameProject/RuntimeAssets/UI/3DUISource_ABS/TacticalView_MarkNumber_Pfb.prefab";

        /// <summary>
        /// One ship layer unit is 100 m; the ring marks show kilometres.
        /// </summary>
        protected const float MeterPerUnityUnit = 100f;
        /// <summary>
        /// Ring width is radius times this ratio, so rings far out stay as visible as near ones; a
        /// 250 unit ring is drawn 1 unit wide.
        /// </summary>
        protected const float TacticalViewLineWidthRatio = 0.004f;

        /// <summary>
        /// Each kind gets its own root GameObject, named after the kind plus "Root", so a kind can
        /// be hidden at once; hired captain ships share NpcShip.
        /// </summary>
        protected enum SpaceObjectKind
        {
            SelfShip,
            OtherShip,
            NpcShip,
            SpaceStation,
            StarGate,
            Moon,
            SimpleObject,
            SceneObject,
            DropBox,
        }

        /// <summary>
        /// Same keys as m_spaceObjectKindDict: both are written together in CreateSpaceObject and
        /// removed together in RemoveSpaceObject.
        /// </summary>
        protected readonly Dictionary<uint, SpaceObjectControllerBase> m_spaceObjectCtrlDict = new Dictionary<uint, SpaceObjectControllerBase>();
        protected readonly Dictionary<uint, SpaceObjectKind> m_spaceObjectKindDict = new Dictionary<uint, SpaceObjectKind>();
        /// <summary>
        /// Filled lazily by GetKindRoot; a destroyed root is rebuilt on the next request.
        /// </summary>
        protected readonly Dictionary<SpaceObjectKind, GameObject> m_kindRootDict = new Dictionary<SpaceObjectKind, GameObject>();
        /// <summary>
        /// Destroyed entries are pruned each time a new animation is added.
        /// </summary>
        protected readonly List<SpaceSceneAnimationController> m_sceneAnimationList = new List<SpaceSceneAnimationController>();
        /// <summary>
        /// Holds only the renderers this class disabled, so showing them again cannot turn on
        /// renderers that other code switched off.
        /// </summary>
        protected readonly List<Renderer> m_refNameHiddenRendererList = new List<Renderer>();

        protected TacticalViewLine m_middleDistanceTacticalViewLine;
        protected TacticalViewLine m_longDistanceTacticalViewLine;
        /// <summary>
        /// Shared by both ring sets; set by CreateTacticalViewLine and UpdateTacticalViewLocation.
        /// </summary>
        protected Vector3 m_tacticalViewLocation;

        /// <summary>
        /// A set of rings round the watch location, shown on request after an optional delay.
        /// </summary>
        protected class TacticalViewLine
        {
            public GameObject m_root;
            /// <summary>
            /// The last request from ShowTacticalViewLine; UpdateTacticalViewLine uses it to turn
            /// the rings on once m_showTime is reached.
            /// </summary>
            public bool m_isShowRequested;
            /// <summary>
            /// The Time.time at or after which the rings may appear.
            /// </summary>
            public float m_showTime;
        }

        /// <summary>
        /// Runs after the fields are bound. Afterwards, every cache root is non-null, and any root
        /// made here starts inactive, so objects parked under it are not drawn.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            m_cacheBulletObjectList = EnsureChild(m_cacheBulletObjectList, "CacheBulletObjectList", false);
            m_cacheSlotEffectList = EnsureChild(m_cacheSlotEffectList, "CacheSlotEffectList", false);
            m_cacheShipEffectList = EnsureChild(m_cacheShipEffectList, "CacheShipEffectList", false);
            m_cacheSpaceGlobalEffectList = EnsureChild(m_cacheSpaceGlobalEffectList, "CacheSpaceGlobalEffectList", false);
        }

        #region Space objects

        public SpaceObjectControllerBase GetSpaceObjectById(uint objId)
        {
            SpaceObjectControllerBase ctrl;
            // An unknown id leaves ctrl at its default, so null is returned.
            m_spaceObjectCtrlDict.TryGetValue(objId, out ctrl);
            return ctrl;
        }

        /// <summary>
        /// Releases and destroys the object's controller; unknown ids are ignored.
        /// </summary>
        public void RemoveSpaceObject(uint objId)
        {
            SpaceObjectControllerBase ctrl;
            if (!m_spaceObjectCtrlDict.TryGetValue(objId, out ctrl))
            {
                return;
            }
            // Both dictionaries lose the id before any destruction, so the id stays unregistered
            // even if the controller was already destroyed elsewhere.
            m_spaceObjectCtrlDict.Remove(objId);
            m_spaceObjectKindDict.Remove(objId);
            // A controller whose GameObject was destroyed outside this class compares equal to
            // null, so it is only unregistered.
            if (ctrl != null)
            {
                ctrl.Release();
                // Unity defers Destroy to the end of the frame, so the GameObject still exists for
                // the rest of this frame.
                Destroy(ctrl.gameObject);
            }
        }

        /// <summary>
        /// The action must not add or remove objects.
        /// </summary>
        public void ForeachSpaceObject(Action<SpaceObjectControllerBase> action)
        {
            // Adding or removing through Create or Remove inside the action changes the
            // dictionary, and the enumerator then throws.
            foreach (KeyValuePair<uint, SpaceObjectControllerBase> pair in m_spaceObjectCtrlDict)
            {
                action(pair.Value);
            }
        }

        public List<SpaceObjectControllerBase> GetSpaceObjectsByFilter(Func<SpaceObjectControllerBase, bool> filter)
        {
            // A new list is built on each call. Null entries are skipped before the filter runs,
            // so the filter never receives null.
            var retList = new List<SpaceObjectControllerBase>();
            foreach (KeyValuePair<uint, SpaceObjectControllerBase> pair in m_spaceObjectCtrlDict)
            {
                if (pair.Value != null && filter(pair.Value))
                {
                    retList.Add(pair.Value);
                }
            }
            return retList;
        }

        /// <summary>
        /// The object's position in the viewport of the ship layer camera (0..1 across the screen,
        /// z the depth).
        /// </summary>
        public Vector3 GetSpaceObjectScreenPosition(GameObject go)
        {
            return GetSpaceObjectScreenPosition(go.transform.position);
        }

        public Vector3 GetSpaceObjectScreenPosition(Vector3 position)
        {
            // Viewport z is the distance in world units in front of the camera and is negative for
            // points behind it.
            return m_shipCameraTransformCtrl.GetCamera().WorldToViewportPoint(position);
        }

        /// <summary>
        /// The own ship, built at once when its resources are loaded (they are reserved before the
        /// solar system starts).
        /// </summary>
        public SpaceShipController CreateSelfPlayerShipImmediately(ClientSelfPlayerSpaceShip clientObj, Vector3 location, IDynamicAssetProvider dynamicAssetProvider)
        {
            // Built as SelfSpaceShipController but returned through its base type. Unlike the NPC
            // variants, no fade in is played.
            return CreateSpaceObject<SelfSpaceShipController>(SpaceObjectKind.SelfShip, "SelfShip", clientObj, location, dynamicAssetProvider);
        }

        public SpaceShipController CreateOtherPlayerSpaceShip(ClientOtherPlayerSpaceShip clientObj, Vector3 location, IDynamicAssetProvider dynamicAssetProvider)
        {
            return CreateSpaceObject<SpaceShipController>(SpaceObjectKind.OtherShip, "OtherPlayerShip", clientObj, location, dynamicAssetProvider);
        }

        /// <summary>
        /// An NPC ship; with createWithEffect it fades in where it appears.
        /// </summary>
        public SpaceShipController CreateNpcSpaceShip(ClientNpcSpaceShip clientObj, Vector3 location, IDynamicAssetProvider dynamicAssetProvider, bool createWithEffect)
        {
            // The fade is attempted only after the object is registered and placed.
            SpaceShipController ctrl = CreateSpaceObject<SpaceShipController>(SpaceObjectKind.NpcShip, "NpcShip", clientObj, location, dynamicAssetProvider);
            PlayCreateEffect(ctrl, createWithEffect);
            return ctrl;
        }

        /// <summary>
        /// A hired captain's ship; it is shown and filtered with the NPC ships.
        /// </summary>
        public SpaceShipController CreateHiredCaptainShip(ClientHiredCaptainSpaceShip clientObj, Vector3 location, IDynamicAssetProvider dynamicAssetProvider, bool createWithEffect)
        {
            // The NpcShip kind places these ships under the NPC root, so SetNpcShipVisible and
            // SetAllShipDisplayActive cover them. Their GameObject name, matched by
            // SetRefNameObjectVisible, is "HiredCaptainShip" instead.
            SpaceShipController ctrl = CreateSpaceObject<SpaceShipController>(SpaceObjectKind.NpcShip, "HiredCaptainShip", clientObj, location, dynamicAssetProvider);
            PlayCreateEffect(ctrl, createWithEffect);
            return ctrl;
        }

        public SpaceStationController CreateSpaceStation(ClientSpaceStation clientObj, Vector3 location, IDynamicAssetProvider dynamicAssetProvider)
        {
            return CreateSpaceObject<SpaceStationController>(SpaceObjectKind.SpaceStation, "SpaceStation", clientObj, location, dynamicAssetProvider);
        }

        public StarGateController CreateStarGate(ClientStarGate clientObj, Vector3 location, IDynamicAssetProvider dynamicAssetProvider)
        {
            return CreateSpaceObject<StarGateController>(SpaceObjectKind.StarGate, "StarGate", clientObj, location, dynamicAssetProvider);
        }

        public MoonController CreateMoon(ClientMoon clientObj, Vector3 location, IDynamicAssetProvider dynamicAssetProvider)
        {
            return CreateSpaceObject<MoonController>(SpaceObjectKind.Moon, "Moon", clientObj, location, dynamicAssetProvider);
        }

        public SpaceSimpleObjectController CreateSpaceSimpleObject(ClientSpaceSimpleObject clientObj, Vector3 location, IDynamicAssetProvider dynamicAssetProvider)
        {
            return CreateSpaceObject<SpaceSimpleObjectController>(SpaceObjectKind.SimpleObject, "SimpleObject", clientObj, location, dynamicAssetProvider);
        }

        public SpaceSceneObjectController CreateSceneObject(ClientSpaceSceneObject clientObj, Vector3 location, IDynamicAssetProvider dynamicAssetProvider)
        {
            return CreateSpaceObject<SpaceSceneObjectController>(SpaceObjectKind.SceneObject, "SceneObject", clientObj, location, dynamicAssetProvider);
        }

        public SpaceDropBoxController CreateSpaceDropBox(ClientSpaceDropBox clientObj, Vector3 location, IDynamicAssetProvider dynamicAssetProvider)
        {
            return CreateSpaceObject<SpaceDropBoxController>(SpaceObjectKind.DropBox, "DropBox", clientObj, location, dynamicAssetProvider);
        }

        /// <summary>
        /// A scene animation placed in this layer; the task fills it in and plays it once its
        /// resources are loaded.
        /// </summary>
        public SpaceSceneAnimationController CreateSpaceSceneAnimation(IDynamicAssetProvider dynamicAssetProvider)
        {
            // Parented straight to the layer, not under m_spaceObjectList, so SetVisible does not
            // hide scene animations.
            GameObject animationGo = new GameObject("SpaceSceneAnimation");
            animationGo.transform.SetParent(transform, false);
            animationGo.layer = gameObject.layer;
            SpaceSceneAnimationController ctrl = animationGo.AddComponent<SpaceSceneAnimationController>();
            ctrl.Init(dynamicAssetProvider);
            // Controllers destroyed elsewhere compare equal to null and are dropped here, keeping
            // the list from growing across creations.
            m_sceneAnimationList.RemoveAll(item => item == null);
            m_sceneAnimationList.Add(ctrl);
            return ctrl;
        }

        /// <summary>
        /// Builds the controller of type T for the object under the root of its kind, places it
        /// and registers it by ObjId; a failed Create is logged and gives null. An object already
        /// registered under the id is replaced.
        /// </summary>
        protected T CreateSpaceObject<T>(SpaceObjectKind kind, string goName, ClientSpaceObject clientObj, Vector3 location,
            IDynamicAssetProvider dynamicAssetProvider) where T : SpaceObjectControllerBase
        {
            // A null client object fails before any GameObject is made, so nothing needs cleaning
            // up.
            if (clientObj == null)
            {
                Debug.LogError(string.Format("SolarSystemShipLayerController.Create{0} failed, no client object", goName));
                return null;
            }
            GameObject root = GetKindRoot(kind);
            // goName becomes the GameObject name, which SetRefNameObjectVisible matches against;
            // for example, "NpcShip" in its list hides every NPC ship.
            GameObject spaceObjGo = new GameObject(goName);
            spaceObjGo.transform.SetParent(root.transform, false);
            spaceObjGo.layer = root.layer;
            T ctrl = spaceObjGo.AddComponent<T>();
            // With no transform controller, Create receives a null camera.
            Camera camera = m_shipCameraTransformCtrl != null ? m_shipCameraTransformCtrl.GetCamera() : null;
            if (!ctrl.Create(clientObj, dynamicAssetProvider, true, camera))
            {
                Debug.LogError(string.Format("SolarSystemShipLayerController.Create{0} failed, ObjId={1}", goName, clientObj.ObjId));
                // The half-built GameObject is removed so no empty object stays under the kind
                // root.
                Destroy(spaceObjGo);
                return null;
            }
            // The location is applied only after Create succeeds.
            ctrl.SetLocation(location);

            // The new controller is already built at this point. The old one with the same id is
            // released and destroyed before the new one takes its place in both dictionaries.
            if (m_spaceObjectCtrlDict.ContainsKey(clientObj.ObjId))
            {
                Debug.LogError(string.Format("SolarSystemShipLayerController.Create{0} already exists ObjId={1}", goName, clientObj.ObjId));
                RemoveSpaceObject(clientObj.ObjId);
            }
            m_spaceObjectCtrlDict[clientObj.ObjId] = ctrl;
            m_spaceObjectKindDict[clientObj.ObjId] = kind;
            return ctrl;
        }

        protected void PlayCreateEffect(SpaceShipController ctrl, bool createWithEffect)
        {
            // No fade is played when the effect is not asked for or the controller does not report
            // its creation as completed, and it is not retried later.
            if (!createWithEffect || ctrl == null || !ctrl.IsCreateCompleted())
            {
                return;
            }
            ShipEffectController effectCtrl = ctrl.GetShipEffectCtrl();
            if (effectCtrl != null)
            {
                effectCtrl.PlayNamedEffect(ShipNamedEffectType.ShipNamedEffectType_ShipFakeFadeIn, ctrl);
            }
        }

        protected GameObject GetKindRoot(SpaceObjectKind kind)
        {
            GameObject root;
            // The root != null test also catches a root destroyed elsewhere, which is then
            // rebuilt.
            if (m_kindRootDict.TryGetValue(kind, out root) && root != null)
            {
                return root;
            }
            // Without a bound m_spaceObjectList, kind roots hang off this object, and SetVisible
            // then no longer hides them.
            GameObject parent = m_spaceObjectList != null ? m_spaceObjectList : gameObject;
            // For example, the first request for Moon creates "MoonRoot".
            root = new GameObject(kind.ToString() + "Root");
            root.transform.SetParent(parent.transform, false);
            root.layer = parent.layer;
            m_kindRootDict[kind] = root;
            return root;
        }

        #endregion

        #region Visibility

        /// <summary>
        /// Shows or hides everything the layer draws: its space objects, bullets and global
        /// effects (the camera keeps running).
        /// </summary>
        public void SetVisible(bool visible)
        {
            // The tactical view rings and scene animations sit directly under this object, so this
            // call leaves them as they are.
            SetGameObjectActive(m_spaceObjectList, visible);
            SetGameObjectActive(m_bulletObjectList, visible);
            SetGameObjectActive(m_globalEffectList, visible);
        }

        public void SetSelfShipVisible(bool visible)
        {
            // The kind setters create the root when it does not exist yet. Hiding a kind before
            // any of its objects exists therefore still applies to objects created later.
            SetGameObjectActive(GetKindRoot(SpaceObjectKind.SelfShip), visible);
        }

        public void SetOtherShipVisible(bool visible)
        {
            SetGameObjectActive(GetKindRoot(SpaceObjectKind.OtherShip), visible);
        }

        public void SetNpcShipVisible(bool visible)
        {
            SetGameObjectActive(GetKindRoot(SpaceObjectKind.NpcShip), visible);
        }

        public void SetSpaceStationVisible(bool visible)
        {
            SetGameObjectActive(GetKindRoot(SpaceObjectKind.SpaceStation), visible);
        }

        public void SetStarGateVisible(bool visible)
        {
            SetGameObjectActive(GetKindRoot(SpaceObjectKind.StarGate), visible);
        }

        public void SetSpaceSimpleObjectVisible(bool visible)
        {
            SetGameObjectActive(GetKindRoot(SpaceObjectKind.SimpleObject), visible);
        }

        /// <summary>
        /// Scene objects, and the moons and drop boxes that stand among them.
        /// </summary>
        public void SetSceneObjectVisible(bool visible)
        {
            // All three roots follow the same flag.
            SetGameObjectActive(GetKindRoot(SpaceObjectKind.SceneObject), visible);
            SetGameObjectActive(GetKindRoot(SpaceObjectKind.Moon), visible);
            SetGameObjectActive(GetKindRoot(SpaceObjectKind.DropBox), visible);
        }

        public void SetBulletObjectVisible(bool visible)
        {
            SetGameObjectActive(m_bulletObjectList, visible);
        }

        /// <summary>
        /// Hides (or shows again) the renderers of the objects whose name, or the name they show
        /// in the UI, is in refNameList; their logic goes on.
        /// </summary>
        public void SetRefNameObjectVisible(List<string> refNameList, bool visible)
        {
            // Showing ignores refNameList and re-enables every renderer hidden by earlier calls,
            // then forgets them all.
            if (visible)
            {
                foreach (Renderer renderer in m_refNameHiddenRendererList)
                {
                    if (renderer != null)
                    {
                        renderer.enabled = true;
                    }
                }
                m_refNameHiddenRendererList.Clear();
                return;
            }
            // Hiding with a null or empty list changes nothing.
            if (refNameList == null || refNameList.Count == 0)
            {
                return;
            }
            foreach (KeyValuePair<uint, SpaceObjectControllerBase> pair in m_spaceObjectCtrlDict)
            {
                SpaceObjectControllerBase ctrl = pair.Value;
                // An object matches by its GameObject name, which is the goName given at creation,
                // or by DisplayNameForUI.
                if (ctrl == null || (!refNameList.Contains(ctrl.gameObject.name) && !refNameList.Contains(ctrl.DisplayNameForUI)))
                {
                    continue;
                }
                // The true argument includes renderers on inactive children.
                foreach (Renderer renderer in ctrl.GetComponentsInChildren<Renderer>(true))
                {
                    // Only renderers that are on get turned off and recorded. Renderers that were
                    // already off stay off when shown again, and a second hide call records
                    // nothing twice.
                    if (renderer.enabled)
                    {
                        renderer.enabled = false;
                        m_refNameHiddenRendererList.Add(renderer);
                    }
                }
            }
        }

        /// <summary>
        /// The user setting for showing ships: every ship but the own one is shown or hidden.
        /// </summary>
        public void SetAllShipDisplayActive(bool isVisible)
        {
            // The kind dictionary is walked so the own ship is skipped. Hired captain ships are
            // covered because they are registered as NpcShip. Objects created after this call are
            // not changed by it.
            foreach (KeyValuePair<uint, SpaceObjectKind> pair in m_spaceObjectKindDict)
            {
                if (pair.Value != SpaceObjectKind.OtherShip && pair.Value != SpaceObjectKind.NpcShip)
                {
                    continue;
                }
                SpaceObjectControllerBase ctrl;
                if (m_spaceObjectCtrlDict.TryGetValue(pair.Key, out ctrl) && ctrl != null)
                {
                    ctrl.SetDisplayActive(isVisible);
                }
            }
        }

        public void EnableShipLayerCamera(bool isEnable)
        {
            // With no transform controller or no camera, nothing happens.
            Camera camera = m_shipCameraTransformCtrl != null ? m_shipCameraTransformCtrl.GetCamera() : null;
            if (camera != null)
            {
                camera.enabled = isEnable;
            }
        }

        #endregion

        #region Tactical view

        /// <summary>
        /// The rings of the middle distance tactical view: circleCount rings of segmentCount
        /// segments round center, circleInterval apart, hidden until shown.
        /// </summary>
        public void CreateMiddleDistanceTacticalViewLine(Vector3 center, int circleCount, int segmentCount, float circleInterval, IDynamicAssetProvider dynamicAssetProvider)
        {
            // The previous set is destroyed before the new one replaces the field, so each
            // distance has one ring set at most.
            DestroyTacticalViewLine(m_middleDistanceTacticalViewLine);
            m_middleDistanceTacticalViewLine = CreateTacticalViewLine("MiddleDistanceTacticalViewLine", center, circleCount, segmentCount, circleInterval, dynamicAssetProvider);
        }

        public void CreateLongDistanceTacticalViewLine(Vector3 center, int circleCount, int segmentCount, float circleInterval, IDynamicAssetProvider dynamicAssetProvider)
        {
            DestroyTacticalViewLine(m_longDistanceTacticalViewLine);
            m_longDistanceTacticalViewLine = CreateTacticalViewLine("LongDistanceTacticalViewLine", center, circleCount, segmentCount, circleInterval, dynamicAssetProvider);
        }

        public void ShowMiddleDistanceTacticalViewLine(bool isShow, float delayTime)
        {
            ShowTacticalViewLine(m_middleDistanceTacticalViewLine, isShow, delayTime);
        }

        public void ShowLongDistanceTacticalViewLine(bool isShow, float delayTime)
        {
            ShowTacticalViewLine(m_longDistanceTacticalViewLine, isShow, delayTime);
        }

        /// <summary>
        /// Called every frame with the camera's watch location: the rings follow it and the ones
        /// whose delay has passed appear.
        /// </summary>
        public void UpdateTacticalViewLocation(Vector3 location)
        {
            // Both ring sets move to the same location, and any set whose delay has run out is
            // switched on.
            m_tacticalViewLocation = location;
            UpdateTacticalViewLine(m_middleDistanceTacticalViewLine);
            UpdateTacticalViewLine(m_longDistanceTacticalViewLine);
        }

        /// <summary>
        /// Puts the rings back at the watch location and in the state last asked for, after the
        /// layer was hidden under another screen.
        /// </summary>
        public void ResetSolarSystemTacticalViewCamera()
        {
            // Unlike UpdateTacticalViewLine, this can also hide rings: they are active only if a
            // show was requested and its delay has passed.
            foreach (TacticalViewLine line in new[] { m_middleDistanceTacticalViewLine, m_longDistanceTacticalViewLine })
            {
                if (line == null || line.m_root == null)
                {
                    continue;
                }
                line.m_root.transform.position = m_tacticalViewLocation;
                line.m_root.SetActive(line.m_isShowRequested && Time.time >= line.m_showTime);
            }
        }

        protected TacticalViewLine CreateTacticalViewLine(string name, Vector3 center, int circleCount, int segmentCount, float circleInterval,
            IDynamicAssetProvider dynamicAssetProvider)
        {
            var line = new TacticalViewLine();
            line.m_root = new GameObject(name);
            line.m_root.transform.SetParent(transform, false);
            line.m_root.layer = gameObject.layer;
            // Creating a ring set also moves the shared watch location to center, so the other set
            // jumps there on the next update.
            line.m_root.transform.position = center;
            m_tacticalViewLocation = center;

            // With no provider, both assets are null: rings use the LineRenderer default material
            // and get no distance marks.
            Material lineMaterial = dynamicAssetProvider != null ? dynamicAssetProvider.AllocDynamicAsset<Material>(TacticalViewLineMaterialResPath) : null;
            GameObject markAsset = dynamicAssetProvider != null ? dynamicAssetProvider.AllocDynamicAsset<GameObject>(TacticalViewMarkNumberResPath) : null;
            // Fewer than three segments cannot draw a ring, so segmentCount 2 becomes 3.
            int segments = Mathf.Max(3, segmentCount);
            // A circleCount of zero or less leaves only an empty, hidden root.
            for (int circleIndex = 0; circleIndex < circleCount; circleIndex++)
            {
                // Rings are evenly spaced starting one interval out; with circleInterval 50, ring
                // index 2 has radius 150 and width 0.6.
                float radius = circleInterval * (circleIndex + 1);
                GameObject circleGo = new GameObject("Circle" + circleIndex);
                circleGo.transform.SetParent(line.m_root.transform, false);
                circleGo.layer = line.m_root.layer;
                LineRenderer lineRenderer = circleGo.AddComponent<LineRenderer>();
                // Points are kept in local space, so moving m_root carries every ring with it.
                lineRenderer.useWorldSpace = false;
                lineRenderer.startWidth = radius * TacticalViewLineWidthRatio;
                lineRenderer.endWidth = radius * TacticalViewLineWidthRatio;
                if (lineMaterial != null)
                {
                    lineRenderer.sharedMaterial = lineMaterial;
                }
                // The last point repeats the first, closing the ring.
                lineRenderer.positionCount = segments + 1;
                for (int i = 0; i <= segments; i++)
                {
                    // With 4 segments, the angles are 0, π/2, π, 3π/2 and 2π, and the last one
                    // lands back on the first point.
                    float angle = Mathf.PI * 2f * i / segments;
                    // Rings lie flat in the root's local XZ plane.
                    lineRenderer.SetPosition(i, new Vector3(Mathf.Cos(angle) * radius, 0f, Mathf.Sin(angle) * radius));
                }

                if (markAsset != null)
                {
                    GameObject markGo = Instantiate(markAsset);
                    markGo.transform.SetParent(circleGo.transform, false);
                    // Each mark sits on its ring at the root's local +x side.
                    markGo.transform.localPosition = new Vector3(radius, 0f, 0f);
                    Text markText = markGo.GetComponentInChildren<Text>(true);
                    if (markText != null)
                    {
                        // A ring of radius 150 units reads "15km", since 150 × 100 m is 15,000 m.
                        markText.text = string.Format("{0}km", radius * MeterPerUnityUnit / 1000f);
                    }
                }
            }
            // The rings stay hidden until ShowTacticalViewLine is called.
            line.m_root.SetActive(false);
            return line;
        }

        protected void ShowTacticalViewLine(TacticalViewLine line, bool isShow, float delayTime)
        {
            if (line == null || line.m_root == null)
            {
                return;
            }
            line.m_isShowRequested = isShow;
            // A negative delay counts as zero. For example, at Time.time 10 with a delay of 2,
            // m_showTime becomes 12 and the rings appear on the first update at or after 12.
            line.m_showTime = Time.time + Mathf.Max(0f, delayTime);
            // A hide request takes effect at once. A show request takes effect at once only with a
            // delay of zero or less; otherwise UpdateTacticalViewLine switches the rings on later.
            line.m_root.SetActive(isShow && delayTime <= 0f);
        }

        protected void UpdateTacticalViewLine(TacticalViewLine line)
        {
            if (line == null || line.m_root == null)
            {
                return;
            }
            // The rings follow the location even while hidden, so they appear in the right place.
            line.m_root.transform.position = m_tacticalViewLocation;
            // This only turns rings on. Hiding goes through ShowTacticalViewLine or
            // ResetSolarSystemTacticalViewCamera.
            if (line.m_isShowRequested && !line.m_root.activeSelf && Time.time >= line.m_showTime)
            {
                line.m_root.SetActive(true);
            }
        }

        protected void DestroyTacticalViewLine(TacticalViewLine line)
        {
            // The field that refers to the line is not cleared here; callers replace it or set it
            // to null themselves.
            if (line != null && line.m_root != null)
            {
                Destroy(line.m_root);
            }
        }

        #endregion

        /// <summary>
        /// Releases and destroys every space object, scene animation and tactical view ring of the
        /// layer.
        /// </summary>
        public void Release()
        {
            // The keys are copied first because RemoveSpaceObject changes the dictionary and would
            // break a direct enumeration.
            var objIdList = new List<uint>(m_spaceObjectCtrlDict.Keys);
            foreach (uint objId in objIdList)
            {
                RemoveSpaceObject(objId);
            }
            foreach (SpaceSceneAnimationController animation in m_sceneAnimationList)
            {
                if (animation != null)
                {
                    // Each animation gets Release; this method calls no Destroy on their
                    // GameObjects.
                    animation.Release();
                }
            }
            m_sceneAnimationList.Clear();
            // The renderers in this list belong to objects destroyed just above, so they are
            // dropped without being re-enabled.
            m_refNameHiddenRendererList.Clear();
            DestroyTacticalViewLine(m_middleDistanceTacticalViewLine);
            DestroyTacticalViewLine(m_longDistanceTacticalViewLine);
            // Clearing the fields makes later Show and Update calls return early until rings are
            // created again.
            m_middleDistanceTacticalViewLine = null;
            m_longDistanceTacticalViewLine = null;
        }

        protected Transform EnsureChild(Transform bound, string childName, bool isActive)
        {
            // A bound transform is returned unchanged, and isActive is not applied to it.
            if (bound != null)
            {
                return bound;
            }
            GameObject child = new GameObject(childName);
            child.transform.SetParent(transform, false);
            child.layer = gameObject.layer;
            child.SetActive(isActive);
            return child.transform;
        }

        protected static void SetGameObjectActive(GameObject go, bool isActive)
        {
            // A null go is ignored, and SetActive is called only when the state actually changes.
            if (go != null && go.activeSelf != isActive)
            {
                go.SetActive(isActive);
            }
        }
    }
}
