using System;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using Dest.Math;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Decides what the ship layer camera watches: the own ship, another ship (in the middle of the
    /// screen or at its lower left), a tactical view high above the ship, the jump view, a move
    /// along a direction or between two points, or a scene animation that places the camera
    /// itself. While watching a ship it can turn to trace an object or a location. It drives the
    /// camera rig through the SolarSystemCameraTransformController on the same object and makes
    /// the camera shake on hits, shield breaks, explosions and jumps.
    /// </summary>
    public class SolarSystemCameraOperationController : PrefabControllerBase
    {
        public enum SolarSystemCameraState
        {
            None,
            NormalWatchSelf,
            NormalWatchOther,
            LowerLeftWatchOther,
            TacticalView,
            JumpView,
            TraceDirAndMove,
            TwoPointAccMove,
            SceneAnimation,
        }

        [AutoBind("./CameraRoot/Camera", AutoBindAttribute.InitState.NotInit, false)]
        public Camera m_camera;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public SolarSystemCameraTransformController m_cameraTransformCtrl;

        /// <summary>
        /// The camera's culling mask for each LogicBlockUserSettingClient.GraphicQualityLevel (by
        /// its value), set on the prefab; a missing or zero entry keeps the camera's own mask.
        /// </summary>
        public int[] m_cullingMaskByGraphicQualityLevel;

        /// <summary>
        /// Seconds the camera takes to move to a newly watched ship when not placed at once.
        /// </summary>
        protected const float WatchMoveTime = 1f;

        /// <summary>
        /// Minimum seconds between two shakes from hits.
        /// </summary>
        protected const float OnHitShakeCoolDownTime = 0.5f;

        protected const int OnHitShakeLevel = 0;
        protected const int ShieldBreakShakeLevel = 1;
        protected const int ExploreShakeLevel = 2;

        protected SolarSystemCameraState m_currCameraState = SolarSystemCameraState.None;
        protected SpaceShipController m_watchShipCtrl;
        protected Vector3 m_currWatchLocation;

        // a move of the watch location from m_moveStartLocation to m_moveEndLocation (or to the
        // watched ship) between m_moveStartTime and m_moveStartTime + m_moveTime
        protected bool m_isMoving;
        protected bool m_isAccMove;
        protected Vector3 m_moveStartLocation;
        protected Vector3 m_moveEndLocation;
        protected float m_moveStartTime;
        protected float m_moveTime;
        protected Action m_onMoveEnd;

        // tracing: the camera turns to an object or a location from the watched ship
        protected ClientSpaceObject m_traceObj;
        protected bool m_isTracePosition;
        protected Vector3D m_tracePosition;
        protected float m_traceFollowStartTime;

        protected ISceneAnimationCameraCtrlProvider m_sceneAnimationCameraCtrlProvider;

        protected bool m_isAutoRotate;
        protected float m_autoRotateDegreePerSecond;

        protected int m_defaultCullingMask;
        protected bool m_isDefaultCullingMaskSaved;

        protected readonly object m_onHitShakeLockKey = new object();

        public SolarSystemCameraState CurrCameraState
        {
            get { return m_currCameraState; }
        }

        /// <summary>
        /// Updates the watch location for this frame (following the watched ship, a move or the
        /// scene animation), the trace and the auto rotation, and places the camera platform.
        /// </summary>
        public void Tick()
        {
            if (m_cameraTransformCtrl == null)
            {
                return;
            }

            if (m_currCameraState == SolarSystemCameraState.SceneAnimation)
            {
                TickSceneAnimation();
                return;
            }

            Vector3 targetLocation = m_watchShipCtrl != null ? m_watchShipCtrl.transform.position : m_currWatchLocation;
            if (m_isMoving)
            {
                Vector3 endLocation = m_watchShipCtrl != null ? targetLocation : m_moveEndLocation;
                float factor = m_moveTime > 0 ? Mathf.Clamp01((Time.time - m_moveStartTime) / m_moveTime) : 1f;
                // An accelerated move starts at rest and speeds up; other moves ease in and out.
                float moveFactor = m_isAccMove ? factor * factor : factor * factor * (3f - 2f * factor);
                m_currWatchLocation = Vector3.Lerp(m_moveStartLocation, endLocation, moveFactor);
                if (factor >= 1f)
                {
                    m_isMoving = false;
                    Action onEnd = m_onMoveEnd;
                    m_onMoveEnd = null;
                    if (onEnd != null)
                    {
                        onEnd();
                    }
                }
            }
            else
            {
                m_currWatchLocation = targetLocation;
            }

            m_cameraTransformCtrl.SetCameraPlatformPosition(m_currWatchLocation);
            TickTrace();

            if (m_isAutoRotate)
            {
                m_cameraTransformCtrl.UpdateCameraRotation(0f, m_autoRotateDegreePerSecond * Time.deltaTime);
            }
        }

        public Vector3 GetCameraWatchLocation()
        {
            return m_currWatchLocation;
        }

        /// <summary>
        /// The forward of the watched ship (the camera shake follows it); the camera's forward when
        /// no ship is watched.
        /// </summary>
        public Vector3 GetCameraFollowTargetForward()
        {
            if (m_watchShipCtrl != null)
            {
                return m_watchShipCtrl.transform.forward;
            }
            if (m_camera != null)
            {
                return m_camera.transform.forward;
            }
            return Vector3.forward;
        }

        /// <summary>
        /// Watches the own ship from behind at the default angles (those for leaving a station when
        /// entering from one) when useDefaultRotation is set, at the default distance unless
        /// keepZOffset is set; moves there over WatchMoveTime unless isImmediate.
        /// </summary>
        public void SetCameraWatchSelf(SpaceShipController selfShipCtrl, bool isImmediate, bool useDefaultRotation,
            EnterSolarSystemType enterType, bool keepZOffset, Action onEnd)
        {
            m_isAutoRotate = false;
            ClearCameraTrackObj();
            StartWatchShip(SolarSystemCameraState.NormalWatchSelf, selfShipCtrl, isImmediate, keepZOffset, onEnd);
            if (useDefaultRotation && m_cameraTransformCtrl != null)
            {
                if (enterType == EnterSolarSystemType.FromStation)
                {
                    m_cameraTransformCtrl.SetCameraRotation(SolarSystemCameraDefine.LeaveStationInitCameraXDegree, SolarSystemCameraDefine.LeaveStationInitCameraYDegree);
                }
                else
                {
                    m_cameraTransformCtrl.SetCameraRotation(SolarSystemCameraDefine.DefaultInitCameraXDegree, SolarSystemCameraDefine.DefaultInitCameraYDegree);
                }
            }
        }

        public void SetCameraWatchTarget(SpaceShipController targetShipCtrl, bool isImmediate, bool useDefaultRotation, bool keepZOffset, Action onEnd)
        {
            m_isAutoRotate = false;
            ClearCameraTrackObj();
            StartWatchShip(SolarSystemCameraState.NormalWatchOther, targetShipCtrl, isImmediate, keepZOffset, onEnd);
            if (useDefaultRotation && m_cameraTransformCtrl != null)
            {
                m_cameraTransformCtrl.SetCameraRotation(SolarSystemCameraDefine.DefaultInitCameraXDegree, SolarSystemCameraDefine.DefaultInitCameraYDegree);
            }
        }

        /// <summary>
        /// Watches the target with the camera shifted up and to the right, so the ship sits at the
        /// lower left of the screen.
        /// </summary>
        public void SetCameraLowerLeftWatchToTarget(SpaceShipController targetShipCtrl)
        {
            m_isAutoRotate = false;
            ClearCameraTrackObj();
            StartWatchShip(SolarSystemCameraState.LowerLeftWatchOther, targetShipCtrl, false, false, null);
            if (m_cameraTransformCtrl != null && targetShipCtrl != null)
            {
                float radius = targetShipCtrl.GetShipRadius();
                m_cameraTransformCtrl.SetKeepingOffset(new Vector3(radius, radius * 0.5f, 0f));
            }
        }

        /// <summary>
        /// Moves the watch location to destPosition over lengthTime (at once if isImmediate) while
        /// turning the camera to look along lookDir; onEnd runs on arrival.
        /// </summary>
        public void SetCameraTraceDirAndMove(Vector3 destPosition, Vector3 lookDir, float lengthTime, bool isImmediate,
            bool useDefaultRotation, bool keepZOffset, Action onEnd)
        {
            m_isAutoRotate = false;
            ClearCameraTrackObj();
            SetCameraState(SolarSystemCameraState.TraceDirAndMove);
            m_watchShipCtrl = null;
            if (m_cameraTransformCtrl != null)
            {
                m_cameraTransformCtrl.SetKeepingOffset(Vector3.zero);
                if (lookDir != Vector3.zero)
                {
                    m_cameraTransformCtrl.SetCameraLookAtDirection(lookDir, isImmediate ? 0f : lengthTime);
                }
            }
            StartMove(m_currWatchLocation, destPosition, isImmediate ? 0f : lengthTime, false, onEnd);
        }

        /// <summary>
        /// Moves the watch location from beginPosition to destPosition, starting at rest and
        /// speeding up, over timeLength; onEnd runs on arrival.
        /// </summary>
        public void SetTwoPointAccMove(Vector3 beginPosition, Vector3 destPosition, float timeLength, Action onEnd)
        {
            m_isAutoRotate = false;
            ClearCameraTrackObj();
            SetCameraState(SolarSystemCameraState.TwoPointAccMove);
            m_watchShipCtrl = null;
            if (m_cameraTransformCtrl != null)
            {
                m_cameraTransformCtrl.SetKeepingOffset(Vector3.zero);
            }
            StartMove(beginPosition, destPosition, timeLength, true, onEnd);
        }

        /// <summary>
        /// Looks down at the watched ship from distance (ship layer units), reached over time.
        /// </summary>
        public void SetCameraToTacticalView(float distance, float time)
        {
            m_isAutoRotate = false;
            SetCameraState(SolarSystemCameraState.TacticalView);
            if (m_cameraTransformCtrl == null)
            {
                return;
            }
            m_cameraTransformCtrl.SetKeepingOffset(Vector3.zero);
            m_cameraTransformCtrl.SetCameraOffset(distance, distance, distance, 0f, 0f, 0f, time);
        }

        /// <summary>
        /// Watches the jumping ship along its forward from the jump distance, reached over time.
        /// </summary>
        public void SetCameraToJumpView(SpaceShipController shipCtrl, float time)
        {
            m_isAutoRotate = false;
            ClearCameraTrackObj();
            SetCameraState(SolarSystemCameraState.JumpView);
            m_watchShipCtrl = shipCtrl;
            if (m_cameraTransformCtrl == null || shipCtrl == null)
            {
                return;
            }
            float radius = shipCtrl.GetShipRadius();
            m_cameraTransformCtrl.SetKeepingOffset(Vector3.zero);
            m_cameraTransformCtrl.SetCameraOffset(SolarSystemCameraDefine.PlatformDefaultZOffsetForJumpMulti * radius,
                SolarSystemCameraDefine.CameraZOffsetMinMulti * radius,
                SolarSystemCameraDefine.PlatformMaxZOffsetForJumpMulti * radius,
                SolarSystemCameraDefine.PlatformYOffsetMinMulti * radius,
                SolarSystemCameraDefine.PlatformYOffsetMaxMulti * radius,
                SolarSystemCameraDefine.PlatformZForYOffsetMaxMulti * radius, time);
            m_cameraTransformCtrl.SetCameraLookAtDirection(shipCtrl.transform.forward, time);
        }

        /// <summary>
        /// Hands the camera to a scene animation: from the next tick it places the camera.
        /// </summary>
        public void SetCameraContrlBySceneAnimation(ISceneAnimationCameraCtrlProvider sceneAnimation)
        {
            m_isAutoRotate = false;
            ClearCameraTrackObj();
            m_isMoving = false;
            m_onMoveEnd = null;
            m_sceneAnimationCameraCtrlProvider = sceneAnimation;
            SetCameraState(SolarSystemCameraState.SceneAnimation);
        }

        /// <summary>
        /// Traces a space object: the camera turns toward it from the watched ship, at once when
        /// forceTrace is set, else over CameraTraceTargetDelayTime; then it keeps following it.
        /// </summary>
        public void SetCameraTrackObj(ClientSpaceObject traceObj, bool forceTrace)
        {
            m_traceObj = traceObj;
            m_isTracePosition = false;
            StartTrace(forceTrace);
        }

        /// <summary>
        /// Traces a location of the solar system like SetCameraTrackObj traces an object.
        /// </summary>
        public void SetCameraTracePosition(Vector3D targetLocation)
        {
            m_traceObj = null;
            m_isTracePosition = true;
            m_tracePosition = targetLocation;
            StartTrace(false);
        }

        public void ClearCameraTrackObj()
        {
            m_traceObj = null;
            m_isTracePosition = false;
        }

        public bool IsTheTraceObject(ClientSpaceObject obj)
        {
            return obj != null && m_traceObj == obj;
        }

        /// <summary>
        /// Whether the camera watches this other ship (the own ship is not counted).
        /// </summary>
        public bool IsCameraFollowTarget(SpaceShipController shipCtrl)
        {
            return shipCtrl != null && m_watchShipCtrl == shipCtrl &&
                (m_currCameraState == SolarSystemCameraState.NormalWatchOther || m_currCameraState == SolarSystemCameraState.LowerLeftWatchOther);
        }

        /// <summary>
        /// Turns the camera by the given angles in degrees, over time seconds.
        /// </summary>
        public void UpdateCameraRotate(float xDegree, float yDegree, float time)
        {
            if (m_cameraTransformCtrl != null)
            {
                m_cameraTransformCtrl.UpdateCameraRotation(xDegree, yDegree, time);
            }
        }

        /// <summary>
        /// Starts or stops turning the camera round the watched ship, one full turn in
        /// secondsPerTurn seconds.
        /// </summary>
        public void EnableCameraAutoRotate(bool enable, float secondsPerTurn)
        {
            m_isAutoRotate = enable && secondsPerTurn > 0;
            m_autoRotateDegreePerSecond = m_isAutoRotate ? 360f / secondsPerTurn : 0f;
        }

        /// <summary>
        /// A hit on the own ship shakes the camera with the given probability (0 to 1), at most
        /// once every OnHitShakeCoolDownTime seconds.
        /// </summary>
        public void StartOnHitCameraShake(float probability)
        {
            if (m_cameraTransformCtrl == null || UnityEngine.Random.value >= probability)
            {
                return;
            }
            if (m_cameraTransformCtrl.GetCoolDownLock(m_onHitShakeLockKey, OnHitShakeCoolDownTime))
            {
                m_cameraTransformCtrl.SetAttenuatShakeLevel(OnHitShakeLevel);
            }
        }

        public void StartShieldBreakCameraShake()
        {
            if (m_cameraTransformCtrl != null)
            {
                m_cameraTransformCtrl.SetAttenuatShakeLevel(ShieldBreakShakeLevel);
            }
        }

        public void StartOnExploreCameraShake()
        {
            if (m_cameraTransformCtrl != null)
            {
                m_cameraTransformCtrl.SetAttenuatShakeLevel(ExploreShakeLevel);
            }
        }

        /// <summary>
        /// Entering the jump tunnel starts the jump shake, rising and falling over time seconds;
        /// leaving it gives a shake of the jump strength that fades over time seconds.
        /// </summary>
        public void OnShipJumpCameraShake(bool isEnterTunnel, float time)
        {
            if (m_cameraTransformCtrl == null)
            {
                return;
            }
            JumpLoopShake jumpShake = JumpLoopShake.GetInstance();
            if (isEnterTunnel)
            {
                m_cameraTransformCtrl.StartLoopShake(jumpShake.CalcLoopShakeFunc, time, jumpShake.GetAmbitude());
            }
            else
            {
                m_cameraTransformCtrl.SetAttenuatShake(jumpShake.GetAmbitude(), time, false);
            }
        }

        public void SetCameraLayerMaskStateByGraphicQualityLevel(LogicBlockUserSettingClient.GraphicQualityLevel level)
        {
            if (m_camera == null)
            {
                return;
            }
            if (!m_isDefaultCullingMaskSaved)
            {
                m_defaultCullingMask = m_camera.cullingMask;
                m_isDefaultCullingMaskSaved = true;
            }
            int index = (int)level;
            int mask = 0;
            if (m_cullingMaskByGraphicQualityLevel != null && index >= 0 && index < m_cullingMaskByGraphicQualityLevel.Length)
            {
                mask = m_cullingMaskByGraphicQualityLevel[index];
            }
            m_camera.cullingMask = mask != 0 ? mask : m_defaultCullingMask;
        }

        protected void StartWatchShip(SolarSystemCameraState state, SpaceShipController shipCtrl, bool isImmediate, bool keepZOffset, Action onEnd)
        {
            SetCameraState(state);
            m_watchShipCtrl = shipCtrl;
            if (m_cameraTransformCtrl != null)
            {
                m_cameraTransformCtrl.SetKeepingOffset(Vector3.zero);
                if (shipCtrl != null)
                {
                    SetWatchShipZOffsetLimits(shipCtrl, keepZOffset);
                }
            }
            if (shipCtrl == null)
            {
                m_isMoving = false;
                if (onEnd != null)
                {
                    onEnd();
                }
                return;
            }
            StartMove(m_currWatchLocation, shipCtrl.transform.position, isImmediate ? 0f : WatchMoveTime, false, onEnd);
        }

        /// <summary>
        /// The distance limits follow the watched ship's size (SolarSystemCameraDefine's
        /// multipliers of its radius); without keepZOffset the camera goes to the jump view's
        /// default distance, else the current distance is kept within the new limits.
        /// </summary>
        protected void SetWatchShipZOffsetLimits(SpaceShipController shipCtrl, bool keepZOffset)
        {
            float radius = shipCtrl.GetShipRadius();
            float minZ = SolarSystemCameraDefine.CameraZOffsetMinMulti * radius;
            float maxZ = SolarSystemCameraDefine.CameraZOffsetMaxMulti * radius;
            float zOffset = keepZOffset ? m_cameraTransformCtrl.GetCameraDummyLocalOffsetZ() : SolarSystemCameraDefine.PlatformDefaultZOffsetForJumpMulti * radius;
            m_cameraTransformCtrl.SetCameraOffset(zOffset, minZ, maxZ,
                SolarSystemCameraDefine.PlatformYOffsetMinMulti * radius,
                SolarSystemCameraDefine.PlatformYOffsetMaxMulti * radius,
                SolarSystemCameraDefine.PlatformZForYOffsetMaxMulti * radius);
        }

        protected void StartMove(Vector3 startLocation, Vector3 endLocation, float moveTime, bool isAccMove, Action onEnd)
        {
            Action lastOnEnd = m_onMoveEnd;
            m_onMoveEnd = null;
            m_isMoving = true;
            m_isAccMove = isAccMove;
            m_moveStartLocation = startLocation;
            m_moveEndLocation = endLocation;
            m_moveStartTime = Time.time;
            m_moveTime = moveTime;
            m_onMoveEnd = onEnd;
            if (moveTime <= 0f)
            {
                m_currWatchLocation = endLocation;
            }
            // A move that is replaced still reports its end, so its caller is not left waiting.
            if (lastOnEnd != null)
            {
                lastOnEnd();
            }
        }

        protected void SetCameraState(SolarSystemCameraState state)
        {
            if (m_currCameraState == SolarSystemCameraState.SceneAnimation && state != SolarSystemCameraState.SceneAnimation)
            {
                m_sceneAnimationCameraCtrlProvider = null;
                if (m_cameraTransformCtrl != null)
                {
                    m_cameraTransformCtrl.EnableCinemachineBrain(false);
                }
            }
            m_currCameraState = state;
        }

        protected void StartTrace(bool isImmediate)
        {
            m_traceFollowStartTime = Time.time + (isImmediate ? 0f : SolarSystemCameraDefine.CameraTraceTargetDelayTime);
            Vector3 dir;
            if (m_cameraTransformCtrl != null && TryGetTraceDir(out dir))
            {
                m_cameraTransformCtrl.SetCameraLookAtDirection(dir, isImmediate ? 0f : SolarSystemCameraDefine.CameraTraceTargetDelayTime);
            }
        }

        /// <summary>
        /// Once the turn toward the traced object is over, the camera keeps looking at it.
        /// </summary>
        protected void TickTrace()
        {
            if ((m_traceObj == null && !m_isTracePosition) || Time.time < m_traceFollowStartTime)
            {
                return;
            }
            Vector3 dir;
            if (TryGetTraceDir(out dir))
            {
                m_cameraTransformCtrl.SetCameraLookAtDirection(dir);
            }
        }

        /// <summary>
        /// The direction from the watched ship to the traced object or location, in solar system
        /// coordinates (the ship layer only scales and shifts them, so directions agree).
        /// </summary>
        protected bool TryGetTraceDir(out Vector3 dir)
        {
            dir = Vector3.zero;
            if (m_watchShipCtrl == null || m_watchShipCtrl.ClientSpaceObject == null)
            {
                return false;
            }
            Vector3D targetLocation;
            if (m_traceObj != null)
            {
                targetLocation = m_traceObj.GetLocation();
            }
            else if (m_isTracePosition)
            {
                targetLocation = m_tracePosition;
            }
            else
            {
                return false;
            }
            Vector3D offset = targetLocation - m_watchShipCtrl.ClientSpaceObject.GetLocation();
            if (offset.sqrMagnitude <= 0)
            {
                return false;
            }
            Vector3D normalized = offset.normalized;
            dir = new Vector3((float)normalized.x, (float)normalized.y, (float)normalized.z);
            return true;
        }

        protected void TickSceneAnimation()
        {
            ISceneAnimationCameraCtrlProvider provider = m_sceneAnimationCameraCtrlProvider;
            if (provider == null)
            {
                return;
            }
            m_cameraTransformCtrl.EnableCinemachineBrain(provider.IsEnableCinemachineBrain());
            if (!provider.IsRelocationCamera())
            {
                return;
            }
            m_currWatchLocation = provider.GetCameraWatchLocation();
            m_cameraTransformCtrl.SetCameraPlatformPosition(m_currWatchLocation);
            m_cameraTransformCtrl.SetCameraRotation(provider.GetCameraRotation());
            m_cameraTransformCtrl.SetCameraOffset(provider.GetCameraZOffset(), 0f, Mathf.Max(0f, provider.GetCameraZOffset()), 0f, 0f, 0f);
            m_cameraTransformCtrl.SetCameraFov(provider.GetCameraFov());
        }
    }
}
