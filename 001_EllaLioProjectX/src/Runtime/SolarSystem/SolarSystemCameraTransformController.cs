/*
 * Positions and orients a solar-system view camera from a rig of nested transforms, and layers a
 * procedural shake on top. Callers move CameraPlatform and turn the Y and X rotation roots, which
 * carry CameraDummy. Each Tick copies the X root's world pose onto CameraRoot, optionally eased
 * from a recorded start rotation, then places the Camera under CameraRoot from CameraDummy's local
 * offset, optionally lerped from a recorded start value. Distances are stored as the negated local
 * z of CameraDummy, and the same distance drives a platform height offset that
 * SetCameraPlatformPosition adds to the next position. Shake state is advanced at the end of every
 * Tick, so the rotation and offset it produces are applied on the following Tick.
 */
namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    using System.Linq;
    using System.Collections.Generic;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ProjectX.Common;
    using JetBrains.Annotations;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// 设置相机聚焦在星系视图中飞船的位置
    /// </summary>
    public class SolarSystemCameraTransformController : PrefabControllerBase
    {
        /// <summary>
        /// Outermost rig node. Its position is set by SetCameraPlatformPosition, and its local axes
        /// define the horizontal plane that SetCameraLookAtDirection measures yaw in.
        /// </summary>
        [AutoBind("./CameraPlatform", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_cameraPlatform = null;

        /// <summary>
        /// Yaw node, turned only about its own y axis by the rotation methods.
        /// </summary>
        [AutoBind("./CameraPlatform/YRotationRootForCamera", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_yRotationRootForCamera = null;

        /// <summary>
        /// Pitch node. Each Tick, CameraRoot copies its world rotation and position, so it is the
        /// target of the rotation ease.
        /// </summary>
        [AutoBind("./CameraPlatform/YRotationRootForCamera/XRotationRootForCamera", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_xRotationRootForCamera = null;

        /// <summary>
        /// Holds the wanted camera distance as negated local z or, in offset mode 1, the wanted
        /// full local offset. The real Camera follows it in Tick.
        /// </summary>
        [AutoBind("./CameraPlatform/YRotationRootForCamera/XRotationRootForCamera/CameraDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_cameraDummy = null;

        /// <summary>
        /// Sits beside CameraPlatform rather than under the rotation roots. Tick copies the pitch
        /// node's world pose onto it, which is what lets rotation be eased instead of jumping.
        /// </summary>
        [AutoBind("./CameraRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_cameraRoot = null;

        [AutoBind("./CameraRoot/Camera", AutoBindAttribute.InitState.NotInit, false)]
        public Camera m_camera = null;

        /// <summary>
        /// Tween bound on this controller's own object, driven by the camera move animation
        /// methods.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public TweenFactor m_cameraMovementTween = null;
        
        /// <summary>
        /// Animator on the same object as the Camera, used for the boost flag and by
        /// EnableCameraAnimator.
        /// </summary>
        [AutoBind("./CameraRoot/Camera", AutoBindAttribute.InitState.NotInit, false)]
        public Animator m_cameraAnimator = null;
        
        /// <summary>
        /// 视差滚动相机的最大远近
        /// </summary>
        private float m_maxZOffset = 0.0f;

        /// <summary>
        /// 视差滚动相机的最小远近
        /// </summary>
        private float m_minZOffset = 0.0f;
        
        /// <summary>
        /// 视差滚动相机的最高视角高度
        /// </summary>
        private float m_maxYOffset = 0.0f;

        /// <summary>
        /// 视差滚动相机的最低视角高度
        /// </summary>
        private float m_minYOffset = 0.0f;
        
        /// <summary>
        /// Distance at which the platform height offset reaches m_maxYOffset; see
        /// UpdateCameraYOffset.
        /// </summary>
        private float m_maxZForYOffset = 0;

        /// <summary>
        /// Rotation ease start time from Time.time, reset to -1 when no ease runs.
        /// </summary>
        private float m_cameraSlerpStartTime = -1.0f;
        
        /// <summary>
        /// Rotation ease length in seconds, reset to -1 when no ease runs.
        /// </summary>
        private float m_cameraSlerpTimespan = -1.0f;
        
        /// <summary>
        /// CameraRoot rotation captured when the ease began. The end of the ease is read live from
        /// the pitch node on every Tick.
        /// </summary>
        private Quaternion m_cameraSlerpStartRotation = Quaternion.identity;

        /// <summary>
        /// 视网膜缩放动态化所用变量
        /// </summary>
        private float m_cameraOffsetSlerpStartTime = -1.0f;
        
        /// <summary>
        /// 视网膜缩放动态化所用变量
        /// </summary>
        private float m_cameraOffsetSlerpTimespan = -1.0f;
        
        /// <summary>
        /// Camera distance captured when a mode 0 ease began. It is read from the Camera itself, so
        /// it includes the z of m_cameraOffset.
        /// </summary>
        private float m_cameraOffsetStartValueDefault = 0;
        
        /// <summary>
        /// Camera local position captured when a mode 1 ease began, likewise including
        /// m_cameraOffset.
        /// </summary>
        private Vector3 m_cameraOffsetStartValueMode1 = Vector3.zero;
        
        /// <summary>
        /// Saved Euler x of the pitch node and Euler y of the yaw node, written by
        /// StoreCameraDummyRot.
        /// </summary>
        private float m_storedRotX;
        private float m_storedRotY;

        /// <summary>
        /// Extra local offset added to the Camera's position: m_keepingOffset plus all active
        /// offset makers, rebuilt each Tick by SetOffset.
        /// </summary>
        private Vector3 m_cameraOffset = Vector3.zero;

        /// <summary>
        /// Shake rotation multiplied after CameraDummy's local rotation when the Camera's local
        /// rotation is set. It is rebuilt by SetDiflection.
        /// </summary>
        private Quaternion m_cameraDiflection = Quaternion.identity;

        /// <summary>
        /// 摄像机自动更新偏移量的开关
        /// </summary>
        private bool m_isAutoUpdateOffset = false;

        /// <summary>
        /// Mode 0 drives only the scalar distance plus the height offset, and mode 1 drives the
        /// full local vector. It is set only by the two ease start methods and kept after an ease
        /// stops, so the last started mode keeps deciding how Tick places the camera.
        /// </summary>
        private int m_autoUpdateOffsetMode = 0;

        /// <summary>
        /// 摄像机自动更新旋转的开关
        /// </summary>
        private bool m_isAutoUpdateRotate = false;

        /// <summary>
        /// Extra pitch in degrees added by SetCameraLookAtDirection, always toward looking down.
        /// </summary>
        private const float CameraExtraRotationAngleAxisX = 6.0f;
        private const string CameraAnimatorParamSuperBooster = "isSuperBoost";

        /// <summary>
        /// 相机轨道底座的Y轴高度偏移量
        /// </summary>
        private float m_currCameraPlatformYOffset = 0.0f;

        /// <summary>
        /// When set, no random disturbance is added, while the spring drift and the fading of
        /// pending shakes keep running.
        /// </summary>
        private bool m_isCameraShakeLocked;
        
        public void Awake()
        {
            // Loads the shake level table, so SetAttenuatShakeLevel has presets to index.
            this.Initialize();
        }

        public void Start()
        {
            // Seeds the idle drift so the spring starts already in motion.
            this.StartIdle();
        }

        public void Tick(Vector3 targetForward)
        {
            UpdateCameraDockData(targetForward);
        }
        
        /// <summary>
        /// 获取视差软件相机
        /// </summary>
        public Camera GetCamera()
        {
            return m_camera;
        }

        /// <summary>
        /// Order matters: first CameraRoot's rotation and position, then the Camera's local offset
        /// and rotation, then the shake update. The offset and shake rotation used here are
        /// therefore the ones computed at the end of the previous call.
        /// </summary>
        public void UpdateCameraDockData(Vector3 targetForward)
        {
            if (m_isAutoUpdateRotate)
            {
                float nowTime = Time.time;
                // The test is inclusive, so a timespan of zero or less ends the ease on the first
                // Tick and snaps to the target.
                if (nowTime >= m_cameraSlerpStartTime + m_cameraSlerpTimespan) // 已经结束插值计算
                {
                    StopCameraRotationSlerp();
                    m_cameraRoot.transform.rotation = m_xRotationRootForCamera.transform.rotation;
                }
                else // 继续插值计算
                {
                    // Normalized elapsed time is clamped to 1 and passed through
                    // Mathex.SigmoidInterp between 0 and 1. For example, 0.3 s into a 1.2 s ease
                    // gives an input of 0.25.
                    float factor = (float)Dest.Math.Mathex.SigmoidInterp(0.0, 1.0, 
                        Mathf.Min(1.0f, (nowTime - m_cameraSlerpStartTime) / m_cameraSlerpTimespan));
                    // The target is re-read every Tick, so if the rig keeps turning during the
                    // ease, the camera chases the moving pose rather than a fixed end.
                    m_cameraRoot.transform.rotation = Quaternion
                        .Slerp(m_cameraSlerpStartRotation, m_xRotationRootForCamera.transform.rotation, factor);
                }
            }
            else
            {
                m_cameraRoot.transform.rotation = m_xRotationRootForCamera.transform.rotation;
            }

            // Position is copied directly and never eased; only rotation is.
            m_cameraRoot.transform.position = m_xRotationRootForCamera.transform.position;

            if (m_autoUpdateOffsetMode == 0)
            {
                UpdateCameraOffsetDefaultMode();
            }
            else if (m_autoUpdateOffsetMode == 1)
            {
                UpdateCameraOffsetMode1();
            }

            UpdateShakeContext(targetForward);
        }

        /// <summary>
        /// Mode 0 uses the dummy's distance, or during an ease a sigmoid blend from the captured
        /// start distance to it. The same value also updates the platform height offset.
        /// </summary>
        private void UpdateCameraOffsetDefaultMode()
        {
            float newZOffsetMode0 = 0;
            if (m_isAutoUpdateOffset)
            {
                float nowTime = Time.time;
                if (nowTime >= m_cameraOffsetSlerpStartTime + m_cameraOffsetSlerpTimespan)
                {
                    // At the end the exact target is used and the ease is cleared, so no residual
                    // blend remains.
                    newZOffsetMode0 = GetCameraDummyLocalOffsetZ();
                    StopCameraOffsetSlerp();
                }
                else
                {
                    float factor = (float)Dest.Math.Mathex.SigmoidInterp(0.0, 1.0,
                        Mathf.Min(1.0f, (nowTime - m_cameraOffsetSlerpStartTime) / m_cameraOffsetSlerpTimespan));
                    newZOffsetMode0 = Mathf.Lerp(m_cameraOffsetStartValueDefault, GetCameraDummyLocalOffsetZ(), factor);
                }
            }
            else
            {
                newZOffsetMode0 = GetCameraDummyLocalOffsetZ();
            }

            // The height offset follows the eased distance each frame, so the platform rises or
            // drops in step with the zoom. It takes effect on the next SetCameraPlatformPosition.
            UpdateCameraYOffset(newZOffsetMode0);
            
            SetCameraLocalOffsetZ(newZOffsetMode0);
            // The shake rotation is applied after the dummy's own local rotation.
            m_camera.transform.localRotation = m_cameraDummy.transform.localRotation * m_cameraDiflection;
        }

        /// <summary>
        /// Mode 1 blends the whole local vector with a plain linear factor instead of the sigmoid,
        /// and leaves the height offset untouched.
        /// </summary>
        private void UpdateCameraOffsetMode1()
        {
            Vector3 newOffsetVecMode1;
            if (m_isAutoUpdateOffset)
            {
                float nowTime = Time.time;
                if (nowTime >= m_cameraOffsetSlerpStartTime + m_cameraOffsetSlerpTimespan)
                {
                    newOffsetVecMode1 = GetCameraDummyLocalOffsetVec();
                    StopCameraOffsetSlerp();
                }
                else
                {
                    // This factor is not clamped; the inclusive end test above catches any factor
                    // of 1 or more first.
                    float factor = (nowTime - m_cameraOffsetSlerpStartTime) / m_cameraOffsetSlerpTimespan;
                    newOffsetVecMode1 = Vector3.Lerp(m_cameraOffsetStartValueMode1, GetCameraDummyLocalOffsetVec(), factor);
                }
            }
            else
            {
                newOffsetVecMode1 = GetCameraDummyLocalOffsetVec();
            }
            
            SetCameraLocalOffsetVec(newOffsetVecMode1);
            m_camera.transform.localRotation = m_cameraDummy.transform.localRotation * m_cameraDiflection;
        }

        /// <summary>
        /// Rotations are relative to the current pose: yaw about the yaw node's own y, pitch about
        /// the pitch node's own x. A positive time starts an ease from CameraRoot's current
        /// rotation; otherwise CameraRoot follows on the next Tick, or through an ease already
        /// running.
        /// </summary>
        public void UpdateCameraRotation(float rotateAngleForAxisX, float rotateAngleForAxisY, float time = 0.0f)
        {
            m_yRotationRootForCamera.transform.Rotate(new Vector3(0, rotateAngleForAxisY, 0));
            m_xRotationRootForCamera.transform.Rotate(new Vector3(rotateAngleForAxisX, 0, 0));

            if (time > 0)
            {
                StartCameraRotationSlerp(time);
            }
        }

        /// <summary>
        /// 直接设置摄像头旋转，不做插值等任何处理
        /// </summary>
        /// <param name="rotateAngleForAxisX"></param>
        /// <param name="rotateAngleForAxisY"></param>
        public void SetCameraRotation(float rotateAngleForAxisX, float rotateAngleForAxisY)
        {
            // Both nodes are first set to world identity, so the result ignores the platform's
            // rotation. The pitch node ends at world yaw Y then pitch X; for example, (30, 90)
            // looks 90° to the right and 30° down.
            m_yRotationRootForCamera.transform.rotation = Quaternion.identity;
            m_xRotationRootForCamera.transform.rotation = Quaternion.identity;

            m_yRotationRootForCamera.transform.Rotate(new Vector3(0, rotateAngleForAxisY, 0));
            m_xRotationRootForCamera.transform.Rotate(new Vector3(rotateAngleForAxisX, 0, 0));
        }

        public void SetCameraRotation(Quaternion rotation)
        {
            // Only Euler x and y are used, so any roll in the quaternion is dropped.
            var euler = rotation.eulerAngles;
            SetCameraRotation(euler.x, euler.y);
        }

        public Quaternion GetCameraRotation()
        {
            // Returns CameraRoot's rotation, which lags the rig while an ease runs.
            return m_cameraRoot.transform.rotation;
        }

        public Vector3 GetCameraFoward()
        {
            return m_camera.transform.forward;
        }

        public Quaternion GetCameraLocalRotation()
        {
            return m_camera.transform.localRotation;
        }

        /// <summary>
        /// 重新设置一遍摄像机的朝向，使其看向的方向为@dir
        /// </summary>
        /// <param name="dir"></param>
        public void SetCameraLookAtDirection(Vector3 dir, float timeSpan = 0.0f)
        {
            // Builds yaw and pitch separately. Yaw comes from dir projected into the platform's
            // horizontal plane. Pitch comes from dir as seen by the already-turned yaw node, so it
            // is measured after the new yaw is applied.
            Vector3 tmpDir;
            float angle;

            // rotate xz-plane only
            tmpDir = m_cameraPlatform.transform.InverseTransformVector(dir);
            // Dropping local y leaves the horizontal direction; a purely vertical dir leaves the
            // yaw unchanged.
            tmpDir.y = 0;
            if (tmpDir != Vector3.zero)
            {
                // Vector3.Angle is unsigned, from 0 to 180, so the turning side comes from the
                // cross product axis, which is up or down for vectors in this plane.
                angle = Vector3.Angle(Vector3.forward, tmpDir);
                if (System.Math.Abs(angle) < 0.0001)
                {
                    // Below 0.0001° dir already points along the platform forward, so a zero-angle
                    // rotation is written.
                    Vector3 axis = Vector3.Cross(Vector3.forward, tmpDir);
                    Vector3 normalizedAxis = axis.normalized;
                    m_yRotationRootForCamera.transform.localRotation = Quaternion.AngleAxis(0, normalizedAxis);
                }
                else if (System.Math.Abs(angle - 180.0f) < 0.0001)
                {
                    // At 180° the cross product vanishes, so the up axis is supplied explicitly.
                    m_yRotationRootForCamera.transform.localRotation = Quaternion.AngleAxis(180.0f, Vector3.up);
                }
                else
                {
                    Vector3 axis = Vector3.Cross(Vector3.forward, tmpDir);
                    Vector3 normalizedAxis = axis.normalized;
                    m_yRotationRootForCamera.transform.localRotation = Quaternion.AngleAxis(angle, normalizedAxis);
                }
            }

            // rotate yz-plane only (with some extra rotation angle)
            tmpDir = m_yRotationRootForCamera.transform.InverseTransformVector(dir);
            // Dropping local x leaves the forward and up plane, so only pitch is derived here.
            tmpDir.x = 0;
            if (tmpDir != Vector3.zero)
            {
                angle = Vector3.Angle(Vector3.forward, tmpDir);
                if (System.Math.Abs(angle) < 0.0001)
                {
                    // dir is already level, so the pitch is just the extra 6° downward tilt.
                    m_xRotationRootForCamera.transform.localRotation = Quaternion.AngleAxis(CameraExtraRotationAngleAxisX, Vector3.right);
                }
                else
                {
                    // For a vector (0, y, z) this cross product is (-y, 0, 0): left when dir
                    // points up, right when it points down.
                    Vector3 axis = Vector3.Cross(Vector3.forward, tmpDir);
                    Vector3 normalizedAxis = axis.normalized;
                    // Positive rotation about right pitches down and about left pitches up, so
                    // adding 6° in one case and subtracting it in the other both tilt 6° further
                    // down. A dir 20° below gives 26° about right; one 20° above gives 14° about
                    // left.
                    if (normalizedAxis != Vector3.left)
                    {
                        angle += CameraExtraRotationAngleAxisX;
                    }
                    else
                    {
                        angle -= CameraExtraRotationAngleAxisX;
                    }
                    m_xRotationRootForCamera.transform.localRotation = Quaternion.AngleAxis(angle, normalizedAxis);
                }
            }
            
            // The ease starts after the new pose is written, so it captures CameraRoot's old
            // rotation as its start.
            if (timeSpan > 0.0f)
            {
                StartCameraRotationSlerp(timeSpan);
            }
        }

        /// <summary>
        /// 设置摄像机跟随平台的位置
        /// </summary>
        /// <param name="newPos"></param>
        public void SetCameraPlatformPosition(Vector3 newPos)
        {
            // The height offset comes from UpdateCameraYOffset, so a distance change shows up here
            // only on the next call.
            m_cameraPlatform.transform.position = new Vector3(newPos.x, 
                newPos.y + m_currCameraPlatformYOffset, newPos.z);
        }

        public void PlayCameraAnimator(string paramName, bool isEnable)
        {
            // Null or empty names are ignored.
            if(!string.IsNullOrEmpty(paramName))
                m_cameraAnimator.SetBool(paramName, isEnable);
        }

        public void SetCameraMinMaxZOffset(float minZOffset, float maxZOffset)
        {
            // Only stores the limits; the current distance is not re-clamped.
            m_minZOffset = minZOffset;
            m_maxZOffset = maxZOffset;
        }

        public float GetCameraMinZOffset()
        {
            return m_minZOffset;
        }
        
        public float GetCameraMaxZOffset()
        {
            return m_maxZOffset;
        }

        /// <summary>
        /// 设置视线Y轴偏移极限
        /// 模拟用户离星球近时视线落下来的视角
        /// </summary>
        /// <param name="minYOffset"></param>
        /// <param name="maxYOffset"></param>
        public void SetCameraMinMaxYOffset(float minYOffset, float maxYOffset, float maxZForY)
        {
            // Stored for later offset updates; nothing is recomputed here.
            m_minYOffset = minYOffset;
            m_maxYOffset = maxYOffset;
            m_maxZForYOffset = maxZForY;
        }
         
        public float UpdateCameraOffset(float deltaOffset, float timeSpan = 0.0f)
        {
            // Applies a relative change using the stored limits.
            return UpdateCameraOffset(deltaOffset, m_minZOffset, m_maxZOffset, m_minYOffset, m_maxYOffset, m_maxZForYOffset, timeSpan);
        }

        public float UpdateCameraOffset(float deltaOffset, float minZOffset,
            float maxZOffset, float minYOffset, float maxYOffset, float maxZForY, float timeSpan = 0.0f)
        {
            // Invalid limits log an error and return 0 without touching the rig or the stored
            // limits. Equal limits are allowed and pin the distance.
            if (minZOffset < 0.0f || maxZOffset < 0.0f || minZOffset > maxZOffset)
            {
                Debug.LogError(
                    $"SolarSystemCameraTransformController.SetCameraOffset, minOffset = {minZOffset} or maxOffset = {maxZOffset} is not valid");
                return 0.0f;
            }

            var oldOffset = GetCameraDummyLocalOffsetZ();
            
            // The change is relative: a current distance of 8 with delta 3 and max 10 gives 11,
            // clamped to 10.
            var mode0TargetZOffset = oldOffset + deltaOffset;

            if (mode0TargetZOffset > maxZOffset)
            {
                mode0TargetZOffset = maxZOffset;
            }
            else if (mode0TargetZOffset < minZOffset)
            {
                mode0TargetZOffset = minZOffset;
            }
            else if (timeSpan <= Time.deltaTime)
            {
                // Only an in-range instant change computes the height from the new distance right
                // away. Otherwise the height is computed from the old distance, and Tick's mode 0
                // update later brings it to the camera's distance.
                oldOffset = mode0TargetZOffset;
            }

            // The passed limits replace the stored ones, so later wrapper calls reuse them.
            m_maxZOffset = maxZOffset;
            m_minZOffset = minZOffset;
            m_maxYOffset = maxYOffset;
            m_minYOffset = minYOffset;
            m_maxZForYOffset = maxZForY;

            // In mode 1 this keeps the dummy's x and y; in mode 0 it zeroes them.
            SetCameraDummyLocalOffsetZ(mode0TargetZOffset);
            
            UpdateCameraYOffset(oldOffset);

            // An ease no longer than one frame counts as instant. Unlike SetCameraOffset, this
            // runs even while an offset ease is active and restarts it from the camera's current
            // distance.
            if (timeSpan > Time.deltaTime)
            {
                StartCameraOffsetSlerpDefaultMode(timeSpan);
            }

            return mode0TargetZOffset;
        }

        /// <summary>
        /// Camera To Ship 距离
        /// </summary>
        /// <param name="deltaOffset"></param>
        /// <param name="timeSpan"></param>
        /// <returns></returns>
        public float SetCameraOffset(float deltaOffset, float timeSpan = 0.0f)
        {
            // Sets an absolute distance using the stored limits.
            return SetCameraOffset(deltaOffset, m_minZOffset, m_maxZOffset, m_minYOffset, m_maxYOffset, m_maxZForYOffset, timeSpan);
        }

        /// <summary>
        /// Camera To Ship 的偏移量
        /// </summary>
        /// <param name="deltaOffset"></param>
        /// <param name="timeSpan"></param>
        /// <returns></returns>
        public Vector3 SetCameraOffset(Vector3 deltaOffset, float timeSpan = 0.0f)
        {
            // While any offset ease runs, in either mode, the request is ignored and the input is
            // returned unchanged, not the current offset.
            if(m_isAutoUpdateOffset)
            {
                return deltaOffset;
            }

            // The vector replaces the dummy's whole local position, with no clamping.
            SetCameraDummyLocalOffsetVec(deltaOffset);

            // Any positive time starts a mode 1 ease, even one shorter than a frame, and switches
            // Tick to mode 1 from then on.
            if (timeSpan > 0.0f)
            {
                StartCameraOffsetSlerpMode1(timeSpan);
            }

            return deltaOffset;
        }

        /// <summary>
        /// Camera To Ship 距离
        /// </summary>
        /// <param name="deltaOffset"></param>
        /// <param name="minZOffset"></param>
        /// <param name="maxZOffset"></param>
        /// <param name="minYOffset"></param>
        /// <param name="maxYOffset"></param>
        /// <param name="maxZForY"></param>
        /// <param name="timeSpan"></param>
        /// <returns></returns>
        public float SetCameraOffset(float deltaOffset, float minZOffset,
            float maxZOffset, float minYOffset, float maxYOffset, float maxZForY, float timeSpan = 0.0f)
        {
            if (minZOffset < 0.0f || maxZOffset < 0.0f || minZOffset > maxZOffset)
            {
                Debug.LogError(
                    $"SolarSystemCameraTransformController.SetCameraOffset, minOffset = {minZOffset} or maxOffset = {maxZOffset} is not valid");
                return 0.0f;
            }

            var oldOffset = GetCameraDummyLocalOffsetZ();
            var newOffset = deltaOffset;

            // While an ease runs, the call returns the current distance and changes nothing, the
            // stored limits included.
            if (m_isAutoUpdateOffset)
            {
                return oldOffset;
            }

            // deltaOffset is the wanted absolute distance here: 15 with limits 2 to 10 gives 10.
            if (deltaOffset > maxZOffset)
            {
                newOffset = maxZOffset;
            }
            else if (deltaOffset < minZOffset)
            {
                newOffset = minZOffset;
            }
            else if (timeSpan <= Time.deltaTime)
            {
                // As in UpdateCameraOffset, only an in-range instant change computes the height
                // from the new distance immediately.
                oldOffset = newOffset;
            }

            m_maxZOffset = maxZOffset;
            m_minZOffset = minZOffset;
            m_maxYOffset = maxYOffset;
            m_minYOffset = minYOffset;
            m_maxZForYOffset = maxZForY;

            SetCameraDummyLocalOffsetZ(newOffset);
            
            UpdateCameraYOffset(oldOffset);

            // The limits are stored before this point, so a later ease or wrapper call uses them.
            if (timeSpan > Time.deltaTime)
            {
                StartCameraOffsetSlerpDefaultMode(timeSpan);
            }

            return newOffset;
        }

        /// <summary>
        /// Stores a distance as negative local z, so a positive distance puts the dummy behind its
        /// parent along -z.
        /// </summary>
        protected void SetCameraDummyLocalOffsetZ(float offset)
        {
            if (m_autoUpdateOffsetMode == 0)
            {
                // Mode 0 also clears x and y, dropping any vector offset left over from mode 1.
                m_cameraDummy.transform.localPosition = new Vector3(0, 0, -offset);
            }
            else
            {
                m_cameraDummy.transform.localPosition = new Vector3(m_cameraDummy.transform.localPosition.x, 
                    m_cameraDummy.transform.localPosition.y, -offset);
            }
        }

        public void ResetCameraDummyLocalOffset()
        {
            // Keeps the distance and clears the sideways and vertical offset.
            m_cameraDummy.transform.localPosition = new Vector3(0, 0, m_cameraDummy.transform.localPosition.z);
        }

        protected void SetCameraDummyLocalOffsetVec(Vector3 vec)
        {
            m_cameraDummy.transform.localPosition = vec;
        }

        public float GetCameraDummyLocalOffsetZ()
        {
            var position = m_cameraDummy.transform.localPosition;
            // Negated so callers work with positive distances.
            return -position.z;
        }

        public Vector3 GetCameraDummyLocalOffsetVec()
        {
            return m_cameraDummy.transform.localPosition;
        }

        protected void SetCameraLocalOffsetZ(float offset)
        {
            // m_cameraOffset is added on top of the distance.
            m_camera.transform.localPosition = new Vector3(0, 0, -offset) + m_cameraOffset;
        }

        protected void SetCameraLocalOffsetVec(Vector3 vec)
        {
            m_camera.transform.localPosition = vec + m_cameraOffset;
        }

        public float GetCameraLocalOffsetZ()
        {
            var position = m_camera.transform.localPosition;
            // Read from the Camera, so it includes m_cameraOffset's z and any ease in progress,
            // unlike GetCameraDummyLocalOffsetZ.
            return -position.z;
        }

        public Vector3 GetCameraLocalOffsetVec()
        {
            // Includes m_cameraOffset and any ease in progress.
            return m_camera.transform.localPosition;
        }

        public float GetCameraCurrYOffset()
        {
            return m_currCameraPlatformYOffset;
        }

        public float GetCameraMinOffsetY()
        {
            return m_minYOffset;
        }
        
        public float GetCameraMaxOffsetY()
        {
            return m_maxYOffset;
        }

        public float GetCameraMaxZForYOffset()
        {
            return m_maxZForYOffset;
        }

        /// <summary>
        /// 获取摄像机FOV
        /// </summary>
        public float GetCameraFov()
        {
            return m_camera.fieldOfView;
        }

        /// <summary>
        /// 设置相机FOV，在Debug视角调试模式下有用
        /// </summary>
        public void SetCameraFov(float fov)
        {
            // Non-positive values and a missing camera are ignored.
            if (fov > 0.0f && m_camera != null)
            {
                m_camera.fieldOfView = fov;
            }
        }

        /// <summary>
        /// 重置摄像机动画
        /// </summary>
        public void ResetAllCameraAniamtion()
        {
            // Clears both eases, so Tick snaps to the rig pose on its next call. Also stops the
            // move tween and clears the boost animator flag.
            StopCameraOffsetSlerp();
            StopCameraRotationSlerp();
            StopCameraMoveAnimation();
            PlayCameraAnimator(CameraAnimatorParamSuperBooster, false);
        }

        public void EnableCameraAnimator(bool isEnable)
        {
            m_cameraAnimator.enabled = isEnable;
        }

        public void EnableCinemachineBrain(bool enable)
        {
        }
        
        /// <summary>
        /// 根据镜头远近设置Y轴偏移值
        /// </summary>
        /// <param name="zOffset"></param>
        protected void UpdateCameraYOffset(float zOffset)
        {
            // The factor is linear in distance between m_minZOffset and m_maxZForYOffset, clamped
            // to 0..1. With min 2, maxZForY 10 and a Y range of 0 to 4, a distance of 6 gives
            // factor 0.5 and offset 2, and a distance of 12 gives 4.
            float factor = 1.0f;
            // If maxZForY is not above minZ there is no range to scale over, so the factor stays 1
            // and the maximum height is used at every distance.
            if (m_maxZForYOffset > m_minZOffset)
            {
                factor = (zOffset - m_minZOffset) / (m_maxZForYOffset - m_minZOffset);
                factor = factor > 1.0f ? 1.0f : factor;
                factor = factor < 0.0f ? 0.0f : factor;
            }

            m_currCameraPlatformYOffset = m_minYOffset + (m_maxYOffset - m_minYOffset) * factor;
        }

        /// <summary>
        /// 视线视角动态化旋转插值开始
        /// </summary>
        /// <param name="timeSpan"></param>
        public void StartCameraRotationSlerp(float timeSpan)
        {
            // The start rotation comes from CameraRoot, which may itself be mid-ease, so a new
            // ease continues smoothly from wherever the camera currently is.
            m_cameraSlerpStartTime = Time.time;
            m_cameraSlerpTimespan = timeSpan;
            m_cameraSlerpStartRotation = m_cameraRoot.transform.rotation;
            m_isAutoUpdateRotate = true;
        }

        /// <summary>
        /// 视线视角动态化旋转插值停止
        /// </summary>
        public void StopCameraRotationSlerp()
        {
            // Sentinel values; Tick only reads them while m_isAutoUpdateRotate is true.
            m_cameraSlerpStartTime = -1.0f;
            m_cameraSlerpTimespan = -1.0f;
            m_cameraSlerpStartRotation = Quaternion.identity;
            m_isAutoUpdateRotate = false;
        }

        /// <summary>
        /// 视网膜缩放动态化插值开始
        /// </summary>
        /// <param name="timeSpan"></param>
        public void StartCameraOffsetSlerpDefaultMode(float timeSpan)
        {
            m_cameraOffsetSlerpStartTime = Time.time;
            m_cameraOffsetSlerpTimespan = timeSpan;
            // The start is read from the Camera, not the dummy, so a restarted ease begins at the
            // distance currently shown.
            m_cameraOffsetStartValueDefault = -m_camera.transform.localPosition.z;
            m_isAutoUpdateOffset = true;
            // Switches Tick to mode 0 for this and later Ticks.
            m_autoUpdateOffsetMode = 0;
        }
        
        public void StartCameraOffsetSlerpMode1(float timeSpan)
        {
            m_cameraOffsetSlerpStartTime = Time.time;
            m_cameraOffsetSlerpTimespan = timeSpan;
            m_cameraOffsetStartValueMode1 = m_camera.transform.localPosition;
            m_isAutoUpdateOffset = true;
            // Switches Tick to mode 1 for this and later Ticks.
            m_autoUpdateOffsetMode = 1;
        }

        /// <summary>
        /// 视网膜缩放动态化插值停止
        /// </summary>
        public void StopCameraOffsetSlerp()
        {
            // The mode is left unchanged, so Tick keeps using the mode of the last started ease.
            m_cameraOffsetSlerpStartTime = -1.0f;
            m_cameraOffsetSlerpTimespan = -1.0f;
            m_cameraOffsetStartValueDefault = -1.0f;
            m_cameraOffsetStartValueMode1 = Vector3.zero;
            m_isAutoUpdateOffset = false;
        }

        /// <summary>
        /// 保存摄像机当前角度
        /// </summary>
        public void StoreCameraDummyRot()
        {
            // Only the pitch node's Euler x and the yaw node's Euler y are saved; the other
            // components are not.
            this.m_storedRotX = m_xRotationRootForCamera.transform.localRotation.eulerAngles.x;
            this.m_storedRotY = m_yRotationRootForCamera.transform.localRotation.eulerAngles.y;
        }
        
        /// <summary>
        /// 恢复摄像机以前保存的角度
        /// </summary>
        public void RestoreCameraDummyRot()
        {
            // Rebuilds each node as a pure single-axis rotation.
            m_xRotationRootForCamera.transform.localRotation = Quaternion.Euler(this.m_storedRotX, 0, 0);
            m_yRotationRootForCamera.transform.localRotation = Quaternion.Euler(0, this.m_storedRotY, 0);
        }

        public void StartCameraMoveAnimation()
        {
            // Enables the tween and then resets it to its start; StopCameraMoveAnimation only
            // disables it.
            m_cameraMovementTween.enabled = true;
            m_cameraMovementTween.ResetToBeginning();
        }

        public void StopCameraMoveAnimation()
        {
            m_cameraMovementTween.enabled = false;
        }

        public bool IsCameraMoveAnimationFinished()
        {
            return m_cameraMovementTween.IsFinished;
        }

        public float GetCameraMoveAnimationFactor()
        {
            return m_cameraMovementTween.Factor;
        }

        private const float ReferenceDistance = 5f;

        /// <summary>
        /// One-shot disturbance: remaining seconds and current amplitude, faded each Tick by
        /// UpdateShakeContext.
        /// </summary>
        private float m_duration;
        private float m_disturb;
        /// <summary>
        /// Whether the one-shot random sample includes the z axis, that is roll.
        /// </summary>
        private bool m_disturbIncludeZ;
        /// <summary>
        /// Shake presets indexed by level, filled by Initialize in ascending config key order.
        /// </summary>
        private ShakeParams[] m_paramsOfStatus;

        /// <summary>
        /// Spring drift state (displacement, velocity and acceleration), integrated in
        /// SetDiflection.
        /// </summary>
        private Vector3 m_offset = Vector3.zero;
        private Vector3 m_rotVelocity = Vector3.zero;
        private Vector3 m_rotAccelaration = Vector3.zero;
        /// <summary>
        /// 归位系数
        /// </summary>
        public float m_returnCoefficient = 0.8f;

        /// <summary>
        /// 最大转速
        /// </summary>
        public float m_maxVeloAbs = 0.5f; //degree / sec 

        /// <summary>
        /// 距离衰减系数
        /// </summary>
        public float m_attenByDistance = 0.2f;
        /// <summary>
        /// Radius of the idle drift orbit set in StartIdle.
        /// </summary>
        private float m_extent = 0.25f;

        /// <summary>
        /// Whether StartIdle gives the drift a z component.
        /// </summary>
        public bool m_includeZrotate = true;
        /// <summary>
        /// Constant part of m_cameraOffset, set by SetKeepingOffset and kept until replaced.
        /// </summary>
        private Vector3 m_keepingOffset = Vector3.zero;

        public ShakeParams m_debugParam = new ShakeParams(0.5f, 0.3f, true);

        /// <summary>
        /// Continuous shakes; each one is either timed or kept until stopped by its mark.
        /// </summary>
        private readonly List<ContinuouslyShakeParams> m_continuousShakeParamList = new List<ContinuouslyShakeParams>();
        /// <summary>
        /// Active cool-down keys; an entry makes GetCoolDownLock return false for its key until its
        /// time runs out.
        /// </summary>
        private readonly List<ShakeCoolDown> m_coolDown = new List<ShakeCoolDown>();
        /// <summary>
        /// Scale numerator for the shake rotation in SetDiflection.
        /// </summary>
        private static readonly float m_defaultCameraDistance = 3f;

        /// <summary>
        /// Timed offset functions summed into m_cameraOffset. Each is removed, after its end
        /// callback runs, once its time runs out.
        /// </summary>
        private readonly List<OffsetMakerRemain> m_offsetMakerList = new List<OffsetMakerRemain>();

        [UsedImplicitlyAttribute]
        public event System.Action EventOnCameraShakeAnimationUpdate;
        
        /// <summary>
        /// 刷新Camera抖动信息
        /// </summary>
        /// <param name="direction"></param>
        private void UpdateShakeContext(Vector3 direction)
        {
            // Rotation first, then offset; the next Tick's camera placement uses both.
            SetDiflection();
            SetOffset(direction);

            // The one-shot disturbance fades linearly: each frame it is scaled by the remaining
            // fraction of m_duration, which also shrinks by the frame time, so the fade is linear
            // until the duration test or the 0.01 floor zeroes it.
            if (m_disturb > 0.01f && m_duration > Time.deltaTime)
            {
                // For example, 1.0 over 0.5 s with 0.1 s frames becomes 0.8, 0.6, 0.4 and so on.
                m_disturb *= (m_duration - Time.deltaTime) / m_duration;
                m_duration -= Time.deltaTime;
            }
            else
            {
                // Also clears the shake when the remaining time is within one frame.
                m_disturb = 0.0f;
                m_duration = 0.0f;
            }

            // Listeners run after the disturbance fades, but before cool-downs and offset makers
            // are advanced.
            if (EventOnCameraShakeAnimationUpdate != null)
            {
                EventOnCameraShakeAnimationUpdate();
            }

            // The reverse loop keeps RemoveAt from skipping entries. A key expires on the frame
            // its remaining time drops to one frame or less.
            for (int i = m_coolDown.Count - 1; i >= 0; i--)
            {
                if (m_coolDown[i].m_cdTime <= Time.deltaTime)
                {
                    m_coolDown.RemoveAt(i);
                }
                else
                {
                    m_coolDown[i].m_cdTime -= Time.deltaTime;
                }
            }

            for (int i = m_offsetMakerList.Count - 1; i >= 0; i--)
            {
                if (m_offsetMakerList[i].m_remainTime <= Time.deltaTime)
                {
                    // The maker's final contribution came from SetOffset earlier in this same
                    // call, just before its end callback runs here.
                    if (m_offsetMakerList[i].m_onEnd != null)
                    {
                        m_offsetMakerList[i].m_onEnd();
                    }

                    m_offsetMakerList.RemoveAt(i);
                }
                else
                {
                    m_offsetMakerList[i].m_remainTime -= Time.deltaTime;
                }
            }
        }

        /// <summary>
        /// 计算视角旋转
        /// </summary>
        private void SetDiflection()
        {
            // A spring step: displacement advances with the previous velocity, then acceleration
            // -k·offset (k being m_returnCoefficient) is taken from the new displacement, and the
            // new velocity is capped at m_maxVeloAbs. No damping term is applied; the speed cap
            // limits how fast the drift moves.
            float timedelta = Time.deltaTime;
            m_offset += m_rotVelocity * timedelta;
            CalcAccelaration();
            m_rotVelocity += m_rotAccelaration * timedelta;
            if (m_rotVelocity.sqrMagnitude > m_maxVeloAbs * m_maxVeloAbs)
            {
                m_rotVelocity = Vector3.ClampMagnitude(m_rotVelocity, m_maxVeloAbs);
            }

            Vector3 new_disturb = Vector3.zero;
            // A fresh random sample each Tick, scaled by the faded amplitude; a locked shake skips
            // it.
            if (m_disturb > 0 && !m_isCameraShakeLocked)
            {
                // insideUnitCircle leaves z at zero, so this sample has no roll.
                new_disturb = (m_disturbIncludeZ ? Random.insideUnitSphere : (Vector3)Random.insideUnitCircle) * m_disturb;
            }

            if (m_continuousShakeParamList.Any())
            {
                float maxDisturbAmp = 0; // 得到持续中的抖动最大强度
                bool needMoreZRotate = false; // 是否开启卷身震动
                // Finished timed entries are dropped before their time is advanced, so a timed
                // shake is removed on the first Tick after its elapsed time reaches its duration.
                for (int i = m_continuousShakeParamList.Count - 1; i >= 0; i--)
                {
                    var param = m_continuousShakeParamList[i];
                    if (!param.m_stopManually && param.m_existedTime >= param.m_duration)
                    {
                        m_continuousShakeParamList.RemoveAt(i);
                        continue;
                    }

                    param.m_existedTime += Time.deltaTime;
                    // Manually stopped shakes pass elapsed seconds to their function, while timed
                    // ones pass the fraction of duration (0.5 s into 2 s passes 0.25). The result
                    // is scaled by m_amplify.
                    var disturb = (param.m_stopManually ? param.m_disturbOfTime(param.m_existedTime) : param.m_disturbOfTime(param.m_existedTime / param.m_duration)) * param.m_amplify;
                    // Only the strongest positive continuous shake is used, and its flag decides
                    // roll; weaker ones add nothing.
                    if (disturb > maxDisturbAmp)
                    {
                        maxDisturbAmp = disturb;
                        needMoreZRotate = param.m_includeZrotate;
                    }
                }
                if (maxDisturbAmp > 0 && !m_isCameraShakeLocked)
                {
                    new_disturb += (needMoreZRotate ? Random.insideUnitSphere : (Vector3)Random.insideUnitCircle) * maxDisturbAmp;
                }
            }

            // The rotation scales by m_defaultCameraDistance / (5·(z/5)^m_attenByDistance). At
            // distance 5 that factor is 0.6; at 40 with attenuation 0.2, 8^0.2 ≈ 1.52 gives about
            // 0.40. At a distance of zero or less the previous rotation is kept.
            var z = GetCameraDummyLocalOffsetZ();
            if (z > 0)
            {
                var distEffect = 5 * Mathf.Pow(z / 5, m_attenByDistance);
                m_cameraDiflection = Quaternion.Euler((m_offset + new_disturb) * m_defaultCameraDistance / distEffect);
            }
        }

        private void SetOffset(Vector3 direction)
        {
            // Rebuilt from scratch each Tick: the keeping offset plus each maker's output.
            m_cameraOffset = m_keepingOffset;
            foreach (var method in m_offsetMakerList)
            {
                if (method != null && method.m_offsetMaker != null)
                {
                    // Progress runs from 0 when the maker is added toward 1 as its remaining time
                    // falls; 0.25 s left of 1 s passes 0.75.
                    m_cameraOffset += method.m_offsetMaker(direction, 1 - method.m_remainTime / method.m_duration);
                }
            }
        }

        /// <summary>
        /// 计算加速度
        /// </summary>
        private void CalcAccelaration()
        {
            // Pulls the drift back toward zero in proportion to its displacement.
            m_rotAccelaration = -m_offset * m_returnCoefficient;
        }

        /// <summary>
        /// 开始一个抖动
        /// </summary>
        /// <param name="param">抖动信息</param>
        private void SetDisturb(ShakeParams param)
        {
            // The stronger of the new and pending amplitudes wins, but the duration and z flag
            // always take the new preset's values.
            m_disturb = System.Math.Max(param.m_disturb, m_disturb);
            m_duration = param.m_duration;
            m_disturbIncludeZ = param.m_includeZrotate;
        }

        /// <summary>
        /// 静态震动初始化
        /// </summary>
        private void StartIdle()
        {
            // vv is the speed of a circular orbit of radius m_extent under this spring, that is
            // the radius times the square root of k. With 0.25 and 0.8 it is about 0.224.
            float vv = m_extent * (float)System.Math.Sqrt(m_returnCoefficient);
            // The start point lies on the upper half of the circle of radius m_extent.
            var v = Random.Range(0, Mathf.PI);
            m_offset = new Vector3(m_extent * Mathf.Cos(v), m_extent * Mathf.Sin(v), m_includeZrotate ? Random.Range(-m_extent, m_extent) : 0);
            // The draw ranges from -vv/2 to m_extent/2 and is then pushed away from zero by
            // m_extent/2 in its own sign, zero counting as positive. With the field defaults,
            // |vel| ends up roughly between 0.125 and 0.25.
            float vel = Random.Range(vv * -0.5f, m_extent * 0.5f);
            vel += Mathf.Sign(vel) * m_extent * 0.5f;
            // The velocity is tangent to the circle at the start point, so the drift begins by
            // circling rather than heading in or out.
            m_rotVelocity = new Vector3(vel * -Mathf.Sin(v), vel * Mathf.Cos(v), m_includeZrotate ? Random.Range(-vv, vv) : 0);
        }

        private void AddContinuousDisturb(float amplify, float duration, System.Func<float, float> timeValueFunction = null,
            bool stopManually = false, object objectMark = null, bool includeZ = true)
        {
            // A null function becomes a constant 1, so the amplitude alone sets the strength.
            // Timed entries end after their duration; marked ones run until StopLoopShake.
            var param = new ContinuouslyShakeParams
            {
                m_amplify = amplify,
                m_duration = duration,
                m_disturbOfTime = timeValueFunction ?? (f => 1),
                m_stopManually = stopManually,
                m_manuallyStopMark = objectMark,
                m_includeZrotate = includeZ,

                m_existedTime = 0,
            };

            m_continuousShakeParamList.Add(param);
        }

        private ShakeCoolDown GetLock(object keyId)
        {
            // Keys are compared with object ==, that is by reference, so callers must pass the
            // same object instance.
            foreach (var item in m_coolDown)
            {
                if (item.m_key == keyId)
                    return item;
            }

            return null;
        }

        private ContinuouslyShakeParams GetContinuouslyShakeParamsFormMarkId(object mark)
        {
            // Marks are compared by reference, as in GetLock.
            foreach (var item in m_continuousShakeParamList)
            {
                if (item.m_manuallyStopMark == mark)
                    return item;
            }

            return null;
        }

        /// <summary>
        /// 设置额外的偏移，通常用在瞬移时传入相机的目的地供摄像机落脚
        /// </summary>
        public void SetKeepingOffset(Vector3 offset)
        {
            // Persists until replaced and is added to m_cameraOffset on every Tick.
            m_keepingOffset = offset;
        }

        public void AddOffsetMethods(OffsetMaker method, float duration, System.Action onEnd)
        {
            // The method receives Tick's direction and a progress from 0 toward 1; onEnd runs
            // once, when the time runs out.
            m_offsetMakerList.Add(new OffsetMakerRemain
            {
                m_offsetMaker = method,
                m_remainTime = duration,
                m_duration = duration,
                m_onEnd = onEnd,
            });
        }

        public void SetAttenuatShakeLevel(int level = 0)
        {
            if (m_paramsOfStatus == null)
            {
                // The table is filled in Awake, so this is reached only if that never happened.
                Debug.LogError("ScriptableObject(ShakeParamsConfig) is null");
            }
            else
            {
                // A level at or beyond the table length logs an error and does nothing.
                if (m_paramsOfStatus.Length <= level)
                {
                    Debug.LogError("Length in ScriptableObject(ShakeParamsConfig) is lower than 'shakeLevel' param");
                    return;
                }

                // The level is an index into the key-sorted table, not a config key.
                SetDisturb(m_paramsOfStatus[level]);
            }
        }

        public void SetAttenuatShake(float disturb, float duration, bool includeZ = true)
        {
            // A duration of zero or less is ignored entirely; otherwise the stronger amplitude is
            // kept and the duration and z flag are replaced.
            if (duration > 0)
            {
                m_disturb = System.Math.Max(disturb, m_disturb);
                m_duration = duration;
                m_disturbIncludeZ = includeZ;
            }
        }

        public void StartLoopShake(System.Func<float, float> calcLoopShakeDisturbFunc, float duaration, float amplitude = 1, bool includeZ = false)
        {
            // A timed loop whose function receives the fraction of its duration that has elapsed.
            AddContinuousDisturb(amplitude, duaration, calcLoopShakeDisturbFunc, includeZ: includeZ);
        }

        public void StartLoopShake(System.Func<float, float> calcLoopShakeDisturbFunc, object mark, float amplitude = 1, bool includeZ = false)
        {
            // Only one shake per mark; a duplicate logs an error and is dropped.
            var shake = GetContinuouslyShakeParamsFormMarkId(mark);
            if (shake != null)
            {
                Debug.LogError($"{mark} is already exists");
                return;
            }

            // Duration 0 with stopManually means the shake never ends on its own, and its function
            // receives elapsed seconds.
            AddContinuousDisturb(amplitude, 0, calcLoopShakeDisturbFunc, true, mark, includeZ);
        }

        public void StopLoopShake(object mark, float duration = 0)
        {
            var param = GetContinuouslyShakeParamsFormMarkId(mark);
            if (param != null)
            {
                // Converts the loop's current strength into a one-shot fade lasting duration. With
                // duration 0, SetAttenuatShake ignores it and the shake simply stops. An unknown
                // mark does nothing.
                var amplify = param.m_disturbOfTime(param.m_existedTime) * param.m_amplify;
                SetAttenuatShake(amplify, duration, param.m_includeZrotate);
                m_continuousShakeParamList.Remove(param);
            }
        }

        public bool GetCoolDownLock(object lockId, float coolDownTime = 0)
        {
            // Returns true when no cool-down for the key is active, and a positive time then
            // starts one, so calls within that time return false. With time 0 nothing is stored,
            // so the call blocks no later one.
            var containLock = GetLock(lockId);
            if (containLock == null)
            {
                if (coolDownTime > 0)
                {
                    m_coolDown.Add(new ShakeCoolDown
                    {
                        m_key = lockId,
                        m_cdTime = coolDownTime,
                    });
                }
                return true;
            }
            return false;
        }

        #region LoadParamsToArrayFromAsset

        private void Initialize()
        {
            // Entries are sorted by ascending Key and copied in that order, so level 0 is the
            // smallest key: keys 1, 2 and 5 become levels 0, 1 and 2.
            var template = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataCameraShakeLevelConfig();
            var list = template.ToList();
            list.Sort((a, b) =>
            {
                if (a.Key < b.Key)
                    return -1;
                return 1; // but a == b does not need to be checked
            });

            m_paramsOfStatus = new ShakeParams[list.Count];
            var index = 0;
            foreach (var item in list)
            {
                m_paramsOfStatus[index++] = new ShakeParams(item.Value.Disturb, item.Value.LifeTime, item.Value.IncludeZ);
            }
        }

        #endregion

        public void SetCameraShakeLocked(bool isLocked)
        {
            // Suppresses only the random part of the shake; the spring drift and offsets still
            // apply.
            m_isCameraShakeLocked = isLocked;
        }
    }
}
