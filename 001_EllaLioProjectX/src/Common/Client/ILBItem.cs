using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// 表示从LuaBinderWithConfigData绑定而来的类型
    /// </summary>
    public interface ILBItem
    {
        /// <summary>
        /// 获取物品的类型
        /// </summary>
        /// <returns></returns>
        StoreItemType GetItemType();

        /// <summary>
        /// 获取配置数据
        /// </summary>
        /// <returns></returns>
        T GetConfigInfo<T>() where T : class;
    }
}
