/*
 * Shows the recharge items in a scroll view made of pooled cells and passes each cell's buy tap
 * upward as an item id. When the fields are bound, the pool receives the cell prefab and is
 * filled. Each object the pool creates gets its controllers built and its buy event wired to this
 * class. UpdateRechargeItemShop stores the item list and resources, sizes the cell list to match,
 * and fills the cells by index. UpdateRechargeItemById relies on that stored list and pairing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using MarchingBytes;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 充值物品主窗口的Ui控制器
    /// </summary>
    public sealed class RechargeItemShopUIController : UIControllerBase
    {
        /// <summary>
        /// 购买充值物品的事件，id为物品的id
        /// </summary>
        public event Action<int> EventOnRechargeItemBuyButtonClick;

        //充值物品的列表
        List<LBRechargeItem> m_rechargeItemList;

        //资源包
        Dictionary<string, UnityEngine.Object> m_resDict;


        //充值物品cell的列表控制器,使用缓存池
        readonly List<RechargeItemShopListItemUIController> m_shopItemCtrlList
            = new List<RechargeItemShopListItemUIController>();

        /// <summary>
        /// 缓存池
        /// </summary>
        [AutoBind("./PoolRoot")]
        public EasyObjectPool m_easyPool;

        

        //充值物品rt的容器，后面会作为回调让Obj依次 填入缓存池
        [AutoBind("./Scroll View/Viewport/Content")]
        public RectTransform m_shopItemRoot;

        /// <summary>
        /// 整个充值item radio的状态
        /// </summary>
        [AutoBind("./")]
        public CommonUIStateController RechargeItemGroupStateCtrl;
        
        /// <summary>
        /// 播放特效的状态机
        /// </summary>
        [AutoBind("./FX_UI_ReCharge")]
        public CommonUIStateController FXUIStateCtrl;

        /// <summary>
        /// 获取主面板界面的状态机流程对象
        /// </summary>
        /// <param name="isShow"></param>
        /// <param name="immedite"></param>
        /// <param name="allowToRefreshSameState"></param>
        /// <returns></returns>
        public UIProcess GetMainPanelShowOrHideProcess(bool isShow, bool immedite = false
            , bool allowToRefreshSameState = false)
        {
            // Builds a parallel UIProcess that moves RechargeItemGroupStateCtrl to "Show" or
            // "Close". The process is returned, not run, so the caller decides when it executes.
            var p = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(
                    RechargeItemGroupStateCtrl,
                    isShow ? "Show" : "Close",
                    immedite,
                    allowToRefreshSameState
                )
            );
            return p;
        }


        /// <summary>
        /// 打开、关闭状态机特效
        /// </summary>
        /// <param name="isShow"></param>
        public void SetAllRechargeItemEffectShowOrHide(bool isShow)
        {
            FXUIStateCtrl.SetToUIStateExtra(isShow ? "Show"
                : "Close", false);

        }


        /// <summary>
        /// 刷新充值物品商店
        /// </summary>
        /// <param name="rechargeItemList">充值物品列表</param>
        /// <param name="resDict">充值物品的资源包</param>
        public void UpdateRechargeItemShop(List<LBRechargeItem> rechargeItemList, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_rechargeItemList = rechargeItemList;
            m_resDict = resDict;

            // Readies cells for rechargeItemList.Count entries from the named pool under
            // m_shopItemRoot. The loop below indexes m_shopItemCtrlList up to that count.
            CommonUIUtil.PrepareItemForDatas<RechargeItemShopListItemUIController>(
                rechargeItemList.Count,
                m_shopItemCtrlList,
                m_shopItemRoot,
                m_easyPool,
                "RechargeItemShopListItemUIPrefab");

            for (int i = 0; i < rechargeItemList.Count; i++)
            {
                // Cell i always shows item i.
                m_shopItemCtrlList[i].UpdateRechageItem(m_rechargeItemList[i], m_resDict);
            }
        }

        /// <summary>
        /// 根据物品id 刷新特定的item
        /// </summary>
        /// <param name="itemId"></param>
        public void UpdateRechargeItemById(int itemId)
        {
            // Needs an earlier UpdateRechargeItemShop call, because only that call sets
            // m_rechargeItemList and m_resDict. Only the first matching id is refreshed, and an
            // unknown id changes nothing.
            for (int i = 0; i < m_rechargeItemList.Count; i++)
            {
                if (m_rechargeItemList[i].m_readonlyInfo.m_id == itemId)
                {
                    m_shopItemCtrlList[i].UpdateRechageItem(m_rechargeItemList[i], m_resDict);
                    break;
                }
            }
        }
        /// <summary>
        /// 绑定控件完成后调用
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            InitEasyPool();
        }

        /// <summary>
        /// 初始化缓存池
        /// </summary>
        void InitEasyPool()
        {

            // Subscribed before CreatePools so that the objects created up front are also wired.
            m_easyPool.EventOnPoolObjectCreated += OnEasyPoolObjectCreated;

            var obj = GetAssetInContainer<GameObject>(
                "RechargeItemShopListItemUIPrefab");
            var poolInfo = m_easyPool.GetPoolInfoByName(
                "RechargeItemShopListItemUIPrefab");
            // The pool entry takes the prefab from this controller's asset container and starts
            // with 6 objects.
            poolInfo.prefab = obj;
            poolInfo.poolSize = 6;

            
            //缓存池中调用prefab创建
            m_easyPool.CreatePools();
        }

        /// <summary>
        /// 增加prefab到缓存池中
        /// </summary>
        /// <param name="poolName"></param>
        /// <param name="item"></param>
        void OnEasyPoolObjectCreated(string poolName, GameObject item)
        {


            // Controllers are built first so that the list-item controller can be fetched and its
            // buy event hooked.
            PrefabControllerCreater.CreateAllControllers(item);
            var ctrl = item.GetComponent<RechargeItemShopListItemUIController>();
            ctrl.EventOnRechargeItemBuyButtonClick += OnRechargeItemBuyButtonClick;
        }

        void OnRechargeItemBuyButtonClick(int itemId)
        {
            // Relays a cell's item id to outside subscribers. If there are none, nothing happens.
            if (EventOnRechargeItemBuyButtonClick != null)
            {
                EventOnRechargeItemBuyButtonClick(itemId);
            }
        }
    }
}
