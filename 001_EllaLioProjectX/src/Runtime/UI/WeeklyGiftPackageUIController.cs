/*
 * Shows weekly gift packages in a horizontal looping scroll list. Once its fields are bound it
 * sets up an object pool whose new cells are wired back to this controller. The update methods
 * store the package list and resource dictionary that the fill callback reads by cell index. Buy
 * clicks and reward-item clicks from the cells are raised again as this controller's own events. A
 * reward click also carries which side its detail should appear on and a shifted x coordinate.
 */
using MarchingBytes;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.Prefab;
using Object = UnityEngine.Object;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class WeeklyGiftPackageUIController : UIControllerBase
    {
        public event Action<int> EventOnWeeklyGiftPackageBuyButtonClick;
        /// <summary>
        /// Carries the reward, whether the detail goes on the left, and the click x shifted 50
        /// units toward that side.
        /// </summary>
        public event Action<QuestRewardInfo, bool, float> EventOnWeeklyGiftPacakgeRewardItemClick;
        public event Action<int> EventOnNextWeekRefresh;

        private GameObject m_giftPackageTemplateGo;
        /// <summary>
        /// Holds the caller's list reference, which the fill callback indexes by each cell's index.
        /// </summary>
        private List<LBRechargeGiftPackage> m_giftPackageList;
		private Dictionary<string, Object> m_resDict;

        [AutoBind("./TemplateItemRoot", AutoBindAttribute.InitState.NotInit)]
        public RectTransform TemplateItemRoot;

        [AutoBind("./Scroll View", AutoBindAttribute.InitState.NotInit)]
        public EasyObjectPool EasyObjectPool;

        [AutoBind("./Scroll View", AutoBindAttribute.InitState.NotInit)]
        public LoopHorizontalScrollRect WeeklyGiftPackageItemScrollRect;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController MainUIStateCtrl;

        [AutoBind("./LeftSimpleDummy", AutoBindAttribute.InitState.NotInit)]
        public RectTransform m_leftSimpleInfoDummy;

        [AutoBind("./RightSimpleDummy", AutoBindAttribute.InitState.NotInit)]
        public RectTransform m_rightSimpleInfoDummy;

        /// <summary>
        /// Scrolls back to the first package and refills every visible cell.
        /// </summary>
        public void UpdateWeelyGiftPackageList(List<LBRechargeGiftPackage> giftPackageList, Dictionary<string, Object> resDict)
        {
            // These fields are stored before the refill so that any cell fill it triggers reads
            // the new list.
            m_giftPackageList = giftPackageList;
			m_resDict = resDict;
            WeeklyGiftPackageItemScrollRect.totalCount = giftPackageList.Count;
            WeeklyGiftPackageItemScrollRect.RefillCells(0);
        }

        public void UpdateWeelyGiftPackageListWithKeepLocation(List<LBRechargeGiftPackage> giftPackageList, Dictionary<string, Object> resDict)
        {
            m_giftPackageList = giftPackageList;
			m_resDict = resDict;
            // The scroll position is kept only while the current first visible index still exists.
            // For example, with a start index of 5 and a new list of 3 packages, it falls back to
            // a full refill from index 0.
            int startIndex = WeeklyGiftPackageItemScrollRect.StartItemIndex;
            if (startIndex < giftPackageList.Count)
            {
                WeeklyGiftPackageItemScrollRect.totalCount = giftPackageList.Count;
                WeeklyGiftPackageItemScrollRect.RefillCellsWithKeepingContentAnchoredPosition(startIndex);
            }
            else
            {
                UpdateWeelyGiftPackageList(giftPackageList, resDict);
            }
        }

        /// <summary>
        /// Plays the "Show" or "Close" state on the root state controller as a parallel UI process.
        /// </summary>
        public UIProcess GetMainPanelShowOrHideProcess(bool isShow, bool immedite = false, bool allowToRefreshSameState = false)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess
            (
                UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo
                (
                    MainUIStateCtrl,
                    isShow? "Show" : "Close",
                    immedite,
                    allowToRefreshSameState
                )
            );
        }

        public int GetGiftListStartIndex()
        {
            return WeeklyGiftPackageItemScrollRect.StartItemIndex;
        }

        public Vector3 GetItemSimpleDummyLocation(bool onLeft)
        {
            return onLeft? m_leftSimpleInfoDummy.position : m_rightSimpleInfoDummy.position;
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            InitGiftPackagePool();
        }

		/// <summary>
		/// The creation handler is attached before CreatePools so that cells created during pool
		/// creation also get their controllers and event hookups.
		/// </summary>
		private void InitGiftPackagePool()
        {
            EasyObjectPool.EventOnPoolObjectCreated += OnGiftPackageItemCreated;
            var poolInfo = EasyObjectPool.GetPoolInfoByName("WeeklyGiftPackageItem");
            poolInfo.prefab = GetAssetInContainer<GameObject>("WeeklyGiftPackageItem");
            EasyObjectPool.CreatePools();
        }

        private void OnGiftPackageItemCreated(string poolName, GameObject item)
        {
            // The controllers are created before GetComponent so that the item controller exists
            // and is bound when it is fetched.
            PrefabControllerCreater.CreateAllControllers(item);
            var itemCtrl = item.GetComponent<WeeklyGiftPackageItemUIController>();
            itemCtrl.Init();
            itemCtrl.RegisterItemNeedFillEvent(OnGiftPackageItemFill);
            itemCtrl.RegistBuyButtonClickEvent(OnGiftPackageItemBuyButtonClick);
            itemCtrl.EventOnRewardItemClick += OnGiftPackageItemRewardItemClick;
        }

        private void OnGiftPackageItemFill(UIControllerBase ctrl)
        {
            var itemCtrl = ctrl as WeeklyGiftPackageItemUIController;
            int index = itemCtrl.GetItemIndex();
            // Guards against a cell whose index is past the end of the current list. Such a cell
            // is logged and left unfilled.
            if (index >= m_giftPackageList.Count)
            {
                Debug.LogError($"WeeklyGiftPackageUIController itemCtrl.GetItemIndex() >= m_giftPackageList.Count" );
                return;
            }
            itemCtrl.UpdatePackageItem(m_giftPackageList[index], m_resDict);
        }

        private void OnGiftPackageItemBuyButtonClick(int itemIndex)
        {
            if (EventOnWeeklyGiftPackageBuyButtonClick != null)
            {
                EventOnWeeklyGiftPackageBuyButtonClick(itemIndex);
            }
        }

        private void OnGiftPackageItemRewardItemClick(QuestRewardInfo rewardInfo, int index, float x)
        {
            int startIndex = WeeklyGiftPackageItemScrollRect.StartItemIndex;
            int endIndex = WeeklyGiftPackageItemScrollRect.EndItemIndex;
            // The detail goes on the left when the clicked cell is at least as far from the first
            // visible cell as from the last one. For example, with start 2 and end 6, index 5
            // gives 3 >= 1, so it goes left at x - 50. Index 2 gives 0 >= 4, so it goes right at x
            // + 50. Index 4 ties at 2 >= 2 and goes left.
            bool onLeft = index - startIndex >= endIndex - index;
            var newX = onLeft? x - 50 : x + 50;
            if (EventOnWeeklyGiftPacakgeRewardItemClick != null)
            {
                EventOnWeeklyGiftPacakgeRewardItemClick(rewardInfo, onLeft, newX);
            }
        }
    }
}
