/*
 * Drives a panel that lists kill and death records in a recycling vertical scroll list. At bind
 * time it makes one hidden row template, sets it as the object pool's prefab, builds the pool and
 * wires each pooled row's fill and click events back into this controller. Callers then push a
 * mode, a record list and a resource dictionary through UpdateKillRecordListInfo, and the scroll
 * view asks rows to fill themselves, which OnUIItemFill answers by reading the cached list at the
 * row's index. Button, toggle and row clicks are not acted on here but re-raised as public events
 * for an outer owner. Show and close animation is offered as a UIProcess built on the panel's
 * state controller.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using MarchingBytes;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharacterKillRecordUIController : UIControllerBase
    {
        // 击杀&死亡记录界面，用于存放击杀记录和死亡记录的结构。
        private const string m_itemAssetName = "KillReportInfoUIPrefab";
        /// <summary>
        /// The template is looked up in the PrefabResourceContainer by the asset name and the pool
        /// by this name, so the two can differ even though they match now.
        /// </summary>
        private const string m_itemPoolName = "KillReportInfoUIPrefab";
        /// <summary>
        /// Replaced by reference in UpdateKillRecordListInfo rather than copied; OnUIItemFill
        /// indexes into it.
        /// </summary>
        public List<KillRecordInfo> m_killRecordListCache = new List<KillRecordInfo>();
        public Dictionary<string, UnityEngine.Object> m_dynamicResCache
            = new Dictionary<string, UnityEngine.Object>();
        /// <summary>
        /// Handed to each row on fill; KillMode and BeKillMode are the values declared here, but
        /// the setter accepts any string.
        /// </summary>
        public string m_currListMode = string.Empty;
        public const string KillMode = "Kill";
        public const string BeKillMode = "BeKilled";
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_panelStateCtrl;
        [AutoBind("./NoItemText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NoRecordTipText;
        [AutoBind("./KillReportPanel/SimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject SimpleInfoDummy;
        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseButton;
        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BackButton;
        [AutoBind("./BGImages", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BGButton;
        [AutoBind("./ToggleScroll View/Viewport/Content/KillToggle", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx KillToggle;
        [AutoBind("./ToggleScroll View/Viewport/Content/BeKilledToggle", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx BeKilledToggle;
        [AutoBind("./ToggleScroll View/Viewport/Content/BeKilledToggle/RedPoint", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_beKilledRedPoint;
        [AutoBind("./KillReportPanel/KillReportScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool m_objPool;
        /// <summary>
        /// Bound to the same object as m_objPool, so the pool and the scroll rect share one
        /// GameObject.
        /// </summary>
        [AutoBind("./KillReportPanel/KillReportScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect LoopScrollView;

        protected override void OnBindFiledsCompleted()
        {
            // 动态加载的资源。
            PrefabResourceContainer prefabResourceContainer = LoopScrollView.GetComponent<PrefabResourceContainer>();
            GameObject itemAsset = prefabResourceContainer.GetAsset<GameObject>(m_itemAssetName);
            // The template is parented under the scroll view with its controllers created, then
            // deactivated so the template itself never shows as a row.
            GameObject itemGameObj = UnityEngine.Object.Instantiate(itemAsset);
            itemGameObj.transform.SetParent(LoopScrollView.transform, false);
            PrefabControllerCreater.CreateAllControllers(itemGameObj);
            itemGameObj.SetActive(false);

            // 从内存池中获得此类，并初始化界面空间信息。
            PoolInfo itemPoolInfo = m_objPool.GetPoolInfoByName(m_itemPoolName);
            // The prefab must be set before CreatePools, or the pool would be built from whatever
            // prefab it held before.
            itemPoolInfo.prefab = itemGameObj;
            m_objPool.CreatePools();
            // The wiring loop covers the objects in the pool's stack right after CreatePools.
            Stack<PoolObject> itemObjStack = m_objPool.GetObjectPoolByName(m_itemPoolName);
            foreach(PoolObject poolObject in itemObjStack)
            {
                var itemInfoUICtlr = poolObject.gameObject.GetComponent<CharacterKillRecordItemInfoUICtrl>();

                itemInfoUICtlr.ScrollItemBaseUICtrl.Init(itemInfoUICtlr.ScrollItemBaseUICtrl, true);
                // 注册所有的UI事件。
                itemInfoUICtlr.RegisterUIEvent();
                // The scroll view raises this whenever a row needs content for its current index.
                itemInfoUICtlr.ScrollItemBaseUICtrl.EventOnUIItemNeedFill += OnUIItemFill;

                itemInfoUICtlr.EventOnItemDetailButtonClick += OnItemDetailButtonClick;
                itemInfoUICtlr.EventOnShipIconButtonClick += OnItemIconButtonClick;
                itemInfoUICtlr.EventOnSendLinkButtonClick += OnItemSendLinkButtonClick;
            }

            // Listeners are attached by the field name of the bound control.
            SetButtonClickListener("CloseButton", OnCloseButtonClick);
            SetButtonClickListener("BackButton", OnBackButtonClick);
            SetButtonClickListener("BGButton", OnBGButtonClick);
            SetToggleValueChangedListener("KillToggle", OnKillToggleValueChanged);
            SetToggleValueChangedListener("BeKilledToggle", OnLoseToggleValueChanged);

            AutoInitLocalizedString = true;

            // The base call comes last, after every row and control handler is attached.
            base.OnBindFiledsCompleted();
        }

        /// <summary>
        /// 更新击杀和死亡的战报信息。
        /// </summary>
        /// <param name="isRefillFromHead">是否从头重新填充</param>
        public void UpdateKillRecordListInfo(string mode, List<KillRecordInfo> killRecordList
            , Dictionary<string, UnityEngine.Object> dynamicResDict, bool isRefillFromHead = true)
        {
            m_currListMode = mode;
            m_killRecordListCache = killRecordList;
            m_dynamicResCache = dynamicResDict;

            // Starting at 0 refills from the top; when keeping position, if the first visible row
            // has ItemIndex 7 the list is refilled from 7, and with no visible row it still falls
            // back to 0.
            int startIdx = 0;
            if (!isRefillFromHead)
            {
                // 获得列表中的第一项。
                GameObject firstItem = LoopScrollView.GetFirstGameObjectInViewRect();
                if (firstItem != null)
                {
                    startIdx = firstItem.GetComponent<ScrollItemBaseUIController>().ItemIndex;
                }
            }

            // The empty tip shows exactly when the new list has no entries.
            NoRecordTipText.gameObject.SetActive(killRecordList.Count <= 0);
            // 刷新滑动列表。
            LoopScrollView.totalCount = m_killRecordListCache.Count;
            LoopScrollView.RefillCells(startIdx);
        }


        public void UpdateRedPoint(bool isShowKillSuccessRedPoint, bool isShowBeKilledRedPoint)
        {
            // Sets the red dot on the BeKilled toggle from the second argument.
            m_beKilledRedPoint.SetActive(isShowBeKilledRedPoint);
        }
        #region UIProcess Event
        protected void OnUIItemFill(UIControllerBase uCtrl)
        {
            var itemInfoUICtlr = uCtrl.GetComponent<CharacterKillRecordItemInfoUICtrl>();

            // 填充“项”
            int itemIdx = itemInfoUICtlr.ScrollItemBaseUICtrl.ItemIndex;
            // A row whose index is beyond the list, such as index 5 after the list shrank to 3
            // entries, is left with its previous content.
            if (itemIdx < m_killRecordListCache.Count)
            {
                var recordInfo = m_killRecordListCache[itemIdx];
                itemInfoUICtlr.UpdateItemInfo(m_currListMode, recordInfo, m_dynamicResCache);
            }
        }

        protected void OnBGButtonClick(UIControllerBase uCtrl)
        {
            // Each handler below forwards only when someone has subscribed, so unhandled clicks do
            // nothing.
            if (EventOnOnBGButtonClick != null)
            {
                EventOnOnBGButtonClick();
            }
        }

        protected void OnCloseButtonClick(UIControllerBase uCtrl)
        {
            if(EventOnCloseButtonClick != null)
            {
                EventOnCloseButtonClick();
            }
        }

        protected void OnBackButtonClick(UIControllerBase uCtrl)
        {
            if (EventOnBackButtonClick != null)
            {
                EventOnBackButtonClick();
            }
        }

        protected void OnKillToggleValueChanged(UIControllerBase uCtrl, bool isSelected)
        {
            // Deselect notifications are dropped, so each toggle reports only when it is turned
            // on.
            if(isSelected && EventOnKillToggleSelected != null)
            {
                EventOnKillToggleSelected();
            }
        }

        protected void OnLoseToggleValueChanged(UIControllerBase uCtrl, bool isSelected)
        {
            if (isSelected && EventOnLoseToggleSelected != null)
            {
                EventOnLoseToggleSelected();
            }
        }

        /// <summary>
        /// Row clicks are forwarded with the record the row was filled with.
        /// </summary>
        protected void OnItemDetailButtonClick(KillRecordInfo recordInfo)
        {
            if(EventOnItemDetailButtonClick != null)
            {
                EventOnItemDetailButtonClick(recordInfo);
            }
        }
        protected void OnItemIconButtonClick(KillRecordInfo recordInfo)
        {
            if (EventOnItemIconButtonClick != null)
            {
                EventOnItemIconButtonClick(recordInfo);
            }
        }
        protected void OnItemSendLinkButtonClick(KillRecordInfo recordInfo)
        {
            if(EventOnItemSendLinkButtonClick != null)
            {
                EventOnItemSendLinkButtonClick(recordInfo);
            }
        }
#endregion

        #region UIProcess

        /// <summary>
        /// Builds a process that plays the "Show" or "Close" state on m_panelStateCtrl; mode
        /// defaults to Parallel.
        /// </summary>
        public UIProcess CreateMainWindowProcess(bool isShow, bool immediateComplete
          , bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            var effecInfo = new UIPlayingEffectInfo(m_panelStateCtrl, isShow ? "Show" : "Close"
                , immediateComplete, allowToRefreshSameState);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, effecInfo);
        }
        #endregion

        #region UIEvent
        /// <summary>
        /// Raised by the handlers above; an outer owner subscribes to act on them.
        /// </summary>
        public event Action EventOnOnBGButtonClick;
        public event Action EventOnCloseButtonClick;
        public event Action EventOnBackButtonClick;
        public event Action EventOnKillToggleSelected;
        public event Action EventOnLoseToggleSelected;
        public event Action<KillRecordInfo> EventOnItemDetailButtonClick;
        public event Action<KillRecordInfo> EventOnItemIconButtonClick;
        public event Action<KillRecordInfo> EventOnItemSendLinkButtonClick;
        #endregion
    }
}
