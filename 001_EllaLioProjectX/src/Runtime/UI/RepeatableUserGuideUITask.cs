/*
 * Shows a guide overlay that marks a rectangular operation area on the UI and reports the click
 * flag its controller raises to a caller-supplied callback. The static start methods work out the
 * area's center and size in the root canvas's local space and store them, with the camera,
 * callback and pass-through flag, in a UIIntentCustom under the string keys at the bottom.
 * UIManager then runs the task, and each entry point (start, resume, new intent) reloads those
 * values into fields through InitDataFromUIIntent. UpdateView hands them to the controller. A
 * click runs the callback once, can forward the event to UI below, and pauses the task so a later
 * intent can resume it.
 */
using UnityEngine;
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class RepeatableUserGuideUITask : UITaskBase
    {
        public RepeatableUserGuideUITask(string name)
            : base(name)
        {
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            InitDataFromUIIntent(intent);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // A paused task's layer may have left the scene stack, so it is pushed back only when
            // it is not already InStack, which avoids pushing it twice.
            if ((MainLayer != null) && (MainLayer.State != EllaLio.ZendaNex.Runtime.Scene.SceneLayerBase.LayerState.InStack))
            {
                EllaLio.ZendaNex.Runtime.Scene.SceneManager.Instance.PushLayer(MainLayer);
            }
            // Fields are reloaded before the base call, so the view drawn during resume uses the
            // new intent's area and callback.
            InitDataFromUIIntent(intent);
            return base.OnResume(intent, onPipelineEnd);
        }

        public override bool OnNewIntent(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // A new intent is rejected until the layer exists, because the controller needed to
            // show the area is created with it.
            if (MainLayer == null)
            {
                Debug.LogError("Start RepeatableUserGuideUITask error: can't start when not finish create layer");
                return false;
            }
           InitDataFromUIIntent(intent);
            return base.OnNewIntent(intent, onPipelineEnd);
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Index 0 is the only controller described in m_uiCtrlDescArray. The handler is
            // subscribed here, once per controller setup.
            m_mainCtrl = m_uiCtrlArray[0] as RepeatableUserGuideUIController;
            m_mainCtrl.EventOnOperateAreaClick += OnOperateAreaClick;
        }

        protected override void UpdateView()
        {
            m_mainCtrl.UpdateOperaArea(m_operationAreaCenter, m_operationAreaSize, m_targetCamera);
        }

        /// <summary>
        /// The area copies the given RectTransform's size, and its center is converted into the
        /// canvas found under canvasCamera.
        /// </summary>
        public static void StartRepeatableUserGuideUITask(Camera canvasCamera, RectTransform trans, Action<bool> onEnd = null, bool isPassEvent=true)
        {
            Vector2 center;
            Vector2 size;
            GetOperationAreaInfo(canvasCamera, trans, out center, out size);
            UIIntentCustom intent = new UIIntentCustom("RepeatableUserGuideUITask");
            intent.SetParam(UIParam_OperationAreaCenter, center);
            intent.SetParam(UIParam_OperationAreaSize, size);
            intent.SetParam(UIParam_ActionOnEnd, onEnd);
            intent.SetParam(UIParam_OperationAreaCamera, canvasCamera);
            intent.SetParam(UIParam_IsPassEvent, isPassEvent);
            UIManager.Instance.StartUITask(intent);
        }

        /// <summary>
        /// The screen point is converted into the local space of the first Canvas under root canvas
        /// 0. The size is passed through as given, not converted, and onEnd has no default here.
        /// </summary>
        public static void StartRepeatableUserGuideUITask(Vector2 screenPosCenter, Vector2 size, Action<bool> onEnd, bool isPassEvent=true)
        {
            GameObject root = EllaLio.ZendaNex.Runtime.Scene.SceneManager.Instance.GetRootCanvas(0);
            Camera camera = root.GetComponentInParent<Camera>();
            Canvas canvas = root.GetComponentInChildren<Canvas>(true);
            Vector2 trans;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.gameObject.transform as RectTransform, screenPosCenter, camera, out trans);
            UIIntentCustom intent = new UIIntentCustom("RepeatableUserGuideUITask");
            intent.SetParam(UIParam_OperationAreaCenter, trans);
            intent.SetParam(UIParam_OperationAreaSize, size);
            intent.SetParam(UIParam_ActionOnEnd, onEnd);
            intent.SetParam(UIParam_OperationAreaCamera, camera);
            intent.SetParam(UIParam_IsPassEvent, isPassEvent);
            UIManager.Instance.StartUITask(intent);
        }

        protected static void GetOperationAreaInfo(Camera canvasCamera, RectTransform trans, out Vector2 center, out Vector2 size)
        {
            Vector2 worldToScreenPos = RectTransformUtility.WorldToScreenPoint(canvasCamera, trans.position);        
            // The canvas is looked up among the camera's children, including inactive ones. Its
            // RectTransform is the space the center is expressed in.
            Canvas canvas = canvasCamera.GetComponentInChildren<Canvas>(true);
            Vector2 centerScreenPos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.gameObject.transform as RectTransform, worldToScreenPos, canvasCamera, out centerScreenPos);
            Rect rect = trans.rect;
            size = rect.size;
            // This turns the pivot position into the rect's middle. For example, with pivot (0,1)
            // and size 100x40 the offset is (-50,20), so the center becomes pos + (50,-20). With a
            // pivot of (0.5,0.5) there is no shift.
            center = centerScreenPos - new Vector2((size.x * (trans.pivot.x - 0.5f)), (size.y * (trans.pivot.y - 0.5f)));
        }

        protected void OnOperateAreaClick(bool clickInOperateArea)
        {
            // The callback is cleared after it runs, so it fires at most once per intent until a
            // resume or new intent loads another.
            if (m_onEnd != null)
            {
                m_onEnd(clickInOperateArea);
                m_onEnd = null;
            }

            if (m_isPassEvent)
            {
                m_mainCtrl.PassEventToBelow();
            }

            // The task is paused rather than ended, which lets OnResume or OnNewIntent show it
            // again with a new area.
            Pause();
        }

        protected void InitDataFromUIIntent(UIIntent uiIntent)
        {
            // This expects the UIIntentCustom built by the start methods, with every key below
            // already set.
            UIIntentCustom intentCustom = uiIntent as UIIntentCustom;
            m_operationAreaCenter = intentCustom.GetStructParam<Vector2>(UIParam_OperationAreaCenter);
            m_operationAreaSize = intentCustom.GetStructParam<Vector2>(UIParam_OperationAreaSize);
            m_onEnd = intentCustom.GetClassParam<Action<bool>>(UIParam_ActionOnEnd);
            m_targetCamera = intentCustom.GetClassParam<Camera>(UIParam_OperationAreaCamera);
            m_isPassEvent = intentCustom.GetStructParam<bool>(UIParam_IsPassEvent);
        }

        public Vector2 OperationAreaCenter
        {
            get
            {
                return m_operationAreaCenter;
            }
        }

        public Vector2 OperationAreaSize
        {
            get
            {
                return m_operationAreaSize;
            }
        }

        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }

        protected RepeatableUserGuideUIController m_mainCtrl;
        private Vector2 m_operationAreaCenter;
        private Vector2 m_operationAreaSize;
        private Camera m_targetCamera;
        protected Action<bool> m_onEnd;
        protected bool m_isPassEvent = false;

        /// <summary>
        /// A single UI layer is loaded from this prefab. Its name must match m_attachLayerName in
        /// the controller description.
        /// </summary>
        LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc()
            {
                m_layerName = "RepeatableUserGuideLayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Other_ABS/RepeatableUserGuideUIPrefab.prefab",
                m_isUILayer = true
            }
        };

        UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc()
            {
                // The controller sits at the layer root and is created from the assembly-qualified
                // type name.
                m_attachLayerName = "RepeatableUserGuideLayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.RepeatableUserGuideUIController"),
                m_ctrlName = "RepeatableUserGuideUIController",
            },
        };


        /// <summary>
        /// These keys are shared by the start methods and InitDataFromUIIntent. Renaming one on
        /// only one side would break the lookup.
        /// </summary>
        protected static string UIParam_OperationAreaCamera = "OperationAreaCamera";
        protected static string UIParam_OperationAreaCenter = "OperationAreaCenter";
        protected static string UIParam_OperationAreaSize = "OperationAreaSize";
        protected static string UIParam_ActionOnEnd = "ActionOnEnd";
        protected static string UIParam_IsPassEvent = "IsPassEvent";
    }
}
