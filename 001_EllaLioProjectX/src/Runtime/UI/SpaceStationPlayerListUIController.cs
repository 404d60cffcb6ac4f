/*
 * Drives a pooled, scrolling player list with a sort panel and a refresh button, and reports user
 * actions through three events instead of acting on them. When binding completes, it builds the
 * row template, hands it to the object pool as its prefab, and subscribes to each pooled row's
 * click and fill events. UpdatePlayerInfo stores the player list and resources, then refills the
 * scroll view; rows find their player through their ItemIndex into that stored list. Row clicks
 * highlight one row and raise an event, sort buttons toggle the panel and report a new sort type,
 * and refresh only raises its event.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using MarchingBytes;
using SLua;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    [Hotfix]
    public class SpaceStationPlayerListUIController : UIControllerBase
    {
        [AutoBind("./PlayerListItemScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect m_ScrollRect;
        [AutoBind("./PlayerListItemScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool m_ObjPool;
        [AutoBind("./SortButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx SortButton;
        [AutoBind("./RefreshButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx RefreshButton;
        [AutoBind("./SortTypePanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SortTypeChangePanel;
        [AutoBind("./SortTypePanel/NameUpButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx NameUpButton;
        [AutoBind("./SortTypePanel/NameDownButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx NameDownButton;
        [AutoBind("./SortTypePanel/LevelUpButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx LevelUpButton;
        [AutoBind("./SortTypePanel/LevelDownButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx LevelDownButton;

        /// <summary>
        /// Starts at the enum's zero value, so choosing the sort type with that value before any
        /// other raises no event.
        /// </summary>
        private SpaceStationUITask.PlayerListSortType m_currentSortType;

        public const string m_uiStateOpen = "PanelOpen";
        public const string m_uiStateClose = "PanelClose";

        private Dictionary<string, UnityEngine.Object> m_cachedResDict;

        /// <summary>
        /// Replaced by reference in UpdatePlayerInfo. Both the fill handler and the click handler
        /// index it by a row's ItemIndex.
        /// </summary>
        private List<ProPlayerSimplestInfo> m_playerListCache = new List<ProPlayerSimplestInfo>();

        /// <summary>
        /// Must name a pool already configured on m_ObjPool, because the template is assigned as
        /// that pool's prefab by this name at bind time.
        /// </summary>
        private const string m_plyaeritemPoolName = "PlayerListItem"; 

        private const string m_playerItemAssetName = "PlayerListItemInfo";

        private const string m_playerItemNormalState = "normal";

        private const string GuildCodeFormat = "[{0}]";

        [DoNotToLua]
        public event Action<UIControllerBase, ProPlayerSimplestInfo> EventOnPlayerListItemClick;

        [DoNotToLua]
        public event Action EventOnPlayerListRefreshButtonClick;

        [DoNotToLua]
        public event Action<SpaceStationUITask.PlayerListSortType> EventOnPlayerListSortTypeChange;

        [DoNotToLua]
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            var asset = GetAssetInContainer(m_playerItemAssetName) as GameObject;
            GameObject playerItem = GameObject.Instantiate(asset);
            playerItem.transform.SetParent(m_ScrollRect.transform, false);
            PrefabControllerCreater.CreateAllControllers(playerItem);
            // The template stays inactive; it only serves as the pool's prefab. Pooled rows are
            // activated one by one when they are filled.
            playerItem.SetActive(false);

            PoolInfo poolInfo = m_ObjPool.GetPoolInfoByName(m_plyaeritemPoolName);
            // The prefab is assigned before CreatePools so the pool is built from this template.
            poolInfo.prefab = playerItem;
            m_ObjPool.CreatePools();

            var playerListItemPool = m_ObjPool.GetObjectPoolByName(m_plyaeritemPoolName);
            // Each pooled row is initialised and subscribed once here. Handlers later reach the
            // row's data through its ItemIndex, not through anything stored on the row.
            foreach (var playerListItem in playerListItemPool)
            {
                var playerListItemUIController = playerListItem.gameObject.GetComponent<SpaceStationPlayerListItemUIController>();
                playerListItemUIController.ScrollItemCtrl.Init(playerListItemUIController.ScrollItemCtrl, true);
                playerListItemUIController.ScrollItemCtrl.EventOnUIItemClick += OnPlayerListItemClick;
                playerListItemUIController.ScrollItemCtrl.EventOnUIItemNeedFill += OnPlayerListItemFill;
            }

            SetButtonClickListener("SortButton", OnSortButtonClick);
            SetButtonClickListener("RefreshButton", OnRefreshButtonClick);
            SetButtonClickListener("NameUpButton", OnSortTypeButtonClick_NameUp);
            SetButtonClickListener("NameDownButton", OnSortTypeButtonClick_NameDown);
            SetButtonClickListener("LevelUpButton", OnSortTypeButtonClick_LevelUpButton);
            SetButtonClickListener("LevelDownButton", OnSortTypeButtonClick_LevelDownButton);
        }

        private List<ButtonEx> m_sortTypeButtonList;

        /// <summary>
        /// Built lazily on first read from the four sort buttons bound above, so it must not be
        /// read before binding completes.
        /// </summary>
        private List<ButtonEx> SortTypeButtonList
        {
            get
            {
                if (m_sortTypeButtonList == null)
                {
                    m_sortTypeButtonList = new List<ButtonEx> 
                    { 
                        NameUpButton,
                        NameDownButton,
                        LevelUpButton,
                        LevelDownButton,
                    };
                }
                return m_sortTypeButtonList;
            }
        }

        private void OnSortTypeButtonClick_NameUp(UIControllerBase obj)
        {
            OnSortTypeChange(SpaceStationUITask.PlayerListSortType.NameUp);
        }

        private void OnSortTypeButtonClick_NameDown(UIControllerBase obj)
        {
            OnSortTypeChange(SpaceStationUITask.PlayerListSortType.NameDown);
        }

        private void OnSortTypeButtonClick_LevelUpButton(UIControllerBase obj)
        {
            OnSortTypeChange(SpaceStationUITask.PlayerListSortType.LevelUp);
        }

        private void OnSortTypeButtonClick_LevelDownButton(UIControllerBase obj)
        {
            OnSortTypeChange(SpaceStationUITask.PlayerListSortType.LevelDown);
        }

        private void OnSortTypeChange(SpaceStationUITask.PlayerListSortType sortType)
        {
            // The panel toggles before the comparison, so picking the current type again only
            // toggles. For example, with LevelUp active, clicking LevelUp just toggles the panel,
            // while clicking NameDown toggles it, stores NameDown and notifies listeners.
            UpdateSortPanelUIState();
            if (m_currentSortType == sortType)
                return;
            m_currentSortType = sortType;
            if (EventOnPlayerListSortTypeChange != null)
            {
                EventOnPlayerListSortTypeChange(sortType);
            }
        }

        void OnRefreshButtonClick(UIControllerBase obj)
        {
            // Only forwards the click; this controller fetches no data itself.
            if (EventOnPlayerListRefreshButtonClick != null)
            {
                EventOnPlayerListRefreshButtonClick();
            }
        }

        [DoNotToLua]
        public void UpdatePlayerInfo(List<ProPlayerSimplestInfo> playerInfoList, Dictionary<string, UnityEngine.Object> resDict)
        {
            // The caller's list is kept without copying, so later changes to it appear when rows
            // are refilled or clicked.
            m_playerListCache = playerInfoList;
            m_cachedResDict = resDict;
            // totalCount is taken from the new list before RefillCells, so the rebuilt rows match
            // its length.
            m_ScrollRect.totalCount = m_playerListCache.Count;
            m_ScrollRect.RefillCells();
        }

        [DoNotToLua]
        public void ClearAllPlayerListItemSelectState()
        {
            // Only rows currently active in the scroll view are reset.
            var list = m_ScrollRect.GetActiveGameObjectListInContext();
            foreach(var item in list)
            {
                var itemCtrl = item.GetComponent<SpaceStationPlayerListItemUIController>();
                itemCtrl.ItemStateCtrl.SetToUIStateExtra(m_playerItemNormalState, false, true);
            }
        } 

        [DoNotToLua]
        private void OnPlayerListItemFill(UIControllerBase obj)
        {
            var playerListItemUIController = obj.GetComponent<SpaceStationPlayerListItemUIController>();

            int index = playerListItemUIController.ScrollItemCtrl.ItemIndex;
            // A row whose index lies beyond the stored list is logged and left untouched, neither
            // activated nor updated. The view gets a converted PlayerSimplestInfo, not the
            // protocol object.
            if (index < m_playerListCache.Count)
            {
                ProPlayerSimplestInfo pro = m_playerListCache[index];
                playerListItemUIController.gameObject.SetActive(true);
                PlayerSimplestInfo info = CommonLogicUtil.Convert2PlayerSimplestInfo(pro);
                playerListItemUIController.UpdateView(info, m_cachedResDict);
            }
            else
            {
                Debug.LogError("Item index out of range!!!");
            }
        }

        [DoNotToLua]
        private void OnPlayerListItemClick(UIControllerBase uctrl)
        {
            // Every row click first closes an open sort panel, even when the click lands on the
            // local player's own row.
            if (SortTypeChangePanel.gameObject.activeSelf && !SortTypeChangePanel.CheckCurrentState(m_uiStateClose))
            {
                SortTypeChangePanel.SetToUIStateExtra(m_uiStateClose, false, true);
            }

            var playerListItemCtrl = uctrl.GetComponent<SpaceStationPlayerListItemUIController>();

            int index = playerListItemCtrl.ScrollItemCtrl.ItemIndex;
            // 点了自己就不刷新界面了
            if (index < m_playerListCache.Count)
            {
                // The own-row return happens after the panel has closed but before any highlight
                // change or event. An out-of-range index skips this check.
                ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (playerContext.m_gameUserId == m_playerListCache[index].PlayerGameUserId)
                {
                    return;
                }
            }

            // The clicked row gets the "abnormality" state and every other active row goes back to
            // normal. For index 3, row 3 is highlighted and all others are reset.
            var activeObjList = m_ScrollRect.GetActiveGameObjectListInContext();
            foreach(var activeObj in activeObjList)
            {
                var activeObjCtrl = activeObj.GetComponent<SpaceStationPlayerListItemUIController>();
                if (activeObjCtrl.ScrollItemCtrl.ItemIndex == index)
                {
                    activeObjCtrl.ItemStateCtrl.SetToUIStateExtra("abnormality", false, true);
                }
                else
                {
                    activeObjCtrl.ItemStateCtrl.SetToUIStateExtra(m_playerItemNormalState, false, true);
                }
            }

            // With an out-of-range index the highlight pass above has still run, but only an error
            // is logged and no event is raised.
            if (index < m_playerListCache.Count)
            {
                if (EventOnPlayerListItemClick != null)
                {
                    EventOnPlayerListItemClick(playerListItemCtrl, m_playerListCache[index]);
                }
            }
            else
            {
                Debug.LogError("Item index out of range!!!");
            }
        }

        [DoNotToLua]
        private void OnSortButtonClick(UIControllerBase obj)
        {
            // GetComponentsInChildren without an argument skips inactive objects, so only visible
            // rows are reset before the named UI task is paused and the panel toggles.
            var ctrllist = m_ScrollRect.GetComponentsInChildren<SpaceStationPlayerListItemUIController>();
            foreach (var item in ctrllist)
            {
                item.ItemStateCtrl.SetToUIStateExtra(m_playerItemNormalState, false, true);
            }
            UIManager.Instance.PauseUITask("CharacterSimpleInfoUITask");
            UpdateSortPanelUIState();
        }

        private void UpdateSortPanelUIState()
        {
            // Works as a toggle: a closed panel, or one with no state yet, opens, and any other
            // state closes.
            string state = null;
            if (SortTypeChangePanel.CheckCurrentState(m_uiStateClose)
                || SortTypeChangePanel.GetCurrentUIState() == null)
            {
                 state = m_uiStateOpen;
            }
            else
            {
                state = m_uiStateClose;
            }

            SortTypeChangePanel.SetToUIStateExtra(state, false, true);
        }
    }
}
