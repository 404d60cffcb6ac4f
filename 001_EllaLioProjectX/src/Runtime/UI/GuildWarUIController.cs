/*
 * Shows the guild battle report list in a recycling vertical scroll view whose items come from an
 * object pool. OnBindFiledsCompleted hooks pool creation and then builds the pools. Each pooled
 * item gets its controllers created, and its scroll item is subscribed to OnRankingListItemFill.
 * InitPanelInfo stores the data list and the resource cache, sets the scroll count and refills the
 * cells. Each refill triggers fill callbacks that pick a report by the item's ItemIndex and copy
 * the current click handler onto the item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine.UI;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildWarUIController : UIControllerBase
    {
        /// <summary>
        /// Shared with the fill callback, which indexes it by each scroll item's ItemIndex.
        /// </summary>
        private List<GuildBattleSimpleReportInfo> m_dataList;
        /// <summary>
        /// Passed unchanged to every item's SetItemInfo.
        /// </summary>
        private Dictionary<string, UnityEngine.Object> m_dynamicResCacheDict;
        private const string PoolName = "GuildWarItemPool";
        /// <summary>
        /// Copied onto an item each time it is filled, so a new value only reaches items filled
        /// afterwards.
        /// </summary>
        public Action<GuildBattleSimpleReportInfo> m_eventOnItemClick;

        [AutoBind("./")]
        public CommonUIStateController m_mainStateCtrl;
        [AutoBind("./Scroll View/Viewport/Content")]
        public Transform m_itemRoot;
        [AutoBind("./Scroll View")]
        public LoopVerticalScrollRect m_loopVerticalScrollRect;
        [AutoBind("./Scroll View")]
        public MarchingBytes.EasyObjectPool m_easyObjectPool;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;

            base.OnBindFiledsCompleted();
            // The handler is attached before CreatePools so that objects created by CreatePools
            // also pass through OnPoolObjectCreated.
            m_easyObjectPool.EventOnPoolObjectCreated += this.OnPoolObjectCreated;
            m_easyObjectPool.CreatePools();
        }

        /// <summary>
        /// 初始化ItemInfo列表
        /// </summary>
        /// <param name="dataList"></param>
        public void InitPanelInfo(List<GuildBattleSimpleReportInfo> dataList,
            Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            m_dataList = dataList;
            m_dynamicResCacheDict = dynamicResCacheDict;

            // For an empty list the "EmptyShow" extra state is set and the method returns, so
            // totalCount and the existing cells keep their previous values.
            if (dataList.Count == 0)
            {
                m_mainStateCtrl.SetToUIStateExtra("EmptyShow", false, true);
                return;
            }
            // 刷新列表
            m_loopVerticalScrollRect.totalCount = dataList.Count;
            // Rebuilding the visible cells raises EventOnUIItemNeedFill for each cell, which leads
            // into OnRankingListItemFill.
            m_loopVerticalScrollRect.RefillCells();
        }

        /// <summary>
        /// Builds a parallel state-effect process that plays "Show" or "Close" on the root state
        /// controller. The caller is responsible for playing it.
        /// </summary>
        public UIProcess GetGuildInfoPanelUIProcess
            (bool isShow, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
            UIPlayingEffectInfo uiPlayingEffectInfo = new UIPlayingEffectInfo(
                m_mainStateCtrl,
                isShow ? "Show" : "Close",
                isImmediateComplete,
                allowToRefreshSameState);

            return UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel, 
                uiPlayingEffectInfo
            );
        }

        /// <summary>
        /// 创建对象池的时候执行
        /// </summary>
        /// <param name="targetItem"></param>
        private void OnPoolObjectCreated(string poolName, GameObject targetItem)
        {
            // Controllers are created first so that GuildWarItemUIController and its
            // m_scrollItemCtrl are ready for the next lines.
            PrefabControllerCreater.CreateAllControllers(targetItem);
            GuildWarItemUIController item = targetItem.GetComponent<GuildWarItemUIController>();

            item.m_scrollItemCtrl.Init(item.m_scrollItemCtrl);
            item.m_scrollItemCtrl.EventOnUIItemNeedFill += OnRankingListItemFill;
        }

        /// <summary>
        /// 往Loop Item中塞滚动信息
        /// </summary>
        /// <param name="ctrl"></param>
        public void OnRankingListItemFill(UIControllerBase ctrl)
        {
            GuildWarItemUIController item = ctrl.GetComponent<GuildWarItemUIController>();
            item.EventOnItemClick = m_eventOnItemClick;

            // The index must be below the list count. For example, with 5 reports, indexes 0 to 4
            // are filled, while index 5 only logs an error and leaves the item's old content.
            var index = item.m_scrollItemCtrl.ItemIndex;
            if (m_dataList != null)
            {
                if (index < m_dataList.Count)
                {
                    item.SetItemInfo(
                        m_dataList[index],
                        m_dynamicResCacheDict,
                        false);
                }
                else
                {
                    Debug.LogError($"RankingListItemUIController m_rankingInfoList Item index out of range!!!");
                }
            }
            else
            {
                Debug.LogError($"RankingListItemUIController list is null!!");
            }


        }
    }
}
