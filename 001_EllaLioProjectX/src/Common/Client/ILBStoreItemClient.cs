namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// 客户端使用的物品接口，包含一些属性
    /// </summary>
    public interface ILBStoreItemClient : ILBItem
    {
        /// <summary>
        /// 获取物品实例id
        /// </summary>
        /// <returns></returns>
        ulong GetInstanceId();

        /// <summary>
        /// 获取物品数量
        /// </summary>
        /// <returns></returns>
        int GetItemCount();

        /// <summary>
        /// 获取物品存储索引
        /// </summary>
        /// <returns></returns>
        int GetStoreItemIndex();

        /// <summary>
        /// 获取物品是否绑定
        /// </summary>
        /// <returns></returns>
        bool IsBind();

        /// <summary>
        /// 获取物品是否冻结
        /// </summary>
        /// <returns></returns>
        bool IsFreezing();
    }
}
