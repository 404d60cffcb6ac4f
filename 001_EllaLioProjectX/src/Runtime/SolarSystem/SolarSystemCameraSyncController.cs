using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Sits on the camera root of the celestial layer and repeats there, each frame, what the
    /// ship layer camera does: the root takes the watch position and the rotation, the layer
    /// camera under it the distance behind the root (its local z), its local rotation (shakes)
    /// and its field of view.
    /// </summary>
    public class SolarSystemCameraSyncController : PrefabControllerBase
    {
        [AutoBind("./LayerCamera", AutoBindAttribute.InitState.NotInit, false)]
        public Camera m_camera;

        public void SyncCameraRootPosition(Vector3 position)
        {
            transform.position = position;
        }

        public void SyncCameraRootRotation(Quaternion rotation)
        {
            transform.rotation = rotation;
        }

        /// <summary>
        /// The layer camera sits offsetZ along the root's forward axis (negative is behind).
        /// </summary>
        public void SyncCameraOffset(float offsetZ)
        {
            if (m_camera != null)
            {
                m_camera.transform.localPosition = new Vector3(0f, 0f, offsetZ);
            }
        }

        public void SyncCameraLocalRotation(Quaternion localRotation)
        {
            if (m_camera != null)
            {
                m_camera.transform.localRotation = localRotation;
            }
        }

        public void SyncCameraFov(float fov)
        {
            if (m_camera != null)
            {
                m_camera.fieldOfView = fov;
            }
        }
    }
}
