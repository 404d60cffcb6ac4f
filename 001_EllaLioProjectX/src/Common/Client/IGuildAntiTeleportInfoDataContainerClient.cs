using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// 公会反传送效果数据容器 客户端接口
    /// </summary>
    public interface IGuildAntiTeleportInfoDataContainerClient : IGuildAntiTeleportInfoDataContainer
    {
        /// <summary>
        /// 更新反传送信息列表
        /// </summary>
        /// <param name="list"></param>
        void UpdateGuildAntiTeleportInfoList(List<GuildAntiTeleportEffectInfo> list, int dataVersion);
    }
}
