using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// 客户端公会反传送相关接口
    /// </summary>
    public interface IGuildAntiTeleportClient : IGuildAntiTeleportBase
    {
        /// <summary>
        /// 更新反传送信息列表
        /// </summary>
        /// <param name="list"></param>
        void UpdateGuildAntiTeleportInfoList(List<GuildAntiTeleportEffectInfo> list, int dataVersion);

        /// <summary>
        /// 获取反传送数据版本
        /// </summary>
        /// <returns></returns>
        int GetAntiTeleportInfoVersion();
    }
}
