/*
 * Runs the 3D background scene of the development screen, which is shown as a non-UI layer whose
 * single root controller plays state animations and shows a preview icon and a result item. Intent
 * parameters are read by InitParams, which stores each changed value and flags a matching pipeline
 * update mask. Those masks then decide whether dynamic resources are loaded and which parts
 * UpdateView redraws. Taps on scene objects and finished animations are turned into the two public
 * request events, each allowed only in certain background states.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using System;
    using System.Collections.Generic;
    using EllaLio.ZendaNex.Runtime.Resource;
    using EllaLio.ZendaNex.Runtime.Scene;
    using EllaLio.ProjectX.Common.Client;
    using EllaLio.ZendaNex.Runtime.UI;
    using Debug = UnityEngine.Debug;

    public sealed class DevelopmentBgUITask : UITaskBase
    {
        public const string TaskName = "DevelopmentBgUITask";

        public const string ParamKeyBackGroundStateType = "ParamKeyBackGroundStateType";
        public const string ParamKeyPreviewIcon = "ParamKeyPreviewIcon";
        public const string ParamKeyResultItem = "ParamKeyResultItem";

        /// <summary>
        /// Invalid is the reset value written by ClearData. Process and Ready allow tap requests,
        /// and Transforamtion allows the result request.
        /// </summary>
        public enum BackGroundStateType
        {
            Invalid,
            Idle,
            Process,
            Ready,
            Transforamtion
        }

        public event Action EventOnRequestOpenPreviewHintPanel;
        public event Action EventOnRequestOpenResultHintPanel;

        /// <summary>
        /// Each value is cast to int and used as an update mask id on the current pipeline context.
        /// </summary>
        private enum PipeLineStateMaskType
        {
            UpdateBgState,
            UpdatePreviewIcon,
            UpdateResultItem,
        }

        private BackGroundStateType m_stateType;
        private string m_previewIconPath;
        private FakeLBStoreItem m_resultItemInfo;
        private DevelopmentBgUIController m_developmentBgUIController;
        /// <summary>
        /// A single non-UI layer is loaded from this prefab path, and the controller below attaches
        /// to it.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = { new LayerDesc { m_layerName = "DevelopmentBgUILayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Development_ABS/DevelopmentBgUIPrefab.prefab", m_isUILayer = false } };
        /// <summary>
        /// With one controller description attached at the layer root, AutomationInitUIControllers
        /// takes the controller from index 0.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray = { new UIControllerDesc { m_attachLayerName = "DevelopmentBgUILayer", m_attachPath = "./", m_ctrlTypeDNName = new EllaLio.ZendaNex.Runtime.TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DevelopmentBgUIController"), m_ctrlName = "DevelopmentBgUIController" } };

        public DevelopmentBgUITask(string name)
            : base(typeof(DevelopmentBgUITask).Name)
        {

        }

        /// <summary>
        /// The three parameters are written into the current intent, and the task is started again
        /// through UIManager. InitParams then flags only the values that differ from those already
        /// stored. onEnd is passed through unchanged.
        /// </summary>
        public void UpdateBgTask(BackGroundStateType type, string previewIconStr, FakeLBStoreItem item, Action<bool> onEnd)
        {
            var intent = CurrentIntent as UIIntentCustom;
            intent.SetParam(ParamKeyBackGroundStateType, type);
            intent.SetParam(ParamKeyPreviewIcon, previewIconStr);
            intent.SetParam(ParamKeyResultItem, item);
            UIManager.Instance.StartUITask(intent, false, false, null, onEnd);
        }


        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            GraphicSettingHelper.SetShadowDistance(40f);
            // InitParams records update masks on m_currPipeLineCtx, so GetPipeLineCtx runs before
            // it.
            GetPipeLineCtx();
            InitParams(intent as UIIntentCustom);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            GraphicSettingHelper.SetShadowDistance(40f);
            // After ClearData, the state is Invalid and the icon and item are null. Any state,
            // non-empty icon or non-null item in the intent therefore counts as changed, and its
            // mask is flagged again on resume.
            ClearData();
            InitParams(intent as UIIntentCustom);
            // The main layer is pushed back only if it has left the scene stack, so it is never
            // pushed twice.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        public override bool OnNewIntent(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // ClearData is not called here, so only parameters that differ from the stored values
            // flag an update.
            InitParams(intent as UIIntentCustom);
            return base.OnNewIntent(intent, onPipelineEnd);
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            // A change of background state alone needs no resources. Loading is requested only
            // when the preview icon or result item changed.
            return IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdatePreviewIcon) || IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateResultItem);
        }

        /// <summary>
        /// Returns up to four paths. For example, with an icon path and a result item set, the list
        /// holds the icon path, the item icon, the rank-level icon and the sub-rank icon. With only
        /// the icon set, it holds one entry.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var ret = new List<string>();
            if (!string.IsNullOrEmpty(m_previewIconPath))
            {
                ret.Add(m_previewIconPath);
            }
            if(m_resultItemInfo != null)
            {
                ret.Add(ClientStoreItemBaseHelper.GetItemIconResFullPath(m_resultItemInfo.GetItemType(), m_resultItemInfo.GetConfgId()));
                var rankLvl = ClientStoreItemBaseHelper.GetItemRankLevel(m_resultItemInfo.GetConfigInfo<object>());
                ret.Add(ClientStoreItemBaseHelper.GetItemRankLevelResFullPath(rankLvl));
                var subRankLvl = ClientStoreItemBaseHelper.GetItemSubRankLevel(m_resultItemInfo);
                ret.Add(ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPath(subRankLvl));
            }
            return ret;
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            AutomationInitUIControllers();
            // Tap and animation-finish hooks are attached after the controller has been taken from
            // m_uiCtrlArray.
            m_developmentBgUIController.m_tapGesture.Tapped += OnManipulateTappedHandler;
            m_developmentBgUIController.m_animationHandler.EventOnAnimationFinished += OnRequestOpenResultHintPanel;
        }

        private void AutomationInitUIControllers()
        {
            if(m_uiCtrlArray.Length >= 1)
            {
                m_developmentBgUIController = m_uiCtrlArray[0] as DevelopmentBgUIController;
            }
        }

        protected override void UpdateView()
        {
            // Each part is redrawn only when its mask was flagged by InitParams. The two icon
            // updates take m_dynamicResCacheDict to look up the resources listed by
            // CollectAllDynamicResForLoad.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateBgState))
            {
                m_developmentBgUIController.UpdateAnimationState(m_stateType);
            }
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdatePreviewIcon))
            {
                m_developmentBgUIController.UpdatePreivewIcon(m_previewIconPath, m_dynamicResCacheDict);
            }
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateResultItem))
            {
                m_developmentBgUIController.UpdateResultInfo(m_resultItemInfo, m_dynamicResCacheDict);
            }
        }



        private void OnManipulateTappedHandler(object sender, EventArgs e)
        {
            // Taps are ignored while UI input is disabled, and in every state other than Process
            // or Ready.
            if (!IsUIInputEnable)
            {
                return;
            }
            if (m_stateType != BackGroundStateType.Process && m_stateType != BackGroundStateType.Ready)
            {
                return;
            }
            Debug.Log("DevelopmentBgUITask.OnManipulateTappedHandler");
            // A ray is cast from the controller's camera through the tap position, up to 1000
            // units. The preview request is raised only when the hit collider's object carries
            // DevelopmentUI3DSceneObjectDesc.
            var ray = m_developmentBgUIController.m_camera.ScreenPointToRay(m_developmentBgUIController.m_tapGesture.ScreenPosition);
            UnityEngine.RaycastHit hit;
            if (UnityEngine.Physics.Raycast(ray, out hit, 1000f))
            {
                var ctrl = hit.collider.gameObject.GetComponent<DevelopmentUI3DSceneObjectDesc>();
                if (ctrl != null)
                {
                    if(EventOnRequestOpenPreviewHintPanel != null)
                    {
                        EventOnRequestOpenPreviewHintPanel();
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the controller's animation finishes. It forwards the result request only while
        /// input is enabled and the state is Transforamtion.
        /// </summary>
        private void OnRequestOpenResultHintPanel()
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            if (m_stateType != BackGroundStateType.Transforamtion)
            {
                return;
            }
            Debug.Log("DevelopmentBgUITask.OnRequestOpenResultHintPanel");
            if(EventOnRequestOpenResultHintPanel != null)
            {
                EventOnRequestOpenResultHintPanel();
            }
        }

        private void ClearData()
        {
            m_stateType = BackGroundStateType.Invalid;
            m_previewIconPath = null;
            m_resultItemInfo = null;
        }

        private void InitParams(UIIntentCustom intent)
        {
            // Without a custom intent, the current intent is used instead.
            if (intent == null)
            {
                intent = CurrentIntent as UIIntentCustom;
            }
            object paramValue;
            if (intent.TryGetParam(ParamKeyBackGroundStateType, out paramValue))
            {
                // The boxed value is cast straight to the enum, so the parameter must hold a
                // BackGroundStateType.
                var type = (BackGroundStateType)paramValue;
                if (type != m_stateType)
                {
                    m_stateType = type;
                    EnablePipelineStateMask(PipeLineStateMaskType.UpdateBgState);
                }
            }
            var icon = intent.GetClassParam<string>(ParamKeyPreviewIcon);
            // An empty or null icon never overwrites a stored path, and the same path passed again
            // flags nothing.
            if (!string.IsNullOrEmpty(icon) && icon != m_previewIconPath)
            {
                m_previewIconPath = icon;
                EnablePipelineStateMask(PipeLineStateMaskType.UpdatePreviewIcon);
            }
            var item = intent.GetClassParam<FakeLBStoreItem>(ParamKeyResultItem);
            if (item != null && item != m_resultItemInfo)
            {
                m_resultItemInfo = item;
                EnablePipelineStateMask(PipeLineStateMaskType.UpdateResultItem);
            }
        }

        private void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        private bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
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
    }

}
