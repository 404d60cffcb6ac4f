/*
 * Shows a scrolling list of delegate-mission history entries, with two filter toggles and
 * show/hide animations for the panel and for the filter panel. After binding,
 * OnBindFiledsCompleted builds one hidden template item, gives it to the object pool, and wires
 * each pooled item to this controller's fill and click handlers.
 * UpdateMissionQuestSimpleInfoListPanel stores the data and refills the cells. The scroll view
 * then calls OnDelegateItemFill for each visible item, which reads the stored lists by the item's
 * index. Item and filter clicks are passed on through the public events, carrying an item index or
 * a signal type.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    [HotFix]
    public class DelegateQuestSimpleInfoListUIController : UIControllerBase
    {
        /// <summary>
        /// Passed unchanged to every item's UpdateItemInfo; it stays null until the first call to
        /// UpdateMissionQuestSimpleInfoListPanel.
        /// </summary>
        private Dictionary<string, UnityEngine.Object> m_resDict;

        /// <summary>
        /// Its count sets the scroll view's total. Cell i shows mission i together with entry i of
        /// m_showNpcCaptainList, so the captain list must be at least as long as this one.
        /// </summary>
        private List<DelegateMissionInfo> m_historyDelegateInfoList = new List<DelegateMissionInfo>();
        private List<NpcCaptainInfo> m_showNpcCaptainList = new List<NpcCaptainInfo>();


        [AutoBind(".")]
        public CommonUIStateController PanelShowOrHideCommonUIStateCtrl;

        [AutoBind("./SortList/SortPanel")]
        public CommonUIStateController FliterPanelShowOrHideCommonUIStateCtrl;

        /// <summary>
        /// Bound to the same T1 node as DelegateFightFilterButton; only SetFilterListState changes
        /// its Select/Unselect state.
        /// </summary>
        [AutoBind("./SortList/SortPanel/BGFrameImage/T1",AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController DelegateFightFilterButtonStateCtrl;

        [AutoBind("./SortList/SortPanel/BGFrameImage/T2", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController DelegateMineralFilterButtonStateCtrl;

        [AutoBind("./BackGroundButton")]
        public ButtonEx BgButton;

        [AutoBind("./CloseButton")]
        public ButtonEx CloseButton;

        [AutoBind("./SortList/SortListButton")]
        public ButtonEx FilterShowOrHideButton;

        [AutoBind("./SortList/SortPanel/BGFrameImage/T1")]
        public ButtonEx DelegateFightFilterButton;

        [AutoBind("./SortList/SortPanel/BGFrameImage/T2")]
        public ButtonEx DelegateMineralFilterButton;

        /// <summary>
        /// ScrollView and EasyPool are components on the same Scroll View node.
        /// </summary>
        [AutoBind("./Scroll View")]
        public LoopVerticalScrollRect ScrollView;

        [AutoBind("./Scroll View")]
        public MarchingBytes.EasyObjectPool EasyPool;

        /// <summary>
        /// One helper instance is handed to every pooled item through Init, so all items share it.
        /// </summary>
        public EllaLio.Utils.TinyCorutineHelper m_corutineHelepr = new EllaLio.Utils.TinyCorutineHelper();

        public event Action<EllaLio.ConfigData.SignalType> EventOnFilterItemClick;
        public event Action<int> EventOnDelegateQuestItemClick;
        public event Action<int> EventOnItemShareClick;
        public event Action<int> EventOnItemPlayerNameClick;

        // 对象池名字
        private const string DelegateItemPoolName = "DelegateItemPool";
        // 预制体名字
        private const string DelegateItemAssetName = "DelegateItem";

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            // The template is instantiated, given its controllers, and deactivated before it
            // becomes the pool's prefab, so CreatePools copies this prepared item.
            GameObject prefab = ScrollView.GetComponent<PrefabResourceContainer>()
                                                   .GetAsset<GameObject>(DelegateItemAssetName);
            GameObject item = GameObject.Instantiate(prefab);
            item.transform.SetParent(ScrollView.transform, false);
            PrefabControllerCreater.CreateAllControllers(item);
            item.SetActive(false);
            var pool = EasyPool.GetPoolInfoByName(DelegateItemPoolName);
            pool.prefab = item;
            EasyPool.CreatePools();
            var gameObjectPools = EasyPool.GetObjectPoolByName(DelegateItemPoolName);
            // Wires the items that CreatePools has just made. Items the pool creates later are
            // wired by OnPoolItemCreated, which is subscribed below, so the two wiring blocks must
            // stay the same.
            foreach (var go in gameObjectPools)
            {
                DelegateQuestItemUIController ctrl = go.gameObject.GetComponent<DelegateQuestItemUIController>();
                ctrl.ScrollItemCtrl.Init(ctrl.ScrollItemCtrl);
                ctrl.ScrollItemCtrl.EventOnUIItemNeedFill += this.OnDelegateItemFill;

                ctrl.Init(m_corutineHelepr);
                ctrl.EventOnItemClick += this.OnItemClick;
                ctrl.EventOnShareButtonClick += this.OnItemShareButtonClick;
                ctrl.EventOnPlayerNameButtonClick += this.OnItemPlayerNameButtonClick;
            }
            EasyPool.EventOnPoolObjectCreated += this.OnPoolItemCreated;

            // The filter buttons are hooked up by their field names.
            SetButtonClickListener("DelegateFightFilterButton", this.OnDelegateFightFilterItemClick);
            SetButtonClickListener("DelegateMineralFilterButton", this.OnDelegateMineralFilterItemClick);
        }

        /// <summary>
        /// Stores the caller's lists and dictionary by reference, not as copies. Setting totalCount
        /// and calling RefillCells makes the scroll view call OnDelegateItemFill again for its
        /// cells. A null mission list throws at Count.
        /// </summary>
        public void UpdateMissionQuestSimpleInfoListPanel(
            List<DelegateMissionInfo> historyDelegateQuestList,
            List<NpcCaptainInfo> captainInfoList,
            Dictionary<string, UnityEngine.Object> resDict)
        {
            m_historyDelegateInfoList = historyDelegateQuestList;
            m_showNpcCaptainList = captainInfoList;
            m_resDict = resDict;

            ScrollView.totalCount = m_historyDelegateInfoList.Count;
            ScrollView.RefillCells();
        }

        public bool IsScrollViewInEnd()
        {
            if (m_historyDelegateInfoList == null || m_historyDelegateInfoList.Count == 0)
            {
                return false;
            }

            // Any missing visible item, such as during a refill, counts as not at the end.
            GameObject firstGameObject = ScrollView.GetFirstGameObjectInViewRect();
            if (firstGameObject == null)
            {
                return false;
            }
            int firstItemIndex = firstGameObject.GetComponent<ScrollItemBaseUIController>().ItemIndex;
            // 列表一排返回
            if (firstItemIndex <= 0)
            {
                return false;
            }

            GameObject lastGameObject = ScrollView.GetLastGameObjectInViewRect();
            if (lastGameObject == null)
            {
                return false;
            }
            int lastItemIndex = lastGameObject.GetComponent<ScrollItemBaseUIController>().ItemIndex;
            // With 20 missions, first visible index 5 and last visible index 19, this returns
            // true. If the first visible index is 0, it already returned false above, even when
            // all 20 items fit in view.
            if (lastItemIndex >= m_historyDelegateInfoList.Count - 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each button is set on its own: Select if its signal type is in the list, Unselect if
        /// not. An empty list unselects both; a null list throws.
        /// </summary>
        public void SetFilterListState(List<EllaLio.ConfigData.SignalType> filterList)
        {
            if (filterList.Exists((e) => { return e == EllaLio.ConfigData.SignalType.SignalType_DelegateFight; }))
            {
                DelegateFightFilterButtonStateCtrl.SetToUIStateExtra("Select", true, true);
            }
            else
            {
                DelegateFightFilterButtonStateCtrl.SetToUIStateExtra("Unselect", true, true);
            }
            if(filterList.Exists((e)=> { return e == EllaLio.ConfigData.SignalType.SignalType_DelegateMineral; }))
            {
                DelegateMineralFilterButtonStateCtrl.SetToUIStateExtra("Select", true, true);
            }
            else
            {
                DelegateMineralFilterButtonStateCtrl.SetToUIStateExtra("Unselect", true, true);
            }
        }

        public CommonUIStateEffectProcess GetUIShowOrHideUIProcess(bool isShow, bool isImmediate)
        {
            // Plays the Show or Close state on the panel's root state controller. It is wrapped as
            // a single-effect parallel process that the caller must run.
            UIPlayingEffectInfo cameraPlayInfo = new UIPlayingEffectInfo(PanelShowOrHideCommonUIStateCtrl,
                isShow ? "Show" : "Close", isImmediate, true);

            return UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { cameraPlayInfo });
        }

        public EllaLio.ZendaNex.Runtime.UI.CommonUIStateEffectProcess GetShowOrHideFilterPanelProcess(bool isShow, bool isImmediate = false)
        {
            // Same pattern as GetUIShowOrHideUIProcess, but uses the PanelOpen and PanelClose
            // states of the filter panel; isImmediate defaults to false.
            UIPlayingEffectInfo cameraPlayInfo = new UIPlayingEffectInfo(FliterPanelShowOrHideCommonUIStateCtrl,
                 isShow ? "PanelOpen" : "PanelClose", isImmediate, true);

            return UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { cameraPlayInfo });

        }

        // 填VerticalScrollView里的item,这个一定要这样调用，在滚动的时候会重复调用
        protected void OnDelegateItemFill(UIControllerBase uCtrl)
        {
            DelegateQuestItemUIController delegateUI = uCtrl.gameObject.GetComponent<DelegateQuestItemUIController>();
            if (delegateUI != null)
            {
                int dataIndex = delegateUI.ScrollItemCtrl.ItemIndex;
                // Only the mission list is bounds-checked; the captain list is read with the same
                // index. Indices past the mission count leave the item as it was.
                if (dataIndex < m_historyDelegateInfoList.Count)
                {
                    delegateUI.UpdateItemInfo(m_historyDelegateInfoList[dataIndex], m_showNpcCaptainList[dataIndex], m_resDict);
                }
            }
        }

        // 对象池生产出对象后进行初始化
        protected void OnPoolItemCreated(string poolName, GameObject item)
        {
            // Creation events from any other pool are ignored.
            if (poolName == DelegateItemPoolName)
            {
                DelegateQuestItemUIController ctrl = item.gameObject.GetComponent<DelegateQuestItemUIController>();
                ctrl.ScrollItemCtrl.Init(ctrl.ScrollItemCtrl);
                ctrl.ScrollItemCtrl.EventOnUIItemNeedFill += this.OnDelegateItemFill;

                ctrl.Init(m_corutineHelepr);
                ctrl.EventOnItemClick += this.OnItemClick;
                ctrl.EventOnShareButtonClick += this.OnItemShareButtonClick;
                ctrl.EventOnPlayerNameButtonClick += this.OnItemPlayerNameButtonClick;
            }
        }

        /// <summary>
        /// Only reports the fixed signal type and does not change the button's state. A listener
        /// can update the buttons by calling SetFilterListState.
        /// </summary>
        private void OnDelegateFightFilterItemClick(UIControllerBase ctrl)
        {
            if(EventOnFilterItemClick != null)
            {
                EventOnFilterItemClick(ConfigData.SignalType.SignalType_DelegateFight);
            }
        }
        private void OnDelegateMineralFilterItemClick(UIControllerBase ctrl)
        {
            if(EventOnFilterItemClick != null)
            {
                EventOnFilterItemClick(ConfigData.SignalType.SignalType_DelegateMineral);
            }
        }

        private void OnItemPlayerNameButtonClick(int index)
        {
            // With no subscriber, the click is dropped.
            if(EventOnItemPlayerNameClick != null)
            {
                EventOnItemPlayerNameClick(index);
            }
        }

        private void OnItemClick(int index)
        {
            // Passes on the index the item reported; this controller does not check it against the
            // list.
            if (EventOnDelegateQuestItemClick != null)
            {
                EventOnDelegateQuestItemClick(index);
            }
        }

        private void OnItemShareButtonClick(int index)
        {
            // Same pass-through as OnItemClick, for the share button.
            if (EventOnItemShareClick != null)
            {
                EventOnItemShareClick(index);
            }
        }
    }
}
