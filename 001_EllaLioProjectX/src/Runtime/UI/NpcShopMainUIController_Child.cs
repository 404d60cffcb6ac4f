/*
 * Three controllers for an NPC shop screen. The list controller pools item rows and subscribes
 * once to each pooled row's scroll-item and icon events. It re-raises those events as its own, so
 * one parent can listen without touching individual rows. Row data is stored by
 * UpdateNpcShopItemList and written into a row only when the loop scroll rect asks that row to
 * fill. Item-move objects are handed out from, and returned to, an inactive root by reparenting;
 * the move controller animates one of them with a position tween and a fade. The type toggle
 * controller reports its stored type id whenever its toggle becomes selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MarchingBytes;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// NPC商店主界面的列表controller
    /// </summary>
    public class NpcShopItemListUIController : UIControllerBase
    {
        /// <summary>
        /// 点击Item的事件
        /// </summary>
        public event Action<NpcShopListItemUIController> EventOnNpcShipItemClick;

        /// <summary>
        /// 双击Item的事件
        /// </summary>
        public event Action<NpcShopListItemUIController> EventOnNpcShipItemDoubleClick;

        /// <summary>
        /// Item图标点击的事件
        /// </summary>
        public event Action<NpcShopListItemUIController> EventOnNpcShipItemIconClick;

        /// <summary>
        /// Item图标3Dtouch的事件
        /// </summary>
        public event Action<NpcShopListItemUIController> EventOnNpcShipItemIcon3DTouch;

        /// <summary>
        /// 按住Item开始的事件
        /// </summary>
        public event Action<NpcShopListItemUIController> EventOnNpcShipItemLongPressStart;

        /// <summary>
        /// 点击物品列表List的回调
        /// </summary>
        public event Action EventOnItemListScrollViewClick;

        /// <summary>
        /// 移动商品UIPrefab
        /// </summary>
        public GameObject m_itemMoveUIPrefab;

        /// <summary>
        /// ScrollView的事件处理对象
        /// </summary>
        [AutoBind("")]
        public ScrollViewEventHandler ItemListScrollViewEventHandler;

        /// <summary>
        /// 存储未使用Item层级
        /// </summary>
        [AutoBind("./UnusedCommonIconRoot")]
        public GameObject m_unusedCommonIconRoot;

        /// <summary>
        /// 存储使用中Item层级
        /// </summary>
        [AutoBind("./UsedCommonIconRoot")]
        public GameObject m_usedCommonIconRoot;

        /// <summary>
        /// 商品列表CommonUIStateController
        /// </summary>
        [AutoBind("")]
        public CommonUIStateController m_npcShopItemListCtrl;

        /// <summary>
        /// 商品列表ScrollRect
        /// </summary>
        [AutoBind("")]
        public LoopVerticalScrollRect m_scrollRect;

        /// <summary>
        /// 商品列表GameObjectPool
        /// </summary>
        [AutoBind("")]
        public EasyObjectPool m_itemObjPool;

        /// <summary>
        /// 商品信息列表
        /// </summary>
        private List<NpcShopMainUITask.NpcShopItemUIInfo> m_shopItemList;

        /// <summary>
        /// 缓存打开界面重新获取的资源
        /// </summary>
        private Dictionary<string, UnityEngine.Object> m_shopItemResDict;

        /// <summary>
        /// 是否需要显示技术低于金船的标记
        /// </summary>
        private bool m_needShowTechDissatisfyObj;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            // CreatePools must run before GetObjectPoolByName, or there is no pool to enumerate.
            // Each pooled object is wired here only once, so rows recycled by the scroll rect keep
            // their handlers and get new content only through the fill event.
            m_itemObjPool.CreatePools();
            var itemList = m_itemObjPool.GetObjectPoolByName("NpcShopListItemUIPrefab");
            foreach (var item in itemList)
            {
                // Controllers are created on the pooled object first, because the next lines read
                // NpcShopListItemUIController from it and subscribe to its members.
                PrefabControllerCreater.CreateAllControllers(item.gameObject);
                var shopItemCtrl = item.gameObject.GetComponent<NpcShopListItemUIController>();

                shopItemCtrl.m_scrollItemCtrl.Init(shopItemCtrl.m_scrollItemCtrl,
                    isListenDoubleClickEvent: true);
                shopItemCtrl.m_scrollItemCtrl.EventOnUIItemClick += OnShopListItemClick;
                shopItemCtrl.m_scrollItemCtrl.EventOnUIItemDoubleClick += OnShopListItemDoubleClick;
                // 含有fill相关代码的不能由scrollUIItemCotroller来统一处理从而放在父controller中统一处理
                shopItemCtrl.m_scrollItemCtrl.EventOnUIItemNeedFill += OnShopListItemFill;
                shopItemCtrl.EventOnItemIconClick += OnShopListItemIconClick;
                shopItemCtrl.EventOnItemIcon3DTouch += OnShopListItemIcon3DTouch;
                shopItemCtrl.EventOnItemLongPressStart += OnNpcShipItemLongPressStart;
            }

            // 创建item移动的prefab
            var itemMovePrefab =
                this.GetAssetInContainer<GameObject>("NpcShopItemMoveUIPrefab");
            // This instance becomes the template that GetItemMoveUIPrefab clones. It is also
            // parked under the unused root, so it is itself the first object that method hands
            // out.
            m_itemMoveUIPrefab = GameObject.Instantiate(itemMovePrefab);
            PrefabControllerCreater.CreateAllControllers(m_itemMoveUIPrefab);
            m_itemMoveUIPrefab.SetActive(false);
            m_itemMoveUIPrefab.transform.SetParent(
                m_unusedCommonIconRoot.transform, false);

            // Hiding the root keeps every parked move object invisible, whatever its own active
            // flag.
            m_unusedCommonIconRoot.SetActive(false);
            ItemListScrollViewEventHandler.EventOnScrollViewClick +=
                this.OnItemListScrollViewClick;
        }

        /// <summary>
        /// Only the outward events are cleared; the handlers wired on pooled items stay
        /// attached.
        /// </summary>
        public override void Clear()
        {
            // After this, row interactions still reach the private handlers, but each handler
            // null-checks its event and does nothing.
            EventOnItemListScrollViewClick = null;
            EventOnNpcShipItemLongPressStart = null;
            EventOnNpcShipItemClick = null;
            EventOnNpcShipItemDoubleClick = null;
            EventOnNpcShipItemIcon3DTouch = null;
            EventOnNpcShipItemIconClick = null;
        }

        /// <summary>
        /// 获取移动商品的prefab
        /// </summary>
        /// <returns></returns>
        public GameObject GetItemMoveUIPrefab()
        {
            // A parked object is returned without being moved, so the caller must pass it to
            // SetItemMoveUIToUsedState. Two calls with no state change in between return the same
            // child.
            var unusedItemMoveCount = m_unusedCommonIconRoot.transform.childCount;
            if (unusedItemMoveCount > 0)
            {
                return m_unusedCommonIconRoot.transform.GetChild(0).gameObject;
            }

            // With nothing parked, the template is cloned and the clone is parked. It is
            // deactivated because the template may be active if it is currently in use.
            var itemMoveUI = GameObject.Instantiate(m_itemMoveUIPrefab);
            itemMoveUI.SetActive(false);
            itemMoveUI.transform.SetParent(
                m_unusedCommonIconRoot.transform, false);
            return itemMoveUI;
        }

        /// <summary>
        /// Returns an object handed out by GetItemMoveUIPrefab to the parked set, so a later
        /// request can reuse it.
        /// </summary>
        public void SetItemMoveUIToUnusedState(GameObject itemMoveUI)
        {
            itemMoveUI.SetActive(false);
            itemMoveUI.transform.SetParent(m_unusedCommonIconRoot.transform, false);
        }

        /// <summary>
        /// Moving the object under the used root takes it out of the child count
        /// GetItemMoveUIPrefab checks, so the next request gets a different object.
        /// </summary>
        public void SetItemMoveUIToUsedState(GameObject itemMoveUI)
        {
            itemMoveUI.SetActive(true);
            itemMoveUI.transform.SetParent(m_usedCommonIconRoot.transform, false);
        }

        public void SetShipItemListState(bool isEmpty)
        {
            // Maps the flag to the two state names the list's state controller switches between.
            var uiState = isEmpty ? "Empty" : "Normal";
            m_npcShopItemListCtrl.SetToUIStateExtra(uiState);
        }

        /// <summary>
        /// 更新商品列表的ui
        /// </summary>
        /// <param name="itemList"></param>
        /// <param name="isShowTechDissatisfyObj"></param>
        /// <param name="dynamicResCacheDict"></param>
        public void UpdateNpcShopItemList(List<NpcShopMainUITask.NpcShopItemUIInfo> itemList, bool isShowTechDissatisfyObj, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            // OnShopListItemFill reads these three fields, so they are assigned before
            // RefillCells. The list and dictionary are kept by reference, not copied.
            m_needShowTechDissatisfyObj = isShowTechDissatisfyObj;
            m_shopItemList = itemList;
            m_shopItemResDict = dynamicResCacheDict;
            // totalCount tells the loop scroll rect how many indices exist. RefillCells then
            // rebuilds the visible cells from the start.
            m_scrollRect.totalCount = itemList.Count;
            m_scrollRect.RefillCells();
        }

        /// <summary>
        /// 获取List当前Item显示的头Item
        /// </summary>
        /// <returns></returns>
        public int GetCurrListStartIndex()
        {
            // Reads the LoopScrollRect component on this object rather than the m_scrollRect
            // field.
            var listLoopScrollRect = GetComponent<LoopScrollRect>();
            return listLoopScrollRect.StartItemIndex;
        }

        /// <summary>
        /// 获取list中第一个的物体
        /// </summary>
        /// <returns></returns>
        public GameObject GetFristItemgameObject()
        {
            return m_scrollRect.GetFirstGameObjectInViewRect();
        }

        private void OnShopListItemClick(UIControllerBase ctrl)
        {
            // The row raises its event with the base controller type; GetComponent fetches the
            // shop row controller on the same object.
            var itemCtrl = ctrl.GetComponent<NpcShopListItemUIController>();
            if (this.EventOnNpcShipItemClick != null)
            {
                this.EventOnNpcShipItemClick(itemCtrl);
            }
        }

        private void OnShopListItemDoubleClick(UIControllerBase ctrl)
        {
            var itemCtrl = ctrl.GetComponent<NpcShopListItemUIController>();
            if (this.EventOnNpcShipItemDoubleClick != null)
            {
                this.EventOnNpcShipItemDoubleClick(itemCtrl);
            }
        }

        /// <summary>
        /// Maps the row's ItemIndex to an entry in m_shopItemList, passing along the stored tech
        /// flag and resource cache.
        /// </summary>
        public void OnShopListItemFill(UIControllerBase ctrl)
        {
            var listItemCtrl = ctrl.GetComponent<NpcShopListItemUIController>();
            var index = listItemCtrl.m_scrollItemCtrl.ItemIndex;

            if (m_shopItemList != null)
            {
                // Only the upper bound is checked. For example, with three entries, index 3 logs
                // an error and the row keeps whatever it showed before.
                if (index < m_shopItemList.Count)
                {
                    listItemCtrl.SetItemInfoToUI(m_shopItemList[index], m_needShowTechDissatisfyObj, m_shopItemResDict);
                }
                else
                {
                    Debug.LogError("NpcShopItemListUIController m_shopItemList Item index out of range!!!");
                }
            }
            else
            {
                // Reached if a fill is requested before UpdateNpcShopItemList has stored a list.
                Debug.LogError("NpcShopItemListUIController lists are all null!!");
            }
        }


        private void OnShopListItemIconClick(NpcShopListItemUIController ctrl)
        {
            // The row already passes its own controller type, so no GetComponent lookup is needed
            // here.
            if (EventOnNpcShipItemIconClick != null)
            {
                EventOnNpcShipItemIconClick.Invoke(ctrl);
            }
        }

        private void OnShopListItemIcon3DTouch(UIControllerBase ctrl)
        {
            // The row controller is found with GetComponent, as in the click handlers.
            var itemCtrl = ctrl.GetComponent<NpcShopListItemUIController>();

            if (EventOnNpcShipItemIcon3DTouch != null)
            {
                EventOnNpcShipItemIcon3DTouch.Invoke(itemCtrl);
            }
        }

        private void OnNpcShipItemLongPressStart(NpcShopListItemUIController ctrl)
        {
            // Forwards the row controller unchanged to the parent's long-press listener.
            if (this.EventOnNpcShipItemLongPressStart != null)
            {
                this.EventOnNpcShipItemLongPressStart(ctrl);
            }
        }

        private void OnItemListScrollViewClick()
        {
            // Raised for clicks on the scroll view itself, not on a row.
            if (this.EventOnItemListScrollViewClick != null)
            {
                this.EventOnItemListScrollViewClick();
            }
        }
    }

    /// <summary>
    /// 打开npc的移动UI
    /// </summary>
    public class NpcShopItemMoveUIController : UIControllerBase
    {
        /// <summary>
        /// 公共BagItemUI预设
        /// </summary>
        public GameObject m_commonIconItem;

        /// <summary>
        /// 物品UI位置
        /// </summary>
        [AutoBind("./CommonItemUIPrefabDummy")]
        public GameObject IconDummyPos;

        /// <summary>
        /// 位移动画
        /// </summary>
        [AutoBind(".")]
        public TweenPos PosTween;

        /// <summary>
        /// 透明动画
        /// </summary>
        [AutoBind(".")]
        public TweenCGAlpha CGAlphaTween;

        public void ReStartPosTween(Vector3 startPos, Vector3 endPos, UnityEngine.Events.UnityAction onEnd)
        {
            // Both endpoints are overwritten on every call, so a reused move object never keeps an
            // earlier path.
            PosTween.from = startPos;
            PosTween.to = endPos;

            // Dropping old listeners ensures only the latest onEnd runs. A reused object would
            // otherwise also call every earlier callback.
            PosTween.OnFinished.RemoveAllListeners();
            PosTween.OnFinished.AddListener(onEnd);

            // Both tweens are rewound before playing, so a replay starts at startPos and at the
            // alpha tween's start, not where the last run stopped. onEnd is tied only to the
            // position tween.
            PosTween.ResetToBeginning();
            CGAlphaTween.ResetToBeginning();

            PosTween.Play();
            CGAlphaTween.Play();
        }

        /// <summary>
        /// 更新物品的UI
        /// </summary>
        /// <param name="listItemCtrl"></param>
        /// <param name="resDict"></param>
        /// <returns></returns>
        public GameObject UpdateCommonIconItemInfo(NpcShopListItemUIController listItemCtrl, Dictionary<string, UnityEngine.Object> resDict)
        {
            // The icon is created once, from whichever row is passed first, and placed under the
            // dummy. Later calls only refresh it with the new row's data.
            if (m_commonIconItem == null)
            {
                m_commonIconItem = listItemCtrl.CreateCommonIconItem();
                m_commonIconItem.transform.SetParent(IconDummyPos.transform, false);
            }

            var commonIcon = m_commonIconItem.GetComponent<CommonItemIconUIController>();
            
            // The item config is looked up from the row's item type and config id.
            var itemCfg = Common.Client.ClientStoreItemBaseHelper.GetItemConfigData(listItemCtrl.m_itemUIInfo.m_itemType,
                listItemCtrl.m_itemUIInfo.m_itemConfigId);
            // The count text is the shop config's DefaultOrderCount in abbreviated form, or null
            // when the row has no shop config data.
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(listItemCtrl.m_itemUIInfo.m_itemType, itemCfg, listItemCtrl.m_itemUIInfo.m_itemIsBind,
                false, commonIcon, resDict, listItemCtrl.m_itemUIInfo.m_shopItemConfigData == null ? null : StringFormatUtil.ConvertCountToUnitString(listItemCtrl.m_itemUIInfo.m_shopItemConfigData.DefaultOrderCount, DigitFormatUtil.DigitFormatType.Abbreviation));
            return m_commonIconItem;
        }
    }

    /// <summary>
    /// 商品的类型分页
    /// </summary>
    public class NpcShopItemTypeToggleUIController : UIControllerBase
    {
        /// <summary>
        /// The argument is the m_shopItemType value at the moment the toggle turns on.
        /// </summary>
        public event Action<int> EventOnShopItemTypeToggleSelected;

        /// <summary>
        /// 商品的类型
        /// </summary>
        public int m_shopItemType;

        /// <summary>
        /// 商品类型的Toggle
        /// </summary>
        [AutoBind("")]
        public ToggleEx m_itemTypeToggle;

        /// <summary>
        /// 商品类型的名字
        /// </summary>
        [AutoBind("./NameText")]
        public Text m_itemTypeNameText;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // The toggle is registered by its field name, and its value changes go to
            // OnShopItemTypeToggleClick.
            SetToggleValueChangedListener("m_itemTypeToggle", OnShopItemTypeToggleClick);
        }

        public void SetShopItemType(int itemType)
        {
            // The name text is derived from the type id, so both stay in step.
            m_shopItemType = itemType;
            m_itemTypeNameText.text = StringFormatUtil.GetNpcShopItemTypeName(itemType);
        }

        public override void Clear()
        {
            base.Clear();
            EventOnShopItemTypeToggleSelected = null;
            // Resets the type to 0 so a reused toggle does not report a stale type.
            m_shopItemType = 0;
        }

        private void OnShopItemTypeToggleClick(UIControllerBase ctrl, bool isSelected)
        {
            // Deselection is ignored, so only the toggle that turns on raises the event.
            if (isSelected)
            {
                if (EventOnShopItemTypeToggleSelected != null)
                {
                    EventOnShopItemTypeToggleSelected.Invoke(m_shopItemType);
                }
            }
        }
    }
}
