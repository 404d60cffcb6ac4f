/*
 * Shows a scrolling list of hired captains from which the player picks one to assist either a tech
 * upgrade or a blueprint production. Each list item comes from an object pool and gets its
 * controllers built, initialized and hooked to click and fill callbacks. Items that exist when the
 * pools are built are wired in OnBindFiledsCompleted, and items the pool adds later are wired in
 * OnNewItemCreateInPool. UpdateAssistCaptainInfo stores the mode, id, captain list, effect values
 * and resources, then resets the scroll view to the list length. When an item asks to be filled,
 * OnCaptainInfoItemFill reads that stored state by the item's index. A click records the index and
 * raises EventOnCaptainInfoUIItemClick, and Clear detaches the callbacks again.
 */
using System;
using System.Collections.Generic;
using MarchingBytes;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using UnityEngine.Events;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TechUpgradeChooseCaptainUIController : UIControllerBase
    {
        /// <summary>
        ///     科技Id
        /// </summary>
        private int m_techId;

        /// <summary>
        ///     蓝图Id
        /// </summary>
        private int m_blueprintId;

        /// <summary>
        ///     当前模式
        /// </summary>
        private string m_currMode;

        /// <summary>
        ///     当前选中项Idx;
        /// </summary>
        private int m_selectedItemIndex = -1;

        /// <summary>
        ///     舰长列表
        /// </summary>
        private List<LBStaticHiredCaptain> m_captainList;

        /// <summary>
        ///     对象池名称
        /// </summary>
        private string m_captainListUIItemPoolName = "AssistCaptainListItem";

        /// <summary>
        ///     动态资源缓存
        /// </summary>
        private Dictionary<string, UnityEngine.Object> m_dynamicResCacheDict;

        /// <summary>
        ///     舰长辅助加成效果值
        /// </summary>
        private Dictionary<ulong, Turple<float, float, float>> m_captainAssistEffectValueDict;

        #region UIEvent

        /// <summary>
        /// Raised with the clicked item's list index. The null check means a click with no
        /// subscribers does nothing beyond storing the index.
        /// </summary>
        public event Action<int> EventOnCaptainInfoUIItemClick;

        #endregion

        protected override void OnBindFiledsCompleted()
        {
            // 初始化组件中的本地化字符串
            AutoInitLocalizedString = true;

            base.OnBindFiledsCompleted();
            UnityEngine.Object captainInfoItemAssetObj = GetAssetInContainer("AssistCaptainItemPrefab");
            PoolInfo hullListItemPool = CaptainListItemPool.GetPoolInfoByName(m_captainListUIItemPoolName);
            // The prefab is assigned before CreatePools, so the pooled objects are created from
            // the container asset.
            hullListItemPool.prefab = captainInfoItemAssetObj as GameObject;

            CaptainListItemPool.CreatePools();
            // Only objects already in the pool are wired here. Objects the pool creates later are
            // handled by the subscription on the last line of this method.
            Stack<PoolObject> objectPool = CaptainListItemPool.GetObjectPoolByName(m_captainListUIItemPoolName);
            foreach (PoolObject poolObject in objectPool)
            {
                PrefabControllerCreater.CreateAllControllers(poolObject.gameObject);

                AssistCaptainInfoItemUIController hullInfoItemUIController = poolObject.gameObject.GetComponent<AssistCaptainInfoItemUIController>();
                hullInfoItemUIController.Init();
                hullInfoItemUIController.RegisterItemClickEvent(OnCaptainInfoItemClick);
                hullInfoItemUIController.RegisterItemNeedFillEvent(OnCaptainInfoItemFill);
            }

            CaptainListItemPool.EventOnPoolObjectCreated += OnNewItemCreateInPool;
        }

        public override void Clear()
        {
            // Walks only the objects currently held in the named pool's stack. Objects without an
            // item controller are skipped.
            Stack<PoolObject> objectPool = CaptainListItemPool.GetObjectPoolByName(m_captainListUIItemPoolName);
            foreach (PoolObject poolObject in objectPool)
            {
                AssistCaptainInfoItemUIController hullInfoItemUIController = poolObject.gameObject.GetComponent<AssistCaptainInfoItemUIController>();
                if (hullInfoItemUIController == null)
                {
                    continue;
                }
                hullInfoItemUIController.UnregisterItemClickEvent(OnCaptainInfoItemClick);
                hullInfoItemUIController.UnregisterItemNeedFillEvent(OnCaptainInfoItemFill);
                hullInfoItemUIController.SetButtonClickListener("FeatItemButton", null);
            }
        }

        /// <summary>
        /// In "UpgradeTech" mode, id goes to m_techId. In "Produce" mode it goes to m_blueprintId,
        /// and the other id is zeroed; for example, "Produce" with 7 gives blueprint 7 and tech 0.
        /// Any other mode leaves both ids unchanged.
        /// </summary>
        public void UpdateAssistCaptainInfo(string mode, int id, List<LBStaticHiredCaptain> captainList, Dictionary<ulong, Turple<float, float, float>> captainAssistEffectValueDict,
            Dictionary<string, UnityEngine.Object> resDict, int startIdx = 0, int selIdx = -1)
        {
            m_currMode = mode;
            switch (m_currMode)
            {
                case "UpgradeTech":
                    m_techId = id;
                    m_blueprintId = 0;
                    break;
                case "Produce":
                    m_blueprintId = id;
                    m_techId = 0;
                    break;
            }

            m_captainAssistEffectValueDict = captainAssistEffectValueDict;
            m_captainList = captainList;
            m_dynamicResCacheDict = resDict;

            CaptainListScrollRect.ClearCells();
            // Making the cell count equal the list length keeps item indices in the range 0 to
            // Count-1, which OnCaptainInfoItemFill uses to index m_captainList.
            CaptainListScrollRect.totalCount = captainList.Count;
            m_selectedItemIndex = selIdx;
        }

        /// <summary>
        /// Updates only the items currently under the content object. Items filled later take their
        /// highlight from m_selectedItemIndex, which this method does not change.
        /// </summary>
        public void UpdateCaptainItemSelectState(int selIdx)
        {
            AssistCaptainInfoItemUIController[] items = CaptainListViewContent.GetComponentsInChildren<AssistCaptainInfoItemUIController>();
            foreach (AssistCaptainInfoItemUIController item in items)
            {
                item.SetIsSelected(item.GetItemIndex() == selIdx);
            }

        }

        private void OnCaptainInfoItemClick(UIControllerBase ctrl)
        {
            // The cast requires every registered controller to be an
            // AssistCaptainInfoItemUIController; any other type throws.
            AssistCaptainInfoItemUIController itemCtrl = (AssistCaptainInfoItemUIController)ctrl;
            m_selectedItemIndex = itemCtrl.GetItemIndex();

            if (EventOnCaptainInfoUIItemClick != null)
            {
                EventOnCaptainInfoUIItemClick(m_selectedItemIndex);
            }
        }

        private void OnCaptainInfoItemFill(UIControllerBase ctrl)
        {
            AssistCaptainInfoItemUIController itemCtrl = (AssistCaptainInfoItemUIController)ctrl;
            int itemIdx = itemCtrl.GetItemIndex();

            ctrl.gameObject.SetActive(true);
            // The item index is used directly as the list position, so it must be below the
            // captain count set in UpdateAssistCaptainInfo.
            LBStaticHiredCaptain currCaptain = m_captainList[itemIdx];

            // Stays 0 when the mode is neither "UpgradeTech" nor "Produce".
            int id = 0;
            switch (m_currMode)
            {
                case "UpgradeTech":
                    id = m_techId;
                    break;
                case "Produce":
                    id = m_blueprintId;
                    break;
            }

            // The effect dictionary must contain every listed captain's instance id; a missing key
            // throws from the indexer.
            itemCtrl.InitCaptainInfo(
                m_currMode,
                id,
                currCaptain,
                m_captainAssistEffectValueDict[currCaptain.GetInstanceId()],
                m_dynamicResCacheDict
            );
            itemCtrl.SetIsSelected(itemIdx == m_selectedItemIndex);
        }

        /// <summary>
        /// Performs the same wiring as OnBindFiledsCompleted, but for objects the pool creates
        /// after its initial build.
        /// </summary>
        private void OnNewItemCreateInPool(string poolName, GameObject go)
        {
            PrefabControllerCreater.CreateAllControllers(go);

            AssistCaptainInfoItemUIController hullInfoItemUIController = go.GetComponent<AssistCaptainInfoItemUIController>();
            hullInfoItemUIController.Init();
            hullInfoItemUIController.RegisterItemClickEvent(OnCaptainInfoItemClick);
            hullInfoItemUIController.RegisterItemNeedFillEvent(OnCaptainInfoItemFill);
        }


        #region AutoBindFileds

        /// <summary>
        ///     CommonUIState
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_commonUIStateCtrl;

        /// <summary>
        ///     关闭按钮
        /// </summary>
        [AutoBind("./CaptainChoosePanel/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseButton;

        /// <summary>
        ///     确认按钮
        /// </summary>
        [AutoBind("./CaptainChoosePanel/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ConfirmButton;

        /// <summary>
        ///     背景按钮
        /// </summary>
        [AutoBind("./BGButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BGButton;

        /// <summary>
        ///     科技名字
        /// </summary>
        [AutoBind("./CaptainChoosePanel/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text UpgradeTechNameText;

        /// <summary>
        /// This and the next field are bound to the same scroll view path, so the scroll rect and
        /// the item pool sit on one object.
        /// </summary>
        [AutoBind("./CaptainChoosePanel/CaptainChooseScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect CaptainListScrollRect;

        [AutoBind("./CaptainChoosePanel/CaptainChooseScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool CaptainListItemPool;

        /// <summary>
        /// Parent of the visible items, searched by UpdateCaptainItemSelectState.
        /// </summary>
        [AutoBind("./CaptainChoosePanel/CaptainChooseScrollView/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CaptainListViewContent;

        #endregion
    }
}
