/*
 * Builds and drives a camera rig of four nested transforms: a positioned platform, a yaw node, a
 * pitch node, and a dummy pulled back along local -Z, whose world rotation is the camera rotation.
 * Play creates the rig, loads the camera config for the id set through
 * SetSimpleProgramCameraConfigId, places the rig according to the config's init-position type,
 * optionally starts the UI mask task, and filters the UI and HUD layers. Tick counts down the
 * configured lifetime and, until it runs out, either spins the yaw node or re-aims the rig at the
 * target location. Expiry or Stop runs the end handler, which reverses the layer filter and stops
 * the mask.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Runtime.UI;
using UnityEngine;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class SceneAnimation_SimpleProgram : SceneAnimationBase
    {
        /// <summary>
        /// Seconds left before the animation ends; seeded from the config's LifeTime during Play
        /// and reduced by Tick.
        /// </summary>
        protected float m_leftLifeTime;
        protected int m_simpleProgramCameraConfigId;
        protected ConfigDataSimpleProgramCamera m_simpleProgramCameraConfigInfo;
        /// <summary>
        /// Rig root under m_parent; its world position is the watch location and the frame in which
        /// look-at yaw is measured.
        /// </summary>
        protected GameObject m_cameraPlatform;
        /// <summary>
        /// Holds only yaw; turned by SetCameraRotation, SetCameraLookAtDirection and auto rotation.
        /// </summary>
        protected GameObject m_yRotationRootForCamera;
        /// <summary>
        /// Holds only pitch, measured in the yaw node's frame.
        /// </summary>
        protected GameObject m_xRotationRootForCamera;
        /// <summary>
        /// Leaf of the rig; its local position (0, 0, -offset) sets the distance behind the
        /// platform, and its world rotation is reported as the camera rotation.
        /// </summary>
        protected GameObject m_cameraDummy;
        protected bool m_isAutoRotation;
        protected float m_autoRotationSpeed;
        /// <summary>
        /// Extra pitch in degrees used by SetCameraLookAtDirection; every branch there ends 6
        /// degrees further about +X than the given direction, which in Unity tilts the view down.
        /// </summary>
        private const float CAMERA_EXTRA_ROTATION_ANGLE_AXIS_X = 6.0f;
        /// <summary>
        /// Multipliers of targetSize giving the road-side distance; for targetSize 2, Near gives
        /// 10, Middle 20 and Far 50 units.
        /// </summary>
        protected const float NearCameraDistanceMulit = 5.0f;
        protected const float MiddleCameraDistanceMulit = 10.0f;
        protected const float FarCameraDistanceMulit = 25.0f;

        public SceneAnimation_SimpleProgram(Transform parent) : base(parent)
        {
        }

        /// <summary>
        /// Runs the base tick first, then counts down; on expiry it clamps to zero, ends the
        /// animation and skips the camera update for that frame. With 0.05 seconds left and
        /// delayTime 0.1 the value goes to -0.05, is clamped to 0, and the end handler runs.
        /// </summary>
        public override void Tick(float delayTime, Vector3 targetLocation)
        {
            base.Tick(delayTime, targetLocation);

            m_leftLifeTime -= delayTime;
            if (m_leftLifeTime <= 0.0f)
            {
                m_leftLifeTime = 0.0f;
                OnSceneAnimationEnd();
                return;
            }

            UpdateCameraDummyLocation(delayTime, targetLocation);
        }

        public override void CreateClipAssetGo()
        {
            base.CreateClipAssetGo();
        }

        public override void Play(Transform target, float targetSize)
        {
            base.Play(target, targetSize);

            // The rig must exist before InitCameraLocation writes its transforms, and the config
            // must be loaded before its init-position type and UseUIMask are read.
            CreateCameraDummyObject();

            // 根据CameraConfigId生成一些辅助对象
            GetSimpleProgramConfigInfo();
            InitCameraLocation(target, targetSize);

            if (m_simpleProgramCameraConfigInfo.UseUIMask)
            {
                SceneAnimationMaskUITask.StartSceneAnimationMaskUITask();
            }

            List<SceneCameraAnimationClipFilterType> filterTypes = new List<SceneCameraAnimationClipFilterType>();
            filterTypes.Add(SceneCameraAnimationClipFilterType.SceneCameraAnimationClipFilterType_UILayer);
            filterTypes.Add(SceneCameraAnimationClipFilterType.SceneCameraAnimationClipFilterType_HudLayer);
            // Passing false here and true in OnSceneAnimationEnd pairs the start and end of the UI
            // and HUD layer filtering.
            OnSceneAnimationFilterSpaceObject(filterTypes, null, false);
        }

        public override void Stop()
        {
            base.Stop();

            // Zeroing the remaining time and calling the end handler here ends the animation at
            // once instead of waiting for Tick to count down.
            m_leftLifeTime = 0.0f;
            OnSceneAnimationEnd();
        }

        protected override void OnSceneAnimationEnd()
        {
            // 沉浸模式 - 结束
            List<SceneCameraAnimationClipFilterType> filterTypes = new List<SceneCameraAnimationClipFilterType>();
            filterTypes.Add(SceneCameraAnimationClipFilterType.SceneCameraAnimationClipFilterType_UILayer);
            filterTypes.Add(SceneCameraAnimationClipFilterType.SceneCameraAnimationClipFilterType_HudLayer);
            OnSceneAnimationFilterSpaceObject(filterTypes, null, true);

            // Mirrors the UseUIMask check in Play, so the mask task is stopped only when the
            // config asked for it.
            if (m_simpleProgramCameraConfigInfo.UseUIMask)
            {
                SceneAnimationMaskUITask.StopSceneAnimationMaskUITask();
            }
            base.OnSceneAnimationEnd();
        }

        public override void Release()
        {
            base.Release();
        }

        /// <summary>
        /// Must be called before Play, because GetSimpleProgramConfigInfo reads this id when Play
        /// runs.
        /// </summary>
        public void SetSimpleProgramCameraConfigId(int configId)
        {
            m_simpleProgramCameraConfigId = configId;
        }

        public override float GetCameraZOffset()
        {
            // The dummy sits at z = -offset, so negating gives the positive offset back; an offset
            // of 8 is stored as z = -8 and returned as 8.
            var localPos = m_cameraDummy.transform.localPosition;
            return -localPos.z;
        }

        public override Vector3 GetCameraWatchLocation()
        {
            return m_cameraPlatform.transform.position;
        }

        public override Quaternion GetCameraRotation()
        {
            return m_cameraDummy.transform.rotation;
        }
        protected void CreateCameraDummyObject()
        {
            m_cameraPlatform = new GameObject();
            m_cameraPlatform.name = "CameraPlatform";
            m_cameraPlatform.transform.SetParent(m_parent, false);

            m_yRotationRootForCamera = new GameObject();
            m_yRotationRootForCamera.name = "YRotationRootForCamera";
            m_yRotationRootForCamera.transform.SetParent(m_cameraPlatform.transform, false);

            m_xRotationRootForCamera = new GameObject();
            m_xRotationRootForCamera.name = "XRotationRootForCamera";
            m_xRotationRootForCamera.transform.SetParent(m_yRotationRootForCamera.transform, false);

            m_cameraDummy = new GameObject();
            m_cameraDummy.name = "CameraDummy";
            m_cameraDummy.transform.SetParent(m_xRotationRootForCamera.transform, false);
        }

        protected void GetSimpleProgramConfigInfo()
        {
            m_simpleProgramCameraConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSimpleProgramCamera(m_simpleProgramCameraConfigId);

            // The configured LifeTime becomes the number of seconds Tick counts down.
            m_leftLifeTime = m_simpleProgramCameraConfigInfo.LifeTime;
        }

        protected void InitCameraLocation(Transform target, float targetSize)
        {
            if (m_simpleProgramCameraConfigInfo != null)
            {
                m_isAutoRotation = m_simpleProgramCameraConfigInfo.AutoRotation;
                m_autoRotationSpeed = m_simpleProgramCameraConfigInfo.AutoRotationSpeed;

                // Enum values not listed here leave the rig as created: platform at the parent
                // origin, no rotation, zero offset.
                switch (m_simpleProgramCameraConfigInfo.CameraPlatformInitPosType)
                {
                    case CameraPlatformInitPosType.CameraPlatformInitPosType_InCenter:
                        InitCameraLocationInCenter(target, targetSize);
                        break;
                    case CameraPlatformInitPosType.CameraPlatformInitPosType_RoadSideByShipNear:
                        InitCameraLocationAlongTargetDirection(target, targetSize, NearCameraDistanceMulit);
                        break;
                    case CameraPlatformInitPosType.CameraPlatformInitPosType_RoadSideByShipMiddle:
                        InitCameraLocationAlongTargetDirection(target, targetSize, MiddleCameraDistanceMulit);
                        break;
                    case CameraPlatformInitPosType.CameraPlatformInitPosType_RoadSideByShipFar:
                        InitCameraLocationAlongTargetDirection(target, targetSize, FarCameraDistanceMulit);
                        break;
                    case CameraPlatformInitPosType.CameraPlatformInitPosType_OffsetToTarget:
                        InitCameraLocationSyncToCamera(target, targetSize);
                        break;
                } 
            }
        }

        /// <summary>
        /// Keeps the platform at the parent origin and orbits the dummy around it. Unless
        /// m_isStayOnLocation is set, the target's world yaw is added, so the configured Y angle is
        /// relative to the target's heading. The dummy is pulled back InitOffsetZ * targetSize, for
        /// example 3 * 2 = 6 units.
        /// </summary>
        protected void InitCameraLocationInCenter(Transform target, float targetSize)
        {
            if (target != null && !m_isStayOnLocation)
            {
                float x = m_simpleProgramCameraConfigInfo.InitRotateAngelForAxisX;
                float y = m_simpleProgramCameraConfigInfo.InitRotateAngelForAxisY + target.rotation.eulerAngles.y;
                SetCameraRotation(x, y);
            }
            else
            {
                SetCameraRotation(m_simpleProgramCameraConfigInfo.InitRotateAngelForAxisX, m_simpleProgramCameraConfigInfo.InitRotateAngelForAxisY);
            }
            SetCameraDummyLocalOffset(m_simpleProgramCameraConfigInfo.InitOffsetZ * targetSize);
        }

        /// <summary>
        /// Places the platform half the distance ahead of the target, aims the rig along
        /// target.right, and pulls the dummy back the full distance. It then moves the platform
        /// onto the dummy and zeroes the offset, so the pivot sits at the camera itself. For
        /// targetSize 2 with Near the distance is 10: the platform starts 5 units ahead, and the
        /// camera ends roughly 10 units to the target's left of that point, looking along
        /// target.right.
        /// </summary>
        protected void InitCameraLocationAlongTargetDirection(Transform target, float targetSize, float distanceMulit)
        {
            if (target == null)
            {
                return;
            }

            var fixDistance = targetSize * distanceMulit;

            var fixedLocation = target.position + target.forward * fixDistance * 0.5f ;
            m_cameraPlatform.transform.position = fixedLocation;

            SetCameraLookAtDirection(target.right);
            SetCameraDummyLocalOffset(fixDistance);

            m_cameraPlatform.transform.position = m_cameraDummy.transform.position;
            SetCameraDummyLocalOffset(0.0f);
        }

        /// <summary>
        /// Applies the same rotation and offset as InitCameraLocationInCenter, then moves the
        /// platform onto the dummy and zeroes the offset. Later yaw and look-at changes therefore
        /// turn the camera in place rather than orbiting the parent origin.
        /// </summary>
        protected void InitCameraLocationSyncToCamera(Transform target, float targetSize)
        {
            if (target != null && !m_isStayOnLocation)
            {
                float x = m_simpleProgramCameraConfigInfo.InitRotateAngelForAxisX;
                float y = m_simpleProgramCameraConfigInfo.InitRotateAngelForAxisY + target.rotation.eulerAngles.y;
                SetCameraRotation(x, y);
            }
            else
            {
                SetCameraRotation(m_simpleProgramCameraConfigInfo.InitRotateAngelForAxisX, 
                    m_simpleProgramCameraConfigInfo.InitRotateAngelForAxisY);
            }
            SetCameraDummyLocalOffset(m_simpleProgramCameraConfigInfo.InitOffsetZ * targetSize);

            m_cameraPlatform.transform.position = m_cameraDummy.transform.position;
            SetCameraDummyLocalOffset(0.0f);
        }

        protected void UpdateCameraDummyLocation(float delayTime, Vector3 targetLocation)
        {
            // Auto rotation takes priority over look-at; the yaw node turns in its own space by
            // speed * delayTime degrees, for example 30 * 0.5 = 15 degrees in one tick.
            if (m_isAutoRotation)
            {
                m_yRotationRootForCamera.transform.Rotate(new Vector3(0.0f, m_autoRotationSpeed * delayTime, 0.0f));
            }
            else if (!m_isFollowTarget && m_isLookAtTarget)
            {
                // The direction is measured from the platform, which the road-side and offset
                // placements move onto the camera position.
                var cameraCenterDirection = (targetLocation - m_cameraPlatform.transform.position).normalized;
                SetCameraLookAtDirection(cameraCenterDirection);
            }
        }

        protected void SetCameraRotation(float rotateAngleForAxisX, float rotateAngleForAxisY)
        {
            // World rotations are reset rather than local ones, so the resulting angles are
            // world-relative whatever the platform's rotation. Resetting both nodes before
            // rotating leaves the pitch node at identity relative to the yaw node, so its final
            // pitch is purely the given X angle.
            m_yRotationRootForCamera.transform.rotation = Quaternion.identity;
            m_xRotationRootForCamera.transform.rotation = Quaternion.identity;
            m_yRotationRootForCamera.transform.Rotate(new Vector3(0.0f, rotateAngleForAxisY, 0.0f));
            m_xRotationRootForCamera.transform.Rotate(new Vector3(rotateAngleForAxisX, 0.0f, 0.0f));
        }

        protected void SetCameraDummyLocalOffset(float offset)
        {
            // Negative Z puts the dummy behind the platform along its forward axis when the offset
            // is positive.
            m_cameraDummy.transform.localPosition = new Vector3(0.0f, 0.0f, -offset);
        }

        /// <summary>
        /// Splits a world direction into yaw and pitch. The yaw angle comes from the direction
        /// flattened onto the platform's XZ plane; the pitch angle then comes from the direction
        /// seen in the new yaw frame with its X removed. A projection of zero length, such as a
        /// straight-up direction for yaw, leaves that node's rotation unchanged. For a direction
        /// equal to the platform's right, the yaw becomes 90 degrees about up and the remaining
        /// pitch is zero, so only the 6-degree extra pitch is applied.
        /// </summary>
        public override void SetCameraLookAtDirection(Vector3 dir)
        {
            //rotation对齐摄像机方向
            var yDirInPlatformSpace = m_cameraPlatform.transform.InverseTransformVector(dir);
            yDirInPlatformSpace.y = 0.0f;
            if (yDirInPlatformSpace != Vector3.zero)
            {
                var angle = Vector3.Angle(Vector3.forward, yDirInPlatformSpace);
                // Near zero degrees the yaw is reset to identity. At exactly 180 degrees the cross
                // product is zero and cannot give an axis, so a rotation about up is used instead.
                if (Math.Abs(angle) < 1e-4)
                {
                    m_yRotationRootForCamera.transform.localRotation = Quaternion.identity;
                }
                else if (Math.Abs(angle - 180.0f) < 1e-4)
                {
                    //处理水平方向角度超过180度的问题,此时一个轴做180度旋转就可以了
                    m_yRotationRootForCamera.transform.localRotation = Quaternion.AngleAxis(180.0f, Vector3.up);
                }
                else
                {
                    // The cross product of forward with a vector in the XZ plane lies along ±Y, so
                    // this stays a pure yaw, and its sign picks a left or right turn.
                    Vector3 rotateAxis = Vector3.Cross(Vector3.forward, yDirInPlatformSpace).normalized;
                    m_yRotationRootForCamera.transform.localRotation = Quaternion.AngleAxis(angle, rotateAxis);
                }
            }

            //pitch对齐摄像机方向
            var xDirInYRotationSpace = m_yRotationRootForCamera.transform.InverseTransformVector(dir);
            // Must run after the yaw node is set, since the pitch is measured in the updated yaw
            // frame.
            xDirInYRotationSpace.x = 0.0f;
            if (xDirInYRotationSpace != Vector3.zero)
            {
                var angle = Vector3.Angle(Vector3.forward, xDirInYRotationSpace);
                if (Math.Abs(angle) < 1e-4)
                {
                    m_xRotationRootForCamera.transform.localRotation = Quaternion.AngleAxis(CAMERA_EXTRA_ROTATION_ANGLE_AXIS_X, Vector3.right);
                }
                else
                {
                    var rotateAxis = Vector3.Cross(Vector3.forward, xDirInYRotationSpace).normalized;
                    // With X removed, the cross product is (-y, 0, 0): Vector3.left for an upward
                    // direction and Vector3.right for a downward one. Subtracting or adding 6
                    // keeps the extra tilt downward in both cases; a direction pitched 20 degrees
                    // up becomes 14 degrees about left.
                    if (rotateAxis != Vector3.left)
                    {
                        angle += CAMERA_EXTRA_ROTATION_ANGLE_AXIS_X;
                    }
                    else
                    {
                        angle -= CAMERA_EXTRA_ROTATION_ANGLE_AXIS_X;
                    }
                    m_xRotationRootForCamera.transform.localRotation = Quaternion.AngleAxis(angle, rotateAxis);
                }
            }
        }
    }
}
