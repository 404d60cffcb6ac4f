/*
 * Builds a guide layer that shows non-interactive copies of existing scene UI above everything
 * else, with one button that asks the owner to close it. OnBindFiledsCompleted runs first and
 * finds the state controller, the button, the clone root and the margin root, and it forces the
 * layer to stay on top. After that, CopyLayerByPathList can place clones under the clone root.
 * GetMainUIProcess builds the show or close effect, and a button click raises
 * EventOnCustomLayerButtonClick for the owning task.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.Scene;
    using EllaLio.ZendaNex.Runtime.UI;
    using IL;
    
    
    public sealed class CustomUserGuideUIController : EllaLio.ZendaNex.Runtime.UI.UIControllerBase
    {
        
        /// <summary>
        /// Each static DelegateBridge field below, when non-null, takes over the matching method:
        /// the method hands its arguments to the bridge and returns the bridge's result instead of
        /// running its own body.
        /// </summary>
        private static DelegateBridge __Hotfix_GetMainUIProcess;

        private static DelegateBridge __Hotfix_CopyLayerByPathList;

        private static DelegateBridge __Hotfix_CopyLayerByPath;

        private static DelegateBridge __Hotfix_OnBindFiledsCompleted;

        /// <summary>
        /// Name of the child that receives clones; OnBindFiledsCompleted falls back to the
        /// controller's own transform when no such child exists.
        /// </summary>
        private string CustomRootPath = "CustomRoot";

        /// <summary>
        /// Looked up without a fallback, so MarginAdjustRootTransform stays null when the child is
        /// absent; the task passes it on for horizontal margin adjustment.
        /// </summary>
        private string MarginAdjustRootPath = "FlowingSea";
        /// <summary>
        /// Raised with this controller as argument on each CustomLayerButton click; the task
        /// assigns it with plain assignment, replacing any earlier handler.
        /// </summary>
        public System.Action<EllaLio.ZendaNex.Runtime.UI.UIControllerBase> EventOnCustomLayerButtonClick;

        /// <summary>
        /// Created or fetched once; its StayOnTop flag and priority of 1 keep this layer above
        /// others in the layer layout.
        /// </summary>
        private EllaLio.ZendaNex.Runtime.Scene.LayerLayoutDesc layerLayoutDesc;

        public EllaLio.ZendaNex.Runtime.UI.CommonUIStateController CustomUserGuideUIStateController;

        public UnityEngine.UI.Button CustomLayerButton;

        public UnityEngine.Transform CustomRootTransform;

        public UnityEngine.Transform MarginAdjustRootTransform;

        /// <summary>
        /// Wraps a single effect entry in a parallel process that plays the state controller's
        /// "Show" state when isShow is true and "Close" otherwise, for example isShow false gives
        /// "Close"; the other two flags are passed through unchanged.
        /// </summary>
        public EllaLio.ZendaNex.Runtime.UI.UIProcess GetMainUIProcess(bool isShow, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
            DelegateBridge __Hotfix_GetMainUIProcess = CustomUserGuideUIController.__Hotfix_GetMainUIProcess;
            if (__Hotfix_GetMainUIProcess != null)
            {
                return __Hotfix_GetMainUIProcess.__Gen_Delegate_Imp4209(this, isShow, isImmediateComplete, allowToRefreshSameState);
            }
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { new UIPlayingEffectInfo(this.CustomUserGuideUIStateController, (!isShow) ? "Close" : "Show", isImmediateComplete, allowToRefreshSameState) });
        }

        /// <summary>
        /// A null list does nothing and null or empty entries are skipped; clones are made in list
        /// order, duplicate paths give duplicate clones, and nothing here removes clones from
        /// earlier calls.
        /// </summary>
        public void CopyLayerByPathList(List<string> customLayerCopyPathList)
        {
            DelegateBridge __Hotfix_CopyLayerByPathList = CustomUserGuideUIController.__Hotfix_CopyLayerByPathList;
            if (__Hotfix_CopyLayerByPathList != null)
            {
                __Hotfix_CopyLayerByPathList.__Gen_Delegate_Imp5(this, customLayerCopyPathList);
            }
            else
            {
                if (customLayerCopyPathList == null)
                {
                    return;
                }
                for (int i = 0; i < customLayerCopyPathList.Count; i++)
                {
                    string path = customLayerCopyPathList[i];
                    if (!string.IsNullOrEmpty(path))
                    {
                        this.CopyLayerByPath(path);
                    }
                }
            }
        }

        private void CopyLayerByPath(string path)
        {
            DelegateBridge __Hotfix_CopyLayerByPath = CustomUserGuideUIController.__Hotfix_CopyLayerByPath;
            if (__Hotfix_CopyLayerByPath != null)
            {
                __Hotfix_CopyLayerByPath.__Gen_Delegate_Imp5(this, path);
            }
            else
            {
                // The path is normalised by Util.ReformPathString before the scene lookup; when no
                // RectTransform is found there, the path is silently skipped.
                path = Util.ReformPathString(path);
                RectTransform rectTransform = SceneManager.Instance.GetRectTransformFromSceneByPath(path);
                if (rectTransform == null)
                {
                    return;
                }
                // Passing true for worldPositionStays keeps the clone at the source's world
                // position, rotation and scale, so it lies exactly over the original on screen.
                GameObject clonedObj = UnityEngine.Object.Instantiate(rectTransform.gameObject, this.CustomRootTransform, true);
                // The clone's graphics stop taking raycasts so they do not catch pointer input
                // meant for what lies beneath; GetComponentsInChildren is called without
                // includeInactive, so components on inactive objects keep their settings.
                Graphic[] componentsInChildren = clonedObj.GetComponentsInChildren<Graphic>();
                if (componentsInChildren == null)
                {
                    return;
                }
                Graphic[] array = componentsInChildren;
                foreach (Graphic graphic in array)
                {
                    if (null != graphic)
                    {
                        graphic.raycastTarget = false;
                    }
                }
                // Cloned scroll lists are disabled so the copy stays a static picture instead of
                // scrolling or rebuilding its items.
                LoopScrollRect[] componentsInChildren2 = clonedObj.GetComponentsInChildren<LoopScrollRect>();
                if (componentsInChildren2 == null)
                {
                    return;
                }
                LoopScrollRect[] array2 = componentsInChildren2;
                foreach (LoopScrollRect loopScrollRect in array2)
                {
                    if (null != loopScrollRect)
                    {
                        loopScrollRect.enabled = false;
                    }
                }
                // Buttons on the clone are disabled so a click on the copy never runs the
                // original's button logic.
                Button[] componentsInChildren3 = clonedObj.GetComponentsInChildren<Button>();
                if (componentsInChildren3 == null)
                {
                    return;
                }
                Button[] array3 = componentsInChildren3;
                foreach (Button button in array3)
                {
                    if (null != button)
                    {
                        button.enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Both lookups include inactive children and take the first match; the prefab must hold a
        /// ButtonEx, because the listener is added without a null check.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            DelegateBridge __Hotfix_OnBindFiledsCompleted = CustomUserGuideUIController.__Hotfix_OnBindFiledsCompleted;
            if (__Hotfix_OnBindFiledsCompleted != null)
            {
                __Hotfix_OnBindFiledsCompleted.__Gen_Delegate_Imp1(this);
            }
            else
            {
                base.OnBindFiledsCompleted();
                this.CustomUserGuideUIStateController = base.GetComponentInChildren<CommonUIStateController>(true);
                this.CustomLayerButton = base.GetComponentInChildren<ButtonEx>(true);
                // The null check covers the time before the task assigns its handler.
                this.CustomLayerButton.onClick.AddListener(delegate()
                {
                    if (this.EventOnCustomLayerButtonClick != null)
                    {
                        this.EventOnCustomLayerButtonClick(this);
                    }
                });
                this.CustomRootTransform = base.transform.Find(this.CustomRootPath);
                if (null == this.CustomRootTransform)
                {
                    this.CustomRootTransform = base.transform;
                }
                this.MarginAdjustRootTransform = base.transform.Find(this.MarginAdjustRootPath);
                // The null check means the layout descriptor is fetched or added, and its flags
                // set, only the first time binding completes.
                if (null == this.layerLayoutDesc)
                {
                    this.layerLayoutDesc = base.GetComponent<EllaLio.ZendaNex.Runtime.Scene.LayerLayoutDesc>();
                    if (null == this.layerLayoutDesc)
                    {
                        this.layerLayoutDesc = base.gameObject.AddComponent<EllaLio.ZendaNex.Runtime.Scene.LayerLayoutDesc>();
                    }
                    this.layerLayoutDesc.StayOnTop = true;
                    this.layerLayoutDesc.Priority = 1;
                }
            }
        }
    }
}
