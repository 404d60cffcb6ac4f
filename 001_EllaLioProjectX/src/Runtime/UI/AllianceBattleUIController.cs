/*
 * Shows a scrollable list of guild battle reports, recycling pooled item objects instead of
 * creating one per report. OnBindFiledsCompleted hooks the pool's creation event and then builds
 * the pools. Each new pooled object gets its controllers created and OnRankingListItemFill
 * attached as its fill callback. InitPanelInfo stores the report list and resource cache, shows or
 * hides the empty panel, sets the cell count and refills. Each fill reads the report at the cell's
 * index from the stored list, so InitPanelInfo has to run before fills can show data.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using MarchingBytes;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;


namespace EllaLio.ProjectX.Runtime.UI
{
    public class AllianceBattleUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainStateController;

        [AutoBind("./BGImages/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_closeButton;

        #region ScrollView
        [AutoBind("./Scroll View", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool m_battleObjPool;
        [AutoBind("./Scroll View", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect m_battleObjScrollRect;
        [AutoBind("./EmptyPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_empty;

        #endregion

        /// <summary>
        /// State names passed to m_mainStateController by GetMainStateEffectInfo: true selects Show
        /// and false selects Close.
        /// </summary>
        private const string Show = "Show";
        private const string Close = "Close";

        /// <summary>
        /// Set by InitPanelInfo and read by index in OnRankingListItemFill; before the first
        /// InitPanelInfo call it is null, and any fill only logs an error.
        /// </summary>
        private List<GuildBattleSimpleReportInfo> m_dataList;

        /// <summary>
        /// Passed unchanged to each item's SetItemInfo; this class never reads it itself.
        /// </summary>
        private Dictionary<string, Object> m_dynamicResCacheDict;

        #region 基类方法

        public UIPlayingEffectInfo GetMainStateEffectInfo(bool isShow)
        {
            return new UIPlayingEffectInfo(m_mainStateController, isShow ? Show : Close, false);
        }
       
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            // Attached before CreatePools, so any object the pool creates is wired up by the
            // handler.
            m_battleObjPool.EventOnPoolObjectCreated += EventOnBattleObjPoolObjectCreated;

            m_battleObjPool.CreatePools();
        }

        /// <summary>
        /// Copied into an item each time it is filled, so a change here reaches an item only when
        /// that item is next filled.
        /// </summary>
        public System.Action<GuildBattleSimpleReportInfo> m_eventOnItemClick;
        /// <summary>
        /// Runs once for each pooled object. It builds the prefab's controllers, then registers
        /// OnRankingListItemFill on the item's scroll controller so that every later refill goes
        /// through it.
        /// </summary>
        void EventOnBattleObjPoolObjectCreated(string str, GameObject obj)
        {
            PrefabControllerCreater.CreateAllControllers(obj);
            var ctrl = obj.GetComponent<GuildWarItemUIController>();
            {
                if (ctrl != null)
                {
                    ctrl.m_scrollItemCtrl.Init(ctrl.m_scrollItemCtrl, true);
                    ctrl.m_scrollItemCtrl.EventOnUIItemNeedFill += OnRankingListItemFill;
                }
                else
                {
                    Debug.LogError("AllianceMemberItemUIController GetComponent<AllianceMemberItemUIController>() == null");
                }
            }
        }

        
        /// <summary>
        /// 点击item下滑填充
        /// </summary>
        /// <param name="ctrl"></param>
        public void OnRankingListItemFill(UIControllerBase ctrl)
        {
            GuildWarItemUIController item = ctrl.GetComponent<GuildWarItemUIController>();
            //绑定item点击事件
            item.EventOnItemClick = m_eventOnItemClick;

            // The scroll index maps straight into m_dataList. With 3 reports, indices 0 to 2 fill,
            // and index 3 would only log an error.
            int index = item.m_scrollItemCtrl.ItemIndex;

            if (m_dataList != null)
            {
                if (index < m_dataList.Count)
                {
                    item.SetItemInfo(m_dataList[index], m_dynamicResCacheDict, true);
                }
                else
                {
                    Debug.LogError("RankingListItemUIController m_rankingInfoList Item index out of range!!!");
                }
            }
            else
            {
                Debug.LogError("RankingListItemUIController list is null!!");
            }
        }

        #endregion base

        #region panel init



        /// <summary>
        /// 初始化面板上相关的信息
        /// </summary>
        /// <param name="dataList"></param>
        public void InitPanelInfo(List<GuildBattleSimpleReportInfo> dataList, Dictionary<string, Object> dynamicResCacheDict)
        {
            this.m_dataList = dataList;
            this.m_dynamicResCacheDict = dynamicResCacheDict;
            // An empty list shows the EmptyPanel and sets totalCount to 0, so no cells are filled.
            m_empty.gameObject.SetActive(dataList.Count == 0);

            m_battleObjScrollRect.totalCount = dataList.Count;
            // Runs after the list is stored, so the fill callbacks it triggers read the new data.
            m_battleObjScrollRect.RefillCells();
        }


        #endregion
    }
}
