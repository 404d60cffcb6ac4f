/*
 * Builds a panel of two month-card item views and passes card data and clicks between them and the
 * code that owns this controller. Once field binding completes, two items are instantiated from a
 * prefab; slot 0 goes under the left dummy and slot 1 under the right. UpdateMonthCardItemList
 * hands each card to the item controller at the same index, up to two cards.
 * UpdateMonthCardDailyRewardButtonState reads the stored card list, so it needs
 * UpdateMonthCardItemList to have run first. Click events raised by the items are raised again,
 * unchanged, through this controller's own events.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using UnityEngine;
// ReSharper disable InconsistentNaming

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class MonthCardUIController : UIControllerBase
    {
        /// <summary>
        /// Filled once by CreateMonthCardItems, with index 0 under LeftDummyRoot and index 1 under
        /// RightDummyRoot.
        /// </summary>
        private List<MonthCardItemUIController> m_monthCardItemCtrlList = new List<MonthCardItemUIController>();
        /// <summary>
        /// Holds the same list instance the caller passed in, so later changes the caller makes to
        /// it are seen here.
        /// </summary>
        private List<LBRechargeMonthlyCard> m_monthCardItemList;
        /// <summary>
        /// Sets both the number of item slots created and the most cards shown.
        /// </summary>
        private const int MonthCardItemMaxCount = 2;

        private const string MonthCardItemAssetName = "MonthCardItemUIPrefab";

        [AutoBind("./RightDummy")] public RectTransform RightDummyRoot;
        [AutoBind("./LeftDummy")] public RectTransform LeftDummyRoot;

        [AutoBind("./")] public CommonUIStateController MonthCardStateCtrl;

        /// <summary>
        /// Wraps the root state controller's "Show" or "Close" state in a parallel UI process;
        /// immedite and allowToRefreshSameState pass through unchanged.
        /// </summary>
        public UIProcess GetMainPanelShowOrHideProcess(bool isShow, bool immedite = false,
            bool allowToRefreshSameState = false)
        {
            return UIProcessFactory
                .CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                    new UIPlayingEffectInfo(MonthCardStateCtrl, isShow ? "Show" : "Close", immedite,
                        allowToRefreshSameState));
        }

        public void UpdateMonthCardItemList(List<LBRechargeMonthlyCard> monthCardList,
            Dictionary<string, UnityEngine.Object> resDict)
        {
            m_monthCardItemList = monthCardList;
            // A count other than two is logged but still processed: extra cards are ignored, and
            // slots beyond a shorter list are not updated.
            if (m_monthCardItemList.Count != MonthCardItemMaxCount)
            {
                Debug.LogError("MonthCardUIController m_monthCardItemList.Count != MonthCardItemMaxCount");
            }

            // For example, 3 cards gives 2 and 1 card gives 1.
            var monthCardCount = m_monthCardItemList.Count > MonthCardItemMaxCount
                ? MonthCardItemMaxCount
                : m_monthCardItemList.Count;
            
            for (var i = 0; i < monthCardCount; i++)
            {
                m_monthCardItemCtrlList[i].UpdateMonthCardItem(i, m_monthCardItemList[i], resDict);
            }
        }

        public void UpdateMonthCardDailyRewardButtonState()
        {
            // Checking both lists keeps the index in range when either list is the shorter one.
            for (var i = 0; i < m_monthCardItemList.Count && i < m_monthCardItemCtrlList.Count; i++)
            {
                m_monthCardItemCtrlList[i].UpdateButtonGroupState();
            }
        }

        /// <summary>
        /// Card 0 uses its item's left dummy and every other index uses its right dummy; the index
        /// must be below the number of created items.
        /// </summary>
        public Vector3 GetItemSimpleInfoPanelLocation(int monthCardIndex)
        {
            var ctrl = m_monthCardItemCtrlList[monthCardIndex];
            if (monthCardIndex == 0)
            {
                return ctrl.LeftItemSimpleInfoDummy.position;
            }

            return ctrl.RightItemSimpleInfoDummy.position;
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // Items exist only from this point, so update calls made before binding completes
            // would find an empty item list.
            CreateMonthCardItems();
        }

        private void CreateMonthCardItems()
        {
            var prefab = this.GetAssetInContainer<GameObject>(MonthCardItemAssetName);

            for (var i = 0; i < MonthCardItemMaxCount; i++)
            {
                var instance = UnityEngine.Object.Instantiate(prefab);
                var root = GetCardItemRootByIndex(i);
                // Passing false keeps the prefab's local layout under the dummy instead of
                // preserving its world position.
                instance.transform.SetParent(root, false);
                // Controllers are created before GetComponent fetches the item controller whose
                // events are subscribed below.
                PrefabControllerCreater.CreateAllControllers(instance);
                var ctrl = instance.GetComponent<MonthCardItemUIController>();
                m_monthCardItemCtrlList.Add(ctrl);
                ctrl.EventOnMonthCardBuyButtonClick += OnMonthCardBuyButtonClick;
                ctrl.EventOnMonthCardDailyRewardItemClick += OnMonthCardDailyRewardItemClick;
                ctrl.EventOnMonthCardDailyRewardButtonClick += OnMonthCardDailyRewardButtonClick;
            }
        }

        private RectTransform GetCardItemRootByIndex(int index)
        {
            if (index == 0)
            {
                return LeftDummyRoot;
            }

            return RightDummyRoot;
        }

        /// <summary>
        /// Passes the card index on unchanged; with no subscribers the click is dropped.
        /// </summary>
        private void OnMonthCardBuyButtonClick(int cardIndex)
        {
            if (EventOnMonthCardBuyButtonClick != null)
            {
                EventOnMonthCardBuyButtonClick(cardIndex);
            }
        }

        private void OnMonthCardDailyRewardButtonClick(int cardIndex)
        {
            if (EventOnMonthCardDailyRewardButtonClick != null)
            {
                EventOnMonthCardDailyRewardButtonClick(cardIndex);
            }
        }

        private void OnMonthCardDailyRewardItemClick(int cardIndex, ILBStoreItemClient rewardItem)
        {
            if (EventOnMonthCardDailyRewardItemClick != null)
            {
                EventOnMonthCardDailyRewardItemClick(cardIndex, rewardItem);
            }
        }

        public event Action<int> EventOnMonthCardBuyButtonClick;
        public event Action<int> EventOnMonthCardDailyRewardButtonClick;
        public event Action<int, ILBStoreItemClient> EventOnMonthCardDailyRewardItemClick;
    }
}
