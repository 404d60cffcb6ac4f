using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client 客户端的公会仓库物品数据容器
    /// </summary>
    public interface IGuildItemStoreItemOperationClient : IGuildItemStoreItemOperationBase
    {
        /// <summary>
        /// The bulk update takes the whole list. In both Remove methods a negative count clears the
        /// item rather than removing that many. SuspendItem and ResumeItem receive the index and
        /// instance id for the item they produce and hand that item back through out. Every item
        /// operation reports success as bool.
        /// </summary>
        void UpdateGuildItemStoreInfo(List<GuildStoreItemListInfo> itemList);

        /// <summary>
        /// 向指定位置加入自动叠加物品
        /// </summary>
        /// <param name="itemIndex">物品在仓库中存储的索引</param>
        /// <param name="instanceId">物品实例id</param>
        /// <param name="itemType">物品类型</param>
        /// <param name="itemConfigId">物品配置id</param>
        /// <param name="count">加入物品的数量</param>
        /// <returns></returns>
        bool AddItemInMSStoreAutoOverlay(int itemIndex, ulong instanceId, StoreItemType itemType, int itemConfigId, int count);

        /// <summary>
        /// 根据多个属性删除仓库中的物品
        /// </summary>
        /// <param name="index">物品在仓库中的位置</param>
        /// <param name="count">删除物品的数量，可以是负数，表示清除</param>
        bool RemoveGuildStoreItemByIndex(int index, int count);

        /// <summary>
        /// 根据多个属性删除仓库中的物品
        /// </summary>
        /// <param name="itemType">物品类型</param>
        /// <param name="itemId">物品配置id</param>
        /// <param name="count">删除物品的数量，可以是负数，表示清除</param>
        bool RemoveGuildStoreItemById(StoreItemType itemType, int itemId, int count);

        /// <summary>
        /// 挂起物品，物品将从源头移除，如果可堆叠且数量大于1， 会建立新的物品，改变这个的两个值是as负的
        /// </summary>
        /// <param name="from"></param>
        /// <param name="count"></param>
        /// <param name="reason"></param>
        /// <param name="to"></param>
        /// <returns></returns>
        bool SuspendItem(LBStoreItem from, int count, ItemSuspendReason reason, int suspendedItemIndex, 
            ulong instanceId, out LBStoreItem to);

        /// <summary>
        /// 将挂起的物品放回仓库
        /// </summary>
        /// <param name="from"></param>
        /// <param name="count"></param>
        /// <param name="to"></param>
        /// <returns></returns>
        bool ResumeItem(LBStoreItem from, int count, int resumedItemIndex, ulong instanceId, out LBStoreItem to);
    }

}
