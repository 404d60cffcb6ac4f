using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Runtime.SolarSystem;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.Rendering;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The 3D ship shown behind the hangar screens. The ship is cloned under the model root,
    /// scaled and measured by the caller's prepare callback, and framed by the model view camera;
    /// dragging turns it, pinching zooms, and holding a finger on it is reported as a long press.
    /// Each mode keeps its own camera height and zoom.
    /// </summary>
    public class ShipModelOverviewUIController : UIControllerBase
    {
        public enum ShipModelOverviewMode
        {
            ShipHangarMode,
            CaptainManageMode,
            CaptainShipManageMode,
            FlagShipHangarMode,
        }

        public event Action EventOnLongPressd;
        public event Action EventOnLongPressReleased;

        [AutoBind("./ModelViewCamera", AutoBindAttribute.InitState.NotInit, false)]
        public Camera m_modelViewCamera;
        [AutoBind("./ModelRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_modelRoot;
        [AutoBind("./TouchPanel", AutoBindAttribute.InitState.NotInit, false)]
        public ScreenTransformGesture m_transformGesture;
        [AutoBind("./TouchPanel", AutoBindAttribute.InitState.NotInit, false)]
        public PressGesture m_pressGesture;
        [AutoBind("./TouchPanel", AutoBindAttribute.InitState.NotInit, false)]
        public ReleaseGesture m_releaseGesture;

        public const string ModelViewLayerName = "UIModelViewLayer";
        public const float LongPressTime = 0.5f;
        public const float RotateSensitivity = 0.3f;
        public const float ZoomSensitivity = 0.5f;
        public const float MinZoom = 0.7f;
        public const float MaxZoom = 1.5f;
        // The long press is dropped once the finger has moved this far (in pixels).
        public const float LongPressMoveLimit = 10f;

        private static readonly Vector3 DefaultModelEuler = new Vector3(0f, 135f, 0f);

        private GameObject m_shipModelGo;
        private Bounds m_modelBounds;
        private ShipModelOverviewMode m_currMode;
        private readonly Dictionary<ShipModelOverviewMode, float> m_modeZoomDict = new Dictionary<ShipModelOverviewMode, float>();
        private bool m_isInputBlocked;
        private bool m_isPressing;
        private bool m_isLongPressed;
        private float m_pressStartTime;
        private float m_pressMoveDistance;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            if (m_transformGesture != null)
            {
                m_transformGesture.Transformed += OnTransformed;
            }
            if (m_pressGesture != null)
            {
                m_pressGesture.Pressed += OnPressed;
            }
            if (m_releaseGesture != null)
            {
                m_releaseGesture.Released += OnReleased;
            }
        }

        /// <summary>
        /// Shows a clone of the model in the mode's framing; a null model only clears the view.
        /// prepareModel gets the clone and gives back its scale and bounds (it may fit weapons
        /// through EquipWeaponToShip). The turn of the ship is kept unless needResetRotation;
        /// after a start or resume the mode's zoom starts again from its default.
        /// </summary>
        public void InitWith3DModelPrefab(ShipModelOverviewMode mode, GameObject modelPrefab = null,
            Func<GameObject, KeyValuePair<float, Bounds>> prepareModel = null, bool needResetRotation = true, bool isStartOrResume = false)
        {
            m_currMode = mode;
            Clear3DModel();
            if (isStartOrResume)
            {
                m_modeZoomDict.Remove(mode);
            }
            if (needResetRotation)
            {
                m_modelRoot.transform.localRotation = Quaternion.Euler(DefaultModelEuler);
            }
            if (modelPrefab == null)
            {
                return;
            }

            m_shipModelGo = UnityEngine.Object.Instantiate(modelPrefab);
            m_shipModelGo.transform.SetParent(m_modelRoot.transform, false);
            m_shipModelGo.transform.localPosition = Vector3.zero;
            SetLayer(m_shipModelGo, LayerMask.NameToLayer(ModelViewLayerName));

            float scale = 1f;
            m_modelBounds = new Bounds(m_shipModelGo.transform.position, Vector3.one);
            if (prepareModel != null)
            {
                var prepared = prepareModel(m_shipModelGo);
                scale = prepared.Key;
                m_modelBounds = prepared.Value;
            }
            m_shipModelGo.transform.localScale = Vector3.one * scale;
            m_modelBounds = new Bounds(m_modelBounds.center, m_modelBounds.size * scale);
            UpdateCameraPosition();
        }

        public void Clear3DModel()
        {
            if (m_shipModelGo != null)
            {
                UnityEngine.Object.Destroy(m_shipModelGo);
                m_shipModelGo = null;
            }
        }

        /// <summary>
        /// Puts a clone of the weapon on every slot of the ship's weapon group, in place of what
        /// was there; a null weapon leaves the group empty.
        /// </summary>
        public void EquipWeaponToShip(GameObject weaponPrefab, int groupIndex)
        {
            if (m_shipModelGo == null)
            {
                return;
            }
            var shipDesc = m_shipModelGo.GetComponentInChildren<PrefabShipDesc>(true);
            if (shipDesc == null || groupIndex < 0 || groupIndex >= shipDesc.LogicWeaponGroupList.Count)
            {
                return;
            }
            int layer = LayerMask.NameToLayer(ModelViewLayerName);
            foreach (var slotDesc in shipDesc.LogicWeaponGroupList[groupIndex].LogicWeaponSlots)
            {
                foreach (var realSlot in slotDesc.RealSlots)
                {
                    if (realSlot == null)
                    {
                        continue;
                    }
                    for (int i = realSlot.transform.childCount - 1; i >= 0; --i)
                    {
                        UnityEngine.Object.Destroy(realSlot.transform.GetChild(i).gameObject);
                    }
                    if (weaponPrefab == null)
                    {
                        continue;
                    }
                    var weaponGo = UnityEngine.Object.Instantiate(weaponPrefab);
                    weaponGo.transform.SetParent(realSlot.transform, false);
                    weaponGo.transform.localPosition = Vector3.zero;
                    weaponGo.transform.localRotation = Quaternion.identity;
                    weaponGo.transform.localScale = Vector3.one * shipDesc.m_shipWeaponScale;
                    SetLayer(weaponGo, layer);
                }
            }
        }

        /// <summary>
        /// Frames the ship again in the mode's way: the camera goes back to the mode's height,
        /// the ship's turn to the default when resetRotation, and the zoom to the default when
        /// resetZoom.
        /// </summary>
        public void ResetCameraOffsetAndRotation(ShipModelOverviewMode mode, bool resetRotation, bool resetZoom)
        {
            m_currMode = mode;
            if (resetRotation)
            {
                m_modelRoot.transform.localRotation = Quaternion.Euler(DefaultModelEuler);
            }
            if (resetZoom)
            {
                m_modeZoomDict.Remove(mode);
            }
            UpdateCameraPosition();
        }

        /// <summary>
        /// While blocked, touches neither turn nor zoom the ship nor make long presses.
        /// </summary>
        public void BlockInput(bool isBlock)
        {
            m_isInputBlocked = isBlock;
            if (isBlock)
            {
                m_isPressing = false;
                m_isLongPressed = false;
            }
        }

        public void SetCameraSkyBox(Material skyBox)
        {
            var skyBoxComponent = m_modelViewCamera.GetComponent<Skybox>();
            if (skyBoxComponent == null)
            {
                skyBoxComponent = m_modelViewCamera.gameObject.AddComponent<Skybox>();
            }
            skyBoxComponent.material = skyBox;
        }

        private void Update()
        {
            if (m_isPressing && !m_isLongPressed && !m_isInputBlocked
                && Time.unscaledTime - m_pressStartTime >= LongPressTime)
            {
                m_isLongPressed = true;
                if (EventOnLongPressd != null)
                {
                    EventOnLongPressd();
                }
            }
        }

        private void OnPressed(object sender, EventArgs e)
        {
            if (m_isInputBlocked)
            {
                return;
            }
            m_isPressing = true;
            m_isLongPressed = false;
            m_pressStartTime = Time.unscaledTime;
            m_pressMoveDistance = 0f;
        }

        private void OnReleased(object sender, EventArgs e)
        {
            bool wasLongPressed = m_isLongPressed;
            m_isPressing = false;
            m_isLongPressed = false;
            if (wasLongPressed && EventOnLongPressReleased != null)
            {
                EventOnLongPressReleased();
            }
        }

        /// <summary>
        /// A sideways drag turns the ship about its up axis; a pinch zooms within the limits.
        /// </summary>
        private void OnTransformed(object sender, EventArgs e)
        {
            if (m_isInputBlocked)
            {
                return;
            }
            Vector3 delta = m_transformGesture.DeltaPosition;
            m_pressMoveDistance += delta.magnitude;
            if (m_pressMoveDistance > LongPressMoveLimit && !m_isLongPressed)
            {
                m_isPressing = false;
            }
            m_modelRoot.transform.Rotate(Vector3.up, -delta.x * RotateSensitivity, Space.World);

            float zoom = GetModeZoom(m_currMode) + (m_transformGesture.DeltaScale - 1f) * ZoomSensitivity;
            m_modeZoomDict[m_currMode] = Mathf.Clamp(zoom, MinZoom, MaxZoom);
            UpdateCameraPosition();
        }

        private float GetModeZoom(ShipModelOverviewMode mode)
        {
            float zoom;
            return m_modeZoomDict.TryGetValue(mode, out zoom) ? zoom : 1f;
        }

        /// <summary>
        /// The camera looks at the ship's centre from a distance that fits its size, raised by
        /// the mode's height and brought nearer by the zoom.
        /// </summary>
        private void UpdateCameraPosition()
        {
            if (m_shipModelGo == null)
            {
                return;
            }
            float size = Mathf.Max(m_modelBounds.size.magnitude, 0.01f);
            float halfFov = m_modelViewCamera.fieldOfView * 0.5f * Mathf.Deg2Rad;
            float distance = size * 0.5f / Mathf.Tan(halfFov) / GetModeZoom(m_currMode);
            Vector3 center = m_modelBounds.center;
            Vector3 offset = new Vector3(0f, size * GetModeHeight(m_currMode), -distance);
            m_modelViewCamera.transform.position = center + offset;
            m_modelViewCamera.transform.LookAt(center);
        }

        /// <summary>
        /// How high the camera stands over the ship, as a share of the ship's size: the captain
        /// screens look more from the side.
        /// </summary>
        private static float GetModeHeight(ShipModelOverviewMode mode)
        {
            switch (mode)
            {
                case ShipModelOverviewMode.CaptainManageMode:
                case ShipModelOverviewMode.CaptainShipManageMode:
                    return 0.1f;
                default:
                    return 0.25f;
            }
        }

        private static void SetLayer(GameObject go, int layer)
        {
            if (layer < 0)
            {
                return;
            }
            foreach (var transform in go.GetComponentsInChildren<Transform>(true))
            {
                transform.gameObject.layer = layer;
            }
        }
    }
}
