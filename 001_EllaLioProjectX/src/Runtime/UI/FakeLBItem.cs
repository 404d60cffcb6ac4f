/*
 * Builds item objects locally from an item type and configuration data, so they meet the item
 * interfaces without any other backing record. FakeLBItem only pairs a type with a config object.
 * FakeLBStoreItem also carries a config id, a count, bind and freeze flags, and a settable
 * instance id and store index. Its constructors fill in whichever of id or config is not given,
 * through ClientStoreItemBaseHelper.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class FakeLBItem : ILBItem
    {
        protected StoreItemType m_itemType;
        protected object m_configInfo;

        public FakeLBItem(StoreItemType itemType, object confInfo)
        {
            m_itemType = itemType;
            m_configInfo = confInfo;
        }

        public StoreItemType GetItemType()
        {
            return m_itemType;
        }

        /// <summary>
        /// Uses an as-cast, so asking for a type the stored config object is not returns null
        /// rather than throwing; a null config also gives null.
        /// </summary>
        public T GetConfigInfo<T>() where T : class
        {
            return m_configInfo as T;
        }
    }

    public class FakeLBStoreItem : ILBStoreItemClient, ILBItem
    {
        protected StoreItemType m_itemType;
        protected object m_configInfo;
        /// <summary>
        /// Set in every constructor: read from the config object, taken from the id argument, or
        /// copied from an ItemInfo.
        /// </summary>
        protected int m_configId;
        protected int m_count = 1;
        protected bool m_isBind;
        protected bool m_isFreezing;
        /// <summary>
        /// No constructor sets these, so the instance id stays 0 and the index stays -1 until
        /// SetInstanceId and SetStoreItemIndex are called.
        /// </summary>
        protected ulong m_instanceId;
        protected int m_storeItemIndex = -1;

        public FakeLBStoreItem(object confInfo, StoreItemType itemType, bool isBind = false,
            bool isFreezing = false, int itemCount = 1)
        {
            m_itemType = itemType;
            m_configInfo = confInfo;
            // Derives the id from the config object; the other two constructors work the other way
            // and load the config data from the id.
            m_configId = ClientStoreItemBaseHelper.GetItemConfigId(itemType, confInfo);
            m_count = itemCount;
            m_isBind = isBind;
            m_isFreezing = isFreezing;
        }

        public FakeLBStoreItem(StoreItemType itemType, int itemId, bool isBind = false,
            bool isFreezing = false, int itemCount = 1)
        {
            m_itemType = itemType;
            m_configId = itemId;
            m_configInfo = ClientStoreItemBaseHelper.GetItemConfigData(itemType, itemId);
            m_count = itemCount;
            m_isBind = isBind;
            m_isFreezing = isFreezing;
        }

        /// <summary>
        /// Copies type, id, count and both flags from the ItemInfo, but looks the config object up
        /// again from type and id.
        /// </summary>
        public FakeLBStoreItem(EllaLio.ProjectX.Common.ItemInfo item)
        {
            m_itemType = item.m_type;
            m_configId = item.m_configId;
            m_configInfo = ClientStoreItemBaseHelper.GetItemConfigData(item.m_type, item.m_configId);
            m_count = item.m_count;
            m_isBind = item.m_isBind;
            m_isFreezing = item.m_isFreezing;
        }

        public StoreItemType GetItemType()
        {
            return m_itemType;
        }
    
        public int GetConfgId()
        {
            return m_configId;
        }

        public T GetConfigInfo<T>() where T : class
        {
            return m_configInfo as T;
        }

        public ulong GetInstanceId()
        {
            return m_instanceId;
        }

        public void SetInstanceId(ulong instanceId)
        {
            m_instanceId = instanceId;
        }

        public int GetItemCount()
        {
            return m_count;
        }

        /// <summary>
        /// Stores any count as given, with no check for zero or negative values.
        /// </summary>
        public void SetItemCount(int count)
        {
            m_count = count;
        }

        public int GetStoreItemIndex()
        {
            return m_storeItemIndex;
        }

        public void SetStoreItemIndex(int index)
        {
            m_storeItemIndex = index;
        }

        public bool IsBind()
        {
            return m_isBind;
        }

        public bool IsFreezing()
        {
            return m_isFreezing;
        }
    }
}
