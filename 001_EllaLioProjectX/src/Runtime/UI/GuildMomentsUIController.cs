/*
 * Shows the guild moments list as a virtual vertical scroll backed by an object pool. At bind time
 * one row template is instantiated from the container asset, installed as the pool's prefab, and
 * the pools are created. Each pooled row is wired once: its load-more button raises
 * EventOnLoadMore, and its link clicks raise EventOnLinkTextClick with the row index.
 * UpdateGuildMoments stores the list and refills the scroll. Rows are then filled on demand from
 * that stored list, and the last row shows a load-more or end state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MarchingBytes;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildMomentsUIController : UIControllerBase
    {
        #region UI Property

        [AutoBind("./Scroll View/ItemRoot")]
        public GameObject m_itemRootGo;

        [AutoBind("./")]
        public CommonUIStateController m_guildMomentsStateUICtrl;
        
        [AutoBind("./Scroll View")]
        public LoopVerticalScrollRect m_scrollRect;

        [AutoBind("./Scroll View")]
        public EasyObjectPool m_easyObjectPool;

        [AutoBind("./Empty")]
        public GameObject m_emptyGo;

        [AutoBind("./BGImages/CloseButton")]
        public ButtonEx m_closeButton;

        [AutoBind("./BGImages/BackButton")]
        public ButtonEx m_backButton;

        #endregion

        const string GuildMomentsListItemName = "GuildMomentsListItem";

        /// <summary>
        /// Set by UpdateGuildMoments. When true, the last row shows Empty instead of ToLoad.
        /// </summary>
        bool m_allInfosInList;
        /// <summary>
        /// Holds the caller's list reference, not a copy. Row fills read it by ItemIndex.
        /// </summary>
        List<GuildMomentsInfo> m_infoList;

        #region UI Events
        public event Action EventOnLoadMore;

        public event Action<int, string> EventOnLinkTextClick;
        #endregion

        /// <summary>
        /// An empty list clears all cells and shows the empty placeholder. Otherwise
        /// updateFromBegin true refills from the first item, and false refills while keeping the
        /// current StartItemIndex and content position.
        /// </summary>
        public void UpdateGuildMoments(List<GuildMomentsInfo> infoList, bool updateFromBegin, bool allInfosInList)
        {
            // Catch Data
            m_infoList = infoList;
            m_allInfosInList = allInfosInList;

            // Refresh UI
            if (m_infoList.Count == 0)
            {
                UnityUtil.SetGameObjectActive(m_emptyGo, true);
                m_scrollRect.ClearCells();
            }
            else
            {
                UnityUtil.SetGameObjectActive(m_emptyGo, false);
                // totalCount is set before refilling so the scroll creates exactly one cell per
                // stored moment.
                m_scrollRect.totalCount = infoList.Count;

                if (updateFromBegin == true)
                {
                    m_scrollRect.RefillCells();
                }
                else
                {
                    m_scrollRect.RefillCellsWithKeepingContentAnchoredPosition(m_scrollRect.StartItemIndex);
                }
            }
        }

        public UIProcess CreateGuildMomentsPanelProcess(string stateName, bool immediateComplete, bool allowToRefreshSameState)
        {
            var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(
                m_guildMomentsStateUICtrl,
                stateName,
                immediateComplete,
                allowToRefreshSameState));
            return process;
        }

        protected override void OnBindFiledsCompleted()
        {
            // Init Init
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            // Init UI
            UnityUtil.SetGameObjectActive(m_itemRootGo, false);

            // The template is placed under m_itemRootGo, which was just hidden, so the template
            // itself never appears in the list.
            var listItemPrefab = GetAssetInContainer<GameObject>(GuildMomentsListItemName);

            // Create Template GameObject
            var go = GameObject.Instantiate(listItemPrefab, m_itemRootGo.transform, false);

            PrefabControllerCreater.CreateAllControllers(go);

            var poolInfo = m_easyObjectPool.GetPoolInfoByName(GuildMomentsListItemName);
            poolInfo.prefab = go;

            // The created-handler is subscribed before CreatePools, so any row the pool creates
            // during that call is wired as well.
            m_easyObjectPool.EventOnPoolObjectCreated += OnPoolObjectCreated;
            m_easyObjectPool.CreatePools();
        }

        /// <summary>
        /// Handlers are attached once per pooled object rather than at fill time, so reusing a row
        /// does not stack listeners.
        /// </summary>
        void OnPoolObjectCreated(string poolName, GameObject item)
        {
            var itemUICtrl = item.GetComponent<GuildMomentsListItemUIController>();
            itemUICtrl.Init();

            itemUICtrl.m_loadMoreButton.onClick.AddListener(()=>
            {
                if (EventOnLoadMore != null)
                {
                    EventOnLoadMore();
                }
            });

            itemUICtrl.m_contentText.onLinkClick.AddListener((str) => 
            {
                if (EventOnLinkTextClick != null)
                {
                    // ItemIndex is read when the click happens, not when the listener is added, so
                    // a recycled row reports the index it currently shows.
                    EventOnLinkTextClick(itemUICtrl.ItemIndex, str);
                }
            });

            var scrollItemBaseUICtrl = item.GetComponent<ScrollItemBaseUIController>();
            scrollItemBaseUICtrl.Init(itemUICtrl);
            scrollItemBaseUICtrl.EventOnUIItemNeedFill += OnGuildMomentsListItemFill;
        }

        void OnGuildMomentsListItemFill(UIControllerBase controllerBase)
        {
            var itemUICtrl = controllerBase as GuildMomentsListItemUIController;
            UnityUtil.SetGameObjectActive(itemUICtrl.gameObject, true);

            var index = itemUICtrl.ItemIndex;
            // Only the last index gets ToLoad when more moments can be fetched, or Empty when all
            // are loaded. Every other row is Normal. For example, with 10 moments and
            // m_allInfosInList false, index 9 shows ToLoad.
            if (index == m_infoList.Count - 1)
            {
                if (m_allInfosInList == false)
                {
                    itemUICtrl.UpdateGuildMomentsState("ToLoad", true, false);
                }
                else
                {
                    itemUICtrl.UpdateGuildMomentsState("Empty", true, false);
                }
            }
            else
            {
                itemUICtrl.UpdateGuildMomentsState("Normal", true, false);
            }

            itemUICtrl.UpdateListItem(m_infoList[index]);
            // Rebuilds the content layout immediately so the row's new text size is applied in the
            // same frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(m_scrollRect.content);
        }
    }
}
