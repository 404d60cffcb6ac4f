/*
 * Shows the guild join application list as a pooled, recycling vertical scroll view, with time and
 * score sort headers and an empty-state image. When fields are bound, it instantiates one row
 * template, makes it the pool's prefab, creates the pool, and wires each pooled row's fill and
 * button events back to this controller. UpdateView stores the list and resource data, sets the
 * row count, and refills from the first visible row. The scroll view then asks rows to fill, and
 * OnMemberItemFill looks up each row's index in the stored list. Row clicks and sort clicks are
 * re-raised as events, leaving ordering and actions to the owner.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using MarchingBytes;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildApplyForListUIController : UIControllerBase
    {
        /// <summary>
        /// Indexes raised by the click events refer to positions in this list as last passed to
        /// UpdateView.
        /// </summary>
        private List<GuildJoinApplyViewInfo> m_applyList;
        private Dictionary<string, UnityEngine.Object> m_resData;
        [AutoBind("./PeopleGroup/ItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_itemRoot;
        [AutoBind("./PeopleGroup/ScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect m_loopScrollView;
        /// <summary>
        /// Same path as the scroll view, so the pool component sits on the scroll view object.
        /// </summary>
        [AutoBind("./PeopleGroup/ScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool m_easyPool;
        [AutoBind("./PeopleGroup/EmptyImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_empty;
        [AutoBind("./TitleGroup/Time", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_timeSortBtn;
        [AutoBind("./TitleGroup/Scrore", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_scoreSortBtn;
        [AutoBind("./TitleGroup/Time", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_timeState;
        [AutoBind("./TitleGroup/Scrore", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_scoreState;
        /// <summary>
        /// Used both to load the asset and to find the pool entry, so the two must share this name.
        /// </summary>
        private string m_poolItemName = "GuildApplyForItemUIPrefab";

        public event Action<int> EventOnRatifyBtnClick;

        public event Action<int> EventOnCancelBtnClick;

        public event Action EventOnTimeSortClick;

        public event Action EventOnScoreSortClick;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            GameObject itemPrefab = this.GetAssetInContainer<GameObject>(m_poolItemName);
            GameObject itemGo = UnityEngine.Object.Instantiate<GameObject>(itemPrefab);
            itemGo.transform.SetParent(m_itemRoot.transform, false);
            PrefabControllerCreater.CreateAllControllers(itemGo);
            // The template must be assigned as the pool prefab before CreatePools, so clones come
            // from an instance whose controllers already exist.
            PoolInfo poolInfo = m_easyPool.GetPoolInfoByName(m_poolItemName);
            poolInfo.prefab = itemGo;
            m_easyPool.CreatePools();
            Stack<PoolObject> pool = m_easyPool.GetObjectPoolByName(m_poolItemName);
            // Each row in the pool stack at this point gets Init and its handlers exactly once
            // here.
            foreach (PoolObject poolObject in pool)
            {
                GuildApplyForItemContorller item = poolObject.gameObject.GetComponent<GuildApplyForItemContorller>();
                item.Init();
                item.RegisterItemNeedFillEvent(OnMemberItemFill);
                item.EventOnRatifyBtnClick += OnRatifyBtnClick;
                item.EventOnCancelBtnClick += OnCancelBtnClick;
            }
            // The listener is looked up by field name, so the string must match the field.
            SetButtonClickListener("m_timeSortBtn", (UIControllerBase ctrl) =>
            {
                if (EventOnTimeSortClick != null)
                {
                    EventOnTimeSortClick();
                }
            });
            SetButtonClickListener("m_scoreSortBtn", (UIControllerBase ctrl) =>
            {
                if (EventOnScoreSortClick != null)
                {
                    EventOnScoreSortClick();
                }
            });
        }

        public void UpdateView(List<GuildJoinApplyViewInfo> applyList, bool timeUpSort, bool scoreUpSort, Dictionary<string, UnityEngine.Object> resData)
        {
            m_resData = resData;
            m_applyList = applyList;
            m_loopScrollView.totalCount = applyList.Count;
            // Refilling from the first visible row's index keeps the scroll position. For example,
            // if row 7 is at the top, the refill starts at 7; with no visible row it starts at 0.
            GameObject firstGo = m_loopScrollView.GetFirstGameObjectInViewRect();
            GuildApplyForItemContorller firstItem = firstGo == null ? null : firstGo.GetComponent<GuildApplyForItemContorller>();
            int startIndex = firstItem == null ? 0 : firstItem.GetItemIndex();
            m_loopScrollView.RefillCells(startIndex);
            // "Up" and "Down" are the state names set on the header state controllers.
            string timeState = timeUpSort ? "Up" : "Down";
            m_timeState.SetToUIStateExtra(timeState, false, true, null);
            string scoreState = scoreUpSort ? "Up" : "Down";
            m_scoreState.SetToUIStateExtra(scoreState, false, true, null);
            // The empty image shows only when the list has no entries.
            m_empty.SetActive(applyList.Count == 0);
        }

        private void OnMemberItemFill(UIControllerBase ctrl)
        {
            GuildApplyForItemContorller item = ctrl as GuildApplyForItemContorller;
            int index = item.GetItemIndex();
            // An index beyond the stored list leaves the row's old content untouched.
            if (m_applyList != null && m_applyList.Count > index)
            {
                item.UpdateView(m_applyList[index], m_resData);
            }
        }

        /// <summary>
        /// Forwards the row's index unchanged, so the owner resolves it against its own list.
        /// </summary>
        private void OnRatifyBtnClick(int index)
        {
            if (EventOnRatifyBtnClick != null)
            {
                EventOnRatifyBtnClick(index);
            }
        }

        private void OnCancelBtnClick(int index)
        {
            if (EventOnCancelBtnClick != null)
            {
                EventOnCancelBtnClick(index);
            }
        }
    }
}
