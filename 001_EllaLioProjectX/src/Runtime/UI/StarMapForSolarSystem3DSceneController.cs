/*
 * Builds and drives a 3D star map of one solar system and turns touch gestures into events for the
 * owning UI. Initialize clears any previous map and sorts the planets by orbit radius. It
 * positions the camera at once, but defers drawing of the star, the planets and the orbit circles
 * to the next Update tick. Drawing squeezes real orbit gaps into per-type clamped drawing gaps. It
 * records real and drawing radii in two parallel lists, which later let universe positions be
 * mapped into the scene by piecewise linear interpolation. Camera moves only set targets on the
 * camera transform controller and then start its slerp. Update runs deferred work, camera dock
 * data, sun facing and the fade scale animation, in that order.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Runtime.SolarSystem;
using TouchScript.Gestures;
using TouchScript.Layers;
using UnityEngine;
using UnityEngine.Rendering;
using Vectrosity;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Holds every object it draws in the drawing root, and keeps its own lists in step with the
    /// order in which they were drawn.
    /// </summary>
    public class StarMapForSolarSystem3DSceneController : UIControllerBase
    {
        /// <summary>
        /// Created from the scene-objects prefab in OnBindFiledsCompleted; it makes the sun and
        /// planet GameObjects from solar system data.
        /// </summary>
        private StarMapForSolarSystemObjectProviderController m_SSObjectProvider;
        /// <summary>
        /// Looked up among the inactive children of the instantiated scan prefab; playing and
        /// stopping toggle its parent object, not the Animator itself.
        /// </summary>
        private Animator m_scanningAnimator; //开始卷轴动画
        private UIAnimationEventHandler m_scanningAnimatorEventHandler; //卷轴动画结束 

        /// <summary>
        /// Assigned to the orbit line only when the deferred drawing runs, so SetLineMaterial must
        /// be called before that update; until then the field is null.
        /// </summary>
        private Material m_starMapLineMaterial;

       

        /// <summary>
        /// Supplies sun scale, orbit line width, color and density, vertical rotation limits,
        /// camera offset limits and the focus slerp duration.
        /// </summary>
        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public StarMapDrawingSolarSystemDesc m_drawingConfig;

        /// <summary>
        /// Per-celestial-type horizontal angle, vertical angle and distance used when the camera
        /// focuses a target, plus a shared X offset.
        /// </summary>
        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public StarMapForSolarSystemCameraFocusDesc m_cameraFocusConfig;

        /// <summary>
        /// Timings, the camera offset curve and the enter/leave offsets for the fade toward and
        /// from the starfield view.
        /// </summary>
        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public StarMapForSolarSystemToStarfieldFadeInOutDesc m_switchToStarfieldFadeInOutConfig;

        [AutoBind("./3DSceneObjectsProviderRoot",AutoBindAttribute.InitState.NotInit,false)]
        public Transform m_threeDSceneObjectsProviderRoot;

        [AutoBind("./SolarSystem3DViewRoot",AutoBindAttribute.InitState.NotInit,false)]
        public GameObject m_SSDrawingRoot;

        [AutoBind("./CameraPlatformRoot",AutoBindAttribute.InitState.NotInit,false)]
        public StarMapForSolarSystemCameraTransformController m_cameraTransCtrl;

        /// <summary>
        /// The transform, tap, press and release gestures and the fullscreen layer are all bound
        /// from the same node.
        /// </summary>
        [AutoBind("./ManipulationGesture",AutoBindAttribute.InitState.NotInit,false)]
        public ScreenTransformGesture m_transformGesture;
        [AutoBind("./ManipulationGesture",AutoBindAttribute.InitState.NotInit,false)]
        public TapGesture m_tapGesture;
        [AutoBind("./ManipulationGesture",AutoBindAttribute.InitState.NotInit,false)]
        public PressGesture m_pressGesture;
        [AutoBind("./ManipulationGesture",AutoBindAttribute.InitState.NotInit,false)]
        public ReleaseGesture m_releaseGesture;
        [AutoBind("./ManipulationGesture",AutoBindAttribute.InitState.NotInit,false)]
        public FullscreenLayer m_fullScreenLayer;
        
        /// <summary>
        /// Switched by EnableInfectImageEffect; it is a component on the star map camera.
        /// </summary>
        [AutoBind("./CameraPlatformRoot/CameraRoot/Camera",AutoBindAttribute.InitState.NotInit,false)]
        public UnityStandardAssets.ImageEffects.ColorCorrectionCurves m_infectImageEffect;

        /// <summary>
        /// Scale animation state, written by StartFadeInOutProcess and advanced each frame by
        /// TickForScaleAnim.
        /// </summary>
        private bool m_isInScaleAnim;
        private float m_animStartTime;
        private float m_animEndTime;
        private float m_processEndTime;
        private float m_startOffset;
        private float m_endOffset;
        /// <summary>
        /// Starts true so that TickForScaleAnim fires no callback before any process has been
        /// started.
        /// </summary>
        private bool m_isProcessEnd = true;
        public Action<bool> m_onProcessEnd;

        /// <summary>
        /// Index 0 is the sun and index i+1 is the planet at m_planetInfoList[i];
        /// Get3DSceneObjectById relies on this order.
        /// </summary>
        private List<GameObject> m_celestialObjectList = new List<GameObject>();

        /// <summary>
        /// Real and drawing orbit radii, index-aligned with m_celestialObjectList; both start with
        /// 0 for the sun and rise in the order of the sorted planets.
        /// </summary>
        private List<double> m_celestialUniverseOrbitRadiusList = new List<double>();
        private List<float> m_celestialDrawingOrbitRadiusList = new List<float>();

        /// <summary>
        /// Kept sorted by ascending OrbitRadius, so planet i lines up with celestial index i+1.
        /// </summary>
        private List<GDBPlanetInfo> m_planetInfoList = new List<GDBPlanetInfo>();

        /// <summary>
        /// One discrete VectorLine holding every orbit circle, two points per segment.
        /// </summary>
        private VectorLine m_starMapVectorLine;

        private GDBSolarSystemInfo m_currSolarSystemInfo;

        /// <summary>
        /// Lazy cache behind StarMapDrawingScaleRatio; 0 means not loaded yet.
        /// </summary>
        private double m_starMapDrawingScaleRatio;

        /// <summary>
        /// False from Initialize until the deferred DrawStarMapFromSSInfo has run on a later
        /// update.
        /// </summary>
        private bool m_isStarMapDrawingFinished;

        /// <summary>
        /// Key is building type * 100 + level, e.g. type 3 level 2 gives 302; keys stay distinct
        /// only while the level is within 0..99.
        /// </summary>
        private Dictionary<int, GameObject> m_guildBuildingDict = new Dictionary<int, GameObject>();

        /// <summary>
        /// The map is drawn on a later update, while the camera is set up at once, centred on the
        /// drawing root with the given offset and rotation.
        /// </summary>
        public void Initialize(GDBSolarSystemInfo solarSystemInfo, float cameraOffset, Vector2 cameraRotation,
            Material skyBox)
        {
            InitializeStarMapBySSInfo(solarSystemInfo);
            InitializeStarMapCamera(cameraOffset, cameraRotation, skyBox);
        }

        /// <summary>
        /// Only stores the material; DrawStarMapFromSSInfo_DrawOrbitLines reads it when it builds
        /// the line.
        /// </summary>
        public void SetLineMaterial(Material lineMaterial)
        {
            m_starMapLineMaterial = lineMaterial;
        }

        /// <summary>
        /// The parent is switched off now and back on after the next executor tick, so the Animator
        /// is re-enabled on a later frame and starts from its default state.
        /// </summary>
        public void PlayScanningAnimator()
        {
            m_scanningAnimator.transform.parent.gameObject.SetActive(false);
            m_nextUpdateExecutor.AddNextUpdateExecution(() =>
            {
                m_scanningAnimator.transform.parent.gameObject.SetActive(true);
            });
        }

        public void StopScanningAnimator()
        {
            m_scanningAnimator.transform.parent.gameObject.SetActive(false);
        }

        public void EnableInfectImageEffect(bool enable)
        {
            m_infectImageEffect.enabled=enable;
        }
        /// <summary>
        /// Besides the base clear, it destroys the orbit line and resets the camera controller;
        /// only the scale, slipping and scanner-finished subscribers are dropped, while the click,
        /// press and release events keep theirs.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            DestoryAllLines();
            EventOnTransformGestureScale = null;
            EventOnTransformGestureSlipping = null;
            EventOnScannerAnimationFinished = null;

            m_cameraTransCtrl.Clear();
        }

        /// <summary>
        /// Runs once the bound fields are set, so every gesture and root used below is already
        /// available.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            

            // Removing the layer first leaves one registration, added again at position 1 of the
            // TouchManager layer list.
            TouchScript.TouchManager.Instance.RemoveLayer(m_fullScreenLayer);
            TouchScript.TouchManager.Instance.AddLayer(m_fullScreenLayer, 1, true);
            m_transformGesture.Transformed += OnScreenTransformGestureTransformed;
            m_tapGesture.Tapped += OnTapGestureTapped;
            m_pressGesture.Pressed += OnPressGesturePressed;
            m_releaseGesture.Released += OnReleaseGestureReleased;


            // Controllers are created on the prefab instance before it is deactivated and parented
            // under the provider root, where it stays inactive.
            var go = GetAssetInContainer<GameObject>("SolarSystem3DSceneObjectsPrefab");
            var ssObjectRoot = GameObject.Instantiate(go);
            PrefabControllerCreater.CreateAllControllers(ssObjectRoot);
            ssObjectRoot.SetActive(false);
            ssObjectRoot.transform.SetParent(m_threeDSceneObjectsProviderRoot, false);
            m_SSObjectProvider = ssObjectRoot.GetComponent<StarMapForSolarSystemObjectProviderController>();

            // The scan prefab goes under the drawing root, inactive; the true argument lets
            // GetComponentInChildren find the inactive Animator and event handler.
            var scanningAnimatorPrefab = GetAssetInContainer<GameObject>("ScanAnimationPrefab");

            var scanningAnimatorRoot = GameObject.Instantiate(scanningAnimatorPrefab);
            PrefabControllerCreater.CreateAllControllers(scanningAnimatorRoot);
            scanningAnimatorRoot.SetActive(false);
            scanningAnimatorRoot.transform.SetParent(m_SSDrawingRoot.transform, false);
            m_scanningAnimator = scanningAnimatorRoot.GetComponentInChildren<Animator>(true);
            m_scanningAnimatorEventHandler = scanningAnimatorRoot.GetComponentInChildren<UIAnimationEventHandler>(true);
            // When the scan animation reports it has finished, OnScanningAnimationFinished hides
            // it and raises EventOnScannerAnimationFinished.
            m_scanningAnimatorEventHandler.EventOnAnimationFinished += OnScanningAnimationFinished;


           
        }

        /// <summary>
        /// The deferred executions run first, so DrawStarMapFromSSInfo, queued by Initialize, runs
        /// at the start of the next frame's Update, before the camera and sun updates.
        /// </summary>
        void Update()
        {
            GetNextUpdateExecutor().Tick();
            
            m_cameraTransCtrl.UpdateCameraDockData();
            SyncCelestialDirForCamera();
            TickForScaleAnim();
          
        }

        /// <summary>
        /// Hides the scan object before notifying listeners, so a listener can play it again
        /// straight away.
        /// </summary>
        private void OnScanningAnimationFinished()
        {
           m_scanningAnimator.transform.parent.gameObject.SetActive(false);
            var handler = EventOnScannerAnimationFinished;
            if (handler != null)
            {
                handler();
            }
        }
        
        public event Action EventOnScannerAnimationFinished;

        private void InitializeStarMapCamera(float cameraOffset, Vector2 cameraRotation, Material skyBox)
        {
            m_cameraTransCtrl.SetCameraSkyBox(skyBox);
            m_cameraTransCtrl.SetCameraPlatformPosition(m_SSDrawingRoot.transform.position);
            m_cameraTransCtrl.SetCameraOffsetZ(cameraOffset);
            m_cameraTransCtrl.SetCameraRotation(cameraRotation.x, cameraRotation.y);
        }

        /// <summary>
        /// Places the camera near a sun or planet. It takes a base direction, rotates it by the
        /// horizontal angle both ways around the up axis, and tilts each result by the vertical
        /// angle around its own horizontal axis. The camera goes to whichever candidate, at the
        /// focus distance from objPos, is nearer the current camera.
        /// </summary>
        public void StartCameraLookAt3DScenePositionProcess(Vector3 objPos, bool isCelestialSun,
            GEPlanetType planetType = GEPlanetType.GEPlanetType_Invalid)
        {
            Vector3 dirToSun = Vector3.zero;

            // For the sun, the base direction runs from the drawing root toward the camera's
            // position projected onto y = 0.
            if (isCelestialSun)
            {
                Vector3 earthPos = m_cameraTransCtrl.GetCameraPosition();
                Vector3 SunPos = new Vector3(earthPos.x, 0, earthPos.z);
                var dir = SunPos - m_SSDrawingRoot.transform.position;
                dirToSun = dir.normalized;
            }
            else
            {
                // For a planet it runs from the planet toward the drawing root; if objPos equals
                // the root position, the normalized vector is zero and both candidates collapse
                // onto objPos.
                var dir = m_SSDrawingRoot.transform.position - objPos;
                dirToSun = dir.normalized;
            }


            float horizontalOffsetAngle = m_cameraFocusConfig.m_focusTargetCameraOffsetAngleOnHorizontalDefault;
            float verticalOffsetAngle = m_cameraFocusConfig.m_focusTargetCameraOffsetAngleOnVerticalDefault;
            float distanceToPlanet = m_cameraFocusConfig.m_focusTargetDistanceToTargetDefault;

            // With neither the sun nor a planet type, the defaults read above are kept.
            if (isCelestialSun || planetType != GEPlanetType.GEPlanetType_Invalid)
            {
                GetCameraFocusParamsByCelestialType(isCelestialSun, planetType, out horizontalOffsetAngle,
                    out verticalOffsetAngle, out distanceToPlanet);
            }


            // Example: with horizontal 30, vertical 20 and distance 10, the candidates lie 30
            // degrees to either side of the base direction, tilted 20 degrees, each 10 units from
            // objPos.
            var vec1 = Quaternion.AngleAxis(horizontalOffsetAngle, Vector3.up) * dirToSun;
            var vec2 = Quaternion.AngleAxis(horizontalOffsetAngle, Vector3.down) * dirToSun;
            var dir1 = Vector3.Cross(vec1, Vector3.up);
            var dir2 = Vector3.Cross(vec2, Vector3.up);
            var vec3 = Quaternion.AngleAxis(verticalOffsetAngle, dir1) * vec1;
            var vec4 = Quaternion.AngleAxis(verticalOffsetAngle, dir2) * vec2;
            var pos1 = objPos + vec3 * distanceToPlanet;
            var pos2 = objPos + vec4 * distanceToPlanet;

            var dist1 = Vector3.Distance(m_cameraTransCtrl.GetCameraPosition(), pos1);
            var dist2 = Vector3.Distance(m_cameraTransCtrl.GetCameraPosition(), pos2);
            // Ties pick pos2.
            var targetPos = dist1 < dist2 ? pos1 : pos2;

            //所以计算相机位置先根据绕上轴旋转水平偏移角的结果算出来结果算出来
            m_cameraTransCtrl.SetCameraPlatformPosition(targetPos);
            // A Z offset of 0 puts the camera on the platform point just computed; the config X
            // offset still shifts it sideways while it looks at objPos.
            m_cameraTransCtrl.SetCameraOffsetZ(0);
            m_cameraTransCtrl.SetCameraOffsetX(m_cameraFocusConfig.m_cameraOffsetX);
            m_cameraTransCtrl.SetCameraLookAtTargetRotation(objPos);
            m_cameraTransCtrl.StartCameraSlerp(m_drawingConfig.m_focusTargetCameraAnimationDuration);
        }

        /// <summary>
        /// Same two-candidate placement as StartCameraLookAt3DScenePositionProcess, but with the
        /// guild building angles and distance from the focus config.
        /// </summary>
        public void StartCameraLookAtBuildingGo(GameObject go)
        {
            var objPos = go.transform.position;
            Vector3 dirToSun = Vector3.zero;
            // A building exactly at the world origin takes the sun-style direction from the
            // camera's ground projection; any other position takes the direction toward the
            // drawing root.
            if (objPos == Vector3.zero)
            {
                Vector3 earthPos = m_cameraTransCtrl.GetCameraPosition();
                Vector3 SunPos = new Vector3(earthPos.x, 0, earthPos.z);
                var dir = SunPos - m_SSDrawingRoot.transform.position;
                dirToSun = dir.normalized;
            }
            else
            {
                var dir = m_SSDrawingRoot.transform.position - objPos;
                dirToSun = dir.normalized;
            }


            float horizontalOffsetAngle = m_cameraFocusConfig.m_focusTargetCameraOffsetAngleOnHorizontal_GuildBuilding;
            float verticalOffsetAngle =
                m_cameraFocusConfig.m_focusTargetCameraOffsetAngleOnVertical_GuildBuilding;
            float distanceToPlanet = m_cameraFocusConfig.m_focusTargetDistanceToTarget_GuildBuilding;

            var vec1 = Quaternion.AngleAxis(horizontalOffsetAngle, Vector3.up) * dirToSun;
            var vec2 = Quaternion.AngleAxis(horizontalOffsetAngle, Vector3.down) * dirToSun;
            var dir1 = Vector3.Cross(vec1, Vector3.up);
            var dir2 = Vector3.Cross(vec2, Vector3.up);
            var vec3 = Quaternion.AngleAxis(verticalOffsetAngle, dir1) * vec1;
            var vec4 = Quaternion.AngleAxis(verticalOffsetAngle, dir2) * vec2;
            var pos1 = objPos + vec3 * distanceToPlanet;
            var pos2 = objPos + vec4 * distanceToPlanet;

            var dist1 = Vector3.Distance(m_cameraTransCtrl.GetCameraPosition(), pos1);
            var dist2 = Vector3.Distance(m_cameraTransCtrl.GetCameraPosition(), pos2);
            var targetPos = dist1 < dist2 ? pos1 : pos2;


            m_cameraTransCtrl.SetCameraPlatformPosition(targetPos);
            m_cameraTransCtrl.SetCameraOffsetZ(0);
            m_cameraTransCtrl.SetCameraOffsetX(m_cameraFocusConfig.m_cameraOffsetX);
            m_cameraTransCtrl.SetCameraLookAtTargetRotation(objPos);
            m_cameraTransCtrl.StartCameraSlerp(m_drawingConfig.m_focusTargetCameraAnimationDuration);
        }

        /// <summary>
        /// Skips the angle search: the platform goes onto the object with a fixed Z offset of 20
        /// and the config X offset.
        /// </summary>
        public void StartCameraLookAtGameObject(GameObject go)
        {
            m_cameraTransCtrl.SetCameraPlatformPosition(go.transform.position);
            m_cameraTransCtrl.SetCameraOffsetZ(20);
            m_cameraTransCtrl.SetCameraOffsetX(m_cameraFocusConfig.m_cameraOffsetX);
            m_cameraTransCtrl.SetCameraLookAtTargetRotation(go.transform.position);
            m_cameraTransCtrl.StartCameraSlerp(m_drawingConfig.m_focusTargetCameraAnimationDuration);
        }

        /// <summary>
        /// Returns the platform to the drawing root and clears the X offset before applying the
        /// given offset and rotation, then slerps over the focus duration.
        /// </summary>
        public void StartRestoreCameraToDefaultProcess(float cameraOffset, Vector2 cameraRotation)
        {
            m_cameraTransCtrl.SetCameraPlatformPosition(m_SSDrawingRoot.transform.position);
            m_cameraTransCtrl.SetCameraOffsetX(0);
            m_cameraTransCtrl.SetCameraOffsetZ(cameraOffset);
            m_cameraTransCtrl.SetCameraRotation(cameraRotation.x, cameraRotation.y);
            m_cameraTransCtrl.StartCameraSlerp(m_drawingConfig.m_focusTargetCameraAnimationDuration);
        }

        /// <summary>
        /// Only the vertical (x) angle is clamped; the horizontal (y) rotation passes through
        /// unchanged.
        /// </summary>
        public void RotateStarMapCamera(float angleX, float angleY)
        {
            //在此限制一下垂直朝向的角度
            var currAngle = m_cameraTransCtrl.GetCurrCameraRotationAngle();
            // Example: max 80, current 70, requested 15 gives angleX = 10, so the camera ends
            // exactly at 80.
            if (currAngle.x + angleX > m_drawingConfig.m_verticalRotationAngleMax)
            {
                angleX = m_drawingConfig.m_verticalRotationAngleMax - currAngle.x;
            }
            else if (currAngle.x + angleX < m_drawingConfig.m_verticalRotationAngleMin)
            {
                angleX = m_drawingConfig.m_verticalRotationAngleMin - currAngle.x;
            }

            m_cameraTransCtrl.TransformCameraByRotating(angleX, angleY);
        }

        /// <summary>
        /// Moves the offset by -offset, kept within the drawing config's offset min and max by
        /// UpdateCameraOffset.
        /// </summary>
        public void MakeCameraCloseToCenter(float offset)
        {
            m_cameraTransCtrl.UpdateCameraOffset(-offset, m_drawingConfig.m_cameraOffsetMin,
                m_drawingConfig.m_cameraOffsetMax);
        }

        /// <summary>
        /// Mirror of MakeCameraCloseToCenter, with a positive offset.
        /// </summary>
        public void MakeCameraBeAwayFromCenter(float offset)
        {
            m_cameraTransCtrl.UpdateCameraOffset(offset, m_drawingConfig.m_cameraOffsetMin,
                m_drawingConfig.m_cameraOffsetMax);
        }

        /// <summary>
        /// Maps a celestial type to focus angles and distance. The sun wins over planetType. Frozen
        /// planets use the Ice fields, near and far rock planets share the Rock fields, Invalid
        /// uses the Desert values, and any other type gets zeros.
        /// </summary>
        public void GetCameraFocusParamsByCelestialType(bool isSunCelestial, GEPlanetType planetType,
            out float horizontalOffsetAngle, out float verticalOffsetAngle, out float distanceToPlanet)
        {
            if (isSunCelestial)
            {
                horizontalOffsetAngle = m_cameraFocusConfig.m_focusTargetCameraOffsetAngleOnHorizontal_Sun;
                verticalOffsetAngle = m_cameraFocusConfig.m_focusTargetCameraOffsetAngleOnVertical_Sun;
                distanceToPlanet = m_cameraFocusConfig.m_focusTargetDistanceToTarget_Sun;
            }
            else
            {
                switch (planetType)
                {
                    case GEPlanetType.GEPlanetType_LavaPlanet:

                        horizontalOffsetAngle =
                            m_cameraFocusConfig.m_focusTargetCameraOffsetAngleOnHorizontal_LavaPlanet;
                        verticalOffsetAngle = m_cameraFocusConfig.m_focusTargetCameraOffsetAngleOnVertical_LavaPlanet;
                        distanceToPlanet = m_cameraFocusConfig.m_focusTargetDistanceToTarget_LavaPlanet;
                        break;
                    case GEPlanetType.GEPlanetType_StormPlanet:

                        horizontalOffsetAngle =
                            m_cameraFocusConfig.m_focusTargetCameraOffsetAngleOnHorizontal_StormPlanet;
                        verticalOffsetAngle = m_cameraFocusConfig.m_focusTargetCameraOffsetAngleOnVertical_StormPlanet;
                        distanceToPlanet = m_cameraFocusConfig.m_focusTargetDistanceToTarget_StormPlanet;
                        break;
                    case GEPlanetType.GEPlanetType_EarthPlanet:

                        horizontalOffsetAngle =
                            m_cameraFocusConfig.m_focusTargetCameraOffsetAngleOnHorizontal_EarthPlanet;
                        verticalOffsetAngle = m_cameraFocusConfig.m_focusTargetCameraOffsetAngleOnVertical_EarthPlanet;
                        distanceToPlanet = m_cameraFocusConfig.m_focusTargetDistanceToTarget_EarthPlanet;
                        break;
                    case GEPlanetType.GEPlanetType_DesertPlanet:

                        horizontalOffsetAngle =
                            m_cameraFocusConfig.m_focusTargetCameraOffsetAngleOnHorizontal_DesertPlanet;
                        verticalOffsetAngle = m_cameraFocusConfig.m_focusTargetCameraOffsetAngleOnVertical_DesertPlanet;
                        distanceToPlanet = m_cameraFocusConfig.m_focusTargetDistanceToTarget_DesertPlanet;
                        break;
                    case GEPlanetType.GEPlanetType_OceanPlanet:

                        horizontalOffsetAngle =
                            m_cameraFocusConfig.m_focusTargetCameraOffsetAngleOnHorizontal_OceanPlanet;
                        verticalOffsetAngle = m_cameraFocusConfig.m_focusTargetCameraOffsetAngleOnVertical_OceanPlanet;
                        distanceToPlanet = m_cameraFocusConfig.m_focusTargetDistanceToTarget_OceanPlanet;
                        break;
                    case GEPlanetType.GEPlanetType_GasPlanet:

                        horizontalOffsetAngle =
                            m_cameraFocusConfig.m_focusTargetCameraOffsetAngleOnHorizontal_GasPlanet;
                        verticalOffsetAngle = m_cameraFocusConfig.m_focusTargetCameraOffsetAngleOnVertical_GasPlanet;
                        distanceToPlanet = m_cameraFocusConfig.m_focusTargetDistanceToTarget_GasPlanet;
                        break;
                    case GEPlanetType.GEPlanetType_FrozenPlanet:

                        horizontalOffsetAngle =
                            m_cameraFocusConfig.m_focusTargetCameraOffsetAngleOnHorizontal_IcePlanet;
                        verticalOffsetAngle = m_cameraFocusConfig.m_focusTargetCameraOffsetAngleOnVertical_IcePlanet;
                        distanceToPlanet = m_cameraFocusConfig.m_focusTargetDistanceToTarget_IcePlanet;
                        break;
                    case GEPlanetType.GEPlanetType_NearSunRockPlanet:
                    case GEPlanetType.GEPlanetType_FarSunRockPlanet:

                        horizontalOffsetAngle =
                            m_cameraFocusConfig.m_focusTargetCameraOffsetAngleOnHorizontal_RockPlanet;
                        verticalOffsetAngle = m_cameraFocusConfig.m_focusTargetCameraOffsetAngleOnVertical_RockPlanet;
                        distanceToPlanet = m_cameraFocusConfig.m_focusTargetDistanceToTarget_RockPlanet;
                        break;
                    case GEPlanetType.GEPlanetType_Invalid:

                        horizontalOffsetAngle =
                            m_cameraFocusConfig.m_focusTargetCameraOffsetAngleOnHorizontal_DesertPlanet;
                        verticalOffsetAngle = m_cameraFocusConfig.m_focusTargetCameraOffsetAngleOnVertical_DesertPlanet;
                        distanceToPlanet = m_cameraFocusConfig.m_focusTargetDistanceToTarget_DesertPlanet;
                        break;
                    default:
                        horizontalOffsetAngle = 0;
                        verticalOffsetAngle = 0;
                        distanceToPlanet = 0;
                        break;
                }
            }
        }

        /// <summary>
        /// Ignored while a scale animation is running, so the first caller's offsets and callback
        /// stay in effect.
        /// </summary>
        public void StartFadeInOutProcess(float startOffset, float endOffset, bool fadeIn, Action<bool> onProcessEnd)
        {
            if (m_isInScaleAnim)
            {
                return;
            }

            m_isInScaleAnim = true;
            m_isProcessEnd = false;
            m_onProcessEnd = onProcessEnd;
            m_startOffset = startOffset;
            m_endOffset = endOffset;
            m_animStartTime = Time.time;
            // The camera offset always animates over m_cameraOffsetTime, whatever the direction.
            m_animEndTime = m_animStartTime + m_switchToStarfieldFadeInOutConfig.m_cameraOffsetTime;
            // Fading in, the process ends when the offset animation ends; otherwise it ends after
            // m_fadeOutDelayTime, which may come before or after the offset animation finishes.
            if (fadeIn)
            {
                m_processEndTime =
                    m_animStartTime + m_switchToStarfieldFadeInOutConfig.m_cameraOffsetTime; //cameraOffset的时间就是渐隐
            }
            else
            {
                m_processEndTime = m_animStartTime + m_switchToStarfieldFadeInOutConfig.m_fadeOutDelayTime;
            }
        }

        /// <summary>
        /// Cancels any running process without calling the stored callback.
        /// </summary>
        public void ResetScaleAnim()
        {
            m_isInScaleAnim = false;
            m_isProcessEnd = true;
            m_onProcessEnd = null;
        }

        /// <summary>
        /// Called each Update. It lerps the camera Z offset along the config curve until
        /// m_animEndTime, and fires the end callback once at m_processEndTime.
        /// </summary>
        private void TickForScaleAnim()
        {
            if (!m_isInScaleAnim)
            {
                return;
            }

            float currTime = Time.time;
            if (currTime < m_animEndTime)
            {
                var curve = m_switchToStarfieldFadeInOutConfig.m_curveForCameraOffset;
                // The branch only runs while currTime < m_animEndTime, so the duration here is
                // positive. Example: start 10 s, duration 2 s, now 11 s gives progress 0.5, which
                // is passed through the curve and clamped to 0..1.
                var progress = Mathf.Clamp01((currTime - m_animStartTime) / (m_animEndTime - m_animStartTime));
                var key = Mathf.Clamp01(curve.Evaluate(progress));
                m_cameraTransCtrl.SetCameraOffsetZ(Mathf.Lerp(m_startOffset, m_endOffset, key));
            }
            else
            {
                // The animation flag clears once the end time and the process end have both
                // passed, so later StartFadeInOutProcess calls are accepted again.
                m_isInScaleAnim = !m_isProcessEnd;
            }

            // The flag is set before the callback runs, so the callback fires once and may start a
            // new process. If the process ends after the offset animation, m_isInScaleAnim clears
            // on the following frame.
            if (!m_isProcessEnd && currTime >= m_processEndTime)
            {
                m_isProcessEnd = true;
                if (m_onProcessEnd != null)
                {
                    m_onProcessEnd(true);
                }
            }
        }

        /// <summary>
        /// The four getters below return fade config values for the caller that runs the starfield
        /// switch.
        /// </summary>
        public float GetSwitchToStarfieldFadeInTimeLength()
        {
            return m_switchToStarfieldFadeInOutConfig.m_fadeInTimeLength;
        }

        public float GetSwitchToStarfieldFadeOutTimeLength()
        {
            return m_switchToStarfieldFadeInOutConfig.m_fadeOutTimeLength;
        }

        public float GetSwitchToStarfieldEndOffset()
        {
            return m_switchToStarfieldFadeInOutConfig.m_cameraOffsetForEnterStarfield;
        }

        public float GetEnterStarMapStartOffset()
        {
            return m_switchToStarfieldFadeInOutConfig.m_cameraOffsetForEnterFromStarfield;
        }
        
        /// <summary>
        /// Universe position to drawing-space world position, then to screen coordinates through
        /// the star map camera.
        /// </summary>
        public Vector3 TransformFromUniversePosToScreenPos(Dest.Math.Vector3D pos)
        {
            var unityPos = TransformFromUniversePositionTo3DScenePosition(pos);
            return TransformFrom3DScenePositionToScreenPos(unityPos);
        }

        /// <summary>
        /// The Y component is dropped, and distance is measured in the XZ plane. This needs the
        /// drawing to have run, because it indexes the last entry of the radius lists.
        /// </summary>
        public Vector3 TransformFromUniversePositionTo3DScenePosition(Dest.Math.Vector3D pos)
        {
            var distance = Dest.Math.Vector3D.DistanceEx(Dest.Math.Vector3D.zero,
                new Dest.Math.Vector3D(pos.x, 0, pos.z));

            //计算unity坐标系的3D坐标
            Vector3 unityPos = Vector3.zero;
            if (pos == Dest.Math.Vector3D.zero)
            {
                unityPos = Vector3.zero;
            }
            //大于最大半径的情况
            else if (distance > m_celestialUniverseOrbitRadiusList[m_celestialUniverseOrbitRadiusList.Count - 1])
            {
                //轨道半径
                var orbitMax = m_celestialUniverseOrbitRadiusList[m_celestialUniverseOrbitRadiusList.Count - 1];
                var orbitMaxDrawingSpace = m_celestialDrawingOrbitRadiusList[m_celestialDrawingOrbitRadiusList.Count - 1];
                unityPos = new Vector3()
                {
                    x = (float) (pos.x / distance * (orbitMaxDrawingSpace + (distance - orbitMax) /
                        StarMapDrawingScaleRatio)),
                    y = 0,
                    z = (float) (pos.z / distance * (orbitMaxDrawingSpace + (distance - orbitMax) /
                        StarMapDrawingScaleRatio))
                };
            }
            else
            {
                // Finds the pair of adjacent real radii around distance and interpolates between
                // the matching drawing radii. Example: real [0,100,300] and drawn [0,5,9] at
                // distance 200 give 5 + 0.5 * 4 = 7.
                for (int i = 1; i < m_celestialDrawingOrbitRadiusList.Count; i++)
                {
                    var leftOrbitUniverse = m_celestialUniverseOrbitRadiusList[i - 1];
                    var rightOrbitUniverse = m_celestialUniverseOrbitRadiusList[i];

                    //开始插值计算
                    if (distance >= leftOrbitUniverse && distance <= rightOrbitUniverse)
                    {
                        var leftOrbitDrawingSpace = m_celestialDrawingOrbitRadiusList[i - 1];
                        var rightOrbitDrawingSpace = m_celestialDrawingOrbitRadiusList[i];

                        var drawingDistance = leftOrbitDrawingSpace +
                                              (distance - leftOrbitUniverse) /
                                              (rightOrbitUniverse - leftOrbitUniverse) *
                                              (rightOrbitDrawingSpace - leftOrbitDrawingSpace);
                        unityPos = new Vector3()
                        {
                            x = (float) (pos.x / distance * drawingDistance),
                            y = 0,
                            z = (float) (pos.z / distance * drawingDistance)
                        };
                        break;
                    }
                }
            }

            // The result is local to the drawing root and is turned into world space here.
            unityPos = m_SSDrawingRoot.transform.TransformPoint(unityPos);
            return unityPos;
        }

        public Vector3 TransformFrom3DScenePositionToScreenPos(Vector3 unityPos)
        {
            return m_cameraTransCtrl.GetCamera().WorldToScreenPoint(unityPos);
        }

        /// <summary>
        /// Relies on index 0 being the sun and planet i being at i+1; it returns null when the id
        /// is not found.
        /// </summary>
        public GameObject Get3DSceneObjectById(int id)
        {
            if (m_currSolarSystemInfo.Star.Id == id && m_celestialObjectList.Count > 0)
            {
                return m_celestialObjectList[0];
            }
            else
            {
                for (int i = 0; i < m_planetInfoList.Count; i++)
                {
                    if (m_planetInfoList[i].Id == id)
                    {
                        return m_celestialObjectList[i + 1];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Linear search over the sorted planets; null when the id is absent.
        /// </summary>
        public GDBPlanetInfo GetPlanetInfoById(int id)
        {
            foreach (var item in m_planetInfoList)
            {
                if (item.Id == id)
                {
                    return item;
                }
            }

            return null;
        }
        
        public  bool IsSolarSystemStarMapDrawingFinished()
        {
            return m_isStarMapDrawingFinished;
        }

        
        public void DestoryAllLines()
        {
            VectorLine.Destroy(ref m_starMapVectorLine);
        }

        /// <summary>
        /// Clears first so the lists rebuild from empty, then queues drawing for the next executor
        /// tick instead of drawing now.
        /// </summary>
        private void InitializeStarMapBySSInfo(GDBSolarSystemInfo solarSystemInfo)
        {
            Clear3DSceneStarMap();
            m_isStarMapDrawingFinished = false;
            m_currSolarSystemInfo = solarSystemInfo;
            m_planetInfoList.AddRange(solarSystemInfo.Planets);
            // List.Sort is not stable, so planets with equal orbit radii may come out in any
            // order.
            m_planetInfoList.Sort(ComparationForGDBPlanets);
            GetNextUpdateExecutor().AddNextUpdateExecution(DrawStarMapFromSSInfo);
        }

        /// <summary>
        /// Ascending by OrbitRadius, with equal radii compared as 0.
        /// </summary>
        private int ComparationForGDBPlanets(GDBPlanetInfo elem1, GDBPlanetInfo elem2)
        {
            if (elem1.OrbitRadius == elem2.OrbitRadius)
            {
                return 0;
            }

            return elem1.OrbitRadius < elem2.OrbitRadius ? -1 : 1;
        }

        /// <summary>
        /// The star must be drawn first so it takes index 0 and the radius lists start at 0; the
        /// orbit lines read the lists the planets fill.
        /// </summary>
        void DrawStarMapFromSSInfo()
        {
            DrawStarMapFromSSInfo_DrawStar();
            DrawStarMapFromSSInfo_DrawAllPlanets();
            DrawStarMapFromSSInfo_DrawOrbitLines();
            m_isStarMapDrawingFinished = true;
        }

        /// <summary>
        /// Destroys the sun and planet objects and empties every list and the orbit line; guild
        /// buildings in m_guildBuildingDict are left alone.
        /// </summary>
        void Clear3DSceneStarMap()
        {
            foreach (var item in m_celestialObjectList)
            {
                Destroy(item);
            }

            m_celestialObjectList.Clear();
            m_planetInfoList.Clear();
            m_celestialDrawingOrbitRadiusList.Clear();
            m_celestialUniverseOrbitRadiusList.Clear();
            if (m_starMapVectorLine != null)
            {
                VectorLine.Destroy(ref m_starMapVectorLine);
            }
        }


        /// <summary>
        /// The sun sits at the root's local origin with a uniform config scale, and records 0 for
        /// both radius lists.
        /// </summary>
        void DrawStarMapFromSSInfo_DrawStar()
        {
            var starGo = m_SSObjectProvider.CreateNewSunGameObjByStarInfo(m_currSolarSystemInfo.Star);
            starGo.transform.SetParent(m_SSDrawingRoot.transform, false);
            starGo.transform.localPosition = Vector3.zero;
            var scale = m_drawingConfig.m_sunScale;
            starGo.transform.localScale = new Vector3(scale, scale, scale);
            m_celestialObjectList.Add(starGo);
            m_celestialDrawingOrbitRadiusList.Add(0);
            m_celestialUniverseOrbitRadiusList.Add(0);
        }

        /// <summary>
        /// Drawing radii come from the planets' XZ distances, while the real radius recorded for
        /// later interpolation is OrbitRadius.
        /// </summary>
        void DrawStarMapFromSSInfo_DrawAllPlanets()
        {
            var orbitRadiusList = GetDrawingOrbitRadiusForStarMap(m_planetInfoList);


            for (int i = 0; i < m_planetInfoList.Count; i++)
            {
                var planet = m_planetInfoList[i];
                var go = m_SSObjectProvider.CreateNewPlanetGameObjByPlanetInfo(planet);
                go.transform.SetParent(m_SSDrawingRoot.transform, false);
                var scale = GetPlanetScaleForStarMapDrawing(planet);
                go.transform.localScale = new Vector3(scale, scale, scale);
                // Keeps the planet's direction from the sun but replaces its length: location /
                // OrbitRadius * drawing radius.
                go.transform.localPosition = new Vector3()
                {
                    x = (float) (planet.LocationX / planet.OrbitRadius * orbitRadiusList[i]),
                    z = (float) (planet.LocationZ / planet.OrbitRadius * orbitRadiusList[i]),
                    y = 0
                };

                m_celestialObjectList.Add(go);
                m_celestialDrawingOrbitRadiusList.Add(orbitRadiusList[i]);
                m_celestialUniverseOrbitRadiusList.Add(planet.OrbitRadius);
            }
        }

        /// <summary>
        /// Each orbit gets m_lineSegmentCountForUnit * radius segments, never fewer than
        /// m_lineSegmentCountForUnit. Example: unit 20 gives 70 segments at radius 3.5 and 20, not
        /// 10, at radius 0.5.
        /// </summary>
        void DrawStarMapFromSSInfo_DrawOrbitLines()
        {
            int count = 0;
            List<int> lineSegmentCountList = new List<int>();
            List<float> orbitRadiusList = new List<float>();
              
            for (int i = 1; i < m_celestialObjectList.Count; i++) // 跳过恒星
            {
                GameObject go = m_celestialObjectList[i];
                var orbitDrawingRadius = m_celestialDrawingOrbitRadiusList[i];
                orbitRadiusList.Add(orbitDrawingRadius);
                
                
                int lineSegmentCount =(int) (m_drawingConfig.m_lineSegmentCountForUnit * orbitDrawingRadius);
                if (lineSegmentCount < m_drawingConfig.m_lineSegmentCountForUnit)
                {
                    lineSegmentCount = m_drawingConfig.m_lineSegmentCountForUnit;
                }

                lineSegmentCountList.Add(lineSegmentCount);
                count += lineSegmentCount;
            }

            // A discrete line needs two points per segment, hence count * 2 points; each circle's
            // start index advances by segmentCount * 2.
            m_starMapVectorLine = new VectorLine("OrbitLines",new List<Vector3>(count * 2), m_drawingConfig.m_lineWidth,LineType.Discrete);
            VectorLine.SetCamera3D(m_cameraTransCtrl.m_camera);
            m_starMapVectorLine.SetColor(m_drawingConfig.m_lineColor);
            m_starMapVectorLine.material = m_starMapLineMaterial;
            m_starMapVectorLine.layer = m_SSDrawingRoot.layer;

            // Circles are centred on the sun's world position, which is read before the line is
            // parented.
            var center = m_celestialObjectList[0].transform.position;
            int startIndex = 0;
            for (int i = 0; (i < lineSegmentCountList.Count); i++)
            {
                float orbitDrawingSpace = orbitRadiusList[i];
                var segmentCount = lineSegmentCountList[i];
                m_starMapVectorLine.MakeCircle(center, Vector3.up, orbitDrawingSpace, segmentCount, 0.0f, startIndex);
                startIndex += segmentCount * 2;
            }

            m_starMapVectorLine.Draw3DAuto();

            // The line's transform goes under the drawing root, keeping its world placement.
            m_starMapVectorLine.rectTransform.SetParent(m_SSDrawingRoot.transform, true);


        }
        
        /// <summary>
        /// 返回绘制轨道半径的列表
        /// </summary>
        public List<float> GetDrawingOrbitRadiusForStarMap(List<GDBPlanetInfo> gdbPlanetInfoList)
        {
            // Reduces each planet to its XZ location and type, in list order, for the overload
            // below.
            List<Dest.Math.Vector3D> planetLocationList = new List<Dest.Math.Vector3D>();
            List<GEPlanetType> planetTypeList = new List<GEPlanetType>();
            foreach (var item in gdbPlanetInfoList)
            {
                planetLocationList.Add(new Dest.Math.Vector3D(item.LocationX, 0, item.LocationZ));
                planetTypeList.Add((GEPlanetType)item.Type);
            }

            return GetDrawingOrbitRadiusForStarMap(planetLocationList, planetTypeList);
        }

        /// <summary>
        /// The first planet's drawing radius is the larger of the sun's minimum space and its
        /// distance / ratio. Each later planet adds the real gap from the previous planet divided
        /// by the ratio, clamped to its type's min and max. Example: ratio 100 and sun min 2 give 2
        /// for a planet at 150, then a planet at 450 with min 1 and max 3 adds 3, giving 5.
        /// </summary>
        public List<float> GetDrawingOrbitRadiusForStarMap(List<Dest.Math.Vector3D> planetLocationList,
            List<GEPlanetType> planetTypeList)
        {
            List<float> dstOrbitRadiusList = new List<float>();
            var starMapDrawingScaleRatio = GetStarMapDrawingScaleRatio();
            float orbitDrawingSpace = 0;
            float lastOrbitDrawingSpace = 0;
            double lastOrbitUniverse = 0;
            for (int i = 0; i < planetLocationList.Count; i++)
            {
                var planetLocation = planetLocationList[i];
                var planetType = planetTypeList[i];
                var distance = Dest.Math.Vector3D.DistanceEx(Dest.Math.Vector3D.zero,
                    new Dest.Math.Vector3D(planetLocation.x, 0, planetLocation.z));
                if (i == 0)
                {
                    //太阳默认的空间
                    var sunOrbitSpaceMin = GetSunOrbitSpaceMinForStarMapDrawing();
                    float orbitSpaceCameraDefault = (float) (distance / starMapDrawingScaleRatio);
                    orbitDrawingSpace = Math.Max(sunOrbitSpaceMin, orbitSpaceCameraDefault);
                }
                else
                {
                    var planetOrbitSpaceMin = GetPlanetOrbitSpaceMinForStarMapDrawing(planetType);
                    var planetOrbitSpaceMax = GetPlanetOrbitSpaceMaxForStarMapDrawing(planetType);
                    var orbitSpaceCameraDefault = (float) ((distance - lastOrbitUniverse) / starMapDrawingScaleRatio);
                    var orbitSpace = Math.Max(planetOrbitSpaceMin,  orbitSpaceCameraDefault);
                    // Min is applied after Max, so if a type's min is larger than its max, the max
                    // wins.
                    orbitSpace = Math.Min(planetOrbitSpaceMax, orbitSpace);
                    orbitDrawingSpace = lastOrbitDrawingSpace + orbitSpace;
                }

                dstOrbitRadiusList.Add(orbitDrawingSpace);
                lastOrbitDrawingSpace = orbitDrawingSpace;
                lastOrbitUniverse = distance;
            }

            return dstOrbitRadiusList;
        }
   

      

        /// <summary>
        /// Reads configurable constant 51 and parses its Value with float.Parse, which throws on
        /// malformed text.
        /// </summary>
        public float GetSunOrbitSpaceMinForStarMapDrawing()
        {
            var itemDesc =
                ConfigDataLoader.GetConfigDataGEConfigableConst(51);
            return float.Parse(itemDesc.Value);
        }

        /// <summary>
        /// Falls back to scale 1 when the planet type has no config row.
        /// </summary>
        public float GetPlanetScaleForStarMapDrawing(GDBPlanetInfo planet)
        {
            var dataItem = ConfigDataLoader.GetConfigDataGEPlanetDataInfo(planet.Type);
            if (dataItem != null)
            {
                return dataItem.DisplayOnStarMapScale;
            }

            return 1;
        }

        /// <summary>
        /// Reads only the first orbit-space entry; without a config row, 0 is returned.
        /// </summary>
        public float GetPlanetOrbitSpaceMinForStarMapDrawing(GEPlanetType type)
        {
            var dataItem = ConfigDataLoader.GetConfigDataGEPlanetDataInfo((int) type);
            if (dataItem != null)
            {
                return dataItem.DisplayOnStarMapOrbitSpace[0].MinOrbitSpace;
            }

            return 0;
        }

        /// <summary>
        /// A fallback of 0 clamps the gap to 0, so that planet is drawn on the previous planet's
        /// orbit.
        /// </summary>
        public float GetPlanetOrbitSpaceMaxForStarMapDrawing(GEPlanetType type)
        {
            var dataItem = ConfigDataLoader.GetConfigDataGEPlanetDataInfo((int) type);
            if (dataItem != null)
            {
                return dataItem.DisplayOnStarMapOrbitSpace[0].MaxOrbitSpace;
            }

            return 0;
        }


        /// <summary>
        /// Reads constant 52 on every call; StarMapDrawingScaleRatio caches the result.
        /// </summary>
        public double GetStarMapDrawingScaleRatio()
        {
            var itemDesc = ConfigDataLoader.GetConfigDataGEConfigableConst(52);
            return double.Parse(itemDesc.Value);
        }
        
        /// <summary>
        /// Looks up the object that CreateGuildBuildingGo stored under the same type*100+level key;
        /// null if none.
        /// </summary>
        public GameObject GetGuildBuildingGo(GuildBuildingType buildingType, int buildLevel)
        {
            int key = (int) buildingType * 100 + buildLevel;
            GameObject result;
            if (m_guildBuildingDict.TryGetValue(key, out result))
            {
                return result;
            }

            return null;
        }
        
        /// <summary>
        /// The instance is parented under the drawing root and moved to the StarMapForSSLayer
        /// layer. It replaces any earlier dictionary entry with the same key, and that earlier
        /// object then cannot be reached through GetGuildBuildingGo.
        /// </summary>
        public GameObject CreateGuildBuildingGo(GuildBuildingType buildingType, int buildLevel,GameObject asset)
        {
            int key = (int) buildingType * 100 + buildLevel;
            var go = GameObject.Instantiate(asset);
            
            go.transform.SetParent(m_SSDrawingRoot.transform, false);
            int starMapForSSLayerID = LayerMask.NameToLayer("StarMapForSSLayer");
            SpaceObjectUtil.SetGameObjectLayer(go,starMapForSSLayerID);

            m_guildBuildingDict[key] = go;
            return go;
        }

        /// <summary>
        /// Only deactivates the buildings; they stay in the dictionary and are still returned by
        /// GetGuildBuildingGo.
        /// </summary>
        public void HideAllGuildBuildingGo()
        {
            foreach (var i in m_guildBuildingDict)
            {
                UnityUtil.SetGameObjectActive(i.Value.gameObject,false);
            }

        }

        /// <summary>
        /// Covers the sun and planets only; the orbit line is not affected.
        /// </summary>
        public void ShowAllCelestial(bool isShow)
        {
            foreach (var i  in m_celestialObjectList)
            {
                UnityUtil.SetGameObjectActive(i.gameObject,isShow);
            }
        }
        
           
        /// <summary>
        /// Copies the camera rotation onto the sun each frame so it keeps facing the camera;
        /// nothing happens before drawing has filled the list.
        /// </summary>
        private void SyncCelestialDirForCamera()
        {
            if (m_celestialObjectList.Count == 0)
            {
                return;
            }
            m_celestialObjectList[0].transform.rotation = m_cameraTransCtrl.GetCurrCameraRotation();
        }

        /// <summary>
        /// A loaded value of 0 cannot be told apart from not loaded, so in that case the config is
        /// read again on every access.
        /// </summary>
        private double StarMapDrawingScaleRatio
        {
            get
            {
                if (m_starMapDrawingScaleRatio == 0)
                {
                    m_starMapDrawingScaleRatio = GetStarMapDrawingScaleRatio();
                }

                return m_starMapDrawingScaleRatio;
            }
        }

        /// <summary>
        /// Scale takes precedence: a DeltaScale of 1.05 raises the scale event with 0.05. Only when
        /// the scale stays within 0.0001 of 1 is a non-zero position delta sent as slipping.
        /// </summary>
        private void OnScreenTransformGestureTransformed(object sender, EventArgs e)
        {
            var s = m_transformGesture.DeltaScale - 1.0f;
            if ((Mathf.Abs(s) > 0.0001f))
            {
                var handler = EventOnTransformGestureScale;
                if (handler != null)
                {
                    handler(s);
                }
            }
            else
            {
                var delta = m_transformGesture.DeltaPosition;
                if (delta!=Vector3.zero)
                {
                    var handler = EventOnTransformGestureSlipping;
                    if (handler != null)
                    {
                        handler(delta.x, delta.y);
                    }
                }
            }
        }
        
        public event Action<float> EventOnTransformGestureScale;
        public event Action<float,float> EventOnTransformGestureSlipping;

        /// <summary>
        /// Any tap received by this gesture on the fullscreen layer is reported as an empty-area
        /// click.
        /// </summary>
        private void OnTapGestureTapped(object sender, EventArgs e)
        {
            var handler = EventOnEmptyAreaClick;
            if (handler!=null)
            {
                handler();
            }
        }

        public event Action EventOnEmptyAreaClick;

        /// <summary>
        /// Press and release are forwarded without arguments, so listeners only learn that a touch
        /// began or ended.
        /// </summary>
        private void OnPressGesturePressed(object sender, EventArgs e)
        {
            var handler = EventOnPressed;
            if (handler != null)
            {
                handler();
            }
        }

        public event Action EventOnPressed;

        private void OnReleaseGestureReleased(object sender, EventArgs e)
        {
            var handler = EventOnReleased;
            if (handler != null)
            {
                handler();
            }
        }

        public event Action EventOnReleased;
    }
}
