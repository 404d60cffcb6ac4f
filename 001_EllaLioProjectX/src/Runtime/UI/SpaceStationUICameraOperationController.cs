using System;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The camera platform of the station's 3D scene: a horizontal drag turns the platform (and the
    /// camera on it) around the station, within the allowed angles; a tap casts a ray from the
    /// camera and reports the building hit.
    /// </summary>
    public class SpaceStationUICameraOperationController : UIControllerBase, IDragHandler, IPointerClickHandler
    {
        // Degrees of turn per pixel dragged, and the turn allowed either side of the start.
        public float m_rotateSpeed = 0.2f;
        public float m_maxYawOffset = 60f;

        private float m_startYaw;
        private float m_yawOffset;
        private Camera m_camera;

        public event Action<SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType> EventOnSpaceStationUI3DSceneClick;

        /// <summary>
        /// Off while the station's UI input is off, so dragging does not turn the camera.
        /// </summary>
        public bool CameraRotationEnable { get; set; } = true;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            m_startYaw = transform.localEulerAngles.y;
            m_yawOffset = 0f;
            m_camera = GetComponentInChildren<Camera>(true);
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!CameraRotationEnable)
            {
                return;
            }
            m_yawOffset = Mathf.Clamp(m_yawOffset + eventData.delta.x * m_rotateSpeed, -m_maxYawOffset, m_maxYawOffset);
            var angles = transform.localEulerAngles;
            transform.localEulerAngles = new Vector3(angles.x, m_startYaw + m_yawOffset, angles.z);
        }

        /// <summary>
        /// A tap that ends a drag is not a click. Locked buildings take no clicks.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.dragging || m_camera == null)
            {
                return;
            }
            var ray = m_camera.ScreenPointToRay(new Vector3(eventData.position.x, eventData.position.y, 0f));
            RaycastHit hit;
            if (!Physics.Raycast(ray, out hit, m_camera.farClipPlane) || hit.collider == null)
            {
                return;
            }
            var desc = hit.collider.GetComponentInParent<SpaceStationUI3DSceneObjectDesc>();
            if (desc == null || !desc.IsUnlocked)
            {
                return;
            }
            if (EventOnSpaceStationUI3DSceneClick != null)
            {
                EventOnSpaceStationUI3DSceneClick(desc.m_buildingType);
            }
        }
    }
}
