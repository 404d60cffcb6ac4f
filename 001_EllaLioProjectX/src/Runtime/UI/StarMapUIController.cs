/*
 * Two star-map controllers for a solar-system view. The camera controller drives a rig in which a
 * platform holds a Y-rotation root, an X-rotation root and a dummy marking the camera offset. Each
 * call to UpdateCameraDockData copies that rig's pose onto a separate camera root and camera,
 * either directly or blended from a snapshot taken by StartCameraSlerp, and raises
 * EventOnCameraLookAtTargetFinished when a blend ends. Rotation, look-at and offset methods only
 * move the rig, so their effect reaches the camera once UpdateCameraDockData runs. The object
 * provider clones bound planet and sun templates chosen by planet type or star spectrum.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using Dest.Math;
using Quaternion = UnityEngine.Quaternion;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine.Rendering;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The bound objects form two hierarchies: CameraPlatform contains the Y root, which contains
    /// the X root, which contains CameraDummy, and this is the pose being set. CameraRoot/Camera is
    /// what renders, and it is moved only in UpdateCameraDockData.
    /// </summary>
    public class StarMapForSolarSystemCameraTransformController : UIControllerBase
    {
        [AutoBind("./CameraPlatform", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_cameraPlatform;

        [AutoBind("./CameraPlatform/YRotationRootForCamera", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_yRotationRootForCamera;

        [AutoBind("./CameraPlatform/YRotationRootForCamera/XRotationRootForCamera", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_xRotationRootForCamera;

        [AutoBind("./CameraPlatform/YRotationRootForCamera/XRotationRootForCamera/CameraDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_cameraDummy;

        [AutoBind("./CameraRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_cameraRoot;

        [AutoBind("./CameraRoot/Camera", AutoBindAttribute.InitState.NotInit, false)]
        public Camera m_camera;

        // 相机插值表现
        float m_cameraSlerpStartTime = -1;
        /// <summary>
        /// A start time of -1 marks that no blend is running. The timespan is in the same seconds
        /// as Time.time.
        /// </summary>
        float m_cameraSlerpTimespan = -1;
        /// <summary>
        /// Snapshot of the camera root pose and the camera's local position when a blend starts.
        /// They are dereferenced only while the start time is not -1, and StartCameraSlerp sets all
        /// three together with the start time.
        /// </summary>
        Vector3? m_cameraSlerpStartPostion;
        Quaternion? m_cameraSlerpStartRotation;
        Vector3? m_cameraSlerpOffsetLocalPosition;

        /// <summary>
        /// Accumulated pitch and yaw in degrees, fed by TransformCameraByRotating.
        /// SetCameraRotation and SetCameraLookAtTargetRotation write the rig directly without
        /// changing them.
        /// </summary>
        float m_currCameraRotateAngleX;
        float m_currCameraRotateAngleY;

        public Camera GetCamera()
        {
            return m_camera;
        }

        public override void Clear()
        {
            base.Clear();
            // Dropping all subscribers here means handlers attached before the controller was
            // cleared no longer fire.
            EventOnCameraLookAtTargetFinished = null;
        }

        public void SetCameraSkyBox(Material skyBoxMat)
        {
            // Nothing happens when the camera has no Skybox component.
            Skybox skybox = m_camera.gameObject.GetComponent<Skybox>();
            if (skybox != null)
            {
                skybox.material = skyBoxMat;
            }
        }

        public void UpdateCameraDockData()
        {
            // 插值的相机更新
            float currTime = Time.time;
            if (m_cameraSlerpStartTime != -1 && currTime < m_cameraSlerpStartTime + m_cameraSlerpTimespan)
            {
                // Example: a blend started at 2.0 s with a span of 0.5 s gives fLerp 0.5 at 2.25
                // s, and the Min keeps the weight from passing 1. The targets are read live on
                // each call, so a rig that keeps moving during the blend is followed.
                float fLerp = Mathf.Min(1, (currTime - m_cameraSlerpStartTime) / m_cameraSlerpTimespan);
                double lerpWeight1 = Mathex.SigmoidInterp(0, 1, fLerp); // 应用插值曲线
                m_cameraRoot.transform.rotation = Quaternion.Lerp(
                    m_cameraSlerpStartRotation.Value,
                    m_xRotationRootForCamera.transform.rotation,
                    (float)lerpWeight1);
                m_cameraRoot.transform.position = Vector3.Lerp(
                    m_cameraSlerpStartPostion.Value,
                    m_cameraPlatform.transform.position,
                    (float)lerpWeight1);
                m_camera.transform.localPosition = Vector3.Lerp(
                    m_cameraSlerpOffsetLocalPosition.Value,
                    m_cameraDummy.transform.localPosition,
                    (float)lerpWeight1);
            }
            else
            {
                // Outside a blend, the camera root takes the X root's world rotation, which
                // already includes the Y root's yaw, and the platform's position. The camera then
                // sits at the dummy's local offset under it.
                m_cameraRoot.transform.rotation = m_xRotationRootForCamera.transform.rotation;
                m_cameraRoot.transform.position = m_cameraPlatform.transform.position;
                m_camera.transform.localPosition = m_cameraDummy.transform.localPosition;
            }

            // 如果是插值到目标点，则在插值结束的瞬间触发EventOnCameraLookAtTargetFinished
            // 在下一帧更新的时候删除掉插值数据
            if (m_cameraSlerpStartTime != -1 && currTime >= m_cameraSlerpStartTime + m_cameraSlerpTimespan)
            {
                m_cameraSlerpStartTime = -1;
                // 触发事件
                if (EventOnCameraLookAtTargetFinished != null)
                {
                    EventOnCameraLookAtTargetFinished();
                }
            }
        }

        // 直接对镜头进行转动操作
        public void TransformCameraByRotating(float rotateAngleForAxisX, float rotateAngleForAxisY)
        {
            // Angles add up across calls, with no wrapping or clamping. For example, X 10 then X 5
            // gives a pitch of 15 degrees.
            m_currCameraRotateAngleY += rotateAngleForAxisY;
            m_currCameraRotateAngleX += rotateAngleForAxisX;

            SetCameraRotation(m_currCameraRotateAngleX, m_currCameraRotateAngleY);
        }

        // 直接设置摄像机的朝向
        public void SetCameraRotation(float rotateAngleForAxisX, float rotateAngleForAxisY)
        {
            // These are local rotations of nested roots: yaw about up on the outer root, then
            // pitch about right on the inner one, so the pitch axis turns with the yaw.
            m_yRotationRootForCamera.transform.localRotation = Quaternion.AngleAxis(rotateAngleForAxisY, Vector3.up);
            m_xRotationRootForCamera.transform.localRotation = Quaternion.AngleAxis(rotateAngleForAxisX, Vector3.right);
        }

        // 从当前的ObserverRoot坐标观察目标点
        public void SetCameraLookAtTargetRotation(Vector3 targetPos)
        {
            // 水平方向转动的数值堆栈
            Vector3 localTargetDir = m_cameraPlatform.transform.InverseTransformDirection(targetPos - m_cameraPlatform.transform.position);
            // Dropping y leaves the horizontal direction in platform space, and that direction
            // alone sets the yaw.
            Vector3 yRotationRootLocalTargetDir = new Vector3(localTargetDir.x, 0, localTargetDir.z);
            float angle = Vector3.Angle(yRotationRootLocalTargetDir, Vector3.forward);
            // FromToRotation between opposite vectors has no single axis, so a target straight
            // behind (angle 180) gets an explicit 180-degree turn about Y to keep the result a
            // pure yaw.
            if ((Mathf.Abs(angle - 180f) > 0.0001f))
            {
                m_yRotationRootForCamera.transform.localRotation = Quaternion.FromToRotation(Vector3.forward, yRotationRootLocalTargetDir);
            }
            else
            {
                m_yRotationRootForCamera.transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0));
            }

            // 垂直方向转动的数值堆栈
            localTargetDir = m_yRotationRootForCamera.transform.InverseTransformDirection(targetPos - m_cameraPlatform.transform.position);
            // The direction is re-read in the Y root's space after the yaw was applied. Dropping x
            // leaves the y/z part, which gives only the pitch.
            Vector3 xRotationRootLocalTargetDir = new Vector3(0, localTargetDir.y, localTargetDir.z);

            m_xRotationRootForCamera.transform.localRotation = Quaternion.FromToRotation(Vector3.forward, xRotationRootLocalTargetDir);
        }

        public Vector2 GetCurrCameraRotationAngle()
        {
            return new Vector2(m_currCameraRotateAngleX, m_currCameraRotateAngleY);
        }

        public Quaternion GetCurrCameraRotation()
        {
            return m_camera.transform.rotation;
        }

        public void SetCameraPlatformPosition(Vector3 newPos)
        {
            m_cameraPlatform.transform.position = newPos;
        }

        public Vector3 GetCameraPosition()
        {
            return m_camera.transform.position;
        }

        public void UpdateCameraOffset(float deltaOffset, float minOffset, float maxOffset)
        {
            // Negative bounds, or min above max, are rejected with a logged error, and the offset
            // is left unchanged.
            if (minOffset < 0 || maxOffset < 0 || minOffset > maxOffset)
            {
                Debug.LogError(string.Format("SolarSystemCameraTransformController.SetCameraOffset, minOffset = {0} or maxOffset = {1} is not valid", minOffset.ToString(), maxOffset.ToString()));
                return;
            }

            Vector3 currCamDummyLocalPos = m_cameraDummy.transform.localPosition;
            // The offset is the distance the dummy sits behind its parent along local -Z. Example:
            // z = -10 gives offset 10; a delta of 5 with max 12 clamps to 12, and SetCameraOffsetZ
            // writes z = -12.
            float currOffset = -currCamDummyLocalPos.z;

            float finalOffset;
            // 如果超出最大范围，则限制在最大范围
            if (currOffset + deltaOffset > maxOffset)
            {
                finalOffset = maxOffset;
            }
            else if (currOffset + deltaOffset < minOffset)
            {
                finalOffset = minOffset;
            }
            else
            {
                finalOffset = currOffset + deltaOffset;
            }

            SetCameraOffsetZ(finalOffset);
        }

        // 摄像机观察目标点的插值
        public void StartCameraSlerp(float timeSpan)
        {
            // The snapshot is the camera's currently displayed pose. Callers then move the rig,
            // and UpdateCameraDockData blends from this snapshot to the rig over timeSpan seconds.
            m_cameraSlerpStartTime = Time.time;
            m_cameraSlerpTimespan = timeSpan;

            m_cameraSlerpStartPostion = m_cameraRoot.transform.position;
            m_cameraSlerpStartRotation = m_cameraRoot.transform.rotation;
            m_cameraSlerpOffsetLocalPosition = m_camera.transform.localPosition;
        }

        public void StopCameraSlerp()
        {
            // Clears the blend so the next UpdateCameraDockData snaps straight to the rig.
            m_cameraSlerpStartTime = -1;
            m_cameraSlerpTimespan = -1;
            m_cameraSlerpStartPostion = null;
            m_cameraSlerpStartRotation = null;
            m_cameraSlerpOffsetLocalPosition = null;
        }

        public void SetCameraOffsetZ(float offset)
        {
            // Only z changes. The sign flip matches GetCameraOffset, so a positive offset places
            // the camera behind the pivot.
            m_cameraDummy.transform.localPosition = new Vector3(m_cameraDummy.transform.localPosition.x,
                m_cameraDummy.transform.localPosition.y, -offset);
        }

        public void SetCameraOffsetX(float offset)
        {
            // Sets the dummy's sideways shift directly, with no clamping, unlike
            // UpdateCameraOffset for z.
            m_cameraDummy.transform.localPosition = new Vector3(offset,
                m_cameraDummy.transform.localPosition.y, m_cameraDummy.transform.localPosition.z);
        }

        public float GetCameraOffset()
        {
            Vector3 currCamDummyLocalPos = m_cameraDummy.transform.localPosition;
            return -currCamDummyLocalPos.z;
        }

        #region Events Defined In StarMapForSolarSystemCameraTransformController
        /// <summary>
        /// Raised only from UpdateCameraDockData, not from StartCameraSlerp or StopCameraSlerp.
        /// </summary>
        public event Action EventOnCameraLookAtTargetFinished;
        //  触发时机：当相机插值完成时
        //  发出者：StarMapForSolarSystemCameraTransformController
        //  处理者：StarMapForSolarSystemUIController
        //  参数：
        #endregion
    }

    /// <summary>
    /// Hands out active clones of the bound celestial templates and keeps no reference to the
    /// objects it returns.
    /// </summary>
    public class StarMapForSolarSystemObjectProviderController : PrefabControllerBase
    {
        [AutoBind("./CelestialRoot/RockPlanetObj", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_rockPlanet;
        [AutoBind("./CelestialRoot/DesertPlanetObj", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_desertPlanet;
        [AutoBind("./CelestialRoot/FrozenPlanetObj", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_frozenPlanet;
        [AutoBind("./CelestialRoot/EarthPlanetObj", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_earthPlanet;
        [AutoBind("./CelestialRoot/StormPlanetObj", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_stormPlanet;
        [AutoBind("./CelestialRoot/OceanPlanetObj", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_oceanPlanet;
        [AutoBind("./CelestialRoot/GasPlanetObj", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_gasPlanet;
        [AutoBind("./CelestialRoot/LavaPlanetObj", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_lavaPlanet;
        [AutoBind("./CelestialRoot/SunObj", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_sun;

        public GameObject CreateNewPlanetGameObjByPlanetInfo(GDBPlanetInfo planetInfo)
        {
            GameObject sourceObj = null;
            // Near-sun and far-sun rock planets share the same rock template, and the other types
            // map one to one.
            switch ((GEPlanetType)planetInfo.Type)
            {
                case GEPlanetType.GEPlanetType_DesertPlanet:
                    sourceObj = m_desertPlanet;
                    break;
                case GEPlanetType.GEPlanetType_EarthPlanet:
                    sourceObj = m_earthPlanet;
                    break;
                case GEPlanetType.GEPlanetType_NearSunRockPlanet:
                case GEPlanetType.GEPlanetType_FarSunRockPlanet:
                    sourceObj = m_rockPlanet;
                    break;
                case GEPlanetType.GEPlanetType_FrozenPlanet:
                    sourceObj = m_frozenPlanet;
                    break;
                case GEPlanetType.GEPlanetType_GasPlanet:
                    sourceObj = m_gasPlanet;
                    break;
                case GEPlanetType.GEPlanetType_LavaPlanet:
                    sourceObj = m_lavaPlanet;
                    break;
                case GEPlanetType.GEPlanetType_OceanPlanet:
                    sourceObj = m_oceanPlanet;
                    break;
                case GEPlanetType.GEPlanetType_StormPlanet:
                    sourceObj = m_stormPlanet;
                    break;
                default:
                    break;
            }

            // The clone is activated explicitly, whatever the template's own active state.
            GameObject newObj = GameObject.Instantiate(sourceObj);
            newObj.SetActive(true);

            return newObj;
        }

        public GameObject CreateNewSunGameObjByStarInfo(GDBStarInfo gdbStarInfo)
        {
            // The colour comes from two config lookups: first the star's sub-spectrum, then the
            // spectrum it belongs to. That spectrum's SunColor holds RGBA in indices 0 to 3.
            ConfigDataGESubSpectrumDataInfo subSpectrumDataInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGESubSpectrumDataInfo(gdbStarInfo.Spectrum);
            ConfigDataGESpectrumDataInfo starSpectrumDataInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGESpectrumDataInfo(subSpectrumDataInfo.BelongSpectrumID);
            Color sunColor = new Color(starSpectrumDataInfo.SunColor[0], starSpectrumDataInfo.SunColor[1], starSpectrumDataInfo.SunColor[2], starSpectrumDataInfo.SunColor[3]);

            GameObject newObj = GameObject.Instantiate(m_sun);
            newObj.SetActive(true);
            // The true argument lets the search include inactive children.
            MeshRenderer renderer = newObj.GetComponentInChildren<MeshRenderer>(true);

            // Renderer.material gives this renderer its own material instance, so tinting one sun
            // does not change the template or other suns.
            renderer.material.SetColor("_Color", sunColor);

            return newObj;
        }
    }
}
