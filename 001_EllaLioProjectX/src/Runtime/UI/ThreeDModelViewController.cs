/*
 * Shows a clone of a 3D model in part of the screen through its own camera, and lets touch
 * gestures zoom and orbit that camera around the model. InitWith3DModelPrefab cancels any pending
 * setup and starts a coroutine. One frame later, that coroutine replaces the clone, moves it onto
 * the view layer, measures its bounds and places the camera at the default framing. Zoom is held
 * as CurrScreenPortion, the share of the view's shorter side that the bounds diagonal should fill.
 * GetCameraDistance turns that share into a distance, and each Transformed gesture event updates
 * the share, yaw and pitch.
 */
using System.Collections;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using Cinemachine;
using SimpleLOD;
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Layers;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ThreeDModelViewController : UIControllerBase
    {
        public static string UIModelViewLayerMask = "UIModelViewLayer";
        
        /// <summary>
        /// Pixel size of the view, set by CalcScreenSize as the screen size times the rect's
        /// fractions.
        /// </summary>
        public float ScreenWidth;
        public float ScreenHeight;

        public GameObject ModelViewGameObject;

        public Bounds ModelViewObjectBounds;

        /// <summary>
        /// Kept between MinScreenPortion and MaxScreenPortion by the gesture handler; a larger
        /// value brings the camera closer.
        /// </summary>
        public float CurrScreenPortion;
        
        [AutoBind("./ModelViewDummyRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ModelViewDummyRoot;

        [AutoBind("./CameraRoot/Camera", AutoBindAttribute.InitState.NotInit, false)]
        public Camera ModelViewCamera;

        public float ScaleSensitivity = 0.5f;

        [AutoBind("./CameraRoot/ManipulationGesture", AutoBindAttribute.InitState.NotInit, false)]
        public ScreenTransformGesture ScreenTransformGesture;
        
        [AutoBind("./CameraRoot/ManipulationGesture", AutoBindAttribute.InitState.NotInit, false)]
        public FullscreenLayer m_fullScreenLayer;

        public const float RotateSensitivityForY = 4.5f;
        public const float RotateSensitivityForX = 1.5f;
        public const float RotateMaxForY = 45f;

        public const float MaxScreenPortion = 1.3f;
        public const float DefaultScreenPortion = 1.1f;
        public const float MinScreenPortion = 0.8f;

        /// <summary>
        /// While enabled, the full-screen touch layer is added at index 0 of the touch manager's
        /// layers, and it is removed again on disable.
        /// </summary>
        private void OnEnable()
        {
            if (m_fullScreenLayer != null)
            {
                TouchManager.Instance.AddLayer(m_fullScreenLayer, 0, true);
            }
        }

        private void OnDisable()
        {
            if (m_fullScreenLayer != null)
            {
                TouchManager.Instance.RemoveLayer(m_fullScreenLayer);
            }
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            ScreenTransformGesture.Transformed += ManipulationTransformedHandler;
        }

        /// <summary>
        /// The old clone is hidden at once, and stopping coroutines cancels any earlier setup that
        /// has not finished.
        /// </summary>
        public void InitWith3DModelPrefab(GameObject modelCloneSource, Rect viewRect, System.Func<GameObject, Bounds> PrepareViewGameObjectFunc = null)
        {
            if (ModelViewGameObject != null)
            {
                StopAllCoroutines();
                ModelViewGameObject.SetActive(false);
            }
            StartCoroutine(InitWith3DModelPrefabImp(modelCloneSource, viewRect, PrepareViewGameObjectFunc));
        }

        public void Clear3DModel()
        {
            // Stopping coroutines first keeps a pending setup from creating a new clone after this
            // clear.
            StopAllCoroutines();
            if (ModelViewGameObject != null)
            {
                Destroy(ModelViewGameObject);
                ModelViewGameObject = null;
            }
        }

        public IEnumerator InitWith3DModelPrefabImp(GameObject modelCloneSource, Rect viewRect, System.Func<GameObject, Bounds> PrepareViewGameObjectFunc)
        {
            // Setup begins one frame after the call.
            yield return null;

            if (ModelViewGameObject != null)
            {
                Destroy(ModelViewGameObject);
            }
            if (modelCloneSource == null)
            {
                yield break;
            }

            ModelViewGameObject = GameObject.Instantiate(modelCloneSource);

            var vcam = ModelViewGameObject.GetComponentInChildren<CinemachineVirtualCamera>();
            if (vcam != null)
            {
                // A Cinemachine virtual camera inside the clone is disabled, so only
                // ModelViewCamera is positioned by this controller.
                vcam.enabled = false;
            }

            // Passing false keeps the clone's local transform values relative to the dummy root.
            ModelViewGameObject.transform.SetParent(ModelViewDummyRoot.transform, false);

            SetViewModelLayerMask();
            
            if (PrepareViewGameObjectFunc != null)
            {
                ModelViewObjectBounds = PrepareViewGameObjectFunc(ModelViewGameObject);
            }
            else
            {
                ModelViewObjectBounds = GetObjectBound();
            }
            
            // The bounds and screen size must be set before the camera position is computed, since
            // GetCameraDistance reads both.
            CalcScreenSize(viewRect);

            ModelViewCamera.rect = viewRect;
            CurrScreenPortion = DefaultScreenPortion;
            var cameraPos = GetCameraPositionFromScreenPortion(CurrScreenPortion);
            ModelViewCamera.transform.position = cameraPos;
        }

        private void CalcScreenSize(Rect viewRect)
        {
            ScreenWidth = Screen.width * viewRect.width;
            ScreenHeight = Screen.height * viewRect.height;
        }

        /// <summary>
        /// At depth 1, the bounds diagonal covers diagonal times pixelsPerMeter pixels, and this
        /// shrinks in proportion to distance. For example, a 2 m diagonal at 500 px/m is 1000 px;
        /// on an 800 px shorter side at portion 1.1 (880 px), the distance is 1000 / 880 ≈ 1.14.
        /// </summary>
        private float GetCameraDistance(float screenPortion)
        {
            float boundsDiagonal = this.ModelViewObjectBounds.size.magnitude;
            float pixelsPerMeter = this.GetPixelsPerMeter();
            float boundsDiagonalPixels = boundsDiagonal * pixelsPerMeter;
            float shorterViewSide = (this.ScreenHeight >= this.ScreenWidth) ? this.ScreenWidth : this.ScreenHeight;
            return boundsDiagonalPixels / (shorterViewSide * screenPortion);
        }

        private Vector3 GetCameraPositionFromScreenPortion(float screenPortion)
        {
            var pos = new Vector3(this.ModelViewObjectBounds.center.x, this.ModelViewObjectBounds.center.y, this.ModelViewObjectBounds.center.z);

            var distance = GetCameraDistance(screenPortion);
            // Vector3.back rotated by the camera's rotation points opposite its view direction, so
            // the camera keeps its rotation and looks at the bounds center.
            var direction = ModelViewCamera.transform.rotation * (Vector3.back * distance);

            return pos + direction;
        }

        private Bounds GetObjectBound()
        {
            return ModelViewGameObject.GetWorldBoundsFromMesh();
        }

        private float GetPixelsPerMeter()
        {
            // Two screen points 100 px apart on each axis (about 141.4 px diagonally) are
            // projected at depth 1. World distance over 141.4 gives metres per pixel, and its
            // inverse is pixels per metre.
            Vector3 lowerLeftPoint = this.ModelViewCamera.ScreenToWorldPoint(new Vector3((this.ScreenWidth - 100f) / 2f, (this.ScreenHeight - 100f) / 2f, 1f));
            Vector3 upperRightPoint = this.ModelViewCamera.ScreenToWorldPoint(new Vector3((this.ScreenWidth + 100f) / 2f, (this.ScreenHeight + 100f) / 2f, 1f));
            return 1f / (Vector3.Distance(lowerLeftPoint, upperRightPoint) / 141.4f);
        }

        private void SetViewModelLayerMask()
        {            
            var layer = LayerMask.NameToLayer(UIModelViewLayerMask);
            SetGameObjectLayerMask(ModelViewGameObject, layer);
        }
        
        /// <summary>
        /// Depth-first recursion gives the clone and every descendant the same layer.
        /// </summary>
        private void SetGameObjectLayerMask(GameObject go, int layer)
        {
            go.layer = layer;
            for (int i = 0; i < go.transform.childCount; i++)
            {
                SetGameObjectLayerMask(go.transform.GetChild(i).gameObject, layer);
            }
        }

        // Zoom and rotate the view around the model
        private void ManipulationTransformedHandler(object sender, System.EventArgs e)
        {
            // A pinch with DeltaScale 1.2 gives (1.2 - 1) * 0.5 = 0.1, so a portion of 1.1 becomes
            // 1.2.
            float deltaScale = (ScreenTransformGesture.DeltaScale - 1f) * ScaleSensitivity;

            CurrScreenPortion = CurrScreenPortion + deltaScale;
            if (CurrScreenPortion > MaxScreenPortion)
            {
                CurrScreenPortion = MaxScreenPortion;
            }
            if (CurrScreenPortion < MinScreenPortion)
            {
                CurrScreenPortion = MinScreenPortion;
            }
            
            float dis = GetCameraDistance(CurrScreenPortion);
            
            // Vector from the camera to the model.
            var objRightDir = ModelViewGameObject.transform.position - ModelViewCamera.transform.position;
            var qToUp = Quaternion.FromToRotation(ModelViewGameObject.transform.forward, objRightDir);
            // Yaw is taken from the Euler angles of the rotation from the model's forward to that
            // vector, read along the model's up axis and converted to radians. Horizontal drag
            // then adds 0.008 rad per unit.
            var desRad = Vector3.Dot(qToUp.eulerAngles, ModelViewGameObject.transform.up) * Mathf.Deg2Rad;
            desRad += ScreenTransformGesture.DeltaPosition.x * 0.008f;

            // Positive when the camera sits below the model along the model's up axis.
            var angleToBottom = Vector3.Dot(objRightDir, ModelViewGameObject.transform.up);
            // This is the pitch from the up-component of that offset. The Asin argument can move
            // slightly outside -1 to 1 when the zoom changes the distance, so it is clamped to
            // that range first.
            var currRad = Mathf.Asin(Mathf.Clamp(angleToBottom / dis, -1f, 1f));
            currRad += ScreenTransformGesture.DeltaPosition.y * 0.004f;

            // Pitch is held between -0.4π (-72°) and 0.2π (36°).
            currRad = Mathf.Max(-Mathf.PI*0.4f, Mathf.Min(Mathf.PI*0.2f, currRad));
                
            // Spherical placement at distance dis: with zero yaw and pitch the camera sits behind
            // the model along its forward axis, and positive pitch moves it down.
            ModelViewCamera.transform.position = ModelViewGameObject.transform.position
                - ModelViewGameObject.transform.forward * dis * Mathf.Cos(currRad) * Mathf.Cos(desRad)
                - ModelViewGameObject.transform.right * dis * Mathf.Cos(currRad) * Mathf.Sin(desRad)
                - ModelViewGameObject.transform.up * dis * Mathf.Sin(currRad);
            
            ModelViewCamera.transform.LookAt(ModelViewGameObject.transform);
        }
    }
}
