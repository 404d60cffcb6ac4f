/*
 * Manages a scrollable list of NPC entries whose toggles share one ToggleGroup, plus a hint
 * indicator showing whether more items lie above or below the view. SetNpcListInfo reuses pooled
 * items or instantiates new ones from the "NpcListItem" asset, fills them and turns one on. A
 * toggle turning on raises EventOnNpcItemToggleChanged with that item's NpcId and scrolls so the
 * item is fully in view. OnBindFiledsCompleted hides the panel and attaches the scroll listener
 * that drives the hint state. GetPanelShorOrHideUIProcess builds the UI-state process that shows
 * or hides the panel.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ProjectX.Common;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class NpcListDialogUIController : UIControllerBase
    {
        private const string AssetName_NpcListItem = "NpcListItem";
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.ToggleGroup toggleGroup;
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController UIStateCtrl;
        /// <summary>
        /// Pool of created items; index i matches the i-th item created, and nothing here removes
        /// entries, so the pool only grows.
        /// </summary>
        private List<NpcListItemUIController> m_npcItemList = new List<NpcListItemUIController>();
        [AutoBind("./SlideHintGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_hintStateCtrl;
        [AutoBind("./ScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.ScrollRect m_scrollView;
        [AutoBind("./ScrollView/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform NPCListContent;
        /// <summary>
        /// Last hint state applied, so the state controller is only called when the state actually
        /// changes.
        /// </summary>
        private string m_curStateName = string.Empty;
        /// <summary>
        /// Stays 0 until the first scroll event, which then sets it lazily from the first child's
        /// height.
        /// </summary>
        private float m_showThresholdValue;
        public event Action<int> EventOnNpcItemToggleChanged;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            base.gameObject.SetActive(false);
            GraphicSettingHelper.MarginAdjustHorizontal(base.transform as RectTransform);
            this.m_hintStateCtrl.SetToUIStateExtra("Close", true, true, null);
            this.m_scrollView.onValueChanged.AddListener(delegate (Vector2 size) {
                RectTransform content = this.m_scrollView.content;
                RectTransform child = content.GetChild(0) as RectTransform;
                if (child != null)
                {
                    bool isUpShow = false;
                    bool isDownShow = false;
                    // Computed once: a first child 120 units tall gives a threshold of 30.
                    if (Math.Abs(this.m_showThresholdValue) < 0.01f)
                    {
                        this.m_showThresholdValue = child.sizeDelta.y / 4f;
                    }
                    // Content y grows as the list scrolls down, so y above the threshold means
                    // items are hidden above the view.
                    if (content.localPosition.y > this.m_showThresholdValue)
                    {
                        isUpShow = true;
                    }
                    RectTransform scrollViewTransform = this.m_scrollView.transform as RectTransform;
                    // Checks whether content remains below the view. For example, content height
                    // 600, y 100, threshold 30 and view height 400 give 470 > 400, so DownShow
                    // applies.
                    if ((content.sizeDelta.y - content.localPosition.y) - this.m_showThresholdValue > scrollViewTransform.sizeDelta.y)
                    {
                        isDownShow = true;
                    }
                    string curStateName = string.Empty;
                    if (isUpShow && isDownShow)
                    {
                        curStateName = "AllShow";
                    }
                    else if (isUpShow)
                    {
                        curStateName = "UpShow";
                    }
                    else if (isDownShow)
                    {
                        curStateName = "DownShow";
                    }
                    else
                    {
                        curStateName = "Close";
                    }
                    // Skipping unchanged states avoids re-applying the same hint effect on every
                    // scroll callback.
                    if (curStateName != this.m_curStateName)
                    {
                        this.m_curStateName = curStateName;
                        this.m_hintStateCtrl.SetToUIStateExtra(curStateName, false, true, null);
                    }
                }
            });
        }

        /// <summary>
        /// Hides the whole pool, then shows and fills the first npcTalkerList.Count items.
        /// selectIndex must be below the pool size or the indexer throws; setting isOn only fires
        /// the toggle callback, and so the event and scroll, when the value actually changes.
        /// </summary>
        public void SetNpcListInfo(int selectIndex, List<LBNpcTalkerBase> npcTalkerList, Dictionary<string, UnityEngine.Object> resDict)
        {
            foreach (NpcListItemUIController controller in this.m_npcItemList)
            {
                controller.gameObject.SetActive(false);
            }
            for (int i = 0; i < npcTalkerList.Count; i++)
            {
                NpcListItemUIController npcListItem = this.GetNpcListItem(i);
                npcListItem.gameObject.SetActive(true);
                npcListItem.SetNpcInfo(npcTalkerList[i], resDict);
            }
            this.m_npcItemList[selectIndex].ChooseToggle.isOn = true;
        }

        public void SetMenuItemScrollToViewBottom(int index)
        {
            // Out-of-range indices are ignored, and nothing scrolls when the content already fits
            // inside the viewport.
            if (this.m_npcItemList.Count > index)
            {
                Rect rect = this.NPCListContent.rect;
                float height = rect.height;
                Rect viewportRect = this.m_scrollView.viewport.rect;
                if (height > viewportRect.height)
                {
                    RectTransform transform = this.m_npcItemList[index].transform as RectTransform;
                    this.ResetContentPos(transform);
                }
            }
        }

        public CommonUIStateEffectProcess GetPanelShorOrHideUIProcess(bool isShow, bool isImmediate = false)
        {
            // A single effect on UIStateCtrl, switching to "Show" or "Close"; the caller is
            // responsible for running the returned process.
            UIPlayingEffectInfo item = new UIPlayingEffectInfo(this.UIStateCtrl, isShow ? "Show" : "Close", isImmediate, true);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { item });
        }

        private NpcListItemUIController GetNpcListItem(int idx)
        {
            NpcListItemUIController item = null;
            // Pooled items are reused by index; only a missing index creates a new one, appended
            // so it lands at that index when callers ask in order.
            if (idx < this.m_npcItemList.Count)
            {
                return this.m_npcItemList[idx];
            }
            GameObject assetInContainer = base.GetAssetInContainer<GameObject>("NpcListItem");
            GameObject itemObj = UnityEngine.Object.Instantiate<GameObject>(assetInContainer);
            // Passing false to SetParent keeps the prefab's local layout instead of its world
            // position.
            itemObj.transform.SetParent(this.NPCListContent, false);
            // Controllers are created before the component is fetched and its ChooseToggle is
            // read.
            PrefabControllerCreater.CreateAllControllers(itemObj);
            item = itemObj.GetComponent<NpcListItemUIController>();
            // Joining the shared group makes turning one item on switch the others off.
            item.ChooseToggle.group = this.toggleGroup;
            this.m_npcItemList.Add(item);
            item.SetToggleValueChangedListener("ChooseToggle", new Action<UIControllerBase, bool>(this.OnListItemToggleChanged));
            return item;
        }

        private void OnListItemToggleChanged(UIControllerBase ctrl, bool isSelected)
        {
            // Off events are ignored because the group reports both the item turned off and the
            // item turned on.
            if (isSelected && (this.EventOnNpcItemToggleChanged != null))
            {
                NpcListItemUIController npcItemCtrl = ctrl.gameObject.GetComponent<NpcListItemUIController>();
                this.EventOnNpcItemToggleChanged.Invoke(npcItemCtrl.NpcId);
                this.ResetContentPos(ctrl.transform as RectTransform);
            }
        }

        /// <summary>
        /// Scrolls the minimum distance to bring selectItem fully into view, using the first
        /// child's height as every item's height. With item y −300 and height 100, the item spans
        /// 250 to 350. Content y 300 snaps to 250 so the item's top aligns with the view top. With
        /// a view height of 200 and content y 100, content moves to 150 so the item's bottom aligns
        /// with the view bottom.
        /// </summary>
        private void ResetContentPos(RectTransform selectItem)
        {
            RectTransform content = this.m_scrollView.content;
            RectTransform child = content.GetChild(0) as RectTransform;
            if (child != null)
            {
                float itemPosY = -selectItem.localPosition.y;
                float y = itemPosY - (child.sizeDelta.y / 2f);
                if (content.localPosition.y > y)
                {
                    content.localPosition = new Vector3(content.localPosition.x, y, content.localPosition.z);
                }
                else
                {
                    RectTransform scrollViewTransform = this.m_scrollView.transform as RectTransform;
                    float itemBottomOffset = -selectItem.localPosition.y + (child.sizeDelta.y / 2f);
                    float bottomAlignedY = itemBottomOffset - scrollViewTransform.sizeDelta.y;
                    if (content.localPosition.y < bottomAlignedY)
                    {
                        content.localPosition = new Vector3(content.localPosition.x, bottomAlignedY, content.localPosition.z);
                    }
                }
            }
        }
    }
}
