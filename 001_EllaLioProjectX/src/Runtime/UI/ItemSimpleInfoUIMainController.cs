/*
 * Builds an item info popup that hosts two child panels: a simple info panel and an optional
 * obtain-source panel, each created from a container asset under its own dummy anchor.
 * OnBindFiledsCompleted must run first, because every later method dereferences the two child
 * controllers it assigns. Show records whether the source panel is wanted, and Hide reads that
 * flag, so a Hide always mirrors the most recent Show. Both return one parallel UIProcess that
 * holds a child process per visible panel. Background clicks and tech-button clicks from the
 * children are re-raised as this class's own events.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI {
    public class ItemSimpleInfoUIMainController : UIControllerBase {
        /// <summary>
        /// Bound to the same node as BgButton: one receives the click events, the other is toggled
        /// by EnableBg.
        /// </summary>
        [AutoBind("./BackGroundButton", AutoBindAttribute.InitState.NotInit, false)]
        public PassAllEventUIController PassEventCtrl;

        [AutoBind("./BackGroundButton", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject BgButton;

        [AutoBind("./ItemInfoPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemInfoPanel;

        [AutoBind("./ItemInfoPanel/ItemSimpleInfoPanelDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemSimpleInfoPanelDummy;

        [AutoBind("./ItemInfoPanel/ItemObtainSourcePanelDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemObtainSourcePanelDummy;

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CanvasGroup CanvasAlphaCtrl;

        /// <summary>
        /// Assigned in OnBindFiledsCompleted from the instantiated prefab, not by AutoBind.
        /// </summary>
        public ItemSimpleInfoUIController ItemSimpleInfoUICtrl;
        public ItemObtainSourceUIController ItemObtainSourceUICtrl;

        /// <summary>
        /// Subscribers get a callback that passes the original pointer event on, so they decide
        /// whether and when the click goes through.
        /// </summary>
        public event Action<Action> EventOnBackGroundClick;
        public event Action<int> EventOnGotoTechButtonClick;

        /// <summary>
        /// Set by Show and read by Hide, so Hide only animates the source panel if the last Show
        /// included it.
        /// </summary>
        protected bool m_isShowItemObtainSourcePanel = false;
        protected Action m_onShowEnd;
        protected Action m_onHideEnd;
        protected UITaskBase m_blockUITask;

        protected bool m_isItemSimpleInfoPanelShowEnd = false;
        protected bool m_isItemSimpleInfoPanelHideEnd = false;
        protected bool m_isItemObtainSourcePanelShowEnd = false;
        protected bool m_isItemObtainSourcePanelHideEnd = false;
        const float InfoPanelWidthSize = 51f;
        const float SourcePanelWidthSize = 51f;
        const float InfoPanelHeightSize = 82f;

        protected override void OnBindFiledsCompleted() {
            base.OnBindFiledsCompleted();
            
            GameObject itemSimpleInfoUIAsset = this.GetAssetInContainer<GameObject>("ItemSimpleInfoUIPrefab");
            GameObject simpleInfoGo = GameObject.Instantiate(itemSimpleInfoUIAsset);
            // Passing false keeps the prefab's local layout values instead of preserving its world
            // position under the new parent.
            simpleInfoGo.transform.SetParent(ItemSimpleInfoPanelDummy.transform, false);
            // The controllers are created before GetComponent below, which needs the component
            // already attached.
            PrefabControllerCreater.CreateAllControllers(simpleInfoGo);
            ItemSimpleInfoUICtrl = simpleInfoGo.GetComponent<ItemSimpleInfoUIController>();
            ItemSimpleInfoUICtrl.EventOnGotoTechButtonClick += OnGotoTechButtonClick;

            GameObject itemObtainSourceUIAsset = this.GetAssetInContainer<GameObject>("ItemObtainSourceUIPrefab");
            GameObject sourceGo = GameObject.Instantiate(itemObtainSourceUIAsset);
            sourceGo.transform.SetParent(ItemObtainSourcePanelDummy.transform, false);
            PrefabControllerCreater.CreateAllControllers(sourceGo);
            ItemObtainSourceUICtrl = sourceGo.GetComponent<ItemObtainSourceUIController>();

            PassEventCtrl.EventOnPointClick += OnBackGroundClick;
        }

        /// <summary>
        /// The source panel dummy's sibling order under ItemInfoPanel is set from a position in 0
        /// to 1 camera units. At 0.7 it becomes the first child and the method returns true; at 0.5
        /// or below it becomes the last child and returns false. The return value tells the caller
        /// which side was chosen.
        /// </summary>
        public bool SetObtainSourceDirect(float positionXOnCamera)
        {
            if (positionXOnCamera > 0.5f)
            {
                ItemObtainSourcePanelDummy.transform.SetAsFirstSibling();
                return true;
            }
            else
            {
                ItemObtainSourcePanelDummy.transform.SetAsLastSibling();
                return false;
            }
        }

        /// <summary>
        /// Moves the panel to the world point, then zeroes the local z so the panel sits flat on
        /// its parent's plane. For example, a local result of (120, 40, -5) becomes (120, 40, 0).
        /// </summary>
        public void SetPosition(Vector3 worldPos)
        {
            this.ItemInfoPanel.transform.position = worldPos;

            Vector3 anchoredPosition3D = this.ItemInfoPanel.transform.localPosition;
            this.ItemInfoPanel.transform.localPosition = new Vector3(anchoredPosition3D.x, anchoredPosition3D.y, 0.0f);
        }


        public void EnableBg(bool enable)
        {
            UnityUtil.SetGameObjectActive(BgButton, enable);
        }

        /// <summary>
        /// Returns the world-space width of the simple info panel's RectTransform, whether or not
        /// the panel is active.
        /// </summary>
        public float GetMainPanelWidth()
        {
            Vector2 commonInfoSize = CommonUIUtil.GetRectTransformWorldSize(ItemSimpleInfoUICtrl.transform as RectTransform);
            return commonInfoSize.x;
        }

        public float GetObtainSourcePanelWidth()
        {
            var commonInfoSize = CommonUIUtil.GetRectTransformWorldSize(ItemObtainSourceUICtrl.transform as RectTransform);
            return commonInfoSize.x;
        }

        /// <summary>
        /// Width is summed over the panels that are active in the hierarchy and height is the tallest
        /// of them, so with both showing, a 51 by 82 panel and a 51 by 82 panel give 102 by 82. With
        /// neither active the result is zero.
        /// </summary>
        public Vector2 GetPanelSize()
        {
            float width = 0;
            float height = 0;

            if (ItemSimpleInfoUICtrl.gameObject.activeInHierarchy)
            {
                var commonInfoSize = CommonUIUtil.GetRectTransformWorldSize(ItemSimpleInfoUICtrl.transform as RectTransform);
                width += commonInfoSize.x;
                height = Mathf.Max(height, commonInfoSize.y);
            }

            if(ItemObtainSourceUICtrl.gameObject.activeInHierarchy)
            {
                var commonInfoSize = CommonUIUtil.GetRectTransformWorldSize(ItemObtainSourceUICtrl.transform as RectTransform);
                width += commonInfoSize.x;
                height = Mathf.Max(height, commonInfoSize.y);
            }

            return new Vector2(width, height);
        }

        public UIProcess Show(bool isShowItemObtainSourcePanel, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
            CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(EllaLio.ZendaNex.Runtime.UI.UIProcess.ProcessExecMode.Parallel);
            m_isShowItemObtainSourcePanel = isShowItemObtainSourcePanel;

            // The root is activated before the child processes are built, so they start from an
            // active hierarchy.
            gameObject.SetActive(true);
            process.AddChild(ItemSimpleInfoUICtrl.CreateSimpleInfoWindowProcess(true, isImmediateComplete, allowToRefreshSameState, EllaLio.ZendaNex.Runtime.UI.UIProcess.ProcessExecMode.Parallel));
            if (m_isShowItemObtainSourcePanel)
            {
                // Toggling the dummy also controls whether GetPanelSize counts the source panel,
                // since that check uses activeInHierarchy.
                ItemObtainSourcePanelDummy.SetActive(true);
                process.AddChild(ItemObtainSourceUICtrl.CreateObtainSourceWindowProcess(true, isImmediateComplete, allowToRefreshSameState, EllaLio.ZendaNex.Runtime.UI.UIProcess.ProcessExecMode.Parallel));
            }
            else
            {
                ItemObtainSourcePanelDummy.SetActive(false);
            }
            return process;
        }

        /// <summary>
        /// Neither the root nor the source dummy is deactivated here; only the children's hide
        /// processes are added.
        /// </summary>
        public UIProcess Hide(bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
            CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(EllaLio.ZendaNex.Runtime.UI.UIProcess.ProcessExecMode.Parallel);
            process.AddChild(ItemSimpleInfoUICtrl.CreateSimpleInfoWindowProcess(false, isImmediateComplete, allowToRefreshSameState, EllaLio.ZendaNex.Runtime.UI.UIProcess.ProcessExecMode.Parallel));
            if (m_isShowItemObtainSourcePanel)
            {
                process.AddChild(ItemObtainSourceUICtrl.CreateObtainSourceWindowProcess(false, isImmediateComplete, allowToRefreshSameState, EllaLio.ZendaNex.Runtime.UI.UIProcess.ProcessExecMode.Parallel));
            }
            return process;
        }

        /// <summary>
        /// If no one subscribes, the click is consumed and passAction is never called. With several
        /// subscribers, each receives the same forwarding callback.
        /// </summary>
        protected void OnBackGroundClick(PointerEventData eventData, Action<PointerEventData> passAction)
        {
            if (this.EventOnBackGroundClick != null)
            {
                this.EventOnBackGroundClick(
                    () => {
                        // The null check lets the callback be invoked safely even when the pass
                        // controller supplies no pass action.
                        if (passAction != null)
                        {
                            passAction(eventData);
                        }
                    }
                );
            }
        }

        /// <summary>
        /// Re-raises the child panel's tech id unchanged to this controller's subscribers; it does
        /// nothing if there are none.
        /// </summary>
        private void OnGotoTechButtonClick(int techId)
        {
            if (this.EventOnGotoTechButtonClick != null)
            {
                this.EventOnGotoTechButtonClick(techId);
            }
        }

    } // class ItemSimpleInfoUIMainController
} // namespace EllaLio.ProjectX.Runtime.UI
