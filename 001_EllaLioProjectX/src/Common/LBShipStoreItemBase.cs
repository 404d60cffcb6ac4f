/*
 * Wraps one ShipStoreItemInfo so callers can read and change a stored item's index, count, bind
 * and freeze flags. It also holds the item's config record, which is looked up once in the
 * constructor from the item's config id and type. All count and freeze methods write straight into
 * the wrapped info.
 */
using System;
using IL;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LBShipStoreItemBase
    {
        protected ShipStoreItemInfo m_shipStoreItemInfo;
        /// <summary>
        /// Holds the record from LBStoreItem.GetStoreItemConfigData. It is fetched once, so a later
        /// change to the item's type or config id does not refresh it.
        /// </summary>
        protected object m_confInfo;

        public LBShipStoreItemBase(ShipStoreItemInfo info)
        {
            m_shipStoreItemInfo = info;
            // This must come after m_shipStoreItemInfo is assigned, because GetConfigId and
            // GetItemType both read from it.
            m_confInfo = LBStoreItem.GetStoreItemConfigData(GetConfigId(), GetItemType());
        }

        //获取道具WH索引
        public int GetStoreIndex()
        {
            return m_shipStoreItemInfo.m_storeIndex;
        }

        //获取道具信息
        public ShipStoreItemInfo GetShipStoreItemInfo()
        {
            return m_shipStoreItemInfo;
        }

        //获取道具类型
        public StoreItemType GetItemType()
        {
            return m_shipStoreItemInfo.m_itemInfo.m_type;
        }

        //获取道具配置索引
        public int GetConfigId()
        {
            return m_shipStoreItemInfo.m_itemInfo.m_configId;
        }

        //获取道具数量
        public int GetItemCount()
        {
            return m_shipStoreItemInfo.m_itemInfo.m_count;
        }

        //道具是否绑定
        public bool IsBind()
        {
            return m_shipStoreItemInfo.m_itemInfo.m_isBind;
        }

        //道具是否冻结
        public bool IsFreezing()
        {
            return m_shipStoreItemInfo.m_isFreezing;
        }

        //获取道具实例ID
        public ulong GetInstanceId()
        {
            return m_shipStoreItemInfo.m_itemInfo.m_instanceId;
        }

        //获取道具信息
        public ItemInfo GetItemInfo()
        {
            return m_shipStoreItemInfo.m_itemInfo;
        }

        //增加道具数量接口
        public void AddItemCount(int addCount)
        {
            // The amount is added with no clamping, so a negative addCount lowers the count.
            m_shipStoreItemInfo.m_itemInfo.m_count += addCount;
        }

        //减少道具数量接口
        public void ReduceItemCount(int reduceCount)
        {
            m_shipStoreItemInfo.m_itemInfo.m_count -= reduceCount;
        }

        //设置道具数量接口
        public void SetItemCount(int count)
        {
            m_shipStoreItemInfo.m_itemInfo.m_count = count;
        }

        /// <summary>
        /// This only clears m_isFreezing. The count and the other fields stay as they are.
        /// </summary>
        public void FreezingItemTimeout()
        {
            m_shipStoreItemInfo.m_isFreezing = false;
        }

        /// <summary>
        /// Returns null when no config was found, or when the stored record is not a T.
        /// </summary>
        public T GetItemConf<T>() where T : class
        {
            return m_confInfo as T;
        }
    }
}
