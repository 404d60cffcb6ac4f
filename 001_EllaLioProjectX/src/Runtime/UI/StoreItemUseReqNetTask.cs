/*
 * Sends a request to use a store item with a given index and count, then waits for the matching
 * ack through an event on the player context. RegisterNetworkEvent and UnregisterNetworkEvent add
 * and remove the same handler, and StartNetWorking returns whether the send succeeded. When the
 * ack arrives, its result code is stored and its item and currency update lists are converted into
 * local types; after that the task stops, and callers read AckResult and the two lists.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;


namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 商店物品使用请求网络任务（负责发送请求，接受回馈）
    /// </summary>
    public class StoreItemUseReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// 商店物品索引
        /// </summary>
        private int m_storeItemIndex;

        /// <summary>
        /// 消耗商店物品的数目
        /// </summary>
        private int m_storeItemCount;

        /// <summary>
        /// 结果
        /// </summary>
        private int m_ackResult = -1;

        public StoreItemUseReqNetTask(int storeItemIndex, int storeItemCount) : base(10.0f, true, false, false)
        {
            m_storeItemIndex = storeItemIndex;
            m_storeItemCount = storeItemCount;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnStoreItemUseAck += OnStoreItemUseAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnStoreItemUseAck -= OnStoreItemUseAck;
        }

        /// <summary>
        /// 开始网络请求
        /// </summary>
        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The task reports the value from sending the request; the value from
            // base.StartNetWorking is not used.
            return playerCtx.SendStoreItemUseReq(m_storeItemIndex, m_storeItemCount);
        }

        /// <summary>
        /// 收到商店物品使用确认
        /// </summary>
        private void OnStoreItemUseAck(StoreItemUseAck ack)
        {
            AckResult = ack.Result;

            // 物品/货币数据更新信息补充
            m_storeItemUpdateInfoList = new List<StoreItemUpdateInfo>();
            foreach (ProStoreItemUpdateInfo storeItemInfo in ack.UpdateItemList)
            {
                m_storeItemUpdateInfoList.Add(CommonLogicUtil.Convert2StoreItemUpdateInfo(storeItemInfo));
            }

            // 补充货币数据更新信息
            m_currencyUpdateInfoList = new List<CurrencyUpdateInfo>();
            foreach (ProCurrencyUpdateInfo currencyInfo in ack.UpdateCurrencyList)
            {
                m_currencyUpdateInfoList.Add(CommonLogicUtil.Convert2CurrencyUpdateInfo(currencyInfo));
            }

            // Called only after the result and both lists are filled, so whatever reacts to the
            // task stopping sees complete data.
            Stop();
        }

        /// <summary>
        /// 请求结果
        /// </summary>
        public int AckResult
        {
            get
            {
                return m_ackResult;
            }
            set
            {
                m_ackResult = value;
            }
        }

        private List<StoreItemUpdateInfo> m_storeItemUpdateInfoList;
        public List<StoreItemUpdateInfo> StoreItemUpdateInfoList
        {
            get
            {
                return m_storeItemUpdateInfoList;
            }
        }

        // 发生变化的货币
        private List<CurrencyUpdateInfo> m_currencyUpdateInfoList;
        public List<CurrencyUpdateInfo> CurrencyUpdateInfoList
        {
            get
            {
                return m_currencyUpdateInfoList;
            }
        }
    }
}
