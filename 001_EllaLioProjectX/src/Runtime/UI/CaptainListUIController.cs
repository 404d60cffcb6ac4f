/*
 * Shows the player's hired captains in a horizontally looping, pooled scroll list and reports
 * which cell was tapped. Setup builds the cell template from a container asset and creates the
 * pool. The scroll rect then asks for cells by index, and each cell is filled from the stored
 * captain list, selection index and wingman list. The caller must pass data through
 * UpdateCaptainInfoList before any cell is filled, because filling, selection refresh and rect
 * lookup all read those fields. The single-cell update methods touch only cells currently on
 * screen; off-screen captains pick up changes when they are next filled.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.UI;
    using System;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ProjectX.Common;
    using System.Collections.Generic;
    using UnityEngine.UI;
    using UnityEngine;
    using MarchingBytes;

    public class CaptainListUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;

        [AutoBind("./CaptainListScrollView/RankGroup/Level", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx LevelSort;

        [AutoBind("./CaptainListScrollView/RankGroup/Quality", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx QualitySort;

        [AutoBind("./CaptainListScrollView/RankGroup/CaptainNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainNumberText;

        [AutoBind("./CaptainListScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public LoopHorizontalScrollRect CaptainListScrollRect;

        [AutoBind("./CaptainListScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool CaptainListUIItemPool;

        [AutoBind("./CaptainListScrollView/ItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform TempleteItemRoot;

        /// <summary>
        /// Index into m_captainInfoList of the highlighted captain; a cell is drawn selected when
        /// its own index equals this value.
        /// </summary>
        public int m_selCaptainIndex;
        public List<LBStaticHiredCaptain> m_captainInfoList;
        public Dictionary<string , UnityEngine.Object> m_dynamicResCacheDict;
        private string m_captainListUIItemPoolName = "CaptainListItem";
        private List<ulong> m_wingManIdList;

        public event Action<int> EventOnCaptainUIItemClick;
        
        public override void Clear()
        {
            base.Clear();
            // Dropping all subscribers here keeps handlers from a previous owner from firing after
            // the controller is reused.
            EventOnCaptainUIItemClick = null;
        }

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call, so it is already true while the base setup runs.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            GameObject prefab = GetAssetInContainer<GameObject>(m_captainListUIItemPoolName);

            // The template is a scene instance parented under the item root with
            // worldPositionStays false, so it keeps its local layout, and its controllers exist
            // before the pool clones it.
            var poolItem = GameObject.Instantiate(prefab);
            poolItem.transform.SetParent(TempleteItemRoot.transform, false);
            PrefabControllerCreater.CreateAllControllers(poolItem);
            var poolInfo = CaptainListUIItemPool.GetPoolInfoByName(m_captainListUIItemPoolName);
            poolInfo.prefab = poolItem;
            // Subscribed before CreatePools, so any objects the pool creates there also get Init
            // and the click and fill handlers.
            CaptainListUIItemPool.EventOnPoolObjectCreated += OnPoolItemCreated;
            CaptainListUIItemPool.CreatePools();
            GraphicSettingHelper.MarginAdjustVertical(this.transform as RectTransform);
            GraphicSettingHelper.MarginAdjustHorizontal(this.transform as RectTransform);
        }

        public void UpdateCaptainInfoList(List<LBStaticHiredCaptain> captainList,List<ulong> wingManIdList ,Dictionary<string, UnityEngine.Object> dynamicResCacheDict, int selectIndex = 0 , int startIndex = 0 )
        {
            // The lists are stored by reference, so later edits by the caller show up the next
            // time a cell is filled.
            m_captainInfoList = captainList;
            m_dynamicResCacheDict = dynamicResCacheDict;
            m_selCaptainIndex = selectIndex;
            m_wingManIdList = wingManIdList;
            
            CaptainNumberText.text = captainList.Count.ToString();
            // Cells are cleared before totalCount changes and the list is refilled from
            // startIndex, so no cell keeps an index from the old list.
            CaptainListScrollRect.ClearCells();
            CaptainListScrollRect.totalCount = captainList.Count;
            CaptainListScrollRect.RefillCells(startIndex);
        }

        public void UpdateSingleCaptainItemSelected(int selectIndex)
        {
            m_selCaptainIndex = selectIndex;
            var items = CaptainListScrollRect.GetActiveGameObjectListInContext();
            CommonCaptainIconUIController ctrl = null;
            // With cells 3 to 7 visible and selectIndex 5, only cell 5 is set selected and the
            // other four are cleared. A cell whose index is past the list end is left untouched.
            for (int i = 0; i < items.Count; i++)
            {
                ctrl = items[i].GetComponent<CommonCaptainIconUIController>();
                var index = ctrl.GetItemIndex();
                if (index < m_captainInfoList.Count)
                {
                    ctrl.SetCaptianSelectState(index == selectIndex);
                }
                
            }
        }

        /// <summary>
        /// Also moves the selection to selectIndex, but plays the level-up state and refills only
        /// the first matching visible cell. It does nothing if that captain is off screen.
        /// </summary>
        public void UpdateSingleCaptainLevelUp(int selectIndex)
        {
            m_selCaptainIndex = selectIndex;
            var items = CaptainListScrollRect.GetActiveGameObjectListInContext();
            CommonCaptainIconUIController ctrl = null;
            for (int i = 0; i < items.Count; i++)
            {
                ctrl = items[i].GetComponent<CommonCaptainIconUIController>();
                var index = ctrl.GetItemIndex();
                if (index == selectIndex)
                {
                    ctrl.SetLevelUpState();
                    // The refill reads m_selCaptainIndex, which was just set, so the leveled
                    // captain is also drawn selected.
                    OnCaptainUIItemFill(ctrl);
                    break;
                }
            }
        }

        public void UpdateSingleCaptainState(int selectIndex)
        {
            var items = CaptainListScrollRect.GetActiveGameObjectListInContext();
            CommonCaptainIconUIController ctrl = null;
            for (int i = 0; i < items.Count; i++)
            {
                ctrl = items[i].GetComponent<CommonCaptainIconUIController>();
                var index = ctrl.GetItemIndex();
                if (index == selectIndex)
                {
                    OnCaptainUIItemFill(ctrl);
                    break;
                }
            }
        }

        /// <summary>
        /// Searches only visible cells and returns null when the captain is not on screen. Cells
        /// whose index is past the end of the list are skipped.
        /// </summary>
        public RectTransform GetCaptainItemRect(ulong captainInsId)
        {
            var items = CaptainListScrollRect.GetActiveGameObjectListInContext();
            CommonCaptainIconUIController ctrl = null;
            for (int i = 0; i < items.Count; i++)
            {
                ctrl = items[i].GetComponent<CommonCaptainIconUIController>();
                var index = ctrl.GetItemIndex();
                if (index >= m_captainInfoList.Count)
                {
                    continue;
                }
                var captain = m_captainInfoList[index];
                if (captain.GetInstanceId() == captainInsId)
                {
                    return ctrl.transform as RectTransform;
                }
            }
            return null;
        }

        public void ResetSortToggleState(CaptainListUITask.CaptainSortType sort)
        {
            // Sort types other than quality and level leave both toggles as they are.
            switch (sort)
            {
                case CaptainListUITask.CaptainSortType.CaptainQuality:
                    QualitySort.isOn = true;
                    break;
                case CaptainListUITask.CaptainSortType.CaptainLevel:
                    LevelSort.isOn = true;
                    break;
            }
        }

        public void ShowOrHideCaptainList(bool isShow)
        {
            // The object is activated even when hiding, so the "Close" UI state is applied to an
            // active object instead of being skipped.
            gameObject.SetActive(true);
            m_stateCtrl.SetToUIStateExtra(isShow?"Show":"Close", false, true, null);
        }

        void OnCaptainUIItemClick(UIControllerBase captainItemCtrl)
        {
            if (EventOnCaptainUIItemClick != null)
            {
                var ctrl = (captainItemCtrl as CommonCaptainIconUIController);
                // Subscribers receive the cell index, which is also the captain's index in
                // m_captainInfoList.
                EventOnCaptainUIItemClick(ctrl.GetItemIndex());
            }
        }

        void OnCaptainUIItemFill(UIControllerBase captainItemCtrl)
        {
            var ctrl = (captainItemCtrl as CommonCaptainIconUIController);
            ctrl.gameObject.SetActive(true);
            var index = ctrl.GetItemIndex();
            // Guards cells the scroll rect asks for past the end of the list; such a cell is left
            // active but keeps its previous content.
            if (index >= m_captainInfoList.Count)
            {
                Debug.LogError("CaptainListUIController::OnShipUIItemFill Out Range :" + index);
                return;
            }
            var captainInfo = m_captainInfoList[index];
            // List.IndexOf gives the captain's position in the wingman list, or -1 when it is not
            // a wingman; for example, the second wingman id yields 1.
            ctrl.SetCaptainInfo(captainInfo, index == m_selCaptainIndex, m_dynamicResCacheDict, m_wingManIdList.IndexOf(captainInfo.GetInstanceId()),DiplomacyState.Neutral,false);
        }

        void OnPoolItemCreated(string poolName, GameObject item)
        {
            var ctrl = item.gameObject.GetComponent<CommonCaptainIconUIController>();
            // Runs once per pooled object, not per fill, so the click and fill handlers are
            // registered only once for each reused cell.
            ctrl.Init(true);
            ctrl.RegisterItemClickEvent(OnCaptainUIItemClick);
            ctrl.RegisterItemNeedFillEvent(OnCaptainUIItemFill);
        }
    }
}
