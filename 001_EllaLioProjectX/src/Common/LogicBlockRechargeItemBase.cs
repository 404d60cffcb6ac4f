/*
 * Mirrors the player's stored recharge items as LBRechargeItem wrappers, each attaching the item's
 * config entry, looked up by id at construction. Initialize binds the context and container and
 * rebuilds the list. AddRechargeItem writes to the container and the list so both stay in step.
 */
using System.Collections.Generic;
using ConfigData = EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Common
{
    public class LBRechargeItem
    {
        public RechargeItemInfo m_readonlyInfo;
        public ConfigData.ConfigDataRechargeItemInfo m_confInfo;

        public LBRechargeItem(RechargeItemInfo info)
        {
            m_readonlyInfo = info;
            m_confInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataRechargeItemInfo(info.m_id);
        }
    }

    public class LogicBlockRechargeItemBase
    {
        protected ILBPlayerContext m_lbPlayerCtx;
        protected IRechargeItemDataContainer m_dc;
        /// <summary>
        /// Changed only by InitLBRechargeItemList and AddRechargeItem, but GetRechargeItemList
        /// returns this same instance to callers.
        /// </summary>
        private readonly List<LBRechargeItem> m_lbRechargeItemList;

        public LogicBlockRechargeItemBase()
        {
            m_lbRechargeItemList = new List<LBRechargeItem>();
        }

        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_lbPlayerCtx = lbPlayerCtx;
            m_dc = lbPlayerCtx.GetRechargeItemDC();
            InitLBRechargeItemList();

            return true;
        }

        public virtual bool PostInitialize()
        {        
            return true;
        }

        protected void InitLBRechargeItemList()
        {
            // Clearing first lets a repeated Initialize rebuild the list without duplicates.
            m_lbRechargeItemList.Clear();
            foreach (var item in m_dc.GetRechargeItemList())
            {
                m_lbRechargeItemList.Add(new LBRechargeItem(item));
            }
        }

        /// <summary>
        /// Linear scan on the stored id; returns the first match, or null.
        /// </summary>
        public LBRechargeItem GetRechargeItem(int itemId)
        {
            foreach (var lbItem in m_lbRechargeItemList)
            {
                if (lbItem.m_readonlyInfo.m_id == itemId)
                {
                    return lbItem;
                }
            }

            return null;
        }

        public List<LBRechargeItem> GetRechargeItemList()
        {
            return m_lbRechargeItemList;
        }

        public void AddRechargeItem(RechargeItemInfo item)
        {
            m_dc.AddRechargeItem(item);
            m_lbRechargeItemList.Add(new LBRechargeItem(item));
        }

        public int GetRechargeItemListVersion()
        {
            // The version comes from the container, not from the list held here.
            return m_dc.GetRechargeItemListVersion();
        }
    }
}
