/*
 * Drives an item store panel: once its fields are bound, it instantiates a list prefab and an item
 * info prefab under placeholder objects and wires up two currency group controllers. Their button
 * events are passed on through this controller's own events. Show and close transitions are built
 * as UI processes from named states on the main state controller and on the empty-panel state
 * controller. UpdateView relies on the currency controllers that OnBindFiledsCompleted assigns.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ItemStoreUIController : UIControllerBase
    {
        public UIPlayingEffectInfo GetShowItemStorePanelEffectInfo(bool isShow)
        {
            // Activation happens before the effect is returned; on close the object stays
            // active so the "Close" state can play.
            if (isShow)
            {
                gameObject.SetActive(true);
            }
            return new UIPlayingEffectInfo(m_mainStateCtrl, isShow ? "Show" : "Close");
        }

        /// <summary>
        /// Calling this with true activates the game object at once, while the process is being
        /// built and before the process runs.
        /// </summary>
        public UIProcess GetShowItemStorePanelProcess(bool isShow)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new[]
                {
                    GetShowItemStorePanelEffectInfo(isShow),
                });
        }

        /// <summary>
        /// isImmediateComplete and allowToRefreshSameState go unchanged into the effect info. Only
        /// the empty panel's state controller is driven here, not the main one.
        /// </summary>
        public UIProcess GetEmptyPanelUIProcess(bool isShow, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new[]
                {
                    new UIPlayingEffectInfo(EmptyPanelStateCtrl, isShow ? "Show" : "Close", isImmediateComplete, allowToRefreshSameState),
                });
        }

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call, so the flag is already true while base initialization
            // runs.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            GameObject listPrefab = GetAssetInContainer<GameObject>("ItemStoreListUIPrefab");
            GameObject listObj = Object.Instantiate(listPrefab);
            // Passing false for worldPositionStays keeps the prefab's local layout relative to the
            // dummy.
            listObj.transform.SetParent(ItemStoreListPanelDummy.transform, false);

            // Controllers are created on the new instance before GetComponent fetches the list
            // controller. A pool of 48 list items is then prepared.
            PrefabControllerCreater.CreateAllControllers(listObj);
            m_itemStoreListUICtrl = listObj.GetComponent<ItemStoreListUIController>();
            m_itemStoreListUICtrl.CreateItemListPool(48);

            GameObject itemSimpleInfoPrefab = GetAssetInContainer<GameObject>("ItemSimpleInfoUIPrefab");
            GameObject itemSimpleInfoObj = Object.Instantiate(itemSimpleInfoPrefab);
            itemSimpleInfoObj.transform.SetParent(ItemSimpleInfoUIPanelDummy.transform, false);
            PrefabControllerCreater.CreateAllControllers(itemSimpleInfoObj);
            m_itemSimpleInfoUICtrl = itemSimpleInfoObj.GetComponent<ItemSimpleInfoUIController>();
            // Tech button clicks from the info panel are re-raised as EventOnGotoTechButtonClick.
            m_itemSimpleInfoUICtrl.EventOnGotoTechButtonClick += OnGotoTechButtonClick;
            
            PrefabControllerCreater.CreateAllControllers(BindMoneyObj);
            m_bindMoneyCtrl = BindMoneyObj.GetComponent<TitleMoneyGroupUIController>();
            // Both currency groups share one handler, and the CurrencyType argument tells
            // subscribers which group was clicked.
            m_bindMoneyCtrl.EventOnAddCurrencyBtnClick += OnAddMoneyBtnClick;
            
            PrefabControllerCreater.CreateAllControllers(TradeMoneyObj);
            m_tradeMoneyCtrl = TradeMoneyObj.GetComponent<TitleMoneyGroupUIController>();
            m_tradeMoneyCtrl.EventOnAddCurrencyBtnClick += OnAddMoneyBtnClick;
        }

        public void UpdateView(Dictionary<string, UnityEngine.Object> resData)
        {
            // The same resData goes to both groups, and the currency type selects what each one
            // shows.
            m_bindMoneyCtrl.UpdateView(CurrencyType.CurrencyType_BindMoney, resData);
            m_tradeMoneyCtrl.UpdateView(CurrencyType.CurrencyType_TradeMoney, resData);
        }

        private void OnAddMoneyBtnClick(CurrencyType type)
        {
            // A click with no subscriber is silently dropped by the null-conditional invoke.
            EventOnAddMoneyClick?.Invoke(type);
        }

        private void OnGotoTechButtonClick(int techId)
        {
            EventOnGotoTechButtonClick?.Invoke(techId);
        }
        
        public event System.Action<CurrencyType> EventOnAddMoneyClick;
        public event System.Action<int> EventOnGotoTechButtonClick;
        public ItemStoreListUIController m_itemStoreListUICtrl;
        public ItemSimpleInfoUIController m_itemSimpleInfoUICtrl;
        public TitleMoneyGroupUIController m_bindMoneyCtrl;
        public TitleMoneyGroupUIController m_tradeMoneyCtrl;

        /// <summary>
        /// AutoBind paths are relative to this object, so "./" binds the state controller on the
        /// root itself.
        /// </summary>
        [AutoBind("./")]
        public CommonUIStateController m_mainStateCtrl;

        [AutoBind("./ItemStoreListPanelDummy")]
        public GameObject ItemStoreListPanelDummy;

        [AutoBind("./ItemSimpleInfoUIPanelDummy")]
        public GameObject ItemSimpleInfoUIPanelDummy;
        
        [AutoBind("./BackButton")]
        public ButtonEx BackButton;

        [AutoBind("./CTitleMoneyGroup")]
        public GameObject BindMoneyObj;

        [AutoBind("./STitleMoneyGroup")]
        public GameObject TradeMoneyObj;

        [AutoBind("./EmptyPanel")]
        public CommonUIStateController EmptyPanelStateCtrl;
    }
}
