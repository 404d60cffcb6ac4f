namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// 客户端基础逻辑组件接口
    /// </summary>
    public interface IGuildCompBasicLogicClient : IGuildCompBasicLogicBase, IGuildBasicLogicClient
    {
        /// <summary>
        /// 更新公会信息
        /// </summary>
        /// <param name="info"></param>
        void UpdateGuildBasicInfo(GuildBasicInfo info);
    }
}
